/*
 * Checks the data manipulation service by logging in, querying workspaces (Case artifacts with
 * ArtifactID above zero) and reading the first one returned. The public Run wraps the private Run
 * between registering and unregistering the base event handlers, so failure events from any call
 * land in ServiceOperationFailedEvents. The private Run turns every outcome into a TestResult,
 * including thrown exceptions. The result holds a read-success or read-failure message, a
 * no-workspaces message, the per-endpoint details of an endpoint collection error, or the
 * exception itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using kCura.Relativity.Client;
using Relativity.SDK.ProxyDiagnostic.TestInputs;
using Relativity.SDK.ProxyDiagnostic.EventArgs;

namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	internal class DataManipulationServiceTest : ServiceTestBase
	{
		/// <summary>
		///   <see cref="TestInput.EndpointType"/> to be tested.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="proxy"/> is null.
		///   <para>-or-</para>
		///   <paramref name="testInput"/> is null.
		/// </exception>
		public DataManipulationServiceTest(
			EndpointType endpointType, 
			ArtifactManagerProxy proxy, 
			TestInput testInput) 
			: base(endpointType, proxy, testInput) { }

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
				// Any is evaluated only when Success is true, so a failed query and an empty one
				// both take the else branch and get the same message.
				if (queryResult.Success && queryResult.QueryArtifacts.Any())
				{
					// Only the first returned workspace is read, so a query yielding several
					// workspaces still makes a single Read call.
					var artifact = queryResult.QueryArtifacts[0];
					var artifactRequest = new ArtifactRequest((int)ArtifactType.Case, artifact.ArtifactID);
					var readResult = proxy.Read(proxy.APIOptions, new List<ArtifactRequest> { artifactRequest });
					if (readResult.Success)
					{
						result = new TestResult(endpointType, ServiceType.DataManipulation, ServiceOperationFailedEvents, new[] { String.Format("DataManipulation service available, read workspace with Artifact Id {0}.", artifact.ArtifactID) });
					}
					else
					{
						result = new TestResult(endpointType, ServiceType.DataManipulation, ServiceOperationFailedEvents, new[] { string.Format("DataManipulation service online, but failed to read workspace with Artifact Id {0}.", artifact.ArtifactID) });
					}
				}
				else
				{
					// Read is still called, for artifact ID 0, and its return value is discarded;
					// an exception from it is handled by the catches below, while a normal return
					// yields the no-workspaces message.
					var artifactRequest = new ArtifactRequest((int)ArtifactType.Case, 0);
					proxy.Read(proxy.APIOptions, new List<ArtifactRequest> { artifactRequest });
					result = new TestResult(endpointType, ServiceType.DataManipulation, ServiceOperationFailedEvents, new[] { "DataManipulation service online, but Query failed to return any workspaces for Read." });
				}
			}
			catch (EndpointTypeCollectionInvalidException ex)
			{
				foreach (var endpointTypeExceptionPair in ex.EndpointTypeExceptions)
				{
					foreach (var endpointException in endpointTypeExceptionPair.Value)
					{
						// The break stops only the inner scan; later groups are still searched, so
						// the last matching entry decides the result.
						if (endpointException.Key == endpointType)
						{
							result = new TestResult(endpointType, ServiceType.DataManipulation, ServiceOperationFailedEvents, endpointException.Value);
							break;
						}
					}
				}
				if (result == null)
				{
					result = new TestResult(endpointType, ServiceType.DataManipulation, false, ServiceOperationFailedEvents, new[] { string.Format("{0} View the ServiceOperationFailedEvents for more information.", ex.Message) });
				}

			}
			catch (CertificateFindValueInvalidException ex)
			{
				result = new TestResult(endpointType, ServiceType.DataManipulation, false, ServiceOperationFailedEvents, new[] { ex.Message });
			}
			catch (Exception ex)
			{
				result = new TestResult(endpointType, ServiceType.DataManipulation, ServiceOperationFailedEvents, ex);
			}
			return result;
		}
	}
}
