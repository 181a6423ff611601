/*
 * Represents a user as an artifact whose properties keep a private cached copy of each field value
 * on top of the base class's field store. A getter returns its cached value when one is present.
 * Otherwise it reads the named field through the indexer, stores the result and returns it. A
 * FieldNotFoundException from that read is swallowed, which leaves the cache empty and makes the
 * property return null. A setter writes the cache first and then the field store through
 * SetFieldValue. FullName has no setter, while Workspaces and WorkspaceUserIDs have empty private
 * setters, so their values only ever come from the field store.
 */
using System;
using System.Collections.Generic;
using kCura.Relativity.Client.DTOs.Attributes;

namespace kCura.Relativity.Client.DTOs
{
    [Artifact("User", "System", "Full Name")]
    public class User : Artifact
    {
        /// <summary>
        /// Each backing field caches one property. Null means not read yet or not found, so the
        /// getter goes back to the field store, while a non-null value is returned as is without
        /// rereading the field.
        /// </summary>
        private bool? _advancedSearchPublicByDefault;
        private string _authenticationData;
        private bool? _betaUser;
        private bool? _changePassword;
        private bool? _changePasswordNextLogin;
        private bool? _changeSettings;
        private Client _client;
        private int? _dataFocus;
        private Choice _defaultSelectedFileType;
        private Choice _documentSkip;
        private string _emailAddress;
        private bool? _enforceViewerCompatibility;
        private string _firstName;
        private string _fullName;
        private FieldValueList<Group> _groups;
        private int? _invalidLoginAttempts;
        private int? _itemListPageLength;
        private bool? _keyboardShortcuts;
        private string _lastName;
        private int? _maximumPasswordAge;
        private bool? _nativeViewerCacheAhead;
        private string _password;
        private Choice _passwordAction;
        private DateTime? _passwordLastResetOn;
        private bool? _relativityAccess;
        private DateTime? _disableDate;
        private Choice _sendPasswordTo;
        private bool? _showFilters;
        private Choice _skipDefaultPreference;
        private string _trustedIPs;
        private Choice _type;
        private Choice _documentViewer;
        private bool? _canChangeDocumentViewer;

        private FieldValueList<Workspace> _workspaces;
        /// <summary>
        /// Stays null until WorkspaceUserIDs is first read and the field exists.
        /// </summary>
        private System.Collections.Generic.List<WorkspaceUserID> _workspaceUserIDs;

        /// <summary>
        /// Passes 0 to the ID constructor so the user type setup runs for every instance.
        /// </summary>
        public User() : this(0)
        {
        }

        public User(Int32 artifactId)
            : base(artifactId)
        {
            // Type ID, type name and IsStatic are fixed here regardless of the ID given.
            ArtifactTypeID = (int)SystemArtifactTypes.User;
            ArtifactTypeName = "User";
            IsStatic = true;
        }

        #region Fields

        [Field("Advanced Search Public By Default", FieldType.YesNo)]
        public bool? AdvancedSearchPublicByDefault
        {
            get
            {
                // A bool? false is a value, not null, so a false read from the field is cached and
                // later reads skip the field store. Only a missing field or a null value makes the
                // next read try again.
                if (_advancedSearchPublicByDefault == null)
                {
                    // A missing field raises FieldNotFoundException, which is caught so the
                    // property returns null instead of throwing. Other exceptions from the indexer
                    // still propagate to the caller.
                    try { _advancedSearchPublicByDefault = this["Advanced Search Public By Default"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _advancedSearchPublicByDefault;
            }
            set
            {
                _advancedSearchPublicByDefault = value;
                // Setting null clears the cache as well, so the next read goes back to the field
                // store and returns whatever SetFieldValue left there.
                SetFieldValue("Advanced Search Public By Default", value);
            }
        }

        /// <summary>
        /// Declared as fixed-length text of 100 characters.
        /// </summary>
        [Field("Authentication Data", FieldType.FixedLengthText, 100)]
        public string AuthenticationData
        {
            get
            {
                // String properties test for null, empty or whitespace rather than only null. A
                // cached "" or "   " does not count as set, so every read goes back to the field
                // store, while a value such as "abc" is cached after the first read.
                if (String.IsNullOrWhiteSpace(_authenticationData))
                {
                    try { _authenticationData = this["Authentication Data"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _authenticationData;
            }
            set
            {
                _authenticationData = value;
                // After setting "", the cache holds "" but the next read still rereads the field,
                // because of the whitespace test in the getter.
                SetFieldValue("Authentication Data", value);
            }
        }

        [Field("Beta User", FieldType.YesNo)]
        public bool? BetaUser
        {
            get
            {
                if (_betaUser == null)
                {
                    // Same lazy read as the other yes/no fields: true and false are both cached,
                    // and only null is reread.
                    try { _betaUser = this["Beta User"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _betaUser;
            }
            set
            {
                _betaUser = value;
                SetFieldValue("Beta User", value);
            }
        }

        [Field("Change Password", FieldType.YesNo)]
        public bool? ChangePassword
        {
            get
            {
                if (_changePassword == null)
                {
                    try { _changePassword = this["Change Password"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _changePassword;
            }
            set
            {
                _changePassword = value;
                SetFieldValue("Change Password", value);
            }
        }

        [Field("Change Password Next Login", FieldType.YesNo)]
        public bool? ChangePasswordNextLogin
        {
            get
            {
                if (_changePasswordNextLogin == null)
                {
                    try { _changePasswordNextLogin = this["Change Password Next Login"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _changePasswordNextLogin;
            }
            set
            {
                _changePasswordNextLogin = value;
                SetFieldValue("Change Password Next Login", value);
            }
        }

        [Field("Change Settings", FieldType.YesNo)]
        public bool? ChangeSettings
        {
            get
            {
                if (_changeSettings == null)
                {
                    try { _changeSettings = this["Change Settings"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _changeSettings;
            }
            set
            {
                _changeSettings = value;
                SetFieldValue("Change Settings", value);
            }
        }

        [Field("Client", FieldType.SingleObject, "Client", typeof(Client))]
        public Client Client
        {
            get
            {
                if (_client == null)
                {
                    // Casts the raw value to Client. A value of another type throws
                    // InvalidCastException, which the FieldNotFoundException handler does not
                    // catch.
                    try { _client = (Client) this["Client"].Value; }
                    catch (FieldNotFoundException) { }
                }
                return _client;
            }
            set
            {
                _client = value;
                // The same Client object is kept in the cache and handed to SetFieldValue, so
                // later reads return that reference without rereading the field.
                SetFieldValue("Client", value);
            }
        }

        [Field("Data Focus", FieldType.WholeNumber)]
        public int? DataFocus
        {
            get
            {
                // A stored 0 is a value and is cached. Only null sends the next read back to the
                // field.
                if (_dataFocus == null)
                {
                    try { _dataFocus = this["Data Focus"].ValueAsWholeNumber; }
                    catch (FieldNotFoundException) { }
                }
                return _dataFocus;
            }
            set
            {
                _dataFocus = value;
                SetFieldValue("Data Focus", value);
            }
        }

        [Field("Default Selected File Type", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice DefaultSelectedFileType
        {
            get
            {
                if (_defaultSelectedFileType == null)
                {
                    // The single-choice value is read as a Choice and cached whenever it is
                    // non-null.
                    try { _defaultSelectedFileType = this["Default Selected File Type"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _defaultSelectedFileType;
            }
            set
            {
                _defaultSelectedFileType = value;
                SetFieldValue("Default Selected File Type", value);
            }
        }

        [Field("Document Skip", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice DocumentSkip
        {
            get
            {
                if (_documentSkip == null)
                {
                    // Follows the same cache-then-read rule as DefaultSelectedFileType.
                    try { _documentSkip = this["Document Skip"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _documentSkip;
            }
            set
            {
                _documentSkip = value;
                SetFieldValue("Document Skip", value);
            }
        }

        [Field("Email Address", FieldType.FixedLengthText, 100)]
        public string EmailAddress
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_emailAddress))
                {
                    // Read with the whitespace rule, so an email address that is blank in the
                    // store is reread on each access.
                    try { _emailAddress = this["Email Address"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _emailAddress;
            }
            set
            {
                _emailAddress = value;
                SetFieldValue("Email Address", value);
            }
        }

        [Field("Enforce Viewer Compatibility", FieldType.YesNo)]
        public bool? EnforceViewerCompatibility
        {
            get
            {
                if (_enforceViewerCompatibility == null)
                {
                    try { _enforceViewerCompatibility = this["Enforce Viewer Compatibility"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _enforceViewerCompatibility;
            }
            set
            {
                _enforceViewerCompatibility = value;
                SetFieldValue("Enforce Viewer Compatibility", value);
            }
        }

        [Field("First Name", FieldType.FixedLengthText, 50)]
        public string FirstName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_firstName))
                {
                    // First Name is limited to 50 characters by its attribute, half the 100
                    // allowed for Full Name and Email Address.
                    try { _firstName = this["First Name"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _firstName;
            }
            set
            {
                _firstName = value;
                SetFieldValue("First Name", value);
            }
        }

        /// <summary>
        /// Only a getter exists, so the full name can be read from the field store but never
        /// assigned through this class.
        /// </summary>
        [Field("Full Name", FieldType.FixedLengthText, 100)]
        public string FullName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_fullName))
                {
                    try { _fullName = this["Full Name"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _fullName;
            }
        }

        [Field("Groups", FieldType.MultipleObject, "Group", typeof(Group))]
        public FieldValueList<Group> Groups
        {
            get
            {
                if (_groups == null)
                {
                    // The list obtained on the first non-null read is cached, so later reads
                    // return that same list object rather than a new conversion from the field.
                    try { _groups = this["Groups"].GetValueAsMultipleObject<Group>(); }
                    catch (FieldNotFoundException) { }
                }
                return _groups;
            }
            set
            {
                _groups = value;
                SetFieldValue("Groups", value);
            }
        }

        [Field("Invalid Login Attempts", FieldType.WholeNumber)]
        public int? InvalidLoginAttempts
        {
            get
            {
                if (_invalidLoginAttempts == null)
                {
                    // A count read as a whole number. A stored 0 is cached like any other non-null
                    // value.
                    try {_invalidLoginAttempts = this["Invalid Login Attempts"].ValueAsWholeNumber; }
                    catch (FieldNotFoundException) { }
                }
                return _invalidLoginAttempts;
            }
            set
            {
                _invalidLoginAttempts = value;
                SetFieldValue("Invalid Login Attempts", value);
            }
        }

        [Field("Item List Page Length", FieldType.WholeNumber)]
        public int? ItemListPageLength
        {
            get
            {
                if (_itemListPageLength == null)
                {
                    // Same nullable whole-number pattern as InvalidLoginAttempts.
                    try { _itemListPageLength = this["Item List Page Length"].ValueAsWholeNumber; }
                    catch (FieldNotFoundException) { }
                }
                return _itemListPageLength;
            }
            set
            {
                _itemListPageLength = value;
                SetFieldValue("Item List Page Length", value);
            }
        }

        [Field("Keyboard Shortcuts", FieldType.YesNo)]
        public bool? KeyboardShortcuts
        {
            get
            {
                if (_keyboardShortcuts == null)
                {
                    try { _keyboardShortcuts = this["Keyboard Shortcuts"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _keyboardShortcuts;
            }
            set
            {
                _keyboardShortcuts = value;
                SetFieldValue("Keyboard Shortcuts", value);
            }
        }

        [Field("Last Name", FieldType.FixedLengthText, 50)]
        public string LastName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_lastName))
                {
                    // Last Name is limited to 50 characters by its attribute, like First Name.
                    try { _lastName = this["Last Name"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _lastName;
            }
            set
            {
                _lastName = value;
                SetFieldValue("Last Name", value);
            }
        }

        [Field("Maximum Password Age", FieldType.WholeNumber)]
        public int? MaximumPasswordAge
        {
            get
            {
                if (_maximumPasswordAge == null)
                {
                    try { _maximumPasswordAge = this["Maximum Password Age"].ValueAsWholeNumber; }
                    catch (FieldNotFoundException) { }
                }
                return _maximumPasswordAge;
            }
            set
            {
                _maximumPasswordAge = value;
                SetFieldValue("Maximum Password Age", value);
            }
        }

        [Field("Native Viewer Cache Ahead", FieldType.YesNo)]
        public bool? NativeViewerCacheAhead
        {
            get
            {
                if (_nativeViewerCacheAhead == null)
                {
                    try { _nativeViewerCacheAhead = this["Native Viewer Cache Ahead"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _nativeViewerCacheAhead;
            }
            set
            {
                _nativeViewerCacheAhead = value;
                SetFieldValue("Native Viewer Cache Ahead", value);
            }
        }

        [Field("Password", FieldType.FixedLengthText, 50)]
        public string Password
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_password))
                {
                    // Password also follows the whitespace rule, so a blank cached value is never
                    // treated as set.
                    try { _password = this["Password"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _password;
            }
            set
            {
                _password = value;
                SetFieldValue("Password", value);
            }
        }

        [Field("Password Action", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice PasswordAction
        {
            get
            {
                if (_passwordAction == null)
                {
                    // The Choice is cached once found, and a later change made directly to the
                    // field store is not seen through this property.
                    try { _passwordAction = this["Password Action"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _passwordAction;
            }
            set
            {
                _passwordAction = value;
                SetFieldValue("Password Action", value);
            }
        }

        [Field("Password Last Reset On", FieldType.Date)]
        public DateTime? PasswordLastResetOn
        {
            get
            {
                if (_passwordLastResetOn == null)
                {
                    // Read with the date accessor into a nullable DateTime, and cached once
                    // non-null.
                    try { _passwordLastResetOn = this["Password Last Reset On"].ValueAsDate; }
                    catch (FieldNotFoundException) { }
                }
                return _passwordLastResetOn;
            }
            set
            {
                _passwordLastResetOn = value;
                SetFieldValue("Password Last Reset On", value);
            }
        }

        [Field("Relativity Access", FieldType.YesNo)]
        public bool? RelativityAccess
        {
            get
            {
                if (_relativityAccess == null)
                {
                    // Follows the yes/no caching rule: after a value has been read, it is not
                    // reread until it is set to null.
                    try { _relativityAccess = this["Relativity Access"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _relativityAccess;
            }
            set
            {
                _relativityAccess = value;
                SetFieldValue("Relativity Access", value);
            }
        }

        /// <summary>
        /// The property name differs from the field name "Disable On Date". Reads and writes use
        /// the string, not the property name.
        /// </summary>
        [Field("Disable On Date", FieldType.Date)]
        public DateTime? DisableDate
        {
            get
            {
                if (_disableDate == null)
                {
                    // The field is looked up by "Disable On Date", matching the attribute.
                    try { _disableDate = this["Disable On Date"].ValueAsDate; }
                    catch (FieldNotFoundException) { }
                }
                return _disableDate;
            }
            set
            {
                _disableDate = value;
                SetFieldValue("Disable On Date", value);
            }
        }

        [Field("Send Password To", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice SendPasswordTo
        {
            get
            {
                if (_sendPasswordTo == null)
                {
                    // Cached like the other single-choice fields.
                    try { _sendPasswordTo = this["Send Password To"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _sendPasswordTo;
            }
            set
            {
                _sendPasswordTo = value;
                SetFieldValue("Send Password To", value);
            }
        }

        [Field("Show Filters", FieldType.YesNo)]
        public bool? ShowFilters
        {
            get
            {
                if (_showFilters == null)
                {
                    try { _showFilters = this["Show Filters"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _showFilters;
            }
            set
            {
                _showFilters = value;
                SetFieldValue("Show Filters", value);
            }
        }

        [Field("Skip Default Preference", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice SkipDefaultPreference
        {
            get
            {
                if (_skipDefaultPreference == null)
                {
                    // Same single-choice pattern again.
                    try { _skipDefaultPreference = this["Skip Default Preference"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _skipDefaultPreference;
            }
            set
            {
                _skipDefaultPreference = value;
                SetFieldValue("Skip Default Preference", value);
            }
        }

        [Field("Trusted IPs", FieldType.LongText)]
        public string TrustedIPs
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_trustedIPs))
                {
                    // Covered by the whitespace rule, so blank text is reread on each access.
                    try { _trustedIPs = this["Trusted IPs"].ValueAsFixedLengthText; }
                    catch (FieldNotFoundException) { }
                }
                return _trustedIPs;
            }
            set
            {
                _trustedIPs = value;
                SetFieldValue("Trusted IPs", value);
            }
        }

        [Field("Type", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice Type
        {
            get
            {
                if (_type == null)
                {
                    // Read as a single choice and cached like the other choice-valued properties.
                    try { _type = this["Type"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _type;
            }
            set
            {
                _type = value;
                SetFieldValue("Type",value);
            }
        }

        [Field("Document Viewer", FieldType.SingleChoice, "Choice", typeof(Choice))]
        public Choice DocumentViewer
        {
            get
            {
                if (_documentViewer == null)
                {
                    // Cached like the other single-choice fields.
                    try { _documentViewer = this["Document Viewer"].ValueAsSingleChoice; }
                    catch (FieldNotFoundException) { }
                }
                return _documentViewer;
            }
            set
            {
                _documentViewer = value;
                SetFieldValue("Document Viewer", value);
            }
        }

        [Field("Can Change Document Viewer", FieldType.YesNo)]
        public bool? CanChangeDocumentViewer
        {
            get
            {
                if (_canChangeDocumentViewer == null)
                {
                    // The yes/no caching rule applies here too.
                    try { _canChangeDocumentViewer = this["Can Change Document Viewer"].ValueAsYesNo; }
                    catch (FieldNotFoundException) { }
                }
                return _canChangeDocumentViewer;
            }
            set
            {
                _canChangeDocumentViewer = value;
                SetFieldValue("Can Change Document Viewer", value);
            }
        }

        [Field("Workspaces", FieldType.MultipleObject, "Workspace", typeof(Workspace))]
        public FieldValueList<Workspace> Workspaces
        {
            get
            {
                if (_workspaces == null)
                {
                    // The list from the first successful read is cached and reused on later reads.
                    try { _workspaces = this["Workspaces"].GetValueAsMultipleObject<Workspace>(); }
                    catch (FieldNotFoundException) { }
                }
                return _workspaces;                
            }
            // The private setter has an empty body, so any assignment inside the class is
            // discarded.
            private set { }
        }

        [Field("Workspace User IDs", FieldType.MultipleObject, typeof(WorkspaceUserID))]
        public System.Collections.Generic.List<WorkspaceUserID> WorkspaceUserIDs
        {
            get
            {
                if (_workspaceUserIDs == null)
                {
                    try
                    {
                        // A null field value becomes a new empty list, which is cached, so callers
                        // get a non-null list whenever the field exists. The indexer is read
                        // twice, once for the null test and once for the cast.
                        if (this["Workspace User IDs"].Value == null)
                        {
                            _workspaceUserIDs = new System.Collections.Generic.List<WorkspaceUserID>();
                        }
                        else
                        {
                            // Direct cast: the stored value must be a List<WorkspaceUserID>.
                            // Anything else throws InvalidCastException, which is not caught here.
                            _workspaceUserIDs = (System.Collections.Generic.List<WorkspaceUserID>) this["Workspace User IDs"].Value;
                        }
                    }
                    catch (FieldNotFoundException) { }
                }
                // Null only when the field is missing, because a present-but-null field produces
                // an empty list.
                return _workspaceUserIDs;
            }
            // Assignments are discarded here as well, so the list always comes from the getter's
            // own read.
            private set { }
        }

        #endregion
    }
}
