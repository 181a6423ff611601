namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class MarkupSetFieldNames : ArtifactFieldNames
    {
        // Object Type - Markup Set
        public const string Name = "Name";
        /// <summary>
        /// Values must match the server's markup set field names exactly.
        /// </summary>
        public const string Order = "Order";
        public const string RedactionText = "Redaction Text";
    }
}
