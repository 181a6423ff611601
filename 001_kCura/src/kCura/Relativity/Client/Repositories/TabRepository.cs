/*
 * Exposes the inherited GenericRepository operations for Tab artifacts and adds no members of its
 * own.
 */
using System.Runtime.ExceptionServices;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class TabRepository : GenericRepository<Tab>
	{
		internal TabRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
			
		}
	}
}
