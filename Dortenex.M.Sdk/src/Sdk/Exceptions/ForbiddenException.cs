/*
 * Narrower kind of PermissionException, so a catch of PermissionException or SdkException also
 * handles it. Its constructors only forward the message, inner exception or serialization data to
 * the base.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class ForbiddenException : PermissionException
    {
        public ForbiddenException() { }

        public ForbiddenException(string message) 
            : base(message) { }

        public ForbiddenException(string message, Exception exception)
            : base(message, exception) { }

        protected ForbiddenException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
