/*
 * Script outcome holding a returned Artifact list, a count, a RelativityScriptTypeEnum return
 * type, a success flag and a message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class RelativityScriptResult
	{
		/// <summary>
		/// Only instances built in code start with this empty list, because deserialization
		/// bypasses the initializer. The private setter stops callers from replacing the list.
		/// </summary>
		private List<Artifact> _artifactList = new List<Artifact>();
		private int _count;
		private RelativityScriptTypeEnum _returnType;
		private bool _success;
		private string _message;

		[DataMember(IsRequired = true)]
		public List<Artifact> Artifacts
		{
			get { return _artifactList; }
			private set { _artifactList = value; }
		}

		/// <summary>
		/// Stored separately and not derived from Artifacts.Count.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int Count
		{
			get
			{
				return _count;
			}
			set
			{
				_count = value;
			}
		}

		[DataMember(IsRequired = true)]
		public RelativityScriptTypeEnum ReturnType
		{
			get
			{
				return _returnType;
			}
			set
			{
				_returnType = value;
			}
		}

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

	}
}
