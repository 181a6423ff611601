// The samples queue (005) on the database stand-in: creates the SamplesApp table, inserts a job
// and reports whether it exists.
using System;
using Relativity.CustomPages;
using Relativity.Samples.Core;

namespace Examples
{
	public static class SamplesQueueExample
	{
		public static void Run()
		{
			Relativity.API.IDBContext dbContext = ConnectionHelper.Helper().GetDBContext(-1);

			JobQueries.CreateTableIfNotExists(dbContext);
			JobQueries.InsertJob(dbContext, 1017, 1040001);

			Console.WriteLine("Job for workspace 1017, artifact 1040001 exists: {0}", JobQueries.JobExists(dbContext, 1017, 1040001));
			Console.WriteLine("Job for workspace 1017, artifact 1040002 exists: {0}", JobQueries.JobExists(dbContext, 1017, 1040002));
		}
	}
}
