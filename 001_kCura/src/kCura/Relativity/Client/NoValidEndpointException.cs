/*
 * Thrown when no connection endpoint could be used, and keeps one error text per scheme along with
 * the authentication type that was tried. Message joins the base message with each scheme's text,
 * so a single line shows every failure at once.
 */
namespace kCura.Relativity.Client
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [Serializable]
    public class NoValidEndpointException : Exception
    {
        /// <summary>
        /// This field is public and mutable. Message reads it on every access, so later edits
        /// change the reported text.
        /// </summary>
        public Dictionary<Scheme, string> EndpointExceptionsDictionary;
        public AuthenticationType AuthType;

        public NoValidEndpointException(Dictionary<Scheme, string> dictionary, AuthenticationType authenticationType)
        {
            this.EndpointExceptionsDictionary = dictionary;
            this.AuthType = authenticationType;
        }

        public NoValidEndpointException(string message, Dictionary<Scheme, string> dictionary, AuthenticationType authenticationType)
            : base(message)
        {
            this.EndpointExceptionsDictionary = dictionary;
            this.AuthType = authenticationType;
        }

        public NoValidEndpointException(string message, Exception inner, Dictionary<Scheme, string> dictionary, AuthenticationType authenticationType)
            : base(message, inner)
        {
            this.EndpointExceptionsDictionary = dictionary;
            this.AuthType = authenticationType;
        }

        /// <summary>
        /// The scheme errors and the authentication type come in as arguments, not from info.
        /// </summary>
        public NoValidEndpointException(SerializationInfo info, StreamingContext context, Dictionary<Scheme, string> dictionary, AuthenticationType authenticationType)
            : base(info, context)
        {
            this.EndpointExceptionsDictionary = dictionary;
            this.AuthType = authenticationType;
        }

        public override string Message
        {
            get
            {
                var schemeErrorMessage = string.Empty;

                if (this.EndpointExceptionsDictionary != null)
                {
                    // Each entry becomes "Key: text", in the dictionary's enumeration order. For
                    // base "No endpoint" with entries K1: "timeout" and K2: "refused", the result
                    // is "No endpoint | K1: timeout | K2: refused".
                    var schemeErrorMessageCollection = from e in this.EndpointExceptionsDictionary
                                                       select string.Format("{0}: {1}", e.Key.ToString(), e.Value);

                    schemeErrorMessage = string.Join(" | ", schemeErrorMessageCollection);
                }

                // A null or empty dictionary leaves the joined text empty. In that case only the
                // base message is returned, with no trailing separator.
                return !string.IsNullOrEmpty(schemeErrorMessage) ? string.Format("{0} | {1}", base.Message, schemeErrorMessage) : base.Message;
            }
        }
    }
}
