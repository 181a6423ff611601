/*
 * Carries a validity flag and a license in serialized string form, both required data members.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class SerialLicense
	{
	    [DataMember(IsRequired = true)]
        public bool IsValid { get; set; }

        [DataMember(IsRequired = true)]
        public string SerializedLicense { get; set; }
	}
}
