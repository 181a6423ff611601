// Stand-in for the platform's artifact service (IDataManipulation), process monitoring
// (GetProcessState, FlagProcessForCancellationAsync). Not served yet: each operation answers with
// Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public ProcessInformation GetProcessState(APIOptions apiOpt, Guid processID)
		{
			throw Store.NotServed("GetProcessState");
		}

		public ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, Guid processID)
		{
			throw Store.NotServed("FlagProcessForCancellationAsync");
		}
	}
}
