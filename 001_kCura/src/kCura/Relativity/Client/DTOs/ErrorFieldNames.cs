namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class ErrorFieldNames : ArtifactFieldNames
    {
        // Object Type - Error
        public const string FullError = "Full Error";
        /// <summary>
        /// Values are server field names for error objects and must match them exactly.
        /// </summary>
        public const string Message = "Message";
        public const string SendNotification = "Send Notification";
        public const string Server = "Server";
        public const string Source = "Source";
        public const string URL = "URL";
        public const string Workspace = "Workspace";
    }
}
