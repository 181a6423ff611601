using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit, and manage fields
    /// </summary>
    public class FieldRepository : GenericRepository<DTOs.Field>
    {
        /// <summary>
        /// Adds nothing beyond the generic repository behaviour.
        /// </summary>
        internal FieldRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }
    }
}
