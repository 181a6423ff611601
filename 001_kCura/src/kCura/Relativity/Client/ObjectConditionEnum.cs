/*
 * Comparisons for a single object field; its order (EqualTo 0, AnyOfThese 1, IsSet 2) differs from
 * ObjectsConditionEnum, where IsSet is 1.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible query conditions that can be applied to an Object field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum ObjectConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AnyOfThese,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
	}
}
