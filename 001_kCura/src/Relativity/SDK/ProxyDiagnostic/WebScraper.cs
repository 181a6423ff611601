/*
 * Turns endpoint connectivity failures into readable messages and builds the service page
 * addresses to probe. GetPageAddresses maps each service type to an address, either by resolving a
 * relative path against a server URI or by filling a format string when the server does not parse
 * as a URI. GetErrorOrExceptionMessageFromAddress requests the MEX address under a page. HTTP
 * failures give the error page's title or the exception message, and net.tcp and net.pipe failures
 * give the metadata exchange exception message. Null means no error was seen or the scheme was not
 * recognised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text.RegularExpressions;
using kCura.Relativity.Client;

namespace Relativity.SDK.ProxyDiagnostic
{
    internal static class WebScraper
    {
        /// <summary>
        /// Matched with StartsWith, so "http" also matches https addresses and routes them through
        /// WebRequest.
        /// </summary>
        private const String HTTP = "http";
        private const String MEX = "MEX";
        private const String NETPIPE = "net.pipe";
        private const String NETTCP = "net.tcp";

        internal static String GetErrorOrExceptionMessageFromAddress(String pageAddress)
        {
            if (!String.IsNullOrWhiteSpace(pageAddress))
            {
                var mexAddress = String.Format("{0}/{1}", pageAddress, WebScraper.MEX);
                if (pageAddress.StartsWith(HTTP))
                {
                    try
                    {
                        WebRequest webRequest = WebRequest.Create(mexAddress);
                        // The response is only disposed; success falls through to the final return
                        // null.
                        using (var response = webRequest.GetResponse())
                        {
                        }
                    }
                    catch (WebException webEx)
                    {
                        WebResponse errorResponse = webEx.Response;
                        if (errorResponse != null)
                        {
                            using (errorResponse)
                            {
                                // When the server sent an error page, its title is preferred. The
                                // exception message is used when the page has no title.
                                return WebScraper.GetTitleFromPageStream(errorResponse.GetResponseStream()) ?? webEx.Message;
                            }
                        }
                        return webEx.Message;
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                }
                else
                {
                    if (pageAddress.StartsWith(NETTCP))
                    {
                        try
                        {
                            var tcpTransportBindingElement = new TcpTransportBindingElement();
                            // Five times the WCF default of 65536 bytes allows metadata replies of
                            // up to 327680 bytes.
                            tcpTransportBindingElement.MaxReceivedMessageSize *= 5L;
                            WebScraper.QueryMexEndpoint(mexAddress, tcpTransportBindingElement);
                        }
                        catch (Exception ex)
                        {
                            return ex.Message;
                        }
                    }
                    else
                    {
                        if (pageAddress.StartsWith(NETPIPE))
                        {
                            try
                            {
                                var namedPipeTransportBindingElement = new NamedPipeTransportBindingElement();
                                namedPipeTransportBindingElement.MaxReceivedMessageSize *= 5L;
                                WebScraper.QueryMexEndpoint(mexAddress, namedPipeTransportBindingElement);
                            }
                            catch (Exception ex)
                            {
                                return ex.Message;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a binding from the single transport element and discards the fetched metadata.
        /// Only a thrown exception matters to the caller.
        /// </summary>
        private static void QueryMexEndpoint(String mexAddress, BindingElement bindingElement)
        {
            var metadataExchangeClient = new MetadataExchangeClient(new CustomBinding(new BindingElement[] { bindingElement }));
            metadataExchangeClient.GetMetadata(new EndpointAddress(mexAddress));
        }

        /// <summary>
        /// The blank-server check throws immediately, but the per-service lambdas run only when the
        /// returned sequence is enumerated. Entries with blank addresses are filtered out.
        /// </summary>
        internal static IEnumerable<Tuple<ServiceType, String>> GetPageAddresses(String server, EndpointType endpointType)
        {
            if (String.IsNullOrWhiteSpace(server))
            {
                throw new ArgumentNullException("server");
            }

            var serverUri = WebScraper.TryGetURIFromString(server);
            if (serverUri != null)
            {
                return EndpointTypeInformation.AllServiceTypes.Select(s =>
                {
                    var svcMapResult = EndpointTypeInformation.SvcMap(s, endpointType);
                    if (!String.IsNullOrWhiteSpace(svcMapResult))
                    {
                        return new Tuple<ServiceType, String>(s, new Uri(serverUri, svcMapResult).ToString());
                    }

                    // When the endpoint type has no path for this service, the mapped
                    // non-authentication endpoint type's path is used. Invalid means no fallback,
                    // and the empty address is then dropped by the Where.
                    EndpointType convertedEndpointType = EndpointTypeInformation.AuthenticationToNonAuthenticationEndpointTypeMap(endpointType);
                    if (convertedEndpointType != EndpointType.Invalid)
                    {
                        svcMapResult = EndpointTypeInformation.SvcMap(s, convertedEndpointType);
                        return new Tuple<ServiceType, String>(s, new Uri(serverUri, svcMapResult).ToString());
                    }
                    return new Tuple<ServiceType, String>(s, string.Empty);
                }).Where(addr => !String.IsNullOrWhiteSpace(addr.Item2));
            }
            // Reached when the server is not an absolute URI. The format receives the server as
            // {0} and the service name as {1}.
            return EndpointTypeInformation.AllServiceTypes.Select(s =>
            {
                var stringFormat = EndpointTypeInformation.PageFormatter(s, endpointType);

                var twoPartServiceName = EndpointTypeInformation.SvcMap(s, endpointType);
                // Both parts must be non-null for the direct form; otherwise the
                // non-authentication mapping is tried.
                if (stringFormat != null && twoPartServiceName != null)
                {
                    var addr = String.Format(stringFormat, server, twoPartServiceName);
                    return new Tuple<ServiceType, String>(s, addr);
                }

                EndpointType convertedEndpointType = EndpointTypeInformation.AuthenticationToNonAuthenticationEndpointTypeMap(endpointType);
                if (convertedEndpointType != EndpointType.Invalid)
                {
                    stringFormat = EndpointTypeInformation.PageFormatter(s, convertedEndpointType);
                    twoPartServiceName = EndpointTypeInformation.SvcMap(s, convertedEndpointType);
                    var addr = String.Format(stringFormat, server, twoPartServiceName);
                    return new Tuple<ServiceType, String>(s, addr);
                }
                return new Tuple<ServiceType, String>(s, string.Empty);
            }).Where(addr => !String.IsNullOrWhiteSpace(addr.Item2));
        }

        /// <summary>
        /// Any string the Uri constructor rejects yields null, including a relative string such as
        /// a bare host name. That sends GetPageAddresses to its format-string branch.
        /// </summary>
        public static Uri TryGetURIFromString(string uriString)
        {
            Uri uri;
            try
            {
                uri = new Uri(uriString);
            }
            catch (Exception)
            {
                return null;
            }
            return uri;
        }

        /// <summary>
        /// Reads the whole stream and returns the text of the first title element, or null. The
        /// match is case-sensitive on the tags and does not span line breaks. Example:
        /// "&lt;title&gt;Service Unavailable&lt;/title&gt;" gives "Service Unavailable".
        /// </summary>
        private static String GetTitleFromPageStream(Stream respStream)
        {
            string content = new StreamReader(respStream).ReadToEnd();
            var regex = new Regex("<title>(.+)</title>");
            var match = regex.Match(content);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return null;
        }
    }
}
