using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Represents a failure that occurred while attempting to login.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012/Exceptions")]
	public class LoginFailureException
	{
		/// <summary>
		/// This is a serialized message holder and cannot be thrown.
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

		public LoginFailureException(string message)
		{
			this._message = message;
		}
	}
}
