/*
 * Wraps a lazily created web client for an entity store and exposes lookups, searches, and create,
 * save and delete calls for entities and their definitions. Every get and query passes one shared
 * load configuration that asks for all cultures, properties and relations. The GetEntitiesAsync
 * overloads route by property name: "identifier" leads to a direct lookup, and any other name
 * becomes an equality query built by the private GetEntityQueryResultAsync overloads. The search
 * methods build Contains queries instead, and both run through the same query helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Client;
using GARVIVEX.ProductSync.Common.Configuration;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Filters;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.WebClient;

namespace GARVIVEX.ProductSync.Common.Repository
{
    public class ContentHubRepository : IContentHubRepository
    {
        /// <summary>
        /// The client is created on the first read of Client, not in the constructor, so building
        /// the repository makes no call to the factory.
        /// </summary>
        private readonly Lazy<IWebMClient> client;
        private readonly IWebMClientFactory clientFactory;
        private readonly IConfigurationReader configurationReader;
        private readonly IEntityLoadConfiguration entityLoadConfiguration;

        public ContentHubRepository(IWebMClientFactory clientFactory, IConfigurationReader configurationReader)
        {
            // Null is rejected here because the lazy delegate would otherwise fail only on first
            // use of Client.
            this.clientFactory = clientFactory ?? throw new ArgumentNullException(nameof(clientFactory));
            this.client = new Lazy<IWebMClient>(() =>
            {
                return this.clientFactory.GetMClient();
            });
            // This single configuration is reused by every get and query; CreateEntityAsync uses
            // only its culture option.
            this.entityLoadConfiguration = new EntityLoadConfiguration(
                CultureLoadOption.All,
                PropertyLoadOption.All,
                RelationLoadOption.All);
            this.configurationReader = configurationReader;
        }

        private IWebMClient Client { get { return client.Value; } }

        public async Task<IEntityDefinition> GetEntityDefinitionAsync(string entityDefinitionName)
        {
            var entityDefinition = await this.Client.EntityDefinitions.GetAsync(entityDefinitionName);
            // A missing definition throws instead of returning null, so GetPropertyDefinitionAsync
            // also surfaces a missing definition as this exception.
            if (entityDefinition == null)
            {
                throw new Exception($"The {entityDefinitionName} entity definition does not exist. Please create it before filling it");
            }
            return entityDefinition;
        }

        public async Task<IPropertyDefinition> GetPropertyDefinitionAsync(string entityDefinitionName, string propertyDefinitionName)
        {
            var entityDefinition = await this.GetEntityDefinitionAsync(entityDefinitionName);
            return entityDefinition?.GetPropertyDefinition(propertyDefinitionName);
        }

        public async Task<IList<IEntity>> SearchEntitiesAsync(string propertyName, string searchTerm)
        {
            // Uses the query's Contains filter across entities of any definition, unlike
            // GetEntitiesAsync, which tests for equality.
            var query = Query.CreateQuery(entities =>
            (from e in entities
             where e.Property(propertyName).Contains(searchTerm)
             select e
             ));
            return (await this.GetEntityQueryResultAsync(query)).Items;
        }
        public async Task<IList<IEntity>> SearchEntitiesAsync(string definitionName, string propertyName, string searchTerm)
        {
            // This is the same Contains search, limited to entities whose definition name matches
            // exactly.
            var query = Query.CreateQuery(entities =>
            (from e in entities
             where e.DefinitionName == definitionName
              && e.Property(propertyName).Contains(searchTerm)
             select e
             ));
            return (await this.GetEntityQueryResultAsync(query)).Items;
        }
        public async Task<IList<IEntity>> GetEntitiesAsync(string definitionName, string propertyName, string propertyValue)
        {
            var entities = new List<IEntity>();
            // The name "identifier" in any letter case, such as "Identifier", skips querying and
            // fetches by identifier. On that path definitionName is ignored and at most one entity
            // is returned.
            if(propertyName.Equals("identifier",StringComparison.InvariantCultureIgnoreCase))
            {
                var entity = await this.GetEntityByIdentifierAsync(propertyValue);
                if(entity!=null)
                {
                    entities.Add(entity);
                }
                
            }
            else
            {
                // A null query result leaves the list empty, so callers always get a list and
                // never null.
                var queryResult = await this.GetEntityQueryResultAsync(definitionName, propertyName, propertyValue);
                if (queryResult != null)
                {
                    entities.AddRange(queryResult.Items);
                }
            }
            return entities;
        }
        public async Task<IList<IEntity>> GetEntitiesAsync(string propertyName, string propertyValue)
        {
            var entities = new List<IEntity>();
            // Routing works as in the overload above, but without a definition filter on the query
            // path.
            if (propertyName.Equals("identifier", StringComparison.InvariantCultureIgnoreCase))
            {
                var entity = await this.GetEntityByIdentifierAsync(propertyValue);
                if (entity != null)
                {
                    entities.Add(entity);
                }

            }
            else
            {
                var queryResult = await this.GetEntityQueryResultAsync(propertyName, propertyValue);
                if (queryResult != null)
                {
                    entities.AddRange(queryResult.Items);
                }
            }
            return entities;
        }

        public async Task<IEntity> GetEntityByIdentifierAsync(string identifier)
        {
            // Loading with the shared configuration returns the entity with all cultures,
            // properties and relations.
            return await this.Client.Entities.GetAsync(identifier, this.entityLoadConfiguration);
        }

        public async Task<IEntity> GetEntityByIdAsync(long id)
        {
            return await this.Client.Entities.GetAsync(id, this.entityLoadConfiguration);
        }

        public async Task<IEntity> CreateEntityAsync(string definitionName)
        {
            return await this.Client.EntityFactory.CreateAsync(definitionName, this.entityLoadConfiguration.CultureLoadOption);
        }

        public async Task<long> SaveEntityAsync(IEntity entity)
        {
            // The returned id is the kind of value GetEntityByIdAsync and DeleteEntityAsync take.
            return await this.Client.Entities.SaveAsync(entity);
        }

        public async Task DeleteEntityAsync(long entityId)
        {
            await this.Client.Entities.DeleteAsync(entityId);
        }

        private async Task<IEntityQueryResult> GetEntityQueryResultAsync(Query query)
        {
            // Both search methods and the property-only equality query run through this helper.
            return await Client.Querying.QueryAsync(query, this.entityLoadConfiguration);
        }

        private async Task<IEntityQueryResult> GetEntityQueryResultAsync(string definitionName, string propertyName, string propertyValue)
        {
            // Both definition name and property value must match exactly. This overload calls the
            // client directly but passes the same load configuration.
            var query = Query.CreateQuery(entities =>
           (from entity in entities
            where entity.DefinitionName == definitionName &&
            entity.Property(propertyName) == propertyValue
            select entity
           ));
            return await this.Client.Querying.QueryAsync(query, this.entityLoadConfiguration);
        }
        private async Task<IEntityQueryResult> GetEntityQueryResultAsync(string propertyName, string propertyValue)
        {
            // The equality match spans all definitions because no definition name filter is
            // applied.
            var query = Query.CreateQuery(entities =>
           from entity in entities
           where entity.Property(propertyName) == propertyValue
           select entity
           );
            return await this.GetEntityQueryResultAsync(query);
        }
    }
}
