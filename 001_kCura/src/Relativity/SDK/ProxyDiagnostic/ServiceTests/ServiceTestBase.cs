namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	using System;
	using System.Collections.Generic;

	using kCura.Relativity.Client;

	using Relativity.SDK.ProxyDiagnostic.TestInputs;

	/// <summary>
	/// Provides the base class for running service methods through an <see cref="ArtifactManagerProxy"/>.
	/// </summary>
	internal abstract class ServiceTestBase : ITest
	{
		#region Constructor and Instance Fields

			/// <summary>
			/// Filled only while handlers are registered and capture is enabled; the list is
			/// exposed live, not copied.
			/// </summary>
			private readonly List<ServiceOperationFailedEventArgs> _serviceOperationFailedEvents;

			/// <summary>
			/// Initializes a new instance of the <see cref="ServiceTestBase" /> class.
			/// </summary>
			/// <param name="endpointType"><see cref="EndpointType"/> to test</param>
			/// <param name="proxy">
			/// The initialized proxy to use for testing.
			/// <para>
			/// This is not guaranteed to be credential-free and service configured to use a certificate.
			/// </para>
			/// </param>
			/// <param name="testInput">Test input object</param>
			internal ServiceTestBase(EndpointType endpointType, ArtifactManagerProxy proxy, TestInput testInput)
			{
				this.EndpointType = endpointType;
				this.Proxy = proxy;
				this._serviceOperationFailedEvents = new List<ServiceOperationFailedEventArgs>();
				this.TestInput = testInput;
			}

		#endregion Constructor and Instance Fields

		#region Instance Methods

			/// <summary>
			/// Runs the tests for the service.
			/// <para>
			/// This must be overridden for each service.
			/// </para>
			/// </summary>
			/// <returns>
			/// An object containing the results of running the service tests.
			/// </returns>
			public abstract TestResult Run();

			/// <summary>
			/// Registers the event handlers for the service tests
			/// <para>
			/// Calling this encapsulates provider-based event handling for services that implement it.
			/// </para>
			/// </summary>
			protected void RegisterEventHandlers()
			{
				if (this.TestInput.CaptureServiceOperationFailedEvents)
				{
					try
					{
						// Subscription errors are swallowed, so a test runs without captured
						// events rather than failing.
						this.Proxy.ServiceOperationFailed += this.ServiceOperationFailedHandler;
					}
					catch (Exception)
					{
					}
				}
			}

			/// <summary>
			/// Handles the service operation failed event.
			/// </summary>
			/// <param name="sender">The sender.</param>
			/// <param name="eventArgs">The <see cref="ServiceOperationFailedEventArgs"/> instance containing the event data.</param>
			protected void ServiceOperationFailedHandler(object sender, ServiceOperationFailedEventArgs eventArgs)
			{
				// Rechecked because the handler is protected and could be attached without going
				// through RegisterEventHandlers.
				if (this.TestInput.CaptureServiceOperationFailedEvents)
				{
					this._serviceOperationFailedEvents.Add(eventArgs);
				}
			}

			/// <summary>
			/// Sets the unregister event handlers.
			/// <para>
			/// Calling this encapsulates provider-based event handling for services that implement it.
			/// </para>
			/// </summary>
			protected void UnregisterEventHandlers()
			{
				if (this.TestInput.CaptureServiceOperationFailedEvents)
				{
					try
					{
						// Must be paired with RegisterEventHandlers on the same proxy, otherwise
						// this handler keeps collecting events from later tests.
						this.Proxy.ServiceOperationFailed -= this.ServiceOperationFailedHandler;
					}
					catch (Exception)
					{
					}
				}
			}

		#endregion Instance Methods

		#region Instance Properties

			/// <summary>
			/// Endpoint being tested
			/// </summary>
			protected EndpointType EndpointType { get; private set; }
			/// <summary>
			/// Returns the live list, so a TestResult built from it keeps seeing events added
			/// afterwards.
			/// </summary>
			protected IEnumerable<ServiceOperationFailedEventArgs> ServiceOperationFailedEvents { get { return this._serviceOperationFailedEvents; } }
			/// <summary>
			/// The proxy instance being used for testing.
			/// </summary>
			protected ArtifactManagerProxy Proxy { get; private set; }

			/// <summary>
			/// Test input object passed from the master proxy diagnostic.
			/// </summary>
			protected TestInput TestInput { get; private set; }
		#endregion Instance Properties
	}
}
