namespace kCura.EventHandler
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class Field
	{
		#region Members
		private int _artifactID;
		private string _name;
		private string _columnName;
		private int _fieldTypeID;
		private int? _codeTypeID;
		private int _fieldCategoryID;
		private bool _isReflected;
		private bool _isInLayout;
		private List<Guid> _guids;
		private FieldValue _value;
		#endregion
		#region Public Properties
		public int ArtifactID
		{
			get { return _artifactID; }
		}
		public string Name
		{
			get { return _name; }
		}
		public string ColumnName
		{
			get { return _columnName; }
		}
		public int FieldTypeID
		{
			get { return _fieldTypeID; }
		}
		public int FieldCategoryID
		{
			get { return _fieldCategoryID; }
		}
		public int? CodeTypeID
		{
			get { return _codeTypeID; }
		}
		public bool IsReflected
		{
			get { return _isReflected; }
		}
		public bool IsInLayout
		{
			get { return _isInLayout; }
		}
		public FieldValue Value
		{
			get { return _value; }
		}
		public List<Guid> Guids
		{
			get { return _guids; }
		}
		#endregion
		#region Constructors
		/// <summary>
		/// By using the full constructor, the field will have ArtifactID, Name, Value and all relevant information populated.
		/// </summary>
		public Field(int artifactID, String name, String columnName, int fieldTypeID, int? codeTypeID, int fieldCategoryID, bool isReflected, bool isInLayout, FieldValue value, List<Guid> guids)
		{
			_artifactID = artifactID;
			_name = name;
			_columnName = columnName;
			_fieldTypeID = fieldTypeID;
			_codeTypeID = codeTypeID;
			_fieldCategoryID = fieldCategoryID;
			_isReflected = isReflected;
			_isInLayout = isInLayout;
			_value = value;
			_guids = guids != null ? guids : new List<Guid>();
		}
		/// <summary>
		/// Specifying the ArtifactID will only populate the ArtifactID of this field until a Field Retrieval method is hit.
		/// </summary>
		public Field(int artifactID)
		{
			_artifactID = artifactID;
			_guids = new List<Guid>();
		}
		/// <summary>
		/// Specifying the Name will only populate the Name of this field until a Field Retrieval method is hit. NOTE: The Name in this case is the the Unique Name, not display name. Unique Name being the same as FieldName if it is not a reflected field.
		/// </summary>
		public Field(String name)
		{
			_name = name;
			_guids = new List<Guid>();
		}
		/// <summary>
		/// Specifying the Guids will only populate the Guids of this field.
		/// </summary>
		public Field(List<Guid> guids)
		{
			_guids = guids != null ? guids : new List<Guid>();
		}
		/// <summary>
		/// Specifying a Guid will only populate the Guids of this field with that single Guid.
		/// </summary>
		public Field(Guid guid)
		{
			_guids = new List<Guid>();
			_guids.Add(guid);
		}
		#endregion
	}
}
