/*
 * Adds no members; MemberDefinitionResourceConverter picks it for "Integer".
 */
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class IntegerPropertyDefinition : PropertyDefinition
    {
    }
}
