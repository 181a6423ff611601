// The client library (001) against the services: signs in, creates an RDO with a text field by
// GUID, reads it back, queries for it, and creates a patient for the agent's job.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;

namespace Examples
{
	public static class ClientExample
	{
		const int WorkspaceID = 1017;
		static readonly Guid PatientTypeGuid = new Guid("EDC3AF33-7D25-4897-8285-6E36EA1D4AAE");
		static readonly Guid PatientNotesGuid = new Guid("5702F31B-48AC-4E2A-9000-A48B3E3ABDBF");

		/// <summary>
		/// Signs in with a user name and password, then runs three calls in order. The read needs
		/// the artifact ID that CreateSingle returns, and the query looks for a word in the text
		/// that the create wrote.
		/// </summary>
		public static void Run(Uri servicesUri, string userName, string password)
		{
			using (IRSAPIClient client = new RSAPIClient(servicesUri, new UsernamePasswordCredentials(userName, password)))
			{
				// This is set before any repository call, so every call below is made with
				// workspace 1017 in the options.
				client.APIOptions.WorkspaceID = WorkspaceID;

				RDO patient = new RDO();
				patient.ArtifactTypeGuids.Add(PatientTypeGuid);
				// Ticks changes from run to run, so each run gives its patient a different text
				// identifier.
				patient.TextIdentifier = "Jane Roe " + DateTime.Now.Ticks;
				patient.Fields.Add(new FieldValue(PatientNotesGuid, "fever, cough and a rash"));
				int artifactID = client.Repositories.RDO.CreateSingle(patient);
				Console.WriteLine("Created patient {0}", artifactID);

				RDO read = new RDO(artifactID);
				read.ArtifactTypeGuids.Add(PatientTypeGuid);
				// The field is given by GUID with no value to name the field to read, and readBack
				// is then indexed by the same GUID.
				read.Fields.Add(new FieldValue(PatientNotesGuid));
				RDO readBack = client.Repositories.RDO.Read(read).Results[0].Artifact;
				Console.WriteLine("Read back: {0}", readBack[PatientNotesGuid].ValueAsLongText);

				// "rash" is a word of the notes created above. Fields names the notes field again
				// so that each result can print it.
				Query<RDO> query = new Query<RDO>
				{
					ArtifactTypeGuid = PatientTypeGuid,
					Condition = new TextCondition(PatientNotesGuid, TextConditionEnum.Like, "rash"),
					Fields = new List<FieldValue> { new FieldValue(PatientNotesGuid) }
				};
				foreach (Result<RDO> result in client.Repositories.RDO.Query(query).Results)
				{
					Console.WriteLine("Query found {0}: {1}", result.Artifact.ArtifactID, result.Artifact[PatientNotesGuid].ValueAsLongText);
				}
			}
		}
	}
}
