/*
 * Names the comparisons a query may apply to a date and time field.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The condition that will be used when performing a query against a <see cref="DateTime"/> field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum DateTimeConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LessThan,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		GreaterThan,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		GreaterThanEqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LessThanEqualTo,
		
		/// <summary>
		/// Members take implicit values 0 to 6 in declaration order, so Between is 6; inserting a
		/// member above shifts the numbers of those after it.
		/// </summary>
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Between,
	}
}
