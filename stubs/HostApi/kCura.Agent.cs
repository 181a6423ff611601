// Stand-in for the platform's agent framework (namespace kCura.Agent): the base class that an
// agent derives from, and the Name attribute. The agent host (stubs/AgentHost) creates the agent,
// hands it its ID and helper through Initialize, and listens to the messages it raises.
using System;
using Relativity.API;

namespace kCura.Agent
{
	public abstract class AgentBase
	{
		public abstract void Execute();

		public abstract string Name { get; }

		public int AgentID { get; private set; }

		public IAgentHelper Helper { get; private set; }

		/// <summary>Raised with the message and its level for each RaiseMessage.</summary>
		public event Action<string, int> MessageRaised;

		/// <summary>Raised with the message and its details for each RaiseError.</summary>
		public event Action<string, string> ErrorRaised;

		public void Initialize(int agentID, IAgentHelper helper)
		{
			AgentID = agentID;
			Helper = helper;
		}

		public void RaiseMessage(string message, int level)
		{
			MessageRaised?.Invoke(message, level);
		}

		public void RaiseError(string message, string detailMessage)
		{
			ErrorRaised?.Invoke(message, detailMessage);
		}
	}
}

namespace kCura.Agent.CustomAttributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class NameAttribute : Attribute
	{
		public NameAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
