/*
 * Thin subclasses of TestInput, one per kind of test, that pass their arguments straight to the
 * base constructor. ProxyCreateTestInput alone passes a null proxy and a certificate find value,
 * because ProxyCreateTest builds the proxy from that input. ServiceTester passes an
 * AuthenticationServiceTestInput to the authentication, data manipulation, file transfer and set
 * executor tests.
 */
using System;
using kCura.Relativity.Client;

namespace Relativity.SDK.ProxyDiagnostic.TestInputs
{
    internal class AuthenticationServiceTestInput : TestInput
    {
        internal AuthenticationServiceTestInput(
            ArtifactManagerProxy proxy,
            Boolean autoDetectCertificateFindValue,
            Boolean captureServiceOperationFailedEvents)
            : base(proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents)
        {
        }
    }

    internal class DataManipulationServiceTestInput : TestInput
    {
        internal DataManipulationServiceTestInput(
            ArtifactManagerProxy proxy,
            Boolean autoDetectCertificateFindValue,
            Boolean captureServiceOperationFailedEvents)
            : base(proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents)
        {
        }
    }

    internal class FileTransferServiceTestInput : TestInput
    {
        internal FileTransferServiceTestInput(
            ArtifactManagerProxy proxy,
            Boolean autoDetectCertificateFindValue,
            Boolean captureServiceOperationFailedEvents)
            : base(proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents)
        {
        }
    }

    internal class ProxyCreateTestInput : TestInput
    {
        /// <summary>
        /// Passes null for the proxy and uses the base overload that also takes the certificate
        /// find value, which the certificate retry varies.
        /// </summary>
        internal ProxyCreateTestInput(
            Boolean autoDetectCertificateFindValue,
            Boolean captureServiceOperationFailedEvents,
            String certificateFindValue)
            : base(null, autoDetectCertificateFindValue, captureServiceOperationFailedEvents, certificateFindValue)
        {
        }
    }

    internal class SetExecutorTestInput : TestInput
    {
        internal SetExecutorTestInput(
            ArtifactManagerProxy proxy,
            Boolean autoDetectCertificateFindValue,
            Boolean captureServiceOperationFailedEvents)
            : base(proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents)
        {
        }
    }
}
