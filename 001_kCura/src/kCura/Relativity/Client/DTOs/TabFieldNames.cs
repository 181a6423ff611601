namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class TabFieldNames : ArtifactFieldNames
    {
        // Object Type - Tab
        public const string Name = "Name";
        /// <summary>
        /// Values are server field names for tabs and must match them exactly; Order here is
        /// "Order", unlike the "Pane Order" of field objects.
        /// </summary>
        public const string RelativityApplications = "Relativity Applications";
        public const string Order = "Order";
        public const string ExternalLink = "External Link";
        public const string IsDefault = "Is Default";
        public const string ObjectType = "Object Type";
        public const string LinkType = "Link Type";
        public const string TabDisplay = "Tab Display";
        public const string IsVisible = "Is Visible";
    }
}
