/*
 * Wraps an IRSAPIClient in a typed repository for one DTO type T, with create, read, update,
 * delete, query and mass operations. Each params-array or ID overload builds a List<T> and hands
 * it to the matching list method. The list methods convert the DTOs into requests with
 * GenericRepositoryConverters<T>, call the client, and convert the untyped result back to a typed
 * result set. Most calls get a StrictMode copy of the client's options, while MassEdit and
 * MassCreate pass the client's APIOptions as is. The *Single methods wrap one item, call the list
 * method, and turn a failed result into an APIException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using kCura.Relativity.Client.DTOs;
using Relativity.SDK.Services.Interfaces;
namespace kCura.Relativity.Client.Repositories
{
	/// <summary>
	/// The new() constraint lets the ID- and GUID-based overloads build bare T instances that carry
	/// only an identifier.
	/// </summary>
	public class GenericRepository<T> : IGenericRepository<T> where T : DTOs.Artifact, new()
	{
		internal GenericRepository(IRSAPIClient artifactManager)
		{
			this.ArtifactManager = artifactManager;
		}
		/// <summary>
		/// Every operation sends its calls through this one client, set once in the internal
		/// constructor.
		/// </summary>
		protected IRSAPIClient ArtifactManager { get; private set; }
		public WriteResultSet<T> Create(params T[] artifacts)
		{
			return this.Create(artifacts.ToList());
		}
		public ResultSet<T> Read(params T[] artifacts)
		{
			return this.Read(artifacts.ToList());
		}
		public WriteResultSet<T> Update(params T[] artifacts)
		{
			return this.Update(artifacts.ToList());
		}
		public WriteResultSet<T> Delete(params T[] artifacts)
		{
			return this.Delete(artifacts.ToList());
		}
		public ResultSet<T> Read(params int[] artifactIDs)
		{
			// Reading by ID requests every field, unlike Read(List<T>), which asks for no fields
			// when a DTO's Fields list is empty.
			return this.Read(artifactIDs.Select(id => new T { ArtifactID = id, Fields = FieldValue.AllFields }).ToList());
		}
		public WriteResultSet<T> Delete(params int[] artifactIDs)
		{
			return this.Delete(artifactIDs.Select(id => new T { ArtifactID = id }).ToList());
		}
		public ResultSet<T> Read(List<int> artifactIDs)
		{
			return this.Read(artifactIDs.Select(id => new T { ArtifactID = id, Fields = FieldValue.AllFields }).ToList());
		}
		public WriteResultSet<T> Delete(List<int> artifactIDs)
		{
			return this.Delete(artifactIDs.Select(id => new T { ArtifactID = id }).ToList());
		}
		public WriteResultSet<T> Create(List<T> artifacts)
		{
			APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			// Create passes true to TypedDTOsToArtifactRequests, as Update does, while Read and
			// Delete pass false.
			return GenericRepositoryConverters<T>.ResultSetToWriteResultSet(ArtifactManager.Create(verifiedOptions, GenericRepositoryConverters<T>.TypedDTOsToArtifactRequests(artifacts, true)));
		}
		public int CreateSingle(T artifact)
		{
			List<T> artifactList = new List<T>{artifact};
			WriteResultSet<T> writeResultSet = this.Create(artifactList);
			int artifactId = 0;

			// On success the ID comes from the first result, since exactly one artifact was
			// submitted.
			if (writeResultSet.Success)
			{
				artifactId = writeResultSet.Results[0].Artifact.ArtifactID;
			}
			else
			{
				throw new APIException(this.ParseErrorResultForSingle(writeResultSet), writeResultSet);
			}
			return artifactId;
		}
		public ResultSet<T> Read(List<T> artifacts)
		{
			// Any caller DTO whose Fields list is empty gets FieldValue.NoFields, which changes
			// the caller's own objects before the request is built.
			artifacts.ForEach(a => { if(a.Fields.Count==0){a.Fields=FieldValue.NoFields;}});
			APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			return GenericRepositoryConverters<T>.ReadResultSetToResultSet(ArtifactManager.Read(verifiedOptions, GenericRepositoryConverters<T>.TypedDTOsToArtifactRequests(artifacts, false)));
		}
		public T ReadSingle(int artifactID)
		{
			List<T> artifactList = new List<T> {new T{ ArtifactID = artifactID, Fields = FieldValue.AllFields }};
			ResultSet<T> resultSet = this.Read(artifactList);

			if (!resultSet.Success)
			{
				throw new APIException(this.ParseErrorResultForSingle(resultSet), resultSet);
			}
			T retrieved;
			// A successful read can still return zero or several matches, so only a count of
			// exactly one yields an artifact and any other count throws.
			switch (resultSet.Results.Count)
			{
				case 0:
					throw new APIException("Artifact matching that Artifact ID not found.");
				case 1:
					retrieved = resultSet.Results[0].Artifact;
					break;
				default:
					throw new APIException("More than one Artifact matching that Artifact ID found.");
			}

			return retrieved;
		}
		public T ReadSingle(Guid artifactGuid)
		{
			List<T> artifactList = new List<T> { new T { Guids = new List<Guid> { artifactGuid }, Fields = FieldValue.AllFields } };
			ResultSet<T> resultSet = this.Read(artifactList);

			if (!resultSet.Success)
			{
				throw new APIException(this.ParseErrorResultForSingle(resultSet), resultSet);
			}
			T retrieved;
			switch (resultSet.Results.Count)
			{
				case 0:
					throw new APIException("Artifact matching the Artifact GUID not found.");
				case 1:
					retrieved = resultSet.Results[0].Artifact;
					break;
				default:
					throw new APIException("More than one Artifact matching the Artifact GUID found.");
			}

			return retrieved;
		}
		protected APIOptions CreateNewAPIOptionsWithStrictModeTrue(IRSAPIClient artifactManager)
		{
			// A new APIOptions is built from the client's options with StrictMode set to true, and
			// the client's APIOptions property is not reassigned.
			return new APIOptions(artifactManager.APIOptions) {StrictMode = true};
		}
		public WriteResultSet<T> Update(List<T> artifacts)
		{
			WriteResultSet<T> writeResultSet = null;

			// Workspaces skip the generic update path and go through the client's non-public
			// IWorkspaceManager.Update implementation, found by reflection.
			if (typeof (T) == typeof (Workspace))
			{
				// The check uses the runtime type's simple name, so any client whose class is not
				// named exactly RSAPIClient is refused before reflection runs.
				if (!this.ArtifactManager.GetType().Name.Equals("RSAPIClient"))
				{
					throw new APIException("Update Workspace is not supported through the ArtifactManagerProxy.  Please use the RSAPIClient.");
				}

				// The explicit interface implementation is private, so it is found by its full
				// interface-qualified name with NonPublic | Instance binding flags.
				MethodInfo ArtifactManagerProxyUpdate = this.ArtifactManager.GetType().GetMethod("Relativity.SDK.Services.Interfaces.IWorkspaceManager.Update", BindingFlags.NonPublic | BindingFlags.Instance);

				try
				{
					writeResultSet = (WriteResultSet<T>)ArtifactManagerProxyUpdate.Invoke(this.ArtifactManager, new object[] { artifacts });
				}
				catch (TargetInvocationException tie)
				{
					// Invoke wraps whatever the target throws in a TargetInvocationException, so
					// the inner exception is rethrown with its original stack trace kept.
					ExceptionDispatchInfo.Capture(tie.InnerException).Throw();
				}
			}
			else
			{
				APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
				List<ArtifactRequest> artifactRequests = GenericRepositoryConverters<T>.TypedDTOsToArtifactRequests(artifacts,true);
				writeResultSet = GenericRepositoryConverters<T>.ResultSetToWriteResultSet(this.ArtifactManager.Update(verifiedOptions, artifactRequests));
			}
			return writeResultSet;
		}
		public void UpdateSingle(T artifact)
		{
			List<T> artifactList = new List<T> { artifact };
			WriteResultSet<T> writeResultSet = this.Update(artifactList);

			if (!writeResultSet.Success)
			{
				throw new APIException(this.ParseErrorResultForSingle(writeResultSet), writeResultSet);
			}
		}
		public WriteResultSet<T> Delete(List<T> artifacts)
		{
			WriteResultSet<T> writeResultSet = null;
			// Deletes of workspaces follow the same reflection route as Update, through
			// IWorkspaceManager.Delete.
			if (typeof(T) == typeof(Workspace))
			{
				if (!this.ArtifactManager.GetType().Name.Equals("RSAPIClient"))
				{
					throw new APIException("Delete Workspace is not supported through the ArtifactManagerProxy.  Please use the RSAPIClient.");
				}

				MethodInfo ArtifactManagerProxyDelete = this.ArtifactManager.GetType().GetMethod("Relativity.SDK.Services.Interfaces.IWorkspaceManager.Delete", BindingFlags.NonPublic | BindingFlags.Instance);

				try
				{
					writeResultSet = (WriteResultSet<T>)ArtifactManagerProxyDelete.Invoke(this.ArtifactManager, new object[] { artifacts });
				}
				catch (TargetInvocationException tie)
				{
					ExceptionDispatchInfo.Capture(tie.InnerException).Throw();
				}
			}
			else
			{
				APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
				writeResultSet = GenericRepositoryConverters<T>.ResultSetToWriteResultSet(this.ArtifactManager.Delete(verifiedOptions, GenericRepositoryConverters<T>.TypedDTOsToArtifactRequests(artifacts, false)));
			}
			return writeResultSet;
		}
		public void DeleteSingle(int artifactID)
		{
			List<T> artifactList = new List<T> { new T { ArtifactID = artifactID } };
			WriteResultSet<T> writeResultSet = this.Delete(artifactList);

			if (!writeResultSet.Success)
			{
				throw new APIException(this.ParseErrorResultForSingle(writeResultSet), writeResultSet);
			}
		}
		public void DeleteSingle(Guid artifactGuid)
		{
		    // Only the GUID is set, so the delete request identifies the artifact by GUID and
		    // leaves ArtifactID at its default.
		    List<T> artifactList = new List<T> {new T {Guids = new List<Guid> {artifactGuid}}};
		    WriteResultSet<T> writeResultSet = this.Delete(artifactList);

		    if (!writeResultSet.Success)
		    {
		        throw new APIException(this.ParseErrorResultForSingle(writeResultSet), writeResultSet);
		    }

		}
		/// <summary>
		/// Picks one message for the exception thrown by the *Single methods, using the set-level
		/// Message and the first result's Message.
		/// </summary>
		private string ParseErrorResultForSingle(object resultObject)
		{
			string strErrorMessage = string.Empty;
			string rawMessage = string.Empty;
			List<Result<T>> results;

			// The test compares exact runtime types, so any object that is not exactly
			// WriteResultSet<T> is cast to ResultSet<T>.
			if (resultObject.GetType() == typeof(WriteResultSet<T>))
			{
				rawMessage = ((WriteResultSet<T>)resultObject).Message;
				results = ((WriteResultSet<T>)resultObject).Results;
			}
			else
			{
				rawMessage = ((ResultSet<T>)resultObject).Message;
				results = ((ResultSet<T>)resultObject).Results;
			}

			// With no results, the set message is used, or "Unknown Error." when that message is
			// null or empty.
			if (!results.Any())
			{
				if (!string.IsNullOrEmpty(rawMessage))
				{
					strErrorMessage = rawMessage;
				}
				else
				{
					strErrorMessage = "Unknown Error.";
				}
			}
			else
			{
				// With results, the first result's message wins when it has text. For example, set
				// "Batch failed" with result "" gives "Batch failed", set "" with result "Field
				// missing" gives "Field missing", and both empty gives "Unknown Error.".
				if (string.IsNullOrEmpty(rawMessage) && string.IsNullOrEmpty(results[0].Message))
				{
					strErrorMessage = "Unknown Error.";
				}
				else if (!string.IsNullOrEmpty(rawMessage) && string.IsNullOrEmpty(results[0].Message))
				{
					strErrorMessage = rawMessage;
				}
				else
				{
					strErrorMessage = results[0].Message;
				}
			}
			return strErrorMessage;
		}
		public QueryResultSet<T> Query(Query<T> query, int length = 0)
		{

			// A null or empty field list is replaced with NoFields on the caller's Query object
			// before it is converted.
			if (query.Fields == null || query.Fields.Count==0)
			{
				query.Fields = FieldValue.NoFields;
			}
			APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			// The client is cast to ISetExecutor for this call, and length, which defaults to 0,
			// is passed through unchanged.
			return GenericRepositoryConverters<T>.QueryResultToQueryResultSet(((ISetExecutor)ArtifactManager).Query(verifiedOptions, GenericRepositoryConverters<T>.GenericQueryToQuery(query),length));
		}

		/// <summary>
		/// Fetches a further window of an earlier query, identified by its token, starting at start
		/// and returning up to length items.
		/// </summary>
		public QueryResultSet<T> QuerySubset(string queryToken, int start, int length)
		{
			APIOptions verifiedOptions = this.CreateNewAPIOptionsWithStrictModeTrue(this.ArtifactManager);
			return GenericRepositoryConverters<T>.QueryResultToQueryResultSet(ArtifactManager.QuerySubset(verifiedOptions, queryToken, start, length));
		}

		public WriteResultSet<T> MassEdit(T templateArtifact, List<int> artifactIDs)
		{
			 // Builds one request from the template DTO and sends it with the list of target IDs,
			 // using the client's own APIOptions rather than a StrictMode copy.
			 return GenericRepositoryConverters<T>.MassEditResultToWriteResultSet(this.ArtifactManager.MassEdit(this.ArtifactManager.APIOptions,
				 GenericRepositoryConverters<T>.TypedDTOToArtifactRequest(templateArtifact, true), artifactIDs));
		}

		public WriteResultSet<T> MassCreate(T templateArtifact, List<T> artifacts)
		{
			// Sends the template and the per-item requests in one MassCreate call, and this call
			// also uses the client's APIOptions as is.
			return GenericRepositoryConverters<T>.MassCreateResultToWriteResultSet(this.ArtifactManager.MassCreate(this.ArtifactManager.APIOptions,
				GenericRepositoryConverters<T>.TypedDTOToArtifactRequest(templateArtifact, true),
				GenericRepositoryConverters<T>.TypedDTOsToArtifactRequests(artifacts, true)));
		}
	}
}
