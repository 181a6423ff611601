/*
 * Preset system highlight colors with fixed, non-contiguous numbers (Green 3, then Gray 12 to Tan
 * 15); casting any other int yields an unnamed value.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client {
	/// <summary>
	/// The preset selections for system highlighting.
	/// </summary>
	public enum HighlightColor {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Green = 3,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Gray = 12,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Blue = 13,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Orange = 14,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Tan = 15,
	}
}
