using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a failure in a batch operation.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class BatchFailureException
	{
		/// <summary>
		/// This is a data contract carrying only a message; it does not derive from Exception and
		/// cannot be thrown.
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

		public BatchFailureException(string message)
		{
			this._message = message;
		}
	}
}
