/*
 * SDK exception for internal errors, for example an unknown template variable type in the mappers.
 * Its constructors only forward the message, inner exception or serialization data to
 * SdkException.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class InternalException : SdkException
    {
        public InternalException() { }

        public InternalException(string message)
            : base(message) { }

        public InternalException(string message, Exception exception)
            : base(message, exception) { }

        protected InternalException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
