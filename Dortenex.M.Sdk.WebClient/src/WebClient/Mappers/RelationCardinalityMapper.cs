/*
 * Converts relation cardinality between the resource enum and the contract enum. One switch
 * handles each direction, over the same three values: ManyToMany, OneToMany and OneToOne.
 */
using Dortenex.M.Sdk.Exceptions;
using C = Dortenex.M.Sdk.Contracts.Base.RelationCardinality;
using R = Dortenex.M.Sdk.Resources.Base.Cardinality;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class RelationCardinalityMapper
    {
        internal static C Map(R cardinality)
        {
            switch (cardinality)
            {
                case R.ManyToMany:
                    return C.ManyToMany;
                case R.OneToMany:
                    return C.OneToMany;
                case R.OneToOne:
                    return C.OneToOne;
                default:
                    // Any other value, such as an undefined number cast to the enum, throws
                    // InternalException instead of being passed through.
                    throw new InternalException($"Cardinality '{cardinality}' is not supported.");
            }
        }

        internal static R Map(C cardinality)
        {
            switch (cardinality)
            {
                case C.ManyToMany:
                    return R.ManyToMany;
                case C.OneToMany:
                    return R.OneToMany;
                case C.OneToOne:
                    return R.OneToOne;
                default:
                    // The reverse direction rejects unknown values in the same way.
                    throw new InternalException($"Cardinality '{cardinality}' is not supported.");
            }
        }
    }
}
