/*
 * Drives GenericRepositoryConverters in both directions with fields addressed by GUID. RDO DTOs go
 * to ArtifactRequests, where the second argument picks between sending every field (false) and
 * sending only fields marked IsUpdated (true). A canned ReadResultSet from PatientReadResult comes
 * back as typed RDOs, and several tests start from it. They show that choice and object values are
 * flattened to IDs on the way out. They also show that changing a field's value list marks that
 * field updated, and that clearing the field's flag also clears the list's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;
using kCura.Relativity.Client.Repositories;
using Xunit;
using Dto = kCura.Relativity.Client.DTOs;
using Converters = kCura.Relativity.Client.Repositories.GenericRepositoryConverters<kCura.Relativity.Client.DTOs.RDO>;

namespace Backend.Tests
{
	/// <summary>
	/// 001 (kCura.Relativity.Client): an RDO whose fields are addressed by GUID goes out as an
	/// ArtifactRequest and comes back from a ReadResultSet, through GenericRepositoryConverters,
	/// the code the RDO repository runs on Create/Update/Read.
	/// </summary>
	public class ClientLibraryTests
	{
		/// <summary>
		/// Fixed, distinct GUIDs let a test find the same field on both sides of a conversion.
		/// </summary>
		static readonly Guid PatientTypeGuid = new Guid("a1000000-0000-0000-0000-000000000001");
		static readonly Guid PatientGuid = new Guid("a1000000-0000-0000-0000-000000000002");
		static readonly Guid NameField = new Guid("f1000000-0000-0000-0000-000000000001");
		static readonly Guid StatusField = new Guid("f1000000-0000-0000-0000-000000000002");
		static readonly Guid DoctorField = new Guid("f1000000-0000-0000-0000-000000000003");
		static readonly Guid ConditionsField = new Guid("f1000000-0000-0000-0000-000000000004");
		static readonly Guid VisitsField = new Guid("f1000000-0000-0000-0000-000000000005");
		static readonly Guid NotesField = new Guid("f1000000-0000-0000-0000-000000000006");
		static readonly Guid AsthmaChoice = new Guid("c1000000-0000-0000-0000-000000000001");

		static Field ByGuid(Guid guid, int artifactID, object value, FieldType type)
		{
			// As the service returns fields read by GUID: ID and GUIDs, no name.
			return new Field(new List<Guid> { guid }, value) { ArtifactID = artifactID, FieldType = type };
		}

		static ReadResultSet PatientReadResult()
		{
			// Per the read test, the second argument comes back as the RDO's ArtifactTypeID
			// (1000042), and only the name field is of the Identifier category.
			var artifact = new Artifact(1017, 1000042, new List<Guid> { PatientGuid },
				new Field(new List<Guid> { NameField }, "Name", "Ada Lovelace", FieldCategory.Identifier, FieldType.FixedLengthText) { ArtifactID = 2001 },
				ByGuid(StatusField, 2002, new Choice(1035, "Open"), FieldType.SingleChoice),
				ByGuid(DoctorField, 2003, 3001, FieldType.SingleObject),
				ByGuid(ConditionsField, 2004, new List<Choice> { new Choice(1041, "Asthma"), new Choice(1042, "Diabetes") }, FieldType.MultipleChoice),
				ByGuid(VisitsField, 2005, new List<int> { 4001, 4002 }, FieldType.MultipleObject));
			artifact.ArtifactID = 1040001;
			artifact.ArtifactTypeName = "Patient";
			artifact.ArtifactTypeGuids.Add(PatientTypeGuid);
			artifact.ParentArtifactID = 1003697;
			return new ReadResultSet
			{
				Success = true,
				Message = "ok",
				ReadResults = { new ReadResult { Success = true, Message = "read", Artifact = artifact } },
			};
		}

		[Fact]
		public void RdoWithFieldsByGuid_BecomesArtifactRequest()
		{
			// ID 0 with a GUID: the request keeps ArtifactID 0 and carries the GUID, and the type
			// is given by GUID, so ArtifactTypeID stays null.
			var rdo = new Dto.RDO(PatientTypeGuid, PatientGuid) { ParentArtifact = new Dto.Artifact(1003697) };
			rdo.Fields.Add(new Dto.FieldValue(NameField, "Ada Lovelace"));
			rdo.Fields.Add(new Dto.FieldValue(StatusField, new Dto.Choice(1035)));
			// Setting through the indexer adds the field just as Fields.Add does, so it counts
			// among the five.
			rdo[DoctorField] = new Dto.FieldValue(DoctorField, new Dto.Artifact(3001));
			rdo.Fields.Add(new Dto.FieldValue(VisitsField, new Dto.FieldValueList<Dto.Artifact> { new Dto.Artifact(4001), new Dto.Artifact(4002) }));
			// The false leaves this field unmarked as updated: create still sends it, update
			// leaves it out.
			rdo.Fields.Add(new Dto.FieldValue(NotesField, "as loaded", false));

			// With false, every field goes out whatever its update flag, Notes included.
			var request = Converters.TypedDTOsToArtifactRequests(new List<Dto.RDO> { rdo }, false).Single();

			Assert.Equal(0, request.ArtifactID);
			Assert.Equal(PatientGuid, request.ArtifactGuid);
			Assert.Equal(PatientTypeGuid, request.ArtifactTypeGuid);
			Assert.Null(request.ArtifactTypeID);
			Assert.Equal(1003697, request.ParentArtifactID);
			// Finds a sent field by its single GUID, since sent fields carry no names.
			Field Sent(Guid g) => request.Fields.Single(f => f.ArtifactGuids.SequenceEqual(new[] { g }));
			Assert.Equal("Ada Lovelace", Sent(NameField).Value);
			Assert.Equal(1035, Sent(StatusField).Value);                            // single choice -> its ID
			Assert.Equal(3001, Sent(DoctorField).Value);                            // single object -> its ID
			Assert.Equal(new List<int> { 4001, 4002 }, Sent(VisitsField).Value);    // multi object -> IDs
			Assert.Equal("as loaded", Sent(NotesField).Value);

			// With true, only the four fields marked updated are sent; Notes is dropped.
			var update = Converters.TypedDTOToArtifactRequest(rdo, true);
			Assert.DoesNotContain(update.Fields, f => f.ArtifactGuids.Contains(NotesField));
			Assert.Equal(4, update.Fields.Count);
		}

		[Fact]
		public void ReadResultSet_BecomesRdoWithTypedFieldValues()
		{
			// The set's Success and Message and each result's own pair are carried over unchanged.
			var results = Converters.ReadResultSetToResultSet(PatientReadResult());

			Assert.True(results.Success);
			Assert.Equal("ok", results.Message);
			var result = Assert.Single(results.Results);
			Assert.True(result.Success);
			Assert.Equal("read", result.Message);

			var rdo = result.Artifact;
			Assert.Equal(1040001, rdo.ArtifactID);
			Assert.Equal(1000042, rdo.ArtifactTypeID);
			Assert.Equal("Patient", rdo.ArtifactTypeName);
			Assert.Equal(new[] { PatientGuid }, rdo.Guids);
			Assert.Equal(new[] { PatientTypeGuid }, rdo.ArtifactTypeGuids);
			Assert.Equal(1003697, rdo.ParentArtifact.ArtifactID);

			Assert.Equal("Ada Lovelace", rdo[NameField].ValueAsFixedLengthText);
			// TextIdentifier is filled from the field in the Identifier category.
			Assert.Equal("Ada Lovelace", rdo.TextIdentifier);
			// The indexer's ArtifactID is the field's own (2002), while
			// ValueAsSingleChoice.ArtifactID is the choice's (1035).
			Assert.Equal(2002, rdo[StatusField].ArtifactID);
			Assert.Equal(1035, rdo[StatusField].ValueAsSingleChoice.ArtifactID);
			Assert.Equal("Open", rdo[StatusField].ValueAsSingleChoice.Name);
			Assert.Equal(3001, rdo[DoctorField].ValueAsSingleObject.ArtifactID);
			Assert.Equal(new[] { 1041, 1042 }, rdo[ConditionsField].ValueAsMultipleChoice.Select(c => c.ArtifactID));
			Assert.Equal(new[] { 4001, 4002 }, rdo[VisitsField].GetValueAsMultipleObject<Dto.Artifact>().Select(a => a.ArtifactID));

			// Nothing is marked changed on a fresh read, so an update would send no fields.
			Assert.All(rdo.Fields, f => Assert.False(f.IsUpdated));
			Assert.Empty(Converters.TypedDTOToArtifactRequest(rdo, true).Fields);
		}

		[Fact]
		public void ChangingAReadFieldValueList_MarksOnlyThatFieldUpdated()
		{
			var rdo = Converters.ReadResultSetToResultSet(PatientReadResult()).Results[0].Artifact;
			var visits = rdo[VisitsField].GetValueAsMultipleObject<Dto.Artifact>();
			var conditions = rdo[ConditionsField].ValueAsMultipleChoice;

			conditions.Remove(new Dto.Choice(1041));        // not the same instance: nothing removed
			Assert.False(rdo[ConditionsField].IsUpdated);

			// Removing the list's own instance does remove it, and that change marks the owning
			// field.
			visits.Remove(visits[0]);
			Assert.True(rdo[VisitsField].IsUpdated);
			Assert.False(rdo[ConditionsField].IsUpdated);

			var update = Converters.TypedDTOToArtifactRequest(rdo, true);
			var sent = Assert.Single(update.Fields);
			Assert.Equal(new[] { VisitsField }, sent.ArtifactGuids);
			// The update sends the remaining list as IDs: 4001 was removed, leaving 4002.
			Assert.Equal(new List<int> { 4002 }, sent.Value);

			// Clearing the field's flag clears the list's too; the next change marks it again.
			rdo[VisitsField].IsUpdated = false;
			Assert.Empty(Converters.TypedDTOToArtifactRequest(rdo, true).Fields);
			// The list is the same instance as before, so adding to it marks the field again.
			visits.Add(new Dto.Artifact(4003));
			Assert.True(rdo[VisitsField].IsUpdated);
		}

		[Fact]
		public void DtoFields_SetByGuidBesideAFieldWithoutGuids_EmptyYesNo_EqualIcons()
		{
			var rdo = new Dto.RDO(PatientTypeGuid, PatientGuid);
			// A field with null Guids must be skipped, not fail, when the indexer looks fields up
			// by GUID.
			rdo.Fields.Add(new Dto.FieldValue("Legacy") { Guids = null });    // as read without GUIDs
			rdo[NotesField] = new Dto.FieldValue(NotesField, "first");
			// The second assignment replaces the first, so Fields holds two entries, Legacy and
			// Notes.
			rdo[NotesField] = new Dto.FieldValue(NotesField, "second");

			Assert.Equal("second", rdo[NotesField].ValueAsLongText);
			Assert.Equal(2, rdo.Fields.Count);
			Assert.Null(new Dto.Client().TenancyStatus);                     // field not loaded
			// The two icons have different byte array instances with equal contents, yet they
			// compare equal and hash alike, so the set keeps one.
			Assert.Single(new HashSet<Dto.RelationalFieldIcon>
			{
				new Dto.RelationalFieldIcon("icon.png", new byte[] { 1, 2 }),
				new Dto.RelationalFieldIcon("icon.png", new byte[] { 1, 2 }),
			});
		}

		[Fact]
		public void MultiChoiceField_IsFlattenedToIdsAndGuidsForTheWire()
		{
			var rdo = Converters.ReadResultSetToResultSet(PatientReadResult()).Results[0].Artifact;
			var conditions = rdo[ConditionsField].ValueAsMultipleChoice;
			// The behavior set on the list goes out on the wire value.
			conditions.UpdateBehavior = MultiChoiceUpdateBehavior.Merge;
			conditions.Add(new Dto.Choice(AsthmaChoice));                    // by GUID only
			conditions.Add(new Dto.Choice());                                // neither ID nor GUID: left out

			var sent = Assert.Single(Converters.TypedDTOToArtifactRequest(rdo, true).Fields);

			// The field is sent by its field ID (2004), which comes from the read.
			Assert.Equal(2004, sent.ArtifactID);
			Assert.Equal(FieldType.MultipleChoice, sent.FieldType);
			var wire = Assert.IsType<MultiChoiceUpdateValue>(sent.Value);
			// Value holds the IDs of the choices that have one: the two read choices.
			Assert.Equal(new List<int> { 1041, 1042 }, wire.Value);
			// ValueAsGuid holds one entry per GUID-only choice, each entry being that choice's
			// GUID list.
			Assert.Equal(new[] { AsthmaChoice }, Assert.Single(wire.ValueAsGuid));
			Assert.Equal(MultiChoiceUpdateBehavior.Merge, wire.Behavior);
		}
	}
}
