/*
 * Repository for Group DTOs that adds nothing to GenericRepository<Group>.
 */
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class GroupRepository : GenericRepository<Group>
	{
		internal GroupRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
		}
	}
}
