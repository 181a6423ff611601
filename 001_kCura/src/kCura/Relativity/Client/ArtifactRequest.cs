namespace kCura.Relativity.Client
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides the standardized structure data to be used through RSAPI execution methods.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<int>))]
	public class ArtifactRequest
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		public ArtifactRequest()
		{
			// Only this constructor sets ArtifactID explicitly; on the others it stays at the
			// default of 0.
			ArtifactID = 0;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeID">
		/// Indicates the ArtifactType for the Object.
		/// </param>
		public ArtifactRequest(int artifactTypeID)
		{
			ArtifactTypeID = artifactTypeID;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeName">Indicates the Object type name for the object.</param>
		public ArtifactRequest(string artifactTypeName)
		{
			ArtifactTypeName = artifactTypeName;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeGuid">   Indicates the ArtifactType GUID for the Object.
		/// </param>
		public ArtifactRequest(Guid artifactTypeGuid)
		{
			ArtifactTypeGuid = artifactTypeGuid;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of the object.</param>
		public ArtifactRequest(int artifactTypeID, int artifactID)
		{
			ArtifactTypeID = artifactTypeID;
			ArtifactID = artifactID;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactGuid">Indicates the unique identifier for the object. Guid.Empty for new objects.</param>
		public ArtifactRequest(int artifactTypeID, Guid artifactGuid)
		{
			ArtifactTypeID = artifactTypeID;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		public ArtifactRequest(string artifactTypeName, int artifactID)
		{
			ArtifactTypeName = artifactTypeName;
			ArtifactID = artifactID;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactGuid">Indicates the global unique ID of object.</param>
		public ArtifactRequest(string artifactTypeName, Guid artifactGuid)
		{
			ArtifactTypeName = artifactTypeName;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeGuid">Indicates the ArtifactType guid for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		public ArtifactRequest(Guid artifactTypeGuid, int artifactID)
		{
			ArtifactTypeGuid = artifactTypeGuid;
			ArtifactID = artifactID;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeGuid">Indicates the ArtifactType guid for the Object.</param>
		/// <param name="artifactGuid">Indicates the global unique ID of object.</param>
		public ArtifactRequest(Guid artifactTypeGuid, Guid artifactGuid)
		{
			ArtifactTypeGuid = artifactTypeGuid;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of the object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(int artifactTypeID, int artifactID, params Field[] fields)
		{
			ArtifactTypeID = artifactTypeID;
			ArtifactID = artifactID;
			Fields = new List<Field>();
			// Fields are copied one at a time into a new list, so the params array is not kept. A
			// null array throws here.
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactGuid">Indicates the unique identifier for the object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(int artifactTypeID, Guid artifactGuid, params Field[] fields)
		{
			ArtifactTypeID = artifactTypeID;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(string artifactTypeName, int artifactID, params Field[] fields)
		{
			ArtifactTypeName = artifactTypeName;
			ArtifactID = artifactID;
			Fields = new List<Field>();
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest" /> class.
		/// </summary>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactGuid">Indicates the global unique ID of object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(string artifactTypeName, Guid artifactGuid, params Field[] fields)
		{
			ArtifactTypeName = artifactTypeName;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest"/> class.
		/// </summary>
		/// <param name="artifactTypeGuid">Indicates the ArtifactType guid for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(Guid artifactTypeGuid, int artifactID, params Field[] fields)
		{
			ArtifactTypeGuid = artifactTypeGuid;
			ArtifactID = artifactID;
			Fields = new List<Field>();
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArtifactRequest"/> class.
		/// </summary>
		/// <param name="artifactTypeGuid">Indicates the ArtifactType guid for the Object.</param>
		/// <param name="artifactGuid">Indicates the global unique ID of object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public ArtifactRequest(Guid artifactTypeGuid, Guid artifactGuid, params Field[] fields)
		{
			ArtifactTypeGuid = artifactTypeGuid;
			ArtifactGuid = artifactGuid;
			Fields = new List<Field>();
			foreach (Field field in fields)
			{
				Fields.Add(field);
			}
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Backing field for ArtifactID.
		/// </summary>
		private int _artifactID;

		/// <summary>
		/// Backing field for ArtifactTypeName.
		/// </summary>
		private string _artifactTypeName;

		/// <summary>
		/// Backing field for ArtifactTypeGuid.
		/// </summary>
		private Guid? _artifactTypeGuid;

		/// <summary>
		/// Backing field for Fields.
		/// </summary>
		private List<Field> _fields;

		/// <summary>
		/// Backing field for ParentArtifactID.
		/// </summary>
		private int? _parentArtifactID;

		/// <summary>
		/// Gets or sets the id for the object. 0 for new objects.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int ArtifactID
		{
			get
			{
				return _artifactID;
			}
			set
			{
				_artifactID = value;
			}
		}

		/// <summary>
		/// Gets or sets the global unique ID of object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? ArtifactGuid { get; set; }

		/// <summary>
		/// Gets or sets the type of object specified by the ArtifactTypeID in the ArtifactRequest. If the ArtifactTypeID is not specified then the method used to define references the ArtifactTypeName for the object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? ArtifactTypeID { get; set; }

		/// <summary>
		/// Gets or sets the ArtifactTypeName.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ArtifactTypeName
		{
			get
			{
				return _artifactTypeName;
			}
			set
			{
				_artifactTypeName = value;
			}
		}

		/// <summary>
		/// Gets or sets the ArtifactTypeGuid.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? ArtifactTypeGuid
		{
			get
			{
				return _artifactTypeGuid;
			}
			set
			{
				_artifactTypeGuid = value;
			}
		}

		/// <summary>
		/// Gets or sets the field objects in the artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Field> Fields
		{
			get
			{
				// Reading a null Fields gives back a new empty list, so getFieldByName and
				// ToString can iterate safely.
				if (_fields == null)
				{
					_fields = new List<Field>();
				}
				return _fields;
			}
			set
			{
				_fields = value;
			}
		}

		/// <summary>
		/// Gets or sets identifier of the parent Artifact for hierarchical objects.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? ParentArtifactID
		{
			get
			{
				return _parentArtifactID;
			}
			set
			{
				_parentArtifactID = value;
			}
		}

		#endregion

		#region " Methods "

		/// <summary>
		/// Retrieves the field matching the supplied field name, displayed in Relativity and accessible from the API object model, from within the Field collection, or null when not found.
		/// </summary>
		/// <param name="name">The name of the field to retrieve.</param>
		/// <returns>The field with the specified name.</returns>
		public Field getFieldByName(string name)
		{
			// Case-insensitive under the current culture, so "name" matches "Name". The first
			// match wins, and null is returned when nothing matches.
			return Fields.Find(f => (string.Compare(f.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0));
		}

		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.Used for debugging. Besides the basic properties.
		/// For each field lists the field artifact id and field name. If a field has multiple values lists all of them. If the field is an Object or Choice
		/// it also lists its Artifact ID and Name
		/// </summary>
		/// <returns>
		/// A human readable detailed value of this instance.
		/// </returns>
		public override string ToString()
		{
			// ArtifactGuid and ArtifactTypeGuid are not included in the output.
			var val = string.Format("ArtifactRequest( ArtifactID={0}, ParentArtifactID={1}, ArtifactTypeID={2}, ArtifactTypeName=\"{3}\"", ArtifactID, ParentArtifactID, ArtifactTypeID, ArtifactTypeName);
			foreach (Field field in Fields)
			{
				val += string.Format("\r\n{0,38} = {2}", string.IsNullOrWhiteSpace(field.Name) ? field.ArtifactID.ToString() : field.Name, field.ArtifactID, field);
			}
			return val + (Fields.Count() > 0 ? "\r\n)" : ")");
		}
	}
}
