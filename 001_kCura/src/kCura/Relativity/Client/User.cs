using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents information about a Relativity user.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class User
	{
		private int _artifactID;
		private string _name;

		/// <summary>
		/// Gets or sets the artifact ID of the user.
		/// </summary>
		/// <value>The artifact ID of the user.</value>
		[DataMember(IsRequired = true)]
		public int ArtifactID
		{
			get { return this._artifactID; }
			set { this._artifactID = value; }
		}

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		[DataMember(IsRequired = true)]
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		/// <summary>
		/// Creates a textual representation of the current user.
		/// </summary>
		/// <returns>String representation of the user (artifact ID followed by name).</returns>
		public override string ToString()
		{
			// A null name prints as empty, for example "User(1035, )".
			return string.Format("User({0}, {1})", ArtifactID, Name);
		}
	}
}
