namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	using System;
	using System.Collections.Generic;

	using kCura.Relativity.Client;

	/// <summary>
	/// Returns the result of a test.
	/// </summary>
	internal sealed class TestResult
	{
		#region Constructor and Instance Fields

			/// <summary>
			/// Message constructors leave Exception null; exception constructors leave
			/// TestResultMessages null and force Success to false.
			/// </summary>
			internal TestResult(EndpointType endpointType, bool success, IEnumerable<ServiceOperationFailedEventArgs> serviceOperationFailedEvents, params string[] testResultMessages)
			{
				this.EndpointType = endpointType;
				this.ServiceOperationFailedEvents = serviceOperationFailedEvents;
				this.Success = success;
				this.TestResultMessages = testResultMessages;
			}

			internal TestResult(EndpointType endpointType, IEnumerable<ServiceOperationFailedEventArgs> serviceOperationFailedEvents, Exception ex)
			{
				this.EndpointType = endpointType;
				this.Exception = ex;
				this.ServiceOperationFailedEvents = serviceOperationFailedEvents;
				this.Success = false;
			}

			/// <summary>
			/// Shorthand that always reports success.
			/// </summary>
			internal TestResult(EndpointType endpointType, ServiceType serviceType, IEnumerable<ServiceOperationFailedEventArgs> serviceOperationFailedEvents, params string[] testResultMessages)
				: this(endpointType, serviceType, true, serviceOperationFailedEvents, testResultMessages)
			{ }

			internal TestResult(EndpointType endpointType, ServiceType serviceType, bool success, IEnumerable<ServiceOperationFailedEventArgs> serviceOperationFailedEvents, params string[] testResultMessages)
			{
				this.EndpointType = endpointType;
				this.ServiceOperationFailedEvents = serviceOperationFailedEvents;
				this.ServiceType = serviceType;
				this.Success = success;
				this.TestResultMessages = testResultMessages;
			}

			/// <summary>
			/// ServiceType is left at its default value by the constructors that do not take one.
			/// </summary>
			internal TestResult(EndpointType endpointType, ServiceType serviceType, IEnumerable<ServiceOperationFailedEventArgs> serviceOperationFailedEvents, Exception ex)
			{
				this.EndpointType = endpointType;
				this.Exception = ex;
				this.ServiceOperationFailedEvents = serviceOperationFailedEvents;
				this.ServiceType = serviceType;
				this.Success = false;
			}

		#endregion Constructor and Instance Fields

		#region Instance Properties

			/// <summary>
			/// The endpoint type that was tested.
			/// </summary>
			public EndpointType EndpointType { get; private set; }

			/// <summary>
			/// An exception if one was raised and not handled.
			/// </summary>
			public Exception Exception { get; private set; }

			/// <summary>
			/// <see cref="ArtifactManagerProxy"/>.<seealso cref="ArtifactManagerProxy.ServiceOperationFailed"/> events raised as a result of running the test.
			/// </summary>
			public IEnumerable<ServiceOperationFailedEventArgs> ServiceOperationFailedEvents { get; private set; }

			/// <summary>
			/// Holds the enum default unless a ServiceType constructor was used.
			/// </summary>
			public ServiceType ServiceType { get; private set; }

			/// <summary>
			/// Whether or not the test succeeded.
			/// </summary>
			public bool Success { get; private set; }

			/// <summary>
			/// Messages returned as a result of running the test.
			/// </summary>
			public IEnumerable<string> TestResultMessages { get; private set; }

		#endregion Instance Properties
	}
}
