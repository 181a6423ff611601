/*
 * Describes a search condition on one artifact. Besides search terms it holds concepts, a minimum
 * concept rank, a sort-by-rank flag, a similar-document flag with its document ID, and a fuzziness
 * level. The constructors set only ArtifactID and, optionally, SearchTerms.
 */
namespace kCura.Relativity.Client
{
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	public class CASearchCondition:Condition{
		
		public CASearchCondition(int artifactID, string searchTerms)
		{
			ArtifactID = artifactID;
			SearchTerms = searchTerms;
		}
		
		public CASearchCondition(int artifactID)
		{
			ArtifactID = artifactID;
		}
		
		public CASearchCondition()
		{
		}

		[DataMemberAttribute(IsRequired=true)]
		public int ArtifactID{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public string SearchTerms{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public string Concepts{ get; set; }
		
		/// <summary>
		/// Rank and fuzziness are plain strings. Members the constructors do not set keep null,
		/// false or 0 until they are assigned.
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string MinimumConceptRank{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public bool SortByRank{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public bool IsSimilarDocQuery{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public int DocumentArtifactID{ get; set; }
		
		[DataMemberAttribute(IsRequired=true)]
		public string FuzzinessLevel{ get; set; }
	}
}
