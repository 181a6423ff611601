using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	/// <summary>
	/// Typed store for scripts that also runs saved scripts and reads their input definitions.
	/// </summary>
	public class RelativityScriptRepository : GenericRepository<RelativityScript>
	{
		internal RelativityScriptRepository(IRSAPIClient artifactManager)
			: base(artifactManager)
		{ }

		/// <summary>
		/// Call a RelativityScript that has already been saved in Relativity.
		/// </summary>
		/// <param name="script">The type-safe instance that represents the Script to run.</param>
		/// <param name="inputs">A list of parameters to pass to the Script for execution.</param>
		/// <returns>The output from the script.</returns>
		/// <exception cref="System.ArgumentNullException">Thrown when the 'script' parameter is null or does not have a valid ArtifactID</exception>
		public RelativityScriptResult ExecuteRelativityScript(RelativityScript script, List<RelativityScriptInput> inputs)
		{
			if (script == null)
			{
				throw new ArgumentNullException("script");
			}

			// Only an ID of zero is rejected here; negative IDs are passed on to the client.
			if (script.ArtifactID == 0)
			{
				throw new ArgumentNullException("script.ArtfactID");
			}

			// Both script calls use a fresh options object with strict mode on, built from the
			// client, rather than shared options.
			APIOptions options = CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			return this.ArtifactManager.ExecuteRelativityScript(options, script.ArtifactID, inputs);
		}

		/// <summary>
		/// Retrieves the input definition of the script.
		/// </summary>
		/// <param name="script">The type-safe instance that represents the Script to run.</param>
		public List<RelativityScriptInputDetails> GetRelativityScriptInputs(RelativityScript script)
		{
			if (script == null)
			{
				throw new ArgumentNullException("script");
			}
			// Zero means the script was never saved or loaded, so there is no ID to look up inputs
			// by.
			if (script.ArtifactID == 0)
			{
				throw new ArgumentNullException("script.ArtifactID");
			}

			APIOptions options = CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			return this.ArtifactManager.GetRelativityScriptInputs(options, script.ArtifactID);
		}
	}
}
