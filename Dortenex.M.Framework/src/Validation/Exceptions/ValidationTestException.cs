using System;
using System.Runtime.Serialization;

namespace Dortenex.M.Framework.Validation.Exceptions
{
    /// <summary>
    /// Exception thrown test extensions when a validation test should fail.
    /// </summary>
    [Serializable]
    public class ValidationTestException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationTestException"/> class.
        /// </summary>
        public ValidationTestException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationTestException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ValidationTestException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationTestException"/> class with a specified error message and a reference to the inner exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="exception">The exception that is the cause of the current exception.</param>
        public ValidationTestException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationTestException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        public ValidationTestException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
