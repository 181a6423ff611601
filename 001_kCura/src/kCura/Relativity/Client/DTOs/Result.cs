/*
 * Holds the outcome of one operation on a single artifact of type T: a success flag, the artifact,
 * a message and a list of warnings. Every member is marked required for data-contract
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client.DTOs
{
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public class Result<T> where T : Artifact
    {
        private bool _success;
        [DataMember(IsRequired = true)]
        public Boolean Success
        {
            get { return _success; }
            set { _success = value; }
        }

        private T _artifact;
        [DataMember(IsRequired = true)]
        public T Artifact
        {
            get { return _artifact; }
            set { _artifact = value; }
        }

        private string _message;
        [DataMember(IsRequired = true)]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Starts as an empty list, so warnings can be added to a new result without a null check.
        /// The setter can still replace it with null.
        /// </summary>
        private List<String> _warnings = new List<string>();
        [DataMember(IsRequired = true)]
        public List<String> WarningMessages
        {
            get { return _warnings; }
            set { _warnings = value; }
        }
    }
}
