/*
 * Result of a bulk create: a success flag, a count, a message and a per-item Result list, all
 * required when deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class MassCreateResult
	{

		[DataMember(IsRequired = true)]
		public bool Success
		{
			get { return _success; }
			set { _success = value; }
		}
		private bool _success;

		[DataMember(IsRequired = true)]
		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _count;

		[DataMember(IsRequired = true)]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}
		private string _message;

		[DataMember(IsRequired = true)]
		public List<Result> Results
		{
			get { return _results; }
			set { _results = value; }
		}
		/// <summary>
		/// The empty list only covers objects built in code. A payload must carry Results, since
		/// IsRequired makes its absence a deserialization error.
		/// </summary>
		private List<Result> _results = new List<Result>();

	}
}
