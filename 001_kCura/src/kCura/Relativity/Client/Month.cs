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
		
		NotSet = 0,
		
		January,
		
		February,
		
		March,
		
		April,
		
		May,
		
		June,
		
		July,
		
		August,
		
		September,
		
		October,
		
		November,
		
		December,
	}
}
