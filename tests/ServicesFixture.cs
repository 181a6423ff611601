using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using kCura.Relativity.Client;
using ServicesServer;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// Starts the services stand-in (stubs/ServicesServer) in-process on a free port of 127.0.0.1,
	/// once for all test classes of the "Services" collection, with one user for user name and
	/// password sign-in.
	/// </summary>
	public class ServicesFixture : IDisposable
	{
		public const string UserName = "tester@example.test";
		public const string Password = "Tester-Password-1";

		private int _lastWorkspaceID = 1000;

		public ServicesHost Host { get; private set; }

		public ServicesFixture()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Host = new ServicesHost(port, new Dictionary<string, string> { { UserName, Password } });
			Host.Open();
		}

		/// <summary>
		/// A client of the stand-in, signed in by the credentials on its first call.
		/// </summary>
		public RSAPIClient Client(AuthenticationType credentials, int workspaceID = -1)
		{
			RSAPIClient client = new RSAPIClient(Host.Root, credentials);
			client.APIOptions.WorkspaceID = workspaceID;
			return client;
		}

		public RSAPIClient Client(int workspaceID)
		{
			return Client(new UsernamePasswordCredentials(UserName, Password), workspaceID);
		}

		/// <summary>
		/// A workspace ID that no other test uses.
		/// </summary>
		public int NewWorkspaceID()
		{
			return Interlocked.Increment(ref _lastWorkspaceID);
		}

		public void Dispose()
		{
			Host.Dispose();
		}
	}

	[CollectionDefinition("Services")]
	public class ServicesCollection : ICollectionFixture<ServicesFixture>
	{
	}
}
