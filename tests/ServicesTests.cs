using System;
using System.Linq;
using System.ServiceModel;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using PatientTracker.Agents;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// 001 (kCura.Relativity.Client) against the services stand-in: sign-in, and an RDO's create,
	/// read, update and delete through the client's repositories, as the agent (003) uses them.
	/// </summary>
	[Collection("Services")]
	public class ServicesTests
	{
		static readonly Guid PatientType = PatientNotesProcessingAgent.PATIENT_RDO_GUID;
		static readonly Guid NotesField = PatientNotesProcessingAgent.PATIENT_NOTES_FIELD_GUID;
		static readonly Guid EvaluationField = PatientNotesProcessingAgent.REQUIRES_FURTHER_EVALUATION_FIELD_GUID;

		private readonly ServicesFixture _services;

		public ServicesTests(ServicesFixture services)
		{
			_services = services;
		}

		/// <summary>
		/// A patient RDO built as the agent builds it: by ID, its type by GUID, fields by GUID.
		/// </summary>
		static RDO Patient(int artifactID, params FieldValue[] fields)
		{
			RDO patient = new RDO(artifactID);
			patient.ArtifactTypeGuids.Add(PatientType);
			patient.Fields.AddRange(fields);
			return patient;
		}

		[Fact]
		public void SignsInWithPasswordIntegratedAndToken()
		{
			RSAPIClient byPassword = _services.Client(-1);
			string passwordToken = byPassword.Login();
			string integratedToken = _services.Client(new IntegratedAuthCredentials()).Login();
			string issuedToken = byPassword.GenerateRelativityAuthenticationToken(byPassword.APIOptions).Message;
			string tokenToken = _services.Client(new TokenCredentials(issuedToken)).Login();

			Assert.Equal(4, new[] { passwordToken, integratedToken, issuedToken, tokenToken }.Where(t => !string.IsNullOrEmpty(t)).Distinct().Count());

			// New credentials clear the token, and the next call signs in with them.
			byPassword.AuthType = new UsernamePasswordCredentials(ServicesFixture.UserName, ServicesFixture.Password);
			Assert.True(byPassword.GenerateRelativityAuthenticationToken(byPassword.APIOptions).Success);
			Assert.False(string.IsNullOrEmpty(byPassword.APIOptions.Token));
		}

		[Fact]
		public void RefusesWrongPasswordAndTokensItDidNotIssue()
		{
			Assert.ThrowsAny<FaultException>(() => _services.Client(new UsernamePasswordCredentials(ServicesFixture.UserName, "wrong")).Login());
			Assert.Throws<FaultException<LoginFailureException>>(() => _services.Client(new TokenCredentials("not-issued")).Login());

			RSAPIClient forged = _services.Client(_services.NewWorkspaceID());
			forged.APIOptions.Token = "not-issued";
			Assert.Throws<FaultException<CrudFailureException>>(() => forged.Repositories.RDO.Read(1));
		}

		[Fact]
		public void CreatesReadsUpdatesAndDeletesAnRdo()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());

			int id = client.Repositories.RDO.CreateSingle(Patient(0, new FieldValue(NotesField, "fever and a rash")));
			RDO created = client.Repositories.RDO.Read(id).Results.Single().Artifact;
			client.Repositories.RDO.UpdateSingle(Patient(id, new FieldValue(EvaluationField, true)));
			RDO updated = client.Repositories.RDO.ReadSingle(id);
			// The second create looks the type's name up by its GUID, known since the first.
			RDO other = client.Repositories.RDO.ReadSingle(client.Repositories.RDO.CreateSingle(Patient(0)));
			client.Repositories.RDO.DeleteSingle(id);

			Assert.Equal("fever and a rash", created.Fields.Single(f => f.Guids.Contains(NotesField)).ValueAsLongText);
			Assert.True(updated.Fields.Single(f => f.Guids.Contains(EvaluationField)).ValueAsYesNo);
			Assert.Equal("fever and a rash", updated.Fields.Single(f => f.Guids.Contains(NotesField)).ValueAsLongText);
			Assert.Equal(PatientType, other.ArtifactTypeGuids.Single());
			Assert.Equal(updated.ArtifactTypeID, other.ArtifactTypeID);
			Assert.False(client.Repositories.RDO.Read(id).Success);
		}
	}
}
