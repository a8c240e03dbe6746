/*
 * Overrides the four relation factory methods to build the web client's relation models: child to
 * many parents, child to one parent, parent to many children, and parent to one child.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Factories;
using Dortenex.M.Sdk.WebClient.Models.Relations;

namespace Dortenex.M.Sdk.WebClient.Factories
{
    internal class RelationFactory : RelationFactoryBase
    {
        private readonly IExtendedMClient _client;

        public RelationFactory(IExtendedMClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Only the definition's Name reaches the new relation; none of its other settings are
        /// passed on.
        /// </summary>
        public override IChildToManyParentsRelation CreateChildToManyParentsRelation(IRelationDefinition definition)
        {
            return new ChildToManyParentsRelation(definition.Name);
        }

        public override IChildToOneParentRelation CreateChildToOneParentRelation(IRelationDefinition definition)
        {
            return new ChildToOneParentRelation(definition.Name);
        }

        public override IParentToManyChildrenRelation CreateParentToManyChildrenRelation(IRelationDefinition definition)
        {
            return new ParentToManyChildrenRelation(definition.Name);
        }

        public override IParentToOneChildRelation CreateParentToOneChildRelation(IRelationDefinition definition)
        {
            return new ParentToOneChildRelation(definition.Name);
        }
    }
}
