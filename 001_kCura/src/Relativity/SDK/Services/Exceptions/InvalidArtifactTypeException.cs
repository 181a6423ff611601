/*
 * Exception for an unsupported artifact type, carrying a MessageType flag that callers set to say
 * how its message text reads.
 */
using System;

namespace Relativity.SDK.Services.Exceptions
{
	public class InvalidArtifactTypeException : Exception
	{
		/// <summary>
		/// Neither constructor sets this, so it starts as SentenceFragmentForGenericBeginning, the
		/// enum's zero value.
		/// </summary>
		private InvalidArtifactTypeException.MessageEnum _messageType;
	public enum MessageEnum   {
					 SentenceFragmentForGenericBeginning
					 ,CompleteSentence

	}
	public InvalidArtifactTypeException.MessageEnum MessageType
	  {
		get { return this._messageType; }
		set { this._messageType = value; }
	  }


    public InvalidArtifactTypeException(string message)
      : base(message)
    {

    }

	public InvalidArtifactTypeException(string message, Exception innerEx)
	  : base(message, innerEx)
	{

	}
	}
}
