/*
 * Describes one script input: its name, value, string identifier, required flag, input type and a
 * string-to-string attribute map. All six are required data members, and there is no constructor
 * logic.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
    [DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
    public class RelativityScriptInputDetails
    {
        private string _name;
        private string _inputValue;
        private string _Id;
        private bool _isRequired;
        private RelativityScriptInputDetailsScriptInputType _scriptInputType;
        /// <summary>
        /// This field has no initializer, so Attributes is null until it is assigned or
        /// deserialized, and readers should expect null.
        /// </summary>
        private Dictionary<string, string> _attributes;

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

        [DataMember(IsRequired = true)]
        public Dictionary<string, string> Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        [DataMember(IsRequired = true)]
        public RelativityScriptInputDetailsScriptInputType InputType
        {
            get { return _scriptInputType; }
            set { _scriptInputType = value; }
        }

        [DataMember(IsRequired = true)]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// This IsRequired is a property of the input itself. It is separate from the DataMember
        /// IsRequired flag, which only makes the member mandatory in serialized data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }
    }
}
