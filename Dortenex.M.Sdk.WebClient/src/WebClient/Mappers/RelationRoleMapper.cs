/*
 * Converts relation roles in both directions between the resource enum Role and the RelationRole
 * enum, mapping Parent to Parent and Child to Child.
 */
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class RelationRoleMapper
    {
        internal static RelationRole Map(Role role)
        {
            switch (role)
            {
                case Role.Parent:
                    return RelationRole.Parent;
                case Role.Child:
                    return RelationRole.Child;
                // Any other value, such as an undefined integer cast to the enum, throws
                // InternalException instead of falling back to a default.
                default:
                    throw new InternalException($"Role '{role.ToString()}' is not supported.");
            }
        }

        internal static Role Map(RelationRole role)
        {
            switch (role)
            {
                case RelationRole.Parent:
                    return Role.Parent;
                case RelationRole.Child:
                    return Role.Child;
                // Same rule in the reverse direction, so both switches must list the same members.
                default:
                    throw new InternalException($"Role '{role.ToString()}' is not supported.");
            }
        }
    }
}
