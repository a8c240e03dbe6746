/*
 * Checks the recipient id list of a request: a null list, an empty list and any non-positive id
 * each produce a failure, collected in the inherited list.
 */
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Notifications.Validators
{
    internal class RequestByIdValidator : ValidatorBase
    {
        internal ValidationFailure[] Validate(IRequestById requestById)
        {
            SdkGuard.NotNull(nameof(requestById), requestById);

            if (requestById.Recipients == null)
            {
                ValidationFailure failure = new ValidationFailure(string.Format("{0} cannot be null.", "Recipients"), "Recipients");
                AddFailure(failure);
                // Stops here because the count and loop checks would dereference the null list.
                return GetFailures();
            }

            // An empty list adds its failure, and the loop below then finds nothing.
            if (requestById.Recipients.Count == 0)
            {
                ValidationFailure failure = new ValidationFailure(string.Format("At least 1 recipient must be specified."), "Recipients");
                AddFailure(failure);
            }

            foreach (long id in requestById.Recipients)
            {
                if (id <= 0)
                {
                    ValidationFailure failure = new ValidationFailure(string.Format("Ids must be strictly positive."), "Recipients");
                    AddFailure(failure);
                    // Non-positive ids are reported once: [5, 0, -3] gives a single failure.
                    break;
                }
            }

            return GetFailures();
        }
    }
}
