// Stand-in for the platform's agent host: how it joins an agent to the platform. The helper's
// databases are the stand-in's SQLite files through Relativity.CustomPages.DBContext; its services
// manager signs in to the services root as the system (integrated sign-in).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using kCura.Agent;
using kCura.Agent.CustomAttributes;
using kCura.Relativity.Client;
using Relativity.API;
using Relativity.CustomPages;

namespace AgentHost
{
	public static class Host
	{
		/// <summary>Runs the queue's schema file on the master database; the file creates the table only when it is missing.</summary>
		public static void ApplyQueueSchema(string schemaFile)
		{
			ConnectionHelper.Helper().GetDBContext(-1).ExecuteNonQuerySQLStatement(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, schemaFile)));
		}

		/// <summary>Creates the agent named by its type name or by its [Name] or [Guid] attribute.</summary>
		public static AgentBase CreateAgent(string agent, int agentID, Uri servicesRoot)
		{
			Type type = Type.GetType(agent) ?? Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll")
				.SelectMany(file => Assembly.LoadFrom(file).GetTypes())
				.Single(t => t.IsSubclassOf(typeof(AgentBase)) && !t.IsAbstract &&
					(t.GetCustomAttribute<NameAttribute>()?.Name == agent || string.Equals(t.GetCustomAttribute<GuidAttribute>()?.Value, agent, StringComparison.OrdinalIgnoreCase)));

			AgentBase instance = (AgentBase)Activator.CreateInstance(type);
			instance.Initialize(agentID, new AgentHelper(servicesRoot));
			return instance;
		}

		private class AgentHelper : IAgentHelper
		{
			private readonly Uri _servicesRoot;

			public AgentHelper(Uri servicesRoot)
			{
				_servicesRoot = servicesRoot;
			}

			public Relativity.API.IDBContext GetDBContext(int workspaceID)
			{
				return ConnectionHelper.Helper().GetDBContext(workspaceID);
			}

			public IServicesMgr GetServicesManager()
			{
				return new ServicesManager(_servicesRoot);
			}
		}

		private class ServicesManager : IServicesMgr
		{
			private readonly Uri _servicesRoot;

			public ServicesManager(Uri servicesRoot)
			{
				_servicesRoot = servicesRoot;
			}

			public Uri GetServicesURL()
			{
				return _servicesRoot;
			}

			public T CreateProxy<T>(ExecutionIdentity identity)
			{
				object proxy = new RSAPIClient(_servicesRoot, new IntegratedAuthCredentials());
				return (T)proxy;
			}
		}
	}
}
