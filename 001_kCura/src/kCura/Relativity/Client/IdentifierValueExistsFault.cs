/*
 * Serializable fault data naming an identifier field and an artifact type; both members are
 * required in the contract and can be set only from inside this assembly.
 */
using System.Runtime.Serialization;

using kCura.Relativity.Client;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = ExternalExtensions.CURRENT_API_NS)]
	internal class IdentifierValueExistsFault
	{
		public IdentifierValueExistsFault(string identifierFieldName, ArtifactType artifactType)
		{
			this.IdentifierFieldName = identifierFieldName;
			this.ArtifactType = artifactType;
		}

		[DataMember(IsRequired = true)]
		public ArtifactType ArtifactType { get; internal set; }

		[DataMember(IsRequired = true)]
		public string IdentifierFieldName { get; internal set; }
	}
}
