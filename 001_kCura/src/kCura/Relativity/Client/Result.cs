/*
 * Outcome of one operation: success flag, artifact ID, message, warning list and a metadata
 * Artifact.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class Result
	{
	    /// <summary>
	    /// Only the warning list gets a starting value here. A deserialized Result takes it from
	    /// the data instead.
	    /// </summary>
	    public Result()
		{
            WarningMessage = new List<string>();
		}

        [DataMember(IsRequired = true)]
        public List<string> WarningMessage { get; set; }

        [DataMember(IsRequired = true)]
        public bool Success { get; set; }

        [DataMember(IsRequired = true)]
        public int ArtifactID { get; set; }

        [DataMember(IsRequired = true)]
        public string Message { get; set; }

        [DataMember(IsRequired = true)]
        public Artifact MetaDataArtifact { get; set; }

    }
}
