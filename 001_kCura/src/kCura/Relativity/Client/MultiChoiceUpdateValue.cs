/*
 * Carries the new value for a multi-choice field update, given either as integer IDs in Value or
 * as groups of GUIDs in ValueAsGuid. Behavior tells how that list is applied. Every constructor
 * sets both lists and leaves the one it was not given empty rather than null. Readers can
 * therefore walk both lists without a null check, unless a caller passed null in.
 */
namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<Int32>))]
	public class MultiChoiceUpdateValue {

		private List<Int32> _value;
	
		private List<List<Guid>> _valueAsGuid;
	
		private MultiChoiceUpdateBehavior _behavior;

		[DataMember(IsRequired=true)]
		public List<Int32> Value 
		{
			get { return _value; }
			set { _value = value;}
		}

		[DataMember(IsRequired=true)] 
		public List<List<Guid>> ValueAsGuid 
		{
			get { return _valueAsGuid; }
			set { _valueAsGuid = value; }
		}

		[DataMember(IsRequired=true)]
		public MultiChoiceUpdateBehavior Behavior {
			get { return _behavior; }
			set { _behavior = value; }
		}

		/// <summary>
		/// Behavior is not set here or in the constructors that take only a list, so it keeps the
		/// enum's zero value.
		/// </summary>
		public MultiChoiceUpdateValue()
		{
			Value = new List<Int32>();
		    ValueAsGuid = new List<List<Guid>>();
		}

		public MultiChoiceUpdateValue(List<Int32> value)
		{
			// The caller's list is stored as is, not copied, so later changes to it show up in
			// this value.
			Value = value;
            ValueAsGuid = new List<List<Guid>>();
		}
        
		public MultiChoiceUpdateValue(List<Int32> value, 
            MultiChoiceUpdateBehavior behavior)
		{
			Value = value;
			ValueAsGuid = new List<List<Guid>>();
			Behavior = behavior;
		}

		public MultiChoiceUpdateValue(List<List<Guid>> valueAsGuid)
		{
		    Value = new List<int>();
			ValueAsGuid = valueAsGuid;
		}

        public MultiChoiceUpdateValue(List<List<Guid>> valueAsGuid,
            MultiChoiceUpdateBehavior behavior)
        {
            Value = new List<int>();
            ValueAsGuid = valueAsGuid;
            Behavior = behavior;
        }

		/// <summary>
		/// Each GUID becomes its own one-item group. GUIDs a and b give [[a], [b]], and an empty
		/// list gives an empty ValueAsGuid.
		/// </summary>
		public MultiChoiceUpdateValue(List<Guid> valueAsSingleGuid)
		{
			Value = new List<int>();
            ValueAsGuid = new List<List<Guid>>();
            foreach (Guid singleGuid in valueAsSingleGuid)
            {
                ValueAsGuid.Add(new List<Guid>{singleGuid});   
            }
		}

        public MultiChoiceUpdateValue(List<Guid> valueAsSingleGuid,
            MultiChoiceUpdateBehavior behavior)
        {
            Value = new List<int>();
            ValueAsGuid = new List<List<Guid>>();
            foreach (Guid singleGuid in valueAsSingleGuid)
            {
                ValueAsGuid.Add(new List<Guid> { singleGuid });
            }
            Behavior = behavior;
        }

		public MultiChoiceUpdateValue(MultiChoiceUpdateBehavior behavior)
		{
			Value = new List<Int32>();
			ValueAsGuid = new List<List<Guid>>(); 
			Behavior = behavior;
		}
	}
}
