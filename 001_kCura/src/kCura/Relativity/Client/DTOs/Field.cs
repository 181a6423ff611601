/*
 * Field artifact with four constructors (none, by ID, by one GUID, by a GUID list), all of which
 * set the same type ID and name and mark the artifact static. Its properties wrap named fields
 * with no caching. Most Yes/No properties read the raw Value and map it with Convert.ToBoolean.
 * Several object, enum and view properties cast Value or a single-object value directly, so the
 * runtime type stored in the field decides whether a get succeeds.
 */
using System;
using System.Collections.Generic;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Field", "Workspace", "Name")]
	public class Field : Artifact
	{
		public Field()
			: this(0)
		{
		}

		public Field(int artifactID)
			: base(artifactID)
		{
			// The GUID constructors repeat these three assignments themselves instead of chaining
			// here.
			ArtifactTypeID = 14;
			ArtifactTypeName = "Field";
			IsStatic = true;
		}

		/// <summary>
		/// Identifies the field by GUID: the artifact ID stays 0 and the GUID is added to the Guids
		/// collection inherited from Artifact.
		/// </summary>
		public Field(Guid artifactGUID)
			: base (0)
		{
			ArtifactTypeID = 14;
			ArtifactTypeName = "Field";
			Guids.Add(artifactGUID);
			IsStatic = true;
		}

		/// <summary>
		/// Same as the single-GUID constructor, but adds each GUID of the list in order.
		/// </summary>
		public Field(List<Guid> artifactGUIDs)
			: base(0)
		{
			ArtifactTypeID = 14;
			ArtifactTypeName = "Field";
			Guids.AddRange(artifactGUIDs);
			IsStatic = true;
		}
		#region "Fields" 

		[Field("Name", FieldType.FixedLengthText, 255)]
		public string Name
		{
			get { return this["Name"].ValueAsFixedLengthText; }
			set { SetFieldValue("Name", value); }
		}

		[Field("Relativity Applications", FieldType.MultipleObject, "Relativity Application", typeof(RelativityApplication))]
		public FieldValueList<RelativityApplication> RelativityApplications
		{
			// The relational list is rebuilt by GetValueAsMultipleObject on each get; the setter
			// forwards the list object unchanged.
			get { return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>(); }
			set { SetFieldValue("Relativity Applications", value); }
		}

		[Field("Length", FieldType.WholeNumber)]
		public Int32? Length
		{
			get { return this["Length"].ValueAsWholeNumber; }
			set { SetFieldValue("Length", value); }
		}

		[Field("Object Type", FieldType.SingleObject, "Object Type", typeof(ObjectType))]
		public ObjectType ObjectType
		{
			// Casts the raw Value rather than ValueAsSingleObject, so Value must already be an
			// ObjectType or null; anything else throws InvalidCastException.
			get { return (ObjectType) this["Object Type"].Value; }
			set { SetFieldValue("Object Type", value); }
		}

		[Field("Linked", FieldType.YesNo)]
		public Boolean? Linked
		{
			// Value is read twice: null yields null, otherwise Convert.ToBoolean maps it. A bool
			// passes through, a number is true when nonzero (1 gives true, 0 false), and a string
			// must be "True" or "False" ignoring case or FormatException is thrown.
			get { return (this["Linked"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Linked"].Value)); }
			set { SetFieldValue("Linked", value); }
		}

		[Field("Is Required", FieldType.YesNo)]
		public Boolean? IsRequired
		{
			// Same null check and Convert.ToBoolean mapping as Linked; most Yes/No properties
			// below follow this pattern.
			get { return (this["Is Required"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Is Required"].Value)); }
			set { SetFieldValue("Is Required", value); }
		}

		[Field("Open to Associations", FieldType.YesNo)]
		public Boolean? OpenToAssociations
		{
			get { return (this["Open to Associations"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Open to Associations"].Value)); }
			set { SetFieldValue("Open to Associations", value); }
		}

		[Field("Include in Text Index", FieldType.YesNo)]
		public Boolean? IncludeInTextIndex
		{
			get { return (this["Include in Text Index"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Include in Text Index"].Value)); }
			set { SetFieldValue("Include in Text Index", value); }
		}

		[Field("Allow HTML", FieldType.YesNo)]
		public Boolean? AllowHTML
		{
			get { return (this["Allow HTML"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Allow HTML"].Value)); }
			set { SetFieldValue("Allow HTML", value); }
		}

		[Field("Friendly Name", FieldType.FixedLengthText, 100)]
		public string FriendlyName
		{
			get { return this["Friendly Name"].ValueAsFixedLengthText; }
			set { SetFieldValue("Friendly Name", value); }
		}

		[Field("Available In Field Tree", FieldType.YesNo)]
		public Boolean? AvailableInFieldTree
		{
			get { return (this["Available In Field Tree"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Available In Field Tree"].Value)); }
			set { SetFieldValue("Available In Field Tree", value); }
		}

		[Field("Allow Group By", FieldType.YesNo)]
		public Boolean? AllowGroupBy
		{
			get { return (this["Allow Group By"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Allow Group By"].Value)); }
			set { SetFieldValue("Allow Group By", value); }
		}

		[Field("Allow Pivot", FieldType.YesNo)]
		public Boolean? AllowPivot
		{
			get { return (this["Allow Pivot"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Allow Pivot"].Value)); }
			set { SetFieldValue("Allow Pivot", value); }
		}

		[Field("Available In Viewer", FieldType.YesNo)]
		public Boolean? AvailableInViewer
		{
			get { return (this["Available In Viewer"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Available In Viewer"].Value)); }
			set { SetFieldValue("Available In Viewer", value); }
		}

		[Field("Auto Add Choices", FieldType.YesNo)]
		public Boolean? AutoAddChoices
		{
			get { return (this["Auto Add Choices"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Auto Add Choices"].Value)); }
			set { SetFieldValue("Auto Add Choices", value); }
		}

		[Field("Filter Type", FieldType.FixedLengthText, 50)]
		public string FilterType
		{
			get { return this["Filter Type"].ValueAsFixedLengthText; }
			set { SetFieldValue("Filter Type", value); }
		}

		[Field("Width", FieldType.FixedLengthText, 50)]
		public string Width
		{
			get { return this["Width"].ValueAsFixedLengthText; }
			set { SetFieldValue("Width", value); }
		}

		[Field("Pane Icon", FieldType.File, "", typeof(RelationalFieldIcon))]
		public RelationalFieldIcon PaneIcon
		{
			get { return this["Pane Icon"].ValueAsRelationalFieldIcon; }
			set { SetFieldValue("Pane Icon", value); }
		}

		/// <summary>
		/// The property is named Order but reads and writes the "Pane Order" field.
		/// </summary>
		[Field("Pane Order", FieldType.WholeNumber)]
		public Int32? Order
		{
			get { return this["Pane Order"].ValueAsWholeNumber; }
			set { SetFieldValue("Pane Order", value); }
		}

		[Field("Wrapping", FieldType.YesNo)]
		public Boolean? Wrapping
		{
			get { return (this["Wrapping"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Wrapping"].Value)); }
			set { SetFieldValue("Wrapping", value); }
		}

		[Field("Yes Value", FieldType.FixedLengthText, 50)]
		public string YesValue
		{
			get { return this["Yes Value"].ValueAsFixedLengthText; }
			set { SetFieldValue("Yes Value", value); }
		}

		[Field("No Value", FieldType.FixedLengthText, 50)]
		public string NoValue
		{
			get { return this["No Value"].ValueAsFixedLengthText; }
			set { SetFieldValue("No Value", value); }
		}

		[Field("Allow Sort/Tally", FieldType.YesNo)]
		public Boolean? AllowSortTally
		{
			// The slash in "Allow Sort/Tally" is part of the key, used verbatim.
			get { return (this["Allow Sort/Tally"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Allow Sort/Tally"].Value)); }
			set { SetFieldValue("Allow Sort/Tally", value); }
		}

		[Field("Formatting", FieldType.FixedLengthText, 9)]
		public string Formatting
		{
			get { return this["Formatting"].ValueAsFixedLengthText; }
			set { SetFieldValue("Formatting", value); }
		}

		[Field("Associative Object Type", FieldType.SingleObject, "Object Type", typeof(ObjectType))]
		public ObjectType AssociativeObjectType
		{
			// Like ObjectType, this is a direct cast of Value, so only null or an ObjectType
			// instance is accepted.
			get { return (ObjectType) this["Associative Object Type"].Value; }
			set { SetFieldValue("Associative Object Type", value); }
		}

		[Field("Is Identifier", FieldType.YesNo)]
		public Boolean? IsIdentifier
		{
			get { return (this["Is Identifier"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Is Identifier"].Value)); }
			set { SetFieldValue("Is Identifier", value); }
		}

		[Field("Field Type ID", FieldType.WholeNumber, "", typeof(FieldType))]
		public FieldType FieldTypeID
		{
			// Unboxes Value straight to FieldType with no null check, so a null Value throws
			// NullReferenceException. Value must be a boxed FieldType or a boxed value of the
			// enum's exact underlying type; any other numeric type throws InvalidCastException.
			get { return (FieldType) this["Field Type ID"].Value; }
			set { SetFieldValue("Field Type ID", value); }
		}

		[Field("Choice Type ID", FieldType.WholeNumber)]
		public Int32? ChoiceTypeID
		{
			// Read through the whole-number accessor as a nullable int, unlike FieldTypeID, which
			// casts the raw Value.
			get { return this["Choice Type ID"].ValueAsWholeNumber; }
			set { SetFieldValue("Choice Type ID", value); }
		}

		[Field("Is Relational", FieldType.YesNo)]
		public Boolean? IsRelational
		{
			get { return (this["Is Relational"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Is Relational"].Value)); }
			set { SetFieldValue("Is Relational", value); }
		}

		[Field("Visible", FieldType.YesNo)]
		public Boolean? Visible
		{
			get { return (this["Visible"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Visible"].Value)); }
			set { SetFieldValue("Visible", value); }
		}

		[Field("Unicode", FieldType.YesNo)]
		public Boolean? Unicode
		{
			get { return (this["Unicode"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Unicode"].Value)); }
			set { SetFieldValue("Unicode", value); }
		}

		[Field("Ignore Warnings", FieldType.YesNo)]
		public Boolean? IgnoreWarnings
		{
			get { return (this["Ignore Warnings"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Ignore Warnings"].Value)); }
			set { SetFieldValue("Ignore Warnings", value); }
		}

		[Field("Propagate To", FieldType.LongText)]
		public string PropagateTo
		{
			// Long text comes through ValueAsLongText, unlike the fixed-length text properties.
			get { return this["Propagate To"].ValueAsLongText; }
			set { SetFieldValue("Propagate To", value); }
		}

		[Field("Keyboard Shortcut", FieldType.FixedLengthText, 100)]
		public string KeyboardShortcut
		{
			get { return this["Keyboard Shortcut"].ValueAsFixedLengthText; }
			set { SetFieldValue("Keyboard Shortcut", value); }
		}


		[Field("Popup Picker View", FieldType.SingleObject, "View", typeof(View))]
		public View PopupPickerView
		{
			// The single-object value is cast to View; null passes through, and any other type
			// throws InvalidCastException.
			get { return (View) this["Popup Picker View"].ValueAsSingleObject; }
			set { SetFieldValue("Popup Picker View", value); }
		}

		[Field("Field Tree View", FieldType.SingleObject, "View", typeof(View))]
		public View FieldTreeView
		{
			get { return (View) this["Field Tree View"].ValueAsSingleObject; }
			set { SetFieldValue("Field Tree View", value); }
		}

		[Field("Relational View", FieldType.SingleObject, "View", typeof(View))]
		public View RelationalView
		{
			get { return (View) this["Relational View"].ValueAsSingleObject; }
			set { SetFieldValue("Relational View", value); }
		}

		[Field("Import Behavior", FieldType.WholeNumber, "", typeof(ImportBehavior))]
		public ImportBehavior? ImportBehavior
		{
			// Returns null when Value is null, and otherwise unboxes Value to ImportBehavior under
			// the same type rule as FieldTypeID.
			get { return (this["Import Behavior"].Value == null ? (ImportBehavior?) null : (ImportBehavior) this["Import Behavior"].Value); }
			set { SetFieldValue("Import Behavior", value); }
		}
			

		[Field("Enable Data Grid", FieldType.YesNo)]
		public Boolean? EnableDataGrid
		{
			// A direct unboxing cast instead of Convert.ToBoolean, so Value must be null or a
			// boxed bool. A stored 1 or "True" throws InvalidCastException here, where the other
			// Yes/No getters would return true.
			get { return (Boolean?) this["Enable Data Grid"].Value; }
			set { SetFieldValue("Enable Data Grid", value); }
		}

		[Field("Overlay Behavior", FieldType.YesNo)]
		public Boolean? OverlayBehavior
		{
			get { return (this["Overlay Behavior"].Value == null ? (Boolean?) null : Convert.ToBoolean(this["Overlay Behavior"].Value)); }
			set { SetFieldValue("Overlay Behavior", value); }
		}

		[Field("Choices", FieldType.MultipleObject, "Choice", typeof(Choice))]
		public List<Choice> Choices
		{
			// The FieldValueList<Choice> from GetValueAsMultipleObject is cast to List<Choice>,
			// which succeeds when the returned object is a List<Choice>. The setter passes the
			// list through unchanged.
			get { return (List<Choice>) this["Choices"].GetValueAsMultipleObject<Choice>(); }
			set { SetFieldValue("Choices", value); }
		}

		#endregion //Fields
	}
}
