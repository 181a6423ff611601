using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
    /// <summary>
    /// Generically interfaced set of CRUD operations which are exposed by all data managing repositories
    /// </summary>
    public interface IGenericRepository<T> where T : DTOs.Artifact, new()
    {
        /// <summary>
        /// Inserts a new record of type T
        /// </summary>
        /// <param name="artifacts">array of artifacts to create</param>
        /// <returns>Returns a WriteResultSet of type T of the created record(s)</returns>
        WriteResultSet<T> Create(params T[] artifacts);

        /// <summary>
        /// Inserts a new record of type T
        /// </summary>
        /// <param name="artifact">Artifact to create</param>
        /// <returns>Returns the new created artifact's ArtifactID.</returns>
        int CreateSingle(T artifact);

        /// <summary>
        /// Returns existing records of type T
        /// </summary>
        /// <param name="artifacts">array of artifacts to retrieve</param>
        /// <returns>result set of artifacts</returns>
        /// <remarks>The artifacts in the retrieved result set will match the type and order of the input list.</remarks>
        ResultSet<T> Read(params T[] artifacts);

        /// <summary>
        /// Returns the artifacts that match the list of artifact ids.
        /// </summary>
        /// <param name="artifactIDs">List of artifact ids to retrieve.</param>
        /// <returns>Result set containing the artifacts.</returns>
        ResultSet<T> Read(params int[] artifactIDs);

        /// <summary>
        /// Returns the artifacts that match the list of artifact ids.
        /// </summary>
        /// <param name="artifactIDs">List of artifact ids to retrieve.</param>
        /// <returns>Result set containing the artifacts.</returns>
        ResultSet<T> Read(List<int> artifactIDs);

        /// <summary>
        /// Returns the artifact that matches the artifact id.
        /// </summary>
        /// <param name="artifactID">Artifact id to retrieve.</param>
        /// <returns>The artifact.</returns>
        T ReadSingle(int artifactID);

        /// <summary>
        /// Returns the artifact that matches the artifact guid.
        /// </summary>
        /// <param name="artifactGuid">Artifact guid to retrieve.</param>
        /// <returns>The artifact.</returns>
        T ReadSingle(Guid artifactGuid);

        /// <summary>
        /// Creates/updates artifacts based on whether the artifact exists. Will not update an artifact unless the IsUpdated flag of the artifact is set.
        /// </summary>
        /// <param name="artifacts">The artifacts to update.</param>
        /// <returns>a result set of type T</returns>
        WriteResultSet<T> Update(params T[] artifacts);

        /// <summary>
        /// Creates/updates an artifact based on whether the artifact exists. Will not update an artifact unless the IsUpdated flag of the artifact is set.
        /// </summary>
        /// <param name="artifact">Single artifact to update.</param>
        void UpdateSingle(T artifact);

        /// <summary>
        /// Deletes the specified artifacts.
        /// </summary>
        /// <param name="artifacts">The artifacts.</param>
        WriteResultSet<T> Delete(params T[] artifacts);

        /// <summary>
        /// Deletes the specified artifacts by artifact id.
        /// </summary>
        /// <param name="artifactIDs">Ids of the artifacts to delete.</param>
        /// <returns>Write results of artifacts deleted.</returns>
        WriteResultSet<T> Delete(params int[] artifactIDs);

        /// <summary>
        /// Deletes the specified artifacts by artifact id.
        /// </summary>
        /// <param name="artifactIDs">Ids of the artifacts to delete.</param>
        /// <returns>Write results of artifacts deleted.</returns>
        WriteResultSet<T> Delete(List<int> artifactIDs);

        /// <summary>
        /// Deletes a single artifact by artifact id.
        /// </summary>
        /// <param name="artifactID">ID of the artifact to delete.</param>
        void DeleteSingle(int artifactID);

        /// <summary>
        /// Deletes a single artifact by artifact guid.
        /// </summary>
        /// <param name="artifactGuid">Guid of the artifact to delete.</param>
        void DeleteSingle(Guid artifactGuid);

        /// <summary>
        /// Creates artifacts.
        /// </summary>
        /// <param name="artifacts">List of artifacts to create.</param>
        /// <returns>Write results of artifacts created.</returns>
        WriteResultSet<T> Create(List<T> artifacts);

        /// <summary>
        /// Reads specified artifacts.
        /// </summary>
        /// <param name="artifacts">List of artifacts to read.</param>
        /// <returns>Result set of artifacts read.</returns>
        ResultSet<T> Read(List<T> artifacts);

        /// <summary>
        /// Updates specified artifacts.
        /// </summary>
        /// <param name="artifacts">List of artifacts to update.</param>
        /// <returns>Write results of artifacts updated.</returns>
        WriteResultSet<T> Update(List<T> artifacts);

        /// <summary>
        /// Deletes specified artifacts.
        /// </summary>
        /// <param name="artifacts">List of artifacts to delete.</param>
        /// <returns>Write results of artifacts deleted.</returns>
        WriteResultSet<T> Delete(List<T> artifacts);

        /// <summary>
        /// Executes an artifact query.
        /// </summary>
        /// <param name="query">The artifact query to execute.</param>
        /// <param name="length">The length of total records to return.</param>
        QueryResultSet<T> Query(Query<T> query, int length = 0);

        /// <summary>
        /// Gets a subset of the query results given a token and the length of records to return.
        /// </summary>
        /// <param name="queryToken">The query token.</param>
        /// <param name="start">The position from the beginning of the results to start retrieving.</param>
        /// <param name="length">The length of total records to return.</param>
        QueryResultSet<T> QuerySubset(string queryToken, int start, int length);

        /// <summary>
        /// Edits all of the listed artifacts in an asynchronous process.
        /// </summary>
        /// <param name="templateArtifact">The artifact to edit with same exact values.</param>
        /// <param name="artifactIDs">The artifact ids to edit.</param>
        /// <returns>Write results from starting the process.</returns>
        WriteResultSet<T> MassEdit(T templateArtifact, List<Int32> artifactIDs);

        /// <summary>
        /// Creates the list of artifacts in an asynchronous process.
        /// </summary>
        /// <param name="templateArtifact">The artifact to create with many times.</param>
        /// <param name="artifacts">The artifacts that provide custom-change values for each artifact instance created.</param>
        /// <returns>Write results from starting the process.</returns>
        WriteResultSet<T> MassCreate(T templateArtifact, List<T> artifacts);
    }
}
