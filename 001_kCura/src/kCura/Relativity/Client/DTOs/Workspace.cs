/*
 * Data object for a workspace artifact whose typed properties are views over the artifact's field
 * collection. Each getter reads its field through the base indexer only while its backing field is
 * empty, caches what it finds, and returns null when the field is absent. Each setter writes the
 * backing field and passes the value on through SetFieldValue. Each property uses one field-name
 * string in its Field attribute, its indexer and its SetFieldValue call. The Artifact attribute
 * names Workspace as both the type and the parent type, with Name as the identifier field.
 */
using System;
using System.Collections.Generic;

namespace kCura.Relativity.Client.DTOs
{

    [kCura.Relativity.Client.DTOs.Attributes.Artifact("Workspace", "Workspace", "Name")]
    public class Workspace : Artifact
    {
        /// <summary>
        /// These backing fields serve as the cache. Null, or null or whitespace for strings, means
        /// not read yet, so there is no separate loaded flag.
        /// </summary>
        private string _name;
        private int? _rootFolderID;
        private int? _serverID;
        private string _downloadHandlerApplicationPath;
        private bool? _accessible;
        private int? _sqlFullTextLanguageCodeID;
        private Client _client;
        private int? _matterID;
        private Choice _status;
        private bool? _enableDataGrid;
        private Choice _defaultFileLocation;
        private Choice _defaultDataGridLocation;
        private int? _resourcePoolID;
        private string _databaseLocation;
        private Group _workspaceAdminGroup;
        private int? _defaultCacheLocation;
        /// <summary>
        /// Set to null so that the first Credentials get goes to the field collection.
        /// </summary>
        private List<Credential> _credentials = null;

        /// <summary>
        /// Chains to artifact ID 0, so a workspace built without arguments has ID 0 and the Case
        /// artifact type.
        /// </summary>
        public Workspace()
            : this(0)
        {
        }
        /// <summary>
        /// Every constructor sets ArtifactTypeID to the Case artifact type and IsStatic to true;
        /// only this one also sets ArtifactTypeName.
        /// </summary>
        public Workspace(int artifactID)
            : base(artifactID)
        {
            ArtifactTypeID = (int)kCura.Relativity.Client.ArtifactType.Case;
            ArtifactTypeName = "Workspace";
            IsStatic = true;
        }
        /// <summary>
        /// Identifies the workspace by a GUID added to Guids, and passes artifact ID 0 to the base.
        /// </summary>
        public Workspace(Guid artifactGUID)
            : base(0)
        {
            ArtifactTypeID = (int)kCura.Relativity.Client.ArtifactType.Case;
            this.Guids.Add(artifactGUID);
            IsStatic = true;
        }
        /// <summary>
        /// Adds every GUID in the list, copying the elements rather than keeping the list; a null
        /// list makes AddRange throw ArgumentNullException.
        /// </summary>
        public Workspace(List<Guid> artifactGUIDs)
            : base(0)
        {
            ArtifactTypeID = (int)kCura.Relativity.Client.ArtifactType.Case;
            this.Guids.AddRange(artifactGUIDs);
            IsStatic = true;
        }

        /// <summary>
        /// The length of 50 in the attribute records the text limit; nothing in this class checks
        /// it when Name is set.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Name", kCura.Relativity.Client.FieldType.FixedLengthText, 50)]
        public string Name
        {
            get
            {
                // IsNullOrWhiteSpace is used rather than a null check, so an empty or whitespace
                // name is looked up again on every get. For example, after Name = "" the next get
                // reads this["Name"] again instead of returning the cached "".
                if (string.IsNullOrWhiteSpace(_name))
                {
                    try
                    {
                        // If the field is missing, FieldNotFoundException is swallowed and _name
                        // keeps its old value, so the getter returns null or whitespace and tries
                        // again on the next call.
                        _name = this["Name"].ValueAsFixedLengthText;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _name;
            }
            set
            {
                _name = value;
                // Both steps are needed: the backing field answers later gets, and SetFieldValue
                // is what changes the field collection.
                SetFieldValue("Name", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Credentials", kCura.Relativity.Client.FieldType.MultipleObject, "Credential", typeof(Credential))]
        public List<Credential> Credentials
        {
            get
            {
                // Unlike the string properties, only null triggers a read here, so an empty list
                // stays cached.
                if (_credentials == null)
                {
                    try
                    {
                        // The cast requires the multiple-object value to be a List<Credential>. An
                        // InvalidCastException, or any error other than FieldNotFoundException,
                        // propagates to the caller.
                        _credentials = (List<Credential>)this["Credentials"].GetValueAsMultipleObject<Credential>();
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _credentials;
            }
            set
            {
                // The list is kept by reference, so later changes to the caller's list show
                // through this getter.
                _credentials = value;
                SetFieldValue("Credentials", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Root Folder ID", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? RootFolderID
        {
            get
            {
                // Nullable value properties use null to mean not loaded, so setting null makes the
                // next get read Root Folder ID from the field collection again.
                if (_rootFolderID == null)
                {
                    try
                    {
                        // Once a value is cached, changes made to this field through the indexer
                        // are not seen by this getter; only the setter updates the cache.
                        _rootFolderID = this["Root Folder ID"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _rootFolderID;
            }
            set
            {
                _rootFolderID = value;
                SetFieldValue("Root Folder ID", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Server ID", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? ServerID
        {
            get
            {
                if (_serverID == null)
                {
                    try
                    {
                        _serverID = this["Server ID"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _serverID;
            }
            set
            {
                _serverID = value;
                SetFieldValue("Server ID", value);
            }
        }
        /// <summary>
        /// The attribute length is 255 here, compared with 50 for Name and Database Location.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Download Handler Application Path", kCura.Relativity.Client.FieldType.FixedLengthText, 255)]
        public string DownloadHandlerApplicationPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_downloadHandlerApplicationPath))
                {
                    try
                    {
                        _downloadHandlerApplicationPath = this["Download Handler Application Path"].ValueAsFixedLengthText;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _downloadHandlerApplicationPath;
            }
            set
            {
                _downloadHandlerApplicationPath = value;
                SetFieldValue("Download Handler Application Path", value);
            }
        }
        /// <summary>
        /// A cached false is not null, so it stays cached and is not read again; only null triggers
        /// a lookup.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Accessible", kCura.Relativity.Client.FieldType.YesNo)]
        public bool? Accessible
        {
            get
            {
                if (_accessible == null)
                {
                    try
                    {
                        _accessible = this["Accessible"].ValueAsYesNo;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _accessible;
            }
            set
            {
                _accessible = value;
                SetFieldValue("Accessible", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("SQL Full Text Language Code ID", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? SQLFullTextLanguageCodeID
        {
            get
            {
                if (_sqlFullTextLanguageCodeID == null)
                {
                    try
                    {
                        _sqlFullTextLanguageCodeID = this["SQL Full Text Language Code ID"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _sqlFullTextLanguageCodeID;
            }
            set
            {
                _sqlFullTextLanguageCodeID = value;
                SetFieldValue("SQL Full Text Language Code ID", value);
            }
        }
        /// <summary>
        /// For a single-object field, the attribute names Client as the related artifact type and
        /// gives the DTO type used for it.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Client", kCura.Relativity.Client.FieldType.SingleObject, "Client", typeof(Client))]
        public Client Client
        {
            get
            {
                if (_client == null)
                {
                    try
                    {
                        // Value is cast directly. A null Value gives null, and the next get tries
                        // again. A value of another type throws InvalidCastException, which is not
                        // caught.
                        _client = (Client)this["Client"].Value;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _client;
            }
            set
            {
                _client = value;
                SetFieldValue("Client", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Matter ID", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? MatterID
        {
            get
            {
                if (_matterID == null)
                {
                    try
                    {
                        _matterID = this["Matter ID"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _matterID;
            }
            set
            {
                _matterID = value;
                SetFieldValue("Matter ID", value);
            }
        }
        /// <summary>
        /// Choice is a reference type, so null alone marks Status as not loaded.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Status", kCura.Relativity.Client.FieldType.SingleChoice)]
        public Choice Status
        {
            get
            {
                if (_status == null)
                {
                    try
                    {
                        _status = this["Status"].ValueAsSingleChoice;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _status;
            }
            set
            {
                _status = value;
                SetFieldValue("Status", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Enable Data Grid", kCura.Relativity.Client.FieldType.YesNo)]
        public bool? EnableDataGrid
        {
            get
            {
                if (_enableDataGrid == null)
                {
                    try
                    {
                        _enableDataGrid = this["Enable Data Grid"].ValueAsYesNo;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _enableDataGrid;
            }
            set
            {
                _enableDataGrid = value;
                SetFieldValue("Enable Data Grid", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Default File Location", kCura.Relativity.Client.FieldType.SingleChoice)]
        public Choice DefaultFileLocation
        {
            get
            {
                if (_defaultFileLocation == null)
                {
                    try
                    {
                        _defaultFileLocation = this["Default File Location"].ValueAsSingleChoice;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _defaultFileLocation;
            }
            set
            {
                _defaultFileLocation = value;
                SetFieldValue("Default File Location", value);
            }
        }
        /// <summary>
        /// The property name and the field name differ here. The field is Data Grid Dedicated File
        /// Location, and the attribute, the indexer and the setter must all use that same string.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Data Grid Dedicated File Location", kCura.Relativity.Client.FieldType.SingleChoice)]
        public Choice DefaultDataGridLocation
        {
            get
            {
                if (_defaultDataGridLocation == null)
                {
                    try
                    {
                        _defaultDataGridLocation = this["Data Grid Dedicated File Location"].ValueAsSingleChoice;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _defaultDataGridLocation;
            }
            set
            {
                _defaultDataGridLocation = value;
                SetFieldValue("Data Grid Dedicated File Location", value);
            }
        }
        [kCura.Relativity.Client.DTOs.Attributes.Field("Resource Pool ID", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? ResourcePoolID
        {
            get
            {
                if (_resourcePoolID == null)
                {
                    try
                    {
                        _resourcePoolID = this["Resource Pool ID"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _resourcePoolID;
            }
            set
            {
                _resourcePoolID = value;
                SetFieldValue("Resource Pool ID", value);
            }
        }
        /// <summary>
        /// Like Name, this is a 50-length fixed text field that is read again while it is empty or
        /// whitespace.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Database Location", kCura.Relativity.Client.FieldType.FixedLengthText, 50)]
        public string DatabaseLocation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_databaseLocation))
                {
                    try
                    {
                        _databaseLocation = this["Database Location"].ValueAsFixedLengthText;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _databaseLocation;
            }
            set
            {
                _databaseLocation = value;
                SetFieldValue("Database Location", value);
            }
        }
        /// <summary>
        /// Follows the same single-object pattern as Client, with Group as both the related type
        /// and the cast target.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Workspace Admin Group", kCura.Relativity.Client.FieldType.SingleObject, "Group", typeof(Group))]
        public Group WorkspaceAdminGroup
        {
            get
            {
                if (_workspaceAdminGroup == null)
                {
                    try
                    {
                        _workspaceAdminGroup = (Group)this["Workspace Admin Group"].Value;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _workspaceAdminGroup;
            }
            set
            {
                _workspaceAdminGroup = value;
                SetFieldValue("Workspace Admin Group", value);
            }
        }
        /// <summary>
        /// Typed as a whole number, unlike the file location properties, which are single choices.
        /// </summary>
        [kCura.Relativity.Client.DTOs.Attributes.Field("Default Cache Location", kCura.Relativity.Client.FieldType.WholeNumber)]
        public int? DefaultCacheLocation
        {
            get
            {
                if (_defaultCacheLocation == null)
                {
                    try
                    {
                        _defaultCacheLocation = this["Default Cache Location"].ValueAsWholeNumber;
                    }
                    catch (FieldNotFoundException)
                    { }
                }
                return _defaultCacheLocation;
            }
            set
            {
                _defaultCacheLocation = value;
                // A new property needs the same parts as this one: a backing field, a Field
                // attribute, and matching field-name strings in the getter and setter.
                SetFieldValue("Default Cache Location", value);
            }
        }
    }
}
