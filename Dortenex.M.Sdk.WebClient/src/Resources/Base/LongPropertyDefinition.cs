/*
 * Adds no members; MemberDefinitionResourceConverter picks it for "Long".
 */
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class LongPropertyDefinition : PropertyDefinition
    {
    }
}
