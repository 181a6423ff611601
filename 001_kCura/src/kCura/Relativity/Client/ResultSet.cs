/*
 * Aggregates Result entries with an overall success flag, message, ResultSetType and a
 * mass-operation count. UpdateSuccessFromResults derives Success from the entries, so it must run
 * after Results is filled for the flag to reflect them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
    public class ResultSet
    {
        #region Fields

        private bool _success;
        private string _message;
        private ResultSetType _resultSetType;
        private int _count;

    	#endregion //Fields

        #region Constructors

        public ResultSet()
        {
        }

        #endregion //Constructors

        #region Properties

        [DataMember(IsRequired = true)]
        public bool Success
        {
            get { return _success; } 
            set { _success = value; }
        }

        [DataMember(IsRequired = true)]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    
		private List<Result> _results = new List<kCura.Relativity.Client.Result>();

		[DataMember(IsRequired = true)]
        public List<Result> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        [DataMember(IsRequired = true)]
        public ResultSetType ResultSetType
        {
            get { return _resultSetType; }
            set { _resultSetType = value; }
        }

        /// <summary>
        /// Backed by _count and independent of Results.Count.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int MassOperationCount
        {
            get { return _count; }
            set { _count = value; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Success is true only when Results is non-null, non-empty and every entry succeeded, so
        /// [true, true] gives true while [] and [true, false] give false. Unlike
        /// ReadResultSet.ValidateSuccess, an empty or null list gives false.
        /// </summary>
        internal void UpdateSuccessFromResults()
        {
            if(Results == null || !Results.Any() || Results.Any(result => !result.Success))
            {
                _success = false;
                return;
            }

            _success = true;
        }

        #endregion Methods
    }
}
