/*
 * Signals that certificate login was chosen but no value was given for finding the certificate,
 * and records the chosen login method and the service address for whoever catches it. Both
 * constructors are internal, so only code in this assembly can raise it. One constructor wraps an
 * inner exception and the other does not, and both fill the same two properties.
 */
namespace kCura.Relativity.Client
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents situations where the <see cref="AuthenticationMethod.Certificate"/> authentication mechanism is configured, but the
	/// required find-value is unspecified.
	/// </summary>
	[Serializable]
	public sealed class CertificateFindValueMissingException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateFindValueMissingException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="authMethod">The authentication mechanism.</param>
		/// <param name="endpointUri">The Relativity Service Endpoint Uri.</param>
		internal CertificateFindValueMissingException(string message, AuthenticationMethod authMethod, Uri endpointUri) : base(message)
		{
			// The two properties are internal, so code outside this assembly sees only the message
			// and cannot read these values back.
			this.DesiredAuthMethod = authMethod;
			this.EndpointUri = endpointUri;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateFindValueMissingException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="desiredAuthenticationMethod">The desired authentication method.</param>
		/// <param name="endpointUri">The Relativity Service Endpoint Uri.</param>
		internal CertificateFindValueMissingException(string message, Exception innerException, AuthenticationMethod desiredAuthenticationMethod, Uri endpointUri) : base(message, innerException)
		{
			this.DesiredAuthMethod = desiredAuthenticationMethod;
			this.EndpointUri = endpointUri;
		}
		
		/// <summary>
		/// The runtime uses this constructor when the exception is deserialized; it restores only
		/// what the base Exception stored, so DesiredAuthMethod and EndpointUri come back at their
		/// defaults.
		/// </summary>
		private CertificateFindValueMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Gets or sets the desired authentication method.
		/// </summary>
		/// <value>The desired authentication method.</value>
		internal AuthenticationMethod DesiredAuthMethod { get; set; }

		/// <summary>
		/// Gets or sets the Relativity Service endpoint.
		/// </summary>
		/// <value>The Relativity Service endpoint.</value>
		internal Uri EndpointUri { get; set; }
	}
}
