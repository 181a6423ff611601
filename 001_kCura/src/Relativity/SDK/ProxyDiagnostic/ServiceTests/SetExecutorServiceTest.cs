/*
 * Checks the set executor service with the same workspace query the data manipulation test uses,
 * and reports how many workspaces came back. The public Run registers the base event handlers,
 * calls the private Run, and unregisters them in finally, which also runs after the early returns
 * inside the try. The query outcome is returned directly from the try block. Only the catch blocks
 * fall through to the final return, turning endpoint, certificate and other exceptions into
 * results.
 */
using System;
using System.Linq;

using kCura.Relativity.Client;
using Relativity.SDK.ProxyDiagnostic.TestInputs;
using Relativity.SDK.ProxyDiagnostic.EventArgs;


namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	/// <summary>
	///   The service is tests as using a compatible operation with the DataManipulation
	///   service. Theoretically, this should be a very simple query on a known table but
	///   this was considered unnecessar and DataManipulation is simple, file independent 
	///   operation, so it was used instead.
	/// </summary>
	internal class SetExecutorServiceTest : ServiceTestBase
	{
		/// <summary>
		///   <see cref="TestInput.EndpointType"/> to be tested.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="proxy"/> is null.
		///   <para>-or-</para>
		///   <paramref name="testInput"/> is null.
		/// </exception>
		public SetExecutorServiceTest(EndpointType endpointType, ArtifactManagerProxy proxy, TestInput testInput) : base(endpointType, proxy, testInput) { }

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
				var query = new Query();
				query.ArtifactTypeID = (int)ArtifactType.Case;
				query.Condition = new WholeNumberCondition("ArtifactID", NumericConditionEnum.GreaterThan, 0);
				var queryResult = proxy.Query(proxy.APIOptions, query, 0);
				// A successful query reports its count, which may be zero; an unsuccessful one
				// reports queryResult.Message and does not read QueryArtifacts.
				if (queryResult.Success)
				{

					return new TestResult(endpointType, ServiceType.SetExecutor, ServiceOperationFailedEvents, new[] { string.Format("SetExecutor service available, retrieved {0} workspaces.", queryResult.QueryArtifacts.Count) });
				}
				return new TestResult(endpointType, ServiceType.SetExecutor, ServiceOperationFailedEvents, new[] { string.Format("SetExecutor service online, but failed to retrieved workspaces: {0}", queryResult.Message) });
			}
			catch (EndpointTypeCollectionInvalidException ex)
			{
				foreach (var endpointTypeExceptionPair in ex.EndpointTypeExceptions)
				{
					foreach (var endpointException in endpointTypeExceptionPair.Value)
					{
						// Scans every group for the tested endpoint type; break exits only the
						// inner loop, so a match in a later group overwrites an earlier one.
						if (endpointException.Key == endpointType)
						{
							result = new TestResult(endpointType, ServiceType.SetExecutor, ServiceOperationFailedEvents, endpointException.Value);
							break;
						}
					}
				}
				// Reached when no entry matched the endpoint type; the exception message is
				// reported with a pointer to the failure events.
				if (result == null)
				{
					result = new TestResult(endpointType, ServiceType.SetExecutor, false, ServiceOperationFailedEvents, new[] { string.Format("{0} View the ServiceOperationFailedEvents for more information.", ex.Message) });
				}
			}
			catch (CertificateFindValueInvalidException ex)
			{
				result = new TestResult(endpointType, ServiceType.SetExecutor, false, ServiceOperationFailedEvents, new[] { ex.Message });
			}
			catch (Exception ex)
			{
				result = new TestResult(endpointType, ServiceType.SetExecutor, ServiceOperationFailedEvents, ex);
			}
			return result;
		}
	}
}
