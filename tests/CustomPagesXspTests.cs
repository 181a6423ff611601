/*
 * Serves the custom pages web application with lighttpd from a temporary copy, reached over HTTP
 * on a free loopback port. The constructor copies the application without App_Data, so its
 * databases start empty, and writes the port into lighttpd.conf. The test requests Default.aspx
 * with redirects turned off and seeds the copy's master database through Master to move a session
 * from refused to admitted. Start must follow the port edit. Stop must come before a web.config
 * edit, so that the next Start reads the change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using kCura.Data.RowDataGateway;
using Xunit;

namespace Backend.Tests
{
	/// <summary>004's web application (004_RelativityCustomPages/web) served as its README says, from a copy with its own databases.</summary>
	public class CustomPagesXspTests : IDisposable
	{
		/// <summary>
		/// Compared exactly with the Location header that Get returns for a redirect.
		/// </summary>
		private const string Login = "http://127.0.0.1/Relativity/Login.aspx";
		private readonly string _app = Path.Combine(Path.GetTempPath(), "backend-web-" + Guid.NewGuid().ToString("N"));
		private readonly int _port;
		private Process _server;

		public CustomPagesXspTests()
		{
			string web = Web();
			// App_Data is skipped and recreated empty below, so the copy gets its own databases.
			foreach (string file in Directory.GetFiles(web, "*", SearchOption.AllDirectories).Where(f => !f.Contains("App_Data")))
			{
				string copy = Path.Combine(_app, file.Substring(web.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			Directory.CreateDirectory(Path.Combine(_app, "App_Data"));
			// Port 0 lets the system pick a free port; the listener is stopped so lighttpd can
			// bind that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			_port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Edit("lighttpd.conf", "server.port = 8085", "server.port = " + _port);
		}

		public void Dispose()
		{
			Stop();
			Directory.Delete(_app, true);
		}

		[Fact]
		public void ModuleAdmitsOnlyAKnownFreshSessionToThePage()
		{
			Start();
			string session;
			// The first request carries no cookie, is redirected, and is given the session cookie
			// used from here on.
			Assert.Equal(Login, Get(null, out session));
			Assert.Equal(Login, Get(session, out _));

			// This seeds user 5, a status row holding the hashed session ID for workspace 1234
			// stamped 21 minutes ago, resource server 1 named SQL01, and workspace 1234 on that
			// server; the next assert expects that stamp to count as stale.
			Master("INSERT INTO [User] VALUES (@p0, @p1, @p2, @p3); INSERT INTO [UserStatus] VALUES (@p0, @p4, @p5, @p6); INSERT INTO [ResourceServer] VALUES (@p7, @p8); INSERT INTO [Case] VALUES (@p5, @p7)",
				5, "Ann", "Lee", "ann@example.com", Hash(session), 1234, DateTime.Now.AddMinutes(-21), 1, "SQL01");
			Assert.Equal(Login, Get(session, out _));
			Master("UPDATE [UserStatus] SET [LastUpdateDateTime] = @p0", DateTime.Now);
			string page = Get(session, out _);

			foreach (string value in new[] { "UserID\">5<", "Email\">ann@example.com<", "WorkspaceID\">1234<", "FirstName\">Ann<", "LastName\">Lee<",
				"Database\">|DataDirectory|SQL01.EDDS1234.sqlite<", "ServicesURL\">http://127.0.0.1:8090/Relativity.Services/<" })
			{
				Assert.Contains(value, page);
			}
			// Reads the text between Token"> and the next <.
			string token = page.Split(new[] { "Token\">" }, StringSplitOptions.None)[1].Split('<')[0];
			// The table stores the hash of the token's canonical GUID string, so the token must
			// parse as a GUID.
			Assert.Equal(5, Master("SELECT [UserID] FROM [AuthenticationToken] WHERE [Token] = @p0", Hash(new Guid(token).ToString())).Rows[0][0]);

			Stop();
			Edit("web.config", "\"OverrideAuthentication\" value=\"false\"", "\"OverrideAuthentication\" value=\"true\"");
			Start();
			// With override on, the page renders without a session, and UserID comes back empty.
			Assert.Contains("UserID\"><", Get(null, out _));
		}

		private static string Web([CallerFilePath] string testFile = null)
		{
			// CallerFilePath fills in this source file's path at compile time, so the path is
			// resolved next to the sources.
			return Path.Combine(Path.GetDirectoryName(testFile), "../004_RelativityCustomPages/web");
		}

		private void Start()
		{
			_server = Process.Start(new ProcessStartInfo("lighttpd", "-D -f lighttpd.conf") { WorkingDirectory = _app, UseShellExecute = false });
			// Polls up to 100 times at 100 ms; after that the filter is false and the
			// SocketException propagates.
			for (int tries = 0; ; tries++)
			{
				try
				{
					new TcpClient("127.0.0.1", _port).Close();
					return;
				}
				catch (SocketException) when (tries < 100)
				{
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>lighttpd ends the ASP.NET server that it started when it is asked to stop (SIGTERM), not when killed.</summary>
		private void Stop()
		{
			if (_server != null && !_server.HasExited)
			{
				Process.Start("kill", _server.Id.ToString()).WaitForExit();
				// Waiting for exit lets the caller edit the files or delete the folder afterwards.
				_server.WaitForExit();
			}
		}

		/// <summary>The page, or where the response redirects; the session cookie that it sets, else the one sent.</summary>
		private string Get(string session, out string cookie)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + _port + "/Default.aspx");
			request.AllowAutoRedirect = false;
			if (session != null)
			{
				request.Headers[HttpRequestHeader.Cookie] = "ASP.NET_SessionId=" + session;
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				string set = response.Headers[HttpResponseHeader.SetCookie];
				// Takes the value of the first name=value pair of the Set-Cookie header.
				cookie = set == null ? session : set.Split(';')[0].Split('=')[1];
				// A 302 returns its Location instead of the body.
				return response.StatusCode == HttpStatusCode.Found ? response.Headers[HttpResponseHeader.Location] : reader.ReadToEnd();
			}
		}

		private void Edit(string file, string from, string to)
		{
			string path = Path.Combine(_app, file);
			File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
		}

		private System.Data.DataTable Master(string sql, params object[] values)
		{
			// Opens the copy's master database file directly, not through DataDirectory.
			Context context = new Context("Data Source=" + Path.Combine(_app, "App_Data", "EDDS.sqlite"));
			try
			{
				return context.ExecuteSqlStatementAsDataTable(sql, values.Select((value, i) => new System.Data.SqlClient.SqlParameter("@p" + i, value)));
			}
			finally
			{
				context.ReleaseConnection();
			}
		}

		private static string Hash(string value)
		{
			// SHA-1 over the UTF-16LE bytes, written as uppercase hex with the dashes removed.
			return BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.Unicode.GetBytes(value))).Replace("-", "");
		}
	}
}
