/*
 * Holds one service connection's identity, metadata address and endpoint type, which are set
 * through the internal constructor. The lifecycle events fire only when internal code calls the
 * matching handler methods, which re-raise them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace kCura.Relativity.Client
{
	public class ServiceInformation
	{
		private const string ServicesAPIPath = @"/Relativity.Services/";

		internal ServiceInformation(ServiceType serviceType, Uri endpointUri, EndpointType endpointType)
		{
			ServiceType = serviceType;
			MetadataEndpoint = endpointUri;
			ActiveEndpointType = endpointType;
		}

		/// <summary>
		/// This has been deprecated.
		/// </summary>
		[Obsolete("This has been deprecated.")]
		public EndpointType ActiveEndpointType { get; internal set; }

		public string DefaultServiceAPIPath
		{
			get { return ServicesAPIPath; }
		}

		public Dictionary<string, Dictionary<EndpointType, Exception>> EndpointTypeExceptions
		{
			get
			{
				// A new empty dictionary is built on every read, so entries added by a caller are
				// lost on the next access.
				return new Dictionary<string, Dictionary<EndpointType, Exception>>();
			}
		}

		public Uri MetadataEndpoint { get; internal set; }

		public ServiceType ServiceType { get; internal set; }

		/// <summary>
		/// This is a constant and is never updated by the lifecycle events.
		/// </summary>
		public CommunicationState State => CommunicationState.Opened;

		public event System.EventHandler Closed;

		public event System.EventHandler Closing;

		public event System.EventHandler Faulted;

		public event System.EventHandler Opened;

		public event System.EventHandler Opening;

		internal void ClosedEventHandler(object sender, EventArgs e)
		{
			// This raises the event with this object as sender in place of the original one, and
			// does nothing when there are no subscribers.
			Closed?.Invoke(this, e);
		}

		internal void ClosingEventHandler(object sender, EventArgs e)
		{
			Closing?.Invoke(this, e);
		}

		internal void FaultedEventHandler(object sender, EventArgs e)
		{
			Faulted?.Invoke(this, e);
		}

		internal void OpenedEventHandler(object sender, EventArgs e)
		{
			Opened?.Invoke(this, e);
		}

		internal void OpeningEventHandler(object sender, EventArgs e)
		{
			Opening?.Invoke(this, e);
		}
	}
}
