/*
 * Data contract that carries the name of the field reported as missing when a document is created.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	class DocumentCreateFault
	{
		public DocumentCreateFault(string missingFieldName)
		{
			this.MissingFieldName = missingFieldName;
		}

		[DataMember(IsRequired = true)]
		public string MissingFieldName
		{
			get;
			// The internal setter keeps the name read-only outside this assembly once it is
			// constructed.
			internal set;
		}
	}
}
