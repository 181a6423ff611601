/*
 * Comparisons a query may apply to a user name; the five members share names and numbers 0 to 4
 * with the first five of TextConditionEnum.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of possible queries to peform on a Relativity username.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum UserConditionEnum {
		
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
	}
}
