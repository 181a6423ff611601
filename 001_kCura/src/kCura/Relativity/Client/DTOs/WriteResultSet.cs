/*
 * Extends ResultSet<T> with the kind of result set and a count for mass operations. Both are
 * required data-contract members alongside the inherited success flag, message and results.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client.DTOs
{
    [Serializable]
    [DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
    public class WriteResultSet<T> : ResultSet<T> where T : Artifact
    {
        private ResultSetType _resultSetType;
        [DataMember(IsRequired = true)]
        public ResultSetType ResultSetType
        {
            get { return _resultSetType; }
            set { _resultSetType = value; }
        }

        /// <summary>
        /// The backing field is named _count, but serialization uses the property name
        /// MassOperationCount.
        /// </summary>
        private int _count;
        [DataMember(IsRequired = true)]
        public int MassOperationCount
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
