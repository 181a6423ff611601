namespace kCura.Relativity.Client.DTOs
{
	using System;
	using System.Collections.Generic;
	using Attributes;
	using Extensions;

	///<summary>
	/// Represents a choice in a single or multiple choice-type field.
	/// Equivalents of the Choice metadata object in the WinForms API and
	/// the Code Element Name (CEN) in Data Transaction Services (DTS).
	///</summary>
	[Artifact("Choice", null, "Name")]
	public class Choice : Artifact
	{
		#region Fields

		/// <summary>
		/// These fields cache values read from the field list so repeated reads skip the lookup.
		/// </summary>
		private int? _choiceTypeID;
		private string _name;
		private int? _order;
		private int? _highlightStyleID;
		private FieldValueList<RelativityApplication> _relativityApplications;
		private string _objectTypeName;
		private KeyboardShortcut _keyboardShortcut;
		private string _keywords;
		private string _notes;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new, empty Choice.
		/// </summary>
		public Choice() : this(artifactID: 0)
		{ }

		/// <summary>
		/// Creates a new Choice for the specified artifact ID.
		/// </summary>
		/// <param name="artifactID">The ID of the Choice to be created or updated.</param>
		public Choice(int artifactID) : base(artifactID)
		{
			// Fixes the type identity for a new Choice; the type ID here is 7.
			ArtifactTypeID = 7;
			ArtifactTypeName = "Choice";
			IsStatic = true;
		}

		/// <summary>
		/// Creates a new Choice with the specified GUID.
		/// </summary>
		/// <param name="artifactGUID">The GUID of the Choice to be created or updated.</param>
		public Choice(Guid artifactGUID)
			: base(artifactID: 0)
		{
			// Unlike the ID constructor, the Guid constructors leave ArtifactTypeName null.
			this.ArtifactTypeID = 7;
			Guids.Add(artifactGUID);
			IsStatic = true;
		}

		/// <summary>
		/// Creates a new Choice with the specified GUIDs.
		/// </summary>
		/// <param name="artifactGUIDs">The GUIDs of the Choice to be created or updated.</param>
		public Choice(List<Guid> artifactGUIDs)
			: base(artifactID: 0)
		{
			this.ArtifactTypeID = 7;
			// Throws ArgumentNullException if the list is null; the Guids are added in the given
			// order.
			Guids.AddRange(artifactGUIDs);
			IsStatic = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the value of the ChoiceType from the database.
		/// </summary>
		[Field("Choice Type ID", FieldType.WholeNumber)]
		public int? ChoiceTypeID
		{
			get
			{
				// A missing field leaves the cache null, so the lookup is retried on each read
				// instead of failing.
				if (_choiceTypeID == null)
				{
					try
					{
						_choiceTypeID = this["Choice Type ID"].ValueAsWholeNumber;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _choiceTypeID;
			}
			set
			{
				_choiceTypeID = value;
				// Updating the cache first means the getter returns the new value even before a
				// save.
				SetFieldValue("Choice Type ID", value);
			}
		}

		/// <summary>
		/// Gets or sets the Name of the Choice.
		/// </summary>
		[Field("Name", FieldType.FixedLengthText, 200)]
		public string Name
		{
			get
			{
				// String caches count null, empty and whitespace as unset, so a blank value set
				// locally is re-read from the field list.
				if (string.IsNullOrWhiteSpace(_name))
				{
					try
					{
						_name = this["Name"].ValueAsFixedLengthText;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _name;
			}
			set
			{
				_name = value;
				SetFieldValue("Name", value);
			}
		}

		/// <summary>
		/// Gets or sets the Order of the Choice.
		/// </summary>
		[Field("Order", FieldType.WholeNumber)]
		public int? Order
		{
			get
			{
				if (_order == null)
				{
					try
					{
						_order = this["Order"].ValueAsWholeNumber;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _order;
			}
			set
			{
				_order = value;
				SetFieldValue("Order", value);
			}
		}

		/// <summary>
		/// Gets or sets the HighlightStyleID of the Choice.
		/// </summary>
		[Field("Highlight Style ID", FieldType.WholeNumber)]
		public int? HighlightStyleID
		{
			get
			{
				if (_highlightStyleID == null)
				{
					try
					{
						_highlightStyleID = this["Highlight Style ID"].ValueAsWholeNumber;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _highlightStyleID;
			}
			set
			{
				_highlightStyleID = value;
				SetFieldValue("Highlight Style ID", value);
			}
		}

		/// <summary>
		/// Gets or sets the list of Relativity Applications associated with this Choice.
		/// </summary>
		[Field("Relativity Applications", FieldType.MultipleObject, "Relativity Application", typeof(RelativityApplication))]
		public FieldValueList<RelativityApplication> RelativityApplications
		{
			get
			{
				if (_relativityApplications == null)
				{
					try
					{
						// GetValueAsMultipleObject casts the stored value; a stored value of another
						// list type throws InvalidCastException.
						_relativityApplications = this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>();
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _relativityApplications;
			}
			set
			{
				_relativityApplications = value;
				SetFieldValue("Relativity Applications", value);
			}
		}

		/// <summary>
		/// Gets or sets the ObjectTypeName of the Choice.
		/// </summary>
		[Field("Object Type Name", FieldType.FixedLengthText, 200)]
		public string ObjectTypeName
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_objectTypeName))
				{
					try
					{
						_objectTypeName = this["Object Type Name"].ValueAsFixedLengthText;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _objectTypeName;
			}
			set
			{
				_objectTypeName = value;
				SetFieldValue("Object Type Name", value);
			}
		}

		/// <summary>
		/// Gets or sets the KeyboardShortcut of the Choice.
		/// </summary>
		[Field("Keyboard Shortcut", FieldType.SingleObject, "KeyboardShortcut", typeof(KeyboardShortcut))]
		public KeyboardShortcut KeyboardShortcut
		{
			get
			{
				if (_keyboardShortcut == null)
				{
					try
					{
						// Only a present field is read; an absent one returns null rather than
						// throwing.
						_keyboardShortcut = this["Keyboard Shortcut"].ValueAsKeyboardShortcut;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _keyboardShortcut;
			}
			set
			{
				_keyboardShortcut = value;
				SetFieldValue("Keyboard Shortcut", value);
			}
		}

		/// <summary>
		/// Gets or sets the Keywords of the Choice.
		/// </summary>
		[Field("Keywords", FieldType.FixedLengthText, 50)]
		public string Keywords
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_keywords))
				{
					try
					{
						_keywords = this["Keywords"].ValueAsFixedLengthText;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _keywords;
			}
			set
			{
				_keywords = value;
				SetFieldValue("Keywords", value);
			}
		}

		/// <summary>
		/// Gets or sets the Notes of the Choice.
		/// </summary>
		[Field("Notes", FieldType.LongText)]
		public string Notes
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_notes))
				{
					try
					{
						_notes = this["Notes"].ValueAsLongText;
					}
					catch (FieldNotFoundException)
					{
						// Field isn't present, this is expected.
					}
				}
				return _notes;
			}
			set
			{
				_notes = value;
				// Whitespace-only notes set here are still saved, but the getter then reloads them
				// from the field.
				SetFieldValue("Notes", value);
			}
		}
		#endregion
	}
}
