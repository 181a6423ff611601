/*
 * Names of view properties, added to the inherited ArtifactFieldNames. As in the other *FieldNames
 * classes, they are exact, case-sensitive strings used for name-based field lookups.
 */
namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class ViewFieldNames : ArtifactFieldNames
    {
        // Object Type - View
        public const string DisplayField = "Display Field";
        public const string GroupDefinitionField = "Group Definition Field";
        public const string IndentationDefinitionField = "Indentation Definition Field";
        public const string IsVisible = "Is Visible";
        public const string Name = "Name";
        public const string ObjectType = "Object Type";
        public const string Order = "Order";
        public const string RelativityApplications = "Relativity Applications";
        public const string RenderLinks = "Render Links";
        public const string VisibleInDropdown = "Visible In Dropdown";
        public const string VisualizationType = "Visualization Type";
        /// <summary>
        /// The member name ends in ID, but its string is "Dashboard", so it matches the field with
        /// that name and not one named "Dashboard ID".
        /// </summary>
        public const string DashboardID = "Dashboard";
    }
}
