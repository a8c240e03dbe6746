/*
 * Holds the rules an identifier name must meet: its identifier type, its length bounds taken from
 * Validators for that type, case sensitivity, and a lowercase-only flag.
 * ImmutableIdentifierNameBase reads it to validate names and to decide whether to fold case before
 * comparing. It also builds short text descriptions of these rules.
 */
using System;
using Dortenex.M.Framework.Utilities;
using Dortenex.M.Framework.Validation;

namespace Dortenex.M.Framework.Essentials.Validation.Models
{
    public class IdentifierNameSpecification
    {
        public static readonly IdentifierNameSpecification Default = new IdentifierNameSpecification(IdentifierType.Programming);

        public IdentifierType IdentifierType { get; }
        public int MinLength { get; }
        public int MaxLength { get; }
        public bool CaseSensitive { get; }
        public bool LowerCaseOnly { get; }

        public IdentifierNameSpecification(IdentifierType type = IdentifierType.Programming, int? maxLength = null, bool caseSensitive = true, bool lowerCaseOnly = false)
        {
            MinLength = Validators.GetIdentifierTypeMinLength(type);
            // MinLength always comes from the type; only MaxLength can be overridden, and the next
            // step checks that the result lies within the type's own minimum and maximum.
            MaxLength = maxLength ?? Validators.GetIdentifierTypeMaxLength(type);

            Guard.InRange(nameof(maxLength), MaxLength, Validators.GetIdentifierTypeMinLength(type), Validators.GetIdentifierTypeMaxLength(type));

            IdentifierType = type;
            CaseSensitive = caseSensitive;
            LowerCaseOnly = lowerCaseOnly;
        }

        public override string ToString()
        {
            // For example, LowerCaseOnly true with CaseSensitive false gives "lowercase and case
            // insensitive".
            var casingDescription = LowerCaseOnly ? "lowercase and " : string.Empty;
            casingDescription += CaseSensitive ? "case sensitive" : "case insensitive";

            return $"{IdentifierType} {Text.Range(MinLength, MaxLength)} {casingDescription}";
        }

        public string GetFormatDescription()
        {
            var allowedCharacters = Validators.GetIdentifierTypeAllowedCharactersDescription(IdentifierType, LowerCaseOnly);

            var casingDescription = CaseSensitive ? "case sensitive" : "case insensitive";

            return $"{casingDescription} {allowedCharacters}{" with allowed length range "}{Text.Range(MinLength, MaxLength)}";
        }
    }
}
