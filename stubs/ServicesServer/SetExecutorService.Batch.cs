// Stand-in for the platform's query and batch service (ISetExecutor), batches of commands
// (ExecuteBatch): runs the commands in order on the Store as the artifact service's Create, Update,
// Delete, MassEdit and MassCreate do, one result set per command. TransactionType.Batch (the only
// kind) makes the batch one transaction: when a command fails, the workspace is put back as it was
// before the batch, and the batch fails with that command's message.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		private const string UNKNOWN_COMMAND = "The stand-in does not know the command {0}.";

		public ExecuteBatchResultSet ExecuteBatch(APIOptions apiOpt, List<Command> commands, TransactionType transType)
		{
			DataManipulationService data = new DataManipulationService(_store);
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new BatchFailureException(m));
				Dictionary<int, StoredArtifact> workspace = _store.Workspace(apiOpt.WorkspaceID);
				Dictionary<StoredArtifact, List<Field>> before = workspace.Values.ToDictionary(a => a, a => a.Fields.Select(Copy).ToList());
				List<ResultSet> resultSets = commands.Select(command => Run(data, apiOpt, command)).ToList();
				ResultSet failure = resultSets.FirstOrDefault(r => !r.Success);
				if (failure != null && transType == TransactionType.Batch)
				{
					workspace.Clear();
					foreach (KeyValuePair<StoredArtifact, List<Field>> artifact in before)
					{
						artifact.Key.Fields.Clear();
						artifact.Key.Fields.AddRange(artifact.Value);
						workspace[artifact.Key.ArtifactID] = artifact.Key;
					}
				}
				return new ExecuteBatchResultSet { ResultSets = resultSets, Success = failure == null, Message = failure == null ? null : failure.Message };
			}
		}

		private static ResultSet Run(DataManipulationService data, APIOptions apiOpt, Command command)
		{
			if (command is CreateCommand)
			{
				return data.Create(apiOpt, ((CreateCommand)command).ArtifactRequests);
			}
			if (command is UpdateCommand)
			{
				return data.Update(apiOpt, ((UpdateCommand)command).ArtifactRequests);
			}
			if (command is DeleteCommand)
			{
				return data.Delete(apiOpt, ((DeleteCommand)command).ArtifactRequests);
			}
			if (command is MassEditCommand)
			{
				MassEditResult edit = data.MassEdit(apiOpt, ((MassEditCommand)command).TemplateArtifactRequest, ((MassEditCommand)command).ArtifactIDs);
				return new ResultSet { ResultSetType = ResultSetType.MassEdit, Success = edit.Success, Message = edit.Message, Results = edit.Results, MassOperationCount = edit.Count };
			}
			if (command is MassCreateCommand)
			{
				MassCreateResult create = data.MassCreate(apiOpt, ((MassCreateCommand)command).TemplateArtifactRequest, ((MassCreateCommand)command).ArtifactRequests);
				return new ResultSet { ResultSetType = ResultSetType.MassCreate, Success = create.Success, Message = create.Message, Results = create.Results, MassOperationCount = create.Count };
			}
			return new ResultSet { Success = false, Message = string.Format(UNKNOWN_COMMAND, command.GetType().Name) };
		}

		private static Field Copy(Field field)
		{
			return new Field(field.ArtifactGuids == null ? null : new List<Guid>(field.ArtifactGuids), field.Name, field.Value, field.FieldCategory, field.FieldType) { ArtifactID = field.ArtifactID };
		}
	}
}
