/*
 * Read-only identifier name paired with the IdentifierNameSpecification it follows, plus an
 * internal flag and a portable string form.
 */
using Dortenex.M.Framework.Validation;

namespace Dortenex.M.Framework.Essentials.Validation.Models
{
    public interface IImmutableIdentifierName
    {
        string Value { get; }

        bool IsInternal { get; }

        IdentifierNameSpecification Specification { get; }

        string ToPortableString();
    }
}
