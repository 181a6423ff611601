/*
 * Repository for RDO DTOs that adds one call: fetching a file field's download URL through the
 * inherited ArtifactManager client.
 */
using System;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	public class RDORepository : GenericRepository<RDO>
	{
		internal RDORepository(IRSAPIClient artifactManager) : base(artifactManager)
		{
		}

		public DownloadURLResponse GetFileFieldDownloadURL(DownloadURLRequest downloadUrlRequest)
		{
			// A null request is rejected before the client is called.
			if (downloadUrlRequest == null)
			{
				throw new ArgumentNullException("downloadUrlRequest");
			}

			return ArtifactManager.GetFileFieldDownloadURL(downloadUrlRequest);
		}
	}
}
