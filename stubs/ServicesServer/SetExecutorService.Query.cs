// Stand-in for the platform's query and batch service (ISetExecutor), queries (Query, QuerySubset).
// Not served yet: each operation answers with Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		public QueryResult Query(APIOptions apiOpt, Query queryObject, int length = 0)
		{
			throw Store.NotServed("Query");
		}

		public QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length)
		{
			throw Store.NotServed("QuerySubset");
		}
	}
}
