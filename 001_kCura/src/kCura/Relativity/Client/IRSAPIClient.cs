using System;
using kCura.Relativity.Client.Repositories;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Provides a generic interface for accessing the Relativity Services API.
	/// </summary>
	public interface IRSAPIClient : global::Relativity.SDK.Services.Interfaces.IAuthentication, global::Relativity.SDK.Services.Interfaces.IDataManipulation, global::Relativity.SDK.Services.Interfaces.ISetExecutor, IFileTransferService, IProcessMonitorable, IDisposable
	{
		#region "Configuration/Functions"

		/// <summary>
		/// Gets or sets the type of the authentication.
		/// </summary>
		/// <value>The type of the authentication.</value>
		AuthenticationType AuthType { get; set; }

		/// <summary>
		/// Pings the URI and performs an ActiveArtifactLookup with the ArtifactID of 1.
		/// </summary>
		OperationResult ValidateEndpoint();

		/// <summary>
		/// Gets or sets the endpoint URI.
		/// </summary>
		/// <remarks>
		/// When the URI is set, the IRSAPIClient will verify the URI will be resolved for RSAPI calls, 
		/// while also determining the necessary security context to communicate with the RSAPI Web Service endpoint.
		/// </remarks>
		Uri EndpointUri { get; set; }
		
		/// <summary>
		/// Gets or sets the options to use when querying Relativity via the RSAPI.
		/// </summary>
		APIOptions APIOptions { get; set; }

		/// <summary>
		/// Raised when a web service <see cref="Exception"/> is encountered while utilizing the RSAPI.
		/// </summary>
		event RSAPIClientServiceOperationFailedHandler RSAPIClientServiceOperationFailed;
		
		#endregion

		#region "Repositories"

		/// <summary>
		/// Gets the <see cref="RepositoryGroup"/> containing the array of repositories available to this IArtifactClient instance.
		/// </summary>
		RepositoryGroup Repositories { get; }
		
		#endregion

		#region "Service Operations"

		/// <summary>
		/// Converts a List of RelativityScriptInputDetails to a List of RelativityScriptInputs
		/// </summary>
		System.Collections.Generic.List<RelativityScriptInput> ConvertToScriptInputList(System.Collections.Generic.List<RelativityScriptInputDetails> inputDetails);

		#endregion
	}
}
