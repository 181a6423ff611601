// Stand-in for the platform's web services (the site Relativity.Services): hosts the five service
// contracts of the client library (001) with WCF on 127.0.0.1, at the addresses and with the
// wsdl:binding names that the client's tables (RSAPIClientProxy.GetTypeToSVCDictionary and
// GetTypeToBindingDictionary, and the *Proxy classes) ask for, over http (WS2007HttpBinding without
// security, the binding that the client's MetadataHelper takes for http):
//   {S}Forms.svc         user name and password   wsdl:binding http_I{S} (http_Forms_IAuthentication)
//   {S}WinAuthHTTP.Svc   integrated and token     wsdl:binding http_WinAuth_I{S}
// Each address answers its own ?wsdl, which the client's MetadataHelper reads. Mono's exporter names
// the wsdl:binding "{Binding.Name}_{contract name}"; the binding names below are the prefixes.
// All services share one Store. Faults carry exception details (under Mono, a plain FaultException
// reaches the client as FaultException<ExceptionDetail>).
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Xml;
using Relativity.SDK.Services.Interfaces;

namespace ServicesServer
{
	public class ServicesHost : IDisposable
	{
		/// <summary>
		/// Largest message and string or array content either side takes: room for file chunks and
		/// long text. The client gets the same figures from the ServerSettings in the WSDL.
		/// </summary>
		public const int MAX_MESSAGE_SIZE = 64 * 1024 * 1024;
		private const int MAX_DEPTH = 128;
		private const int THREADS_PER_HOST = 4;

		private const string FORMS_SVC = "Forms.svc";
		private const string WINAUTH_HTTP_SVC = "WinAuthHTTP.Svc";
		private const string FORMS_BINDING = "http";
		private const string AUTHENTICATION_FORMS_BINDING = "http_Forms";
		private const string WINAUTH_BINDING = "http_WinAuth";

		private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
		private readonly FileTransferService _fileTransfer;

		/// <summary>
		/// The services root, e.g. http://127.0.0.1:8090/Relativity.Services/, the address that
		/// RSAPIClient takes.
		/// </summary>
		public Uri Root { get; private set; }

		public Store Store { get; private set; }

		/// <param name="port">Port on 127.0.0.1.</param>
		/// <param name="users">User names and their passwords for user name and password sign-in.</param>
		public ServicesHost(int port, IDictionary<string, string> users)
		{
			Root = new Uri("http://127.0.0.1:" + port + "/Relativity.Services/");
			Store = new Store(users);
			Add(typeof(IAuthentication), new AuthenticationService(Store), "Authentication", AUTHENTICATION_FORMS_BINDING);
			Add(typeof(IDataManipulation), new DataManipulationService(Store), "DataManipulation", FORMS_BINDING);
			Add(typeof(ISetExecutor), new SetExecutorService(Store), "SetExecutor", FORMS_BINDING);
			Add(typeof(IFileTransfer), _fileTransfer = new FileTransferService(Store, Root), "FileTransfer", FORMS_BINDING);
			Add(typeof(IWorkspaceManager), new WorkspaceManagerService(Store), "WorkspaceManager", FORMS_BINDING);
		}

		public void Open()
		{
			// Mono's WCF holds a thread pool thread blocked for each address while it waits for
			// requests, and its pool adds threads slowly: until it has enough, requests wait.
			// A higher minimum lets it grow sooner (under a test runner it still takes seconds).
			int workerThreads, completionPortThreads;
			ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
			ThreadPool.SetMinThreads(Math.Max(workerThreads, THREADS_PER_HOST * _hosts.Count), completionPortThreads);
			OnOwnThread(() => _hosts.ForEach(host => host.Open()));
		}

		public void Dispose()
		{
			OnOwnThread(() =>
			{
				foreach (ServiceHost host in _hosts)
				{
					try
					{
						host.Close();
					}
					catch (Exception)
					{
						host.Abort();
					}
				}
			});
			_fileTransfer.Dispose();
		}

		/// <summary>
		/// Mono's ServiceHost.Open leaves a transaction scope on the thread that opens it, and Close
		/// completes it, after which that thread can't read Transaction.Current (database
		/// connections do): the hosts are opened and closed on a thread of their own.
		/// </summary>
		private static void OnOwnThread(Action action)
		{
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.Start();
			thread.Join();
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
		}

		private void Add(Type contract, object service, string serviceName, string formsBindingName)
		{
			AddHost(contract, service, serviceName + FORMS_SVC, formsBindingName);
			AddHost(contract, service, serviceName + WINAUTH_HTTP_SVC, WINAUTH_BINDING);
		}

		private void AddHost(Type contract, object service, string svc, string bindingName)
		{
			ServiceHost host = new ServiceHost(service, new Uri(Root, svc));
			WS2007HttpBinding binding = new WS2007HttpBinding(SecurityMode.None)
			{
				Name = bindingName,
				MaxReceivedMessageSize = MAX_MESSAGE_SIZE,
				MaxBufferPoolSize = MAX_MESSAGE_SIZE
			};
			binding.ReaderQuotas.MaxArrayLength = MAX_MESSAGE_SIZE;
			binding.ReaderQuotas.MaxStringContentLength = MAX_MESSAGE_SIZE;
			binding.ReaderQuotas.MaxDepth = MAX_DEPTH;
			ServiceEndpoint endpoint = host.AddServiceEndpoint(contract, binding, "");
			endpoint.Contract.Behaviors.Add(new ServerSettingsExport());
			host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
			// One channel per address (HTTP without sessions needs no more): Mono's WCF would
			// otherwise hold another pool thread per address waiting to accept a second one.
			host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1 });
			host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
			_hosts.Add(host);
		}

		/// <summary>
		/// Writes the ServerSettings that the client's SettingsConfig reads into the documentation
		/// of the contract's wsdl:portType.
		/// </summary>
		private class ServerSettingsExport : IContractBehavior, IWsdlExportExtension
		{
			public void ExportContract(WsdlExporter exporter, WsdlContractConversionContext context)
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(string.Format(
					"<wsdl:documentation xmlns:wsdl='http://schemas.xmlsoap.org/wsdl/'><ServerSettings>" +
					"<MaxReceivedMessageSize>{0}</MaxReceivedMessageSize><MaxBufferPoolSize>{0}</MaxBufferPoolSize>" +
					"<MaxArrayLength>{0}</MaxArrayLength><MaxStringContentLength>{0}</MaxStringContentLength>" +
					"<MaxDepth>{1}</MaxDepth></ServerSettings></wsdl:documentation>", MAX_MESSAGE_SIZE, MAX_DEPTH));
				context.WsdlPortType.DocumentationElement = document.DocumentElement;
			}

			public void ExportEndpoint(WsdlExporter exporter, WsdlEndpointConversionContext context)
			{
			}

			public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
			{
			}

			public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
			{
			}

			public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
			{
			}

			public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
			{
			}
		}
	}
}
