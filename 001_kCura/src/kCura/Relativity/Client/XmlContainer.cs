using System.Runtime.Serialization;
using System.Xml;
using System.Linq;

namespace kCura.Relativity.Client
{
	/// <summary>
	/// Container type used to house the content returned from Relativity when a mass 
	/// operation as "dry run" for import, or export, is requested.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	public class XmlContainer
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlContainer"/> class.
		/// </summary>
		/// <param name="scriptBody">Full syntax used for the request.</param>
		internal XmlContainer(string scriptBody)
		{
			_scriptBody = scriptBody;
		}

		#endregion

		#region Fields
		/// <summary>
		/// The private field itself is the serialized member, so renaming it changes the contract.
		/// </summary>
		[DataMember(IsRequired = true)]
		private string _scriptBody;

		#endregion

		#region Information Properties

		/// <summary>
		/// Gets the string representation of the underlying XML document.
		/// </summary>
		/// <value>The string representation of the underlying XML document.</value>
		/// <remarks>This property gets the string representation of the underlying XML document.</remarks>
		public string AsText
		{
			get { return _scriptBody; }
		}


		/// <summary>
		/// Gets the corresponding <see cref="System.Xml.XmlDocument"/> of the underlying XML document string.
		/// </summary>
		/// <value>The corresponding <see cref="System.Xml.XmlDocument"/> of the underlying XML document string.</value>
		/// <remarks>This property gets the corresponding <see cref="System.Xml.XmlDocument"/> of the underlying XML document string.</remarks>
		public System.Xml.XmlDocument AsXmlDocument
		{
			get
			{
				// A new document is parsed on every access, so later changes to a returned
				// document do not affect this container.
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// Throws XmlException when the body is not well-formed XML, and
				// ArgumentNullException when it is null.
				doc.LoadXml(_scriptBody);
				return doc;
			}
		}

		#endregion

		#region Conversion Operator Definitions

		/// <summary>
		/// Define how this type should be cast/converted to an <see cref="System.Xml.XmlDocument"/> type.
		/// </summary>
		/// <param name="relScriptBody">The <see cref="kCura.Relativity.Client.XmlContainer"/> instance to convert.</param>
		/// <returns>As a <see cref="System.Xml.XmlDocument"/>, the conversion of the contentens.</returns>
		/// <remarks>Define how this type should be cast/converted to an <see cref="System.Xml.XmlDocument"/> type.</remarks>
		public static implicit operator XmlDocument(XmlContainer relScriptBody)
		{
			// A null container throws NullReferenceException instead of converting to null.
			return relScriptBody.AsXmlDocument;
		}
		#endregion
	}
}
