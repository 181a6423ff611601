/*
 * Name and value pair for a script input, both required data members. There is no parameterless
 * constructor, and the data contract serializer does not need one.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class RelativityScriptInput
	{
		private string _name;
		private string _inputValue;

		public RelativityScriptInput( string name, string value )
		{
			Name = name;
			InputValue = value;
		}

		[DataMember(IsRequired = true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[DataMember(IsRequired = true)]
		public string InputValue
		{
			get { return _inputValue; }
			set { _inputValue = value; }
		}
	}
}
