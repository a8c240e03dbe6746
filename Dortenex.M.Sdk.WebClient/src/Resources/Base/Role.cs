/*
 * Two role values, Parent and Child, numbered 0 and 1.
 */
namespace Dortenex.M.Sdk.Resources.Base
{
    public enum Role
    {
        Parent,
        Child
    }
}
