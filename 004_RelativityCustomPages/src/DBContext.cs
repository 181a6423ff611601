/*
 * Adapts a kCura RowDataGateway context to both this project's IDBContext and the Relativity API
 * IDBContext, so one object serves either interface. Every member forwards straight to the wrapped
 * context and adds no state, checks or error handling of its own. What a call does on failure is
 * whatever the wrapped context does.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using kCura.Data.RowDataGateway;
using BaseContext = kCura.Data.RowDataGateway.BaseContext;

namespace Relativity.CustomPages
{
	public class DBContext : IDBContext, Relativity.API.IDBContext
	{

		#region Constructors

		/// <summary>
		/// The context is stored as given; nothing here checks for null, so a null shows up on the
		/// first forwarded call.
		/// </summary>
		public DBContext(BaseContext context)
		{
			_context = context;
		} // end Constructor

		#endregion

		#region ADO.Net Operations

		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement);
		} // end function ExecuteSqlStatementAsDataTable

		public DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDataTable(sqlStatement, parameters);
		} // end function ExecuteSqlStatementAsDataTable

		/// <summary>
		/// The scalar overloads pass the type argument T through unchanged; turning the result into
		/// T is left to the wrapped context.
		/// </summary>
		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement);
		} // end function ExecuteSqlStatementAsScalar<T>

		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, parameters);
		} // end function ExecuteSqlStatementAsScalar<T>

		public T ExecuteSqlStatementAsScalar<T>(string sqlStatement, params SqlParameter[] parameters)
		{
			return _context.ExecuteSqlStatementAsScalar<T>(sqlStatement, parameters);
		} // end function ExecuteSqlStatementAsScalar<T>

		/// <summary>
		/// Returns the affected row count from the wrapped context; AuthenticationMgr treats a
		/// count of zero or less as a failed token insert.
		/// </summary>
		public int ExecuteNonQuerySQLStatement(string sqlStatement)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement);
		} // end function ExecuteNonQuerySQLStatement

		public int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteNonQuerySQLStatement(sqlStatement, parameters);
		} // end function ExecuteNonQuerySQLStatement

		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement, parameters);
		} // end function ExecuteSqlStatementAsDbDataReader

		public DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDbDataReader(sqlStatement);
		} // end function ExecuteSqlStatementAsDbDataReader

		/// <summary>
		/// Both procedure calls pass a fixed -1 as the third argument, a value the interface
		/// signatures give callers no way to choose.
		/// </summary>
		public DbDataReader ExecuteProcedureAsReader(string procedureName, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteProcedureAsReader(procedureName, parameters, -1);
		} // end function ExecuteProcedureAsReader

		public int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteProcedureNonQuery(procedureName, parameters, -1);
		} // end function ExecuteProcedureNonQuery

		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement);
		} // end function ExecuteSqlStatementAsDataSet

		public DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters)
		{
			return _context.ExecuteSqlStatementAsDataSet(sqlStatement, parameters);
		} // end function ExecuteSqlStatementAsDataSet

		#endregion

		public SqlConnection GetConnection()
		{
			return _context.GetConnection();
		} // end function GetConnection

		public string Database
		{
			get { return _context.Database; }
		} // end property Database

		public string ServerName
		{
			get { return _context.ServerName; }
		} // end property ServerName

		public SqlTransaction GetTransaction()
		{
			return _context.GetTransaction();
		} // end function GetTransaction

		/// <summary>
		/// Order used by the token code: BeginTransaction, then the statements, then
		/// CommitTransaction or RollbackTransaction, then ReleaseConnection in a finally block.
		/// </summary>
		public void BeginTransaction()
		{
			_context.BeginTransaction();
		} // end function BeginTransaction

		public void CommitTransaction()
		{
			_context.CommitTransaction();
		} // end function CommitTransaction

		public void RollbackTransaction()
		{
			_context.RollbackTransaction();
		} // end function RollbackTransaction

		public void ReleaseConnection()
		{
			_context.ReleaseConnection();
		} // end function ReleaseConnection

		/// <summary>
		/// Cancel is forwarded too; nothing here tracks whether a command is running.
		/// </summary>
		public void Cancel()
		{
			_context.Cancel();
		} // end function Cancel

		#region Private and Protected Methods

		/// <summary>
		/// The only field: any connection or transaction opened through this wrapper is held by
		/// this context, not by DBContext itself.
		/// </summary>
		private BaseContext _context;

		#endregion

	}
}
