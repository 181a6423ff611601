/*
 * Wraps one SqlConnection for running SQL against the master and workspace databases, optionally
 * inside a transaction. Outside a transaction, each Execute method opens the connection on demand
 * and closes it in its finally block. After BeginTransaction, the connection stays open and every
 * command joins the transaction until CommitTransaction or RollbackTransaction closes it. Every
 * execution failure is rethrown as an Exception whose message holds the SQL text and whose inner
 * exception is the original error.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Threading;
using kCura.EventHandler.CustomAttributes;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;

namespace kCura.EventHandler
{
    /// <summary>
    /// Encapsulates information regarding a connection to the related Relativity SQL database.
    /// </summary>
    public class DatabaseConnection : MarshalByRefObject
    {
        #region " Private Variables "

        private SqlConnection _connection;
        /// <summary>
        /// Non-null exactly between BeginTransaction and CommitTransaction or RollbackTransaction;
        /// ReleaseConnection and every command read it.
        /// </summary>
        private SqlTransaction _transaction;
        private String _masterDbLocation;
        /// <summary>
        /// Maps a workspace artifact ID to the name of the server that holds its database; only
        /// GetCaseDatabasePrependString reads it.
        /// </summary>
        private Hashtable _appCache;
        #endregion

        #region " Constructors "

        public DatabaseConnection(string connection, string masterDbLocation, Hashtable dbLocationCache)
        {
            this._connection = new SqlConnection(connection);
            this._masterDbLocation = masterDbLocation;
            this._appCache = dbLocationCache;
        }

        #endregion

        #region " Private Methods "

        private SqlConnection GetConnection()
        {
            // Only a Closed connection is reopened; a connection already open for a transaction is
            // returned as it is.
            if (this._connection.State == ConnectionState.Closed) {
                this._connection.Open();
            }
            return this._connection;
        }


        private SqlTransaction GetTransaction()
        {
            return this._transaction;
        }


        private void SetCommandTimeout(SqlCommand command, int timeoutValue)
        {
            // Zero or negative values, including the default of -1, keep the SqlCommand default of
            // 30 seconds, so zero does not mean no limit here.
            if (timeoutValue > 0) {
                command.CommandTimeout = timeoutValue;
            }
        }


        private void SetParameters(SqlCommand command, SqlParameter[] parameters)
        {
            // Null means no parameters. ADO.NET refuses to add a parameter already owned by
            // another command, so the same SqlParameter objects cannot be passed to a second call.
            if (parameters == null)
                return;
            foreach (SqlParameter parameter in parameters) {
                command.Parameters.Add(parameter);
            }
        }


        private void ReleaseConnection()
        {
            // Closing is skipped while a transaction is open, because closing would end the
            // transaction and later commands need the same connection.
            if (this._transaction == null) {
                this._connection.Close();
            }
        }

        #endregion

        #region " Public Methods "

        /// <summary>
        /// Opens a new SQL connection and initiates a new transaction.
        /// </summary>
        public void BeginTransaction()
        {
            // Calls Open directly, so it throws if the connection is already open, for example
            // while a transaction is already running.
            this._connection.Open();
            this._transaction = this._connection.BeginTransaction();
        }


        /// <summary>
        /// Commits the transaction associated with this SQL connection.
        /// </summary>
        public void CommitTransaction()
        {
            // Requires a prior BeginTransaction, or _transaction is null and this throws. Clearing
            // the field before Close restores the open-per-call behaviour.
            this._transaction.Commit();
            this._transaction = null;
            this._connection.Close();
        }


        /// <summary>
        /// Rollback the transaction associated with this SQL Connection.
        /// </summary>
        public void RollbackTransaction()
        {
            // Also requires an active transaction; afterwards BeginTransaction can start a new
            // one.
            this._transaction.Rollback();
            this._transaction = null;
            this._connection.Close();
        }


        /// <summary>
        /// Returns a database prepend that is used when querying the EDDS workspace database.
        /// </summary>
        /// <param name="appID">The ArtifactID of the Workspace.</param>
        public string GetCaseDatabasePrependString(int appID)
        {
            return GetCaseDatabasePrependString(appID, true);
        }


        /// <summary>
        /// Returns a database prepend that is used when querying the EDDS workspace database.
        /// </summary>
        /// <param name="appID">The ArtifactID of the Workspace.</param>
        /// <param name="useSchemaName">Boolean value that indicates whether or not you are using schemas in the database prepend.</param>
        public string GetCaseDatabasePrependString(int appID, bool useSchemaName)
        {
	        // Throws if appID is missing from the cache, because the Hashtable returns null and
	        // ToString is called on it.
	        string databaseLocation = this._appCache[appID].ToString();
	        string dbPrepend;
            // Server names are compared case-insensitively. Example: appID 1015024 on server SQLB,
            // through a connection to sqla, gives [SQLB].[EDDS1015024].[EDDSDBO]. On the
            // connection's own server it gives [EDDS1015024].[EDDSDBO]., and with useSchemaName
            // false the [EDDSDBO]. part is left off.
            if (string.Compare(databaseLocation.ToLower(), this._connection.DataSource.ToLower(), StringComparison.Ordinal) != 0) {
                dbPrepend = string.Format("[{0}].[{1}].", databaseLocation, "EDDS" + Conversions.ToString(appID));
            }
            else {
                dbPrepend = string.Format("[{0}].", "EDDS" + Conversions.ToString(appID));
            }
            if (useSchemaName)
	            dbPrepend += "[EDDSDBO].";
	        return dbPrepend;
        }


        /// <summary>
        /// Returns a datbase perpend that is used when querying the EDDS database.
        /// </summary>
        public string GetMasterPrependString()
        {
            return GetMasterPrependString(true);
        }


        /// <summary>
        /// Returns a datbase perpend that is used when querying the EDDS database.
        /// </summary>
        /// <param name="useSchemaName">Boolean value indicating whether or not to use schemas in the database prepend.</param>
        public string GetMasterPrependString(bool useSchemaName)
        {
	        string dbPrepend;
            // Same rule as the workspace prepend, but with the fixed database EDDS: a master on
            // another server gives [server].[EDDS].[EDDSDBO]., and on the same server
            // [EDDS].[EDDSDBO].
            if (string.Compare(this._masterDbLocation.ToLower(), this._connection.DataSource.ToLower(), StringComparison.Ordinal) != 0) {
                dbPrepend = string.Format("[{0}].[{1}].", this._masterDbLocation, "EDDS");
            }
            else {
                dbPrepend = string.Format("[{0}].", "EDDS");
            }
	        if (useSchemaName)
		        dbPrepend += "[EDDSDBO].";
	        return dbPrepend;
        }


        /// <summary>
        /// Executes a SQL statement and returns the number of rows affected in the database.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement to execute.</param>
        /// <param name="parameters">Parameters to use in the SQL statement.</param>
        /// <param name="timeoutValue">Timeout value in seconds for the SQL statement.</param>
        public int ExecuteNonQuery(string sqlStatement, SqlParameter[] parameters = null, int timeoutValue = -1)
        {
            try {
                SqlCommand command = this.GetConnection().CreateCommand();
                // Null outside a transaction; inside one it must be set, or SqlClient rejects the
                // command.
                command.Transaction = this.GetTransaction();
                // run the equivalent of "SET XACT_ABORT ON" to emulate the behavior of throwing an error on any kind of faulty SQL we might encounter
                command.CommandText = "SET XACT_ABORT ON";
                // This first execution uses the default timeout and no parameters, and the setting
                // stays in force for the connection's session, including later commands in a
                // transaction.
                command.ExecuteNonQuery();
                command.CommandText = sqlStatement;
                this.SetCommandTimeout(command, timeoutValue);
                this.SetParameters(command, parameters);
                try {
                    // Error 8622 is handled outside the deadlock retry, so the rewritten statement
                    // gets its own fresh set of deadlock retries.
                    return this.ExecuteNonQueryWaitForDeadlocks(command);
                }
                catch (SqlException ex) {
                    if (ex.Number == 8622) {
                        // query processor could not produce a query plan. most likely a query hint with a join that can't be hashed
                        // let's remove the query hint and try again...
                        command.CommandText = command.CommandText.Replace("option (hash join)", "");
                        return this.ExecuteNonQueryWaitForDeadlocks(command);
                    }
                    else {
                        throw;
                    }
                }
            }
            catch (Exception ex) {
                // Wraps every failure, including SqlException, so callers must inspect
                // InnerException to see the SQL error number.
                throw new Exception("SQL Statement Failed:" + Environment.NewLine + sqlStatement, ex);
            }
            finally {
                this.ReleaseConnection();
            }
        }


        /// <summary>
        /// Executes a SQL statement and returns the results.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement to execute.</param>
        /// <param name="parameters">Parameters to use in the SQL statement.</param>
        /// <param name="timeoutValue">Timeout value in seconds for the SQL statement.</param>
        public DataSet ExecuteAsDataSet(string sqlStatement, SqlParameter[] parameters = null, int timeoutValue = -1)
        {
            if (parameters == null)
                parameters = new SqlParameter[] { };
            try {
                SqlCommand command = this.GetConnection().CreateCommand();
                command.Transaction = this.GetTransaction();
                command.CommandText = sqlStatement;
                this.SetCommandTimeout(command, timeoutValue);
                this.SetParameters(command, parameters);
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                DataSet dataSet = new DataSet();
                // Fill finds the connection already open and leaves it open, and the finally block
                // closes it when no transaction is active; each result set becomes one table of
                // the DataSet.
                adapter.Fill(dataSet);
                return dataSet;
            }
            catch (Exception ex) {
                throw new Exception("SQL Statement Failed:" + Environment.NewLine + sqlStatement, ex);
            }
            finally {
                this.ReleaseConnection();
            }
        }


        /// <summary>
        /// Executes a SQL statement and returns the first column value of the first row.
        /// </summary>
        /// <param name="sqlStatement">The SQL statement to execute.</param>
        /// <param name="parameters">Parameters to use in the SQL statement.</param>
        /// <param name="timeoutValue">Timeout value in seconds for the SQL statement.</param>
        public object ExecuteAsScalar(string sqlStatement, SqlParameter[] parameters = null, int timeoutValue = -1)
        {
            if (parameters == null)
                parameters = new SqlParameter[] { };
            try {
                SqlCommand command = this.GetConnection().CreateCommand();
                command.Transaction = this.GetTransaction();
                command.CommandText = sqlStatement;
                this.SetCommandTimeout(command, timeoutValue);
                this.SetParameters(command, parameters);
                // Returns null when there are no rows and DBNull.Value when the first cell is
                // NULL. Unlike ExecuteNonQuery, reads get no deadlock retry and no XACT_ABORT
                // setting.
                return command.ExecuteScalar();
            }
            catch (Exception ex) {
                throw new Exception("SQL Statement Failed:" + Environment.NewLine + sqlStatement, ex);
            }
            finally {
                this.ReleaseConnection();
            }
        }


        /// <summary>
        /// Handles any deadlock conditions that occur when executing non-queries.
        /// </summary>
        private int ExecuteNonQueryWaitForDeadlocks(SqlCommand command)
        {
            // Counts retries, not attempts: three retries allow four executions in total before
            // the error is rethrown.
            int deadlockCount = 0;
            while (true) {
                try {
                    return command.ExecuteNonQuery();
                }
                catch (SqlException ex) {
                    int errorNumber = ex.Number;
                    // Only the error numbers in this list are retried; any other SqlException
                    // leaves at once, and non-SQL exceptions are not caught here.
                    if (errorNumber == 1205 || errorNumber == 2755 || errorNumber == 3635 || errorNumber == 3928 || errorNumber == 5231
                       || errorNumber == 5252 || errorNumber == 17888) {
                        if (deadlockCount < 3) {
                            deadlockCount++;
                            // Joining the current thread with a timeout just blocks it for 50
                            // milliseconds, so the worst case adds about 150 milliseconds of
                            // waiting.
                            Thread.CurrentThread.Join(50);
                        }
                        else {
                            throw;
                        }
                    }
                    else {
                        throw;
                    }
                }
            }
        }


        #endregion

    }
}
