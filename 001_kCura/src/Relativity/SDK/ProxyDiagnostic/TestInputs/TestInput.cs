namespace Relativity.SDK.ProxyDiagnostic.TestInputs
{
	using kCura.Relativity.Client;

	/// <summary>
	/// Defines a certificate find value to use for service tests.
	/// </summary>
	internal abstract class TestInput
	{
		#region Constructor and Instance Fields

			/// <summary>
			/// Initializes a new instance of the <see cref="TestInput" /> class.
			/// </summary>
			/// <param name="proxy">
			/// A fully configured <see cref="ArtifactManagerProxy"/> object.  If this object is not fully configured this may cause timeouts and other errors.
			/// </param>
			/// <param name="captureServiceOperationFailedEvents">
			/// if set to <c>true</c> this will register for all <see cref="ArtifactManagerProxy"/>.<seealso cref="ArtifactManagerProxy.ServiceOperationFailed"/> events.
			/// </param>
			internal TestInput(ArtifactManagerProxy proxy, bool autoDetectCertificateFindValue, bool captureServiceOperationFailedEvents)
				: this(proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents, null)
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="TestInput" /> class.
			/// </summary>
			/// <param name="proxy">
			/// A fully configured <see cref="ArtifactManagerProxy"/> object.  If this object is not fully configured this may cause timeouts and other errors.
			/// </param>
			/// <param name="autoDetectCertificateFindValue">
			/// If set to <c>true</c> and <paramref name="certificateFindValue"/> is null or white spaces, the certificate find value will be decided by looking at the configuration file.
			/// </param>
			/// <param name="captureServiceOperationFailedEvents">
			/// if set to <c>true</c> this will register for all <see cref="ArtifactManagerProxy"/>.<seealso cref="ArtifactManagerProxy.ServiceOperationFailed"/> events.
			/// </param>
			/// <param name="certificateFindValue">
			/// The certificate find value to use for the service tests.
			/// <para>
			/// A value of <c>null</c> or a value containing only whitespace characters will result in anonymous access.
			/// If the <paramref name="autoDetectCertificateFindValue"/> is false and the credentials are present, the test will always fail.
			/// </para>
			/// </param>
			internal TestInput(ArtifactManagerProxy proxy, bool autoDetectCertificateFindValue, bool captureServiceOperationFailedEvents, string certificateFindValue)
			{
				// The constructor stores the arguments as given and validates none of them, so a
				// null proxy or an empty find value only surfaces once a test reads these
				// properties.
				this.AutoDetectCertificateFindValue = autoDetectCertificateFindValue;
				this.CaptureServiceOperationFailedEvents = captureServiceOperationFailedEvents;
				// This value is kept exactly as passed; deciding between it and auto-detection is
				// left to whoever consumes this input.
				this.CertificateFindValue = certificateFindValue;
				this.Proxy = proxy;
			}

		#endregion Constructor and Instance Fields

		#region Instance Properties
			
			/// <summary>
			/// All four properties are set once by the constructor and cannot be changed
			/// afterwards, so one input can be shared by several tests.
			/// </summary>
			internal bool AutoDetectCertificateFindValue { get; private set; }
			internal string CertificateFindValue { get; private set; }
			internal bool CaptureServiceOperationFailedEvents { get; private set; }
			/// <summary>
			/// Any proxy passed here is expected to be fully configured already; tests use it
			/// directly without setting it up.
			/// </summary>
			internal ArtifactManagerProxy Proxy { get; private set; }

		#endregion Instance Properties
	}
}
