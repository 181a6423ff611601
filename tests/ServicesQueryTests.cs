/*
 * Runs filtered, sorted and paged queries over patient and doctor RDOs, each test in a new
 * workspace so TotalCount sees only its own RDOs. The first test goes through RSAPIClient.Query
 * and QuerySubset, and the second pages a repository query until the collected IDs reach
 * TotalCount. Both continue from the first call's query token, and QuerySubset takes a 1-based
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using Xunit;
using Field = kCura.Relativity.Client.Field;
using Query = kCura.Relativity.Client.Query;

namespace Backend.Tests
{
	/// <summary>
	/// 001's queries (ISetExecutor Query and QuerySubset) against the services stand-in, through
	/// RSAPIClient and through its RDO repository.
	/// </summary>
	[Collection("Services")]
	public class ServicesQueryTests
	{
		/// <summary>
		/// The queries find RDOs only through the same GUIDs they were created with.
		/// </summary>
		static readonly Guid PatientType = new Guid("6A1E44E6-7C59-4B0B-9C1E-3F0B8E1D5A11");
		static readonly Guid DoctorType = new Guid("0F5C2B8A-1D44-4C1E-8E7B-5B9D6C2A7E22");
		static readonly Guid DoctorsField = new Guid("9B3D7E1C-2A5F-4D6B-8C0E-1F2A3B4C5D33");

		private readonly ServicesFixture _services;

		public ServicesQueryTests(ServicesFixture services)
		{
			_services = services;
		}

		/// <summary>
		/// Builds an unsaved RDO, with no artifact ID, of the given type.
		/// </summary>
		static RDO Rdo(Guid type, string name, params FieldValue[] fields)
		{
			RDO rdo = new RDO();
			rdo.ArtifactTypeGuids.Add(type);
			rdo.TextIdentifier = name;
			rdo.Fields.AddRange(fields);
			return rdo;
		}

		static List<int> Create(RSAPIClient client, IEnumerable<RDO> rdos)
		{
			// Creates all RDOs in one call and returns their IDs in result order, which the second
			// test indexes as creation order.
			return client.Repositories.RDO.Create(rdos.ToList()).Results.Select(r => r.Artifact.ArtifactID).ToList();
		}

		[Fact]
		public void QueriesSortsAndPagesThroughTheClient()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			Create(client, new[] { 34, 19, 52, 41, 27, 45 }.Select(age => Rdo(PatientType, "Patient " + age, new FieldValue("Age", age), new FieldValue("Notes", age == 52 ? "a rash" : "a cough"),
				new FieldValue("Born", new DateTime(1980, age == 45 ? 5 : 3, 14)))));
			// Ages 34, 19, 52, 41, 27, 45: Age > 20 drops 19, the negated Like on "RASH" drops 52
			// (so the match ignores case), and March drops 45 (born in May), leaving 41, 34, 27
			// when sorted descending.
			Query query = new Query
			{
				ArtifactTypeGuid = PatientType,
				Fields = { new Field("Age") },
				Condition = new CompositeCondition(new CompositeCondition(new WholeNumberCondition("Age", NumericConditionEnum.GreaterThan, new[] { 20 }), CompositeConditionEnum.And, new TextCondition("Notes", TextConditionEnum.Like, "RASH").Negate()),
					CompositeConditionEnum.And, new MonthOfCondition("Born", MonthOfConditionEnum.In, Month.March)),
				Sorts = { new Sort { Field = "Age", Direction = SortEnum.Descending } }
			};

			QueryResult first = client.Query(client.APIOptions, query, 2);
			// With page size 2 the first call returned rows 1 and 2, so start 3 returns row 3 (age
			// 27) and nothing more, since TotalCount is 3.
			QueryResult rest = client.QuerySubset(client.APIOptions, first.QueryToken, 3, 2);

			Assert.Equal(3, first.TotalCount);
			Assert.Equal(new object[] { 41, 34 }, first.QueryArtifacts.Select(a => a.Fields.Single().Value));
			Assert.Equal(new object[] { 27 }, rest.QueryArtifacts.Select(a => a.Fields.Single().Value));
		}

		[Fact]
		public void QuerySubsetContinuesARepositoryQueryToItsEnd()
		{
			RSAPIClient client = _services.Client(_services.NewWorkspaceID());
			List<int> doctors = Create(client, new[] { "Dr Ames", "Dr Bell" }.Select(name => Rdo(DoctorType, name)));
			// Patient 3 points at the second doctor and the other five at the first, so AnyOfThese
			// matches five patients.
			List<int> patients = Create(client, Enumerable.Range(0, 6).Select(i => Rdo(PatientType, "Patient " + i,
				new FieldValue(DoctorsField, new FieldValueList<RDO> { new RDO(doctors[i == 3 ? 1 : 0]) }))));
			Query<RDO> query = new Query<RDO>
			{
				ArtifactTypeGuid = PatientType,
				Condition = new ObjectsCondition(DoctorsField, ObjectsConditionEnum.AnyOfThese, new[] { doctors[0] }),
				Sorts = { new Sort { Field = ArtifactQueryFieldNames.ArtifactID, Direction = SortEnum.Descending } }
			};

			QueryResultSet<RDO> page = client.Repositories.RDO.Query(query, 2);
			List<int> found = page.Results.Select(r => r.Artifact.ArtifactID).ToList();
			int pages = 1;
			// Five matches in pages of 2 come as 2, 2 and 1 rows, so the loop runs twice and pages
			// ends at 3.
			while (found.Count < page.TotalCount)
			{
				page = client.Repositories.RDO.QuerySubset(page.QueryToken, found.Count + 1, 2);
				found.AddRange(page.Results.Select(r => r.Artifact.ArtifactID));
				pages++;
			}

			Assert.Equal(3, pages);
			// Descending ArtifactID order is expected to reverse creation order, with patient 3
			// left out.
			Assert.Equal(patients.Where((id, i) => i != 3).Reverse(), found);
		}
	}
}
