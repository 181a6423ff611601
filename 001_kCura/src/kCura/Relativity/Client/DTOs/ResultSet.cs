/*
 * Groups per-artifact Result<T> entries under an overall success flag and message, serialized
 * under the same data contract as Result<T>. UpdateSuccessFromResults recomputes the overall flag
 * from the entries, and WriteResultSet<T> builds on this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client.DTOs
{
    [Serializable]
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public class ResultSet<T> where T : Artifact
    {
        private bool _success;
        [DataMember(IsRequired = true)]
        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }
        private string _message;
        [DataMember(IsRequired = true)]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// Begins empty, so the default instance has no results and UpdateSuccessFromResults leaves
        /// Success untouched.
        /// </summary>
        private List<Result<T>> _results = new List<Result<T>>();
        [DataMember(IsRequired = true)]
        public List<Result<T>> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        /// <summary>
        /// This method is used internally in order to mainting backwards compatiblity.
        /// </summary>
        internal void UpdateSuccessFromResults()
        {
            // Success is set to true only when there is at least one result. With null or empty
            // Results, the flag keeps whatever value it already had.
            if (Results != null && Results.Any() == true)
            {
                _success = true;
            }

            // The empty fallback keeps a null Results from throwing. The first failed entry sets
            // the flag to false and ends the loop, so for entries [true, false, true] the flag
            // goes true, then false at the second entry.
            foreach (var item in Results ?? Enumerable.Empty<Result<T>>())
            {
                if (item.Success == false)
                {
                    _success = false;
                    break;
                }
            }
        }
    }
}
