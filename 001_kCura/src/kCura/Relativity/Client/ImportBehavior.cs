/*
 * Controls how updates treat blank text values; members are numbered from 1, so the default value
 * 0 matches neither member.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The behavior of updates to general Relativity server text fields.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum ImportBehavior {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		LeaveBlankValuesUnchanged = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		ReplaceBlankValuesWithIdentifier = 2,
	}
}
