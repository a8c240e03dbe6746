/*
 * Narrower kind of NotFoundException for a missing property, so catching NotFoundException or
 * SdkException also handles it. Its constructors only forward the message, inner exception or
 * serialization data to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class PropertyNotFoundException : NotFoundException
    {
        public PropertyNotFoundException() { }

        public PropertyNotFoundException(string message) 
            : base(message) { }

        public PropertyNotFoundException(string message, Exception exception) 
            : base(message, exception) { }

        protected PropertyNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
            : base(serializationInfo, streamingContext) { }
    }
}
