/*
 * Repository for Layout DTOs, inheriting all operations from GenericRepository<Layout>.
 */
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class LayoutRepository : GenericRepository<Layout>
	{
		internal LayoutRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
		}
	}
}
