namespace kCura.Relativity.Client.DTOs
{
    /// <summary>
    /// A mirror class of the Relativity fields used by the API
    /// </summary>
    public class FolderFieldNames : ArtifactFieldNames
    {
        // Object Type - Folder
        public const string Name = "Name";
    }
}
