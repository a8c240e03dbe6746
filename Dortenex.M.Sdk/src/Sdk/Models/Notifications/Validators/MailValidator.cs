/*
 * Checks that a mail request names a template, recording failures in the inherited list and
 * returning them as an array, which is empty when the name is set.
 */
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Notifications.Validators
{
    internal class MailValidator : ValidatorBase
    {
        internal ValidationFailure[] Validate(IMailRequest mailRequest)
        {
            SdkGuard.NotNull(nameof(mailRequest), mailRequest);

            // Null, "" and "  " each fail the check.
            if (string.IsNullOrWhiteSpace(mailRequest.MailTemplateName))
            {
                ValidationFailure failure = new ValidationFailure(string.Format("{0} cannot be null or whitespace.", "MailTemplateName"), "MailTemplateName");
                AddFailure(failure);
            }

            return GetFailures();
        }
    }
}
