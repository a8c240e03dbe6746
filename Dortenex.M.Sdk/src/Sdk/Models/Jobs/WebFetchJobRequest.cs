/*
 * Adds a list of web URIs to a fetch job and validates it: a null list throws at once, otherwise
 * every entry is checked and all failures are thrown together in one ValidationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.Models.Jobs
{
    public class WebFetchJobRequest : FetchJobRequest
    {
        public IList<Uri> Urls { get; set; } = new List<Uri>();

        public WebFetchJobRequest(string description, long assetId)
            : base(description, assetId)
        {
        }

        public override void Validate()
        {
            if (Urls == null)
            {
                var failure = new ValidationFailure("Urls property cannot be null", "WebFetchJobRequest");
                throw new ValidationException("Web fetch job is invalid.", failure);
            }

            // Created only when the first failure appears, so a valid list allocates nothing.
            List<ValidationFailure> failures = null;
            foreach (Uri uri in Urls)
            {
                if (uri == null)
                {
                    if (failures == null)
                    {
                        failures = new List<ValidationFailure>();
                    }

                    failures.Add(new ValidationFailure("The URL cannot be null.", "WebFetchJobRequest"));
                    // Skips the scheme check, which would dereference the null entry.
                    continue;
                }

                if (!(uri.IsAbsoluteUri && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)))
                {
                    if (failures == null)
                    {
                        failures = new List<ValidationFailure>();
                    }

                    var reason = $"The URL '{uri}' should be an absolute HTTP or HTTPS URL.";
                    failures.Add(new ValidationFailure(reason, "WebFetchJobRequest"));
                }
            }

            if (failures != null && failures.Any())
            {
                throw new ValidationException("Web fetch job is invalid.", failures);
            }
        }
    }
}
