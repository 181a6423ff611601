/*
 * NotSet is 0 and January to December follow as 1 to 12, so a set value matches DateTime.Month.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The month's of the year.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	public enum Month {
		[System.Runtime.Serialization.EnumMemberAttribute()]
		NotSet = 0,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		January,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		February,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		March,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		April,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		May,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		June,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		July,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		August,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		September,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		October,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		November,
		[System.Runtime.Serialization.EnumMemberAttribute()]
		December,
	}
}
