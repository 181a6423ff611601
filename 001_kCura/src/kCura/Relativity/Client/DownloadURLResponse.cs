/*
 * Response contract reporting whether a download URL was obtained, with the URL, a success flag
 * and a message.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/12/2012")]
	public class DownloadURLResponse
	{
		[DataMember(IsRequired = true)]
		public string URL
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public bool Success
		{
			get;
			set;
		}

		[DataMember(IsRequired = true)]
		public string Message
		{
			get;
			set;
		}
	}
}
