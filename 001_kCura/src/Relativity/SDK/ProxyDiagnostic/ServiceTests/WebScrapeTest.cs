/*
 * Checks each service page of a server for one endpoint type and reports configuration errors as a
 * TestResult. The public Run hands the stored values to the private Run. That method gets
 * service-type and address pairs from WebScraper, reads an error message from each address, keeps
 * the non-blank ones and turns them into resolution text.
 */
namespace Relativity.SDK.ProxyDiagnostic.ServiceTests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using kCura.Relativity.Client;

	using Relativity.SDK.ProxyDiagnostic.ConfigurationErrors;

	internal class WebScrapeTest : ITest
	{
		#region Instance Fields

			private readonly EndpointType _endpointType;

			private readonly string _server;

		#endregion Instance Fields

		#region Constructors

			/// <summary>
			/// Initializes a new instance of WebScrapeTest
			/// </summary>
			/// <param name="endpointType">Targeted endpoint type</param>
			/// <param name="server">Targeted server</param>
			internal WebScrapeTest(EndpointType endpointType, string server)
			{
				this._endpointType = endpointType;

				this._server = server;
			}

		#endregion Constructors

		#region Public Methods and Operators

			public TestResult Run()
			{
				return this.Run(this._endpointType, this._server);
			}

		#endregion Public Methods and Operators

		#region Methods

				/// <summary>
				/// Generate exception message from EndpointType exception pair
				/// </summary>
				/// <param name="messageTuples">Tuples which contain exception information</param>
				/// <returns>String array of error messages</returns>
				private string[] GenerateMessagesFromEndpointTypeMessageTuples(Tuple<ServiceType, string>[] messageTuples)
				{
					string[] errorMessages = new string[messageTuples.Length];

					for (int i = 0; i < errorMessages.Length; i++)
					{
						string serviceTypeString = Enum.GetName(typeof(ServiceType), messageTuples[i].Item1);
						string errorResolution = ErrorInformation.GetErrorResolution(messageTuples[i].Item2);

						// The format puts a line break after the colon, so each entry reads
						// "<name> service is not configured properly: " and then a new line, two
						// spaces and the resolution.
						errorMessages[i] = string.Format("{0} service is not configured properly: {1}  {2}",
							serviceTypeString,
							"\r\n",
							errorResolution);
					}

					return errorMessages;
				}

				/// <summary>
				/// Run an RSAPI Test
				/// </summary>
				/// <param name="endpointType">Type of endpoint to test</param>
				/// <param name="server">Server name</param>
				/// <returns><see cref="TestResult"/></returns>
				private TestResult Run(EndpointType endpointType, string server)
				{
					// This check sits outside the try block, so a blank server name reaches the
					// caller as an ArgumentNullException rather than a failed TestResult.
					if (string.IsNullOrWhiteSpace(server))
					{
						throw new ArgumentNullException("server");
					}

					TestResult result;
					try
					{
						Tuple<ServiceType, string>[] errorMessagesByServiceType = WebScraper
							.GetPageAddresses(server, endpointType)
							.Select(addr =>
							{
								string errorOrExceptionMessage = WebScraper.GetErrorOrExceptionMessageFromAddress(addr.Item2);
								return !string.IsNullOrWhiteSpace(errorOrExceptionMessage) ?
									new Tuple<ServiceType, string>(addr.Item1, errorOrExceptionMessage) :
									new Tuple<ServiceType, string>(addr.Item1, string.Empty);
							})
							.Where(msg => !string.IsNullOrWhiteSpace(msg.Item2))
							.ToArray();

						// Blank entries were already filtered out, so this is true only for an
						// empty array; for example, three pages that all return whitespace leave
						// zero entries and the run succeeds.
						if (errorMessagesByServiceType.All(msg => string.IsNullOrWhiteSpace(msg.Item2)))
						{
							result = new TestResult(endpointType, true, new List<ServiceOperationFailedEventArgs>(), new string[] { "All services configured." });
						}
						else
						{
							result = new TestResult(endpointType, false, new List<ServiceOperationFailedEventArgs>(), this.GenerateMessagesFromEndpointTypeMessageTuples(errorMessagesByServiceType));
						}
					}
					catch (Exception ex)
					{
						// Any failure while scraping, including one raised inside the Select
						// lambda when ToArray runs it, becomes a failed result with a single
						// resolution message; Exception stays unset.
						result = new TestResult(endpointType, false, new List<ServiceOperationFailedEventArgs>(), new string[] { ErrorInformation.GetErrorResolution(ex.Message) });
					}

					return result;
				}

		#endregion Methods
	}
}
