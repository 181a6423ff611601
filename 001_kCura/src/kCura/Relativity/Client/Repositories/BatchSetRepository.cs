using System;

using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Provides methods to read, edit and manage batches
    /// </summary>
    public class BatchSetRepository : GenericRepository<BatchSet>
    {
        internal BatchSetRepository(IRSAPIClient artifactManager) : base(artifactManager)
        {
        }

        /// <summary>
        /// Creates batches with the parameters set in a BatchSet
        /// </summary>
        /// <param name="batchSet">The BatchSet with the parameters used to create the batches</param>
        /// <param name="monitorProcess">Not used; the call returns once the asynchronous process has been started</param>
        /// <returns>The results of starting the process</returns>
        public ProcessOperationResult CreateBatchesAsync(BatchSet batchSet, bool monitorProcess = true)
        {
            if (batchSet == null)
            {
                throw new ArgumentNullException("batchSet");
            }

            // The options are created fresh for each call, so changes to the client's shared
            // options made after this point don't affect the request.
            var apiOptions = CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
            // Unlike the purge call, a zero ArtifactID is not rejected here and goes straight to
            // the service.
            return this.ArtifactManager.CreateBatchesForBatchSetAsync(apiOptions, batchSet.ArtifactID);
        }

        /// <summary>
        /// Purges a batch set and all it's child batches
        /// </summary>
        /// <param name="batchSet">The BatchSet to be purged</param>
        /// <param name="monitorProcess">Not used; the call returns once the asynchronous process has been started</param>
        /// <returns>The results of starting the process</returns>
        public ProcessOperationResult PurgeBatchesAsync(BatchSet batchSet, bool monitorProcess = true)
        {
            if (batchSet == null)
            {
                throw new ArgumentNullException("batchSet");
            }

            // Zero means the batch set has never been saved, so there is nothing to purge.
            if (batchSet.ArtifactID == 0)
            {
                throw new ArgumentException("batchSet.ArtifactID is 0");
            }

            var apiOptions = CreateNewAPIOptionsWithStrictModeTrue(ArtifactManager);

            return this.ArtifactManager.PurgeBatchesOfBatchSetAsync(apiOptions, batchSet.ArtifactID);
        }
    }
}
