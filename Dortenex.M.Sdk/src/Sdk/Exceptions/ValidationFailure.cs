/*
 * Immutable pair of a failure message and the source it applies to. ToString prints "source:
 * message" and substitutes placeholder text for whichever part is null.
 */
namespace Dortenex.M.Sdk.Exceptions
{
    public class ValidationFailure
    {
        public ValidationFailure(string message, string source)
        {
            Message = message;
            Source = source;
        }

        public string Source { get; }
        public string Message { get; }

        public override string ToString()
        {
            return $"{Source ?? "No source was specified"}: {Message ?? "No message was specified"}";
        }
    }
}
