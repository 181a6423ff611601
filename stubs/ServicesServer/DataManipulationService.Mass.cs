// Stand-in for the platform's artifact service (IDataManipulation), mass operations on the Store's
// artifacts, item by item as Create, Update and Delete do them:
// - MassCreate* create one artifact per request, of the request's type or else the template's,
//   under the request's parent or else the template's, with the template's fields and then the
//   request's (the request's value wins). Each result carries the new artifact (its ID, type and
//   name; with its fields for MassCreateWithDetails). MassCreateWithAPIParameters's parameters are
//   options for the platform's own handling, which the stand-in does not rebuild: it takes them and
//   creates as MassCreate does.
// - MassEdit writes the template's fields onto each listed ID of the template's type.
// - MassDelete* delete the listed artifacts (or all) of the options' type (documents: type 10);
//   with CascadeDelete also the artifacts under them (by parent). TypeOfDelete and ForceDelete choose
//   which of a document's files the platform removes from its file share; the stand-in does not act
//   on them (a native it keeps is reached only through its document, which is gone).
// An ID not found fails its own result; the others go on.
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		public MassEditResult MassEdit(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<int> artifactIDs)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new MassEditException(m));
				List<ArtifactRequest> requests = artifactIDs.Select(id => new ArtifactRequest
				{
					ArtifactID = id,
					ArtifactTypeID = templateArtifactRequest.ArtifactTypeID,
					ArtifactTypeName = templateArtifactRequest.ArtifactTypeName,
					ArtifactTypeGuid = templateArtifactRequest.ArtifactTypeGuid,
					Fields = templateArtifactRequest.Fields
				}).ToList();
				ResultSet resultSet = WithArtifacts(apiOpt.WorkspaceID, Update(apiOpt, requests), new List<Field>());
				return new MassEditResult { Success = resultSet.Success, Message = resultSet.Message, Results = resultSet.Results, Count = resultSet.Results.Count(r => r.Success) };
			}
		}

		public MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			return MassCreate(apiOpt, templateArtifactRequest, artifactRequests, new List<Field>());
		}

		public MassCreateResult MassCreateWithDetails(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests)
		{
			return MassCreate(apiOpt, templateArtifactRequest, artifactRequests, new List<Field> { new Field(0, ALL_FIELDS) });
		}

		public MassCreateResult MassCreateWithAPIParameters(APIOptions apiOpt, ArtifactRequest templateArtifactRequest, List<ArtifactRequest> artifactRequests, List<APIParameters> apiParms)
		{
			return MassCreate(apiOpt, templateArtifactRequest, artifactRequests);
		}

		public ResultSet MassDelete(APIOptions apiOpt, MassDeleteOptions options, List<int> artifactIDs)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = Workspace(apiOpt);
				ResultSet resultSet = Delete(apiOpt, artifactIDs.Select(id => new ArtifactRequest(options.ArtifactTypeId, id)).ToList());
				if (options.CascadeDelete)
				{
					resultSet.Results.Where(r => r.Success).ToList().ForEach(r => DeleteChildren(workspace, r.ArtifactID));
				}
				resultSet.MassOperationCount = resultSet.Results.Count(r => r.Success);
				return resultSet;
			}
		}

		public ResultSet MassDeleteAllObjects(APIOptions apiOpt, MassDeleteOptions options)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = Workspace(apiOpt);
				StoredArtifact type = Store.FindType(workspace, options.ArtifactTypeId, null, null);
				return MassDelete(apiOpt, options, workspace.Values.Where(a => type != null && a.Type == type).Select(a => a.ArtifactID).ToList());
			}
		}

		public ResultSet MassDeleteDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options, List<int> artifactIDs)
		{
			return MassDelete(apiOpt, options, artifactIDs);
		}

		public ResultSet MassDeleteAllDocuments(APIOptions apiOpt, DocumentMassDeleteOptions options)
		{
			return MassDeleteAllObjects(apiOpt, options);
		}

		private MassCreateResult MassCreate(APIOptions apiOpt, ArtifactRequest template, List<ArtifactRequest> artifactRequests, List<Field> fields)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new MassCreateException(m));
				List<ArtifactRequest> requests = artifactRequests.Select(request =>
				{
					ArtifactRequest typed = Store.NamesType(request.ArtifactTypeID, request.ArtifactTypeName, request.ArtifactTypeGuid) ? request : template;
					return new ArtifactRequest
					{
						ArtifactGuid = request.ArtifactGuid,
						ArtifactTypeID = typed.ArtifactTypeID,
						ArtifactTypeName = typed.ArtifactTypeName,
						ArtifactTypeGuid = typed.ArtifactTypeGuid,
						ParentArtifactID = request.ParentArtifactID ?? template.ParentArtifactID,
						Fields = template.Fields.Concat(request.Fields).ToList()
					};
				}).ToList();
				ResultSet resultSet = WithArtifacts(apiOpt.WorkspaceID, Create(apiOpt, requests), fields);
				return new MassCreateResult { Success = resultSet.Success, Message = resultSet.Message, Results = resultSet.Results, Count = resultSet.Results.Count(r => r.Success) };
			}
		}

		/// <summary>
		/// The result set with each successful result's artifact, with the fields asked for.
		/// </summary>
		private ResultSet WithArtifacts(int workspaceID, ResultSet resultSet, List<Field> fields)
		{
			Dictionary<int, StoredArtifact> workspace = _store.Workspace(workspaceID);
			resultSet.Results.Where(r => r.Success).ToList().ForEach(r => r.MetaDataArtifact = ToArtifact(workspaceID, workspace[r.ArtifactID], fields));
			return resultSet;
		}

		private static void DeleteChildren(Dictionary<int, StoredArtifact> workspace, int parentID)
		{
			foreach (StoredArtifact child in workspace.Values.Where(a => a.ParentArtifactID == parentID).ToList())
			{
				workspace.Remove(child.ArtifactID);
				DeleteChildren(workspace, child.ArtifactID);
			}
		}
	}
}
