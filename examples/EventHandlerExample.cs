// Event handlers (002) as the platform runs them: the host sets the active artifact, user,
// application and helper on a handler, calls Execute or GetConsole and shows the result. A client
// artifact (001) is then written onto the active artifact with EventHandlerExtensions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using kCura.EventHandler;
using kCura.Relativity.Client;
using Console = System.Console;
using Field = kCura.EventHandler.Field;
using FieldValue = kCura.EventHandler.FieldValue;

namespace Examples
{
	public static class EventHandlerExample
	{
		/// <summary>
		/// This is the same GUID as ClientExample's PatientNotesGuid, and it is the one
		/// PatientFields puts in the notes field's GUID list.
		/// </summary>
		static readonly Guid NotesGuid = new Guid("5702F31B-48AC-4E2A-9000-A48B3E3ABDBF");

		/// <summary>Refuses to save a patient whose notes are empty.</summary>
		class RequireNotesHandler : PreSaveEventHandler
		{
			public override FieldCollection RequiredFields
			{
				get { return new FieldCollection { new Field(NotesGuid) }; }
			}

			public override Response Execute()
			{
				// The key is the GUID's string form. Prepare's fields carry this GUID only on
				// field 1002, the notes.
				Field notes = ActiveArtifact.Fields[NotesGuid.ToString()];
				// A null value and an empty string both count as empty. With notes "" the handler
				// returns Success false and "Patient Notes are required."; with "fever and cough"
				// it returns Success true and "Saved by " plus the user's FullName.
				bool empty = notes.Value.IsNull || string.IsNullOrEmpty((string)notes.Value.Value);
				return new Response { Success = !empty, Message = empty ? "Patient Notes are required." : "Saved by " + ActiveUser.FullName };
			}
		}

		class PatientConsoleHandler : ConsoleEventHandler
		{
			public override FieldCollection RequiredFields
			{
				// The console reads no field values, only ActiveArtifact.ArtifactID for its title.
				get { return new FieldCollection(); }
			}

			public override kCura.EventHandler.Console GetConsole(PageEvent pageEvent)
			{
				kCura.EventHandler.Console console = new kCura.EventHandler.Console { Title = "Patient " + ActiveArtifact.ArtifactID };
				console.AddLinksToConsole(new[] { new ConsoleLinkButton { Name = "history", DisplayText = "History", Enabled = true } });
				console.AddRefreshLinkToConsole();
				return console;
			}

			public override void OnButtonClick(ConsoleButton consoleButton)
			{
			}
		}

		class PatientPostInstallHandler : PostInstallEventHandler
		{
			public override Response Execute()
			{
				// A null CurrentVersion means nothing was installed before, so the message says "a
				// first install" instead of a version.
				string from = CurrentVersion == null ? "a first install" : "version " + CurrentVersion;
				return new Response { Success = true, Message = string.Format("Installed version {0} over {1} in application {2}", VersionInstalling, from, ApplicationArtifactId) };
			}
		}

		/// <summary>
		/// IEHHelper declares no members, so an empty class is enough to hand a handler a helper.
		/// </summary>
		class EventHandlerHelper : Relativity.API.IEHHelper
		{
		}

		/// <summary>
		/// The type and category numbers come from the FieldType and FieldCategory enums: Name is
		/// FixedLengthText (0) with category Identifier (2), Patient Notes is LongText (4), and
		/// Ward is SingleChoice (5) with an empty ChoiceCollection as its value.
		/// </summary>
		static FieldCollection PatientFields(string notes)
		{
			return new FieldCollection
			{
				new Field(1001, "Name", "Name", (int)FieldType.FixedLengthText, null, (int)FieldCategory.Identifier, false, true, new FieldValue("Jane Roe"), null),
				new Field(1002, "Patient Notes", "PatientNotes", (int)FieldType.LongText, null, 0, false, true, new FieldValue(notes), new List<Guid> { NotesGuid }),
				new Field(1003, "Ward", "Ward", (int)FieldType.SingleChoice, 7, 0, false, true, new FieldValue(new ChoiceCollection()), null),
			};
		}

		/// <summary>
		/// Sets the members that Execute and GetConsole read, so it must run before either is
		/// called. It returns the same handler so that the call can be chained.
		/// </summary>
		static T Prepare<T>(T handler, string notes) where T : EventHandlerBase
		{
			handler.ActiveArtifact = new kCura.EventHandler.Artifact(1040001, 1003697, 1000042, "Patient", false, PatientFields(notes));
			handler.ActiveUser = new kCura.EventHandler.User(9, "Sam", "Smith", "sam.smith@example.com");
			handler.Application = new Application(1017, "/Relativity", "http://127.0.0.1/Relativity");
			handler.Helper = new EventHandlerHelper();
			return handler;
		}

		public static void Run()
		{
			// The first pass, with empty notes, shows a refused save, and the second shows an
			// accepted one.
			foreach (string notes in new[] { "", "fever and cough" })
			{
				Response response = Prepare(new RequireNotesHandler(), notes).Execute();
				Console.WriteLine("Pre-save with notes '{0}': Success={1}, Message={2}", notes, response.Success, response.Message);
			}

			kCura.EventHandler.Console console = Prepare(new PatientConsoleHandler(), "").GetConsole(ConsoleEventHandler.PageEvent.Load);
			// Items that aren't IConsoleElement are cast to ConsoleButton, so an item of any third
			// type would throw InvalidCastException here.
			Console.WriteLine("Console '{0}': {1}", console.Title, string.Concat(console.Items.Select(item => item is IConsoleElement element
				? element.ToHTML()
				: string.Format("<a class=\"{0}\">{1}</a>", ((ConsoleButton)item).CssClass, ((ConsoleButton)item).DisplayText))));

			// Prepare isn't used here, because this Execute reads only the install properties that
			// the next line sets.
			PatientPostInstallHandler install = new PatientPostInstallHandler { Helper = new EventHandlerHelper() };
			install.SetInstallProperties("1.0.0.0", "1.1.0.0", false, 1035699);
			Console.WriteLine("Post-install: {0}", install.Execute().Message);

			// A patient read with the client library, written onto the handler's active artifact.
			PatientConsoleHandler handler = Prepare(new PatientConsoleHandler(), "");
			// Fields 1002 and 1003 have the IDs of the notes and ward fields in PatientFields. The
			// notes arrive as UTF-16 bytes from Encoding.Unicode, and the ward as a Choice.
			kCura.Relativity.Client.Artifact patient = new kCura.Relativity.Client.Artifact(1017, 1000042, 1040001,
				new kCura.Relativity.Client.Field(1002, Encoding.Unicode.GetBytes("headache, rash")),
				new kCura.Relativity.Client.Field(1003, new kCura.Relativity.Client.Choice(1038001, "North")))
			{
				ParentArtifactID = 1003697,
				Name = "Jane Doe"
			};
			handler.SetActiveArtifactFromRSAPI(patient);
			foreach (Field field in handler.ActiveArtifact.Fields)
			{
				// Choice values are joined by name, so a ChoiceCollection holding "North" prints
				// North. Any other value prints as it is.
				object value = field.Value.Value is ChoiceCollection choices ? string.Join(", ", choices.Cast<kCura.EventHandler.Choice>().Select(c => c.Name)) : field.Value.Value;
				// Casting FieldTypeID to FieldType prints the enum's name, so 4 prints LongText.
				Console.WriteLine("Active artifact field {0} ({1}): {2}", field.Name, (FieldType)field.FieldTypeID, value);
			}
		}
	}
}
