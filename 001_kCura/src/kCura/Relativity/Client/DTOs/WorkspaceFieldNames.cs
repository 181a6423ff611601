/*
 * Names of workspace properties, added to the inherited ArtifactFieldNames. They are used to build
 * FieldValue objects by name and to find them with the name-based Get, which needs an exact match.
 */
namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class WorkspaceFieldNames : ArtifactFieldNames
    {
        // Object Type - Matter
        public const string Name = "Name";
        public const string RootFolderID = "Root Folder ID";
        public const string ServerID = "Server ID";
        public const string DownloadHandlerApplicationPath = "Download Handler Application Path";
        public const string Accessible = "Accessible";
        public const string SQLFullTextLanguageCodeID = "SQL Full Text Language Code ID";
        /// <summary>
        /// GroupFieldNames has the same string as its own separate const.
        /// </summary>
        public const string Client = "Client";
        public const string MatterID = "Matter ID";
        public const string Status = "Status";
        public const string EnableDataGrid = "Enable Data Grid";
        public const string DefaultFileLocation = "Default File Location";
        /// <summary>
        /// The member name differs from its string: it matches the field named "Data Grid Dedicated
        /// File Location", not "Default Data Grid Location".
        /// </summary>
        public const string DefaultDataGridLocation = "Data Grid Dedicated File Location";
        public const string ResourcePoolID = "Resource Pool ID";
        public const string DatabaseLocation = "Database Location";
        public const string WorkspaceAdminGroup = "Workspace Admin Group";
        public const string DefaultCacheLocation = "Default Cache Location";
        public const string Credentials = "Credentials";
    }
}
