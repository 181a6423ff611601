/*
 * Represents a tab as an artifact with no state of its own. Each property reads a named field
 * through the base class's string indexer and writes it through SetFieldValue. The constructors
 * fix the artifact type ID and name to the tab values and set IsStatic. Each Field attribute pairs
 * the same field name with its field type, and for some fields a length or a related artifact
 * type, so a read always goes to the field store and nothing is cached here.
 */
using System;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
    [Artifact("Tab")]
    public class Tab : Artifact
    {
        /// <summary>
        /// Chains to the ID constructor with 0, so a tab created without an ID gets the same type
        /// setup.
        /// </summary>
        public Tab() : this(0)
        {
        }

        public Tab(int artifactID)
            : base(artifactID)
        {
            // Type ID and name are assigned on every construction, whatever ID is passed in.
            ArtifactTypeID = (int)SystemArtifactTypes.Tab;
            ArtifactTypeName = "Tab";
            IsStatic = true;
        }

        /// <summary>
        /// The string key used in the getter and setter must match the attribute's field name
        /// exactly, because both lookup and write go by that string.
        /// </summary>
        [Field("Name", FieldType.FixedLengthText, 255)]
        public string Name
        {
            get { return this["Name"].ValueAsFixedLengthText; }
            set { SetFieldValue("Name", value); }
        }

        [Field("Order", FieldType.WholeNumber)]
        public int? Order
        {
            get { return this["Order"].ValueAsWholeNumber; }
            set { SetFieldValue("Order", value); }
        }

        [Field("External Link", FieldType.LongText)]
        public string ExternalLink
        {
            get { return this["External Link"].ValueAsLongText; }
            set { SetFieldValue("External Link", value); }
        }

        [Field("Is Default", FieldType.YesNo)]
        public bool? IsDefault
        {
            get { return this["Is Default"].ValueAsYesNo; }
            set { SetFieldValue("Is Default", value); }
        }

        [Field("Object Type", FieldType.SingleObject, "Object Type", typeof(ObjectType))]
        public ObjectType ObjectType
        {
            // Casts the untyped field value directly. A value of any other type throws
            // InvalidCastException, and a null value comes back as null.
            get { return (ObjectType)this["Object Type"].Value; }
            set { SetFieldValue("Object Type", value); }
        }

        [Field("Relativity Applications", FieldType.MultipleObject, "Relativity Application", typeof(RelativityApplication))]
        public FieldValueList<RelativityApplication> RelativityApplications
        {
            // The multiple-object field is converted to a typed list of RelativityApplication on
            // every read, since nothing is cached in this class.
            get { return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>(); }
            set { SetFieldValue("Relativity Applications", value); }
        }

        [Field("Tab Display", FieldType.WholeNumber)]
        public int? TabDisplay
        {
            get { return this["Tab Display"].ValueAsWholeNumber; }
            set { SetFieldValue("Tab Display", value); }
        }

        [Field("Link Type", FieldType.FixedLengthText)]
        public string LinkType
        {
            get { return this["Link Type"].ValueAsFixedLengthText; }
            set { SetFieldValue("Link Type", value); }
        }

        [Field("Is Visible", FieldType.YesNo)]
        public bool? IsVisible
        {
            get { return this["Is Visible"].ValueAsYesNo; }
            set { SetFieldValue("Is Visible", value); }
        }
    }
}
