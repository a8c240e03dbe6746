/*
 * Direction of a relation, used as the optional role of a relation specification.
 */
namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    public enum RelationRole
    {
        Parent,
        Child
    }
}
