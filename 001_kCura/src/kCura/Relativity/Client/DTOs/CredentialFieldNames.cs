namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class CredentialFieldNames : ArtifactFieldNames
    {
        // Object Type - Credential
        public const string Name = "Name";
    }
}
