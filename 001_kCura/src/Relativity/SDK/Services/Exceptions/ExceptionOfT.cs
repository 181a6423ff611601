/*
 * Declares message-only exception types for the SDK services, each passing its message straight to
 * Exception. It also declares RelativityScriptException, a data contract that carries a message
 * but does not derive from Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.SDK.Services.Exceptions
{
	public class ArtifactIDRequiredException : Exception
	{
		public ArtifactIDRequiredException(string message) : base(message)
		{

		}
	}

	public class ArtifactNameRequiredException : Exception
	{
		public ArtifactNameRequiredException(string message) : base(message)
		{

		}
	}

	public class CaseRequiredException : Exception
	{
		public CaseRequiredException(string message) : base(message)
		{

		}
	}

	public class CodeTypeRequiredException : Exception
	{
		public CodeTypeRequiredException(string message) : base(message)
		{

		}
	}

	public class InvalidLoginCredentialsException : Exception
	{
		public InvalidLoginCredentialsException(string message) : base(message)
		{

		}
	}

	/// <summary>
	/// Because this is a plain data contract and not an Exception, it cannot be thrown; it can only
	/// be passed around or serialized as data, with Message as its only member.
	/// </summary>
	[DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Exceptions")]
	public class RelativityScriptException
	{
		private string _message;

		/// <summary>
		/// IsRequired makes DataContractSerializer reject, on deserialization, any input that lacks
		/// a Message element.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public RelativityScriptException(string message)
		{
			this._message = message;
		}
	}

	public class RequiredFieldException : Exception
	{
		public RequiredFieldException(string message) : base(message)
		{

		}
	}

	public class RequiredLoginCredentialsException : Exception
	{
		public RequiredLoginCredentialsException(string message) : base(message)
		{

		}
	}

	public class TokenExpiredException : Exception
	{
		public TokenExpiredException(string message) : base(message)
		{

		}
	}

	public class UnsupportedArtifactTypeException : Exception
	{
		public UnsupportedArtifactTypeException(string message) : base(message)
		{

		}
	}

	public class UnsupportedCodeException : Exception
	{
		public UnsupportedCodeException(string message) : base(message)
		{

		}
	}

	public class UnsupportedFieldTypeException : Exception
	{
		public UnsupportedFieldTypeException(string message) : base(message)
		{

		}
	}
}
