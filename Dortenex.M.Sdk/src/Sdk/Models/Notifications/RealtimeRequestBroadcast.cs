using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Notifications.Validators;

namespace Dortenex.M.Sdk.Models.Notifications
{
    /// <summary>
    /// Real-time request with no recipient list; only the base checks apply.
    /// </summary>
    public sealed class RealtimeRequestBroadcast : RealtimeRequest
    {
        /// <summary>
        ///     Validate the request. Throws a ValidationException if the request is invalid.
        /// </summary>
        public override void Validate()
        {
            // RealtimeValidator currently adds no failures, so this throws only through its null
            // guard.
            ValidationFailure[] failures = new RealtimeValidator().Validate(this);

            if (failures.Length > 0)
            {
                throw new ValidationException("RealtimeRequestBroadcast is invalid.", failures);
            }
        }
    }
}
