using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit and manage folders
    /// </summary>
    public class FolderRepository : GenericRepository<Folder>
    {
        /// <summary>
        /// Adds nothing beyond the generic repository behaviour.
        /// </summary>
        internal FolderRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
    }
}
