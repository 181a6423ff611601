/*
 * Maps workspace artifact IDs to the name of the resource server hosting each workspace, and keeps
 * the answers in one process-wide instance. The server name comes from a SQL query joining Case to
 * ResourceServer. Lookups enter through AppLocation, which takes a lock and empties the whole
 * dictionary once the timeout has passed since the last refresh. It then answers from the
 * dictionary, or queries the database and stores the result. The injecting constructor, the
 * setters and the virtual query method let callers replace the dictionary, the refresh state and
 * the database access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using kCura.Data.RowDataGateway;

namespace Relativity.CustomPages
{
    public class AppCache
    {
        /// <summary>
        /// Lifetime of the whole cache, 30 seconds by default; the clock starts when the instance
        /// is created, so the first flush can come 30 s after that.
        /// </summary>
        private int _cacheTimeoutMilliseconds = 30000;
        private DateTime _lastRefresh = DateTime.Now;

        #region "Public Methods"

        public static AppCache Instance
        {
            get { return _lazySingleton.Value; }
        }

        protected internal IDictionary<int, string> DBCache
        {
            get
            {
                if (_cacheDictionary == null)
                {
                    _cacheDictionary = new Dictionary<int, string>();
                }
                return _cacheDictionary;
            }
        }

        protected internal void SetLastRefreshTime(DateTime lastRefresh)
        {
            _lastRefresh = lastRefresh;
        }

        protected internal void SetCacheTimeout(int cacheTimeout)
        {
            _cacheTimeoutMilliseconds = cacheTimeout;
        }

        #endregion

        #region "Private and Protected Methods"

        private AppCache()
        {
        }

        protected internal AppCache(IDictionary<int, string> cacheDictionary)
        {
            _cacheDictionary = cacheDictionary;
        }

        protected internal string AppLocation(int appArtifactID)
        {
            return RetrieveDBLocation(appArtifactID);
        }

        private string RetrieveDBLocation(int appArtifactID)
        {
            string retStr = null;
            lock (_lockObject)
            {
                // check if need to clear the cache list
                if (DateTime.Now.Subtract(_lastRefresh).TotalMilliseconds > _cacheTimeoutMilliseconds)
                {
                    // The test above is strictly greater-than: with the 30000 ms default, a call
                    // 30 s after a refresh keeps the entries, while one at 31 s (31000 > 30000)
                    // drops every entry at once, not only the old ones.
                    DBCache.Clear();
                    _lastRefresh = System.DateTime.Now;
                }

                if (!this.DBCache.ContainsKey(appArtifactID))
                {
                    retStr = this.RetrieveWorkspaceDataFromDatabase(appArtifactID);
                    // A null result for an unknown workspace is stored as well, so later lookups
                    // return null without querying until the next flush.
                    this.DBCache.Add(appArtifactID, retStr);
                }
                else
                {
                    retStr = this.DBCache[appArtifactID];
                }
                return retStr;
            }
        }

        /// <summary>
        /// Returns the server name from the first row, or null when no case row matches the ID.
        /// </summary>
        protected internal virtual string RetrieveWorkspaceDataFromDatabase(int appArtifactID)
        {
            var context = new Context();
            string serverName = null;

            try
            {
                string query = "SELECT [ResourceServer].[Name] FROM [Case] with(nolock) JOIN [ResourceServer] with(nolock) ON [Case].[ServerID] = [ResourceServer].[ArtifactID] WHERE [Case].[ArtifactID] = @AppArtifactID";

                SqlParameter parameter = new SqlParameter("@AppArtifactID", SqlDbType.Int) { Value = appArtifactID };
                DataTable data = context.ExecuteSqlStatementAsDataTable(query, new List<SqlParameter> { parameter });

                if (data.Rows.Count > 0 && data.Rows[0][0] != null)
                {
                    serverName = Convert.ToString(data.Rows[0][0]);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs after a normal return and after the rethrow alike, so the connection is
                // released either way.
                context.ReleaseConnection();
            }
            return serverName;
        }

        /// <summary>
        /// Lazy creates the single instance on first access to Instance; its _lockObject then
        /// serializes every lookup made through it.
        /// </summary>
        private static Lazy<AppCache> _lazySingleton = new Lazy<AppCache>(() => new AppCache());
        private object _lockObject = new object();
        private IDictionary<int, string> _cacheDictionary;

        #endregion
    }
}
