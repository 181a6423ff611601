/*
 * Checks that the authentication service answers for one endpoint type by logging the proxy in and
 * reporting the token it received. Run attaches the base class's event handlers, delegates to the
 * private Run, and detaches them in finally, so failure events raised during login are collected
 * in ServiceOperationFailedEvents, which every result carries. Each exception kind becomes a
 * result instead of propagating. A certificate failure also records the find value the server
 * supplied.
 */
namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	using System;

	using kCura.Relativity.Client;
	using Relativity.SDK.ProxyDiagnostic.TestInputs;
	using Relativity.SDK.ProxyDiagnostic.EventArgs;

	internal class AuthenticationServiceTest : ServiceTestBase
	{
		/// <summary>
		///   <see cref="TestInput.EndpointType"/> to be tested.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="proxy"/> is null.
		///   <para>-or-</para>
		///   <paramref name="testInput"/> is null.
		/// </exception>
		internal AuthenticationServiceTest(EndpointType endpointType, ArtifactManagerProxy proxy, TestInput testInput) : base(endpointType, proxy, testInput) { }

		/// <summary>
		/// Set only when login throws the certificate exception; otherwise it keeps its prior
		/// value, which is null on a new instance.
		/// </summary>
		public string AutoDiscoveredCertificateFindValue { get; private set; }

		public override TestResult Run()
		{
			RegisterEventHandlers();
			try
			{
				return Run(this.EndpointType, this.Proxy);
			}
			finally
			{
				UnregisterEventHandlers();
			}
		}

		private TestResult Run(EndpointType endpointType, ArtifactManagerProxy proxy)
		{
			var result = default(TestResult);
			try
			{
				ServiceTester.ProxyLogin(proxy, endpointType);
				result = new TestResult(endpointType, ServiceType.Authentication, ServiceOperationFailedEvents, new[] { string.Format("Authentication service available, retrieved token {0}.", proxy.APIOptions.Token) });
			}
			catch (EndpointTypeCollectionInvalidException ex)
			{
				// Looks for the entry whose key matches the tested endpoint type; break leaves
				// only the inner loop, so a match in a later group replaces an earlier one.
				foreach (var endpointTypeExceptionPair in ex.EndpointTypeExceptions)
				{
					foreach (var endpointException in endpointTypeExceptionPair.Value)
					{
						if (endpointException.Key == endpointType)
						{
							result = new TestResult(endpointType, ServiceType.Authentication, ServiceOperationFailedEvents, endpointException.Value);
							break;
						}
					}
				}
				// No entry matched this endpoint type, so the exception message is reported
				// instead, with a pointer to the collected failure events.
				if (result == null)
				{
					result = new TestResult(endpointType, ServiceType.Authentication, false, ServiceOperationFailedEvents, new[] { string.Format("{0} View the ServiceOperationFailedEvents for more information.", ex.Message) });
				}
			}
			catch (CertificateFindValueInvalidException ex)
			{
				this.AutoDiscoveredCertificateFindValue = ex.ServerSuppliedCertificateFindValue;
				result = new TestResult(endpointType, ServiceType.Authentication, false, ServiceOperationFailedEvents, new[] { ex.Message });
			}
			catch (Exception ex)
			{
				result = new TestResult(endpointType, ServiceType.Authentication, ServiceOperationFailedEvents, ex);
			}

			return result;
		}
	}
}
