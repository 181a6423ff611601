namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class RelativityScriptFieldNames : ArtifactFieldNames
    {
        // Object Type - Script
        public const string Body = "Body";
        /// <summary>
        /// Values are server field names for scripts and must match them exactly.
        /// </summary>
        public const string Category = "Category";
        public const string Description = "Description";
        public const string Key = "Key";
        public const string Name = "Name";
        public const string RelativityApplications = "Relativity Applications";
        public const string Version = "Version";
    }
}
