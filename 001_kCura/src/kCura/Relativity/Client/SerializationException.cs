/*
 * Carries a coded reason why request content sent to the service was rejected, plus string
 * arguments for the detailed message; in this namespace the bare name means this class, not the
 * System.Runtime.Serialization one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace kCura.Relativity.Client
{
	[Serializable]
	public class SerializationException : Exception
	{
		/// <summary>
		/// No values are assigned, so the codes number from 0 in declared order.
		/// </summary>
		public enum SerializationExceptionID
		{
			BODY_CANNOT_BE_EMPTY_IT_MUST_CONTAIN_ONE_ARTIFACT,
			BODY_MUST_BE_VALID_JSON,
			FIELD_INVALID_OR_MISSING_DATA,
			FIELD_COLLECTION_INVALID_NOT_A_JSON_ARRAY,
			JSON_VALUE_HAS_INTEGER_OUT_OF_RANGE_FMT,
			FIELDS_COLLECTION_ITEM_INVALID_VALUE,
			INVALID_FIELD_DATA_VALUE_LIST_WITH_INVALID_UPDATE_BEHAVIOR,
			INVALID_FIELD_DATA_VALUE_LIST_CONTAINS_BEHAVIOR_WITHOUT_A_JARRAY,
			INVALID_FIELD_DATA_VALUE_LIST_WITH_MULTIPLE_UPDATE_BEHAVIORS,
			INVALID_FIELD_DATA_MULTI_OBJECT_FIELD_WITH_UPDATE_BEHAVIOR,
			INVALID_FIELD_DATA_COULD_NOT_DETERMINE_INTENT_OF_JARRAY,
			INVALID_FIELD_DATA_JARRAY_NOT_ALL_STRINGS,
			FIELD_VALUE_FOR_OBJECT_IS_MISSING_REQUIRED_PROPERTY,
			FIELD_INVALID_OR_MISSING_DATA_SINGLEOBJECT,
			INVALID_FIELD_DATA_AN_ITEM_IN_A_FIELD_VALUE_JARRAY_IS_NOT_A_JOBJECT,
			FIELD_VALUE_FOR_OBJECT_IS_MISSING_ARIFACTID_OR_GUIDS,
			INVALID_FIELD_NAME_WHERE_USERS_OR_GROUPS_WERE_EXPECTED,
			FIELD_INVALID,
			EXCEPTION_OBJECT_MUST_BE_POPULATED,
			EXCEPTION_INVALID_PARAMETER_LIST
		}

		/// <summary>
		/// Message stays the base default text; calling with no extra arguments stores an empty
		/// array, not null.
		/// </summary>
		public SerializationException(SerializationExceptionID id, params string[] detailedMessageArguments)
		{
			ID = id;
			DetailedMessageArgument = detailedMessageArguments;
		}

		public SerializationException()
		{
		}

		public SerializationException(string message) : base(message)
		{
		}

		public SerializationException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected SerializationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The other constructors leave ID at 0, which is
		/// BODY_CANNOT_BE_EMPTY_IT_MUST_CONTAIN_ONE_ARTIFACT.
		/// </summary>
		public SerializationExceptionID ID
		{
			get;
			set;
		}

		/// <summary>
		/// Only the coded constructor sets this; every other path, deserialization included, leaves
		/// it null.
		/// </summary>
		public string[] DetailedMessageArgument
		{
			get;
			private set;
		}
	}
}
