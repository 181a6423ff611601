/*
 * Kinds of input a standard script can take, numbered 0 to 4 in declaration order: a field, a
 * constant, a saved search, a search provider or SQL; members serialize by name.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of input to use as an input in the calling standard Relativity script.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum RelativityScriptInputDetailsScriptInputType {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Field,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Constant,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		SavedSearch,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		SearchProvider,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql,
	}
}
