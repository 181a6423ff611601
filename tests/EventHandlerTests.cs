/*
 * Exercises the event handler library the way its host drives it. A FieldCollection is built from
 * Field objects, properties such as ActiveArtifact and PageMode are set on a handler subclass, and
 * Execute is called through IExecutable. The three nested subclasses are a pre-save handler that
 * may add a redirect action, a console handler whose GetConsole builds links, a refresh link and a
 * script block, and a post-install handler that reports the version properties set through
 * IInstallEventHandlerProperties. Render turns a console's items into the HTML the console test
 * compares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.EventHandler;
using kCura.EventHandler.PostExecuteAction;
using Xunit;
using Console = kCura.EventHandler.Console;

namespace Backend.Tests
{
	/// <summary>
	/// 002 (kCura.EventHandler) driven the way the platform drives it: the host builds the
	/// artifact's FieldCollection, sets ActiveArtifact/ActiveLayout/PageMode on a handler subclass
	/// and calls Execute through IExecutable; a console handler's GetConsole builds the console.
	/// </summary>
	public class EventHandlerTests
	{
		/// <summary>
		/// Fixed GUIDs, so handler code and assertions can look fields up by the same string.
		/// </summary>
		static readonly Guid StatusGuid = new Guid("4f3a1c2e-8b7d-4e6f-9a10-112233445566");
		static readonly Guid NotesGuid = new Guid("0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9");

		static FieldCollection PatientFields()
		{
			var fields = new FieldCollection();
			// Status carries a GUID and Name does not, while the Notes field below has only a
			// GUID, so the three fields cover lookup by ArtifactID, name and GUID.
			fields.Add(new Field(1001, "Status", "Status", 5, 77, 0, false, true, new FieldValue("Open"), new List<Guid> { StatusGuid }));
			fields.Add(new Field(1002, "Name", "Name", 0, null, 2, false, true, new FieldValue("Ada"), null));
			// Only known by GUID (ArtifactID 0, no name), as a RequiredFields entry may be.
			fields.Add(new Field(NotesGuid));
			return fields;
		}

		// ---- field collection -------------------------------------------------------------

		[Fact]
		public void FieldCollection_FindsFieldsByArtifactIdNameAndGuid()
		{
			var fields = PatientFields();
			var status = fields[1001];

			Assert.Equal("Status", status.Name);
			Assert.Same(status, fields["status"]);                         // names ignore case
			// GUID strings are expected to match in either letter case.
			Assert.Same(status, fields[StatusGuid.ToString()]);
			Assert.Same(status, fields[StatusGuid.ToString().ToUpperInvariant()]);
			Assert.Equal("Ada", fields["Name"].Value.Value);
			// The Notes field, added with ArtifactID 0 and no name, is still found by its GUID.
			Assert.Equal(NotesGuid, fields[NotesGuid.ToString()].Guids.Single());
			// An unknown ArtifactID, name or GUID returns null rather than throwing.
			Assert.Null(fields[9999]);
			Assert.Null(fields["Missing"]);
			Assert.Null(fields[Guid.NewGuid().ToString()]);
			Assert.Equal(2, fields.Count);                                  // those enumerated: by ArtifactID
			// Enumeration agrees with Count, so the GUID-only Notes field can be looked up but is
			// not listed.
			Assert.Equal(2, fields.Cast<Field>().Count());

			// Not yet saved (ArtifactID 0): held under its name and GUID, counted once.
			var north = new Choice(1, "North", false, null);
			var unsaved = new FieldCollection();
			unsaved.Add(new Field(0, "Ward", "Ward", 5, 77, 0, false, true, new FieldValue(north), new List<Guid> { StatusGuid }));
			Assert.Equal(1, unsaved.Count);
			// Assert.Single checks that enumeration yields exactly one field and returns it, so
			// the same object must come back from the name lookup.
			Assert.Same(unsaved["Ward"], Assert.Single(unsaved.Cast<Field>()));
			// IsSelected starts false, and after being set true and then false it reads false: the
			// last assignment is expected to win.
			Assert.False(north.IsSelected);
			north.IsSelected = true;
			north.IsSelected = false;
			Assert.False(north.IsSelected);
		}

		// ---- pre-save handler ---------------------------------------------------------------

		class RedirectWhenClosedHandler : PreSaveEventHandler
		{
			/// <summary>
			/// The layout the redirect targets; the test reads it back from the returned action.
			/// </summary>
			public const int ClosedLayoutID = 4242;

			public override FieldCollection RequiredFields
			{
				get
				{
					var required = new FieldCollection();
					// Listed only by GUID; Execute then finds the field in ActiveArtifact by that
					// GUID's string.
					required.Add(new Field(StatusGuid));
					return required;
				}
			}

			public override Response Execute()
			{
				var status = ActiveArtifact.Fields[StatusGuid.ToString()];
				// PostExecuteActions starts as an empty list, so the Open case yields an empty
				// list rather than null.
				var response = new Response { Success = true, Message = "saved", PostExecuteActions = new List<Base>() };
				// The cast to string means a null value compares unequal and adds nothing, while a
				// non-string value throws InvalidCastException.
				if ((string)status.Value.Value == "Closed")
					response.PostExecuteActions.Add(new RedirectToLayout(ClosedLayoutID, kCura.EventHandler.Helper.PageMode.View));
				return response;
			}
		}

		static Response RunPreSave(string status)
		{
			var fields = new FieldCollection();
			// Only the Status field is supplied, carrying the GUID the handler looks it up by and
			// the status under test.
			fields.Add(new Field(1001, "Status", "Status", 0, null, 0, false, true, new FieldValue(status), new List<Guid> { StatusGuid }));
			// Typed as IExecutable so that Execute is reached through the interface, as the host
			// reaches it.
			IExecutable handler = new RedirectWhenClosedHandler
			{
				ActiveArtifact = new Artifact(555, 10, 1000042, "Patient", false, fields),
				PageMode = kCura.EventHandler.Helper.PageMode.Edit,
			};
			return handler.Execute();
		}

		[Fact]
		public void PreSaveHandler_ReturnsRedirectToLayoutAction()
		{
			var response = RunPreSave("Closed");

			Assert.True(response.Success);
			Assert.Equal("saved", response.Message);
			var redirect = Assert.IsType<RedirectToLayout>(Assert.Single(response.PostExecuteActions));
			Assert.Equal(RedirectWhenClosedHandler.ClosedLayoutID, redirect.LayoutArtifactID);
			// The action holds PageMode as an int, hence the cast of the enum.
			Assert.Equal((int)kCura.EventHandler.Helper.PageMode.View, redirect.PageMode);
			// No name was given to the action, so Name stays null.
			Assert.Null(redirect.Name);

			// Any status other than Closed adds no action.
			Assert.Empty(RunPreSave("Open").PostExecuteActions);
		}

		// ---- console ------------------------------------------------------------------------

		class PatientConsoleHandler : ConsoleEventHandler
		{
			public override FieldCollection RequiredFields { get { return new FieldCollection(); } }
			/// <summary>
			/// Does nothing; these tests only build the console.
			/// </summary>
			public override void OnButtonClick(ConsoleButton consoleButton) { }

			public override Console GetConsole(PageEvent pageEvent)
			{
				var console = new Console { Title = "Patient" };
				// Links added in one call go into one link div, in array order. The expected HTML
				// shows them with the disabled class, since neither sets Enabled.
				console.AddLinksToConsole(new[]
				{
					new ConsoleLinkButton { Name = "notes", DisplayText = "Notes" },
					new ConsoleLinkButton { Name = "history", DisplayText = "History" },
				});
				// The refresh link lands in a new div after a separator. Enabled is set on the
				// returned button, which gives it the consoleLinkEnabled class.
				console.AddRefreshLinkToConsole().Enabled = true;
				// Registered under key Init, which reads back as init in the script block test.
				console.AddScriptBlock("Init", "alert(1);");
				return console;
			}
		}

		/// <summary>What a custom page emits for the body: literal HTML as is, buttons as an A tag.</summary>
		static string Render(Console console)
		{
			// Items mixes IConsoleElement entries, emitted through ToHTML, with ConsoleButton
			// entries rendered as an A tag carrying only the CSS class and display text. An item
			// of any other kind would fail the cast to ConsoleButton.
			return string.Concat(console.Items.Select(item =>
				item is IConsoleElement element
					? element.ToHTML()
					: string.Format("<a class=\"{0}\">{1}</a>", ((ConsoleButton)item).CssClass, ((ConsoleButton)item).DisplayText)));
		}

		[Fact]
		public void Console_BuildsLinkDivsAndRefreshLinkInCallOrder()
		{
			// GetConsole ignores its PageEvent argument, so Load here and PreRender below build
			// the same console.
			var console = new PatientConsoleHandler().GetConsole(ConsoleEventHandler.PageEvent.Load);

			Assert.Equal(
				"<div class=\"consoleLinkDiv\">" +
					"<a class=\"consoleLinkDisabled\">Notes</a>" +
					"<a class=\"consoleLinkDisabled\">History</a>" +
				"</div>" +
				"<hr class=\"consoleSeparator\" />" +
				"<div class=\"consoleLinkDiv\">" +
					"<a class=\"consoleLinkEnabled\">Refresh Page</a>" +
				"</div>",
				Render(console));

			// The refresh link is the last ConsoleLinkButton in Items. Its name and postback flag
			// are checked here because Render does not emit them.
			var refresh = console.Items.OfType<ConsoleLinkButton>().Last();
			Assert.Equal(Console.RefreshButtonName, refresh.Name);
			Assert.True(refresh.RaisesPostBack);
		}

		[Fact]
		public void Console_ScriptBlocks_KeyedCaseInsensitively_DuplicateRefused()
		{
			// The console already holds Init from GetConsole; Save is added on top.
			var console = new PatientConsoleHandler().GetConsole(ConsoleEventHandler.PageEvent.PreRender);
			console.AddScriptBlock("Save", "save();");

			var blocks = console.ScriptBlocks;
			// Keys are expected to read back in lower case, and their order is not asserted, hence
			// the sort.
			Assert.Equal(new[] { "init", "save" }, blocks.Select(b => b.Key).OrderBy(k => k));
			Assert.Equal("alert(1);", blocks.Single(b => b.Key == "init").Script);

			// INIT collides with init because keys compare without regard to case.
			// Throws<Exception> matches only that exact type, so the refusal must be a plain
			// Exception.
			var ex = Assert.Throws<Exception>(() => console.AddScriptBlock("INIT", "other();"));
			Assert.Equal("key already registered as a script block", ex.Message);
			// The refused call leaves the first script in place.
			Assert.Equal("alert(1);", console.ScriptBlocks.Single(b => b.Key == "init").Script);
			// An empty script is refused the same way.
			Assert.Throws<Exception>(() => console.AddScriptBlock("empty", ""));
		}

		// ---- install handlers ---------------------------------------------------------------

		class PatientPostInstall : PostInstallEventHandler
		{
			public override Response Execute()
			{
				// A null CurrentVersion marks a first install and picks the install message;
				// otherwise the message shows both versions.
				bool firstInstall = CurrentVersion == null;
				return new Response
				{
					Success = true,
					Message = firstInstall ? "installed " + VersionInstalling : "upgraded " + CurrentVersion + " -> " + VersionInstalling,
				};
			}
		}

		[Fact]
		public void InstallProperties_UpgradeFromCurrentVersion()
		{
			var handler = new PatientPostInstall();
			IInstallEventHandlerProperties host = handler;
			// Called through the interface the host uses. The two version strings are expected as
			// Version objects, the bool as Dirty and the int as ApplicationArtifactId.
			host.SetInstallProperties("1.2.0.5", "2.0.1.0", true, 1035);

			Assert.Equal(new Version(1, 2, 0, 5), handler.CurrentVersion);
			Assert.Equal(new Version(2, 0, 1, 0), handler.VersionInstalling);
			Assert.True(handler.Dirty);
			Assert.Equal(1035, handler.ApplicationArtifactId);
			Assert.Equal("upgraded 1.2.0.5 -> 2.0.1.0", ((IExecutable)handler).Execute().Message);
		}

		[Fact]
		public void InstallProperties_FirstInstallHasNoCurrentVersion()
		{
			var handler = new PatientPostInstall();
			// Called on the handler itself here rather than through the interface.
			handler.SetInstallProperties("1.0.0.0", "1.1.0.0", false, 7);
			// A later call for a first install clears the previous current version.
			handler.SetInstallProperties(null, "2.0.0.0", false, 8);

			Assert.Null(handler.CurrentVersion);
			Assert.Equal(new Version(2, 0, 0, 0), handler.VersionInstalling);
			Assert.False(handler.Dirty);
			Assert.Equal(8, handler.ApplicationArtifactId);
			// With CurrentVersion null after the second call, Execute picks the install message
			// for 2.0.0.0.
			Assert.Equal("installed 2.0.0.0", handler.Execute().Message);
		}
	}
}
