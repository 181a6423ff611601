/*
 * Data contract describing a chunked download session: the session identifier, the chunk count,
 * the chunk size in use and the total file size, each marked required.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class describes a chunked download session.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	class DownloadSessionInfo
	{
		[DataMember(IsRequired = true)]
		public long ChunkCount { get; set; }

		[DataMember(IsRequired = true)]
		public string SessionId { get; set; }

		[DataMember(IsRequired = true)]
		public long ActualChunkSize { get; set; }

		[DataMember(IsRequired = true)]
		public long TotalFileSize { get; set; }
	}
}
