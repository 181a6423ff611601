/*
 * Holds the display-name strings for field properties, adding to the names inherited from
 * ArtifactFieldNames. A caller passes one to FieldValue(string) and finds it again with the
 * name-based Get extension, which compares with ==, so each value must match the field's name
 * exactly, including case and spacing. These are const, so their values are copied into calling
 * assemblies when those are compiled, and changing one means rebuilding those callers.
 */
namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class FieldFieldNames : ArtifactFieldNames
    {
        // Object Type - Field
        public const string Name = "Name";
        /// <summary>
        /// The same string appears as a separate const in other *FieldNames classes, so a change
        /// here does not carry over to them.
        /// </summary>
        public const string RelativityApplications = "Relativity Applications";
        public const string Length = "Length";
        public const string IsRequired = "Is Required";
        public const string OpenToAssociations = "Open to Associations";
        public const string IncludeInTextIndex = "Include in Text Index";
        public const string Unicode = "Unicode";
        public const string IgnoreWarnings = "Ignore Warnings";
        public const string AllowHTML = "Allow HTML";
        public const string FriendlyName = "Friendly Name";
        public const string AvailableInFieldTree = "Available In Field Tree";
        public const string AllowGroupBy = "Allow Group By";
        public const string AllowPivot = "Allow Pivot";
        public const string AvailableInViewer = "Available In Viewer";
        public const string AutoAddChoices = "Auto Add Choices";
        public const string ObjectType = "Object Type";
        public const string FilterType = "Filter Type";
        public const string Linked = "Linked";
        public const string Width = "Width";
        public const string Wrapping = "Wrapping";
        public const string YesValue = "Yes Value";
        public const string NoValue = "No Value";
        /// <summary>
        /// The slash is part of the name and is compared exactly as written.
        /// </summary>
        public const string AllowSortTally = "Allow Sort/Tally";
        public const string Formatting = "Formatting";
        public const string AssociativeObjectType = "Associative Object Type";
        public const string IsIdentifier = "Is Identifier";
        public const string ChoiceTypeID = "Choice Type ID";
        public const string FieldTypeID = "Field Type ID";
        public const string IsRelational = "Is Relational";
        public const string Visible = "Visible";
        public const string PropagateTo = "Propagate To";
        public const string KeyboardShortcut = "Keyboard Shortcut";
        public const string PopupPickerView = "Popup Picker View";
        public const string FieldTreeView = "Field Tree View";
        public const string RelationalView = "Relational View";
        public const string ImportBehavior = "Import Behavior";
        public const string EnableDataGrid = "Enable Data Grid";
        public const string Choices = "Choices";
        public const string PaneIcon = "Pane Icon";
        /// <summary>
        /// The member is named Order but its string is "Pane Order", so it matches a field named
        /// Pane Order and not the plain "Order" used in LayoutFieldNames and TabFieldNames.
        /// </summary>
        public const string Order = "Pane Order";
        public const string OverlayBehavior = "Overlay Behavior";
    }
}
