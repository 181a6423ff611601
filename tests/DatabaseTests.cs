/*
 * Runs the parts' SQL against databases in a new App_Data folder for each test instance, made the
 * process-wide DataDirectory. Each test seeds rows with raw SQL through Master, calls the parts'
 * helpers through ConnectionHelper, and checks the outcome with raw SQL again. The session test
 * hosts Page in a separate ASP.NET application domain and calls it across the boundary. The
 * agent's queue statements are private static methods, so they are invoked by reflection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using kCura.Data.RowDataGateway;
using PatientTracker.Agents;
using Relativity.CustomPages;
using Relativity.Samples.Core;
using Xunit;

namespace Backend.Tests
{
	/// <summary>The parts' T-SQL on the database stand-in; each test has its own folder of databases.</summary>
	public class DatabaseTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "backend-db-" + Guid.NewGuid().ToString("N"));
		private readonly string _data;

		/// <summary>The databases live where ASP.NET puts them for a web application in the folder.</summary>
		public DatabaseTests()
		{
			// DataDirectory is set per instance, before any Context or helper opens a database.
			_data = Directory.CreateDirectory(Path.Combine(_folder, "App_Data")).FullName;
			AppDomain.CurrentDomain.SetData("DataDirectory", _data);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SamplesJobIsQueuedOncePerInstance()
		{
			Relativity.API.IDBContext db = ConnectionHelper.Helper().GetDBContext(-1);
			// Calling create twice checks that it is idempotent, and inserting the same pair twice
			// must leave one row.
			JobQueries.CreateTableIfNotExists(db);
			JobQueries.CreateTableIfNotExists(db);
			JobQueries.InsertJob(db, 1234, 7);
			JobQueries.InsertJob(db, 1234, 7);

			Assert.Equal(1L, Master("SELECT COUNT(*) FROM [SamplesApp]").Rows[0][0]);
			Assert.True(JobQueries.JobExists(db, 1234, 7));
			Assert.False(JobQueries.JobExists(db, 1234, 8));
		}

		[Fact]
		public void WorkspaceContextUsesTheWorkspaceDatabaseOnItsResourceServer()
		{
			// Resource server 1 is named SQL01, and workspace 1234 lives on it.
			Master("INSERT INTO [ResourceServer] VALUES (@p0, @p1); INSERT INTO [Case] VALUES (@p2, @p0)", 1, "SQL01", 1234);
			Relativity.API.IDBContext master = ConnectionHelper.Helper().GetDBContext(-1);
			Relativity.API.IDBContext workspace = ConnectionHelper.Helper().GetDBContext(1234);
			workspace.ExecuteNonQuerySQLStatement("CREATE TABLE [Note] ([ID] INT)");

			// The workspace database file is named after the server and the workspace ID.
			Assert.True(File.Exists(Path.Combine(_data, "SQL01.EDDS1234.sqlite")));
			// The table created in the workspace must not be visible in the master database.
			Assert.Equal(0, master.ExecuteSqlStatementAsScalar<int>("SELECT COUNT(*) FROM [INFORMATION_SCHEMA].[TABLES] WHERE [TABLE_NAME] = @name", new SqlParameter("@name", "Note")));
			// within the cache time the resource server is not looked up again
			Master("UPDATE [ResourceServer] SET [Name] = @p0", "SQL02");
			Assert.Equal(workspace.Database, ConnectionHelper.Helper().GetDBContext(1234).Database);
		}

		[Fact]
		public void AuthenticationTokenIsMintedOnlyForAKnownSession()
		{
			// Mono's System.Web takes over the configuration of the application domain that uses an HttpContext: host it apart
			string bin = Directory.CreateDirectory(Path.Combine(_folder, "bin")).FullName;
			// The new domain loads Page and its dependencies from the folder's bin, so the test
			// assemblies are copied there.
			foreach (string assembly in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(assembly, Path.Combine(bin, Path.GetFileName(assembly)));
			}
			// Page is a MarshalByRefObject, so this returns a proxy, and its calls run in the
			// hosted domain.
			Page page = (Page)ApplicationHost.CreateApplicationHost(typeof(Page), "/", _folder);

			// No UserStatus row names the session yet, so the refusal is expected.
			Assert.Equal("AccessDeniedException", page.AuthenticationToken());
			// The session ID is stored hashed, in the same form Hash produces.
			Master("INSERT INTO [UserStatus] ([UserID], [SessionToken]) VALUES (@p0, @p1)", 5, Hash(page.SessionID));
			string token = page.AuthenticationToken();
			Assert.Equal(5, Master("SELECT [UserID] FROM [AuthenticationToken] WHERE [Token] = @p0", Hash(new Guid(token).ToString())).Rows[0][0]);
		}

		[Fact]
		public void QueuedPatientGoesToOneAgentAtATime()
		{
			Queue(10);
			Relativity.API.IDBContext db = ConnectionHelper.Helper().GetDBContext(-1);

			// Agent 7 takes the job, and agent 8 gets nothing while it is InProgress, yet agent 7
			// is handed it again; resetting the status frees it for agent 8, and deleting it
			// empties the queue.
			Assert.Equal(10, NextJob(db, 7).PatientArtifactID);
			Assert.Null(NextJob(db, 8));
			PatientJobDTO job = NextJob(db, 7);
			Assert.Equal(JobStatus.InProgress, job.Status);
			job.Status = JobStatus.NotStarted;
			Agent("UpdateJobStatus", db, job);
			Assert.Equal(10, NextJob(db, 8).PatientArtifactID);
			Agent("DeleteJob", db, job);
			Assert.Null(NextJob(db, 8));
		}

		/// <summary>A custom page's request, with its session, in the web application's domain.</summary>
		public class Page : MarshalByRefObject
		{
			/// <summary>
			/// The response writes to a StringWriter that nothing reads.
			/// </summary>
			private readonly HttpContext _context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));

			public Page()
			{
				// This is a new cookie-mode in-process session with a 20-minute timeout, so
				// SessionID exists before any request.
				SessionStateUtility.AddHttpSessionStateToContext(_context, new HttpSessionStateContainer(new SessionIDManager().CreateSessionID(_context),
					new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			}

			public string SessionID
			{
				get { return _context.Session.SessionID; }
			}

			/// <summary>The token, or the name of the refusal's cause.</summary>
			public string AuthenticationToken()
			{
				// Set first so that the helper reads this context's session.
				HttpContext.Current = _context;
				try
				{
					return ConnectionHelper.Helper().GetAuthenticationManager().GetAuthenticationToken();
				}
				catch (Exception e)
				{
					// Returns only the inner exception's type name, a string that crosses the
					// domain boundary by value.
					return e.InnerException.GetType().Name;
				}
			}
		}

		/// <summary>Sets up the agent's queue from 003's schema file, as the agent host does, and queues a patient.</summary>
		private static void Queue(int patientArtifactID, [CallerFilePath] string testFile = null)
		{
			// The whole schema file runs as one batch; its path is resolved next to this source
			// file.
			Master(File.ReadAllText(Path.Combine(Path.GetDirectoryName(testFile), "../003_PatientTrackerAgents/PatientProcessingQueue.sql")));
			Master("INSERT INTO [PatientProcessingQueue] ([PatientArtifactID], [WorkspaceArtifactID]) VALUES (@p0, @p1)", patientArtifactID, 1234);
		}

		/// <summary>The agent's own statements are private to it.</summary>
		private static object Agent(string method, params object[] arguments)
		{
			// A failure inside the method surfaces as a TargetInvocationException.
			return typeof(PatientNotesProcessingAgent).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
		}

		private static PatientJobDTO NextJob(Relativity.API.IDBContext db, int agentArtifactID)
		{
			return (PatientJobDTO)Agent("GetNextPatientJob", db, agentArtifactID);
		}

		private static DataTable Master(string sql, params object[] values)
		{
			// The Context is built without a data source, unlike the web test's, which names its
			// file.
			Context context = new Context();
			try
			{
				return context.ExecuteSqlStatementAsDataTable(sql, values.Select((value, i) => new SqlParameter("@p" + i, value)));
			}
			finally
			{
				context.ReleaseConnection();
			}
		}

		private static string Hash(string value)
		{
			return BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.Unicode.GetBytes(value))).Replace("-", "");
		}
	}
}
