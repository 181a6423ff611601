using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit and manage clients
    /// </summary>
    public class ClientRepository : GenericRepository<DTOs.Client>
    {
        /// <summary>
        /// Adds nothing beyond the generic repository behaviour.
        /// </summary>
        internal ClientRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
    }
}
