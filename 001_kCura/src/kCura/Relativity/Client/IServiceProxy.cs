/*
 * Reports a proxy's default API path, metadata endpoint and, per string key, an exception recorded
 * for each endpoint type.
 */
using System;
using System.Collections.Generic;

namespace kCura.Relativity.Client
{
    internal interface IServiceProxy
    {
	    [Obsolete( "This has been deprecated." )]
	    EndpointType ActiveEndpointType { get; }
		string DefaultServiceAPIPath { get; }
	    Dictionary<string, Dictionary<EndpointType, Exception>> EndpointTypeExceptions { get; }
	    Uri MetadataEndpoint { get; }
    }
}
