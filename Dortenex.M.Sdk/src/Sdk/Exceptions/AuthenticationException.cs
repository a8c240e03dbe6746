/*
 * SDK exception for failed authentication. Each constructor only forwards the message, inner
 * exception or serialization data to SdkException, so catching SdkException also catches this
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class AuthenticationException : SdkException
    {
        public AuthenticationException() { }

        public AuthenticationException(string message)
            : base(message) { }

        public AuthenticationException(string message, Exception exception)
            : base(message, exception) { }

        protected AuthenticationException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
