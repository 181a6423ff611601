/*
 * Kind of write operation a result set came from; NotSet is 0, and Create to MassEdit are 1 to 4.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kind of result sets to use for operations.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum ResultSetType {

		[System.Runtime.Serialization.EnumMemberAttribute()]
		NotSet,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Create,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Update,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Delete,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		MassEdit,
		
		/// <summary>
		/// MassCreate is set to 6, so 5 has no member and casting 5 gives an unnamed value.
		/// </summary>
		[System.Runtime.Serialization.EnumMemberAttribute()]
		MassCreate = 6,
	}
}
