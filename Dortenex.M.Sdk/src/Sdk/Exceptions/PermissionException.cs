/*
 * SDK exception for permission failures, and the base of ForbiddenException, so one catch handles
 * both. Its constructors only forward the message, inner exception or serialization data to
 * SdkException.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class PermissionException : SdkException
    {
        public PermissionException() { }

        public PermissionException(string message) 
            : base(message) { }

        public PermissionException(string message, Exception exception) 
            : base(message, exception) { }

        protected PermissionException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
            : base(serializationInfo, streamingContext) { }
    }
}
