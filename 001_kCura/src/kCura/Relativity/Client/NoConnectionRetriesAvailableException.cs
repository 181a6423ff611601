/*
 * Reports that connection retries for a service ran out, carrying the service type and the
 * requested retry count; the Obsolete attribute makes every use outside this file a compiler
 * warning.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This Exception Type has been deprecated.
	/// </summary>
	[Serializable]
	[Obsolete("This Exception Type has been deprecated.")]
	public sealed class NoConnectionRetriesAvailableException : Exception
	{
		/// <summary>
		/// Internal, so only this assembly can raise it; both constructors fill the same two
		/// properties.
		/// </summary>
		internal NoConnectionRetriesAvailableException(string message, ServiceType serviceType, int requestedRetryCount) : base(message)
		{
			RequestedRetryCount = requestedRetryCount;
			this.ServiceType = serviceType;
		}

		internal NoConnectionRetriesAvailableException(string message, Exception innerEx, ServiceType serviceType, int requestedRetryCount) : base(message, innerEx)
		{
			RequestedRetryCount = requestedRetryCount;
			this.ServiceType = serviceType;
		}

		/// <summary>
		/// Restores only base Exception state from info; the two properties are not read here.
		/// </summary>
		private NoConnectionRetriesAvailableException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public int RequestedRetryCount { get; internal set; }

		public ServiceType ServiceType { get; internal set; }
	}
}
