using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a failure that occurred while performing a CRUD operation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class CrudFailureException
	{
		/// <summary>
		/// This is a serialized message holder, not a System.Exception.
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

		public CrudFailureException(string message)
		{
			this._message = message;
		}
	}
}
