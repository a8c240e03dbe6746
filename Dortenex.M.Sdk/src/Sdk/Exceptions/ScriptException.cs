/*
 * SDK exception for script errors. Its constructors only forward the message, inner exception or
 * serialization data to SdkException, so a catch of SdkException covers it as well.
 */
using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class ScriptException : SdkException
    {
        public ScriptException() { }

        public ScriptException(string message)
            : base(message) { }

        public ScriptException(string message, Exception exception)
            : base(message, exception) { }

        protected ScriptException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
