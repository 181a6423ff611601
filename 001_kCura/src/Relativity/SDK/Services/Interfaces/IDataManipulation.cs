/*
 * WCF service contract for reading and changing artifacts, running mass operations, and starting
 * or watching long-running processes. Every operation takes APIOptions first and is request-reply,
 * so the caller waits for a result or a fault. Faults are grouped by kind: CrudFailureException
 * covers single and mass CRUD and the admin choice types, MassEditException and
 * MassCreateException cover the mass edit and create calls, and ProcessException covers the
 * process, batch, license and application calls. An exception type that is not listed for an
 * operation does not reach the client as that typed fault.
 */
namespace Relativity.SDK.Services.Interfaces {
	using System;
	using System.CodeDom.Compiler;
	using System.ServiceModel;
	using System.Xml.Serialization;
	using kCura.Relativity.Client;

	[ServiceContract(Namespace="http://services.vendor.example/Relativity.SDK/03/2012")]
	public interface IDataManipulation {
		
		/// <summary>
		/// Create, Read, Update and Delete each take a list of ArtifactRequest, so one call can
		/// cover several artifacts; only Read returns a ReadResultSet.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet Create(APIOptions apiOpt, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ReadResultSet Read(APIOptions apiOpt, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet Update(APIOptions apiOpt, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet Delete(APIOptions apiOpt, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		/// <summary>
		/// The dictionary keys come from the AdminChoice enum, so renaming one of its members
		/// changes what clients receive.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		System.Collections.Generic.Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt);
		
		/// <summary>
		/// Pairs one template ArtifactRequest with a list of artifact IDs, and reports failure as
		/// MassEditException rather than CrudFailureException.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(MassEditException))]
		MassEditResult MassEdit(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, System.Collections.Generic.List<int> artifactIDs);
		
		/// <summary>
		/// The three MassCreate variants share the template-plus-requests inputs and the
		/// MassCreateException fault; the last variant also takes a list of APIParameters.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(MassCreateException))]
		MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(MassCreateException))]
		MassCreateResult MassCreateWithDetails(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, System.Collections.Generic.List<ArtifactRequest> artifactRequests);
		
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(MassCreateException))]
		MassCreateResult MassCreateWithAPIParameters(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, System.Collections.Generic.List<ArtifactRequest> artifactRequests, System.Collections.Generic.List<APIParameters> apiParms);
		
		/// <summary>
		/// Mass deletes come in pairs: one takes explicit artifact IDs and its All variant takes
		/// only options. The document deletes use DocumentMassDeleteOptions instead of
		/// MassDeleteOptions.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, System.Collections.Generic.List<int> artifactIDs);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, System.Collections.Generic.List<int> artifactIDs);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(CrudFailureException))]
		ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options);

		/// <summary>
		/// GetProcessState and FlagProcessForCancellationAsync both identify the process by a Guid.
		/// </summary>
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ProcessInformation GetProcessState(APIOptions apiOpt, System.Guid processID);

		/// <summary>
		/// The Async suffix is only part of the name: the contract is request-reply and returns a
		/// ProcessOperationResult, not a Task.
		/// </summary>
		[OperationContract(IsOneWay = false)]
		[FaultContract(typeof(ProcessException))]
		ProcessOperationResult FlagProcessForCancellationAsync(APIOptions apiOpt, System.Guid processID);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID);

		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		SerialLicense GetLicense(APIOptions apiOpt, System.Guid appGuid, string password);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ProcessOperationResult InstallApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ResultSet InstallLibraryApplication(APIOptions apiOpt, AppInstallRequest appInstallRequest);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ResultSet ExportApplication(APIOptions apiOpt, AppExportRequest appExportRequest);
		
		[OperationContract(IsOneWay=false)]
		[FaultContract(typeof(ProcessException))]
		ResultSet PushResourceFiles(APIOptions apiOpt, System.Collections.Generic.List<ResourceFileRequest> rfPushRequests);
	}
}
