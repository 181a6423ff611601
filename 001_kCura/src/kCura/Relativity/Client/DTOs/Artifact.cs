namespace kCura.Relativity.Client.DTOs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using Attributes;
	using kCura.Relativity.Client.DTOs.Extensions;

	/// <summary>
	/// An artifact is a system object that exists in the Relativity database.
	/// Each Relativity Data Object (RDO) should be categorized as an Artifact.
	/// Each artifact type will also have an artifact type name and ID.
	/// </summary>
	[KnownType(typeof(List<FieldValue>))]
	[KnownType(typeof(Group))]
	[KnownType(typeof(Client))]
	[DataContract(Namespace = "http://services.vendor.example/Relativity.SDK/03/2012")]
	public class Artifact
	{
		#region Constructors

		/// <summary>
		/// Creates a new, empty artifact.
		/// </summary>
		public Artifact()
			: this(artifactID: 0)
		{ }

		/// <summary>
		/// Creates a new Artifact for the specified artifact ID.
		/// </summary>
		/// <param name="artifactID">The ID of the artifact to be created or updated.</param>
		public Artifact(int artifactID)
		{
			// Lists start empty rather than null so indexers and SetFieldValue can add fields
			// without null checks.
			this.ArtifactID = artifactID;
			this.Guids = new List<Guid>();
			this.ArtifactTypeGuids = new List<Guid>();
			this.Fields = new List<FieldValue>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The system ID for this artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactID { get; internal set; }

		/// <summary>
		/// A list of applicable Guids for this artifact
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Guids { get; set; }

		/// <summary>
		/// The parent artifact ID. Only System artifacts can call this propery.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Artifact ParentArtifact { get; set; }

		/// <summary>
		/// The object type id for the artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? ArtifactTypeID { get; set; }

		/// <summary>
		/// The object type name of the artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ArtifactTypeName { get; set; }

		/// <summary>
		/// A list of artifact type guids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactTypeGuids { get; set; }

		/// <summary>
		/// A flag indicating whether this is a static object.
		/// </summary>
		protected bool IsStatic { get; set; }

		/// <summary>
		/// Gets or sets the value of the artifact's preferred identifier field.
		/// </summary>
		[Field(
			fieldName: "Relativity Text Identifier",
			fieldType: FieldType.FixedLengthText,
			length: 500)]
		public string TextIdentifier
		{
			get
			{
				// Throws rather than returning null when no identifier field is present, so a
				// partly loaded artifact fails loudly on read.
				var idField = FindPreferredRelativityTextIdentifierField(Fields);
				if (idField == null)
					throw new FieldNotFoundException(
						"An identifier field is not present in this artifact's field collection.",
						"Relativity Text Identifier");

				return idField.ValueAsFixedLengthText;
			}
			set
			{
				var idField = FindPreferredRelativityTextIdentifierField(Fields);
				if (idField == null)
				{
					// When no identifier field exists, one is created and added, so setting the
					// value works on a fresh artifact.
					idField = new FieldValue
					{
						Name = "Relativity Text Identifier",
						FieldCategory = FieldCategory.Identifier
					};
					Fields.Add(idField);
				}

				idField.ValueAsFixedLengthText = value;
				// Marks the field so an update sends it; without this flag the change is not
				// saved.
				idField.IsUpdated = true;
			}
		}

		/// <summary>
		/// Returns, in order of preference: a field that is both in the identifier category and has
		/// the identifier name, then the first identifier-category field, then the first field with
		/// the identifier name. Null when none match or the list is null.
		/// </summary>
		private FieldValue FindPreferredRelativityTextIdentifierField(List<FieldValue> fields)
		{
			if (fields == null)
				return null;

			int fieldCount = fields.Count;
			FieldValue identifierCategoryFieldWithNoNameConfirmed = null;
			FieldValue relativityTextIdentifierFieldWithNoCategoryConfirmed = null;
			for (int i = 0; i < fieldCount; i++)
			{
				// Indexes the Fields property, not the parameter; the two are the same list at
				// every call shown.
				var field = Fields[i];

				// Happy path! Identifier field with the name "Relativity Text Identifier" found -> return the field
				// Still happy path IGNORE case -> RSAPI auto converts system fields, e.g., "ExtractedText" -> "Extracted Text"
				if
				(
					field.FieldCategory == FieldCategory.Identifier &&
					string.Equals(field.Name,
						"Relativity Text Identifier",
						System.StringComparison.OrdinalIgnoreCase)
				)
					return field;

				// An identifier-category field is never also kept as a name-only candidate, since
				// the else skips it.
				if (field.FieldCategory == FieldCategory.Identifier && identifierCategoryFieldWithNoNameConfirmed == null)
					identifierCategoryFieldWithNoNameConfirmed = field;
				else
				{
					if
					(
						string.Equals(field.Name,
							"Relativity Text Identifier",
							System.StringComparison.OrdinalIgnoreCase)
						&&
						relativityTextIdentifierFieldWithNoCategoryConfirmed == null
					)
						relativityTextIdentifierFieldWithNoCategoryConfirmed = field;
				}
			}

			return
				(identifierCategoryFieldWithNoNameConfirmed != null) ?
					identifierCategoryFieldWithNoNameConfirmed : relativityTextIdentifierFieldWithNoCategoryConfirmed;
		}

		/// <summary>
		/// Accessor for the SystemCreatedBy standard field, if present.
		/// </summary>
		/// <returns>
		///  The user that created the current artifact.
		///  Or null if this information wasn't loaded with the artifact.
		/// </returns>
		[Field(
			fieldName: "System Created By", 
			fieldType: FieldType.User)]
		public User SystemCreatedBy
		{
			get
			{
				// Caches the first value found; a missing field leaves the cache null, so each
				// later read looks again.
				if (_systemCreatedBy == null)
				{
					try
					{
						_systemCreatedBy = this["System Created By"].ValueAsUser;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}

				return _systemCreatedBy;
			}

			set
			{
				_systemCreatedBy = value;
				// Keeps the cache and the field list in step so both the getter and a later save
				// see the new value.
				SetFieldValue("System Created By", value);
			}
		}

		private User _systemCreatedBy;

		/// <summary>
		/// Accessor for the SystemCreatedOn standard field, if present.
		/// </summary>
		/// <returns>
		///  The date and time the current artifact was created.
		///  Or null if this information wasn't loaded with the artifact.
		/// </returns>
		[Field(
			fieldName: "System Created On",
			fieldType: FieldType.Date)]
		public DateTime? SystemCreatedOn
		{
			get
			{
				if (_systemCreatedOn == null)
				{
					try
					{
						_systemCreatedOn = this["System Created On"].ValueAsDate;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}

				return _systemCreatedOn;
			}

			set
			{
				_systemCreatedOn = value;
				SetFieldValue("System Created On", value);
			}
		}

		private DateTime? _systemCreatedOn;

		/// <summary>
		/// Accessor for the SystemLastModifiedBy standard field, if present.
		/// </summary>
		/// <returns>
		///  The user that last modified the current artifact.
		///  Or null if this information wasn't loaded with the artifact.
		/// </returns>
		[Field(
			fieldName: "System Last Modified By",
			fieldType: FieldType.User)]
		public User SystemLastModifiedBy
		{
			get
			{
				if (_systemLastModifiedBy == null)
				{
					try
					{
						_systemLastModifiedBy = this["System Last Modified By"].ValueAsUser;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}

				return _systemLastModifiedBy;
			}

			set
			{
				_systemLastModifiedBy = value;
				SetFieldValue("System Last Modified By", value);
			}
		}

		private User _systemLastModifiedBy;

		/// <summary>
		/// Accessor for the SystemLastModifiedOn standard field, if present.
		/// </summary>
		/// <returns>
		///  The date and time the current artifact was last modified.
		///  Or null if this information wasn't loaded with the artifact.
		/// </returns>
		[Field(
			fieldName: "System Last Modified On",
			fieldType: FieldType.Date)]
		public DateTime? SystemLastModifiedOn
		{
			get
			{
				if (_systemLastModifiedOn == null)
				{
					try
					{
						_systemLastModifiedOn = this["System Last Modified On"].ValueAsDate;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}

				return _systemLastModifiedOn;
			}

			set
			{
				_systemLastModifiedOn = value;
				SetFieldValue("System Last Modified On", value);
			}
		}

		private DateTime? _systemLastModifiedOn;

		/// <summary>
		/// A collection of fields for the artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<FieldValue> Fields { get; set; }

		/// <summary>
		/// Gets the field with the specified name if a single matching field is found.
		/// </summary>
		/// <param name="fieldName">The name (case-sensitive) of the field to get. NOT the field's display name.</param>
		/// <returns>The field with the specified field name (case-sensitive), if present.</returns>
		public FieldValue this[string fieldName]
		{
			get
			{
				// Exact, case-sensitive name match; more than one field with the same name makes
				// SingleOrDefault throw InvalidOperationException.
				var field = Fields.SingleOrDefault(f => f.Name == fieldName);
				if (field == null)
					throw new FieldNotFoundException(
						String.Format("A field named '{0}' is not present in this artifact's field collection.", fieldName),
						fieldName);

				return field;
			}
			set
			{
				// Setting replaces every field with that name, which restores the one-per-name
				// rule the getter relies on.
				Fields.RemoveAll(f => f.Name == fieldName);
				Fields.Add(value);
			}
		}

		/// <summary>
		/// Gets the field with the specified Guid if a single matching field is found.
		/// </summary>
		/// <param name="fieldGuid">The Guid of the field to get. NOT the Guid of the artifact, and NOT the field's display name.</param>
		/// <returns>The field with the specified GUID, if present.</returns>
		public FieldValue this[Guid fieldGuid]
		{
			get
			{
				// Throws InvalidOperationException if two fields share the Guid. A field whose Guids
				// list is null never matches.
				var field = Fields.SingleOrDefault(f => f.Guids != null && f.Guids.Contains(fieldGuid));
				if (field == null)
					throw new FieldNotFoundException(
						String.Format("A field with GUID '{0}' is not present in this artifact's field collection.", fieldGuid),
						fieldGuid);

				return field;
			}
			set
			{
				Fields.RemoveAll(f => f.Guids != null && f.Guids.Contains(fieldGuid));
				Fields.Add(value);
			}
		}

		/// <summary>
		/// Gets the field with the specified fieldID if a single matching field is found.
		/// </summary>
		/// <param name="fieldID">The ID of the field to get. NOT the artifact's ID, and NOT the field's display name.</param>
		/// <returns>The field with the specified field ID, if present.</returns>
		public FieldValue this[int fieldID]
		{
			get
			{
				// Fields not yet saved all have ArtifactID 0, so looking up 0 throws when two or
				// more such fields are present.
				var field = Fields.SingleOrDefault(f => f.ArtifactID == fieldID);
				if (field == null)
					throw new FieldNotFoundException(
						String.Format("A field with artifact ID '{0}' is not present in this artifact's field collection.", fieldID),
						fieldID);

				return field;
			}
			set
			{
				Fields.RemoveAll(f => f.ArtifactID == fieldID);
				Fields.Add(value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string representation of the artifact and all of its fields and values.
		/// </summary>
		/// <returns>The string representation of the artifact.</returns>
		public override string ToString()
		{
			string textIdentifier;
			try
			{
				// A missing identifier must not break ToString, so any failure gives an empty
				// identifier.
				textIdentifier = this.TextIdentifier;
			}
			catch (Exception)
			{
				textIdentifier = String.Empty;
			}

			string returnString = String.Format(
				"{0}( TextIdentifier=\"{1}\", ArtifactID={2}, ParentArtifactID={3}, ArtifactTypeID={4}, ArtifactTypeName=\"{5}\" ",
				this.GetType().Name,
				textIdentifier, //"Relativity Text Identifier" field value. "" as last resort
				this.ArtifactID,
				this.ParentArtifact == null ? (int?)null : this.ParentArtifact.ArtifactID,
				this.ArtifactTypeID,
				this.ArtifactTypeName
			);

			// Each line pads the name to 38 characters; a field with a blank name is listed by its
			// artifact ID, e.g. "                                  1234 = value".
			foreach (FieldValue field in Fields)
				returnString += string.Format(
					"\r\n{0,38} = {2}",
					(String.IsNullOrWhiteSpace(field.Name)) ? field.ArtifactID.ToString() : field.Name,
					field.ArtifactID,
					field);
			return returnString +
				(Fields.Count() > 0 ? "\r\n)" : ")");
		}

		/// <summary>
		/// Sets the value of a field referenced by the field's GUID.
		/// </summary>
		/// <param name="fieldGuid">The GUID of the field.</param>
		/// <param name="fieldValue">The value to set the field to.</param>
		protected void SetFieldValue(Guid fieldGuid, object fieldValue)
		{
			// The null check keeps fields built without Guids from throwing during the lookup.
			if (Fields.SingleOrDefault(f => f.Guids != null && f.Guids.Contains(fieldGuid)) != null)
			{
				this[fieldGuid].Value = fieldValue;
			}
			else
			{
				this[fieldGuid] = new FieldValue(fieldGuid, fieldValue);
			}
			// Flags the field so a later update sends it.
			this[fieldGuid].IsUpdated = true;
		}

		/// <summary>
		/// Sets the value of a field referenced by the field's name.
		/// </summary>
		/// <param name="fieldName">The name of the field.</param>
		/// <param name="fieldValue">The value to set the field to.</param>
		protected void SetFieldValue(string fieldName, object fieldValue)
		{
			// Matches names the same exact way as the name indexer, so the replace and update
			// branches agree.
			if (Fields.SingleOrDefault(f => f.Name != null && f.Name.Equals(fieldName)) != null)
			{
				this[fieldName].Value = fieldValue;
			}
			else
			{
				this[fieldName] = new FieldValue(fieldName, fieldValue);
			}
			this[fieldName].IsUpdated = true;
		}

		#endregion
	}
}
