/*
 * Adds a list of file URIs to a fetch job and validates it: a null list throws at once, otherwise
 * every entry is checked and all failures are thrown together in one ValidationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.Models.Jobs
{
    public class FileFetchJobRequest : FetchJobRequest
    {
        public IList<Uri> Paths { get; set; } = new List<Uri>();

        public FileFetchJobRequest(string description, long assetId)
            : base(description, assetId)
        {
        }

        public override void Validate()
        {
            if (Paths == null)
            {
                var failure = new ValidationFailure("Paths property cannot be null", "FileFetchJobRequest");
                throw new ValidationException("File fetch job is invalid.", failure);
            }

            // Created only when the first failure appears.
            List<ValidationFailure> failures = null;
            foreach (var path in Paths)
            {
                if (path == null)
                {
                    if (failures == null)
                    {
                        failures = new List<ValidationFailure>();
                    }

                    failures.Add(new ValidationFailure("The URL cannot be null.", "FileFetchJobRequest"));
                    // Skips the scheme check, which would dereference the null entry, and keeps
                    // one failure per null.
                    continue;
                }

                if (!(path.IsAbsoluteUri && path.Scheme == Uri.UriSchemeFile))
                {
                    if (failures == null)
                    {
                        failures = new List<ValidationFailure>();
                    }

                    var reason = $"The URL '{path}' should be an absolute file URL.";
                    failures.Add(new ValidationFailure(reason, "FileFetchJobRequest"));
                }
            }

            if (failures != null && failures.Any())
            {
                throw new ValidationException("File fetch job is invalid.", failures);
            }
        }
    }
}
