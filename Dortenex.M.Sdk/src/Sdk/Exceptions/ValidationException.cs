/*
 * SDK exception that carries a list of validation failures next to its message. The constructors
 * fill that list from a single failure or a sequence, and ToString formats the message, each
 * failure on its own line and the stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Dortenex.M.Sdk.Exceptions
{
    [Serializable]
    public class ValidationException : SdkException
    {
        public ValidationException() { }

        public ValidationException(string message) 
            : base(message) { }

        public ValidationException(string message, Exception exception) 
            : base(message, exception) { }

        public ValidationException(string message, ValidationFailure failure) 
            : base(message)
        {
            // A null failure leaves the list empty; the list already exists here because property
            // initializers run before the constructor body.
            if (failure != null)
                Failures.Add(failure);
        }

        public ValidationException(string message, IEnumerable<ValidationFailure> failures) 
            : base(message)
        {
            // Replaces the default list with a new list built from the sequence; a null sequence
            // keeps the empty default.
            if (failures != null)
                Failures = failures.ToList();
        }

        public ValidationException(string message, IEnumerable<ValidationFailure> failures, Exception exception) 
            : base(message, exception)
        {
            if (failures != null)
                Failures = failures.ToList();
        }

        protected ValidationException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
            : base(serializationInfo, streamingContext) { }

        /// <summary>
        /// Getter-only, so outside the constructors the list can be changed through Add or Remove
        /// but never swapped.
        /// </summary>
        public IList<ValidationFailure> Failures { get; } = new List<ValidationFailure>();

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            var exceptionName = GetType().FullName;
            sb.Append(exceptionName + ": ");

            // Exception.Message falls back to "Exception of type '<full name>' was thrown." when
            // no message was given; that case and null both print the placeholder text.
            if (Message == null || Message == $"Exception of type '{exceptionName}' was thrown.")
                sb.AppendLine("exception message was not specified.");
            else
                sb.AppendLine(Message);

            if (Failures.Count == 0)
            {
                sb.AppendLine("Failures: none specified.");
            }
            else
            {
                sb.AppendLine("Failures:");
                foreach (var failure in Failures)
                {
                    // Each entry is formatted by ValidationFailure.ToString, for example "\tName:
                    // is required".
                    sb.AppendLine("\t" + failure);
                }
            }

            sb.AppendLine("Stack trace:");
            // StackTrace is null until the exception has been thrown, and then only an empty line
            // follows the header.
            sb.AppendLine(StackTrace);
            return sb.ToString();
        }

    }
}
