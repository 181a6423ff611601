/*
 * Comparisons a query may apply to a text field, numbered 0 to 9 in declaration order.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible values you can query a text field with.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum TextConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Like,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		StartsWith,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		EndsWith,

		/// <summary>
		/// The first five members match UserConditionEnum in name and number (0 to 4), so those
		/// values cast between the two; In and later members have no counterpart.
		/// </summary>
		[System.Runtime.Serialization.EnumMemberAttribute()]
		In,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsLessThan,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsGreaterThan,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Contains,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LuceneSearch,
	}
}
