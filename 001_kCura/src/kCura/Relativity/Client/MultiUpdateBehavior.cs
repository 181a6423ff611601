/*
 * Chooses how an update changes a multiple object field: replace the set, add to it or remove from
 * it; BehaviorNotEntered is 0, the default when unset.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible ways to handle an MultiObject update.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum MultiUpdateBehavior {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		BehaviorNotEntered,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Replace,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Add,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Remove,
	}
}
