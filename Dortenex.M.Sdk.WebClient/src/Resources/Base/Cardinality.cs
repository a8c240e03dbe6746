/*
 * Lists three cardinalities: one-to-one, one-to-many and many-to-many.
 */
namespace Dortenex.M.Sdk.Resources.Base
{
    internal enum Cardinality
    {
        OneToOne,
        OneToMany,
        ManyToMany
    }
}
