using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a particular group instance belonging to the specified instance of Relativity.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class WorkspaceGroupID
	{
		private int _groupArtifactID;
		private int _workspaceID;

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkspaceGroupID"/> class.
		/// </summary>
		/// <param name="groupArtifactID">The group artifact ID.</param>
		/// <param name="workspaceID">The workspace ID.</param>
		public WorkspaceGroupID(int groupArtifactID, int workspaceID)
		{
			// Both IDs are fixed after construction; the private setters exist only for
			// serialization.
			this._groupArtifactID = groupArtifactID;
			this._workspaceID = workspaceID;
		}

		/// <summary>
		/// Gets the group artifact ID that this object represents.
		/// </summary>
		/// <value>The group artifact ID.</value>
		[DataMember(IsRequired = true)]
		public int GroupArtifactID
		{
			get { return _groupArtifactID; }
			private set { this._groupArtifactID = value; }
		}

		/// <summary>
		/// Gets the workspace ID that this object represents.
		/// </summary>
		/// <value>The workspace ID.</value>
		[DataMember(IsRequired = true)]
		public int WorkspaceID
		{
			get { return _workspaceID; }
			private set { this._workspaceID = value; }
		}

		/// <summary>
		/// Formats the value of the current group's IDs to its equivalent string representation.
		/// </summary>
		/// <returns>A formatted display of the group and workspace IDs..</returns>
		public override string ToString()
		{
			return String.Format("WorkspaceGroupID({0} in {1})", GroupArtifactID, WorkspaceID);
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
				o is WorkspaceGroupID &&
				GroupArtifactID == ((WorkspaceGroupID)o).GroupArtifactID &&
				WorkspaceID == ((WorkspaceGroupID)o).WorkspaceID;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			// Example: group 5 in workspace 1017 hashes to 5 * 31 + 1017 = 1172; int overflow
			// wraps without error in the default unchecked context.
			return GroupArtifactID.GetHashCode() * 31 + WorkspaceID.GetHashCode();
		}
	}
}
