/*
 * Binds the inherited GenericRepository operations to View artifacts; only code in this assembly
 * can construct it.
 */
using System.Runtime.ExceptionServices;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class ViewRepository : GenericRepository<View>
	{
		internal ViewRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
			
		}
	}
}
