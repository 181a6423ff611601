/*
 * Pairs a list of integer IDs with a MultiUpdateBehavior for a multi-valued field update. Unlike
 * the two update types above, it has no GUID form.
 */
namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<Int32>))]
	public class MultiUpdateValue {

		private List<Int32> _value;

		private MultiUpdateBehavior _behavior;

		public MultiUpdateValue(List<Int32> value, MultiUpdateBehavior behavior)
		{
			Value = value;
			Behavior = behavior;
		}

		/// <summary>
		/// Starts with an empty list, so Value is not null unless it is later set to null. Behavior
		/// keeps its zero value.
		/// </summary>
		public MultiUpdateValue()
		{
			Value = new List<int>();
		}

		[DataMemberAttribute(IsRequired=true)] 
		public List<Int32> Value {
			get {
				return _value;
			}
			set {
				_value = value;
			}
		}

		[DataMemberAttribute(IsRequired=true)] 
		public MultiUpdateBehavior Behavior {
			get {
				return _behavior;
			}
			set {
				_behavior = value;
			}
		}
	}
}
