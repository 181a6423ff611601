/*
 * Drives the client's long-running operations against the in-process services host. It covers
 * batch creation and purge, process cancellation, application install and export, resource file
 * push, license lookup, and script inputs and runs. Processes start asynchronously and are
 * followed in one of two ways. In the first, the client's ProcessComplete or ProcessFailure event
 * releases a ManualResetEventSlim, waited on for up to 60 seconds. In the second, the test polls
 * GetProcessState in a loop. AddDocuments writes documents straight into the host's Store under
 * its lock, giving the batch set something to split.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using ServicesServer;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// 001 (kCura.Relativity.Client) against the services stand-in: long-running processes (batch
	/// sets), applications and resource files, scripts.
	/// </summary>
	[Collection("Services")]
	public class ServicesProcessTests
	{
		/// <summary>
		/// Upper bound on waiting for a process event, so a missing event fails the test instead of
		/// hanging it.
		/// </summary>
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(60);

		private readonly ServicesFixture _services;

		public ServicesProcessTests(ServicesFixture services)
		{
			_services = services;
		}

		/// <summary>
		/// Documents put straight into the stand-in's store (creating them through the client
		/// uploads a native file, another job).
		/// </summary>
		void AddDocuments(int workspaceID, int count)
		{
			Store store = _services.Host.Store;
			// Every change to the workspace dictionary happens while store.Lock is held.
			lock (store.Lock)
			{
				Dictionary<int, StoredArtifact> workspace = store.Workspace(workspaceID);
				// Resolves type ID 10, named Document, in this workspace.
				StoredArtifact type = store.ResolveType(workspace, 10, "Document", null);
				for (int i = 0; i < count; i++)
				{
					// Each document gets the next store-wide ID and is stored under it.
					StoredArtifact document = new StoredArtifact(store.NextID()) { Type = type };
					workspace[document.ArtifactID] = document;
				}
			}
		}

		[Fact]
		public void CreatesBatchesMonitoredPurgesThemPolledAndCancelsAProcess()
		{
			int workspaceID = _services.NewWorkspaceID();
			RSAPIClient client = _services.Client(workspaceID);
			AddDocuments(workspaceID, 7);
			// MaximumBatchSize 2 over 7 documents gives batches of 2, 2, 2 and 1, named from
			// prefix R as R1 to R4.
			int setID = client.Repositories.BatchSet.CreateSingle(new BatchSet { Name = "Review", BatchPrefix = "R", MaximumBatchSize = 2 });
			List<int> progress = new List<int>();
			ProcessInformation completed = null;
			ManualResetEventSlim complete = new ManualResetEventSlim();
			client.ProcessProgress += (sender, e) => progress.Add(e.ProcessInformation.OperationsCompleted);
			// The result is stored before Set, so completed is assigned by the time Wait returns
			// true.
			client.ProcessComplete += (sender, e) => { completed = e.ProcessInformation; complete.Set(); };

			// Returns once the process is started; the events report its progress and end.
			Assert.True(client.Repositories.BatchSet.CreateBatchesAsync(new BatchSet(setID)).Success);
			Assert.True(complete.Wait(Wait));
			List<Batch> batches = completed.OperationArtifactIDs.Select(id => client.Repositories.Batch.ReadSingle(id.Value)).ToList();

			// Without monitoring, the caller polls.
			ProcessOperationResult purge = client.PurgeBatchesOfBatchSetAsync(client.APIOptions, setID, false);
			ProcessInformation purged;
			// The body is empty, so each turn is another GetProcessState call until the state
			// leaves Running.
			while ((purged = client.GetProcessState(client.APIOptions, purge.ProcessID)).State == ProcessStateValue.Running)
			{
			}
			ProcessOperationResult again = client.CreateBatchesForBatchSetAsync(client.APIOptions, setID, false);
			// Flagged straight after the start. The test expects the process to end Canceled with
			// 0 operations, and a second flag on it to fail.
			ProcessOperationResult flagged = client.FlagProcessForCancellationAsync(client.APIOptions, again.ProcessID);
			ProcessInformation canceled = client.GetProcessState(client.APIOptions, again.ProcessID);

			Assert.NotEmpty(progress);
			Assert.Equal(new[] { "R1", "R2", "R3", "R4" }, batches.Select(b => b.Name));
			Assert.Equal(new int?[] { 2, 2, 2, 1 }, batches.Select(b => b.BatchSize));
			Assert.All(batches, b => Assert.Equal(setID, b.BatchSet.ArtifactID));
			Assert.Equal(ProcessStateValue.Completed, purged.State);
			// 4 operations, one for each batch purged.
			Assert.Equal(4, purged.OperationsCompleted);
			// Reading the purged batch IDs fails.
			Assert.False(client.Repositories.Batch.Read(batches.Select(b => b.ArtifactID).ToArray()).Success);
			Assert.True(flagged.Success);
			Assert.Equal(ProcessStateValue.Canceled, canceled.State);
			Assert.Equal(0, canceled.OperationsCompleted);
			Assert.False(client.FlagProcessForCancellationAsync(client.APIOptions, again.ProcessID).Success);
		}

		[Fact]
		public void MonitoredProcessThatFailsRaisesItsFailureEvent()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			// No MaximumBatchSize, which the process rejects.
			int setID = client.Repositories.BatchSet.CreateSingle(new BatchSet { Name = "No size" });
			ProcessInformation failed = null;
			ManualResetEventSlim failure = new ManualResetEventSlim();
			client.ProcessFailure += (sender, e) => { failed = e.ProcessInformation; failure.Set(); };

			// Starting succeeds; the failure arrives later through ProcessFailure with a
			// HandledException state.
			Assert.True(client.CreateBatchesForBatchSetAsync(client.APIOptions, setID).Success);

			Assert.True(failure.Wait(Wait));
			Assert.Equal(ProcessStateValue.HandledException, failed.State);
			Assert.Equal("The batch set has no maximum batch size.", failed.Message);
		}

		[Fact]
		public void InstallsExportsAndPushesApplicationFilesAndGetsNoLicense()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			// A client with WorkspaceID -1, used below for the library install and the resource
			// file push.
			RSAPIClient library = _services.Client(-1);
			Guid appGuid = Guid.NewGuid(), noAppGuid = Guid.NewGuid();
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
			string appFile = Path.Combine(folder, "Tracker.xml"), exportFile = Path.Combine(folder, "Exported.xml"), agents = Path.Combine(folder, "Tracker.Agents.dll");
			// Minimal application XML with name, GUID and version; the exported file is later
			// compared with it node for node.
			new XElement("Application", new XElement("Name", "Patient Tracker"), new XElement("Guid", appGuid), new XElement("Version", "1.2")).Save(appFile);
			// A few bytes that aren't application XML, used both as a resource file and as an
			// invalid application.
			File.WriteAllBytes(agents, new byte[] { 77, 90, 144 });

			ProcessOperationResult install = client.InstallApplication(client.APIOptions, new AppInstallRequest { FullFilePath = appFile });
			ProcessInformation installed;
			// Exits at the first state that is not Idle; the assertions then expect Completed.
			while ((installed = client.GetProcessState(client.APIOptions, install.ProcessID)).State == ProcessStateValue.Idle)
			{
			}
			// The install's single operation artifact is the new application's ArtifactID.
			int appID = installed.OperationArtifactIDs.Single().Value;
			ResultSet exported = client.ExportApplication(client.APIOptions, new AppExportRequest(appID, exportFile));
			ProgressEventHandler cancel = e => e.CancelTransfer = true;
			// Cancelling every progress report makes this second export fail, with its last result
			// unsuccessful.
			client.Progress += cancel;
			ResultSet cancelled = client.ExportApplication(client.APIOptions, new AppExportRequest(appID, Path.Combine(folder, "Cancelled.xml")));
			client.Progress -= cancel;
			// Installing the same file into the library gives an ArtifactID different from the
			// workspace install.
			ResultSet inLibrary = library.InstallLibraryApplication(library.APIOptions, new AppInstallRequest { FullFilePath = appFile });
			ResultSet notAnApplication = library.InstallLibraryApplication(library.APIOptions, new AppInstallRequest { FullFilePath = agents });
			// The same file is pushed for two GUIDs. The installed application's GUID succeeds,
			// and the never-installed GUID fails with a message naming it.
			ResultSet pushed = library.PushResourceFiles(library.APIOptions, new[] { appGuid, noAppGuid }.Select(guid => new ResourceFileRequest { FullFilePath = agents, FileName = "Tracker.Agents.dll", AppGuid = guid }).ToList());

			Assert.Equal(ProcessStateValue.Completed, installed.State);
			Assert.Equal("Patient Tracker", client.Repositories.RelativityApplication.ReadSingle(appID).Name);
			Assert.True(exported.Success);
			Assert.True(XNode.DeepEquals(XElement.Load(appFile), XElement.Load(exportFile)));
			Assert.False(cancelled.Success);
			Assert.False(cancelled.Results.Last().Success);
			Assert.True(inLibrary.Success);
			Assert.NotEqual(appID, inLibrary.Results.Single().ArtifactID);
			Assert.False(notAnApplication.Success);
			Assert.Equal(new[] { true, false }, pushed.Results.Select(r => r.Success));
			Assert.Equal("No application with GUID " + noAppGuid + " in this workspace.", pushed.Results[1].Message);
			// No license is expected to be valid for the new application's GUID.
			Assert.False(client.GetLicense(client.APIOptions, appGuid, "password").IsValid);
		}

		[Fact]
		public void ReadsAScriptsInputsAndRunsItWithThem()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			RDO stored = new RDO { ArtifactTypeName = "Relativity Script" };
			stored.Fields.Add(new FieldValue("Name", "Tag notes"));
			// Two inputs: a Constant term with no default, and a Field notes with default Notes
			// and required='false'. The action refers to them as #term# and #notes#.
			stored.Fields.Add(new FieldValue("Body", "<script><input><Constant id='term' name='Term'/><Field id='notes' name='Notes field' default='Notes' required='false'/></input>"
				+ "<action>UPDATE Patient SET Tagged = 1 WHERE [#notes#] LIKE '%#term#%'</action></script>"));
			RelativityScript script = new RelativityScript(client.Repositories.RDO.CreateSingle(stored));

			List<RelativityScriptInputDetails> inputs = client.Repositories.RelativityScript.GetRelativityScriptInputs(script);
			// Inputs as read leave term without a value, so this run fails.
			RelativityScriptResult withoutTerm = client.Repositories.RelativityScript.ExecuteRelativityScript(script, client.ConvertToScriptInputList(inputs));
			// inputs[0] is term, per the Id order asserted below.
			inputs[0].InputValue = "fever";
			// This run replaces #term# with fever and #notes# with the field default Notes, and
			// returns the resulting action text as its message.
			RelativityScriptResult run = client.Repositories.RelativityScript.ExecuteRelativityScript(script, client.ConvertToScriptInputList(inputs));
			XmlContainer body = client.Repositories.RelativityScript.ReadSingle(script.ArtifactID).Body;

			Assert.Equal(new[] { "term", "notes" }, inputs.Select(i => i.Id));
			Assert.Equal(new[] { "Constant", "Field" }, inputs.Select(i => i.InputType.ToString()));
			// term counts as required though it declares no required attribute, while notes
			// declares required='false'.
			Assert.Equal(new[] { true, false }, inputs.Select(i => i.IsRequired));
			Assert.Equal("Notes field", inputs[1].Attributes["name"]);
			Assert.False(withoutTerm.Success);
			Assert.Equal("The script's input term has no value.", withoutTerm.Message);
			Assert.True(run.Success);
			Assert.Equal("UPDATE Patient SET Tagged = 1 WHERE [Notes] LIKE '%fever%'", run.Message);
			// Body reads back as XML that XPath can query.
			Assert.Equal("term", body.AsXmlDocument.SelectSingleNode("/script/input/Constant/@id").Value);
		}
	}
}
