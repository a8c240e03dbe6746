/*
 * SDK exception for something that could not be found, and the base of PropertyNotFoundException.
 * Its constructors only forward the message, inner exception or serialization data to
 * SdkException.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class NotFoundException : SdkException
    {
        public NotFoundException() { }

        public NotFoundException(string message)
            : base(message) { }

        public NotFoundException(string message, Exception exception)
            : base(message, exception) { }

        protected NotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
