using System.Collections.Generic;

using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read and manage choices
    /// </summary>
    public class ChoiceRepository : GenericRepository<DTOs.Choice>
    {
        /// <summary>
        /// Adds only the admin choice type lookup to the generic repository behaviour.
        /// </summary>
        internal ChoiceRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }

        /// <summary>
        /// Gets the admin choice types available for user by querying same from Relativity
        /// </summary>
        /// <param name="apiOpt">The API options to use for the request</param>
        /// <returns>A list of the available admin choices and their corresponding artifacts</returns>
        public Dictionary<AdminChoice, int> GetAdminChoiceTypes(APIOptions apiOpt)
        {
            // The caller's options are passed through unchanged rather than replaced with new
            // strict-mode options.
            return this.ArtifactManager.GetAdminChoiceTypes(apiOpt);
        }
    }
}
