/*
 * Realtime request addressed by numeric recipient ids; Validate runs both the realtime and the id
 * validators and throws one exception holding all their failures.
 */
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Notifications.Validators;

namespace Dortenex.M.Sdk.Models.Notifications
{
    public sealed class RealtimeRequestById : RealtimeRequest, IRequestById
    {
        public IList<long> Recipients { get; set; } = new List<long>();

        /// <summary>
        ///     Validate the request. Throws a ValidationException if the request is invalid.
        /// </summary>
        public override void Validate()
        {
            // New validators are built per call, since each keeps its failures for its whole
            // lifetime.
            ValidationFailure[] realtimeFailures = new RealtimeValidator().Validate(this);
            ValidationFailure[] failures = new RequestByIdValidator().Validate(this);

            if (realtimeFailures.Length == 0 && failures.Length == 0)
            {
                return;
            }

            // Realtime failures come first; as the realtime validator only guards against null,
            // only recipient failures appear here.
            IEnumerable<ValidationFailure> allFailures = realtimeFailures.Concat(failures);
            throw new ValidationException("RealtimeRequestById is invalid.", allFailures);
        }
    }
}
