/*
 * Declares the database operations that DBContext exposes. These are connection and transaction
 * control, plus running SQL text or stored procedures that return tables, scalars, row counts,
 * readers or data sets. DBContext implements it by forwarding each member to a wrapped context,
 * and RequestModule passes one to its user lookup.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Relativity.CustomPages
{
	public interface IDBContext
	{
		SqlConnection GetConnection();

		string Database
		{
			get;
		}

		string ServerName
		{
			get;
		}

		SqlTransaction GetTransaction();

		/// <summary>
		/// Callers pair this with CommitTransaction or RollbackTransaction, then call
		/// ReleaseConnection.
		/// </summary>
		void BeginTransaction();

		void CommitTransaction();

		void RollbackTransaction();

		void ReleaseConnection();

		void Cancel();

		DataTable ExecuteSqlStatementAsDataTable(string sqlStatement);

		DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters);

		T ExecuteSqlStatementAsScalar<T>(string sqlStatement);

		T ExecuteSqlStatementAsScalar<T>(string sqlStatement, IEnumerable<SqlParameter> parameters);

		int ExecuteNonQuerySQLStatement(string sqlStatement);

		int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters);

		/// <summary>
		/// This reader overload takes DbParameter values, while the other parameterized members
		/// take SqlParameter.
		/// </summary>
		DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement, IEnumerable<DbParameter> parameters);

		DbDataReader ExecuteSqlStatementAsDbDataReader(string sqlStatement);
		
		DbDataReader ExecuteProcedureAsReader(string procedureName, IEnumerable<SqlParameter> parameters);
		
		int ExecuteProcedureNonQuery(string procedureName, IEnumerable<SqlParameter> parameters);
		
		DataSet ExecuteSqlStatementAsDataSet(string sqlStatement);

		DataSet ExecuteSqlStatementAsDataSet(string sqlStatement, IEnumerable<SqlParameter> parameters);

	}
}
