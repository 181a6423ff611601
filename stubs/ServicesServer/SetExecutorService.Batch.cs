// Stand-in for the platform's query and batch service (ISetExecutor), batches of commands
// (ExecuteBatch). Not served yet: each operation answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		public ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, List<Command> commands, TransactionType transType)
		{
			throw Store.NotServed("ExecuteBatch");
		}
	}
}
