/*
 * Outcome for one read: a success flag, an Artifact and a message, all required data members.
 * ReadResultSet derives its own Success from these flags.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class ReadResult
	{
		#region Instance Members
		private bool _success;
		private Artifact _artifact;
		private string _message;
		#endregion Instance Members

		#region Public Properties
		[DataMember(IsRequired = true)]
		public bool Success
		{
			get { return _success; }
			set { _success = value; }
		}

		[DataMember(IsRequired = true)]
		public Artifact Artifact
		{
			get { return _artifact; }
			set { _artifact = value; }
		}

		[DataMember(IsRequired = true)]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}
		#endregion Public Properties
	}
}
