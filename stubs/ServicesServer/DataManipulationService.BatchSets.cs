// Stand-in for the platform's artifact service (IDataManipulation), batch sets
// (CreateBatchesForBatchSetAsync, PurgeBatchesOfBatchSetAsync). Not served yet: each operation
// answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			throw Store.NotServed("CreateBatchesForBatchSetAsync");
		}

		public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			throw Store.NotServed("PurgeBatchesOfBatchSetAsync");
		}
	}
}
