/*
 * Validate returns nothing, so failures go into the collection the caller passes in.
 */
using System.Collections.Generic;

namespace Dortenex.M.Framework.Validation
{
    public interface IValidatable
    {
        void Validate(ICollection<ValidationFailureReport> reports);
    }
}
