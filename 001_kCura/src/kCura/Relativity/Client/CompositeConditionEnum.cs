/*
 * Chooses how a compound query joins its conditions: And needs every condition to hold, Or needs
 * at least one.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of conditional query to use in a query.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum CompositeConditionEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		And,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Or,
	}
}
