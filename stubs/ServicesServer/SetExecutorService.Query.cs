// Stand-in for the platform's query and batch service (ISetExecutor), queries (Query, QuerySubset).
// Query takes the artifacts of the query's type in the workspace that meet its condition (see
// QueryConditions.cs: conditions that need the platform's search engines are refused with the query
// fault), sorts them by its Sorts, in their Order (then by artifact ID), and answers with the first
// `length` of them (all for 0) with the requested fields. When more remain, it keeps the sorted IDs
// and the fields under a new QueryToken; QuerySubset answers with `length` of them (the rest for 0)
// from the position `start` (1 is the first), read from the store as they are then.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public partial class SetExecutorService
	{
		private const string UNKNOWN_QUERY = "No query with the token '{0}' is kept.";

		private readonly Dictionary<string, QueryState> _queries = new Dictionary<string, QueryState>();

		/// <summary>
		/// A query's sorted result, kept for QuerySubset.
		/// </summary>
		private class QueryState
		{
			public int WorkspaceID;
			public List<int> ArtifactIDs;
			public List<Field> Fields;
		}

		public QueryResult Query(APIOptions apiOpt, Query queryObject, int length = 0)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new QueryFailureException(m));
				QueryConditions.Check(queryObject.Condition);
				if (queryObject.SearchProviderCondition != null)
				{
					throw QueryConditions.Refused(queryObject.SearchProviderCondition);
				}
				Dictionary<int, StoredArtifact> workspace = _store.Workspace(apiOpt.WorkspaceID);
				QueryConditions conditions = new QueryConditions(workspace, _store.Workspace(-1));
				IOrderedEnumerable<StoredArtifact> sorted = workspace.Values
					.Where(a => Store.IsOfType(workspace, a, queryObject.ArtifactTypeID, queryObject.ArtifactTypeName, queryObject.ArtifactTypeGuid) && conditions.Matches(a, queryObject.Condition))
					.OrderBy(a => 0);
				foreach (Sort sort in (queryObject.Sorts ?? new List<Sort>()).OrderBy(s => s.Order))
				{
					Func<StoredArtifact, object> key = a => QueryConditions.ValueOf(a, sort.Field, sort.Guid, sort.ArtifactID);
					IComparer<object> order = Comparer<object>.Create(QueryConditions.Order);
					sorted = sort.Direction == SortEnum.Descending ? sorted.ThenByDescending(key, order) : sorted.ThenBy(key, order);
				}
				QueryState state = new QueryState
				{
					WorkspaceID = apiOpt.WorkspaceID,
					ArtifactIDs = sorted.ThenBy(a => a.ArtifactID).Select(a => a.ArtifactID).ToList(),
					Fields = queryObject.Fields ?? new List<Field>()
				};
				string token = length > 0 && state.ArtifactIDs.Count > length ? Guid.NewGuid().ToString("N") : null;
				if (token != null)
				{
					_queries[token] = state;
				}
				return Page(state, token, 0, length);
			}
		}

		public QueryResult QuerySubset(APIOptions apiOpt, string queryToken, int start, int length)
		{
			lock (_store.Lock)
			{
				_store.RequireUser(apiOpt.Token, m => new QueryFailureException(m));
				QueryState state;
				if (queryToken == null || !_queries.TryGetValue(queryToken, out state))
				{
					throw QueryConditions.Fault(string.Format(UNKNOWN_QUERY, queryToken));
				}
				return Page(state, queryToken, start - 1, length);
			}
		}

		/// <summary>
		/// The kept result's artifacts from the index skip on, length of them (the rest for 0).
		/// </summary>
		private QueryResult Page(QueryState state, string token, int skip, int length)
		{
			Dictionary<int, StoredArtifact> workspace = _store.Workspace(state.WorkspaceID);
			QueryResult result = new QueryResult { Success = true, QueryToken = token, TotalCount = state.ArtifactIDs.Count };
			IEnumerable<int> ids = state.ArtifactIDs.Skip(skip);
			foreach (int id in (length > 0 ? ids.Take(length) : ids).Where(workspace.ContainsKey))
			{
				result.QueryArtifacts.Add(DataManipulationService.ToArtifact(state.WorkspaceID, workspace[id], state.Fields));
			}
			return result;
		}
	}
}
