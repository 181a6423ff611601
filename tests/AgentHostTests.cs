/*
 * Runs the patient notes agent once, the way the agent host wires it, and checks what it leaves
 * behind. Each test instance points the process-wide DataDirectory at a new temporary folder, so
 * the master database holding the queue is created there, and Dispose deletes that folder. The
 * test creates two patients in a fresh workspace of the services fixture and queues them along
 * with an ID that names no patient. It then executes the agent and checks each patient's
 * evaluation flag and the one queue row still left.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using kCura.Agent;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using PatientTracker.Agents;
using Relativity.CustomPages;
using Xunit;

// The stand-in's databases are found through the process-wide DataDirectory, which the database
// tests and this one point at their own folders: they must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
	/// <summary>
	/// 003's agent joined as the agent host (stubs/AgentHost) joins it: the queue in the master
	/// database, the patients in the services stand-in.
	/// </summary>
	[Collection("Services")]
	public class AgentHostTests : IDisposable
	{
		private readonly ServicesFixture _services;
		/// <summary>
		/// The "N" format gives 32 hex digits without dashes, so every instance gets its own folder
		/// name.
		/// </summary>
		private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "backend-agent-" + Guid.NewGuid().ToString("N"))).FullName;

		public AgentHostTests(ServicesFixture services)
		{
			_services = services;
			// xUnit builds a new instance for each test, so this runs before each test touches a
			// database.
			AppDomain.CurrentDomain.SetData("DataDirectory", _folder);
		}

		public void Dispose()
		{
			// The recursive delete also removes the databases created inside the folder during the
			// test.
			Directory.Delete(_folder, true);
		}

		private int CreatePatient(RSAPIClient client, string notes)
		{
			RDO patient = new RDO(0) { TextIdentifier = notes };
			// The patient type is addressed by GUID, so no artifact type ID is needed.
			patient.ArtifactTypeGuids.Add(PatientNotesProcessingAgent.PATIENT_RDO_GUID);
			patient.Fields.Add(new FieldValue(PatientNotesProcessingAgent.PATIENT_NOTES_FIELD_GUID, notes));
			return client.Repositories.RDO.CreateSingle(patient);
		}

		private bool? RequiresFurtherEvaluation(RSAPIClient client, int patientID)
		{
			RDO patient = new RDO(patientID);
			patient.ArtifactTypeGuids.Add(PatientNotesProcessingAgent.PATIENT_RDO_GUID);
			patient.Fields.Add(new FieldValue(PatientNotesProcessingAgent.REQUIRES_FURTHER_EVALUATION_FIELD_GUID));
			// ValueAsYesNo is a bool?, so a flag the agent never set reads as null and fails both
			// the True and the False asserts.
			return client.Repositories.RDO.Read(patient).Results[0].Artifact[PatientNotesProcessingAgent.REQUIRES_FURTHER_EVALUATION_FIELD_GUID].ValueAsYesNo;
		}

		[Fact]
		public void OneRunProcessesEveryQueuedPatientAndLeavesAnUnreadableOneInError()
		{
			int workspaceID = _services.NewWorkspaceID();
			RSAPIClient client = _services.Client(workspaceID);
			// The asserts expect these notes to be flagged for further evaluation and the next
			// ones not to be.
			int sick = CreatePatient(client, "Fever since Monday, a dry cough and a RASH on the arms.");
			int well = CreatePatient(client, "Mild headache, otherwise well.");

			AgentHost.Host.ApplyQueueSchema("PatientProcessingQueue.sql");
			Relativity.API.IDBContext master = ConnectionHelper.Helper().GetDBContext(-1);
			// 999999 was never created, so the agent's work on it is expected to fail; every row
			// starts at Status 0.
			foreach (int patientID in new[] { sick, well, 999999 })
			{
				master.ExecuteNonQuerySQLStatement("INSERT INTO [PatientProcessingQueue] ([PatientArtifactID], [WorkspaceArtifactID], [Status]) VALUES (@patient, @workspace, 0)",
					new[] { new SqlParameter("@patient", patientID), new SqlParameter("@workspace", workspaceID) });
			}

			// 4242 is the agent's own artifact ID, which the last assert expects to be cleared
			// from the failed row.
			AgentBase agent = AgentHost.Host.CreateAgent("Patient Notes Processing Agent", 4242, _services.Host.Root);
			agent.Execute();

			Assert.True(RequiresFurtherEvaluation(client, sick));
			Assert.False(RequiresFurtherEvaluation(client, well));
			DataTable left = master.ExecuteSqlStatementAsDataTable("SELECT * FROM [PatientProcessingQueue]", null);
			// Assert.Single shows that both processed rows were removed and only the failed one
			// remains.
			DataRow failed = (DataRow)Assert.Single(left.Rows);
			Assert.Equal(999999L, Convert.ToInt64(failed["PatientArtifactID"]));
			Assert.Equal((long)JobStatus.Error, Convert.ToInt64(failed["Status"]));
			Assert.False(string.IsNullOrEmpty(failed["ErrorMessage"] as string));
			Assert.True(failed["AgentArtifactID"] is DBNull);
		}
	}
}
