/*
 * Exception for an invalid field, always built with a message and an inner exception.
 */
using System;

namespace Relativity.SDK.Services.Exceptions
{
    public class InvalidFieldException : Exception
    {
        public InvalidFieldException(string message, Exception innerEx)
            : base(message, innerEx)
        {

        }
    }
}
