/*
 * Return kinds a standard script may have, a status or a table, numbered 0 and 1; members
 * serialize by name.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of accepted return types for a Relativity Standard Script.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum RelativityScriptTypeEnum {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Status,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Table,
	}
}
