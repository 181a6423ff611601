namespace kCura.Relativity.Client
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides the data structure for artifacts used on execution methods  .
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<int>))]
	[KnownType(typeof(List<Guid>))]
	public class Artifact
	{
		#region "Constructors"

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		public Artifact()
		{
			// Only this constructor sets WorkspaceID to -1 and ArtifactID to 0. The others leave
			// ArtifactID at 0 unless they are given one, and leave ArtifactTypeID null unless they
			// are given one.
			WorkspaceID = -1;
			ArtifactID = 0;
			Fields = new List<Field>();
			ArtifactTypeGuids = new List<Guid>();
			ArtifactGuids = new List<Guid>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">The workspace ID.</param>
		public Artifact(int workspaceID)
		{
			// Each constructor replaces any list it is not given with a new empty one. The lists
			// it is given are stored by reference and may be null.
			WorkspaceID = workspaceID;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		public Artifact(int workspaceID, int artifactTypeID)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeID = artifactTypeID;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeName">Indicates the Object type name for the object.</param>
		public Artifact(int workspaceID, string artifactTypeName)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeName = artifactTypeName;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeGuids">Indicates the guids for the given type.</param>
		public Artifact(int workspaceID, List<Guid> artifactTypeGuids)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeGuids = artifactTypeGuids;
			ArtifactGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of the object.</param>
		public Artifact(int workspaceID, int artifactTypeID, int artifactID)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeID = artifactTypeID;
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		public Artifact(int workspaceID, int artifactTypeID, List<Guid> artifactGuids)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeID = artifactTypeID;
			ArtifactGuids = artifactGuids;
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		public Artifact(int workspaceID, string artifactTypeName, int artifactID)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeName = artifactTypeName;
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		public Artifact(int workspaceID, string artifactTypeName, List<Guid> artifactGuids)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeName = artifactTypeName;
			ArtifactGuids = artifactGuids;
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeGuids">Indicates the guids for the given type.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		public Artifact(int workspaceID, List<Guid> artifactTypeGuids, int artifactID)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeGuids = artifactTypeGuids;
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact" /> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeGuids">Indicates the guids for the given type.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		public Artifact(int workspaceID, List<Guid> artifactTypeGuids, List<Guid> artifactGuids)
		{
			// Both guid lists come from the caller, so neither is guaranteed to be non-null.
			WorkspaceID = workspaceID;
			ArtifactTypeGuids = artifactTypeGuids;
			ArtifactGuids = artifactGuids;
			Fields = new List<Field>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, int artifactTypeID, int artifactID, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeID = artifactTypeID;
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			// The params array is copied into a new list, so later changes to the array do not
			// affect Fields. A null array makes the List constructor throw.
			Fields = new List<Field>(fields);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeID">Indicates the ArtifactType for the Object.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, int artifactTypeID, List<Guid> artifactGuids, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeID = artifactTypeID;
			ArtifactGuids = artifactGuids;
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>(fields);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, string artifactTypeName, int artifactID, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactID = artifactID;
			ArtifactTypeName = artifactTypeName;
			ArtifactGuids = new List<Guid>();
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>(fields);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeName">Indicates the Object Type Name for the object.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, string artifactTypeName, List<Guid> artifactGuids, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeName = artifactTypeName;
			ArtifactGuids = artifactGuids;
			ArtifactTypeGuids = new List<Guid>();
			Fields = new List<Field>(fields);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeGuids">Indicates the guids for the given type.</param>
		/// <param name="artifactID">Indicates the ArtifactID of Object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, List<Guid> artifactTypeGuids, int artifactID, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeGuids = artifactTypeGuids;
			ArtifactID = artifactID;
			ArtifactGuids = new List<Guid>();
			Fields = new List<Field>(fields);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Artifact"/> class.
		/// </summary>
		/// <param name="workspaceID">Indicates the workspace containing the Artifact.</param>
		/// <param name="artifactTypeGuids">Indicates the guids for the given type.</param>
		/// <param name="artifactGuids">Indicates the global unique IDs of object.</param>
		/// <param name="fields">Indicates the Fields and FieldValues for the Object.</param>
		public Artifact(int workspaceID, List<Guid> artifactTypeGuids, List<Guid> artifactGuids, params Field[] fields)
		{
			WorkspaceID = workspaceID;
			ArtifactTypeGuids = artifactTypeGuids;
			ArtifactGuids = artifactGuids;
			Fields = new List<Field>(fields);
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// Backing field for ArtifactID.
		/// </summary>
		private int _artifactID;

		/// <summary>
		/// Backing field for ParentArtifactID.
		/// </summary>
		private int? _parentArtifactID;

		/// <summary>
		/// Backing field for WorkspaceID.
		/// </summary>
		private int _workspaceID;

		/// <summary>
		/// Backing field for Name.
		/// </summary>
		private string _name;

		/// <summary>
		/// Backing field for ArtifactTypeID.
		/// </summary>
		private int? _artifactTypeID;

		/// <summary>
		/// Backing field for ArtifactTypeName.
		/// </summary>
		private string _artifactTypeName;

		/// <summary>
		/// Backing field for Fields.
		/// </summary>
		private List<Field> _fields;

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
		/// Gets or sets the list of guids for this object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactGuids { get; set; }

		/// <summary>
		/// Gets or sets the list of artifact type guids for a given object type.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> ArtifactTypeGuids { get; set; }

		/// <summary>
		/// Gets or sets identifier to workspace containing the Artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int WorkspaceID
		{
			get
			{
				return _workspaceID;
			}
			set
			{
				_workspaceID = value;
			}
		}

		/// <summary>
		/// Gets or sets identifier of the parent Artifact.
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

		/// <summary>
		/// Gets or sets the name of the artifact.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Gets or sets Artifact type for the object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int? ArtifactTypeID
		{
			get
			{
				return _artifactTypeID;
			}
			set
			{
				_artifactTypeID = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of artifact type for the object.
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
		/// Gets or sets the data structure of the fields for the object.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Field> Fields
		{
			get
			{
				// A null Fields, whether assigned or left empty by deserialization, turns into an
				// empty list when first read, so callers never see null.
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

		#endregion

		#region "Methods"

		/// <summary>
		/// Retrieves the field matching the supplied field name, displayed in Relativity and accessible from the API object model, from within the Field collection, or null when not found.
		/// </summary>
		/// <param name="name">The name of the field to retrieve.</param>
		/// <returns>The field with the specified name.</returns>
		public Field getFieldByName(string name)
		{
			// The match is case-sensitive and uses the current culture.
			// ArtifactRequest.getFieldByName ignores case. The first match wins, and null is
			// returned when nothing matches.
			return Fields.Find(f => (string.Compare(f.Name, name) == 0));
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
			// The opening parenthesis is closed at the return below, on a new line only when
			// fields were listed.
			var val = string.Format("Artifact( Name=\"{0}\", ArtifactID={1}, ParentArtifactID={2}, ArtifactTypeID={3}, ArtifactTypeName=\"{4}\", WorkspaceID={5} ", Name, ArtifactID, ParentArtifactID, ArtifactTypeID, ArtifactTypeName, WorkspaceID);
			foreach (Field field in Fields)
			{
				// Argument {1} is passed but not used by the format. When a name is blank, the
				// field's ArtifactID is shown in its place, right-aligned to width 38.
				val += string.Format("\r\n{0,38} = {2}", string.IsNullOrWhiteSpace(field.Name) ? field.ArtifactID.ToString() : field.Name, field.ArtifactID, field);
			}
			return val + (Fields.Count() > 0 ? "\r\n)" : ")");
		}
	}
}
