namespace kCura.Relativity.Client.DTOs
{
	using Attributes;
	using Extensions;

	/// <summary>
	/// Holds section of substantive documents to review that requires staging.
	/// </summary>
	[Artifact("Batch", "Workspace", "Name")]
	public class Batch :Artifact
	{
		#region Constructors

		/// <summary>
		/// Creates a new, empty Batch.
		/// </summary>
		public Batch()
			: this(artifactID: 0)
		{
			
		}

		/// <summary>
		/// Creates a new Batch for the specified artifact ID.
		/// </summary>
		/// <param name="artifactID">The ID of the Batch to be created or updated.</param>
		public Batch(int artifactID)
			: base (artifactID)
		{
			// Fixes the type identity so a new Batch is recognised without being loaded first; the
			// type ID here is 27.
			this.ArtifactTypeID = 27;
			this.ArtifactTypeName = "Batch";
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
				// All getters throw FieldNotFoundException when the field was not loaded, unlike
				// the cached Choice properties.
				return this["Name"].ValueAsFixedLengthText;
			}
			set
			{
				// Setters add the field if absent and mark it updated so the next update saves it.
				SetFieldValue("Name", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Assigned To] field.
		/// </summary>
		/// <value>The [Assigned To] field.</value>
		[Field("Assigned To", FieldType.SingleObject, "User", typeof(User))]
		public User AssignedTo
		{
			get
			{
				// A direct cast, so a stored value of another type throws InvalidCastException
				// rather than returning null.
				return (User)this["Assigned To"].Value;
			}
			set
			{
				SetFieldValue("Assigned To", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Set] field.
		/// </summary>
		/// <value>The [Batch Set] field.</value>
		[Field("Batch Set", FieldType.SingleObject, "Batch Set", typeof(BatchSet))]
		public BatchSet BatchSet
		{
			get
			{
				return (BatchSet)this["Batch Set"].Value;
			}
			set
			{
				SetFieldValue("Batch Set", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Status] field.
		/// </summary>
		/// <value>The [Batch Status] field.</value>
		[Field("Batch Status", FieldType.SingleChoice, "Choice", typeof(Choice))]
		public Choice BatchStatus
		{
			get
			{
				// Read through the single-choice accessor, so the stored value must be a choice.
				return this["Batch Status"].ValueAsSingleChoice;
			}
			set
			{
				SetFieldValue("Batch Status", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Reviewed] field.
		/// </summary>
		/// <value>The [Reviewed] field.</value>
		[Field("Reviewed", FieldType.WholeNumber)]
		public int? Reviewed
		{
			get
			{
				// Null means the field is present but holds no value; an absent field throws
				// instead.
				return this["Reviewed"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Reviewed", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Size] field.
		/// </summary>
		/// <value>The [Batch Size] field.</value>
		[Field("Batch Size", FieldType.WholeNumber)]
		public int? BatchSize
		{
			get
			{
				return this["Batch Size"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Batch Size", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Unit] field.
		/// </summary>
		/// <value>The [Batch Unit] field.</value>
		[Field("Batch Unit", FieldType.FixedLengthText, 255)]
		public string BatchUnit
		{
			get
			{
				return this["Batch Unit"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Batch Unit", value);
			}
		}

		/// <summary>
		/// Gets or sets the [Batch Number] field.
		/// </summary>
		/// <value>The [Batch Number] field.</value>
		[Field("Batch Number", FieldType.WholeNumber)]
		public int? BatchNumber
		{
			get
			{
				return this["Batch Number"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Batch Number", value);
			}
		}

		#endregion
	}
}
