/*
 * Signals that a certificate find value could not be used. It keeps both the value the server
 * supplied and the value the caller supplied, so the two can be compared. Two internal
 * constructors set both values, one of them also taking an inner exception. A private constructor
 * lets the serialization formatter rebuild the exception.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Exception to represent a failure due to a Certificate find value being invalid when it was supplied.
	/// </summary>
	[Serializable]
	public sealed class CertificateFindValueInvalidException : Exception
	{

		internal CertificateFindValueInvalidException(string message, string serverSuppliedValue, string userSuppliedValue)
			: base(message)
		{
			ServerSuppliedCertificateFindValue = serverSuppliedValue;
			UserSuppliedCertificateFindValue = userSuppliedValue;
		}

		internal CertificateFindValueInvalidException(string message, Exception innerException, string serverSuppliedValue, string userSuppliedValue)
			: base(message, innerException)
		{
			ServerSuppliedCertificateFindValue = serverSuppliedValue;
			UserSuppliedCertificateFindValue = userSuppliedValue;
		}

		/// <summary>
		/// The formatter calls this during deserialization, and it hands the stored state to the
		/// base Exception.
		/// </summary>
		private CertificateFindValueInvalidException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Value that was fed from the server as the CertificateFindValue to represent the local certificate to use in the client
		/// </summary>
		public string ServerSuppliedCertificateFindValue { get; internal set; }

		/// <summary>
		/// Value supplied to the Proxy channel factory builder in order to create the channel factory.
		/// </summary>
		public string UserSuppliedCertificateFindValue { get; internal set; }
	}
}
