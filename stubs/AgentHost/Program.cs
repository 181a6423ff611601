// Stand-in for the platform's agent host: reads its .config, puts the agent's queue table in the
// master database, creates the agent, hands it its ID and helper, runs Execute (once, or every
// IntervalSeconds) and prints what the agent raises.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Threading;
using kCura.Agent;

namespace AgentHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			NameValueCollection settings = ConfigurationManager.AppSettings;
			Host.ApplyQueueSchema(settings["QueueSchemaFile"]);

			AgentBase agent = Host.CreateAgent(settings["Agent"], int.Parse(settings["AgentArtifactID"]), new Uri(settings["ServicesRoot"]));
			agent.MessageRaised += (message, level) => Console.WriteLine("[{0}] {1}", level, message);
			agent.ErrorRaised += (message, detail) => Console.WriteLine("[error] {0}{1}{2}", message, Environment.NewLine, detail);

			int interval = int.Parse(settings["IntervalSeconds"] ?? "0");
			while (true)
			{
				agent.Execute();
				if (interval <= 0)
				{
					return 0;
				}
				Thread.Sleep(TimeSpan.FromSeconds(interval));
			}
		}
	}
}
