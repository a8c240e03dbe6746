/*
 * Checks a request's username recipients: a null list, an empty list and any null or whitespace
 * username each produce a failure, gathered in the inherited list.
 */
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Notifications.Validators
{
    internal class RequestByUsernameValidator : ValidatorBase
    {
        internal ValidationFailure[] Validate(IRequestByUsername requestByUsername)
        {
            SdkGuard.NotNull(nameof(requestByUsername), requestByUsername);

            if (requestByUsername.Recipients == null)
            {
                ValidationFailure failure = new ValidationFailure(string.Format("{0} cannot be null.", "Recipients"), "Recipients");
                AddFailure(failure);
                // Returns early because the count and loop checks would dereference the null list.
                return GetFailures();
            }

            // An empty list adds its failure, and the loop then has nothing to inspect.
            if (requestByUsername.Recipients.Count == 0)
            {
                ValidationFailure failure = new ValidationFailure(string.Format("At least 1 recipient must be specified."), "Recipients");
                AddFailure(failure);
            }

            foreach (string username in requestByUsername.Recipients)
            {
                if (string.IsNullOrWhiteSpace(username))
                {
                    ValidationFailure failure = new ValidationFailure(string.Format("Usernames cannot be null or whitespace.."), "Recipients");
                    AddFailure(failure);
                    // Bad usernames are reported once: ["ann", " ", null] gives a single failure.
                    break;
                }
            }

            return GetFailures();
        }
    }
}
