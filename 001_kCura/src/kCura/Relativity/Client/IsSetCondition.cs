/*
 * Field condition that adds no members of its own to FieldCondition.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	public class IsSetCondition: FieldCondition
	{
		public IsSetCondition()
		{
      }
	}
}
