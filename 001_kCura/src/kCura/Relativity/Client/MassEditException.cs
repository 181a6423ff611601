using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a failure that occurred while performing a Mass Edit operation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class MassEditException
	{
		/// <summary>
		/// Used as a data contract only; it cannot be thrown.
		/// </summary>
		string _message = null;

		/// <summary>
		/// The exception message.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		public MassEditException(string message)
		{
			this._message = message;
		}
	}
}
