// Stand-in for the platform's API assembly (namespace Relativity.API): the interfaces that the
// parts call, written from their callers. The platform's own implementations are not rebuilt.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Relativity.API
{
	public enum ExecutionIdentity
	{
		System
	}

	public interface IDBContext
	{
		string Database { get; }
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		DataTable ExecuteSqlStatementAsDataTable(string sqlStatement, IEnumerable<SqlParameter> parameters);
		T ExecuteSqlStatementAsScalar<T>(string sqlStatement, params SqlParameter[] parameters);
		int ExecuteNonQuerySQLStatement(string sqlStatement);
		int ExecuteNonQuerySQLStatement(string sqlStatement, IEnumerable<SqlParameter> parameters);
	}

	public interface IServicesMgr
	{
		Uri GetServicesURL();
		T CreateProxy<T>(ExecutionIdentity identity);
	}

	public interface IAuthenticationMgr
	{
		string GetAuthenticationToken();
	}

	public interface ICPHelper : IDisposable
	{
		IDBContext GetDBContext(int workspaceID);
		IServicesMgr GetServicesManager();
		IAuthenticationMgr GetAuthenticationManager();
	}

	public interface IAgentHelper
	{
		IDBContext GetDBContext(int workspaceID);
		IServicesMgr GetServicesManager();
	}

	/// <summary>The helper that the platform hands to an event handler.</summary>
	public interface IEHHelper
	{
	}

	/// <summary>The licence manager that the platform hands to an event handler.</summary>
	public interface ILicenseMgr
	{
	}
}
