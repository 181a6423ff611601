/*
 * Reports a field lookup that failed, recording whichever key was used: a Guid, an integer id or a
 * name. Each constructor sets exactly one of the three properties, so a handler can test which one
 * is non-null to learn how the lookup was made.
 */
using System;
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
	[Serializable]
	public sealed class FieldNotFoundException : Exception
	{
		internal FieldNotFoundException(string message, Guid fieldGuid) : base(message)
		{
			FieldGuid = fieldGuid;
		}

		internal FieldNotFoundException(string message, Exception innerException, Guid fieldGuid) : base(message, innerException)
		{
			FieldGuid = fieldGuid;
		}

		internal FieldNotFoundException(string message, int fieldID) : base(message)
		{
			FieldID = fieldID;
		}

		internal FieldNotFoundException(string message, Exception innerException, int fieldID) : base(message, innerException)
		{
			FieldID = fieldID;
		}

		internal FieldNotFoundException(string message, string fieldName) : base(message)
		{
			FieldName = fieldName;
		}

		internal FieldNotFoundException(string message, Exception innerException, string fieldName) : base(message, innerException)
		{
			FieldName = fieldName;
		}

		/// <summary>
		/// Only base Exception state is restored; all three key properties come back null.
		/// </summary>
		private FieldNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public Guid? FieldGuid { get; internal set; }
		public int? FieldID { get; internal set; }
		public string FieldName { get; internal set; }
	}
}
