/*
 * Client message inspector that leaves outgoing requests untouched. After each reply arrives, it
 * passes the reply by reference to any ClientSendFromInspector subscribers, who may replace it;
 * with no subscribers nothing happens.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace kCura.Relativity.Client
{
	internal class ConfigurationClientMessageInspector : IClientMessageInspector
	{
		internal delegate void ClientSendFromInspectorEventHandler(ref Message reply);

		internal event ClientSendFromInspectorEventHandler ClientSendFromInspector;

		public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
		{
			return null;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			if (ClientSendFromInspector != null)
			{
				ClientSendFromInspector(ref reply);
			}
		}
	}
}
