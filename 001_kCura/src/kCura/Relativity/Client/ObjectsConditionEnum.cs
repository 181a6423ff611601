/*
 * Comparisons for a multiple object field; AllOfThese is the one addition over
 * ObjectConditionEnum, and since the shared members sit in a different order, convert by name.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible queries that can be used on multi-object fields.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum ObjectsConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AnyOfThese,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AllOfThese,
	}
}
