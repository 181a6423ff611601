/*
 * Runs a fixed chain of connectivity tests against a server for each requested endpoint type and
 * reports progress only through events. For each endpoint type, ExecuteDesiredTests runs a web
 * scrape test, then a proxy create test, then authentication, and only if all three pass runs the
 * data manipulation, file transfer and set executor tests on the shared proxy. A completed event
 * then reports the combined success. Every test goes through RunSingleTest, which merges the
 * result messages, the exception chain and any captured service operation failures into one text
 * for TestCompleted. When waiting is requested, each raise is followed by spinning on the event
 * args' EventProcessed flag, so a handler has to set that flag before the run continues. A static
 * token list feeds ProxyLogin, which uses up one token for each token login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using kCura.Relativity.Client;
using Relativity.SDK.ProxyDiagnostic.EventArgs;
using Relativity.SDK.ProxyDiagnostic.ServiceTests;
using Relativity.SDK.ProxyDiagnostic.TestInputs;

namespace Relativity.SDK.ProxyDiagnostic
{
    /// <summary>
    /// The purpose of this class is to allow easier debugging of the proxy by trapping and providing well formed messages pertaining to what test in the testing procedure is failing.
    /// </summary>
    internal sealed class ServiceTester
    {
        /// <summary>
        /// Appended after each result message and between the levels of an exception chain, so a
        /// handler can split the completed-event text on it.
        /// </summary>
        public const String TEST_NEWLINE_MARKER = "\r\n";

        public delegate void AllTestsCompleteHandler(Object sender);
        public delegate void EndpointTypeTestsBeginHandler(Object sender, EndpointTypeTestsBeginEventArgs eventArgs);
        public delegate void EndpointTypeTestsCompletedHandler(Object sender, EndpointTypeTestsCompletedEventArgs eventArgs);
        public delegate void TestBeginHandler(Object sender, TestBeginEventArgs eventArgs);
        public delegate void TestCompletedHandler(Object sender, TestCompletedEventArgs eventArgs);
        public delegate void TestMessageHandler(Object sender, TestMessageEventArgs eventArgs);
        public delegate void TestsAbortedHandler(Object sender, Exception ex);

        public event AllTestsCompleteHandler AllTestsComplete;
        public event EndpointTypeTestsBeginHandler EndpointTypeTestsBegin;
        public event EndpointTypeTestsCompletedHandler EndpointTypeTestsCompleted;
        public event TestsAbortedHandler TestsAborted;
        public event TestBeginHandler TestBegin;
        public event TestCompletedHandler TestCompleted;
        public event TestMessageHandler TestMessage;

        /// <summary>
        /// Set once by a constructor and passed unchanged into ExecuteDesiredTests on every
        /// ExecuteTests call.
        /// </summary>
        private readonly Boolean _autoDetectCertificateFindValue;
        private readonly Boolean _captureServiceOperationFailedEvents;
        private readonly String _certificateFindValue;
        /// <summary>
        /// Enumerated on each ExecuteTests call, and endpoint types are tested in the order this
        /// sequence yields them.
        /// </summary>
        private readonly IEnumerable<EndpointType> _desiredEndpointTypes;
        private readonly String _password;
        private readonly String _server;
        private readonly String _username;

        /// <summary>
        /// Static, so it is shared by every ServiceTester instance and by the static ProxyLogin.
        /// Only the token constructor replaces it, and each token login removes the entry it used.
        /// </summary>
        private static List<string> _rsapiTokens = new List<string>();

        /// <summary>
        /// Chains to the credential constructor with a null username and password, and leaves the
        /// shared token list as it was.
        /// </summary>
        public ServiceTester(String server, IEnumerable<EndpointType> desiredEndpointTypes,
            Boolean autoDetectCertificateFindValue, Boolean captureServiceOperationFailedEvents, String certificateFindValue)
            : this(server, desiredEndpointTypes, null, null,
                   autoDetectCertificateFindValue, captureServiceOperationFailedEvents, certificateFindValue)
        {
        }

        /// <summary>
        /// Leaves the static token list alone, so tokens installed by an earlier token-constructed
        /// instance still drive ProxyLogin.
        /// </summary>
        public ServiceTester(String server, IEnumerable<EndpointType> desiredEndpointTypes, String username, String password,
            Boolean autoDetectCertificateFindValue, Boolean captureServiceOperationFailedEvents, String certificateFindValue)
        {
            _autoDetectCertificateFindValue = autoDetectCertificateFindValue;
            _captureServiceOperationFailedEvents = captureServiceOperationFailedEvents;
            _certificateFindValue = certificateFindValue;
            _desiredEndpointTypes = desiredEndpointTypes;
            _password = password;
            _server = server;
            _username = username;
        }

        /// <summary>
        /// Credentials stay null, and the caller's list becomes the shared token store by
        /// reference, so tokens consumed during login also disappear from the caller's list.
        /// </summary>
        public ServiceTester(String server, IEnumerable<EndpointType> desiredEndpointTypes, List<string> tokenList,
            Boolean autoDetectCertificateFindValue, Boolean captureServiceOperationFailedEvents, String certificateFindValue)
        {
            _autoDetectCertificateFindValue = autoDetectCertificateFindValue;
            _captureServiceOperationFailedEvents = captureServiceOperationFailedEvents;
            _certificateFindValue = certificateFindValue;
            _desiredEndpointTypes = desiredEndpointTypes;
            _password = null;
            _server = server;
            _username = null;
            _rsapiTokens = tokenList;
        }

        /// <summary>
        /// A test that reports failure in its TestResult does not end the run; it is reported
        /// through events and the loop moves on. Only an exception escaping ExecuteDesiredTests
        /// ends the run, and then TestsAborted receives that exception instead of AllTestsComplete
        /// being raised.
        /// </summary>
        public void ExecuteTests(Boolean waitForEventsToBeProcessedBeforeContinuing)
        {
            try
            {
                ExecuteDesiredTests(_server, _desiredEndpointTypes, _username, _password,
                    _autoDetectCertificateFindValue, _captureServiceOperationFailedEvents, _certificateFindValue, waitForEventsToBeProcessedBeforeContinuing);
                // Raised only after every endpoint type has gone through its tests; with no
                // subscriber nothing is called.
                if (AllTestsComplete != null)
                {
                    this.AllTestsComplete(this);
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown by a test or by an event handler lands here, and it is not
                // rethrown.
                if (TestsAborted != null)
                {
                    this.TestsAborted(this, ex);
                }
            }
        }

        /// <summary>
        /// Uses a token login only when tokens remain and the endpoint type is not Invalid or one
        /// of the three Integrated types. Those types call Login() and leave the tokens untouched.
        /// Example: with tokens ["a","b"] and a non-integrated type, three calls log in with "a",
        /// then "b", then fall back to Login().
        /// </summary>
        public static void ProxyLogin(ArtifactManagerProxy proxy, EndpointType endpointType)
        {
            if (_rsapiTokens.Any())
            {
                if (endpointType == EndpointType.Invalid ||
                    endpointType == EndpointType.IntegratedHTTPS ||
                    endpointType == EndpointType.IntegratedNetTCP ||
                    endpointType == EndpointType.IntegratedNetNamedPipe)
                {
                    proxy.Login();
                }
                else
                {
                    // First and Remove both act on the first matching entry, so the token used is
                    // the one removed from the front of the list.
                    string token = _rsapiTokens.First();
                    _rsapiTokens.Remove(token);
                    proxy.TokenLogin(token);
                }
            }
            else
            {
                proxy.Login();
            }
        }

        /// <summary>
        /// Early exits each raise EndpointTypeTestsCompleted with false before continuing to the
        /// next endpoint type. The exits are a failed web scrape, a failed proxy create or a failed
        /// authentication. The three later service tests all use the proxy held in
        /// serviceTestInput, so they depend on the proxy create step having succeeded.
        /// </summary>
        private void ExecuteDesiredTests(String server, IEnumerable<EndpointType> desiredEndpointTypes, String username, String password, Boolean autoDetectCertificateFindValue, Boolean captureServiceOperationFailedEvents, String certificateFindValue, Boolean waitForEventsToBeProcessedBeforeContinuing)
        {
            foreach (EndpointType endpointType in desiredEndpointTypes)
            {
                // New args are made for each endpoint type, so a handler's EventProcessed flag
                // from one endpoint type never satisfies the wait of the next. The completed args
                // serve whichever exit path is taken.
                var endpointTypeTestsBeginEventArgs = new EndpointTypeTestsBeginEventArgs(endpointType);
                var endpointTypeTestsCompletedEventArgs = new EndpointTypeTestsCompletedEventArgs();
                if (EndpointTypeTestsBegin != null)
                {
                    EndpointTypeTestsBegin(this, endpointTypeTestsBeginEventArgs);
                }
                // This thread never sets EventProcessed, so the loop ends only when an event
                // handler sets it on these args.
                if (waitForEventsToBeProcessedBeforeContinuing)
                {
                    while (!endpointTypeTestsBeginEventArgs.EventProcessed) ;//busy wait
                }

                // A failing web scrape skips proxy creation and every service test for this
                // endpoint type.
                if (!ExecuteWebScrapeTest(server, waitForEventsToBeProcessedBeforeContinuing, endpointType).Success)
                {
                    RaiseEndpointTypeTestsCompletedEvent(endpointType, false, endpointTypeTestsCompletedEventArgs);
                    if (waitForEventsToBeProcessedBeforeContinuing)
                    {
                        while (!endpointTypeTestsCompletedEventArgs.EventProcessed) ;//busy wait
                    }
                    continue;
                }

                TestResult proxyCreateResults;
                // The first attempt uses the configured certificate find value and raises its own
                // begin and completed events.
                ProxyCreateTest proxyCreateTest = ExecuteProxyCreateTest(server, username, password, autoDetectCertificateFindValue,
                    captureServiceOperationFailedEvents, certificateFindValue, waitForEventsToBeProcessedBeforeContinuing, endpointType, true, out proxyCreateResults);
                if (!proxyCreateResults.Success)
                {
                    RaiseEndpointTypeTestsCompletedEvent(endpointType, false, endpointTypeTestsCompletedEventArgs);
                    if (waitForEventsToBeProcessedBeforeContinuing)
                    {
                        while (!endpointTypeTestsCompletedEventArgs.EventProcessed) ;//busy wait
                    }
                    continue;
                }

                var serviceTestInput = new AuthenticationServiceTestInput(proxyCreateTest.Proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents);
                Boolean returnValue = true;

                // Only endpoint types listed in AllCertificateFindValueEndpointTypes qualify for
                // the certificate retry below.
                var proxySupportsCertificateFindValue = EndpointTypeInformation.AllCertificateFindValueEndpointTypes.Contains(endpointType);
                String autoDiscoveredCertificateFindValue;
                // Besides its result, the authentication test hands back a certificate find value
                // it discovered, which the retry below uses.
                TestResult executeAuthenticationServiceTestResults = ExecuteAuthenticationServiceTest(waitForEventsToBeProcessedBeforeContinuing, serviceTestInput, endpointType, true, out autoDiscoveredCertificateFindValue);
                // The retry needs three things: an endpoint type that supports a find value,
                // auto-detect turned on, and a failed first authentication. The channel pool is
                // reset and the proxy is rebuilt without events using the discovered value. A
                // message names the value in use, and authentication runs again with events, so
                // only the second result decides the outcome.
                if (proxySupportsCertificateFindValue && autoDetectCertificateFindValue && !executeAuthenticationServiceTestResults.Success)
                {
                    proxyCreateTest.ResetChannelPool();
                    proxyCreateTest = ExecuteProxyCreateTest(server, username, password, autoDetectCertificateFindValue, captureServiceOperationFailedEvents, autoDiscoveredCertificateFindValue, waitForEventsToBeProcessedBeforeContinuing, endpointType, false, out proxyCreateResults);
                    serviceTestInput = new AuthenticationServiceTestInput(proxyCreateTest.Proxy, autoDetectCertificateFindValue, captureServiceOperationFailedEvents);
                    // Example: if discovery returned null or whitespace, the message shows the
                    // configured certificateFindValue instead.
                    var updatedCertificateFindValue = String.IsNullOrWhiteSpace(autoDiscoveredCertificateFindValue) ? certificateFindValue : autoDiscoveredCertificateFindValue;
                    RaiseGeneralTestMessageEvent(String.Format("Server is using CertificateFindValue '{0}'.{1}", updatedCertificateFindValue, Environment.NewLine), waitForEventsToBeProcessedBeforeContinuing);
                    executeAuthenticationServiceTestResults = ExecuteAuthenticationServiceTest(waitForEventsToBeProcessedBeforeContinuing, serviceTestInput, endpointType, true, out autoDiscoveredCertificateFindValue);
                }
                // returnValue starts true, so after this line it equals the final authentication
                // result.
                returnValue &= executeAuthenticationServiceTestResults.Success;
                if (!returnValue)
                {
                    RaiseEndpointTypeTestsCompletedEvent(endpointType, false, endpointTypeTestsCompletedEventArgs);
                    if (waitForEventsToBeProcessedBeforeContinuing)
                    {
                        while (!endpointTypeTestsCompletedEventArgs.EventProcessed) ;//busy wait
                    }
                    continue;
                }

                // The three service tests run even when an earlier one fails, and returnValue is
                // the AND of all three. For example, pass, fail, pass gives false.
                TestResult executeDataManipulationServiceTestResults = ExecuteDataManipulationServiceTest(waitForEventsToBeProcessedBeforeContinuing, serviceTestInput, endpointType);
                returnValue &= executeDataManipulationServiceTestResults.Success;

                TestResult executeFileTransferServiceTestResults = ExecuteFileTransferServiceTest(waitForEventsToBeProcessedBeforeContinuing, serviceTestInput, endpointType);
                returnValue &= executeFileTransferServiceTestResults.Success;

                TestResult executeQueryServiceTestResults = ExecuteSetExecutorServiceTest(waitForEventsToBeProcessedBeforeContinuing, serviceTestInput, endpointType);
                returnValue &= executeQueryServiceTestResults.Success;

                // Reports success only when authentication and all three service tests passed.
                RaiseEndpointTypeTestsCompletedEvent(endpointType, returnValue, endpointTypeTestsCompletedEventArgs);
                if (waitForEventsToBeProcessedBeforeContinuing)
                {
                    while (!endpointTypeTestsCompletedEventArgs.EventProcessed) ;//busy wait
                }
                // Runs after the completed event and its optional wait, once every test has
                // finished with this proxy.
                proxyCreateTest.ResetChannelPool();
            }
        }

        /// <summary>
        /// With raiseEvents false the test still runs, but no begin or completed event is raised
        /// and no wait happens. The caller uses this when it needs to run a step without reporting
        /// it.
        /// </summary>
        private TestResult ExecuteAuthenticationServiceTest(Boolean waitForEventsToBeProcessedBeforeContinuing, AuthenticationServiceTestInput serviceTestInput, EndpointType endpointType, Boolean raiseEvents, out String autoDiscoveredCertificateFindValue)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            if (raiseEvents)
            {
                RaiseTestBeginEvent("Authentication Service Test", "Calls Login() on the Authentication service.", testBeginEventArgs);
            }
            if (waitForEventsToBeProcessedBeforeContinuing && raiseEvents)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            // The same proxy is passed both directly and inside the input object.
            var authenticationServiceTest = new AuthenticationServiceTest(endpointType, serviceTestInput.Proxy, serviceTestInput);
            TestResult executionTestResults = RunSingleTest(authenticationServiceTest, testCompletedEventArgs, raiseEvents);

            // Read after RunSingleTest, so it holds whatever value the test discovered while
            // running.
            autoDiscoveredCertificateFindValue = authenticationServiceTest.AutoDiscoveredCertificateFindValue;

            if (waitForEventsToBeProcessedBeforeContinuing && raiseEvents)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return executionTestResults;  // So the caller can decide how to handle multiple calls to this method with different "raiseEvents" values
        }

        /// <summary>
        /// Like the file transfer, set executor and web scrape wrappers, this always raises its
        /// begin and completed events. Only the waits depend on the flag.
        /// </summary>
        private TestResult ExecuteDataManipulationServiceTest(Boolean waitForEventsToBeProcessedBeforeContinuing,
            AuthenticationServiceTestInput serviceTestInput, EndpointType endpointType)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            RaiseTestBeginEvent("DataManipulation Service Test", "Calls Read() on the DataManipulation service.", testBeginEventArgs);
            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            var dataManipulationServiceTest = new DataManipulationServiceTest(endpointType, serviceTestInput.Proxy, serviceTestInput);
            TestResult executionTestResults = RunSingleTest(dataManipulationServiceTest, testCompletedEventArgs);

            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return executionTestResults;
        }

        private TestResult ExecuteFileTransferServiceTest(Boolean waitForEventsToBeProcessedBeforeContinuing,
            AuthenticationServiceTestInput serviceTestInput, EndpointType endpointType)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            RaiseTestBeginEvent("FileTransfer Service Test", "Calls Download() on the FileTransfer service.", testBeginEventArgs);
            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            // The test runs with the proxy left by the authentication step, whether that is the
            // first proxy or the rebuilt one.
            var fileTransferServiceTest = new FileTransferServiceTest(endpointType, serviceTestInput.Proxy, serviceTestInput);
            TestResult executionTestResults = RunSingleTest(fileTransferServiceTest, testCompletedEventArgs);

            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return executionTestResults;
        }

        /// <summary>
        /// Returns the test object so the caller can reach its Proxy and ResetChannelPool; the pass
        /// or fail result comes back through the out parameter.
        /// </summary>
        private ProxyCreateTest ExecuteProxyCreateTest(String server, String username, String password,
            Boolean autoDetectCertificateFindValue, Boolean captureServiceOperationFailedEvents, String certificateFindValue,
            Boolean waitForEventsToBeProcessedBeforeContinuing, EndpointType endpointType, Boolean raiseEvents, out TestResult proxyCreateResults)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            if (raiseEvents)
            {
                RaiseTestBeginEvent("Proxy Create Test", "Creates an instance of ArtifactManagerProxy with the supplied information.", testBeginEventArgs);
            }
            if (waitForEventsToBeProcessedBeforeContinuing && raiseEvents)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            // A fresh input is built on every call, so the retry can pass a discovered certificate
            // find value in place of the configured one.
            var proxyCreateTestInput = new ProxyCreateTestInput(autoDetectCertificateFindValue, captureServiceOperationFailedEvents, certificateFindValue);
            var proxyCreateTest = new ProxyCreateTest(server, endpointType, username, password, proxyCreateTestInput);

            proxyCreateResults = RunSingleTest(proxyCreateTest, testCompletedEventArgs, raiseEvents);
            if (waitForEventsToBeProcessedBeforeContinuing && raiseEvents)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return proxyCreateTest;
        }

        private TestResult ExecuteSetExecutorServiceTest(Boolean waitForEventsToBeProcessedBeforeContinuing,
            AuthenticationServiceTestInput serviceTestInput, EndpointType endpointType)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            RaiseTestBeginEvent("SetExecutor Service Test", "Calls Query() on the SetExecutor service.", testBeginEventArgs);
            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            var setExecutor = new SetExecutorServiceTest(endpointType, serviceTestInput.Proxy, serviceTestInput);
            TestResult executionTestResults = RunSingleTest(setExecutor, testCompletedEventArgs);

            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return executionTestResults;
        }

        /// <summary>
        /// Needs only the server and endpoint type, so it can run before any proxy or credentials
        /// are involved.
        /// </summary>
        private TestResult ExecuteWebScrapeTest(String server, Boolean waitForEventsToBeProcessedBeforeContinuing, EndpointType endpointType)
        {
            var testBeginEventArgs = new TestBeginEventArgs();
            var testCompletedEventArgs = new TestCompletedEventArgs();

            RaiseTestBeginEvent("Web Scrape Test", "Simulates navigating to each individual .svc file in a web browser.", testBeginEventArgs);
            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testBeginEventArgs.EventProcessed) ;//busy wait
            }

            var webScrapeTest = new WebScrapeTest(endpointType, server);
            TestResult executionTestResults = RunSingleTest(webScrapeTest, testCompletedEventArgs);

            if (waitForEventsToBeProcessedBeforeContinuing)
            {
                while (!testCompletedEventArgs.EventProcessed) ;//busy wait
            }
            return executionTestResults;
        }

        /// <summary>
        /// Walks the InnerException chain recursively, appending each message followed by
        /// TEST_NEWLINE_MARKER. It stops at the first null exception or blank message, so deeper
        /// exceptions are dropped. Example: outer "A" with inner "B" gives "A" + "\r\n" + ("B" +
        /// "\r\n" + "") = "A\r\nB\r\n".
        /// </summary>
        private String GenerateExceptionMessageTree(Exception ex)
        {
            if (ex != null && !String.IsNullOrWhiteSpace(ex.Message))
            {
                return String.Format("{0}{1}{2}", ex.Message, TEST_NEWLINE_MARKER, GenerateExceptionMessageTree(ex.InnerException));
            }
            return String.Empty;
        }

        /// <summary>
        /// Fills in the caller's args object before raising, so handlers flag the same object the
        /// caller then spins on.
        /// </summary>
        private void RaiseEndpointTypeTestsCompletedEvent(EndpointType endpointType, Boolean success, EndpointTypeTestsCompletedEventArgs eventArgs)
        {
            eventArgs.EndpointType = endpointType;
            eventArgs.Success = success;
            if (EndpointTypeTestsCompleted != null)
            {
                EndpointTypeTestsCompleted(this, eventArgs);
            }
        }

        /// <summary>
        /// Unlike the other raise helpers, this one waits internally and only when a subscriber
        /// exists, so with no subscriber it never spins.
        /// </summary>
        private void RaiseGeneralTestMessageEvent(String message, Boolean waitForEventsToBeProcessedBeforeContinuing)
        {
            var eventArgs = new TestMessageEventArgs(message);
            if (TestMessage != null)
            {
                TestMessage(this, eventArgs);
                if (waitForEventsToBeProcessedBeforeContinuing)
                {
                    while (!eventArgs.EventProcessed) ;//busy wait
                }
            }
        }

        /// <summary>
        /// Only fills in and raises; the Execute methods do the waiting on the same args object.
        /// </summary>
        private void RaiseTestBeginEvent(String testName, String testDescription, TestBeginEventArgs eventArgs)
        {
            eventArgs.TestDescription = testDescription;
            eventArgs.TestName = testName;
            if (TestBegin != null)
            {
                TestBegin(this, eventArgs);
            }
        }

        private void RaiseTestCompletedEvent(bool success, String message, TestCompletedEventArgs eventArgs)
        {
            eventArgs.FormattedMessage = message;
            eventArgs.Success = success;
            if (TestCompleted != null)
            {
                TestCompleted(this, eventArgs);
            }
        }

        /// <summary>
        /// Runs the test and, when raiseEvents is set, publishes the combined text. The result is
        /// returned as produced by Run.
        /// </summary>
        private TestResult RunSingleTest(ITest test, TestCompletedEventArgs eventArgs, bool raiseEvents = true)
        {
            TestResult testResult = test.Run();
            var messageBuilder = new StringBuilder();
            // Exception text is used only when the message list is null; a non-null but empty list
            // suppresses it.
            if (testResult.TestResultMessages != null)
            {
                foreach (var message in testResult.TestResultMessages)
                {
                    messageBuilder.Append(message + TEST_NEWLINE_MARKER);
                }
            }
            else if (testResult.Exception != null)
            {
                // The tree already ends in TEST_NEWLINE_MARKER, and AppendLine adds
                // Environment.NewLine after it.
                messageBuilder.AppendLine(GenerateExceptionMessageTree(testResult.Exception));
            }
            // Failures are grouped by service type in AllServiceTypes order, and failures whose
            // service type is not in that list are not printed.
            if (testResult.ServiceOperationFailedEvents.Any())
            {
                messageBuilder.AppendLine("ServiceOperationFailed Events:");
                foreach (ServiceType serviceType in EndpointTypeInformation.AllServiceTypes)
                {
                    ServiceType tempServiceType = serviceType;
                    foreach (ServiceOperationFailedEventArgs statusMessages in testResult.ServiceOperationFailedEvents.Where(s => s.ServiceType == tempServiceType))
                    {
                        messageBuilder.AppendLine(String.Format("Operation Name: {0}", statusMessages.OperationName));
                        messageBuilder.AppendLine(String.Format("Operation Exception: {0}", statusMessages.OperationException));
                    }
                }
            }
            // The text is still built when events are off, but it is then discarded.
            if (raiseEvents)
            {
                RaiseTestCompletedEvent(testResult.Success, messageBuilder.ToString(), eventArgs);
            }

            return testResult;
        }
    }
}
