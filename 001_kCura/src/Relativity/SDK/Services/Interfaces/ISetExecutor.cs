/*
 * WCF contract for queries, batched commands and scripts; every call is request-reply and takes
 * APIOptions first. Query takes a Query object, while QuerySubset takes a query token string with
 * start and length instead. ExecuteBatch takes a list of Command with a TransactionType, and both
 * script calls name the script by artifact ID.
 */
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Exceptions;

namespace Relativity.SDK.Services.Interfaces
{
	[ServiceContract(Namespace="http://services.vendor.example/Relativity.SDK/03/2012")]
	public interface ISetExecutor {
		
		/// <summary>
		/// The default length of 0 is filled in by the C# compiler only for callers compiled
		/// against this interface; service metadata does not carry it.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(QueryFailureException))]
		QueryResult Query(APIOptions apiOpt, kCura.Relativity.Client.Query queryObject, int length = 0);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(QueryFailureException))]
		QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(BatchFailureException))]
		ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, System.Collections.Generic.List<Command> commands, TransactionType transType);
		
		[OperationContract(IsOneWay = false)]
		[FaultContract(typeof(RelativityScriptException))]
		RelativityScriptResult ExecuteRelativityScript(APIOptions apiOpt, int scriptArtifactID, System.Collections.Generic.List<RelativityScriptInput> inputs);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(RelativityScriptException))]
		System.Collections.Generic.List<RelativityScriptInputDetails> GetRelativityScriptInputs(APIOptions apiOpt, int scriptArtifactID);
	}
}
