/*
 * Comparisons for a single choice field: match any of the given choices or test whether one is
 * set; AnyOfThese is 0, IsSet 1.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible conditions to use when querying a single choice field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum SingleChoiceConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		AnyOfThese,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
	}
}
