/*
 * Base type for query conditions. Negate returns a new NotCondition built from this instance and
 * leaves this instance unchanged.
 */
namespace kCura.Relativity.Client
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	public class Condition {

	    public NotCondition Negate(){
	         return new NotCondition(this);
	    }
			
	}
}
#pragma warning restore 1591
