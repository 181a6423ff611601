/*
 * Holds the value for updating a multi-valued field, as integer IDs in Value or as GUID groups in
 * ValueAsGuid, together with a MultiUpdateBehavior that says how the list is applied. Each
 * constructor fills the side it is given and sets the other to a new empty list. A serialized
 * instance thus always carries both required lists.
 */
namespace kCura.Relativity.Client
{
	using System.Collections.Generic;
	using System;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(List<Int32>))]
	public class MultiRelativityApplicationUpdateValue {

		private List<Int32> _value;
	
		private List<List<Guid>> _valueAsGuid;
	
		private MultiUpdateBehavior _behavior;

		[DataMemberAttribute(IsRequired=true)]
		public List<Int32> Value 
		{
			get { return _value; }
			set { _value = value;}
		}

		[DataMemberAttribute(IsRequired=true)] 
		public List<List<Guid>> ValueAsGuid 
		{
			get { return _valueAsGuid; }
			set { _valueAsGuid = value; }
		}

		[DataMemberAttribute(IsRequired=true)]
		public MultiUpdateBehavior Behavior {
			get { return _behavior; }
			set { _behavior = value; }
		}

		/// <summary>
		/// With no arguments both lists are empty and Behavior holds the enum's zero value.
		/// Behavior also keeps that zero value in every constructor that takes no behavior.
		/// </summary>
		public MultiRelativityApplicationUpdateValue()
		{
			Value = new List<Int32>();
		    ValueAsGuid = new List<List<Guid>>();
		}

		public MultiRelativityApplicationUpdateValue(List<Int32> value)
		{
			Value = value;
            ValueAsGuid = new List<List<Guid>>();
		}
        
		public MultiRelativityApplicationUpdateValue(List<Int32> value, 
            MultiUpdateBehavior behavior)
		{
			Value = value;
			ValueAsGuid = new List<List<Guid>>();
			Behavior = behavior;
		}

		/// <summary>
		/// The nested list is kept by reference. Each inner list is one group of GUIDs and is
		/// passed through unchanged.
		/// </summary>
		public MultiRelativityApplicationUpdateValue(List<List<Guid>> valueAsGuid)
		{
		    Value = new List<int>();
			ValueAsGuid = valueAsGuid;
		}

        public MultiRelativityApplicationUpdateValue(List<List<Guid>> valueAsGuid,
            MultiUpdateBehavior behavior)
        {
            Value = new List<int>();
            ValueAsGuid = valueAsGuid;
            Behavior = behavior;
        }

		public MultiRelativityApplicationUpdateValue(List<Guid> valueAsSingleGuid)
		{
			Value = new List<int>();
            ValueAsGuid = new List<List<Guid>>();
            foreach (Guid singleGuid in valueAsSingleGuid)
            {
                ValueAsGuid.Add(new List<Guid>{singleGuid});   
            }
		}

        /// <summary>
        /// Wraps every GUID in a separate inner list before storing Behavior. For GUIDs x, y and z,
        /// ValueAsGuid ends as three one-item lists, and a null list throws a
        /// NullReferenceException at the foreach.
        /// </summary>
        public MultiRelativityApplicationUpdateValue(List<Guid> valueAsSingleGuid,
            MultiUpdateBehavior behavior)
        {
            Value = new List<int>();
            ValueAsGuid = new List<List<Guid>>();
            foreach (Guid singleGuid in valueAsSingleGuid)
            {
                ValueAsGuid.Add(new List<Guid> { singleGuid });
            }
            Behavior = behavior;
        }

		public MultiRelativityApplicationUpdateValue(MultiUpdateBehavior behavior)
		{
			Value = new List<Int32>();
			ValueAsGuid = new List<List<Guid>>(); 
			Behavior = behavior;
		}
	}
}
