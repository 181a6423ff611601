using System;
using System.Data;
using System.Data.SqlClient;

using Relativity.API;

namespace Relativity.Samples.Core
{
	/// <summary>
	/// Class of queries used to manage SamplesApp tasks.
	/// </summary>
	public static class JobQueries
	{
		/// <summary>
		/// Query to determine if a job already exists for the specified job instance.
		/// </summary>
		/// <returns>True if there is a record in SamplesApp</returns>
		public static bool JobExists(IDBContext dbContext, int workspaceArtifactID, int artifactID)
		{
			string query = "SELECT COUNT(*) AS JobCount FROM [SamplesApp] WHERE [WorkspaceArtifactID] = @WorkspaceArtifactID AND [InstanceArtifactID] = @InstanceArtifactID";
			SqlParameter wParam = new System.Data.SqlClient.SqlParameter("@WorkspaceArtifactID", System.Data.SqlDbType.Int) {Value = workspaceArtifactID};
			SqlParameter iParam = new System.Data.SqlClient.SqlParameter("@InstanceArtifactID", System.Data.SqlDbType.Int) {Value = artifactID};
			return dbContext.ExecuteSqlStatementAsScalar<int>(query, wParam, iParam) > 0;
		}

		/// <summary>
		/// Inserts a job.
		/// </summary>
		public static void InsertJob(IDBContext dbContext, int workspaceArtifactID, int artifactID)
		{
			string query = "IF NOT EXISTS(SELECT TOP 1 * FROM [SamplesApp] WHERE [WorkspaceArtifactID] = @WorkspaceArtifactID AND [InstanceArtifactID] = @InstanceArtifactID) BEGIN INSERT INTO [SamplesApp] (WorkspaceArtifactID, InstanceArtifactID, Status) Values (@WorkspaceArtifactID, @InstanceArtifactID, 0) END";
			SqlParameter wParam = new System.Data.SqlClient.SqlParameter("@WorkspaceArtifactID", System.Data.SqlDbType.Int) { Value = workspaceArtifactID };
			SqlParameter iParam = new System.Data.SqlClient.SqlParameter("@InstanceArtifactID", System.Data.SqlDbType.Int) { Value = artifactID };

			dbContext.BeginTransaction();
			try
			{
				dbContext.ExecuteNonQuerySQLStatement(query, new SqlParameter[] { wParam, iParam });
				dbContext.CommitTransaction();						
			}
			catch (Exception)
			{
				// on error, roll back the transaction
				dbContext.RollbackTransaction();
				throw;
			}
		}

		/// <summary>
		/// Returns the next job
		/// </summary>
		public static int? GetNextJob(IDBContext dbContext)
		{
			return null;
		}

		/// <summary>
		/// Creates the SamplesApp table if it does not already exist.
		/// </summary>
		public static void CreateTableIfNotExists(IDBContext dbContext)
		{
			string sql = "IF NOT EXISTS(SELECT 'true' FROM [INFORMATION_SCHEMA].[TABLES] WHERE [TABLE_NAME] = 'SamplesApp') BEGIN " +
				" CREATE TABLE SamplesApp ([WorkspaceArtifactID] INT NOT NULL, [InstanceArtifactID] INT NOT NULL, [Status] INT NOT NULL) END";

			dbContext.BeginTransaction();
			try
			{
				// execute schema alterations
				dbContext.ExecuteNonQuerySQLStatement(sql);
				// commit the transaction (schema changes are now committed)
				dbContext.CommitTransaction();
			}
			catch (Exception)
			{
				// on error, roll back the transaction
				dbContext.RollbackTransaction();
				throw;	// then re-throw the exception up the call stack
			}
		}

	}
}
