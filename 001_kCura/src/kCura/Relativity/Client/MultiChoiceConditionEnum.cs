/*
 * Comparisons a query may apply to a multiple choice field, matching any or all of the given
 * choices or just testing whether one is set.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible options for querying a multiple choice field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum MultiChoiceConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AnyOfThese,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AllOfThese,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
	}
}
