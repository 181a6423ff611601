/*
 * WCF contract for deleting, creating and updating Workspace objects, and it also extends
 * IDisposable. Delete and Update take lists and return WriteResultSet<Workspace>, while
 * CreateAsync takes a template workspace ID plus a Workspace and returns a ProcessOperationResult.
 */
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Exceptions;
using kCura.Relativity.Client.DTOs;

namespace Relativity.SDK.Services.Interfaces {
	[ServiceContract(Namespace="http://services.vendor.example/Relativity.SDK/03/2012")]
	public interface IWorkspaceManager : System.IDisposable {
		
		[OperationContract(IsOneWay=false)]
		WriteResultSet<Workspace> Delete(System.Collections.Generic.List<Workspace> deleteDTO);
		
		[OperationContract(IsOneWay=false)]
		ProcessOperationResult CreateAsync(int templateWorkspaceID, Workspace createDTO);
		
		[OperationContract(IsOneWay=false)]
		WriteResultSet<Workspace> Update(System.Collections.Generic.List<Workspace> updateDTO);
	}
}
