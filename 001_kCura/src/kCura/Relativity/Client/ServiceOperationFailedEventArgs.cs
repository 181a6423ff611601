using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Event Parameter used to identify a Service failure occurred remotely.
	/// </summary>
	public class ServiceOperationFailedEventArgs
	{
		internal ServiceOperationFailedEventArgs(ServiceType serviceType, string operationName, Exception ex)
		{
			// Setters are internal, so handlers outside the assembly can only read these values.
			OperationName = operationName;
			OperationException = ex;
			ServiceType = serviceType;
		}

		/// <summary>
		/// The exception that cased the operation to fail.
		/// </summary>
		public Exception OperationException { get; internal set; }

		/// <summary>
		/// The name of the service operation that failed.
		/// </summary>
		public string OperationName { get; internal set; }

		/// <summary>
		/// The type of service that the operation occurred on.
		/// </summary>
		public ServiceType ServiceType { get; internal set; }
	}
}
