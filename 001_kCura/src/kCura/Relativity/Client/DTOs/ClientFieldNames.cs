namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class ClientFieldNames : ArtifactFieldNames
    {
        // Object Type - Client
        public const string Name = "Name";
        /// <summary>
        /// Values must match the server's client field names exactly.
        /// </summary>
        public const string ClientNumber = "Client Number";
        public const string Status = "Status";
        /// <summary>
        /// TenancyStatus maps to the field "Client Domain Status", not to a field named after the
        /// member.
        /// </summary>
        public const string TenancyStatus = "Client Domain Status";
    }
}
