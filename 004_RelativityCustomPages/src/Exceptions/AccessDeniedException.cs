/*
 * Signals failed session or user checks; the parameterless form uses the message "Access Denied".
 */
using System;

namespace Relativity.CustomPages.Exceptions
{
	internal class AccessDeniedException : Exception
	{
		public AccessDeniedException() : base("Access Denied")
		{

		}
		public AccessDeniedException(string message) : base(message)
		{

		}
	}
}
