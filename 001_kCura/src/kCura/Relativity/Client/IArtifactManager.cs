using System;
using System.Collections.Generic;
using kCura.Relativity.Client.Repositories;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Provides a generic interface for accessing the Relativity Services API.
	/// </summary>
	public interface IArtifactManager : global::Relativity.SDK.Services.Interfaces.IAuthentication, global::Relativity.SDK.Services.Interfaces.IDataManipulation, global::Relativity.SDK.Services.Interfaces.ISetExecutor, IFileTransferService, IProcessMonitorable
	{
		#region "Configuration/Functions"

		/// <summary>
		/// Gets or sets the options to use when querying Relativity via the RSAPI.
		/// </summary>
		APIOptions APIOptions { get; set; }

		/// <summary>
		/// Raised when a web service <see cref="Exception"/> is encountered while utilizing the RSAPI.
		/// </summary>
		event ServiceOperationFailedHandler ServiceOperationFailed;

		#endregion

		#region "Repositories"

		/// <summary>
		/// Gets the <see cref="RepositoryGroup"/> containing the array of repositories available to this ArtifactManager instance.
		/// </summary>
		RepositoryGroup Repositories { get; }

		#endregion

		#region "Service Operations"

		/// <summary>
		/// Gets the credentials and url.
		/// </summary>
		/// <param name="svcType">Type of the SVC.</param>
		/// <returns>ServiceInformation.</returns>
		ServiceInformation this[ServiceType svcType] { get; }

		/// <summary>
		/// Converts a List of RelativityScriptInputDetails to a List of RelativityScriptInputs
		/// </summary>
		List<RelativityScriptInput> ConvertToScriptInputList(List<RelativityScriptInputDetails> inputDetails);

		#endregion
	}

}
