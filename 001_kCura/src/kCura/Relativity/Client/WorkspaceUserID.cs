using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a particular user instance belonging to the specified instance of Relativity.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class WorkspaceUserID
	{
		private int _userArtifactID;
		private int _workspaceID;

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkspaceUserID"/> class.
		/// </summary>
		/// <param name="userArtifactID">The user artifact ID.</param>
		/// <param name="workspaceID">The workspace ID.</param>
		public WorkspaceUserID(
			int userArtifactID,
			int workspaceID)
		{
			// Both IDs are fixed after construction; the private setters exist only for
			// serialization.
			this._userArtifactID = userArtifactID;
			this._workspaceID = workspaceID;
		}

		/// <summary>
		/// Gets the user artifact ID that this object represents.
		/// </summary>
		/// <value>The user artifact ID.</value>
		[DataMember(IsRequired = true)]
		public int UserArtifactID
		{
			get { return _userArtifactID; }
			private set { _userArtifactID = value; }
		}

		/// <summary>
		/// Gets the workspace ID that this object represents.
		/// </summary>
		/// <value>The workspace ID.</value>
		[DataMember(IsRequired = true)]
		public int WorkspaceID
		{
			get { return _workspaceID; }
			private set { _workspaceID = value; }
		}

		/// <summary>
		/// Formats the value of the current user's IDs to its equivalent string representation.
		/// </summary>
		/// <returns>A formatted display of the user and workspace IDs..</returns>
		public override string ToString()
		{
			return String.Format("WorkspaceUserID({0} in {1})", UserArtifactID, WorkspaceID);
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="o">The Object to compare with the current Object.</param>
		/// <returns><value>true</value> if the specified Object is equal to the current Object; otherwise, <value>false</value>.</returns>
		public override bool Equals(Object o)
		{
			// Equality is by value on both IDs, so instances can serve as dictionary keys or in
			// sets.
			return o != null &&
				o is WorkspaceUserID &&
				UserArtifactID == ((WorkspaceUserID)o).UserArtifactID &&
				WorkspaceID == ((WorkspaceUserID)o).WorkspaceID;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			// Example: user 9 in workspace 1017 hashes to 9 * 31 + 1017 = 1296; overflow wraps
			// without error in the default unchecked context.
			return UserArtifactID.GetHashCode() * 31 + WorkspaceID.GetHashCode();
		}
	}
}
