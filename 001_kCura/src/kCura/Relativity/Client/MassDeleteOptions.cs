/*
 * Options for a bulk delete. The artifact type is fixed at construction, and CascadeDelete stays
 * false until set.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class MassDeleteOptions
	{
		[DataMember]
		public bool CascadeDelete;

		[DataMember]
		public readonly int ArtifactTypeId;

		public MassDeleteOptions(int artifactTypeId)
		{
			this.ArtifactTypeId = artifactTypeId;
		}
	}
}
