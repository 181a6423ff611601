/*
 * Holds a dtSearch query condition keyed by an artifact ID, with search terms plus ranking,
 * stemming and fuzziness options. Unlike the field conditions, it derives directly from Condition
 * and cannot be named by text or Guid.
 */
namespace kCura.Relativity.Client
{
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	public class dtSearchCondition : Condition
	{
		public dtSearchCondition(int artifactID, string searchTerms)
		{
			this.ArtifactID = artifactID;
			this.SearchTerms = searchTerms;
		}

		/// <summary>
		/// SearchTerms stays null here and both flags stay false, yet all of them are required
		/// members when serialized.
		/// </summary>
		public dtSearchCondition(int artifactID)
		{
			this.ArtifactID = artifactID;
		}

		public dtSearchCondition()
		{
		}

		[DataMember(IsRequired = true)]
		public int ArtifactID { get; set; }

		[DataMember(IsRequired = true)]
		public string SearchTerms { get; set; }

		[DataMember(IsRequired = true)]
		public Boolean SortByRank { get; set; }

		[DataMember(IsRequired = true)]
		public Boolean EnableStemming { get; set; }

		/// <summary>
		/// Fuzziness is carried as a string, so no format or range is checked here.
		/// </summary>
		[DataMember(IsRequired = true)]
		public String FuzzinessLevel { get; set; }
	}
}
