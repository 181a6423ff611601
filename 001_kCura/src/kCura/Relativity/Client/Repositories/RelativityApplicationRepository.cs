/*
 * Repository for DTOs.RelativityApplication; its constructor only forwards the client to
 * GenericRepository.
 */
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class RelativityApplicationRepository : GenericRepository<DTOs.RelativityApplication>
	{
		internal RelativityApplicationRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
			
		}
	}
}
