/*
 * Repository for MarkupSet DTOs with only an internal constructor; all operations come from
 * GenericRepository<MarkupSet>.
 */
using kCura.Relativity.Client.DTOs;
using Artifact = kCura.Relativity.Client.Artifact;

namespace kCura.Relativity.Client.Repositories
{
	public class MarkupSetRepository : GenericRepository<MarkupSet>
	{
		internal MarkupSetRepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
		}
	}
}
