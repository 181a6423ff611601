/*
 * Groups ReadResult entries with an overall success flag and message. ValidateSuccess recomputes
 * that flag from the entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012")]
	public class ReadResultSet
	{

		#region Instance Members
		bool _success;
		List<ReadResult> _readResults = new List<ReadResult>();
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
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		[DataMember(IsRequired = true)]
		public List<ReadResult> ReadResults
		{
			get { return _readResults; }
			set { _readResults = value; }
		}
		#endregion Public Properties

		#region Public Methods
		/// <summary>
		/// Sets Success to true, then to false at the first entry whose Success is false, and stops
		/// scanning there. An empty list yields true. Flags [true, false, true] give false after
		/// two checks. A null ReadResults throws NullReferenceException.
		/// </summary>
		internal void ValidateSuccess()
		{
			_success = true;
			foreach (ReadResult readResult in ReadResults)
			{
				if (!readResult.Success)
				{
					_success = false;
					break;
				}
			}
		}
		#endregion Public Methods
	}
}
