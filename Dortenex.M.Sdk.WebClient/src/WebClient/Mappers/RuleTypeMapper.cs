/*
 * Translates rule types in both directions between their string form and the RuleType enum.
 */
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class RuleTypeMapper
    {
        internal static RuleType Map(string type)
        {
            // Null, empty or whitespace input fails the guard before any matching.
            SdkGuard.NotNullOrWhiteSpace(nameof(type), type);

            // Matching ignores case, so "BuiltIn", "builtin" and "BUILTIN" all give
            // RuleType.BuiltIn; any other text throws InternalException.
            switch (type.ToLowerInvariant())
            {
                case "builtin":
                    return RuleType.BuiltIn;
                case "regular":
                    return RuleType.Regular;
                default:
                    throw new InternalException($"Rule type with name '{type}' is not supported.");
            }
        }

        /// <summary>
        /// The reverse mapping always emits fixed casing, so a type read as "builtin" is written
        /// back as "BuiltIn".
        /// </summary>
        internal static string Map(RuleType type)
        {
            switch (type)
            {
                case RuleType.BuiltIn:
                    return "BuiltIn";
                case RuleType.Regular:
                    return "Regular";
                default:
                    throw new InternalException($"Rule type with name '{type}' is not supported.");
            }
        }
    }
}
