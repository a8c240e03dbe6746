/*
 * Web-client entity factory: it fixes EntityFactoryBase's entity type to Entity and passes its
 * constructor arguments straight to the base, with no behaviour of its own.
 */
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Models.Factories;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models;
using System;

namespace Dortenex.M.Sdk.WebClient.Factories
{
    internal class EntityFactory : EntityFactoryBase<Entity>
    {
        /// <summary>
        /// Older overload that also passes a TypedEntityCreator to the base; callers using it get a
        /// compiler warning.
        /// </summary>
        [Obsolete("Use EntityFactory(IExtendedMClient client, IRelationFactory relationFactory, ICultureLoader cultureLoader) instead.")]
        public EntityFactory(
            IExtendedMClient client,
            IRelationFactory relationFactory,
            ICultureLoader cultureLoader,
            TypedEntityCreator creator) : base(client, relationFactory, cultureLoader, creator)
        {
        }

        /// <summary>
        /// Preferred constructor; the base receives no creator argument.
        /// </summary>
        public EntityFactory(
            IExtendedMClient client,
            IRelationFactory relationFactory,
            ICultureLoader cultureLoader) : base(client, relationFactory, cultureLoader)
        {
        }
    }
}
