namespace kCura.Relativity.Client.DTOs
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Text;

	/// <summary>
	/// A field value
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<FieldValue>))]
	[KnownType(typeof(FieldType))]
	[KnownType(typeof(FieldCategory))]
	[KnownType(typeof(List<Guid>))]
	[KnownType(typeof(List<int>))]
	[KnownType(typeof(System.Nullable<int>))]
	[KnownType(typeof(int))]
	[KnownType(typeof(System.Nullable<bool>))]
	[KnownType(typeof(bool))]
	[KnownType(typeof(string))]
	[KnownType(typeof(System.Nullable<System.DateTime>))]
	[KnownType(typeof(System.Nullable<decimal>))]
	[KnownType(typeof(User))]
	[KnownType(typeof(List<Choice>))]
	[KnownType(typeof(Choice))]
	[KnownType(typeof(List<Artifact>))]
	[KnownType(typeof(List<RelativityApplication>))]
	[KnownType(typeof(Artifact))]
	[KnownType(typeof(RelationalFieldIcon))]
	[KnownType(typeof(KeyboardShortcut))]
	[KnownType(typeof(List<Credential>))]
	[KnownType(typeof(Credential))]
	public class FieldValue
	{
		/// <summary>
		/// Backing flag for IsUpdated; the getter can latch it to true when the held value reports
		/// a change of its own.
		/// </summary>
		private bool _isUpdated;
		private object _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class.
		/// </summary>
		public FieldValue()
			: this(null, null, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's name.
		/// </summary>
		/// <param name="name">The name of the field</param>
		public FieldValue(string name)
			: this(name, null, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's GUID.
		/// </summary>
		/// <param name="guid">The GUID of the field</param>
		public FieldValue(Guid guid)
			: this(guid, null, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's Artifact ID.
		/// </summary>
		/// <param name="artifactID">The ArtifactID of the field.</param>
		public FieldValue(int artifactID)
			: this(artifactID, null, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's GUID and value.
		/// </summary>
		/// <param name="guid">The GUID of the field</param>
		/// <param name="value">The value of the field</param>
		public FieldValue(Guid guid, object value)
			: this(guid, value, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's name and value.
		/// </summary>
		/// <param name="name">The name of the field</param>
		/// <param name="value">The value of the field</param>
		public FieldValue(string name, object value)
			: this(name, value, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's GUID, value, and update flag.
		/// </summary>
		/// <param name="guid">The GUID of the field</param>
		/// <param name="value">The value of the field</param>
		/// <param name="isUpdated">True if the field has been updated</param>
		public FieldValue(Guid guid, object value, bool isUpdated)
		{
			// A GUID-built field starts with exactly one GUID, and Name and ArtifactID keep their
			// defaults of null and 0.
			this._isUpdated = isUpdated;
			// Guids and SubObjectFields are never left null by any constructor, so lookups such as
			// Get by GUID can call Contains on them.
			this.Guids = new List<Guid> { guid };
			this.SubObjectFields = new List<FieldValue>();
			this._value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's name, value, and update flag.
		/// </summary>
		/// <param name="name">The name of the field</param>
		/// <param name="value">The value of the field</param>
		/// <param name="isUpdated">True if the field has been updated</param>
		public FieldValue(string name, object value, bool isUpdated)
		{
			// Fields are set directly rather than through Value, so the isUpdated argument is not
			// overwritten to true.
			this._isUpdated = isUpdated;
			this.Guids = new List<Guid>();
			this.Name = name;
			this.SubObjectFields = new List<FieldValue>();
			this._value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValue"/> class using the field's ArtifactID, value, and update flag.
		/// </summary>
		/// <param name="artifactID">The ArtifactID of the field.</param>
		/// <param name="value">The value of the field</param>
		/// <param name="isUpdated">True if the field has been updated</param>
		public FieldValue(int artifactID, object value, bool isUpdated)
		{
			// ArtifactID 0 is the default for fields built by name or GUID, so an ID lookup for 0
			// can match them.
			this._isUpdated = isUpdated;
			this.Guids = new List<Guid>();
			this.ArtifactID = artifactID;
			this.SubObjectFields = new List<FieldValue>();
			this._value = value;
		}

		/// <summary>
		/// Gets or sets the ArtifactID.
		/// This value is returned in all cases.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactID { get; set; }

		/// <summary>
		/// Gets or sets the name of the field.
		/// This value is not returned when querying.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the list of GUIDs identifying the field.
		/// This value is not returned when querying
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Guids { get; set; }

		/// <summary>
		/// Gets or sets the type of field.
		/// </summary>
		[DataMember (IsRequired = true)]
		public FieldType FieldType { get; set; }
		
		/// <summary>
		/// Gets or sets the category of the field.
		/// </summary>
		[DataMember (IsRequired = true)]
		public FieldCategory FieldCategory { get; set; }

		/// <summary>
		/// Gets or sets the list of fields for this object's sub-objects.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<FieldValue> SubObjectFields { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating that the field has been updated.
		/// </summary>
		public bool IsUpdated
		{
			get
			{
				// The assignment latches the flag: once the inner IUpdatable reports a change,
				// this stays true even if that value is later reset.
				return _isUpdated =
					   _isUpdated ||
					   (Value is IUpdatable && ((IUpdatable)Value).IsUpdated);
			}
			set
			{
				// Setting the flag also sets it on an IUpdatable value, so clearing it here clears
				// the inner list's flag as well.
				_isUpdated = value;
				if (Value is IUpdatable)
				{
					((IUpdatable)Value).IsUpdated = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the raw value of the field.
		/// </summary>
		[DataMember(IsRequired = true)]
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Any assignment, including the same value or null, marks the field updated;
				// IsUpdated then pushes true onto an IUpdatable value.
				_value = value;
				IsUpdated = true;
			}
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="string"/> or null.
		/// </summary>
		public string ValueAsFixedLengthText
		{
			// A direct cast, so any non-string value throws InvalidCastException instead of
			// returning null.
			get { return (string)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="int"/> or null.
		/// </summary>
		public Nullable<int> ValueAsWholeNumber
		{
			// Unboxing to int? throws if Value holds any other numeric type, such as a long or a
			// decimal.
			get { return (Nullable<int>)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="DateTime"/> or null.
		/// </summary>
		public Nullable<DateTime> ValueAsDate
		{
			get { return (Nullable<DateTime>)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="bool"/> or null.
		/// </summary>
		public Nullable<bool> ValueAsYesNo
		{
			get { return (Nullable<bool>)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="string"/> or null.
		/// </summary>
		public string ValueAsLongText
		{
			get { return (string)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="Choice"/> or null.
		/// </summary>
		public Choice ValueAsSingleChoice
		{
			get
			{
				// A bare int is taken as a choice Artifact ID and wrapped in a new Choice on every
				// read; any other type yields null instead of throwing.
				if (Value is int)
					return new Choice((int)Value);
				else
					return Value as Choice;
			}
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="decimal"/> or null.
		/// </summary>
		public Nullable<decimal> ValueAsDecimal
		{
			// Only a boxed decimal unboxes; a double or int held in Value throws.
			get { return (Nullable<decimal>)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="decimal"/> or null.
		/// </summary>
		public Nullable<decimal> ValueAsCurrency
		{
			// Currency shares the decimal representation with ValueAsDecimal.
			get { return (Nullable<decimal>)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="MultiChoiceFieldValueList"/> or null.
		/// </summary>
		public MultiChoiceFieldValueList ValueAsMultipleChoice
		{
			get { return (MultiChoiceFieldValueList)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="kCura.Relativity.Client.DTOs.RelationalFieldIcon"/> or null.
		/// </summary>
		public RelationalFieldIcon ValueAsRelationalFieldIcon
		{
			get { return (RelationalFieldIcon)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="Artifact"/> or null.
		/// </summary>
		public Artifact ValueAsSingleObject
		{
			get
			{
				return (Artifact)Value;
			}

			set
			{
				Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="User"/> or null.
		/// </summary>
		public User ValueAsUser
		{
			get
			{
				// A bare int is taken as a user Artifact ID and wrapped in a new User; any other
				// non-User value throws on the cast.
				if (Value is int)
					return new User((int)Value);
				return (User)Value;
			}
			set
			{
				Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="XmlContainer"/> or null.
		/// </summary>
		public XmlContainer ValueAsXmlContainer
		{
			get { return (XmlContainer)Value; }
			set { Value = value; }
		}

		/// <summary>
		/// Gets Value as the KeyboardShortcut type.
		/// </summary>
		public KeyboardShortcut ValueAsKeyboardShortcut
		{
			get
			{
				// Unlike the other accessors, a value of the wrong type yields null here instead
				// of throwing.
				KeyboardShortcut objectTypeKeyboardShortcut = null;

				if (Value is KeyboardShortcut)
				{
					objectTypeKeyboardShortcut = (KeyboardShortcut) Value;
				}

				return objectTypeKeyboardShortcut;
			}
			set
			{
				Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the field. Use the class <see cref="FieldValueList{Artifact}"/> for multi-object fields.
		/// </summary>
		/// <typeparam name="T">The type of object in the Value.</typeparam>
		/// <returns>Returns a FieldValueList containing the field value.</returns>
		public FieldValueList<T> GetValueAsMultipleObject<T>() where T : Artifact
		{
			// Reading has a side effect: a null value is replaced by an empty list, and through
			// the Value setter this marks the field updated.
			if (Value == null)
			{
				Value = new FieldValueList<T>();
			}

			// Throws if Value holds a list of a different element type, such as
			// FieldValueList<Artifact> read as FieldValueList<T>.
			return (FieldValueList<T>)Value;
		}

		/// <summary>
		/// Sets the value of a multi object field.
		/// </summary>
		/// <typeparam name="T">The type of object to set.</typeparam>
		/// <param name="value">The <see cref="FieldValueList{Artifact}"/> containing the field value.</param>
		public void SetValueAsMultipleObject<T>(FieldValueList<T> value) where T : Artifact
		{
			Value = value;
		}

		/// <summary>
		/// Gets the value of the field.
		/// The method will throw an exception if the value is not of type <see cref="MultiLineStringList"/> or null.
		/// </summary>
		public MultiLineStringList GetValueAsMultiLineString()
		{
			// As with GetValueAsMultipleObject, a null value is replaced by an empty list and the
			// field is marked updated.
			if (Value == null)
			{
				Value = new MultiLineStringList();
			}
			return (MultiLineStringList)Value;
		}

		/// <summary>
		/// Gets a list of field values representing all fields in the destination view.
		/// </summary>
		public static List<FieldValue> AllFields
		{
			get
			{
				// A new list is built on each call, so callers may modify it without affecting
				// other queries.
				return new List<FieldValue> { new FieldValue("*") };
			}
		}

		/// <summary>
		/// Gets a list of field values representing no fields of the object being queried.
		/// </summary>
		public static List<FieldValue> NoFields
		{
			get
			{
				// The name is a marker the query understands, not a real field name.
				return new List<FieldValue> { new FieldValue("*NOFIELDS*") };
			}
		}

		/// <summary>
		/// Gets a list of field values representing the selected fields of the object being queried.
		/// </summary>
		public static List<FieldValue> SelectedFields
		{
			get
			{
				return new List<FieldValue> { new FieldValue("*SELECTEDFIELDS*") };
			}
		}

		/// <summary>
		/// Returns the string representation of the object's value.
		/// </summary>
		/// <returns>The string representation of the object's value.</returns>
		public override string ToString()
		{
			if (Value == null)
			{
				return "NULL";
			}
			else if (Value is byte[])
			{
				// Byte arrays are decoded as UTF-16 little-endian text; two bytes make one
				// character, so an odd-length array loses its last byte.
				return (new UnicodeEncoding()).GetString((byte[])Value);
			}
			else if (Value is IEnumerable && !(Value is string))
			{
				// Each element is formatted through a Field with ID 0, and the results are joined
				// with commas without spaces.
				return string.Join(",", ((IEnumerable)Value).Cast<object>().Select(o => new kCura.Relativity.Client.Field(0, o).ToString()).ToArray());
			}
			else
			{
				return Value.ToString();
			}
		}
	}
}
