using System;
using System.Linq;
using System.ServiceModel;
using System.Reflection;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// This class describes entities that perform process in the Relativity API.
	/// </summary>
	/// <typeparam name="C">A type parameter that derives from ICommunicationObject.</typeparam>
	internal class ServiceProxyTask<C> where C : ICommunicationObject
	{
		private int _initialRetryCount;
		private C _serviceProxy;

		public ServiceProxyTask(Int32 channelCreationRetries, Object[] constructorParams, ServiceType serviceType)
		{
			this.ConstructorParameters = constructorParams;
			this.RetriesLeft = channelCreationRetries < 0 ? -1 : channelCreationRetries + 1;
			this.ServiceType = serviceType;
			this.ZeroRetriesRequested = channelCreationRetries == 0;
			this._initialRetryCount = channelCreationRetries < 0 ? -1 : channelCreationRetries;
		}

		/// <summary>
		/// Gets the list of parameters used to call the constructor associated with this task.
		/// </summary>
		public Object[] ConstructorParameters { get; internal set; }

		/// <summary>
		/// Gets the number of connections retries remaining for the specific service proxy.
		/// </summary>
		public Int32 RetriesLeft { get; internal set; }

		/// <summary>
		/// Gets the type of service represented by this task.
		/// </summary>
		public ServiceType ServiceType { get; internal set; }
		
		/// <summary>
		/// Gets whether or not the creation of the proxy failed, when zero retries was requested.
		/// </summary>
		public Boolean ZeroRetriesRequested { get; internal set; }

		/// <summary>
		/// This method tries to obtain a new proxy from the constructor.
		/// This method also ensures the total number of retries is not exhausted.
		/// This method is blocking, and should be run in a background thread.
		/// </summary>
		public void RetryProxyCreation()
		{
			while (this.RetriesLeft == -1 || (this.RetriesLeft > 0 && (this._serviceProxy == null || (this._serviceProxy.State != CommunicationState.Opened && this._serviceProxy.State != CommunicationState.Opening && this._serviceProxy.State != CommunicationState.Created))))
			{
				if (this.RetriesLeft != -1)
				{
					this.RetriesLeft--;
				}
				try
				{
					this._serviceProxy = (C)Activator.CreateInstance(typeof(C), this.ConstructorParameters);
				}
				catch (TargetInvocationException ex)
				{
					if (ex.InnerException is EndpointTypeCollectionInvalidException)
					{
						if (this.RetriesLeft == 0)
							throw ex.InnerException;
					}
					else
					{
						throw ex.InnerException;
					}
					continue;
				}
				return;
			}
			if (this.RetriesLeft == 0)
			{
				this.ZeroRetriesRequested = false;
				throw new NoConnectionRetriesAvailableException(String.Format("The maximum number of connection retries has been made for the {0} service.", System.Enum.GetName(typeof (ServiceType), this.ServiceType)), this.ServiceType, this._initialRetryCount);
			} 
		}
		
		/// <summary>
		/// Gets the service proxy if it has not been initialized, calls RetryProxyCreation.
		/// Sets the service proxy explicitly, usually to null.
		/// </summary>
		public C ServiceProxy
		{
			get
			{
				if (this._serviceProxy == null)
				{
					this.RetryProxyCreation();
				}
				return this._serviceProxy;
			}
			internal set
			{
				this._serviceProxy = value;
			}
		}

	}
}
