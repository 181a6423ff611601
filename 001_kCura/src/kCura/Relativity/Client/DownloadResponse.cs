/*
 * Data contract that returns file metadata, which must be present when deserialized.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class DownloadResponse
	{
		[DataMember(IsRequired = true)]
		public FileMetadata Metadata;
	}
}
