/*
 * Creates a fresh token for the user behind the current ASP.NET session and stores it in the
 * AuthenticationToken table. The GUID and the session ID are SHA1-hashed by Crypto. The session
 * hash finds the user in UserStatus, and only the hashed GUID is inserted, while the caller gets
 * the plain GUID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using Relativity.API;
using Relativity.CustomPages.Exceptions;

namespace Relativity.CustomPages
{
    internal class AuthenticationMgr : IAuthenticationMgr
    {
        public string GetAuthenticationToken()
        {
            string sessionId = HttpContext.Current.Session.SessionID;
            kCura.Data.RowDataGateway.Context masterDbContext = new kCura.Data.RowDataGateway.Context();
            
            string userAuthGuid = Guid.NewGuid().ToString();

            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("@userAuthGuid", Crypto.GetHashStringFromString(userAuthGuid, Encoding.Unicode)),
                new SqlParameter("@sessionId", Crypto.GetHashStringFromString(sessionId, Encoding.Unicode))
            };

            string query = string.Join(Environment.NewLine
                                        , "DECLARE @userId INT SET @userId = (SELECT TOP 1 [UserID] FROM [UserStatus] WITH (NOLOCK) WHERE [SessionToken] = @sessionId)"
                                        , "DECLARE @expirationDate DATETIME = GETUTCDATE()"
                                        , "IF @userId IS NOT NULL"
                                        , "BEGIN"
                                        , "INSERT INTO [AuthenticationToken] VALUES (@userAuthGuid, @userId, @expirationDate, 'RSapiToken')"
                                        , "END"
                                        );

            // The insert runs in a transaction that is committed only if a row was added, and is
            // rolled back on any error.
            masterDbContext.BeginTransaction();

            try
            {
                var rowsInserted = masterDbContext.ExecuteNonQuerySQLStatement(query, parameters);
                if (rowsInserted <= 0)
                {
                    // With no matching session the IF skips the insert and zero rows come back.
                    // This exception is caught just below, so callers see a wrapping Exception
                    // with it as the inner exception.
                    throw new AccessDeniedException();
                }

                masterDbContext.CommitTransaction();
            }
            catch (Exception ex)
            {
                masterDbContext.RollbackTransaction();
                throw new Exception("Failure to generate and insert authentication token into database", ex);
            }
            finally
            {
                masterDbContext.ReleaseConnection();
            }

            return userAuthGuid;
        }
    }
}
