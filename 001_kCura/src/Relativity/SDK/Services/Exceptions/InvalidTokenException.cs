/*
 * Exception for a rejected sign-in token, marked serializable so it can cross process boundaries.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.SDK.Services.Exceptions
{
    [Serializable]
    public class InvalidTokenException : Exception
    {
        public InvalidTokenException(string message) 
            : base(message) 
        { 
        }

        /// <summary>
        /// Deserialization calls this through reflection, so it can stay private.
        /// </summary>
        private InvalidTokenException(SerializationInfo info, 
            StreamingContext context) 
            : base(info, context) 
        {
        }
    }
}
