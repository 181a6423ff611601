/*
 * Works through a SQL queue table of patient jobs, one row at a time. For each claimed row it
 * reads the patient's notes through the RSAPI client, checks them for a fixed list of symptom
 * words, and writes a yes/no evaluation flag back to the patient. Execute calls GetNextPatientJob
 * until it returns null. A finished row is removed with DeleteJob. A row that throws is marked
 * Error through UpdateJobStatus and released from the agent. Failures are tallied in a static
 * counter, so the tally carries across Execute calls in the same process.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Relativity.API;
using kCura.Agent;
using kCura.Agent.CustomAttributes;

namespace PatientTracker.Agents
{
	[Name("Patient Notes Processing Agent")]
	[Guid("3dc132a6-ba0f-448a-bc10-1667fa04b7cd")]
	public class PatientNotesProcessingAgent : AgentBase
	{
		/// <summary>
		/// Each word is used as a case-insensitive regex with no word boundaries, so it matches
		/// inside longer words: "Coughing" counts for "cough".
		/// </summary>
		public static readonly string[] SYMPTOMS_TO_FIND = new string[]
		{
			"bumps", "fever", "lethargic", "fatigued", "rash", "cough", "headache"
		};

		/// <summary>
		/// Fields and the object type are addressed by Guid, not by name. The notes field is only
		/// read and the evaluation field is only written.
		/// </summary>
		public static readonly Guid PATIENT_NOTES_FIELD_GUID = new Guid("5702F31B-48AC-4E2A-9000-A48B3E3ABDBF");
		public static readonly Guid REQUIRES_FURTHER_EVALUATION_FIELD_GUID = new Guid("4B247F25-966D-4BFB-AD6F-2647D93B7DA4");
		public static readonly Guid PATIENT_RDO_GUID = new Guid("EDC3AF33-7D25-4897-8285-6E36EA1D4AAE");

		/// <summary>
		/// Counts the errors this agent has met; once it reaches 5 the agent raises an error
		/// </summary>
		private static int ErrorCount = 0;

		/// <summary>
		/// This is the entry point for your agent.
		/// </summary>
		public override void Execute()
		{
			// Declared outside the try so the catch block can mark the job that failed.
			PatientJobDTO jobDTO = null;
			int count;
			int agentArtifactID = this.AgentID;
			IDBContext eddsDBContext = this.Helper.GetDBContext(-1);

			try
			{
				RaiseMessage("Looking for the next job in the queue", 10);

				// The loop ends when no row can be claimed. An exception leaves the loop entirely,
				// and any remaining rows wait for the next Execute.
				for (jobDTO = GetNextPatientJob(eddsDBContext, agentArtifactID);
					jobDTO != null;
					jobDTO = GetNextPatientJob(eddsDBContext, agentArtifactID) )
				{
					RaiseMessage(string.Format("Beginning work on Patient ArtifactID: {0} in Workspace: {1}", jobDTO.PatientArtifactID, jobDTO.WorkspaceArtifactID), 10);
					count = 0;

					string patientNotes = null;
					using (kCura.Relativity.Client.IRSAPIClient proxy = this.Helper.GetServicesManager().CreateProxy<kCura.Relativity.Client.IRSAPIClient>(ExecutionIdentity.System))
					{
						proxy.APIOptions.WorkspaceID = jobDTO.WorkspaceArtifactID;

						kCura.Relativity.Client.DTOs.RDO patient = new kCura.Relativity.Client.DTOs.RDO(jobDTO.PatientArtifactID);
						patient.ArtifactTypeGuids.Add(PATIENT_RDO_GUID);
						patient.Fields.Add(new kCura.Relativity.Client.DTOs.FieldValue(PATIENT_NOTES_FIELD_GUID));

						// Results[0] expects the read to return the patient, and Single expects
						// exactly one returned field with the notes Guid. Null notes become empty
						// text, because Regex.Match rejects a null input.
						var fields = proxy.Repositories.RDO.Read(patient).Results[0].Artifact.Fields;

						patientNotes = fields.Where(field => field.Guids.Contains(PATIENT_NOTES_FIELD_GUID)).Single().ValueAsLongText ?? string.Empty;
					}

					RaiseMessage("Beginning searching for key symptoms", 1);
					// Scanning stops at the third hit. For example, "Fever, rash, cough and
					// headache" reaches 3 at "cough" and never tests "headache".
					for (int i = 0; i < SYMPTOMS_TO_FIND.Length; i++)
					{
						var symptom = SYMPTOMS_TO_FIND[i];

						Match successfulMatch = Regex.Match(patientNotes, symptom, RegexOptions.IgnoreCase);
						if (successfulMatch.Success)
						{
							count++;

							if(count == 3)
							{
								break;
							}
						}
					}

					bool requiresFurtherEvaluation = false;
					// Because of the break, count cannot exceed 3, so this test is true exactly
					// when three distinct symptoms were found.
					if (count >= 3)
					{
						requiresFurtherEvaluation = true;
					}

					RaiseMessage(string.Format("Updating Requires Further Evaluation field for Patient ArtifactID: {0} in Workspace: {1}", jobDTO.PatientArtifactID, jobDTO.WorkspaceArtifactID), 10);
					using (kCura.Relativity.Client.IRSAPIClient proxy = this.Helper.GetServicesManager().CreateProxy<kCura.Relativity.Client.IRSAPIClient>(ExecutionIdentity.System))
					{
						proxy.APIOptions.WorkspaceID = jobDTO.WorkspaceArtifactID;

						kCura.Relativity.Client.DTOs.RDO patient = new kCura.Relativity.Client.DTOs.RDO(jobDTO.PatientArtifactID);
						patient.ArtifactTypeGuids.Add(PATIENT_RDO_GUID);
						// The RDO carries only the evaluation field, so the update sends just that
						// value.
						patient.Fields.Add(new kCura.Relativity.Client.DTOs.FieldValue(REQUIRES_FURTHER_EVALUATION_FIELD_GUID, requiresFurtherEvaluation));

						proxy.Repositories.RDO.UpdateSingle(patient);
					}

					RaiseMessage(string.Format("Completed work on Patient ArtifactID: {0} in Workspace: {1}", jobDTO.PatientArtifactID, jobDTO.WorkspaceArtifactID), 10);
					// Deletion matches on patient and workspace rather than queue ID, so every
					// queue row for that pair is removed.
					DeleteJob(eddsDBContext, jobDTO);
				}
			}
			catch (Exception x)
			{
				if(jobDTO != null)
				{
					jobDTO.Status = JobStatus.Error;
					jobDTO.ErrorMessage = x.ToString();

					// Sets Status to Error and clears AgentArtifactID. Neither branch of the claim
					// query selects status 2, so the row is not picked up again.
					UpdateJobStatus(eddsDBContext, jobDTO);
				}

				ErrorCount++;
				// RaiseError is reached on the fifth failure and on every failure after it,
				// because the counter only grows.
				if (ErrorCount >= 5)
				{
					RaiseError(
						"Agent is shutting down becuase it has reached the error limit",
						x.ToString());
				}
			}
		}

		public override string Name
		{
			get
			{
				return "Patient Notes Processing Agent";
			}
		}

		/// <summary>
		/// Finds the row by patient and workspace, records the status and message, and unassigns
		/// it. A null message is stored as SQL NULL.
		/// </summary>
		static void UpdateJobStatus(IDBContext eddsDBContext, PatientJobDTO patientJobDTO)
		{
			string updateQuery = @"
									UPDATE	[PatientProcessingQueue]
									SET		[Status] = @status,
											[ErrorMessage] = @errorMessage,
											[AgentArtifactID] = NULL
									WHERE	[PatientArtifactID] = @patientArtifactID
										AND [WorkspaceArtifactID] = @workspaceArtifactID
								";

			SqlParameter patientArtifactID = new SqlParameter("@patientArtifactID", SqlDbType.Int);
			patientArtifactID.Value = patientJobDTO.PatientArtifactID;

			SqlParameter workspaceArtifactID = new SqlParameter("@workspaceArtifactID", SqlDbType.Int);
			workspaceArtifactID.Value = patientJobDTO.WorkspaceArtifactID;
			
			SqlParameter status = new SqlParameter("@status", SqlDbType.Int);
			status.Value = (int) patientJobDTO.Status;

			SqlParameter errorMessage = new SqlParameter("@errorMessage", SqlDbType.NVarChar);
			errorMessage.Value = patientJobDTO.ErrorMessage ?? (object) DBNull.Value;

			eddsDBContext.ExecuteNonQuerySQLStatement(updateQuery, new SqlParameter[] { patientArtifactID, workspaceArtifactID, status, errorMessage });
		}

		static PatientJobDTO GetNextPatientJob(IDBContext eddsDBContext, int agentArtifactID)
		{
			PatientJobDTO patientJobDTO = null;

			// First it resumes a row that this agent already holds In Progress (status 1).
			// Otherwise it takes the lowest-ID unassigned NotStarted row and stamps it with this
			// agent. UPDLOCK with READPAST makes concurrent agents skip rows another transaction
			// has locked, so two agents do not claim the same row. The final SELECT returns no
			// rows when @nextJobID is null.
			string query = @"	DECLARE @nextJobID INT

									BEGIN TRAN Tran1
										SET @nextJobID = (SELECT TOP 1 [ID] FROM [PatientProcessingQueue] WITH(UPDLOCK, READPAST) WHERE [AgentArtifactID] = @agentArtifactID AND [Status] = 1)

										IF (@nextJobID IS NULL)
										BEGIN
											SET @nextJobID = (SELECT TOP 1 [ID] FROM [PatientProcessingQueue] WITH(UPDLOCK, READPAST) WHERE [AgentArtifactID] IS NULL AND [Status] = 0 ORDER BY [ID] ASC)

											UPDATE	[PatientProcessingQueue]
											SET		[AgentArtifactID] = @agentArtifactID, [Status] = 1
											WHERE	[ID] = @nextJobID
										END
									COMMIT TRAN
									SELECT * FROM [PatientProcessingQueue] WHERE [ID] = @nextJobID";

			SqlParameter param = new SqlParameter("@agentArtifactID", SqlDbType.Int);
			param.Value = agentArtifactID;

			DataTable table = eddsDBContext.ExecuteSqlStatementAsDataTable(query, new SqlParameter[] { param });

			// An empty table gives null, which ends the loop in Execute. ErrorMessage is not
			// loaded here.
			if (table.Rows.Count > 0)
			{
				var row = table.Rows[0];

				patientJobDTO = new PatientJobDTO();
				patientJobDTO.PatientArtifactID = Convert.ToInt32(row["PatientArtifactID"]);
				patientJobDTO.WorkspaceArtifactID = Convert.ToInt32(row["WorkspaceArtifactID"]);
				patientJobDTO.Status = (JobStatus) Convert.ToInt32(row["Status"]);
			}

			return patientJobDTO;
		}
		static void DeleteJob(IDBContext eddsDBContext, PatientJobDTO patientJobDTO)
		{
			string query = "DELETE FROM [PatientProcessingQueue] WHERE [PatientArtifactID] = @patientArtifactID AND [WorkspaceArtifactID] = @workspaceArtifactID";

			SqlParameter patientArtifactID = new SqlParameter("@patientArtifactID", SqlDbType.Int);
			patientArtifactID.Value = patientJobDTO.PatientArtifactID;

			SqlParameter workspaceArtifactID = new SqlParameter("@workspaceArtifactID", SqlDbType.Int);
			workspaceArtifactID.Value = patientJobDTO.WorkspaceArtifactID;

			eddsDBContext.ExecuteNonQuerySQLStatement(query, new SqlParameter[] { patientArtifactID, workspaceArtifactID });
		}
	}

	/// <summary>
	/// Stored as integers in the queue's Status column. The claim query's literals 0 and 1
	/// correspond to NotStarted and InProgress.
	/// </summary>
	public enum JobStatus
	{
		NotStarted = 0,
		InProgress = 1,
		Error = 2
	}

	/// <summary>
	/// Holds one queue row. UpdateJobStatus and DeleteJob both locate the row by the pair
	/// PatientArtifactID and WorkspaceArtifactID.
	/// </summary>
	public class PatientJobDTO
	{
		public int PatientArtifactID { get; set; }
		public int WorkspaceArtifactID { get; set; }
		public JobStatus Status { get; set; }
		public string ErrorMessage { get; set; }
	}
}
