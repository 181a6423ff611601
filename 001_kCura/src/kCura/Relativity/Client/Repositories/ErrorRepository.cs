using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read and manage error objects
    /// </summary>
    public class ErrorRepository : GenericRepository<Error>
    {
        /// <summary>
        /// Adds nothing beyond the generic repository behaviour.
        /// </summary>
        internal ErrorRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
    }
}
