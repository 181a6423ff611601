using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client.DTOs;

namespace kCura.Relativity.Client.Repositories
{
	/// <summary>
	/// This interface describes a repository that has generic methods to 
	/// Create, Read, Update, Delete, and Query DTO Artifacts.
	/// </summary>
	/// <typeparam name="T">
	/// This is a generic parameter that must be a DTO object.
	/// </typeparam>
	public interface IIGenericRepository<T> where T : DTOs.Artifact, new()
	{
		#region "Inherited from relativity"

		/// <summary>
		/// Passes an array of artifacts to be created on the server.
		/// </summary>
		/// <param name="artifacts">
		/// An array of Artifacts to create on the server.
		/// This is a param array.
		/// </param>
		/// <returns>
		/// A struct with a DTOs.
		/// </returns>
		WriteResultSet<T> Create(params T[] artifacts);

		/// <param name="artifacts">An array of artifacts with either Name and ArtifactTypeID or ArtifactID populated.</param>
		ResultSet<T> Read(params T[] artifacts);

		/// <summary>
		/// Passes an array of artifacts to be updated on the server.
		/// </summary>
		/// <param name="artifacts">
		/// An array of Artifacts to update on the server.
		/// This is a param array.
		/// </param>
		/// <returns>
		/// A struct with a DTOs.
		/// </returns>
		WriteResultSet<T> Update(params T[] artifacts);

		/// <summary>
		/// Passes an array of artifacts to be deleted on the server.
		/// </summary>
		/// <param name="artifacts">
		/// An array of Artifacts to delete on the server.
		/// This is a param array.
		/// </param>
		/// <returns>
		/// A struct with a DTOs.
		/// </returns>
		WriteResultSet<T> Delete(params T[] artifacts);

		/// <summary>
		/// Read on an ArtifactTypeID of 0 will fill the DTOs metadata with Object Types
		/// </summary>
		ResultSet<T> Read(params Int32[] artifactIDs);

		WriteResultSet<T> Delete(params Int32[] artifactIDs);
		ResultSet<T> Read(List<int> artifactIDs);
		WriteResultSet<T> Delete(List<int> artifactIDs);

		#region Generic Lists

		WriteResultSet<T> Create(List<T> artifacts);
		ResultSet<T> Read(List<T> artifacts);
		WriteResultSet<T> Update(List<T> artifacts);
		WriteResultSet<T> Delete(List<T> artifacts);

		#endregion "Generic Lists"

		/// <summary>
		/// Passes a Query to the server which will run the query and return the results in the form of a QueryResult struct.
		/// </summary>
		/// <param name="query">
		/// An instance of a Query struct with the following members filled:
		/// ArtifactTypeName
		/// </param>
		/// <returns>
		/// A struct with a QueryResult.
		/// </returns>
		QueryResultSet<T> Query(Query<T> query, int length = 0);

		/// <summary>
		/// Passes a query token, a start position and a length to the server which will return a subset of items from
		/// a query run previously with caching flag turned on.
		/// </summary>
		/// <param name="queryToken">
		/// The token returned by the previously run query.
		/// </param>
		/// <returns>A struct with QueryResults.</returns>
		QueryResultSet<T> QuerySubset(String queryToken, Int32 start, Int32 length);

		#endregion "Inherited from relativity"

		WriteResultSet<T> MassEdit(T templateArtifact, List<int> artifactIDs);

		WriteResultSet<T> MassCreate(T templateArtifact, List<T> artifacts);
	}
}
