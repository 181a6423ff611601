/*
 * Query response holding a success flag, a message, two token strings, a list of Artifact objects
 * and a total count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
	public class QueryResult
	{

		#region Instance Members
		private string _token;
		private string _message;
		private bool _success;
		/// <summary>
		/// This initializer runs only for instances built in code. The data contract serializer
		/// skips constructors and initializers, so deserialized instances get the list from the
		/// data.
		/// </summary>
		private List<Artifact> _artifactList = new List<Artifact>();
		private int _totalCount;
	   #endregion Instance Members

        #region Public Properties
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

		[DataMember(IsRequired = true)]
		public string QueryToken
		{
			get { return _token; }
			set { _token = value; }
		}

		[DataMember(IsRequired = true)]
		internal string QCMToken { get; set; }

		[DataMember(IsRequired = true)]
		public List<Artifact> QueryArtifacts
		{
			get { return _artifactList; }
			// The private setter keeps callers from replacing the list, while the serializer can
			// still assign it.
			private set { _artifactList = value; }
		}

		[DataMember(IsRequired = true)]
		public int TotalCount
		{
			get { return _totalCount; }
			set { _totalCount = value; }
		}
        #endregion Public Properties
    }
}
