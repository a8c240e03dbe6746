using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Notifications.Validators;

namespace Dortenex.M.Sdk.Models.Notifications
{
    /// <summary>
    /// Mail request with no recipient list, so only the template name is checked.
    /// </summary>
    public sealed class MailRequestBroadcast : MailRequest
    {
        /// <summary>
        ///     Validate the request. Throws a ValidationException if the request is invalid.
        /// </summary>
        public override void Validate()
        {
            // A new validator per call keeps failures from one validation out of the next.
            ValidationFailure[] failures = new MailValidator().Validate(this);

            if (failures.Length > 0)
            {
                throw new ValidationException("MailRequestBroadcast is invalid.", failures);
            }
        }
    }
}
