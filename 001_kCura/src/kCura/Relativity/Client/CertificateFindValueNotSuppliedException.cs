/*
 * Signals that no certificate find value was supplied for the endpoint type a certificate context
 * was being built for, and records that type. Both internal constructors set the type, and the
 * private one serves deserialization through the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Exception to represent a failure due to the Certificate find value not being supplied for endpoints in the supplied list.
	/// </summary>
	[Serializable]
	public sealed class CertificateFindValueNotSuppliedException : Exception
	{

		/// <summary>
		/// The constructors and setter are internal, so only code in this assembly creates the
		/// exception or sets its endpoint type.
		/// </summary>
		internal CertificateFindValueNotSuppliedException(string message, EndpointType desiredEndpoint)
			: base(message)
		{
			DesiredEndpointType = desiredEndpoint;
		}

		internal CertificateFindValueNotSuppliedException(string message, Exception innerException, EndpointType desiredEndpoint)
			: base(message, innerException)
		{
			DesiredEndpointType = desiredEndpoint;
		}

		private CertificateFindValueNotSuppliedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Value representing the endpoint type that the CertificateContext creation was attempted for.
		/// </summary>
		public EndpointType DesiredEndpointType { get; internal set; }
	}
}
