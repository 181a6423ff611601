/*
 * The only transaction kind defined is Batch, which as value 0 is also the default.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The kinds of transactions supported by RSAPI.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum TransactionType {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Batch,
	}
}
