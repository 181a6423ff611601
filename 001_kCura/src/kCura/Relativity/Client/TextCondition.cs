/*
 * Builds a text field condition whose Value is either a single string or, for string arrays, an
 * XML fragment listing every string. XmlEncodedValue tells the two forms apart. Value, Operator
 * and XmlEncodedValue are backed by protected fields, and Value is virtual, so a subclass can
 * change how the string is stored.
 */
namespace kCura.Relativity.Client
{
	using kCura.Relativity.Client;
	using System;
	using System.Linq;
	using System.Xml.Linq;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	[DataContract(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof(TextConditionEnum))]
	public class TextCondition : FieldCondition
	{
		protected string _value;
		protected TextConditionEnum _operator;
		protected bool _xmlEncoded;

		public TextCondition(string field, TextConditionEnum op, string value)
		{
			this.Field = field;
			this.Value = value;
			this.Operator = op;
		}

		public TextCondition(int artifactID, TextConditionEnum op, string value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = value;
		}

		public TextCondition(Guid guid, TextConditionEnum op, string value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = value;
		}

		public TextCondition(string field, TextConditionEnum op, string[] value)
		{
			this.Field = field;
			this.Operator = op;
			// Each array item becomes a Value element inside a ValueList root, and XElement
			// escapes markup characters. For example, {"a", "b<c"} yields ValueList holding Value
			// "a" and Value "b&lt;c", indented by ToString. An empty array gives a self-closing
			// ValueList, and a null array throws ArgumentNullException.
			this.Value = new XElement("ValueList", from x in value select new XElement("Value", x)).ToString();
			// Set together with the XML form of Value; the single-string constructors leave this
			// flag false.
			this.XmlEncodedValue = true;
		}

		public TextCondition(int artifactID, TextConditionEnum op, string[] value)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
			this.Value = new XElement("ValueList", from x in value select new XElement("Value", x)).ToString();
			this.XmlEncodedValue = true;
		}

		public TextCondition(Guid guid, TextConditionEnum op, string[] value)
		{
			this.Guid = guid;
			this.Operator = op;
			this.Value = new XElement("ValueList", from x in value select new XElement("Value", x)).ToString();
			this.XmlEncodedValue = true;
		}

		public TextCondition(string field, TextConditionEnum op)
		{
			this.Field = field;
			this.Operator = op;
		}

		public TextCondition(int artifactID, TextConditionEnum op)
		{
			this.ArtifactID = artifactID;
			this.Operator = op;
		}

		public TextCondition(Guid guid, TextConditionEnum op)
		{
			this.Guid = guid;
			this.Operator = op;
		}

		public TextCondition()
		{
		}

		[DataMember(IsRequired = true)]
		public virtual string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		[DataMember(IsRequired = true)]
		public TextConditionEnum Operator
		{
			get
			{
				return this._operator;
			}
			set
			{
				this._operator = value;
			}
		}

		/// <summary>
		/// Optional in the contract, so a payload that omits it deserializes with the flag false,
		/// the same as the single-string constructors.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool XmlEncodedValue
		{
			get
			{
				return this._xmlEncoded;
			}
			set
			{
				this._xmlEncoded = value;
			}
		}
	}
}
