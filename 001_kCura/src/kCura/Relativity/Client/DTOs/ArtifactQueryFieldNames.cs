namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class ArtifactQueryFieldNames
    {
        /// <summary>
        /// This class does not derive from ArtifactFieldNames; it holds the identifying fields used
        /// in query conditions.
        /// </summary>
        public const string ArtifactID = "Artifact ID";
        public const string ArtifactGUID = "Artifact GUID";
        public const string ParentArtifactID = "Parent Artifact ID";
    }
}
