using System;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models;

namespace Dortenex.M.Sdk.WebClient.Factories
{
    /// <inheritdoc cref="TypedEntityFactoryBase"/>
    internal class TypedEntityFactory : TypedEntityFactoryBase
    {
        private readonly IExtendedMClient _client;

        /// <summary>
        /// The client is given to the base class and also kept here. A null client throws
        /// ArgumentNullException.
        /// </summary>
        internal TypedEntityFactory(IExtendedMClient client) : base(client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        /// <inheritdoc/>
        public override IEntity CreateEntity(EntityConstructionArgs args)
        {
            // Assets and mail templates are created typed, every other definition as a plain Entity.
            SdkGuard.NotNull(nameof(args), args);

            return new TypedEntityCreator(_client).CreateTypedEntity(args);
        }
    }
}
