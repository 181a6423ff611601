/*
 * Pairs a provider artifact ID with an input string and carries no data contract attributes.
 */
namespace kCura.Relativity.Client
{
	public class SearchProviderCondition
	{
		
		public int SearchProviderArtifactId { get; set; }
		public string Input { get; set; }

	}
}
