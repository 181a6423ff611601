/*
 * Holds the single comparison, In, that a query can apply when matching a date field by month.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// When querying for a specific month, use this value to query fields.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum MonthOfConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		In,
	}
}
