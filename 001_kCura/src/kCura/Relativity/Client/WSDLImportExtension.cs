/*
 * Hooks WSDL import so that subscribers receive each imported port type's documentation element.
 * Only contract import raises the event; the before-import and endpoint hooks do nothing.
 */
using System.Web.Services.Description;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Xml;
using System.ServiceModel.Description;

namespace kCura.Relativity.Client
{
    /// <summary>
    /// Passes the documentation element of imported WSDL contracts on to subscribers.
    /// </summary>
	public class WSDLImportExtension : IWsdlImportExtension
	{
		/// <summary>
		/// Handlers get the raw documentation element, not a parsed contract.
		/// </summary>
		public delegate void ClientSendFromWsdlImporterEventHandler(XmlElement xmlelement);

		public event ClientSendFromWsdlImporterEventHandler ClientSendFromWsdlImporter;

		public void BeforeImport(ServiceDescriptionCollection wsdlDocuments, XmlSchemaSet xmlSchemas, ICollection<XmlElement> policy)
		{
		}

		/// <summary>
		/// Raises ClientSendFromWsdlImporter with the documentation element of the imported port type.
		/// </summary>
		public void ImportContract(WsdlImporter importer, WsdlContractConversionContext context)
		{
			// With no subscriber, the import proceeds and the documentation is dropped.
			if (ClientSendFromWsdlImporter != null)
			{
				ClientSendFromWsdlImporter(context.WsdlPortType.DocumentationElement);
			}
		}

		public void ImportEndpoint(WsdlImporter importer, WsdlEndpointConversionContext context)
		{
		}
	}
}
