// Stand-in for the platform's data access assembly (namespace kCura.Data.RowDataGateway). The
// platform runs on SQL Server, which can't be had here: this one runs on SQLite files through
// Mono.Data.Sqlite, and runs the parts' T-SQL through TSqlBatch. The master database (EDDS) and the
// connection format string for workspace databases come from the application's .config
// (appSettings); by default they are files in |DataDirectory| (the folder that the AppDomain's
// "DataDirectory" names, as ASP.NET's App_Data, else the application's folder). The master
// database holds the platform's own tables that the parts read and write, in their plainest form.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Mono.Data.Sqlite;

namespace kCura.Data.RowDataGateway
{
	public static class Config
	{
		/// <summary>{0} is the resource server's name, {1} the database's name (EDDS1234).</summary>
		public static string ConnectionFormatString
		{
			get { return ConfigurationManager.AppSettings["kCura.Data.RowDataGateway.ConnectionFormatString"] ?? "Data Source=|DataDirectory|{0}.{1}.sqlite"; }
		}

		/// <summary>The master database (EDDS).</summary>
		public static string MasterConnectionString
		{
			get { return ConfigurationManager.AppSettings["kCura.Data.RowDataGateway.ConnectionString"] ?? "Data Source=|DataDirectory|EDDS.sqlite"; }
		}
	}

	public abstract class BaseContext
	{
		private const string MasterTables = @"
			CREATE TABLE IF NOT EXISTS [User] ([ArtifactID] INT, [FirstName] TEXT, [LastName] TEXT, [EmailAddress] TEXT);
			CREATE TABLE IF NOT EXISTS [UserStatus] ([UserID] INT, [SessionToken] TEXT, [CaseArtifactID] INT, [LastUpdateDateTime] DATETIME);
			CREATE TABLE IF NOT EXISTS [AuthenticationToken] ([Token] TEXT, [UserID] INT, [ExpirationDate] DATETIME, [Purpose] TEXT);
			CREATE TABLE IF NOT EXISTS [Case] ([ArtifactID] INT, [ServerID] INT);
			CREATE TABLE IF NOT EXISTS [ResourceServer] ([ArtifactID] INT, [Name] TEXT);";

		private readonly SqliteConnection _connection;
		private readonly bool _master;
		private SqliteTransaction _transaction;

		protected BaseContext(string connectionString)
		{
			_connection = new SqliteConnection(connectionString);
			_master = connectionString == Config.MasterConnectionString;
		}

		public string Database
		{
			get { return new SqliteConnectionStringBuilder(_connection.ConnectionString).DataSource; }
		}

		public string ServerName
		{
			get { return Environment.MachineName; }
		}

		public SqlConnection GetConnection()
		{
			throw new NotSupportedException("The stand-in holds a SQLite connection, not a SQL Server one.");
		}

		public SqlTransaction GetTransaction()
		{
			throw new NotSupportedException("The stand-in holds a SQLite transaction, not a SQL Server one.");
		}

		public void BeginTransaction()
		{
			Open();
			_transaction = _connection.BeginTransaction();
		}

		public void CommitTransaction()
		{
			_transaction?.Commit();
			_transaction = null;
		}

		public void RollbackTransaction()
		{
			_transaction?.Rollback();
			_transaction = null;
		}

		public void ReleaseConnection()
		{
			RollbackTransaction();
			_connection.Close();
		}

		public void Cancel()
		{
		}

		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement)
		{
			return ExecuteSqlStatementAsDataTable(sqlStatement, null);
		}

		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			DataSet set = ExecuteSqlStatementAsDataSet(sqlStatement, parameters);
			return set.Tables.Count > 0 ? set.Tables[set.Tables.Count - 1] : new DataTable();
		}

		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement)
		{
			return ExecuteSqlStatementAsDataSet(sqlStatement, null);
		}

		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return Run(sqlStatement, parameters).Results;
		}

		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement)
		{
			return ExecuteSqlStatementAsScalar<T>(sqlStatement, null);
		}

		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			DataSet set = ExecuteSqlStatementAsDataSet(sqlStatement, parameters);
			object value = set.Tables.Count > 0 && set.Tables[0].Rows.Count > 0 ? set.Tables[0].Rows[0][0] : null;
			return value == null || value is DBNull ? default(T) : (T)Convert.ChangeType(value, typeof(T));
		}

		public int ExecuteNonQuerySQLStatement(string sqlStatement)
		{
			return ExecuteNonQuerySQLStatement(sqlStatement, null);
		}

		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return Run(sqlStatement, parameters).RowsAffected;
		}

		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement)
		{
			return ExecuteSqlStatementAsDbDataReader(sqlStatement, null);
		}

		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters)
		{
			return ExecuteSqlStatementAsDataTable(sqlStatement, parameters?.Select(p => new SqlParameter(p.ParameterName, p.Value))).CreateDataReader();
		}

		public DbDataReader ExecuteProcedureAsReader(string procedureName, IEnumerable<SqlParameter> parameters, int timeout)
		{
			throw new NotSupportedException("SQLite has no stored procedures.");
		}

		public int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters, int timeout)
		{
			throw new NotSupportedException("SQLite has no stored procedures.");
		}

		private void Open()
		{
			if (_connection.State != ConnectionState.Open)
			{
				_connection.Open();
				using (SqliteCommand command = _connection.CreateCommand())
				{
					// waits for other connections' locks, as SQL Server would
					command.CommandText = "PRAGMA busy_timeout = 30000;" + (_master ? MasterTables : string.Empty);
					command.ExecuteNonQuery();
				}
			}
		}

		private TSqlBatch Run(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			Open();
			return TSqlBatch.Run(_connection, _transaction, sqlStatement, parameters);
		}
	}

	public class Context : BaseContext
	{
		/// <summary>The master database (EDDS).</summary>
		public Context() : base(Config.MasterConnectionString)
		{
		}

		public Context(string connectionString) : base(connectionString)
		{
		}
	}
}
