namespace kCura.Relativity.Client
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides a standard object to be used as a uniform key-value pair in method implementations or data objects.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class APIParameters
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="APIParameters" /> class.
		/// </summary>
		public APIParameters()
		{
			Key = "";
			Value = null;
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Backing data field for value parameter.
		/// </summary>
		private object _value;

		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Key { get; set; }

		/// <summary>
		/// Gets or sets the value if it is serializable.
		/// </summary>
		[DataMember(IsRequired = true)]
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Null is allowed; any other value must be of a type marked serializable, or the
				// setter throws before the stored value changes.
				if (value != null && !value.GetType().IsSerializable)
				{
					throw new SerializationException("Assigned value is not serializable.");
				}
				_value = value;
			}
		}

		#endregion
	}
}
