/*
 * Checks SetActiveArtifactFromRSAPI, an extension that copies a client artifact's field values
 * onto an event handler's ActiveArtifact. Each test builds a fresh handler through ActiveHandler.
 * Its artifact has ArtifactID 42, parent 7 and workspace 1017, with seven host fields keyed by
 * ArtifactID. The test then passes in a client artifact and inspects the host fields. The first
 * test expects each value back in the shape its host FieldType gives. The second expects a
 * mismatched ArtifactID or workspace to throw and leave the fields untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using kCura.EventHandler;
using kCura.Relativity.Client;
using Xunit;
using EHArtifact = kCura.EventHandler.Artifact;
using EHField = kCura.EventHandler.Field;
using EHFieldValue = kCura.EventHandler.FieldValue;

namespace Backend.Tests
{
	/// <summary>
	/// 001's EventHandlerExtensions writing a client artifact onto an event handler's active
	/// artifact: the identifier field takes the artifact's name, and each value is converted by
	/// the host's FieldTypeID.
	/// </summary>
	public class EventHandlerExtensionsTests
	{
		/// <summary>
		/// Minimal concrete subclass so the abstract pre-save handler can be built; these tests
		/// call neither of its members directly.
		/// </summary>
		class Handler : PreSaveEventHandler
		{
			public override FieldCollection RequiredFields { get { return new FieldCollection(); } }
			public override Response Execute() { return new Response(); }
		}

		static EHField HostField(int id, string name, FieldType type, int category = 0)
		{
			// Passes the name in both name slots and starts with a FieldValue holding null, so any
			// value found afterwards was written by the extension.
			return new EHField(id, name, name, (int)type, null, category, false, true, new EHFieldValue(null), null);
		}

		static Handler ActiveHandler()
		{
			// Application 1017 and ArtifactID 42 are what the client artifacts below must match.
			// Only field 1 is in the Identifier category, which is where the client artifact's
			// Name is expected to land.
			return new Handler
			{
				Application = new Application(1017, "/", "http://127.0.0.1/"),
				ActiveArtifact = new EHArtifact(42, 7, 1000042, "Patient", false, new FieldCollection
				{
					HostField(1, "Name", FieldType.FixedLengthText, (int)FieldCategory.Identifier),
					HostField(2, "Notes", FieldType.LongText),
					HostField(3, "Ward", FieldType.SingleChoice),
					HostField(4, "Doctor", FieldType.SingleObject),
					HostField(5, "Visits", FieldType.MultipleObject),
					HostField(6, "Nurse", FieldType.User),
					HostField(7, "Age", FieldType.WholeNumber),
				})
			};
		}

		[Fact]
		public void SetActiveArtifactFromRSAPI_ConvertsEachValueByTheHostsFieldType()
		{
			Handler handler = ActiveHandler();
			// Client fields match host fields by ArtifactID, and field 1 gets no client field
			// because its value comes from Name. Notes arrives as UTF-16 bytes and is expected
			// back as a string. A single-object reference of 0 is expected to read back as null.
			kCura.Relativity.Client.Artifact patient = new kCura.Relativity.Client.Artifact(1017, 1000042, 42,
				new kCura.Relativity.Client.Field(2, Encoding.Unicode.GetBytes("fever")),
				new kCura.Relativity.Client.Field(3, new kCura.Relativity.Client.Choice(301, "North")),
				new kCura.Relativity.Client.Field(4, 0),
				new kCura.Relativity.Client.Field(5, new List<int> { 11, 12 }),
				new kCura.Relativity.Client.Field(6, new kCura.Relativity.Client.User { ArtifactID = 9 }),
				new kCura.Relativity.Client.Field(7, 33))
			{ ParentArtifactID = 7, Name = "Jane Roe" };

			handler.SetActiveArtifactFromRSAPI(patient);

			FieldCollection fields = handler.ActiveArtifact.Fields;
			Assert.Equal("Jane Roe", fields[1].Value.Value);
			Assert.Equal("fever", fields[2].Value.Value);
			// A single choice is expected as a ChoiceCollection indexed by choice ArtifactID, here
			// 301.
			Assert.Equal("North", ((ChoiceCollection)fields[3].Value.Value)[301].Name);
			Assert.Null(fields[4].Value.Value);
			Assert.Equal(new[] { 11, 12 }, (int[])fields[5].Value.Value);
			Assert.Equal(9, fields[6].Value.Value);
			Assert.Equal(33, fields[7].Value.Value);
		}

		[Fact]
		public void SetActiveArtifactFromRSAPI_RefusesAnotherArtifactOrWorkspace()
		{
			Handler handler = ActiveHandler();

			// This call differs from the active artifact only in ArtifactID (43 against 42); the
			// next differs only in workspace (2000 against 1017).
			Assert.Throws<InvalidOperationException>(() => handler.SetActiveArtifactFromRSAPI(new kCura.Relativity.Client.Artifact(1017, 1000042, 43) { ParentArtifactID = 7 }));
			Assert.Throws<InvalidOperationException>(() => handler.SetActiveArtifactFromRSAPI(new kCura.Relativity.Client.Artifact(2000, 1000042, 42) { ParentArtifactID = 7 }));
			// The identifier field still holds null, so a refused call wrote nothing.
			Assert.Null(handler.ActiveArtifact.Fields[1].Value.Value);
		}
	}
}
