/*
 * Mail request addressed by numeric recipient ids; it is valid only when both the mail checks and
 * the id checks report no failures.
 */
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Notifications.Validators;

namespace Dortenex.M.Sdk.Models.Notifications
{
    public sealed class MailRequestById : MailRequest, IRequestById
    {
        public IList<long> Recipients { get; set; } = new List<long>();

        /// <summary>
        ///     Validate the request. Throws a ValidationException if the request is invalid.
        /// </summary>
        public override void Validate()
        {
            // Fresh validator instances are built each time, since a validator keeps every failure
            // it has ever recorded.
            ValidationFailure[] mailRequestFailures = new MailValidator().Validate(this);
            ValidationFailure[] failures = new RequestByIdValidator().Validate(this);

            if (mailRequestFailures.Length == 0 && failures.Length == 0)
            {
                return;
            }

            // Mail failures come first, so a missing template and an empty list give two failures
            // in that order.
            IEnumerable<ValidationFailure> allFailures = mailRequestFailures.Concat(failures);
            throw new ValidationException("MailRequestById is invalid.", allFailures);
        }
    }
}
