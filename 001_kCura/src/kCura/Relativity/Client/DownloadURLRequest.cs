/*
 * Request contract built from API options, copying the token and starting the target with the
 * options' workspace ID.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/12/2012")]
	public class DownloadURLRequest
	{
		public DownloadURLRequest(APIOptions apiOptions)
		{
			Token = apiOptions.Token;
			Target = new TargetField {WorkspaceId = apiOptions.WorkspaceID};
		}

		[DataMember(IsRequired = true)]
		public string Token;

		[DataMember(IsRequired = true)]
		public TargetField Target;

		/// <summary>
		/// Left null by the constructor, unlike Token and Target.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Uri BaseURI;
	}
}
