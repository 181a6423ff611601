/*
 * Runs the client's batch and mass operations against the in-process services host that the
 * Services collection shares. Each test takes its own workspace from NewWorkspaceID, so tests
 * can't see each other's artifacts. The helpers build Patient requests and RDOs carrying a Notes
 * field, create artifacts through the lower-level Create call, and read Notes back through the RDO
 * repository. The tests cover batch commands running in order, a failing batch that changes
 * nothing, and mass create, edit and delete of objects and documents.
 */
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using Xunit;
using Field = kCura.Relativity.Client.Field;

namespace Backend.Tests
{
	/// <summary>
	/// 001's batches (ExecuteBatch) and mass operations against the services stand-in, through
	/// RSAPIClient and its repositories.
	/// </summary>
	[Collection("Services")]
	public class ServicesBatchMassTests
	{
		/// <summary>
		/// The artifact type name that every request and RDO here uses.
		/// </summary>
		const string Type = "Patient";

		private readonly ServicesFixture _services;

		public ServicesBatchMassTests(ServicesFixture services)
		{
			_services = services;
		}

		static ArtifactRequest Patient(int artifactID, string notes)
		{
			// A null notes value gives a request with no fields. That is used where only the
			// ArtifactID matters, or where a mass create should fill the fields from its template.
			return new ArtifactRequest(Type, artifactID, notes == null ? new Field[0] : new[] { new Field(0, "Notes", notes) });
		}

		static RDO Rdo(string notes)
		{
			RDO rdo = new RDO { ArtifactTypeName = Type };
			rdo.Fields.Add(new FieldValue("Notes", notes));
			return rdo;
		}

		static string Notes(RSAPIClient client, int artifactID)
		{
			// ReadSingle throws APIException when the artifact can't be read, as the failed-batch
			// test shows, so Notes suits only artifacts that exist.
			return client.Repositories.RDO.ReadSingle(artifactID)["Notes"].ValueAsLongText;
		}

		static List<int> Create(RSAPIClient client, params ArtifactRequest[] requests)
		{
			// Returns the new ArtifactIDs in the order of the results; the tests index them as
			// they were requested.
			return client.Create(client.APIOptions, requests.ToList()).Results.Select(r => r.ArtifactID).ToList();
		}

		[Fact]
		public void ExecuteBatchRunsItsCommandsInOrder()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			List<int> ids = Create(client, Patient(0, "cough"), Patient(0, "rash"));

			// Later commands see what earlier ones did, so the mass edit overwrites better with
			// seen on ids[0] and then ids[1] is deleted.
			ExecuteBatchResultSet batch = client.ExecuteBatch(client.APIOptions, new List<Command>
			{
				new UpdateCommand(new List<ArtifactRequest> { Patient(ids[0], "better") }),
				new MassEditCommand(Patient(0, "seen"), ids),
				new DeleteCommand(new List<ArtifactRequest> { Patient(ids[1], null) }),
				new CreateCommand(new List<ArtifactRequest> { Patient(0, "fever") }),
				new MassCreateCommand(Patient(0, "flu"), new List<ArtifactRequest> { Patient(0, null), Patient(0, "sore throat") })
			}, TransactionType.Batch);

			Assert.True(batch.Success);
			// One result set per command, in command order.
			Assert.Equal(new[] { ResultSetType.Update, ResultSetType.MassEdit, ResultSetType.Delete, ResultSetType.Create, ResultSetType.MassCreate }, batch.ResultSets.Select(r => r.ResultSetType).ToArray());
			Assert.Equal("seen", Notes(client, ids[0]));
			// Read, unlike ReadSingle, reports the deleted artifact through Success false rather
			// than an exception.
			Assert.False(client.Repositories.RDO.Read(ids[1]).Success);
			Assert.Equal("fever", Notes(client, batch.ResultSets[3].Results[0].ArtifactID));
			// The mass create's first item has no fields and takes flu from the template, while
			// the second keeps its own sore throat.
			Assert.Equal(new[] { "flu", "sore throat" }, batch.ResultSets[4].Results.Select(r => Notes(client, r.ArtifactID)));
		}

		[Fact]
		public void FailedBatchChangesNothingAndReadingWhatItMadeRaisesAPIException()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			int id = Create(client, Patient(0, "cough")).Single();

			// The delete targets an ID 999 past the one just made, expected not to exist in this
			// fresh workspace, so the batch fails at its third command.
			ExecuteBatchResultSet batch = client.ExecuteBatch(client.APIOptions, new List<Command>
			{
				new CreateCommand(new List<ArtifactRequest> { Patient(0, "fever") }),
				new UpdateCommand(new List<ArtifactRequest> { Patient(id, "better") }),
				new DeleteCommand(new List<ArtifactRequest> { Patient(id + 999, null) })
			}, TransactionType.Batch);
			// The create still reports an ArtifactID, though reading it afterwards throws.
			int madeID = batch.ResultSets[0].Results[0].ArtifactID;
			APIException error = Assert.Throws<APIException>(() => client.Repositories.RDO.ReadSingle(madeID));

			Assert.False(batch.Success);
			// The batch's message is that of its failing result set, which names the missing ID.
			Assert.Equal(batch.ResultSets[2].Message, batch.Message);
			Assert.Contains((id + 999).ToString(), batch.Message);
			// The update that ran before the failure is undone as well.
			Assert.Equal("cough", Notes(client, id));
			// ReadSingle's exception carries the same message that Read reports for that result.
			Assert.Equal(client.Repositories.RDO.Read(madeID).Results.Single().Message, error.Message);
		}

		[Fact]
		public void MassOperationsCreateEditAndDelete()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			// No ArtifactTypeName, so its type must come from the template.
			RDO unnamedType = new RDO();
			unnamedType.Fields.Add(new FieldValue("Notes", "rash"));

			// Template notes flu: the unnamed RDO keeps its own rash, and the empty RDO takes flu,
			// as the next assertion shows.
			WriteResultSet<RDO> created = client.Repositories.RDO.MassCreate(Rdo("flu"), new List<RDO> { unnamedType, new RDO() });
			List<int> ids = created.Results.Select(r => r.Artifact.ArtifactID).ToList();
			Assert.Equal(new[] { "rash", "flu" }, ids.Select(id => Notes(client, id)));
			// The extra ID, 999 past the last created one, makes the edit fail overall. The two
			// real IDs are still edited, and MassOperationCount counts those 2.
			WriteResultSet<RDO> edited = client.Repositories.RDO.MassEdit(Rdo("seen"), ids.Concat(new[] { ids[1] + 999 }).ToList());
			Assert.Equal(new[] { "seen", "seen" }, ids.Select(id => Notes(client, id)));
			Assert.False(edited.Success);
			Assert.Equal(2, edited.MassOperationCount);
			Assert.Contains((ids[1] + 999).ToString(), edited.Message);

			// A child under ids[0]. It is created with details so the returned metadata artifact
			// shows Notes taken from the template.
			ArtifactRequest childTemplate = Patient(0, "flu");
			childTemplate.ParentArtifactID = ids[0];
			MassCreateResult detailed = client.MassCreateWithDetails(client.APIOptions, childTemplate, new List<ArtifactRequest> { Patient(0, null) });
			Assert.Equal("flu", detailed.Results.Single().MetaDataArtifact.Fields.Single(f => f.Name == "Notes").Value);
			Assert.Equal(1, client.MassCreateWithAPIParameters(client.APIOptions, Patient(0, "flu"), new List<ArtifactRequest> { Patient(0, null) }, new List<APIParameters> { new APIParameters { Key = "Overlay", Value = false } }).Count);

			int typeID = created.Results[0].Artifact.ArtifactTypeID.Value;
			// The cascade delete of ids[0] also removes the child created under it, which the next
			// line checks.
			Assert.Equal(1, client.MassDelete(client.APIOptions, new MassDeleteOptions(typeID) { CascadeDelete = true }, new List<int> { ids[0] }).MassOperationCount);
			Assert.False(client.Repositories.RDO.Read(detailed.Results[0].ArtifactID).Success);
			// Left of the type are ids[1] and the one made with API parameters, hence 2.
			Assert.Equal(2, client.MassDeleteAllObjects(client.APIOptions, new MassDeleteOptions(typeID)).MassOperationCount);

			// Type 10 is the type AddDocuments in the process tests resolves as Document. The
			// three documents differ only in their text identifier.
			List<int> documents = client.MassCreate(client.APIOptions, new ArtifactRequest(10), new[] { "a", "b", "c" }.Select(name => new ArtifactRequest(10, 0, new Field(0, "Relativity Text Identifier", name))).ToList()).Results.Select(r => r.ArtifactID).ToList();
			DocumentMassDeleteOptions natives = new DocumentMassDeleteOptions(DocumentMassDeleteOptions.DeleteType.Natives);
			// One ID gives a count of 1. Deleting all documents then counts the 2 left, after
			// which reading all three fails.
			Assert.Equal(1, client.MassDeleteDocuments(client.APIOptions, natives, new List<int> { documents[0] }).MassOperationCount);
			Assert.Equal(2, client.MassDeleteAllDocuments(client.APIOptions, natives).MassOperationCount);
			Assert.False(client.Repositories.Document.Read(documents).Success);
		}
	}
}
