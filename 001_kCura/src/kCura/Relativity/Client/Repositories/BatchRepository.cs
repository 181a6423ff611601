using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit and manage batches
    /// </summary>
    public class BatchRepository : GenericRepository<Batch>
    {
        /// <summary>
        /// Adds nothing beyond the generic repository behaviour.
        /// </summary>
        internal BatchRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
    }

}
