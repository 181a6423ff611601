/*
 * Chooses how an update writes a multiple choice field; BehaviorNotEntered is 0, so an unset value
 * defaults to it rather than to Replace or Merge.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The possible ways to update a multiple choice field.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum MultiChoiceUpdateBehavior {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		BehaviorNotEntered,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Replace,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Merge,
	}
}
