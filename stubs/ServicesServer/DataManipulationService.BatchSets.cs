// Stand-in for the platform's artifact service (IDataManipulation), batch sets
// (CreateBatchesForBatchSetAsync, PurgeBatchesOfBatchSetAsync), run as processes (see
// DataManipulationService.Processes.cs), one batch an operation:
// - creating splits the workspace's documents (type 10) that no batch of the set holds yet, in
//   artifact ID order, into batches of the set's Maximum Batch Size: each an artifact of the type
//   Batch (27), named the set's Batch Prefix and its number, with its Batch Set, Batch Number and
//   Batch Size; each document's Batch field names its batch. A set without a maximum batch size
//   fails its process; so does one that takes its documents from a Batch Data Source (a saved
//   search), which needs the platform's search engine.
// - purging deletes the set's batches and clears their documents' Batch field.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class DataManipulationService
	{
		private const int DOCUMENT_TYPE_ID = 10;
		private const int BATCH_SET_TYPE_ID = 24;
		private const int BATCH_TYPE_ID = 27;
		private const string BATCH_SET = "Batch Set";
		private const string BATCH = "Batch";
		private const string MAXIMUM_BATCH_SIZE = "Maximum Batch Size";
		private const string BATCH_PREFIX = "Batch Prefix";
		private const string BATCH_DATA_SOURCE = "Batch Data Source";
		private const string NO_BATCH_SET = "No batch set with ID {0} in this workspace.";
		private const string NO_BATCH_SIZE = "The batch set has no maximum batch size.";
		private const string DATA_SOURCE_NOT_SERVED = "The batch set takes its documents from a saved search, which the services stand-in does not run.";

		public ProcessOperationResult CreateBatchesForBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				StoredArtifact batchSet = FindBatchSet(workspace, batchSetArtifactID);
				return batchSet == null ? NoBatchSet(batchSetArtifactID) : StartProcess("Create batches of batch set " + batchSetArtifactID, p => CreateBatches(workspace, batchSet, p));
			}
		}

		public ProcessOperationResult PurgeBatchesOfBatchSetAsync(APIOptions apiOpt, int batchSetArtifactID)
		{
			lock (_store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = ProcessWorkspace(apiOpt);
				StoredArtifact batchSet = FindBatchSet(workspace, batchSetArtifactID);
				return batchSet == null ? NoBatchSet(batchSetArtifactID) : StartProcess("Purge batches of batch set " + batchSetArtifactID, p => PurgeBatches(workspace, batchSet, p));
			}
		}

		private static StoredArtifact FindBatchSet(Dictionary<int, StoredArtifact> workspace, int batchSetArtifactID)
		{
			StoredArtifact batchSet = Store.Find(workspace, batchSetArtifactID, null);
			return batchSet != null && Store.IsOfType(workspace, batchSet, BATCH_SET_TYPE_ID, BATCH_SET, null) ? batchSet : null;
		}

		private static ProcessOperationResult NoBatchSet(int batchSetArtifactID)
		{
			return new ProcessOperationResult { Success = false, Message = string.Format(NO_BATCH_SET, batchSetArtifactID) };
		}

		/// <summary>
		/// The stored value of the artifact's field of that name; null when none.
		/// </summary>
		private static object StoredValue(StoredArtifact artifact, string fieldName)
		{
			Field field = artifact.FieldFor(new Field(fieldName, null));
			return field == null ? null : field.Value;
		}

		private static List<StoredArtifact> BatchesOf(Dictionary<int, StoredArtifact> workspace, StoredArtifact batchSet)
		{
			return workspace.Values.Where(a => Store.IsOfType(workspace, a, BATCH_TYPE_ID, null, null) && Equals(StoredValue(a, BATCH_SET), batchSet.ArtifactID)).OrderBy(a => a.ArtifactID).ToList();
		}

		private IEnumerable<int> CreateBatches(Dictionary<int, StoredArtifact> workspace, StoredArtifact batchSet, ProcessInformation process)
		{
			int size = StoredValue(batchSet, MAXIMUM_BATCH_SIZE) as int? ?? 0;
			if (size <= 0)
			{
				throw new InvalidOperationException(NO_BATCH_SIZE);
			}
			if (StoredValue(batchSet, BATCH_DATA_SOURCE) != null)
			{
				throw new InvalidOperationException(DATA_SOURCE_NOT_SERVED);
			}
			List<StoredArtifact> batches = BatchesOf(workspace, batchSet);
			StoredArtifact documentType = Store.FindType(workspace, DOCUMENT_TYPE_ID, null, null);
			List<StoredArtifact> documents = workspace.Values
				.Where(a => a.Type == documentType && !batches.Any(b => Equals(StoredValue(a, BATCH), b.ArtifactID)))
				.OrderBy(a => a.ArtifactID).ToList();
			process.TotalOperations = (documents.Count + size - 1) / size;
			StoredArtifact batchType = _store.ResolveType(workspace, BATCH_TYPE_ID, BATCH, null);
			for (int first = 0; first < documents.Count; first += size)
			{
				List<StoredArtifact> held = documents.Skip(first).Take(size).ToList();
				int number = batches.Count + first / size + 1;
				StoredArtifact batch = new StoredArtifact(_store.NextID()) { Type = batchType, ParentArtifactID = batchSet.ParentArtifactID };
				batch.Write(new Field("Name", StoredValue(batchSet, BATCH_PREFIX) + number.ToString()) { FieldCategory = FieldCategory.Identifier });
				batch.Write(new Field(BATCH_SET, batchSet.ArtifactID) { FieldType = FieldType.SingleObject });
				batch.Write(new Field("Batch Number", number) { FieldType = FieldType.WholeNumber });
				batch.Write(new Field("Batch Size", held.Count) { FieldType = FieldType.WholeNumber });
				workspace[batch.ArtifactID] = batch;
				held.ForEach(d => d.Write(new Field(BATCH, batch.ArtifactID) { FieldType = FieldType.SingleObject }));
				yield return batch.ArtifactID;
			}
		}

		private IEnumerable<int> PurgeBatches(Dictionary<int, StoredArtifact> workspace, StoredArtifact batchSet, ProcessInformation process)
		{
			List<StoredArtifact> batches = BatchesOf(workspace, batchSet);
			process.TotalOperations = batches.Count;
			foreach (StoredArtifact batch in batches)
			{
				foreach (StoredArtifact document in workspace.Values.Where(a => Equals(StoredValue(a, BATCH), batch.ArtifactID)))
				{
					document.Write(new Field(BATCH, null) { FieldType = FieldType.SingleObject });
				}
				workspace.Remove(batch.ArtifactID);
				yield return batch.ArtifactID;
			}
		}
	}
}
