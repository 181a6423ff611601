// Stand-in for the platform's workspace service (IWorkspaceManager). The client sends the token in
// the "AuthenticationToken" message header. Workspaces are artifacts of the type "Workspace" (type
// ID 8) at the instance level (workspace -1); a workspace's own artifacts are the Store's workspace
// of the same ID.
// - CreateAsync adds the workspace with the request's fields and copies the template workspace's
//   artifacts (with their IDs, as a copy of its database keeps them) into the new workspace's
//   store. The platform builds the workspace in a process; the stand-in copies at once and records
//   the process as completed, with the new workspace's ID in its OperationArtifactIDs, for
//   GetProcessState. The settings the platform would build the database from (server, resource
//   pool, file locations) are kept as fields only.
// - Update writes the request's fields; Delete removes the workspace and empties its store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using kCura.Relativity.Client.Repositories;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	public class WorkspaceManagerService : IWorkspaceManager
	{
		private const string AUTHENTICATION_TOKEN_HEADER = "AuthenticationToken";
		private const string WORKSPACE = "Workspace";
		private const string CREATE_PROCESS = "Create workspace";
		private const string NOT_FOUND = "No workspace with ID {0}.";

		private readonly Store _store;

		public WorkspaceManagerService(Store store)
		{
			_store = store;
		}

		/// <summary>
		/// The instance level, after checking the token of the message's header (refused with a
		/// plain fault: the contract declares none).
		/// </summary>
		private Dictionary<int, StoredArtifact> Instance()
		{
			MessageHeaders headers = OperationContext.Current.IncomingMessageHeaders;
			int index = headers.FindHeader(AUTHENTICATION_TOKEN_HEADER, "");
			_store.RequireUser(index < 0 ? null : headers.GetHeader<string>(index));
			return _store.Workspace(-1);
		}

		/// <summary>
		/// The workspace artifact with the ID, else (ID 0) the GUID; null when none.
		/// </summary>
		private static StoredArtifact Find(Dictionary<int, StoredArtifact> instance, int artifactID, Guid? artifactGuid)
		{
			StoredArtifact artifact = Store.Find(instance, artifactID, artifactGuid);
			return artifact != null && Store.IsOfType(instance, artifact, (int)ArtifactType.Case, null, null) ? artifact : null;
		}

		private static Result<Workspace> ResultOf(int artifactID, bool success)
		{
			return new Result<Workspace> { Success = success, Artifact = new Workspace(artifactID), Message = success ? null : string.Format(NOT_FOUND, artifactID) };
		}

		private static WriteResultSet<Workspace> ResultSetOf(ResultSetType type, List<Result<Workspace>> results)
		{
			Result<Workspace> failure = results.FirstOrDefault(r => !r.Success);
			return new WriteResultSet<Workspace> { ResultSetType = type, Results = results, Success = failure == null, Message = failure == null ? null : failure.Message };
		}

		public WriteResultSet<Workspace> Delete(List<Workspace> deleteDTO)
		{
			return ForEachFound(deleteDTO, ResultSetType.Delete, (instance, request, workspace) =>
			{
				instance.Remove(workspace.ArtifactID);
				_store.Workspace(workspace.ArtifactID).Clear();
			});
		}

		public ProcessOperationResult CreateAsync(int templateWorkspaceID, Workspace createDTO)
		{
			ProcessInformation process = new ProcessInformation { ProcessID = Guid.NewGuid(), Name = CREATE_PROCESS };
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> instance = Instance();
				if (Find(instance, templateWorkspaceID, null) == null)
				{
					return new ProcessOperationResult { Success = false, Message = string.Format(NOT_FOUND, templateWorkspaceID) };
				}
				StoredArtifact workspace = new StoredArtifact(_store.NextID()) { Type = _store.ResolveType(instance, (int)ArtifactType.Case, WORKSPACE, null) };
				GenericRepositoryConverters<Workspace>.TypedDTOToArtifactRequest(createDTO, false).Fields.ForEach(workspace.Write);
				instance[workspace.ArtifactID] = workspace;
				Dictionary<int, StoredArtifact> template = _store.Workspace(templateWorkspaceID);
				Dictionary<int, StoredArtifact> copy = _store.Workspace(workspace.ArtifactID);
				Dictionary<StoredArtifact, StoredArtifact> copies = template.Values.ToDictionary(a => a, a => new StoredArtifact(a.ArtifactID) { DescriptorArtifactTypeID = a.DescriptorArtifactTypeID, ParentArtifactID = a.ParentArtifactID });
				foreach (KeyValuePair<StoredArtifact, StoredArtifact> pair in copies)
				{
					pair.Value.Type = copies[pair.Key.Type];
					pair.Value.Guids.AddRange(pair.Key.Guids);
					pair.Value.Fields.AddRange(pair.Key.Fields.Select(pair.Key.Read));
					copy[pair.Value.ArtifactID] = pair.Value;
				}
				process.Success = true;
				process.State = ProcessStateValue.Completed;
				process.TotalOperations = process.OperationsCompleted = copies.Count;
				process.OperationArtifactIDs.Add(workspace.ArtifactID);
				_store.Processes[process.ProcessID] = process;
			}
			return new ProcessOperationResult { Success = true, ProcessID = process.ProcessID };
		}

		public WriteResultSet<Workspace> Update(List<Workspace> updateDTO)
		{
			return ForEachFound(updateDTO, ResultSetType.Update, (instance, request, workspace) => request.Fields.ForEach(workspace.Write));
		}

		/// <summary>
		/// Does the action on each workspace that a DTO names; a DTO that names none fails.
		/// </summary>
		private WriteResultSet<Workspace> ForEachFound(List<Workspace> workspaces, ResultSetType type, Action<Dictionary<int, StoredArtifact>, ArtifactRequest, StoredArtifact> action)
		{
			List<Result<Workspace>> results = new List<Result<Workspace>>();
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> instance = Instance();
				foreach (ArtifactRequest request in GenericRepositoryConverters<Workspace>.TypedDTOsToArtifactRequests(workspaces, false))
				{
					StoredArtifact workspace = Find(instance, request.ArtifactID, request.ArtifactGuid);
					if (workspace != null)
					{
						action(instance, request, workspace);
					}
					results.Add(ResultOf(workspace == null ? request.ArtifactID : workspace.ArtifactID, workspace != null));
				}
			}
			return ResultSetOf(type, results);
		}

		/// <summary>
		/// The contract is IDisposable; the singleton holds nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
