/*
 * Builds a client for an endpoint and authentication type; the settings argument is optional and
 * defaults to null.
 */
using System;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Gets an instance of self that is able to communicate with Relativity.
	/// </summary>
	internal interface IRSAPIClientFactory
	{
		IRSAPIClient GetRSAPIClient( Uri endpointUri, AuthenticationType authenticationType, RSAPIClientSettings rsapiClientSettings = null );
	}
}
