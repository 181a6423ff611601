/*
 * Exercises workspace administration and sessions through the client. The first test fills a
 * template workspace with two Patient RDOs, copies it with an asynchronous create whose process
 * state yields the copy's ID, then renames and deletes the copy, checking that the template is
 * untouched and the copy's RDOs are gone. The second test reads the admin choice-type map,
 * compares it with one read by a client signed in with an issued token, then signs out and checks
 * that the ended token is refused.
 */
using System;
using System.Linq;
using System.ServiceModel;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// 001 (kCura.Relativity.Client) against the services stand-in: workspaces through the
	/// workspace repository, the admin choice map, tokens and sign-out.
	/// </summary>
	[Collection("Services")]
	public class ServicesWorkspaceTests
	{
		private readonly ServicesFixture _services;

		public ServicesWorkspaceTests(ServicesFixture services)
		{
			_services = services;
		}

		[Fact]
		public void CreatesWorkspaceFromTemplateUpdatesAndDeletesIt()
		{
			// The admin client is built for workspace -1 and makes every workspace call here.
			RSAPIClient admin = _services.Client(-1);
			int templateID = admin.Repositories.Workspace.CreateSingle(new Workspace { Name = "Template" });
			RSAPIClient template = _services.Client(templateID);
			int[] rdoIDs = new[] { "first", "second" }.Select(notes => template.Repositories.RDO.CreateSingle(Patient(notes))).ToArray();

			// GetProcessState on the returned ProcessID yields the new workspace's ID as its
			// single operation artifact.
			ProcessOperationResult created = admin.Repositories.Workspace.CreateAsync(templateID, new Workspace { Name = "Copy" });
			int copyID = admin.GetProcessState(admin.APIOptions, created.ProcessID).OperationArtifactIDs.Single().Value;
			RSAPIClient copy = _services.Client(copyID);
			// The template's RDO IDs are read in the copy, so the copy must keep both the RDOs and
			// their IDs.
			string[] copiedNotes = rdoIDs.Select(id => copy.Repositories.RDO.ReadSingle(id).Fields.Single(f => f.Name == "Notes").ValueAsLongText).ToArray();
			admin.Repositories.Workspace.UpdateSingle(new Workspace(copyID) { Name = "Renamed" });
			string renamed = admin.Repositories.Workspace.ReadSingle(copyID).Name;
			admin.Repositories.Workspace.DeleteSingle(copyID);

			Assert.Equal(new[] { "first", "second" }, copiedNotes);
			Assert.Equal("Renamed", renamed);
			Assert.Equal("Template", admin.Repositories.Workspace.ReadSingle(templateID).Name);
			// Reading the copy's RDOs after deletion reports failure instead of throwing.
			Assert.False(copy.Repositories.RDO.Read(rdoIDs).Success);
			// A failed result reaches the caller as an APIException with the result's message.
			Assert.Equal("No workspace with ID " + copyID + ".", Assert.Throws<APIException>(() => admin.Repositories.Workspace.DeleteSingle(copyID)).Message);
		}

		[Fact]
		public void MapsAdminChoicesIssuesTokensAndSignsOut()
		{
			RSAPIClient client = _services.Client(-1);
			client.Login();
			var choiceTypes = client.Repositories.Choice.GetAdminChoiceTypes(client.APIOptions);
			string issued = client.GenerateRelativityAuthenticationToken(client.APIOptions).Message;
			RSAPIClient byToken = _services.Client(new TokenCredentials(issued));
			var again = byToken.Repositories.Choice.GetAdminChoiceTypes(byToken.APIOptions);
			client.Logout(client.APIOptions);

			// Each AdminChoice member must map to a distinct value.
			Assert.Equal(Enum.GetValues(typeof(AdminChoice)).Length, choiceTypes.Values.Distinct().Count());
			Assert.Equal(choiceTypes, again);
			// The ended token is refused; the client does not sign in again by itself.
			Assert.Throws<FaultException<CrudFailureException>>(() => client.Repositories.Choice.GetAdminChoiceTypes(client.APIOptions));
			Assert.Throws<FaultException<LoginFailureException>>(() => _services.Client(new TokenCredentials(client.APIOptions.Token)).Login());
			// A client signed in by its first call may not end that session.
			Assert.Throws<Exception>(() => byToken.Logout(byToken.APIOptions));
		}

		static RDO Patient(string notes)
		{
			// The type and the Notes field are given by name, not by GUID.
			RDO patient = new RDO { ArtifactTypeName = "Patient" };
			patient.Fields.Add(new FieldValue("Notes", notes));
			return patient;
		}
	}
}
