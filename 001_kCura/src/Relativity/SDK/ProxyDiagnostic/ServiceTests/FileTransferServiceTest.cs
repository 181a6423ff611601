/*
 * Checks the file transfer service by logging in and requesting a download with a FileRequest
 * built only from the API options, which the code expects to fail with a FaultException. Failures
 * that the proxy reports through its Failure event go to HandleFileTransferFailure. A
 * FaultException there is stored in _returnResult. Once the download attempt and any catch have
 * finished, the stored messages replace whatever result was built. Without such a fault, the
 * result comes from the catch blocks, or stays null if Download returns normally.
 */
using System;
using System.Linq;
using System.ServiceModel;

using kCura.Relativity.Client;
using Relativity.SDK.ProxyDiagnostic.TestInputs;
using Relativity.SDK.ProxyDiagnostic.EventArgs;

namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	internal class FileTransferServiceTest : ServiceTestBase
	{
		/// <summary>
		/// Filled by HandleFileTransferFailure during Download; Run reuses only its messages.
		/// </summary>
		private EventArgs.TestResult _returnResult;

		/// <summary>
		///   <see cref="TestInput.EndpointType"/> to be tested.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="proxy"/> is null.
		///   <para>-or-</para>
		///   <paramref name="testInput"/> is null.
		/// </exception>
		public FileTransferServiceTest(EndpointType endpointType, ArtifactManagerProxy proxy, TestInput testInput) : base(endpointType, proxy, testInput) { }

		public override EventArgs.TestResult Run()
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

		private void HandleFileTransferFailure(FailureEventArgs e)
		{
			// Catch intentional FaultException variant and do not count it as an error.
			if (e.Exception as FaultException != null)
			{
				// The endpoint type and service type given here are not kept, because Run copies
				// only TestResultMessages into a new result for the tested endpoint.
				_returnResult = new EventArgs.TestResult(EndpointType.Invalid, 
				                             ServiceType.FileTransfer, 
				                             ServiceOperationFailedEvents, 
				                             new[] {string.Format("FileTransfer service available, generated intentional FaultException: {0}", e.Exception.Message)});
			}
		}

		private EventArgs.TestResult Run(EndpointType endpointType, ArtifactManagerProxy proxy)
		{
			var result = default(EventArgs.TestResult);
			try
			{
				ServiceTester.ProxyLogin(proxy, endpointType);
				
				// Construct an invalid FileRequest and attempt to download to force FaultException.
				var request = new FileRequest(proxy.APIOptions);
				// Subscribed after login, so login failures do not reach the handler; it is
				// removed after the catches whether or not Download threw.
				proxy.Failure += HandleFileTransferFailure;
				proxy.Download(request);
			}
			catch (EndpointTypeCollectionInvalidException ex)
			{
				foreach (var endpointTypeExceptionPair in ex.EndpointTypeExceptions)
				{
					foreach (var endpointException in endpointTypeExceptionPair.Value)
					{
						if (endpointException.Key == endpointType)
						{
							result = new EventArgs.TestResult(endpointType, ServiceType.FileTransfer, ServiceOperationFailedEvents, endpointException.Value);
							break;
						}
					}
				}
				if (result == null)
				{
					result = new EventArgs.TestResult(endpointType, ServiceType.FileTransfer, false, ServiceOperationFailedEvents, new[] { string.Format("{0} View the ServiceOperationFailedEvents for more information.", ex.Message) });
				}
			}
			catch (CertificateFindValueInvalidException ex)
			{
				result = new EventArgs.TestResult(endpointType, ServiceType.FileTransfer, false, ServiceOperationFailedEvents, new[] { ex.Message });
			}
			catch (Exception ex)
			{
				result = new EventArgs.TestResult(endpointType, ServiceType.FileTransfer, ServiceOperationFailedEvents, ex);
			}
			try
			{
				// Any exception from unsubscribing is swallowed, so it cannot replace the result
				// already built.
				proxy.Failure -= HandleFileTransferFailure;
			}
			catch {}

			if (_returnResult != null)
			{
				result = new EventArgs.TestResult(endpointType, ServiceType.FileTransfer, ServiceOperationFailedEvents, _returnResult.TestResultMessages.ToArray());
			}
			return result;
		}
	}
}
