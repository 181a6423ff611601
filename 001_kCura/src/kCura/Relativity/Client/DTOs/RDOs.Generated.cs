namespace kCura.Relativity.Client.DTOs
{
	using System;
	using System.Collections.Generic;
	using kCura.Relativity.Client.DTOs.Attributes;

	/// <summary>
	/// Group is an RDO representing the Relativity group table.
	/// </summary>
	[Artifact("Group", "System", "Name")]
	public class Group : Artifact
	{
		private int? _groupType;
		private string _name;
		private MultiUserFieldValueList _users;
		private FieldValueList<Workspace> _workspaces;
		private List<WorkspaceGroupID> _workspaceGroupIDs;
		private Client _client;
		#region constructors
				
		/// <summary>
		/// Instantiates an empty Group object
		/// </summary>
		public Group()
			: this(0)
		{
		}
			
		/// <summary>
		/// Instantiates a Group by artifact ID
		/// </summary>
		public Group(int artifactID)
			: base(artifactID)
		{
			// Group is one of the fixed artifact types: its type ID, its name and IsStatic are all
			// set in the constructor, so callers never supply them.
			base.ArtifactTypeID = 3;
			base.ArtifactTypeName = "Group";
			base.IsStatic = true;
		}
		#endregion
		#region properties
				
		/// <summary>
		/// Gets or sets the GroupType of Group
		/// </summary>
		[Field("Group Type", FieldType.WholeNumber)]
		public int? GroupType
		{
			get
			{
				if (!_groupType.HasValue)
				{
					try
					{
						// Reads the field only while the cache is empty, so a null result is
						// fetched again on every get. If the field is absent,
						// FieldNotFoundException is swallowed and the property returns null
						// instead of throwing.
						_groupType = this["Group Type"].ValueAsWholeNumber;
					}
					catch(FieldNotFoundException)
					{}
				}
				return _groupType;
			}
			set
			{
				// The cache is written before the field, so the getter returns this value straight
				// away. It also means a later change made directly to the "Group Type" field is
				// not seen while the cache holds a value.
				_groupType = value;
				SetFieldValue("Group Type", value);
			}
		}
				
		/// <summary>
		/// Gets or sets the Name of Group
		/// </summary>
		[Field("Name", FieldType.FixedLengthText, 210)]
		public string Name
		{
			get
			{
				// IsNullOrWhiteSpace is the cache test, so a name that is empty or all whitespace
				// never counts as cached and is read from the field again on each get.
				if (String.IsNullOrWhiteSpace(_name))
				{
					try
					{
						// If the field store holds no "Name" entry, the exception below is ignored
						// and the current value of _name is returned, which may be null or
						// whitespace.
						_name = this["Name"].ValueAsFixedLengthText;
					}
					catch(FieldNotFoundException)
					{}
				}
				return _name;
			}
			set
			{
				// Setting null or whitespace here leaves the getter reading from the field again,
				// because the getter's cache test ignores such values.
				_name = value;
				SetFieldValue("Name", value);
			}
		}
				
		/// <summary>
		/// Gets or sets the Users of Group
		/// </summary>
		[Field("Users", FieldType.MultipleObject, associativeType: typeof(User))]
		public MultiUserFieldValueList Users
		{
			get
			{
				if (_users == null)
				{
					try
					{
						// A present but null "Users" value becomes a new empty list, so callers
						// can add to it without a null check. The setter below is what stores a
						// new list into the field store.
						if (this["Users"].Value == null)
						{
							_users = new MultiUserFieldValueList();
						}
						else
						{
							// This is a direct cast, so a stored value of any other type throws
							// InvalidCastException. Only FieldNotFoundException is caught.
							_users = (MultiUserFieldValueList)this["Users"].Value;
						}
					}
					catch(FieldNotFoundException)
					{}
				}
				return _users;
			}
			set
			{
				// The field store and the cache hold the same list reference, so changes made to
				// the list after this call are seen through both.
				_users = value;
				SetFieldValue("Users", value);
			}
		}
				
		/// <summary>
		/// Gets or sets the Workspaces of Group
		/// </summary>
		[Field("Workspaces", FieldType.MultipleObject, associativeArtifactType: "Workspace", associativeType: typeof(Workspace))]
		public FieldValueList<Workspace> Workspaces
		{
			get
			{
				if (_workspaces == null)
				{
					try
					{
						// Unlike Users and WorkspaceGroupIDs, this getter builds no empty list
						// itself; whatever GetValueAsMultipleObject returns is cached, and only a
						// null result is read again on the next get.
						_workspaces = this["Workspaces"].GetValueAsMultipleObject<Workspace>();
					}
					catch(FieldNotFoundException)
					{}
				}
				return _workspaces;
			}
			set
			{
				_workspaces = value;
				SetFieldValue("Workspaces", value);
			}
		}
				
		/// <summary>
		/// Gets or sets the WorkspaceGroupIDs of Group
		/// </summary>
		[Field("Workspace Group IDs", FieldType.MultipleObject, associativeType: typeof(WorkspaceGroupID))]
		public List<WorkspaceGroupID> WorkspaceGroupIDs
		{
			get
			{
				if (_workspaceGroupIDs == null)
				{
					try
					{
						// A null value is replaced by an empty list that is cached here but never
						// written back to the field; the field changes only through the setter.
						if (this["Workspace Group IDs"].Value == null)
						{
							_workspaceGroupIDs = new List<WorkspaceGroupID>();
						}
						else
						{
							// Direct cast as for Users: a stored value that is not a
							// List<WorkspaceGroupID> throws InvalidCastException, which is not
							// caught.
							_workspaceGroupIDs = (List<WorkspaceGroupID>)this["Workspace Group IDs"].Value;
						}
					}
					catch(FieldNotFoundException)
					{}
				}
				return _workspaceGroupIDs;
			}
			set
			{
				_workspaceGroupIDs = value;
				SetFieldValue("Workspace Group IDs", value);
			}
		}
				
		/// <summary>
		/// Gets or sets the Client of Group
		/// </summary>
		[Field("Client", FieldType.SingleObject, associativeArtifactType: "Client", associativeType: typeof(Client))]
		public Client Client
		{
			get
			{
				if (_client == null)
				{
					try
					{
						// Cast of the raw field value. A null stays uncached and is read again on
						// the next get, and a value of another type throws InvalidCastException.
						_client = (Client) this["Client"].Value;
					}
					catch(FieldNotFoundException)
					{}
				}
				return _client;
			}
			set
			{
				_client = value;
				SetFieldValue("Client", value);
			}
		}
		#endregion
	}
			
	/// <summary>
	/// Layout is an RDO representing the Relativity layout table.
	/// </summary>
	[Artifact("Layout", "Workspace", "Name")]
	public class Layout : Artifact
	{
				
		#region constructors
		public Layout()
			: this(0)
		{
		}
		public Layout(int artifactID)
			: base(artifactID)
		{
			// Fixed artifact type ID and name for Layout. The parameterless constructor goes
			// through here with ID 0.
			base.ArtifactTypeID = 16;
			base.ArtifactTypeName = "Layout";
			base.IsStatic = true;
		}
		#endregion
		#region properties
		[Field("Name", FieldType.FixedLengthText, 100)]
		public string Name
		{
			get
			{
				// Unlike Group, Layout keeps no cached copy: each get reads the field store, and a
				// missing field is not caught here.
				return this["Name"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}
				
		[Field("Object Type", FieldType.SingleObject, associativeArtifactType: "Object Type", associativeType: typeof(ObjectType))]
		public ObjectType ObjectType
		{
			get
			{
				// Direct cast of the single-object value, so a stored value that is not an
				// ObjectType throws InvalidCastException.
				return (ObjectType)this["Object Type"].ValueAsSingleObject;
			}
			set
			{
				SetFieldValue("Object Type", value);
			}
		}
				
		[Field("Order", FieldType.WholeNumber)]
		public int? Order
		{
			get
			{
				return this["Order"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Order", value);
			}
		}
				
		[Field("Overwrite Protection", FieldType.YesNo)]
		public bool? OverwriteProtection
		{
			get
			{
				return this["Overwrite Protection"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Overwrite Protection", value);
			}
		}
				
		[Field("Relativity Applications", FieldType.MultipleObject, associativeArtifactType: "Relativity Application", associativeType: typeof(RelativityApplication))]
		public FieldValueList<RelativityApplication> RelativityApplications
		{
			get
			{
				return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>();
			}
			set
			{
				SetFieldValue("Relativity Applications", value);
			}
		}
		#endregion
	}
			
	/// <summary>
	/// MarkupSet is an RDO representing the Relativity redaction sets.
	/// </summary>
	[Artifact("Markup Set", "Workspace", "Name")]
	public class MarkupSet : Artifact
	{
				
		#region constructors
		public MarkupSet()
			: this(0)
		{
		}
		public MarkupSet(int artifactID)
			: base(artifactID)
		{
			// Fixed artifact type ID and name for Markup Set.
			base.ArtifactTypeID = 22;
			base.ArtifactTypeName = "Markup Set";
			base.IsStatic = true;
		}
		#endregion
		#region properties
		/// <summary>
		/// Name is declared as LongText here, with no length limit, while Group and Layout declare
		/// FixedLengthText with a length.
		/// </summary>
		[Field("Name", FieldType.LongText)]
		public string Name
		{
			get
			{
				return this["Name"].ValueAsLongText;
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}
				
		[Field("Order", FieldType.WholeNumber)]
		public int? Order
		{
			get
			{
				return this["Order"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Order", value);
			}
		}
				
		[Field("Redaction Text", FieldType.LongText)]
		public MultiLineStringList RedactionText
		{
			get
			{
				// Redaction Text is stored as LongText but read as a MultiLineStringList, so each
				// line becomes one list entry.
				return this["Redaction Text"].GetValueAsMultiLineString();
			}
			set
			{
				SetFieldValue("Redaction Text", value);
			}
		}
		#endregion
	}
			
	/// <summary>
	/// ObjectType is an RDO representing the Relativity objecttype table.
	/// </summary>
	[Artifact("Object Type", "Workspace", "Name")]
	public class ObjectType : Artifact
	{
				
		#region constructors
		public ObjectType()
			: this(0)
		{
		}
		public ObjectType(int artifactID)
			: base(artifactID)
		{
			// Fixed artifact type ID for Object Type. All three constructors below set the same ID
			// and name.
			base.ArtifactTypeID = 25;
			base.ArtifactTypeName = "Object Type";
			base.IsStatic = true;
		}
				
		/// <summary>
		/// Identifies the object type by GUID, with artifact ID 0 when only the GUID is known.
		/// </summary>
		public ObjectType(Guid artifactGUID)
			: base(0)
		{
			base.ArtifactTypeID = 25;
			base.ArtifactTypeName = "Object Type";
			base.Guids.Add(artifactGUID);
			base.IsStatic = true;
		}
		
		/// <summary>
		/// AddRange adds every GUID given, duplicates included, and throws if the list is null.
		/// </summary>
		public ObjectType(List<Guid> artifactGUIDs)
			: base(0)
		{
			base.ArtifactTypeID = 25;
			base.ArtifactTypeName = "Object Type";
			base.Guids.AddRange(artifactGUIDs);
			base.IsStatic = true;
		}
		#endregion
		#region properties
		[Field("Name", FieldType.LongText)]
		public string Name
		{
			get
			{
				// Calls ToString on the raw value instead of a typed accessor; a null value gives
				// null, as the other Name getters do.
				return this["Name"].Value?.ToString();
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}
				
		[Field("Descriptor Artifact Type ID", FieldType.WholeNumber)]
		public int? DescriptorArtifactTypeID
		{
			get
			{
				return this["Descriptor Artifact Type ID"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Descriptor Artifact Type ID", value);
			}
		}
				
		/// <summary>
		/// "Parent ArtifactTypeID" has no space between ArtifactType and ID, unlike "Descriptor
		/// Artifact Type ID". Use the spelling exactly as it stands.
		/// </summary>
		[Field("Parent ArtifactTypeID", FieldType.WholeNumber)]
		public int? ParentArtifactTypeID
		{
			get
			{
				return this["Parent ArtifactTypeID"].ValueAsWholeNumber;
			}
			set
			{
				SetFieldValue("Parent ArtifactTypeID", value);
			}
		}
				
		[Field("Dynamic", FieldType.YesNo)]
		public bool? Dynamic
		{
			get
			{
				return this["Dynamic"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Dynamic", value);
			}
		}
				
		[Field("View Enabled", FieldType.YesNo)]
		public bool? ViewEnabled
		{
			get
			{
				return this["View Enabled"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("View Enabled", value);
			}
		}
				
		[Field("Snapshot Auditing Enabled On Delete", FieldType.YesNo)]
		public bool? SnapshotAuditingEnabledOnDelete
		{
			get
			{
				return this["Snapshot Auditing Enabled On Delete"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Snapshot Auditing Enabled On Delete", value);
			}
		}
				
		[Field("Pivot", FieldType.YesNo)]
		public bool? Pivot
		{
			get
			{
				return this["Pivot"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Pivot", value);
			}
		}
				
		[Field("Sampling", FieldType.YesNo)]
		public bool? Sampling
		{
			get
			{
				return this["Sampling"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Sampling", value);
			}
		}
				
		[Field("Persistent Lists", FieldType.YesNo)]
		public bool? PersistentLists
		{
			get
			{
				return this["Persistent Lists"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Persistent Lists", value);
			}
		}
				
		[Field("Copy Instances On Workspace Creation", FieldType.YesNo)]
		public bool? CopyInstancesOnWorkspaceCreation
		{
			get
			{
				return this["Copy Instances On Workspace Creation"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Copy Instances On Workspace Creation", value);
			}
		}
				
		[Field("Copy Instances On Parent Copy", FieldType.YesNo)]
		public bool? CopyInstancesOnParentCopy
		{
			get
			{
				return this["Copy Instances On Parent Copy"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Copy Instances On Parent Copy", value);
			}
		}
				
		[Field("Relativity Applications", FieldType.MultipleObject, associativeArtifactType: "Relativity Application", associativeType: typeof(RelativityApplication))]
		public FieldValueList<RelativityApplication> RelativityApplications
		{
			get
			{
				return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>();
			}
			set
			{
				SetFieldValue("Relativity Applications", value);
			}
		}
		#endregion
	}
			
	/// <summary>
	/// RDO is an artifact representing an RDO in Relativity
	/// </summary>
	[Artifact("Artifact", "Workspace", "Name")]
	public class RDO : Artifact
	{
		#region constructors
		/// <summary>
		/// RDO is the general artifact whose type is given by the caller. This constructor sets the
		/// type ID to -1, so the type is still to be given by ID, GUID or name.
		/// </summary>
		public RDO() : this(0)
		{
			base.ArtifactTypeID = -1;
		}
				
		/// <summary>
		/// This constructor leaves ArtifactTypeID at whatever the base class sets. Only the
		/// parameterless constructor sets -1.
		/// </summary>
		public RDO(int artifactID) : base(artifactID) { }

		public RDO(int artifactTypeID, int artifactID) : base(artifactID)
		{
			base.ArtifactTypeID = artifactTypeID;
		}

		/// <summary>
		/// Takes the type by ID and the instance by GUID, with artifact ID 0.
		/// </summary>
		public RDO(int artifactTypeID, Guid artifactGuid): base(0)
		{
			base.ArtifactTypeID = artifactTypeID;
			base.Guids.Add(artifactGuid);
		}
				
		public RDO(Guid artifactGuid)
			: base(0)
		{
			base.Guids.Add(artifactGuid);
		}

		/// <summary>
		/// Both the type and the instance are given by GUID. The artifact type ID is left unset.
		/// </summary>
		public RDO(Guid artifactTypeGuid, Guid artifactGuid)
			: base(0)
		{
			base.ArtifactTypeGuids.Add(artifactTypeGuid);
			base.Guids.Add(artifactGuid);
		}

		/// <summary>
		/// Type by GUID, instance by artifact ID.
		/// </summary>
		public RDO(Guid artifactTypeGuid, int artifactID) : base(artifactID)
		{
			base.ArtifactTypeGuids.Add(artifactTypeGuid);
		}

		/// <summary>
		/// Type by name only, with artifact ID 0.
		/// </summary>
		public RDO(string artifactTypeName) : base(0)
		{
			base.ArtifactTypeName = artifactTypeName;
		}

		public RDO(string artifactTypeName, Guid artifactGuid)
			: base(0)
		{
			base.ArtifactTypeName = artifactTypeName;
			base.Guids.Add(artifactGuid);
		}

		/// <summary>
		/// Type by name, instance by artifact ID.
		/// </summary>
		public RDO(string artifactTypeName, int artifactID) : base(artifactID)
		{
			base.ArtifactTypeName = artifactTypeName;
		}
		#endregion
	}

	/// <summary>
	/// RelativityApplication is an RDO representing the Relativity application table.
	/// </summary>
	[Artifact("Relativity Application", "Workspace", "Name")]
	public class RelativityApplication : Artifact
	{
				
		#region constructors				
		public RelativityApplication()
			: this(0)
		{
		}
				
		/// <summary>
		/// Only the type name is set. No type ID is assigned and IsStatic is not set, unlike the
		/// other fixed types in this file.
		/// </summary>
		public RelativityApplication(int artifactID)
			: base(artifactID)
		{
			base.ArtifactTypeName = "Relativity Application";
		}
		#endregion
		#region properties
				
		/// <summary>
		/// Agent types have no class of their own here, so they are read as plain Artifact items.
		/// </summary>
		[Field("Agent Types", FieldType.MultipleObject, associativeArtifactType: "Agent Type", associativeType: typeof(Artifact))]
		public FieldValueList<Artifact> AgentTypes
		{
			get
			{
				return this["Agent Types"].GetValueAsMultipleObject<Artifact>();
			}
			set
			{
				SetFieldValue("Agent Types", value);
			}
		}
				
		/// <summary>
		/// The field is named "Fields", but the property is ApplicationFields so that it does not
		/// clash with anything else called Fields.
		/// </summary>
		[Field("Fields", FieldType.MultipleObject, associativeArtifactType: "Field", associativeType: typeof(Field))]
		public FieldValueList<Field> ApplicationFields
		{
			get
			{
				return this["Fields"].GetValueAsMultipleObject<Field>();
			}
			set
			{
				SetFieldValue("Fields", value);
			}
		}
				
		[Field("Application Installation Status", FieldType.FixedLengthText, 100)]
		public string ApplicationInstallationStatus
		{
			get
			{
				return this["Application Installation Status"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Application Installation Status", value);
			}
		}
				
		[Field("Application Is Dirty", FieldType.YesNo)]
		public bool? ApplicationIsDirty
		{
			get
			{
				return this["Application Is Dirty"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Application Is Dirty", value);
			}
		}
				
		[Field("Choices", FieldType.MultipleObject, associativeArtifactType: "Choice", associativeType: typeof(Choice))]
		public FieldValueList<Choice> Choices
		{
			get
			{
				return this["Choices"].GetValueAsMultipleObject<Choice>();
			}
			set
			{
				SetFieldValue("Choices", value);
			}
		}
				
		/// <summary>
		/// Custom pages, event handlers and object rules are read as plain Artifact items, each
		/// with its own associative artifact type name.
		/// </summary>
		[Field("Custom Pages", FieldType.MultipleObject, associativeArtifactType: "Custom Page", associativeType: typeof(Artifact))]
		public FieldValueList<Artifact> CustomPages
		{
			get
			{
				return this["Custom Pages"].GetValueAsMultipleObject<Artifact>();
			}
			set
			{
				SetFieldValue("Custom Pages", value);
			}
		}
				
		[Field("Event Handlers", FieldType.MultipleObject, associativeArtifactType: "Event Handler", associativeType: typeof(Artifact))]
		public FieldValueList<Artifact> EventHandlers
		{
			get
			{
				return this["Event Handlers"].GetValueAsMultipleObject<Artifact>();
			}
			set
			{
				SetFieldValue("Event Handlers", value);
			}
		}
				
		[Field("Last Exported", FieldType.Date)]
		public DateTime? LastExported
		{
			get
			{
				return this["Last Exported"].ValueAsDate;
			}
			set
			{
				SetFieldValue("Last Exported", value);
			}
		}
				
		[Field("Layouts", FieldType.MultipleObject, associativeArtifactType: "Layout", associativeType: typeof(Layout))]
		public FieldValueList<Layout> Layouts
		{
			get
			{
				return this["Layouts"].GetValueAsMultipleObject<Layout>();
			}
			set
			{
				SetFieldValue("Layouts", value);
			}
		}
				
		[Field("Locked", FieldType.YesNo)]
		public bool? Locked
		{
			get
			{
				return this["Locked"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Locked", value);
			}
		}
				
		[Field("Name", FieldType.FixedLengthText, 255)]
		public string Name
		{
			get
			{
				return this["Name"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}
				
		[Field("Object Rules", FieldType.MultipleObject, associativeArtifactType: "Object Rule", associativeType: typeof(Artifact))]
		public FieldValueList<Artifact> ObjectRules
		{
			get
			{
				return this["Object Rules"].GetValueAsMultipleObject<Artifact>();
			}
			set
			{
				SetFieldValue("Object Rules", value);
			}
		}
				
		[Field("Object Types", FieldType.MultipleObject, associativeArtifactType: "Object Type", associativeType: typeof(ObjectType))]
		public FieldValueList<ObjectType> ObjectTypes
		{
			get
			{
				return this["Object Types"].GetValueAsMultipleObject<ObjectType>();
			}
			set
			{
				SetFieldValue("Object Types", value);
			}
		}
				
		/// <summary>
		/// Read and written as text of at most 100 characters, as the Field attribute declares.
		/// </summary>
		[Field("Origin Signature", FieldType.FixedLengthText, 100)]
		public string OriginSignature
		{
			get
			{
				return this["Origin Signature"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Origin Signature", value);
			}
		}
				
		[Field("Relativity Scripts", FieldType.MultipleObject, associativeArtifactType: "Relativity Script", associativeType: typeof(RelativityScript))]
		public FieldValueList<RelativityScript> RelativityScripts
		{
			get
			{
				return this["Relativity Scripts"].GetValueAsMultipleObject<RelativityScript>();
			}
			set
			{
				SetFieldValue("Relativity Scripts", value);
			}
		}
				
		[Field("Tab Display", FieldType.YesNo)]
		public bool? TabDisplay
		{
			get
			{
				return this["Tab Display"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Tab Display", value);
			}
		}
				
		[Field("Tabs", FieldType.MultipleObject, associativeArtifactType: "Tab", associativeType: typeof(Tab))]
		public FieldValueList<Tab> Tabs
		{
			get
			{
				return this["Tabs"].GetValueAsMultipleObject<Tab>();
			}
			set
			{
				SetFieldValue("Tabs", value);
			}
		}
				
		/// <summary>
		/// On RelativityApplication, Version is declared with a 50-character limit. On
		/// RelativityScript, Version is declared with 255.
		/// </summary>
		[Field("Version", FieldType.FixedLengthText, 50)]
		public string Version
		{
			get
			{
				return this["Version"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Version", value);
			}
		}
				
		[Field("Views", FieldType.MultipleObject, associativeArtifactType: "View", associativeType: typeof(View))]
		public FieldValueList<View> Views
		{
			get
			{
				return this["Views"].GetValueAsMultipleObject<View>();
			}
			set
			{
				SetFieldValue("Views", value);
			}
		}
				
		/// <summary>
		/// The field name contains a hyphen, "User-friendly URL", while the property name has none.
		/// </summary>
		[Field("User-friendly URL", FieldType.FixedLengthText, 255)]
		public string UserFriendlyURL
		{
			get
			{
				return this["User-friendly URL"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("User-friendly URL", value);
			}
		}
				
		[Field("Global Application", FieldType.YesNo)]
		public bool? GlobalApplication
		{
			get
			{
				return this["Global Application"].ValueAsYesNo;
			}
			set
			{
				SetFieldValue("Global Application", value);
			}
		}
		#endregion
	}
			
	/// <summary>
	/// RelativityScript is an RDO representing the Relativity script table.
	/// </summary>
	[Artifact("Relativity Script", "Workspace", "Name")]
	public class RelativityScript : Artifact
	{
				
		#region constructors
		public RelativityScript()
			: this(0)
		{
		}
		public RelativityScript(int artifactID)
			: base(artifactID)
		{
			// Fixed artifact type ID and name for Relativity Script.
			base.ArtifactTypeID = 28;
			base.ArtifactTypeName = "Relativity Script";
			base.IsStatic = true;
		}
		#endregion
		#region properties
		/// <summary>
		/// Body is stored as LongText but read as an XmlContainer, so the caller works with the
		/// script body as XML instead of as a plain string.
		/// </summary>
		[Field("Body", FieldType.LongText, associativeType: typeof(XmlContainer))]
		public XmlContainer Body
		{
			get
			{
				return this["Body"].ValueAsXmlContainer;
			}
			set
			{
				SetFieldValue("Body", value);
			}
		}
				
		[Field("Category", FieldType.FixedLengthText, 255)]
		public string Category
		{
			get
			{
				return this["Category"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Category", value);
			}
		}
				
		[Field("Description", FieldType.FixedLengthText, 255)]
		public string Description
		{
			get
			{
				return this["Description"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Description", value);
			}
		}
				
		[Field("Key", FieldType.FixedLengthText, 255)]
		public string Key
		{
			get
			{
				return this["Key"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Key", value);
			}
		}
				
		[Field("Name", FieldType.FixedLengthText, 255)]
		public string Name
		{
			get
			{
				return this["Name"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Name", value);
			}
		}
				
		[Field("Relativity Applications", FieldType.MultipleObject, associativeArtifactType: "Relativity Application", associativeType: typeof(RelativityApplication))]
		public FieldValueList<RelativityApplication> RelativityApplications
		{
			get
			{
				return this["Relativity Applications"].GetValueAsMultipleObject<RelativityApplication>();
			}
			set
			{
				SetFieldValue("Relativity Applications", value);
			}
		}
				
		[Field("Version", FieldType.FixedLengthText, 255)]
		public string Version
		{
			get
			{
				return this["Version"].ValueAsFixedLengthText;
			}
			set
			{
				SetFieldValue("Version", value);
			}
		}
		#endregion
	}
    
    /// <summary>
	/// Contains names of artifact types
	/// </summary>
	public class ArtifactTypeNames
	{
		/// <summary>
		/// System artifact type name
		/// </summary>
		public const string System = "System";

		/// <summary>
		/// Batch artifact type name
		/// </summary>
		public const string Batch = "Batch";

		/// <summary>
		/// BatchSet artifact type name
		/// </summary>
		public const string BatchSet = "Batch Set";

		/// <summary>
		/// Choice artifact type name
		/// </summary>
		public const string Choice = "Choice";

		/// <summary>
		/// Client type name
		/// </summary>
		public const string Client = "Client";

		/// <summary>
		/// Credential artifact type name
		/// </summary>
		public const string Credential = "Credential";

		/// <summary>
		/// Error artifact type name
		/// </summary>
		public const string Error = "Error";

		/// <summary>
		/// Field artifact type name
		/// </summary>
		public const string Field = "Field";

		/// <summary>
		/// Folder artifact type name
		/// </summary>
		public const string Folder = "Folder";

		/// <summary>
		/// Group artifact type name
		/// </summary>
		public const string Group = "Group";

		/// <summary>
		/// Layout artifact type name
		/// </summary>
		public const string Layout = "Layout";

		/// <summary>
		/// MarkupSet artifact type name
		/// </summary>
		public const string MarkupSet = "Markup Set";

		/// <summary>
		///  Production Set artifact type name
		/// </summary>
		public const string Production = "Production";

		/// <summary>
		/// Object artifact type name
		/// </summary>
		public const string ObjectType = "Object Type";

		/// <summary>
		/// Tab artifact type name
		/// </summary>
		public const string Tab = "Tab";

		/// <summary>
		/// User artifact type name
		/// </summary>
		public const string User = "User";

		/// <summary>
		/// View artifact type name
		/// </summary>
		public const string View = "View";

		/// <summary>
		/// Workspace artifact type name
		/// </summary>
		public const string Workspace = "Workspace";

		/// <summary>
		/// RDO artifact type name
		/// </summary>
		public const string Artifact = "Artifact";

		/// <summary>
		/// Document artifact type name
		/// </summary>
		public const string Document = "Document";

		/// <summary>
		/// Relativity Application artifact type name
		/// </summary>
		public const string RelativityApplication = "Relativity Application";

		/// <summary>
		/// AgentType artifact type name
		/// </summary>
		public const string AgentType = "Agent Type";

		/// <summary>
		/// CustomPage artifact type name
		/// </summary>
		public const string CustomPage = "Custom Page";

		/// <summary>
		/// EventHandler artifact type name
		/// </summary>
		public const string EventHandler = "Event Handler";

		/// <summary>
		/// ObjectRule artifact type name
		/// </summary>
		public const string ObjectRule = "Object Rule";

		/// <summary>
		/// RelativityScript artifact type name
		/// </summary>
		public const string RelativityScript = "Relativity Script";
	}
    
    /// <summary>
	/// Contains names of artifact system fields
	/// </summary>
	public class ArtifactFieldNames
	{
		/// <summary>
		/// SystemCreatedBy field name.
		/// </summary>
		public const string SystemCreatedBy = "System Created By";

		/// <summary>
		/// SystemCreatedOn field name
		/// </summary>
		public const string SystemCreatedOn = "System Created On";

		/// <summary>
		/// SystemLastModifiedBy field name
		/// </summary>
		public const string SystemLastModifiedBy = "System Last Modified By";

		/// <summary>
		/// SystemLastModifiedOn field name
		/// </summary>
		public const string SystemLastModifiedOn = "System Last Modified On";

		/// <summary>
		/// TextIdentifier field name
		/// </summary>
		public const string TextIdentifier = "Relativity Text Identifier";

		/// <summary>
		/// Keywords field name
		/// </summary>
		public const string Keywords = "Keywords";

		/// <summary>
		/// Notes field name
		/// </summary>
		public const string Notes = "Notes";
	}
    
    /// <summary>
	/// Contains names of RDO fields
	/// </summary>
	public class RDOFieldNames
	{
		/// <summary>
		/// Name field name
		/// </summary>
		public const string Name = "Name";
	}
    
    /// <summary>
		/// Contains names of Batch fields
		/// </summary>
		public class BatchFieldNames : ArtifactFieldNames
		{
			/// <summary>
			/// Name field name
			/// </summary>
			public const string Name = "Name";

			/// <summary>
			/// AssignedTo field name
			/// </summary>
			public const string AssignedTo = "Assigned To";

			/// <summary>
			/// BatchSet field name
			/// </summary>
			public const string BatchSet = "Batch Set";

			/// <summary>
			/// BatchStatus field name
			/// </summary>
			public const string BatchStatus = "Batch Status";

			/// <summary>
			/// Reviewed field name
			/// </summary>
			public const string Reviewed = "Reviewed";

			/// <summary>
			/// BatchSize field name
			/// </summary>
			public const string BatchSize = "Batch Size";

			/// <summary>
			/// BatchUnit field name
			/// </summary>
			public const string BatchUnit = "Batch Unit";

			/// <summary>
			/// BatchNumber field name
			/// </summary>
			public const string BatchNumber = "Batch Number";
		}
    
    /// <summary>
	/// Contains names of BatchSet fields
	/// </summary>
	public class BatchSetFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// Name field name
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// MaximumBatchSize field name
		/// </summary>
		public const string MaximumBatchSize = "Maximum Batch Size";

		/// <summary>
		/// BatchPrefix field name
		/// </summary>
		public const string BatchPrefix = "Batch Prefix";

		/// <summary>
		/// AutoBatch field name
		/// </summary>
		public const string AutoBatch = "Auto Batch";

		/// <summary>
		/// MinimumBatchSize field name
		/// </summary>
		public const string MinimumBatchSize = "Minimum Batch Size";

		/// <summary>
		/// AutoCreateRateMinutes field name
		/// </summary>
		public const string AutoCreateRateMinutes = "Auto Create Rate(minutes)";

		/// <summary>
		/// LastSuccessfulRun field name
		/// </summary>
		public const string LastSuccessfulRun = "Last Successful Run";

		/// <summary>
		/// LastErrorReported field name
		/// </summary>
		public const string LastErrorReported = "Last Error Reported";

		/// <summary>
		/// DocumentsToBeBatched field name
		/// </summary>
		public const string DocumentsToBeBatched = "Documents to be Batched";

		/// <summary>
		/// Status field name
		/// </summary>
		public const string Status = "Status";

		/// <summary>
		/// BatchUnitField field name
		/// </summary>
		public const string BatchUnitField = "Batch Unit Field";

		/// <summary>
		/// FamilyField field name
		/// </summary>
		public const string FamilyField = "Family Field";

		/// <summary>
		/// BatchDataSource field name
		/// </summary>
		public const string BatchDataSource = "Batch Data Source";

		/// <summary>
		/// ReviewedField field name
		/// </summary>
		public const string ReviewedField = "Reviewed Field";

		/// <summary>
		/// PreConvertDocuments field name
		/// </summary>
		public const string PreConvertDocuments = "Pre-convert Documents";
	}
    
    /// <summary>
	/// Contains names of Choice fields
	/// </summary>
	public class ChoiceFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// ChoiceTypeID field name
		/// </summary>
		public const string ChoiceTypeID = "Choice Type ID";

		/// <summary>
		/// Name field name
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// Order field name
		/// </summary>
		public const string Order = "Order";

		/// <summary>
		/// HighlightStyleID field name
		/// </summary>
		public const string HighlightStyleID = "Highlight Style ID";

		/// <summary>
		/// RelativityApplications field name
		/// </summary>
		public const string RelativityApplications = "Relativity Applications";

		/// <summary>
		/// ObjectTypeName field name
		/// </summary>
		public const string ObjectTypeName = "Object Type Name";

		/// <summary>
		/// KeyboardShortcut field name
		/// </summary>
		public const string KeyboardShortcut = "Keyboard Shortcut";
	}
    
    /// <summary>
	/// Contains names of RelativityApplication fields
	/// </summary>
	public class RelativityApplicationFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// AgentTypes field name
		/// </summary>
		public const string AgentTypes = "Agent Types";

		/// <summary>
		/// ApplicationFields field name
		/// </summary>
		public const string ApplicationFields = "Fields";

		/// <summary>
		/// ApplicationInstallationStatus field name
		/// </summary>
		public const string ApplicationInstallationStatus = "Application Installation Status";

		/// <summary>
		/// ApplicationIsDirty field name
		/// </summary>
		public const string ApplicationIsDirty = "Application Is Dirty";

		/// <summary>
		/// Choices field name
		/// </summary>
		public const string Choices = "Choices";

		/// <summary>
		/// CustomPages field name
		/// </summary>
		public const string CustomPages = "Custom Pages";

		/// <summary>
		/// EventHandlers field name
		/// </summary>
		public const string EventHandlers = "Event Handlers";

		/// <summary>
		/// LastExported field name
		/// </summary>
		public const string LastExported = "Last Exported";

		/// <summary>
		/// Layouts field name
		/// </summary>
		public const string Layouts = "Layouts";

		/// <summary>
		/// Locked field name
		/// </summary>
		public const string Locked = "Locked";

		/// <summary>
		/// Name field name
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// ObjectRules field name
		/// </summary>
		public const string ObjectRules = "Object Rules";

		/// <summary>
		/// ObjectTypes field name
		/// </summary>
		public const string ObjectTypes = "Object Types";

		/// <summary>
		/// OriginSignature field name
		/// </summary>
		public const string OriginSignature = "Origin Signature";

		/// <summary>
		/// RelativityScripts field name
		/// </summary>
		public const string RelativityScripts = "Relativity Scripts";

		/// <summary>
		/// TabDisplay field name
		/// </summary>
		public const string TabDisplay = "Tab Display";

		/// <summary>
		/// Tabs field name
		/// </summary>
		public const string Tabs = "Tabs";

		/// <summary>
		/// Version field name
		/// </summary>
		public const string Version = "Version";

		/// <summary>
		/// Views field name
		/// </summary>
		public const string Views = "Views";

		/// <summary>
		/// UserFriendlyURL field name
		/// </summary>
		public const string UserFriendlyURL = "User-friendly URL";

		/// <summary>
		/// SavedSearch field name
		/// </summary>
		public const string SavedSearch = "Saved Searches";

		/// <summary>
		/// GlobalApp field name
		/// </summary>
		public const string GlobalApplication = "Global Application";
	}
    
    /// <summary>
	/// Contains names of Document fields
	/// </summary>
	public class DocumentFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// RelativityNativeFileLocation field name
		/// </summary>
		public const string RelativityNativeFileLocation = "Relativity Native File Location";

		/// <summary>
		/// FileIcon field name
		/// </summary>
		public const string FileIcon = "File Icon";

		/// <summary>
		/// FolderName field name
		/// </summary>
		public const string FolderName = "Folder Name";

		/// <summary>
		/// HasImages field name
		/// </summary>
		public const string HasImages = "Has Images";

		/// <summary>
		/// HasInlineTags field name
		/// </summary>
		public const string HasInlineTags = "Has Inline Tags";

		/// <summary>
		/// HasNative field name
		/// </summary>
		public const string HasNative = "Has Native";

		/// <summary>
		/// RelativityImageCount field name
		/// </summary>
		public const string RelativityImageCount = "Relativity Image Count";

		/// <summary>
		/// RelativityNativeTimeZoneOffset field name
		/// </summary>
		public const string RelativityNativeTimeZoneOffset = "Relativity Native Time Zone Offset";

		/// <summary>
		/// RelativityNativeType field name
		/// </summary>
		public const string RelativityNativeType = "Relativity Native Type";

		/// <summary>
		/// SupportedByViewer field name
		/// </summary>
		public const string SupportedByViewer = "Supported By Viewer";

		/// <summary>
		/// Batch field name
		/// </summary>
		public const string Batch = "Batch";

		/// <summary>
		/// Batch.BatchSet field name.
		/// </summary>
		public const string Batch_BatchSet = "Batch::Batch Set";

		/// <summary>
		/// Batch.AssignedTo field name.
		/// </summary>
		public const string Batch_AssignedTo = "Batch::Assigned To";

		/// <summary>
		/// Batch.Status field name.
		/// </summary>
		public const string Batch_Status = "Batch::Status";

		/// <summary>
		/// TimeZone field name
		/// </summary>
		public const string TimeZoneField = "Time Zone Field";

		/// <summary>
		/// ImageQCStatus field name
		/// </summary>
		public const string ImageQCStatus = "Image QC Status";
	}
    
    /// <summary>
	/// Contains names of User fields
	/// </summary>
	public class UserFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// AdvancedSearchPublicByDefault field name
		/// </summary>
		public const string AdvancedSearchPublicByDefault = "Advanced Search Public By Default";

		/// <summary>
		/// AuthenticationData field name
		/// </summary>
		public const string AuthenticationData = "Authentication Data";

		/// <summary>
		/// BetaUser field name
		/// </summary>
		public const string BetaUser = "Beta User";

		/// <summary>
		/// ChangePassword field name
		/// </summary>
		public const string ChangePassword = "Change Password";

		/// <summary>
		/// ChangePasswordNextLogin field name
		/// </summary>
		public const string ChangePasswordNextLogin = "Change Password Next Login";

		/// <summary>
		/// ChangeSettings field name
		/// </summary>
		public const string ChangeSettings = "Change Settings";

		/// <summary>
		/// Client field name
		/// </summary>
		public const string Client = "Client";

		/// <summary>
		/// DataFocus field name
		/// </summary>
		public const string DataFocus = "Data Focus";

		/// <summary>
		/// DefaultSelectedFileType field name
		/// </summary>
		public const string DefaultSelectedFileType = "Default Selected File Type";

		/// <summary>
		/// DocumentSkip field name
		/// </summary>
		public const string DocumentSkip = "Document Skip";

		/// <summary>
		/// EmailAddress field name
		/// </summary>
		public const string EmailAddress = "Email Address";

		/// <summary>
		/// EnforceViewerCompatibility field name
		/// </summary>
		public const string EnforceViewerCompatibility = "Enforce Viewer Compatibility";

		/// <summary>
		/// FirstName field name
		/// </summary>
		public const string FirstName = "First Name";

		/// <summary>
		/// FullName field name
		/// </summary>
		public const string FullName = "Full Name";

		/// <summary>
		/// Groups field name
		/// </summary>
		public const string Groups = "Groups";

		/// <summary>
		/// InvalidLoginAttempts field name
		/// </summary>
		public const string InvalidLoginAttempts = "Invalid Login Attempts";

		/// <summary>
		/// ItemListPageLength field name
		/// </summary>
		public const string ItemListPageLength = "Item List Page Length";

		/// <summary>
		/// KeyboardShortcuts field name
		/// </summary>
		public const string KeyboardShortcuts = "Keyboard Shortcuts";

		/// <summary>
		/// LastName field name
		/// </summary>
		public const string LastName = "Last Name";

		/// <summary>
		/// MaximumPasswordAge field name
		/// </summary>
		public const string MaximumPasswordAge = "Maximum Password Age";

		/// <summary>
		/// NativeViewerCacheAhead field name
		/// </summary>
		public const string NativeViewerCacheAhead = "Native Viewer Cache Ahead";

		/// <summary>
		/// Password field name
		/// </summary>
		public const string Password = "Password";

		/// <summary>
		/// PasswordAction field name
		/// </summary>
		public const string PasswordAction = "Password Action";

		/// <summary>
		/// PasswordLastResetOn field name
		/// </summary>
		public const string PasswordLastResetOn = "Password Last Reset On";

		/// <summary>
		/// RelativityAccess field name
		/// </summary>
		public const string RelativityAccess = "Relativity Access";

		/// <summary>
		/// DisableDate field name
		/// </summary>
		public const string DisableDate = "Disable On Date";

		/// <summary>
		/// SendPasswordTo field name
		/// </summary>
		public const string SendPasswordTo = "Send Password To";

		/// <summary>
		/// ShowFilters field name
		/// </summary>
		public const string ShowFilters = "Show Filters";

		/// <summary>
		/// SkipDefaultPreference field name
		/// </summary>
		public const string SkipDefaultPreference = "Skip Default Preference";

		/// <summary>
		/// TrustedIPs field name
		/// </summary>
		public const string TrustedIPs = "Trusted IPs";

		/// <summary>
		/// Type field name
		/// </summary>
		public const string Type = "Type";

		/// <summary>
		/// Workspaces field name
		/// </summary>
		public const string Workspaces = "Workspaces";

		/// <summary>
		/// WorkspaceUserIDs field name
		/// </summary>
		public const string WorkspaceUserIDs = "Workspace User IDs";
		
		/// <summary>
		/// DocumentViewer field name
		/// </summary>
		public const string DocumentViewer = "Document Viewer";
		
		/// <summary>
		/// CanChangeDocumentViewer field name
		/// </summary>
		public const string CanChangeDocumentViewer = "Can Change Document Viewer";
	}
		
	/// <summary>
	/// Contains names of Object fields
	/// </summary>
	public class ObjectTypeFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// DescriptorArtifactTypeID field name
		/// </summary>
		public const string DescriptorArtifactTypeID = "Descriptor Artifact Type ID";

		/// <summary>
		/// ParentArtifactTypeID field name
		/// </summary>
		public const string ParentArtifactTypeID = "Parent ArtifactTypeID";

		/// <summary>
		/// Dynamic field name
		/// </summary>
		public const string Dynamic = "Dynamic";

		/// <summary>
		/// ViewEnabled field name
		/// </summary>
		public const string ViewEnabled = "View Enabled";

		/// <summary>
		/// Name field name
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// SnapshotAuditingEnabledOnDelete field name
		/// </summary>
		public const string SnapshotAuditingEnabledOnDelete = "Snapshot Auditing Enabled On Delete";

		/// <summary>
		/// Pivot field name
		/// </summary>
		public const string Pivot = "Pivot";

		/// <summary>
		/// Sampling field name
		/// </summary>
		public const string Sampling = "Sampling";

		/// <summary>
		/// PersistentLists field name
		/// </summary>
		public const string PersistentLists = "Persistent Lists";

		/// <summary>
		/// CopyInstancesOnWorkspaceCreation field name
		/// </summary>
		public const string CopyInstancesOnWorkspaceCreation = "Copy Instances On Workspace Creation";

		/// <summary>
		/// CopyInstancesOnParentCopy field name
		/// </summary>
		public const string CopyInstancesOnParentCopy = "Copy Instances On Parent Copy";

		/// <summary>
		/// RelativityApplications field name
		/// </summary>
		public const string RelativityApplications = "Relativity Applications";
	}
}
