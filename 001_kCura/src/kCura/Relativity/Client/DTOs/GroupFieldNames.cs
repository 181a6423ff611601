namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class GroupFieldNames : ArtifactFieldNames
    {
        // Object Type - Group
        public const string GroupType = "Group Type";
        /// <summary>
        /// Name hides any member of the same name in ArtifactFieldNames; the value stays "Name".
        /// </summary>
        public const string Name = "Name";
        public const string Users = "Users";
        public const string Workspaces = "Workspaces";
        /// <summary>
        /// Each constant is sent as a field name, so renaming the string changes which server field
        /// is read or written.
        /// </summary>
        public const string WorkspaceGroupIDs = "Workspace Group IDs";
        public const string Client = "Client";
    }
}
