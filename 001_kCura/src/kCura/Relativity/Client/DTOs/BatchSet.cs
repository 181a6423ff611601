namespace kCura.Relativity.Client.DTOs
{
	using System;
	using Attributes;
	using Extensions;

	/// <summary>
	/// Represents a collection of batches to be routed through a Relativity-based workflow.
	/// </summary>
	[Artifact("Batch Set", "Workspace", "Name")]
	public class BatchSet :Artifact
	{
		#region Constructors

		/// <summary>
		/// Creates a new, empty Batch Set.
		/// </summary>
		public BatchSet()
			: this(artifactID: 0)
		{
			
		}

		/// <summary>
		/// Creates a new Batch Set for the specified artifact ID.
		/// </summary>
		/// <param name="artifactID">The ID of the Batch Set to be created or updated.</param>
		public BatchSet(int artifactID)
			: base (artifactID)
		{
			// Fixes the type identity so a new Batch Set is recognised without being loaded first;
			// the type ID here is 24.
			this.ArtifactTypeID = 24;
			this.ArtifactTypeName = "Batch Set";
			this.IsStatic = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the [Name] field.
		/// </summary>
		/// <value>The [Name] field.</value>
		[Field("Name", FieldType.FixedLengthText, 255)]
		public string Name
		{
			get
			{
				// Every getter here throws FieldNotFoundException when the field was not read in,
				// so request the fields you will use.
				return this["Name"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Maximum Batch Size] field.
		/// </summary>
		/// <value>The [Maximum Batch Size] field.</value>
		[Field("Maximum Batch Size", FieldType.WholeNumber)]
		public int? MaximumBatchSize
		{
			get
			{
				return this["Maximum Batch Size"].ValueAsWholeNumber;
			}
			set
			{
				// Setters add the field if it is missing and mark it updated, so only fields that
				// were set are sent on update.
				SetFieldValue("Maximum Batch Size", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Prefix] field.
		/// </summary>
		/// <value>The [Batch Prefix] field.</value>
		[Field("Batch Prefix", FieldType.LongText)]
		public string BatchPrefix
		{
			get
			{
				return this["Batch Prefix"].ValueAsLongText;
			}
			set
			{
				SetFieldValue("Batch Prefix", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Auto Batch] field.
		/// </summary>
		/// <value>The [Auto Batch] field.</value>
		[Field("Auto Batch", FieldType.YesNo)]
		public bool? AutoBatch
		{
			get
			{
				// Null means the field is present but unset; it does not mean false.
				return this["Auto Batch"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Auto Batch", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Pre-convert Documents] field.
		/// </summary>
		/// <value>The [Pre-convert Documents] field.</value>
		[Field("Pre-convert Documents", FieldType.YesNo)]
		public bool? PreconvertDocuments
		{
			get
			{
				return this["Pre-convert Documents"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Pre-convert Documents", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Minimum Batch Size] field.
		/// </summary>
		/// <value>The [Minimum Batch Size] field.</value>
		[Field("Minimum Batch Size", FieldType.WholeNumber)]
		public int? MinimumBatchSize
		{
			get
			{
				return this["Minimum Batch Size"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Minimum Batch Size", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Auto Create Rate(minutes)] field.
		/// </summary>
		/// <value>The [Auto Create Rate(minutes)] field.</value>
		[Field("Auto Create Rate(minutes)", FieldType.WholeNumber)]
		public int? AutoCreateRateMinutes
		{
			get
			{
				// The field name includes the unit and no space, and names match exactly, so it
				// must be written exactly as shown.
				return this["Auto Create Rate(minutes)"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Auto Create Rate(minutes)", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Last Successful Run] field.
		/// </summary>
		/// <value>The [Last Successful Run] field.</value>
		[Field("Last Successful Run", FieldType.Date)]
		public DateTime? LastSuccessfulRun
		{
			get
			{
				// Null is returned for a present field with no value, such as a set that has never
				// run.
				return this["Last Successful Run"].ValueAsDate;
			}
			set
			{
				SetFieldValue("Last Successful Run", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Last Error Reported] field.
		/// </summary>
		/// <value>The [Last Error Reported] field.</value>
		[Field("Last Error Reported", FieldType.LongText)]
		public string LastErrorReported
		{
			get
			{
				return this["Last Error Reported"].ValueAsLongText;
			}
			set
			{
				SetFieldValue("Last Error Reported", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Documents to be Batched] field.
		/// </summary>
		/// <value>The [Documents to be Batched] field.</value>
		[Field("Documents to be Batched", FieldType.WholeNumber)]
		public int? DocumentsToBeBatched
		{
			get
			{
				return this["Documents to be Batched"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Documents to be Batched", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Status] field.
		/// </summary>
		/// <value>The [Status] field.</value>
		[Field("Status", FieldType.WholeNumber)]
		public int? Status
		{
			get
			{
				// Holds the status as a plain number, not as a choice.
				return this["Status"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Status", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Unit Field] field.
		/// </summary>
		/// <value>The [Batch Unit Field] field.</value>
		[Field("Batch Unit Field", FieldType.SingleObject, "Field", typeof(Field))]
		public Field BatchUnitField
		{
			get
			{
				// A direct cast, so a stored value that is not a Field throws
				// InvalidCastException.
				return (Field)this["Batch Unit Field"].Value;
			}
			set
			{
				SetFieldValue("Batch Unit Field", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Family Field] field.
		/// </summary>
		/// <value>The [Family Field] field.</value>
		[Field("Family Field", FieldType.SingleObject, "Field", typeof(Field))]
		public Field FamilyField
		{
			get
			{
				return (Field)this["Family Field"].Value;
			}
			set
			{
				SetFieldValue("Family Field", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Reviewed Field] field.
		/// </summary>
		/// <value>The [Reviewed Field] field.</value>
		[Field("Reviewed Field", FieldType.SingleObject, "Field", typeof(Field))]
		public Field ReviewedField
		{
			get
			{
				return (Field)this["Reviewed Field"].Value;
			}
			set
			{
				SetFieldValue("Reviewed Field", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Data Source] field.
		/// </summary>
		/// <value>The [Batch Data Source] field.</value>
		[Field("Batch Data Source", FieldType.SingleObject, "Field", typeof(Artifact))]
		public Artifact BatchDataSource
		{
			get
			{
				// Typed as a base Artifact, so any kind of artifact can be stored and returned
				// here.
				return (Artifact)this["Batch Data Source"].Value;
			}
			set
			{
				SetFieldValue("Batch Data Source", value);
			}
		}

		#endregion
	}
}
