// Stand-in for the platform's web services host (the site that serves Relativity.Services): a
// console program that starts ServicesHost on 127.0.0.1 and runs until Ctrl+C.
// Usage: mono ServicesServer.exe [port]; without a port, the "Port" setting of ServicesServer.exe.config.
using System;
using System.Configuration;
using System.Linq;
using System.Threading;

namespace ServicesServer
{
	public static class Program
	{
		private const string USER_KEY_PREFIX = "User:";

		public static void Main(string[] args)
		{
			int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
			var users = ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith(USER_KEY_PREFIX))
				.ToDictionary(k => k.Substring(USER_KEY_PREFIX.Length), k => ConfigurationManager.AppSettings[k]);

			using (ServicesHost host = new ServicesHost(port, users))
			{
				host.Open();
				Console.WriteLine("Services stand-in listening at {0} (Ctrl+C stops it)", host.Root);
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				stop.WaitOne();
			}
		}
	}
}
