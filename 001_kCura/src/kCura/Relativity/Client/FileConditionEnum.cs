/*
 * The only comparison a query can apply to a file field is whether it is set.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of possible queries to make against a file field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum FileConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
	}
}
