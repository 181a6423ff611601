// Stand-in for the platform's query and batch service (ISetExecutor), scripts
// (ExecuteRelativityScript, GetRelativityScriptInputs). Not served yet: each operation answers with
// Store.NotServed's fault.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		public RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, List<RelativityScriptInput> inputs)
		{
			throw Store.NotServed("ExecuteRelativityScript");
		}

		public List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID)
		{
			throw Store.NotServed("GetRelativityScriptInputs");
		}
	}
}
