/*
 * Builds an ArtifactManagerProxy from a server string, an endpoint type, optional credentials and
 * a certificate find value, choosing among four constructor overloads.
 */
using Relativity.SDK.Services.Exceptions;
using System;
using kCura.Relativity.Client;

namespace Relativity.SDK.ProxyDiagnostic
{
    internal static class ProxyFactory
    {
        /// <summary>
        /// Parses server into a Uri and uses the Uri overloads when that yields one; otherwise the
        /// raw string is passed. A blank or whitespace user name selects the overloads without
        /// credentials, so the password is then ignored.
        /// </summary>
        internal static ArtifactManagerProxy CreateProxy(string server, EndpointType endpointType, string username, string password, string certificateFindValue)
        {
            Uri serverUri = WebScraper.TryGetURIFromString(server);

            // Every proxy gets the same settings, with up to three connection retries.
            var settings = new ArtifactManagerSettings { CertificateFindValue = certificateFindValue, MaxConnectionRetries = 3 };

            ArtifactManagerProxy proxy;
            if (serverUri != null & !string.IsNullOrWhiteSpace(username))
            {
                //Strongly Typed-Ish
                proxy = new ArtifactManagerProxy(serverUri, endpointType, settings, username, password);
            }
            else if (serverUri != null)
            {
                //Strongly Typed-Ish
                proxy = new ArtifactManagerProxy(serverUri, endpointType, settings);
            }
            else if (!string.IsNullOrWhiteSpace(username))
            {
                //Loose Typed-ish
                proxy = new ArtifactManagerProxy(server, endpointType, settings, username, password);
            }
            else
            {
                //Loose Typed-ish
                proxy = new ArtifactManagerProxy(server, endpointType, settings);
            }

            return proxy;
        }
    }
}
