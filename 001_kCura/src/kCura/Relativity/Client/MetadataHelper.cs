/*
 * Reads a service's endpoints from its WSDL document. WCF's MetadataExchangeClient and WsdlImporter
 * are not used: under Mono they fail on Mono's own WSDL. The document (and the documents it
 * imports) is fetched with an HTTP GET of the metadata address with ?wsdl; each wsdl:port of the
 * contract's port type becomes an endpoint whose binding carries the wsdl:binding's name and is the
 * binding that the address's scheme takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace kCura.Relativity.Client
{
	internal static class MetadataHelper
	{
		private const string WSDL_NS = "http://schemas.xmlsoap.org/wsdl/";

		/// <summary>
		/// Gets the endpoints of the service at the metadata address for the given contract, and the
		/// documentation element of the contract's port type (null when it has none), which holds
		/// the server's settings.
		/// </summary>
		internal static Tuple<List<ServiceEndpoint>, XmlElement> GetEndpoints(string url, Type contract)
		{
			ContractDescription contractDescription = ContractDescription.GetContract(contract);
			List<XmlDocument> documents = new List<XmlDocument>();
			LoadWsdl(url.Split('?')[0] + "?wsdl", documents, new HashSet<string>());

			List<XmlElement> elements = documents.SelectMany(d => d.DocumentElement.ChildNodes.OfType<XmlElement>()).Where(e => e.NamespaceURI == WSDL_NS).ToList();
			XmlElement portType = elements.FirstOrDefault(e => e.LocalName == "portType" && e.GetAttribute("name") == contractDescription.Name);
			XmlElement settingsXml = portType == null ? null : portType.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "documentation" && e.NamespaceURI == WSDL_NS);

			List<ServiceEndpoint> endpoints = new List<ServiceEndpoint>();
			foreach (XmlElement port in elements.Where(e => e.LocalName == "service").SelectMany(s => s.GetElementsByTagName("port", WSDL_NS).OfType<XmlElement>()))
			{
				string bindingName = LocalName(port.GetAttribute("binding"));
				XmlElement wsdlBinding = elements.FirstOrDefault(e => e.LocalName == "binding" && e.GetAttribute("name") == bindingName);
				XmlElement address = port.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "address");
				if (wsdlBinding == null || address == null || LocalName(wsdlBinding.GetAttribute("type")) != contractDescription.Name)
				{
					continue;
				}

				Uri location = new Uri(address.GetAttribute("location"));
				Binding binding = CreateBinding(location.Scheme);
				binding.Name = bindingName;
				binding.Namespace = wsdlBinding.OwnerDocument.DocumentElement.GetAttribute("targetNamespace");
				endpoints.Add(new ServiceEndpoint(contractDescription, binding, new EndpointAddress(location)));
			}
			return Tuple.Create(endpoints, settingsXml);
		}

		private static void LoadWsdl(string url, List<XmlDocument> documents, HashSet<string> loaded)
		{
			if (!loaded.Add(url))
			{
				return;
			}

			XmlDocument document = new XmlDocument();
			using (WebClient client = new WebClient())
			{
				document.LoadXml(client.DownloadString(url));
			}
			documents.Add(document);

			foreach (XmlElement import in document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "import" && e.NamespaceURI == WSDL_NS))
			{
				LoadWsdl(new Uri(new Uri(url), import.GetAttribute("location")).AbsoluteUri, documents, loaded);
			}
		}

		private static Binding CreateBinding(string scheme)
		{
			switch (scheme)
			{
				case RSAPIClientProxy<IDisposable>.HTTP:
					return new HttpBinding(SecurityMode.None);
				case RSAPIClientProxy<IDisposable>.HTTPS:
					return new HttpBinding(SecurityMode.Transport);
				case RSAPIClientProxy<IDisposable>.NETTCP:
					return new NetTcpBinding();
				case RSAPIClientProxy<IDisposable>.NETPIPE:
					return new NetNamedPipeBinding();
				default:
					throw new InvalidOperationException(RSAPIClientProxy<IDisposable>.INVALID_METADATA_ENDPOINT_SCHEME);
			}
		}

		/// <summary>
		/// WS2007HttpBinding without transaction flow when TransactionFlow is off. Mono adds the
		/// transaction flow element whatever TransactionFlow says, and its channel factory then
		/// leaves a transaction scope open on the thread that opens it.
		/// </summary>
		private class HttpBinding : WS2007HttpBinding
		{
			public HttpBinding(SecurityMode securityMode) : base(securityMode)
			{
			}

			public override BindingElementCollection CreateBindingElements()
			{
				BindingElementCollection elements = base.CreateBindingElements();
				if (!TransactionFlow)
				{
					elements.Remove(elements.Find<TransactionFlowBindingElement>());
				}
				return elements;
			}
		}

		private static string LocalName(string qualifiedName)
		{
			return qualifiedName.Substring(qualifiedName.IndexOf(':') + 1);
		}
	}
}
