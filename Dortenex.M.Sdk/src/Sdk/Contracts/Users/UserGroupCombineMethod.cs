/*
 * Defines two options, Any and All, for combining user groups.
 */
namespace Dortenex.M.Sdk.Contracts.Users
{
    internal enum UserGroupCombineMethod
    {
        Any,
        All
    }
}
