/*
 * Mail request addressed by usernames; it is valid only when both the mail checks and the username
 * checks report no failures.
 */
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Notifications.Validators;

namespace Dortenex.M.Sdk.Models.Notifications
{
    public sealed class MailRequestByUsername : MailRequest, IRequestByUsername
    {
        public IList<string> Recipients { get; set; } = new List<string>();

        /// <summary>
        ///     Validate the request. Throws a ValidationException if the request is invalid.
        /// </summary>
        public override void Validate()
        {
            // Fresh validators are built per call because each one accumulates failures and never
            // clears them.
            ValidationFailure[] mailRequestFailures = new MailValidator().Validate(this);
            ValidationFailure[] failures = new RequestByUsernameValidator().Validate(this);

            if (mailRequestFailures.Length == 0 && failures.Length == 0)
            {
                return;
            }

            // Mail failures come first, so a missing template plus a whitespace username give two
            // failures in that order.
            IEnumerable<ValidationFailure> allFailures = mailRequestFailures.Concat(failures);
            throw new ValidationException("MailRequestByUsername is invalid.", allFailures);
        }
    }
}
