/*
 * Represents a view as an artifact in the same style as Tab. Each property reads its named field
 * through the indexer and writes it through SetFieldValue, with no cached state. The Artifact
 * attribute adds "Workspace" after the name. Single-object fields are read through
 * ValueAsSingleObject and cast to Field or ObjectType.
 */
using System;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
    [Artifact("View", "Workspace")]
    public class View : Artifact
    {
        /// <summary>
        /// Chains to the ID constructor with 0 so the view type setup always runs.
        /// </summary>
        public View() : this(0)
        {
        }

        public View(int artifactID)
            : base(artifactID)
        {
            // Type ID, name and IsStatic are set on every construction.
            ArtifactTypeID = (int)SystemArtifactTypes.View;
            ArtifactTypeName = "View";
            IsStatic = true;
        }

        [Field("Display Field", FieldType.SingleObject, "Field", typeof(Field))]
        public Field DisplayField
        {
            // The cast turns the untyped single-object value into a Field. A value of another type
            // throws InvalidCastException, and null passes through as null.
            get { return (Field)this["Display Field"].ValueAsSingleObject; }
            set { SetFieldValue("Display Field", value); } 
        }

        [Field("Group Definition Field", FieldType.SingleObject, "Field", typeof(Field))]
        public Field GroupDefinitionField
        {
            get { return (Field)this["Group Definition Field"].ValueAsSingleObject; }
            set { SetFieldValue("Group Definition Field", value); }
        }

        [Field("Indentation Definition Field", FieldType.SingleObject, "Field", typeof (Field))]
        public Field IndentationDefinitionField
        {
            // Same cast pattern as DisplayField, using its own field name.
            get { return (Field)this["Indentation Definition Field"].ValueAsSingleObject; }
            set { SetFieldValue("Indentation Definition Field", value); }
        }

        [Field("Is Visible", FieldType.YesNo)]
        public bool? IsVisible
        {
            get { return this["Is Visible"].ValueAsYesNo; }
            set { SetFieldValue("Is Visible", value); }
        }

        /// <summary>
        /// Name is capped at 75 characters by the attribute here, while Tab's Name allows 255.
        /// </summary>
        [Field("Name", FieldType.FixedLengthText, 75)]
        public string Name
        {
            get { return this["Name"].ValueAsFixedLengthText; }
            set { SetFieldValue("Name", value); }
        }

        [Field("Object Type", FieldType.SingleObject, "Object Type", typeof(ObjectType))]
        public ObjectType ObjectType
        {
            // Uses ValueAsSingleObject and then casts to ObjectType. A non-ObjectType value throws
            // InvalidCastException.
            get { return (ObjectType)this["Object Type"].ValueAsSingleObject; }
            set { SetFieldValue("Object Type", value); }
        }

        [Field("Order", FieldType.WholeNumber)]
        public int? Order
        {
            get { return this["Order"].ValueAsWholeNumber; }
            set { SetFieldValue("Order", value); }
        }

        [Field("Relativity Applications", FieldType.MultipleObject, "Relativity Application", typeof(RelativityApplication))]
        public FieldValueList<RelativityApplication> RelativityApplications
        {
            // Each read converts the multiple-object field to a fresh typed list call, since
            // nothing is cached.
            get { return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>(); }
            set  { SetFieldValue("Relativity Applications", value); }
        }

        [Field("Render Links", FieldType.YesNo)]
        public bool? RenderLinks
        {
            get { return this["Render Links"].ValueAsYesNo; }
            set { SetFieldValue("Render Links", value); }
        }

        [Field("Visible In Dropdown", FieldType.YesNo)]
        public bool? VisibleInDropdown
        {
            get { return this["Visible In Dropdown"].ValueAsYesNo; }
            set { SetFieldValue("Visible In Dropdown", value); }
        }

        [Field("Visualization Type", FieldType.WholeNumber)]
        public int? VisualizationType
        {
            // A nullable whole number read straight from the field, so null means the field holds
            // no value.
            get { return this["Visualization Type"].ValueAsWholeNumber; }
            set { SetFieldValue("Visualization Type", value); }
        }

        /// <summary>
        /// The property name DashboardID differs from the field name "Dashboard". Reads and writes
        /// go by the string key.
        /// </summary>
        [Field("Dashboard", FieldType.WholeNumber)]
        public int? DashboardID
        {
            get { return this["Dashboard"].ValueAsWholeNumber; }
            set { SetFieldValue("Dashboard", value); }
        }
    }
}
