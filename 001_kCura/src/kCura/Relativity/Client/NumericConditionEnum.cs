/*
 * Comparisons a query may apply to a numeric field.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible condition that will be used when performing a query against a number based field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum NumericConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LessThan,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		GreaterThan,
		
		/// <summary>
		/// In is 4 here, so from this member on the numbers differ from DateTimeConditionEnum,
		/// where 4 is GreaterThanEqualTo; map between them by name, not by number.
		/// </summary>
		[System.Runtime.Serialization.EnumMemberAttribute()]
		In,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		GreaterThanEqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LessThanEqualTo,
	}
}
