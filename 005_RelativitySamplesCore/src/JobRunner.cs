/*
 * Keeps the agent helper and services URI that a job run needs, and rejects a null for either one
 * in the constructor. The artifact manager proxy is not created until Proxy is first read.
 */
using System;

using Relativity.API;

using kCura.Relativity.Client;

namespace Relativity.Samples.Core
{
	/// <summary>
	/// Runs the actual SamplesApp job
	/// </summary>
	public class JobRunner
	{
		#region Attributes

		private IAgentHelper _agentHelper = null;
		private IArtifactManager _proxy = null;
		private System.Uri _servicesAPIUri = null;

		#endregion

		#region Properties

		protected IAgentHelper AgentHelper
		{
			get { return _agentHelper; } 
		}

		protected IArtifactManager Proxy
		{
			get
			{
				// On the first read, the proxy is built from the URI stored by the constructor,
				// and later reads return that same instance.
				if(_proxy == null)
				{
					_proxy = new ArtifactManagerProxy(_servicesAPIUri);
				}
				return _proxy;
			}
		}



		#endregion

		public JobRunner(IAgentHelper agentHelper, System.Uri servicesAPIUri)
		{
			if (agentHelper == null)
			{
				throw new ArgumentNullException("agentHelper");
			}

			if (servicesAPIUri == null)
			{
				throw new ArgumentNullException("servicesAPIUri");
			}

            _agentHelper = agentHelper;
			_servicesAPIUri = servicesAPIUri;
		}

		public void Execute()
		{					
		}
	}
}
