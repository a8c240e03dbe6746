/*
 * Extends FetchJobRequest with a list of Azure blob keys and checks that list in Validate.
 * Validate returns silently when the list is valid and otherwise throws one ValidationException
 * describing the problems.
 */
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.Models.Jobs
{
    public class AzureFetchJobRequest : FetchJobRequest
    {
        public IList<AzureBlobKey> Keys { get; set; } = new List<AzureBlobKey>();

        public AzureFetchJobRequest(string description, long assetId)
            : base(description, assetId)
        {
        }

        public override void Validate()
        {
            // A null list is reported at once with a single failure, since there is nothing to
            // iterate.
            if (Keys == null)
            {
                var failure = new ValidationFailure("Keys property cannot be null", "AzureFetchJobRequest");
                throw new ValidationException("Azure fetch job is invalid.", failure);
            }

            // Stays null until the first null entry, so a valid list allocates nothing; two null
            // keys yield two failures.
            List<ValidationFailure> failures = null;
            foreach (AzureBlobKey key in Keys)
            {
                if (key == null)
                {
                    if (failures == null)
                    {
                        failures = new List<ValidationFailure>();
                    }

                    failures.Add(new ValidationFailure("The URL cannot be null.", "AzureFetchJobRequest"));
                }
            }

            if (failures != null && failures.Any())
            {
                throw new ValidationException("Azure fetch job is invalid.", failures);
            }
        }
    }
}
