using System;
using System.Globalization;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;
using ICultureLoader = Dortenex.M.Sdk.Utilities.ICultureLoader;

namespace Dortenex.M.Sdk.Models.Factories
{
    /// <summary>
    /// Base implementation of <see cref="IEntityFactory"/>.
    /// </summary>
    /// <typeparam name="T">The <see cref="Type"/> that is being created.</typeparam>
    public abstract class EntityFactoryBase<T> : IEntityFactory where T : Base.EntityBase
    {
        /// <summary>
        /// The MClient.
        /// </summary>
        private readonly IMClient _client;

        /// <summary>
        /// The culture loader.
        /// </summary>
        private readonly ICultureLoader _cultureLoader;

        /// <summary>
        /// The relation factory.
        /// </summary>
        private readonly IRelationFactory _relationFactory;

        /// <summary>
        /// The typed entity creator.
        /// </summary>
        private readonly TypedEntityCreatorBase<T> _entityCreator;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityFactoryBase{T}"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="relationFactory">The relation factory.</param>
        /// <param name="cultureLoader">The culture loader.</param>
        /// <param name="entityCreator">The entity creator.</param>
        protected EntityFactoryBase(
            IMClient client,
            IRelationFactory relationFactory,
            ICultureLoader cultureLoader,
            TypedEntityCreatorBase<T> entityCreator)
        {
            // All four collaborators are checked before any is stored, so a partially built
            // factory is never returned.
            SdkGuard.NotNull(nameof(client), client);
            SdkGuard.NotNull(nameof(relationFactory), relationFactory);
            SdkGuard.NotNull(nameof(cultureLoader), cultureLoader);
            SdkGuard.NotNull(nameof(entityCreator), entityCreator);

            _client = client;
            _relationFactory = relationFactory;
            _cultureLoader = cultureLoader;
            _entityCreator = entityCreator;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityFactoryBase{T}"/> class that creates
        /// entities through the client's <see cref="IMClient.TypedEntityFactory"/>.
        /// </summary>
        protected EntityFactoryBase(
            IMClient client,
            IRelationFactory relationFactory,
            ICultureLoader cultureLoader)
        {
            SdkGuard.NotNull(nameof(client), client);
            SdkGuard.NotNull(nameof(relationFactory), relationFactory);
            SdkGuard.NotNull(nameof(cultureLoader), cultureLoader);

            _client = client;
            _relationFactory = relationFactory;
            _cultureLoader = cultureLoader;
        }

        /// <inheritdoc />
        public async Task<IEntity> CreateAsync(string definitionName, ICultureLoadOption cultureLoadOption = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definitionName), definitionName);
            // A null option falls back to the default culture option, so callers may omit it.
            cultureLoadOption = cultureLoadOption ?? CultureLoadOption.Default;

            // Resolved through the cached definition lookup; an unknown name surfaces as an
            // ArgumentException rather than a null definition.
            var definition = await GetEntityDefinitionAsync(definitionName).ConfigureAwait(false);

            return await CreateAsync(definition, cultureLoadOption).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<IEntity> CreateAsync(IEntityDefinition definition, ICultureLoadOption cultureLoadOption = null)
        {
            SdkGuard.NotNull(nameof(definition), definition);
            cultureLoadOption = cultureLoadOption ?? CultureLoadOption.Default;

            // Cultures are resolved first because multi-language properties below are created only
            // for these cultures.
            var cultures = await Mappers.CultureLoadOptionMapper.ToCultureArrayAsync(cultureLoadOption, _cultureLoader).ConfigureAwait(false);
            // The set removes duplicate cultures; if it ends up empty, multi-language properties
            // are left out of the entity entirely.
            var properties = PropertyFactory.CreateProperties(definition.GetPropertyDefinitions(), new System.Collections.Generic.HashSet<CultureInfo>(cultures));
            var relations = _relationFactory.CreateRelations(definition.GetRelationDefinitions());
            var args = new Base.EntityConstructionArgs(definition.Name)
            {
                Cultures = cultures,
                Properties = properties,
                Relations = relations
            };

            // The definition name in args decides which typed creator runs, so it must be set
            // before this call.
            var entity = _entityCreator != null ? _entityCreator.CreateTypedEntity(args) : (T)_client.TypedEntityFactory.CreateEntity(args);
            // Tracking starts only after all properties and relations are attached, so the initial
            // values are not recorded as changes.
            entity.StartTracking();

            return entity;
        }

        /// <summary>
        /// Gets the entity definition.
        /// </summary>
        /// <param name="definitionName">Name of the definition.</param>
        /// <returns>The entity definition.</returns>
        /// <exception cref="ArgumentException">When the definition does not exist.</exception>
        private async Task<IEntityDefinition> GetEntityDefinitionAsync(string definitionName)
        {
            var definition = await _client.EntityDefinitions.GetCachedAsync(definitionName).ConfigureAwait(false);
            // A null from the cache means the definition is unknown; this is turned into an
            // exception so CreateAsync never sees null.
            if (definition == null)
            {
                throw new ArgumentException($"Definition with name '{definitionName}' does not exist.");
            }

            return definition;
        }
    }
}
