// Stand-in for the platform's workspace service (IWorkspaceManager). The client sends the token in
// the "AuthenticationToken" message header. Not served yet: each operation answers with
// Store.NotServed's fault.
using System.Collections.Generic;
using System.ServiceModel;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	public partial class WorkspaceManagerService : IWorkspaceManager
	{
		private readonly Store _store;

		public WorkspaceManagerService(Store store)
		{
			_store = store;
		}

		public WriteResultSet<Workspace> Delete(List<Workspace> deleteDTO)
		{
			throw Store.NotServed("Delete");
		}

		public ProcessOperationResult CreateAsync(int templateWorkspaceID, Workspace createDTO)
		{
			throw Store.NotServed("CreateAsync");
		}

		public WriteResultSet<Workspace> Update(List<Workspace> updateDTO)
		{
			throw Store.NotServed("Update");
		}

		/// <summary>
		/// The contract is IDisposable; the singleton holds nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
