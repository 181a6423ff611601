using System.Runtime.Serialization;
using System.ServiceModel;
namespace Relativity.SDK.Services.Exceptions
{
	/// <summary>
	/// This exception signals to the client that the call did not succeed
	/// due to failure to authorize the user to some resource.	
	/// </summary>
	[DataContract(Namespace = "http://services.vendor.example/Relativity.SDK/03/2012/Exceptions")]
	public class AuthorizationFailureException
	{
		private string _message;

		/// <summary>
		/// This is the message that will be in the SOAP FAULT element.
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

		/// <summary>
		/// Constructor used in the creation of this SOAP Fault object.
		/// </summary>
		/// <param name="message">The message that will be in the SOAP FAULT element.</param>
		public AuthorizationFailureException(string message)
		{
			this._message = message;
		}
	}
}
