/*
 * Base of the SDK exceptions that derive from it directly or through PermissionException and
 * NotFoundException; WebApiException derives from Exception instead. The constructors just forward
 * to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class SdkException : Exception
    {
        public SdkException() { }

        public SdkException(string message) 
            : base(message) { }

        public SdkException(string message, Exception exception)
            : base(message, exception) { }

        protected SdkException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
            : base(serializationInfo, streamingContext) { }
    }
}
