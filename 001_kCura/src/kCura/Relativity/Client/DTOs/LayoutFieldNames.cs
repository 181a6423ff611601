namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class LayoutFieldNames : ArtifactFieldNames
    {
        // Object Type - Layout
        public const string Name = "Name";
        /// <summary>
        /// Values must match the server's layout field names exactly, including spaces.
        /// </summary>
        public const string ObjectType = "Object Type";
        public const string Order = "Order";
        public const string OverwriteProtection = "Overwrite Protection";
        public const string RelativityApplications = "Relativity Applications";
    }
}
