/*
 * Serves as a static lookup table: for a service type and an endpoint type it yields a format
 * string for a service address and the .svc file name, and it lists the endpoint and service types
 * a caller can iterate over. Both tables are built lazily on the first read of their private
 * properties. They are cached in static fields, so PageFormatter and SvcMap share the same
 * dictionaries for the life of the process. A separate switch maps three endpoint types to a
 * counterpart that is paired with every listed service type in both tables.
 */
using kCura.Relativity.Client;
using System;
using System.Collections.Generic;

namespace Relativity.SDK.ProxyDiagnostic
{
    internal static class EndpointTypeInformation
    {
        /// <summary>
        /// Cache for the scheme table. It stays null until
        /// ServiceTypeEndpointTypeToMetadataSchemeMapping is first read, and every later
        /// PageFormatter call reuses it.
        /// </summary>
        static Dictionary<Tuple<ServiceType, EndpointType>, string> _serviceTypeToEndpointTypeToSchemeMapping;
        /// <summary>
        /// Cache for the .svc file name table. It stays null until
        /// ServiceTypeEndpointTypeToSVCAddressMapping is first read, and every later SvcMap call
        /// reuses it.
        /// </summary>
        static Dictionary<Tuple<ServiceType, EndpointType>, string> _serviceTypeEndpointTypeToSVCAddressMapping;

        /// <summary>
        /// Yields two endpoint types, HTTP and NetTCP with user name and password; the HTTPS and
        /// named-pipe user name variants are not produced. Being an iterator, it yields a fresh
        /// sequence on each enumeration.
        /// </summary>
        internal static IEnumerable<EndpointType> AllCertificateFindValueEndpointTypes
        {
            get
            {
                //The endpoints which use a user name and password
                yield return EndpointType.UserNamePasswordHTTP;
                yield return EndpointType.UserNamePasswordNetTCP;
            }
        }

        /// <summary>
        /// Yields the eight concrete endpoint types, integrated first and then user name and
        /// password; Invalid is never produced. Not every one of these is paired with every service
        /// type in the lookup tables, so combining this with AllServiceTypes gives some pairs for
        /// which PageFormatter and SvcMap return null.
        /// </summary>
        internal static IEnumerable<EndpointType> AllEndpointTypes
        {
            get
            {
                yield return EndpointType.IntegratedHTTP;
                yield return EndpointType.IntegratedHTTPS;
                yield return EndpointType.IntegratedNetNamedPipe;
                yield return EndpointType.IntegratedNetTCP;
                yield return EndpointType.UserNamePasswordHTTP;
                yield return EndpointType.UserNamePasswordHTTPS;
                yield return EndpointType.UserNamePasswordNetTCP;
                yield return EndpointType.UserNamePasswordNetNamedPipe;
            }
        }

        /// <summary>
        /// Yields the four service types that key both lookup tables.
        /// </summary>
        internal static IEnumerable<ServiceType> AllServiceTypes
        {
            get
            {
                yield return ServiceType.Authentication;
                yield return ServiceType.DataManipulation;
                yield return ServiceType.FileTransfer;
                yield return ServiceType.SetExecutor;
            }
        }

        /// <summary>
        /// Swaps an endpoint type for its counterpart with a fixed three-case switch. Any other
        /// input, including the other five concrete types, comes back as EndpointType.Invalid
        /// rather than throwing. Each of the three results is paired with all four service types
        /// from AllServiceTypes in both tables, so PageFormatter and SvcMap find an entry for any
        /// non-Invalid result.
        /// </summary>
        internal static EndpointType AuthenticationToNonAuthenticationEndpointTypeMap(EndpointType authenticationEndpointType)
        {
            EndpointType? result = null;
            switch (authenticationEndpointType)
            {
                // IntegratedHTTPS crosses over to the user name variant, while the two cases below
                // cross from user name to integrated.
                case EndpointType.IntegratedHTTPS:
                    result = EndpointType.UserNamePasswordHTTPS;
                    break;

                case EndpointType.UserNamePasswordNetTCP:
                    result = EndpointType.IntegratedNetTCP;
                    break;

                case EndpointType.UserNamePasswordNetNamedPipe:
                    result = EndpointType.IntegratedNetNamedPipe;
                    break;

                // Example: UserNamePasswordHTTP matches no case, so it returns Invalid.
                default:
                    result = EndpointType.Invalid;
                    break;
            }

            // Every branch assigns result, so reading Value here cannot throw.
            return result.Value;
        }

        /// <summary>
        /// Builds a composite format string for a service address. It takes the scheme looked up
        /// for the pair and follows it with two placeholders for the caller to fill with
        /// string.Format. Returns null when the pair has no scheme entry.
        /// </summary>
        internal static string PageFormatter(ServiceType serviceType, EndpointType endpointType)
        {
            Tuple<ServiceType, EndpointType> key = new Tuple<ServiceType, EndpointType>(serviceType, endpointType);
            // Tuple compares its items by value, so a freshly built key finds the entry that was
            // added under an equal pair.
            if (ServiceTypeEndpointTypeToMetadataSchemeMapping.ContainsKey(key))
            {
                return ServiceTypeEndpointTypeToMetadataSchemeMapping[key] + "://{0}/Relativity.Services/{1}";
            }

            // Example: (DataManipulation, IntegratedHTTPS) has no entry, so the result is null.
            return null;
        }

        /// <summary>
        /// Returns the .svc file name registered for the pair, or null when there is none. It reads
        /// a different table from PageFormatter, so the two methods can disagree on which pairs
        /// exist.
        /// </summary>
        internal static string SvcMap(ServiceType serviceType, EndpointType endpointType)
        {
            Tuple<ServiceType, EndpointType> key = new Tuple<ServiceType, EndpointType>(serviceType, endpointType);
            if (ServiceTypeEndpointTypeToSVCAddressMapping.ContainsKey(key))
            {
                return ServiceTypeEndpointTypeToSVCAddressMapping[key];
            }

            return null;
        }

        /// <summary>
        /// Lazily builds the 26-entry scheme table, with all eight endpoint types for
        /// Authentication and six for each other service. Only four scheme strings occur, chosen by
        /// transport: http, https, net.pipe and net.tcp.
        /// </summary>
        static Dictionary<Tuple<ServiceType, EndpointType>, string> ServiceTypeEndpointTypeToMetadataSchemeMapping
        {
            get
            {
                // The table is filled only while the cache is null; every later read returns the
                // same instance.
                if (_serviceTypeToEndpointTypeToSchemeMapping == null)
                {
                    _serviceTypeToEndpointTypeToSchemeMapping = new Dictionary<Tuple<ServiceType, EndpointType>, string>();
                    // Dictionary.Add throws ArgumentException on a repeated key, so listing the
                    // same pair twice here would make the first read of this property fail.
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedHTTPS), "https");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedNetTCP), "net.tcp");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordHTTPS), "https");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordNetTCP), "net.tcp");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordNetNamedPipe), "net.pipe");
                    // Non-Authentication services have no IntegratedHTTPS or
                    // UserNamePasswordNetTCP entry here, so PageFormatter returns null for those
                    // pairs.
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedNetTCP), "net.tcp");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordHTTPS), "https");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedNetTCP), "net.tcp");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordHTTPS), "https");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordNetNamedPipe), "net.pipe");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedNetTCP), "net.tcp");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordHTTP), "http");
                    _serviceTypeToEndpointTypeToSchemeMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordHTTPS), "https");
                }

                return _serviceTypeToEndpointTypeToSchemeMapping;
            }
        }

        /// <summary>
        /// Lazily builds the 29-entry .svc file name table, with all eight endpoint types for
        /// Authentication and seven for each other service. As with the scheme table, a repeated
        /// pair would make Add throw on the first read.
        /// </summary>
        static Dictionary<Tuple<ServiceType, EndpointType>, string> ServiceTypeEndpointTypeToSVCAddressMapping
        {
            get
            {
                if (_serviceTypeEndpointTypeToSVCAddressMapping == null)
                {
                    _serviceTypeEndpointTypeToSVCAddressMapping = new Dictionary<Tuple<ServiceType, EndpointType>, string>();
                    // Authentication gets a distinct file name for each of its eight endpoint
                    // types.
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedHTTP), "AuthenticationWinAuthHTTP.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedHTTPS), "AuthenticationWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedNetNamedPipe), "AuthenticationNetWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.IntegratedNetTCP), "AuthenticationNetTCPWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordHTTP), "AuthenticationForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordHTTPS), "Authentication.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordNetTCP), "AuthenticationNetTCPForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.Authentication, EndpointType.UserNamePasswordNetNamedPipe), "AuthenticationNetForms.svc");
                    // As in the scheme table, non-Authentication services have no IntegratedHTTPS
                    // entry here.
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedHTTP), "DataManipulationWinAuthHTTP.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedNetNamedPipe), "DataManipulationNetWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordNetNamedPipe), "DataManipulationNetForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.IntegratedNetTCP), "DataManipulationNetTCPWinAuth.svc");
                    // UserNamePasswordNetTCP is listed here for DataManipulation, FileTransfer and
                    // SetExecutor but not in the scheme table. For these pairs SvcMap returns a
                    // name while PageFormatter returns null.
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordNetTCP), "DataManipulationNetTCPForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordHTTP), "DataManipulationForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.DataManipulation, EndpointType.UserNamePasswordHTTPS), "DataManipulation.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedHTTP), "FileTransferWinAuthHTTP.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedNetNamedPipe), "FileTransferNetWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordNetNamedPipe), "FileTransferNetForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.IntegratedNetTCP), "FileTransferNetTCPWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordNetTCP), "FileTransferNetTCPForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordHTTP), "FileTransferForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.FileTransfer, EndpointType.UserNamePasswordHTTPS), "FileTransfer.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedHTTP), "SetExecutorWinAuthHTTP.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedNetNamedPipe), "SetExecutorNetWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordNetNamedPipe), "SetExecutorNetForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.IntegratedNetTCP), "SetExecutorNetTCPWinAuth.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordNetTCP), "SetExecutorNetTCPForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordHTTP), "SetExecutorForms.svc");
                    _serviceTypeEndpointTypeToSVCAddressMapping.Add(new Tuple<ServiceType, EndpointType>(ServiceType.SetExecutor, EndpointType.UserNamePasswordHTTPS), "SetExecutor.svc");
                }

                return _serviceTypeEndpointTypeToSVCAddressMapping;
            }
        }
    }
}
