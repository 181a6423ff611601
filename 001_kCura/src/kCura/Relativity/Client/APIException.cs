/*
 * Exception type whose internal constructors can attach a result object to its Data under the
 * "Result" key.
 */
namespace kCura.Relativity.Client
{
	using System;

	public class APIException : Exception
	{
		internal APIException(string message) : base(message) { }
		internal APIException(string message, object result) : base(message) { AddResult(result); }
		internal APIException() { }
					

		internal void AddResult(object result)
		{			
			// Data.Add rejects a key that is already present, so a second call on the same
			// exception throws.
			this.Data.Add("Result", result);
		}		
	}
}
