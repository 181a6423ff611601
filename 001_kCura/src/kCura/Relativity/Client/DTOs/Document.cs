/*
 * Document artifact whose properties are thin, uncached wrappers over named fields. Each getter
 * reads this[name] through a typed accessor on every call, and each setter forwards the value
 * unchanged to SetFieldValue. No FieldNotFoundException is caught here, so whatever the indexer or
 * accessor throws for an absent field reaches the caller. Relational fields come back as
 * FieldValueList<T> of the related artifact type, and the multi-choice field as
 * MultiChoiceFieldValueList.
 */
using System;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
	[Artifact("Document", "Folder", null)]
	public class Document : Artifact
	{
		public Document()
			: this(0)
		{
		}

		/// <summary>
		/// Unlike the other artifacts shown, IsStatic is not set here, so it keeps whatever value
		/// the Artifact base gives it.
		/// </summary>
		public Document(int artifactID)
			: base(artifactID)
		{
			ArtifactTypeID = 10;
			ArtifactTypeName = "Document";
		}

		#region "Fields" 

		[Field("File Icon", FieldType.FixedLengthText, 200)]
		public string FileIcon
		{
			get { return this["File Icon"].ValueAsFixedLengthText; }
			set { SetFieldValue("File Icon", value); }
		}

		[Field("Folder Name", FieldType.FixedLengthText, 200)]
		public string FolderName
		{
			get { return this["Folder Name"].ValueAsFixedLengthText; }
			set { SetFieldValue("Folder Name", value); }
		}

		[Field("Has Images", FieldType.SingleChoice, "Choice", typeof(Choice))]
		public Choice HasImages
		{
			get { return this["Has Images"].ValueAsSingleChoice; }
			// The Choice object itself goes to SetFieldValue, not its ArtifactID as in
			// Client.Status.
			set { SetFieldValue("Has Images", value); }
		}

		[Field("Has Inline Tags", FieldType.YesNo)]
		public Boolean? HasInlineTags
		{
			get { return this["Has Inline Tags"].ValueAsYesNo; }
			set { SetFieldValue("Has Inline Tags", value); }
		}

		[Field("Has Native", FieldType.YesNo)]
		public Boolean? HasNative
		{
			get { return this["Has Native"].ValueAsYesNo; }
			set { SetFieldValue("Has Native", value); }
		}

		[Field("Relativity Image Count", FieldType.WholeNumber)]
		public Int32? RelativityImageCount
		{
			get { return this["Relativity Image Count"].ValueAsWholeNumber; }
			set { SetFieldValue("Relativity Image Count", value); }
		}

		/// <summary>
		/// Returned as nullable decimal straight from ValueAsDecimal; no conversion or range check
		/// happens here.
		/// </summary>
		[Field("Relativity Native Time Zone Offset", FieldType.Decimal)]
		public Decimal? RelativityNativeTimeZoneOffset
		{
			get { return this["Relativity Native Time Zone Offset"].ValueAsDecimal; }
			set { SetFieldValue("Relativity Native Time Zone Offset", value); }
		}

		[Field("Relativity Native Type", FieldType.FixedLengthText, 255)]
		public string RelativityNativeType
		{
			get { return this["Relativity Native Type"].ValueAsFixedLengthText; }
			set { SetFieldValue("Relativity Native Type", value); }
		}

		/// <summary>
		/// The getter builds the list through GetValueAsMultipleObject&lt;Batch&gt; on each call;
		/// the setter hands the list object to SetFieldValue as is.
		/// </summary>
		[Field("Batch", FieldType.MultipleObject, "Batch", typeof(Batch))]
		public FieldValueList<Batch> Batch
		{
			get { return this["Batch"].GetValueAsMultipleObject<Batch>(); }
			set { SetFieldValue("Batch", value); }
		}

		/// <summary>
		/// Names containing "::" are used verbatim as the key for both reading and writing, exactly
		/// like plain field names.
		/// </summary>
		[Field("Batch::Batch Set", FieldType.MultipleObject, "Batch Set", typeof(BatchSet))]
		public FieldValueList<BatchSet> Batch_BatchSet
		{
			get { return this["Batch::Batch Set"].GetValueAsMultipleObject<BatchSet>(); }
			set { SetFieldValue("Batch::Batch Set", value); }
		}

		[Field("Batch::Assigned To", FieldType.MultipleObject, "User", typeof(User))]
		public FieldValueList<User> Batch_AssignedTo
		{
			get { return this["Batch::Assigned To"].GetValueAsMultipleObject<User>(); }
			set { SetFieldValue("Batch::Assigned To", value); }
		}

		/// <summary>
		/// This status is read as a multiple-object list of Choice, not through the single- or
		/// multi-choice accessors.
		/// </summary>
		[Field("Batch::Status", FieldType.MultipleObject, "Choice", typeof(Choice))]
		public FieldValueList<Choice> Batch_Status
		{
			get { return this["Batch::Status"].GetValueAsMultipleObject<Choice>(); }
			set { SetFieldValue("Batch::Status", value); }
		}

		[Field("Time Zone Field", FieldType.WholeNumber)]
		public Int32? TimeZoneField
		{
			get { return this["Time Zone Field"].ValueAsWholeNumber; }
			set { SetFieldValue("Time Zone Field", value); }
		}

		[Field("Supported By Viewer", FieldType.YesNo)]
		public Boolean? SupportedByViewer
		{
			get { return this["Supported By Viewer"].ValueAsYesNo; }
			set { SetFieldValue("Supported By Viewer", value); }
		}

		[Field("Relativity Native File Location", FieldType.FixedLengthText, 255)]
		public string RelativityNativeFileLocation
		{
			get { return this["Relativity Native File Location"].ValueAsFixedLengthText; }
			set { SetFieldValue("Relativity Native File Location", value); }
		}

		[Field("Image QC Status", FieldType.MultipleChoice)]
		public MultiChoiceFieldValueList ImageQCStatus
		{
			get { return this["Image QC Status"].ValueAsMultipleChoice; }
			set { SetFieldValue("Image QC Status", value); }
		}

		#endregion //Fields
	}
}
