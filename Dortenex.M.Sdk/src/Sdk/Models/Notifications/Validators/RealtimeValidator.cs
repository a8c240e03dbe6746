/*
 * Only guards the request against null through SdkGuard; for any request it returns a new empty
 * array, so it adds no failures.
 */
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Notifications.Validators
{
    internal class RealtimeValidator
    {
        internal ValidationFailure[] Validate(IRealtimeRequest realtimeRequest)
        {
            SdkGuard.NotNull(nameof(realtimeRequest), realtimeRequest);
            return new ValidationFailure[] { };
        }
    }
}
