/*
 * Creates clients for the web service. GetRSAPIClient returns a plain client.
 * GetDecoratedRSAPIClient hands the autodetect decorator the endpoint, the scheme and
 * authentication pairs, the settings and a factory. That factory builds a retry decorator around
 * the delegate that constructs the plain client.
 */
namespace kCura.Relativity.Client
{
	using System;
    using System.Collections.Generic;
    using global::Relativity.SDK.ProxyDecorator.Decorators;

	/// <summary>
	/// For internal use for Relativity.Services
	/// </summary>
	internal class RSAPIClientFactory : IRSAPIClientFactory
	{
		
		/// <summary>
		/// Provides decorated RSAPIClient.
		/// </summary>
		/// <param name="endpointUri">The endpoint URI of RSAPI.</param>
		/// <param name="rsapiClientSettings">The RSAPI client settings.</param>
		/// <param name="schemeAndAuthentications">The scheme and authentication list.</param>
		/// <param name="retryLimit">The retry limit.</param>
		/// <returns>Decorated RSAPI client instance.</returns>
		internal IRSAPIClient GetDecoratedRSAPIClient(
            Uri endpointUri,
            RSAPIClientSettings rsapiClientSettings,
            List<KeyValuePair<Scheme,AuthenticationType>> schemeAndAuthentications, 
            int retryLimit = 1)
        {
            if (endpointUri == null)
            {
                throw new ArgumentNullException("endpointUri");
            }

            // A limit of zero passes, and only negative limits are rejected. The URI check runs
            // first, so a null URI combined with a negative limit reports the URI.
            if (retryLimit < 0)
            {
                throw new ArgumentOutOfRangeException("retryLimit");
            }

            // This is the innermost factory. It is handed to the retry decorator together with the
            // URI, the authentication type, the settings and the retry limit.
            Func<Uri, AuthenticationType, RSAPIClientSettings, IRSAPIClient> rsapiClientDelegate =
                (uri, authType, settings) => new RSAPIClient(uri, authType, settings);

            // Create a client that re-attempts an RSAPI primitive action given an increasingly stricter authentication.
            return new AutodetectDecorator(
                (uri, type, settings) => new RetryDecorator(rsapiClientDelegate, uri, type, settings, retryLimit),
                endpointUri,
                schemeAndAuthentications,
                rsapiClientSettings);
        }

        /// <summary>
        /// There are no checks here. Settings may be left null and are passed to the client
        /// constructor as given.
        /// </summary>
        public IRSAPIClient GetRSAPIClient(Uri endpointUri, AuthenticationType authenticationType, RSAPIClientSettings rsapiClientSettings = null)
        {
            return new RSAPIClient(endpointUri, authenticationType, rsapiClientSettings);
        } 
    }
}
