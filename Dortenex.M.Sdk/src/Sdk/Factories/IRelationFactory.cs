using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.Factories
{
    /// <summary>
    /// Creates relations from relation definitions; each method returns a relation shaped for one
    /// parent/child cardinality.
    /// </summary>
    public interface IRelationFactory
    {
        /// <returns>A relation with the given relation definition.</returns>
        IChildToManyParentsRelation CreateChildToManyParentsRelation(IRelationDefinition definition);

        /// <returns>A relation with the given relation definition.</returns>
        IChildToOneParentRelation CreateChildToOneParentRelation(IRelationDefinition definition);

        /// <returns>A relation with the given relation definition.</returns>
        IParentToManyChildrenRelation CreateParentToManyChildrenRelation(IRelationDefinition definition);

        /// <returns>A relation with the given relation definition.</returns>
        IParentToOneChildRelation CreateParentToOneChildRelation(IRelationDefinition definition);

        /// <returns>A relation with the given relation definition.</returns>
        IRelation CreateRelation(IRelationDefinition definition);

        /// <returns>A list of relations with the given relation definitions.</returns>
        IList<IRelation> CreateRelations(IEnumerable<IRelationDefinition> definitions);
    }
}
