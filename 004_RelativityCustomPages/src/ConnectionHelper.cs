using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using Relativity.API;
using Relativity.CustomPages.Exceptions;

namespace Relativity.CustomPages
{
    public sealed class ConnectionHelper
    {

        /// <summary>
        /// Gets a new instance of ICPHelper which will provide an API connection
        /// </summary>
        /// <returns>An ICPHelper object</returns>
        public static ICPHelper Helper()
        {
            return new CustomPageHelper();
        }

        /// <summary>
        /// Gets a new instance of IDBContext to query and update EDDS records
        /// </summary>
        /// <param name="workspaceID">The ID of the workspace to which this connection should point</param>
        /// <returns>An IDBContext object configured to the supplied workspace ID</returns>
        [Obsolete("DBConnection is deprecated, use Helper.GetDBContext instead.")]
        public static IDBContext DBConnection(int workspaceID)
        {
            string dbloc = AppCache.Instance.AppLocation(workspaceID);

            string appID = workspaceID == -1 ? string.Empty : workspaceID.ToString();
            string database = string.Format("EDDS{0}", appID);
            var connectionString = string.Format(kCura.Data.RowDataGateway.Config.ConnectionFormatString, dbloc, database);

            return new DBContext(new kCura.Data.RowDataGateway.Context(connectionString));
        } // end DBConnection() function - Workspace

        /// <summary>
        /// Gets a new insance of IDBContext to query and update Hyperlinked Object Manager records
        /// </summary>
        /// <returns>An IDBContext object configured to access Hyperlinked Object Manager</returns>
        [Obsolete("MasterDBConnection is deprecated, use Helper.GetDBContext instead.")]
        public static IDBContext MasterDBConnection()
        {
            // Return a connection object
            return new DBContext(new kCura.Data.RowDataGateway.Context());
        } // end DBConnection() function - Master

        protected internal string GetAuthenticationTokenInstanced(IDBContext masterDBConnection, string sessionId)
        {
            return GetAuthenticationToken(masterDBConnection, sessionId);
        }

        /// <summary>
        /// Uses the current user's Session ID to generate an authentication token for submission to the SOAP API
        /// </summary>
        /// <returns>A newly minted authentication token for the current user's session</returns>
        [Obsolete("GetAuthenticationToken is deprecated, use Helper.AuthenticationMgr.GetAuthenticationToken instead.")]
        public static string GetAuthenticationToken()
        {
            IDBContext masterDBConnection = ConnectionHelper.MasterDBConnection();
            string sessionId = HttpContext.Current.Session.SessionID;

            return GetAuthenticationToken(masterDBConnection, sessionId);
        }

        private static string GetAuthenticationToken(IDBContext masterDBConnection, string sessionId)
        {
            string userAuthGuid = Guid.NewGuid().ToString();

            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("@userAuthGuid", Crypto.GetHashStringFromString(userAuthGuid, System.Text.Encoding.Unicode)),
                new SqlParameter("@sessionId", Crypto.GetHashStringFromString(sessionId, System.Text.Encoding.Unicode))
            };

            string query = string.Join(Environment.NewLine
                                        , "DECLARE @userId INT SET @userId = (SELECT TOP 1 [UserID] FROM [UserStatus] WITH (NOLOCK) WHERE [SessionToken] = @sessionId)"
                                        , "DECLARE @expirationDate DATETIME = GETUTCDATE()"
                                        , "IF @userId IS NOT NULL"
                                        , "BEGIN"
                                        , "INSERT INTO [AuthenticationToken] VALUES (@userAuthGuid, @userId, @expirationDate, 'RSapiToken')"
                                        , "END"
                                        );

            masterDBConnection.BeginTransaction();

            try
            {
                var rowsInserted = masterDBConnection.ExecuteNonQuerySQLStatement(query, parameters);
                if (rowsInserted <= 0)
                {
                    throw new AccessDeniedException();
                }

                masterDBConnection.CommitTransaction();
            }
            catch (Exception ex)
            {
                masterDBConnection.RollbackTransaction();
                throw new Exception("Failure to generate and insert authentication token into database", ex);
            }
            finally
            {
                masterDBConnection.ReleaseConnection();
            } // end try/finally

            return userAuthGuid;
        } // end GetAuthenticationToken() function

    } //End ConnectionHelper Class
}
