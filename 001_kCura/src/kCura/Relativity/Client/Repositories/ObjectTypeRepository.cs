/*
 * Repository for DTOs.ObjectType that relies entirely on GenericRepository for its operations.
 */
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class ObjectTypeRepository : GenericRepository<DTOs.ObjectType>
	{
		internal ObjectTypeRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
		}
	}
}
