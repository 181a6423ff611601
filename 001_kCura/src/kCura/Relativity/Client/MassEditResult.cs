/*
 * Result of a bulk edit, with the same four required members and shape as the bulk create result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class MassEditResult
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
		/// Starts empty when constructed in code, so Results.Add works at once. Deserialized
		/// objects take the list from the payload instead.
		/// </summary>
		private List<Result> _results = new List<Result>();
	}
}
