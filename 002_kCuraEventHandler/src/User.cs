/*
 * An immutable description of a user (IDs, first and last name, email) that is set only through
 * the constructors and exposed through read-only properties.
 */
namespace kCura.EventHandler
{
	using System;
	[Serializable()]
	public class User
	{
		#region Instance Variables

		private int _artifactID;
		private string _firstName;
		private string _lastName;
		private string _emailAddress;
		private int _caseUserArtifactID;

		#endregion

		#region Public Accessor Properties
		public int CaseUserArtifactID
		{
			get { return _caseUserArtifactID; }
		}
		public int ArtifactID
		{
			get { return _artifactID; }
		}
		public string FirstName
		{
			get { return _firstName; }
		}
		public string LastName
		{
			get { return _lastName; }
		}
		public string FullName
		{
			// Joins last and first name with a comma and a space, so lastName "B" and firstName
			// "A" give "B, A". A null part becomes empty, so a null first name gives "B, ".
			get { return _lastName + ", " + _firstName; }
		}
		public string EmailAddress
		{
			get { return _emailAddress; }
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Chains to the five-argument constructor with caseUserArtifactID 0, so CaseUserArtifactID
		/// reads 0 for users built this way.
		/// </summary>
		public User(int artifactID, string firstName, string lastName, string emailAddress)
			: this(artifactID, firstName, lastName, emailAddress, 0)
		{
		}
		public User(int artifactID, string firstName, string lastName, string emailAddress, int caseUserArtifactID)
		{
			_artifactID = artifactID;
			_firstName = firstName;
			_lastName = lastName;
			_emailAddress = emailAddress;
			_caseUserArtifactID = caseUserArtifactID;
		}

		#endregion

	}
}
