// Stand-in for the platform's artifact service (IDataManipulation): create, read, update and delete
// of artifacts in the Store's workspaces. The contract's other operations are in the
// DataManipulationService.*.cs files, one per area.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using kCura.Relativity.Client;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = int.MaxValue)]
	public partial class DataManipulationService : IDataManipulation
	{
		private const string ALL_FIELDS = "*";
		private const string NOT_FOUND = "No artifact with ID {0} (or the GUID given) of the type given in this workspace.";
		private const string NO_TYPE = "The request names no artifact type.";

		private readonly Store _store;

		public DataManipulationService(Store store)
		{
			_store = store;
		}

		/// <summary>
		/// The workspace of the options, after checking their token (refused with CrudFailureException).
		/// </summary>
		private Dictionary<int, StoredArtifact> Workspace(APIOptions apiOpt)
		{
			_store.RequireUser(apiOpt.Token, m => new CrudFailureException(m));
			return _store.Workspace(apiOpt.WorkspaceID);
		}

		/// <summary>
		/// The artifact that a request names, when it is of the type the request names.
		/// </summary>
		private static StoredArtifact Find(Dictionary<int, StoredArtifact> workspace, ArtifactRequest request)
		{
			StoredArtifact artifact = Store.Find(workspace, request.ArtifactID, request.ArtifactGuid);
			return artifact != null && Store.IsOfType(workspace, artifact, request.ArtifactTypeID, request.ArtifactTypeName, request.ArtifactTypeGuid) ? artifact : null;
		}

		private static Result Failure(ArtifactRequest request)
		{
			return new Result { Success = false, ArtifactID = request.ArtifactID, Message = string.Format(NOT_FOUND, request.ArtifactID) };
		}

		private static ResultSet ResultSetOf(ResultSetType type, List<Result> results)
		{
			Result failure = results.FirstOrDefault(r => !r.Success);
			return new ResultSet { ResultSetType = type, Results = results, Success = failure == null, Message = failure == null ? null : failure.Message };
		}

		/// <summary>
		/// The artifact as the client reads it, with the requested fields ("*" all of them).
		/// </summary>
		internal static Artifact ToArtifact(int workspaceID, StoredArtifact stored, List<Field> fields)
		{
			Artifact artifact = new Artifact(workspaceID)
			{
				ArtifactID = stored.ArtifactID,
				ArtifactTypeID = stored.Type.DescriptorArtifactTypeID,
				ArtifactTypeName = stored.Type.Name,
				ArtifactTypeGuids = new List<Guid>(stored.Type.Guids),
				ArtifactGuids = new List<Guid>(stored.Guids),
				ParentArtifactID = stored.ParentArtifactID,
				Name = stored.Name
			};
			IEnumerable<Field> requested = fields.Any(f => f.Name == ALL_FIELDS) ? stored.Fields : fields.Where(f => f.Name == null || !f.Name.StartsWith(ALL_FIELDS));
			artifact.Fields = requested.Select(stored.Read).ToList();
			return artifact;
		}

		public ResultSet Create(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			List<Result> results = new List<Result>();
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = Workspace(apiOpt);
				foreach (ArtifactRequest request in artifactRequests)
				{
					StoredArtifact type = _store.ResolveType(workspace, request.ArtifactTypeID, request.ArtifactTypeName, request.ArtifactTypeGuid);
					if (type == null)
					{
						results.Add(new Result { Success = false, Message = NO_TYPE });
						continue;
					}
					StoredArtifact artifact = new StoredArtifact(_store.NextID()) { Type = type, ParentArtifactID = request.ParentArtifactID };
					if (type.Type == type)
					{
						artifact.DescriptorArtifactTypeID = _store.NextID();
					}
					if (request.ArtifactGuid.HasValue)
					{
						artifact.Guids.Add(request.ArtifactGuid.Value);
					}
					request.Fields.ForEach(artifact.Write);
					workspace[artifact.ArtifactID] = artifact;
					results.Add(new Result { Success = true, ArtifactID = artifact.ArtifactID });
				}
			}
			return ResultSetOf(ResultSetType.Create, results);
		}

		public ReadResultSet Read(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			ReadResultSet resultSet = new ReadResultSet();
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = Workspace(apiOpt);
				foreach (ArtifactRequest request in artifactRequests)
				{
					StoredArtifact artifact = Find(workspace, request);
					resultSet.ReadResults.Add(artifact == null
						? new ReadResult { Success = false, Message = Failure(request).Message }
						: new ReadResult { Success = true, Artifact = ToArtifact(apiOpt.WorkspaceID, artifact, request.Fields) });
				}
			}
			ReadResult failure = resultSet.ReadResults.FirstOrDefault(r => !r.Success);
			resultSet.Success = failure == null;
			resultSet.Message = failure == null ? null : failure.Message;
			return resultSet;
		}

		public ResultSet Update(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			return ForEachFound(apiOpt, artifactRequests, ResultSetType.Update, (workspace, request, artifact) => request.Fields.ForEach(artifact.Write));
		}

		public ResultSet Delete(APIOptions apiOpt, List<ArtifactRequest> artifactRequests)
		{
			return ForEachFound(apiOpt, artifactRequests, ResultSetType.Delete, (workspace, request, artifact) => workspace.Remove(artifact.ArtifactID));
		}

		/// <summary>
		/// Does the action on each artifact that a request names; a request that names none fails.
		/// </summary>
		private ResultSet ForEachFound(APIOptions apiOpt, List<ArtifactRequest> artifactRequests, ResultSetType type, Action<Dictionary<int, StoredArtifact>, ArtifactRequest, StoredArtifact> action)
		{
			List<Result> results = new List<Result>();
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = Workspace(apiOpt);
				foreach (ArtifactRequest request in artifactRequests)
				{
					StoredArtifact artifact = Find(workspace, request);
					if (artifact == null)
					{
						results.Add(Failure(request));
						continue;
					}
					action(workspace, request, artifact);
					results.Add(new Result { Success = true, ArtifactID = artifact.ArtifactID });
				}
			}
			return ResultSetOf(type, results);
		}
	}
}
