using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace kCura.Relativity.Client
{
    #region Constants

    /// <summary>
    /// Default values for constants used across the RSAPI Client.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Name of the "Relativity Text Identifier" field.
        /// </summary>
        public const string RELATIVITY_TEXT_IDENTIFIER = "Relativity Text Identifier";

        /// <summary>
        /// Parameters to be used to set boolean API options.
        /// </summary>
        public static class APIParameterKeys
        {
            /// <summary>
            /// Indicates whether the RSAPI client should compare the ArtifactId's and the the object type artifactId's.
            /// For example, consider Document ArtifactId = 7 and Document objecttypeId = 18. When FALSE and a query
            /// parameter for a brief representation of a document has Fields requested and SelectedFields:
            /// <code>Choice.AllFields</code>, the resulting Fields collection will contain information
            /// about 18 fields. When TRUE, the resulting Fields collection will contain 7 fields. Field ArtifactId's of 7-18 are 
            /// part of the document object type and are not system fields. In general, set this parameter to TRUE.
            /// </summary>
            public const string OBJECT_FIELDID_LIST_CONTAINS_ARTIFACTID = @"OBJECTFIELDIDLISTCONTAINSARTIFACTID";
        }

        /// <summary>
        /// Constant values used to standardize header and body values, 
        /// as well as numerous API calls throughout the Relativity API.
        /// </summary>
        public static class Directives
        {
            /// <summary>
            /// "*NOFIELDS*"
            /// </summary>
            public const string NO_FIELDS = @"*NOFIELDS*";

            /// <summary>
            /// "*"
            /// </summary>
            public const string ALL_FIELDS = @"*";

            /// <summary>
            /// "*SELECTEDFIELDS*"
            /// </summary>
            public const string SELECTED_FIELDS = @"*SELECTEDFIELDS*";
        }

        /// <summary>
        /// Default values for the Document object.
        /// </summary>
        public static class Document
        {
            /// <summary>
            /// The default, native file name.
            /// </summary>
            public const string RELATIVITY_NATIVE = @"Relativity Native";

            /// <summary>
            /// File fields of native documents.
            /// </summary>
            public const string RELATIVITY_NATIVE_FILE_LOCATION = @"Relativity Native File Location";

            /// <summary>
            /// Native size field.
            /// </summary>
            public const string RELATIVITY_NATIVE_FILE_SIZE = @"Relativity Native File Size";
        }

        /// <summary>
        /// Default values used by the Group object.
        /// </summary>
        public static class Group
        {
            /// <summary>
            /// Translation values to make comparison with the 'GroupTypeID' property easier.
            /// </summary>
            public static class GroupType
            {
                /// <summary>
                /// The system administrators group (type 1).
                /// </summary>
                public const int SYSTEM_ADMINISTRATORS = 1;

                /// <summary>
                /// The system group (type 2).
                /// </summary>
                public const int SYSTEM_GROUP = 2;

                /// <summary>
                /// The everyone group (type 4).
                /// </summary>
                public const int EVERYONE = 4;

                /// <summary>
                /// The relativity script administrators group (type 5).
                /// </summary>
                public const int RELATIVITY_SCRIPT_ADMINISTRATORS = 5;
            }
        }

        /// <summary>
        /// Default settings for the <see cref="Tab"/> DTO object.
        /// </summary>
        public static class Tab
        {
            /// <summary>
            /// Default values used for the 'TabDisplayID' property (supply one, or you'll get the other).
            /// </summary>
            public static class TabDisplay
            {
                /// <summary>
                /// Display the tab vertically.
                /// </summary>
                public const int VERTICAL = 0;

                /// <summary>
                /// Display the tab horizontally.
                /// </summary>
                public const int HORIZONTAL = 1;
            }
        }

        /// <summary>
        /// Default settings for the <see cref="User"/> DTO object.
        /// </summary>
        public static class User
        {
            /// <summary>
            /// Default values used for the 'DataFocus__Deactivate' property.
            /// </summary>
            public static class DataFocus
            {
                /// <summary>
                /// Turns data focus off (0).
                /// </summary>
                public const int OFF = 0;

                /// <summary>
                /// Turns data focus on (1).
                /// </summary>
                public const int ON = 1;
            }
        }
    }

    /// <summary>
    /// The possible states of a process being monitored in the Relativity background job history.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public enum ProcessStateValue
    {
        /// <summary>
        /// The process has been created (but not yet processing).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle,

        /// <summary>
        /// The process is running.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Running,

        /// <summary>
        /// The process has completed (successfully).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed,

        /// <summary>
        /// The process has error(s).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HandledException,

        /// <summary>
        /// The process has a fatal error.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnhandledException,

        /// <summary>
        /// The process has 1+ warning messages.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunningWarning,

        /// <summary>
        /// The process has been cancelled.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Canceled,

        /// <summary>
        /// The process is being cancelled.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelling,

        /// <summary>
        /// The process has completed with errors.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CompletedWithError
    }

    #endregion
}
