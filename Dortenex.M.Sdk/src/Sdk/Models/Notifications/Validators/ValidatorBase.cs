/*
 * Collects validation failures for its subclasses, creating the list on first use and handing the
 * failures out as a copied array.
 */
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.Models.Notifications.Validators
{
    internal abstract class ValidatorBase
    {
        public void AddFailure(ValidationFailure failure)
        {
            if (_failures == null)
            {
                _failures = new List<ValidationFailure>();
            }

            _failures.Add(failure);
        }

        public ValidationFailure[] GetFailures()
        {
            if (_failures == null)
            {
                return new ValidationFailure[] { };
            }

            return _failures.ToArray();
        }

        /// <summary>
        /// Never cleared, so an instance keeps its failures across calls.
        /// </summary>
        private IList<ValidationFailure> _failures;
    }
}
