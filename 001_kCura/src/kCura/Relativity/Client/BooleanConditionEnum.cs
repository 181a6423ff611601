/*
 * Names the comparisons a query may use on a yes/no field; members travel by name, so renaming one
 * changes what the service receives.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The type of boolean condition to use in a query comparison.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum BooleanConditionEnum {

		[System.Runtime.Serialization.EnumMemberAttribute()]
		EqualTo,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		IsSet,
	}
}
