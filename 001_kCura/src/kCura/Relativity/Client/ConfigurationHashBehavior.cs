/*
 * Endpoint behavior that, when applied to a client, installs a fresh
 * ConfigurationClientMessageInspector and chains its reply event to
 * RaiseClientConfigurationHashFromBehavior, adding the UriAndAuthType fixed at construction. A
 * received reply thus flows from the inspector to this behavior and then to its subscribers, each
 * by reference. The service-side, validation and binding-parameter hooks do nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace kCura.Relativity.Client
{
	internal class ConfigurationHashBehavior : IEndpointBehavior
	{
		private UriAndAuthType _activeUriAndAuthType;
		internal delegate void RaiseConfigurationHashBehaviorEventHandler(ref Message message, UriAndAuthType activeUriAndAuthType);		
		internal event RaiseConfigurationHashBehaviorEventHandler RaiseClientConfigurationHashFromBehavior;
		
		internal ConfigurationHashBehavior(UriAndAuthType activeUriAndAuthType)
		{
			_activeUriAndAuthType = activeUriAndAuthType;
		}

		internal void RaiseClientSendFromInspectorHandler(ref Message reply)
		{
			if (RaiseClientConfigurationHashFromBehavior != null)
			{
				RaiseClientConfigurationHashFromBehavior(ref reply, this._activeUriAndAuthType);
			}
		}

		public void Validate(ServiceEndpoint endpoint)
		{

		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

	
		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			
		}

		/// <summary>
		/// Runs once for each client runtime the behavior is applied to, so each runtime gets its
		/// own inspector bound to this instance.
		/// </summary>
		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			ConfigurationClientMessageInspector inspector = new ConfigurationClientMessageInspector();
			inspector.ClientSendFromInspector += new ConfigurationClientMessageInspector.ClientSendFromInspectorEventHandler(RaiseClientSendFromInspectorHandler);
			clientRuntime.MessageInspectors.Add(inspector);
		}
	}
}
