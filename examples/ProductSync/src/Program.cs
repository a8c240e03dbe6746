// The caller's part for the product-sync library: wires its classes as a sync function's startup
// does (options sections, configuration reader, client factories, local mapping configs, mapping
// service, repositories, synchronizers), runs a full sync of every group since the date given on the
// command line, and prints the sync result and the content hub's entities of the synced definitions.
// Settings: appsettings.json, then environment variables, then the command line (--Section:Key=value).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using GARVIVEX.ProductSync.Common.Client;
using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Extensions;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using GARVIVEX.ProductSync.Common.Services;
using GARVIVEX.ProductSync.Common.Synchronizer;
using Microsoft.Azure.Functions.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProductSync
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var syncFrom = DateTime.Parse(args[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            using var services = CreateServices(args.Skip(1).ToArray());
            var result = await services.GetRequiredService<IFullEntitySynchronizer>().SyncEntitiesAsync(new FullEntitySynchronizerRequest
            {
                SyncTaxonomies = true, SyncDimensions = true, SyncProducts = true, SyncProductVariants = true,
                SyncRelations = true, SyncTranslations = true, SyncFrom = syncFrom
            });
            Console.WriteLine("Sync result: " + JsonConvert.SerializeObject(result));
            foreach (var entity in await GetSyncedEntitiesAsync(services))
                Console.WriteLine(entity.ToString(Formatting.None));
        }

        /// <summary>The registrations of a sync function's startup.</summary>
        public static ServiceProvider CreateServices(string[] args)
        {
            var configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", true).AddEnvironmentVariables().AddCommandLine(args).Build();
            var builder = new FunctionsHostBuilder();
            builder.Services.AddSingleton<IConfiguration>(configuration);
            builder.Services.AddLogging(logging => logging.AddConsole().SetMinimumLevel(LogLevel.Warning));
            builder.RegisterConfigurationSection<ContentHubClientConfiguration>("ContentHub");
            builder.RegisterConfigurationSection<DataverseClientConfiguration>("Dataverse");
            builder.Services.AddSingleton<IConfigurationReader, ConfigurationReader>();
            builder.Services.AddSingleton<IWebMClientFactory, WebMClientFactory>();
            builder.Services.AddSingleton<IDataverseClientFactory, DataverseClientFactory>();
            builder.Services.AddSingleton<IMappingConfigRepository>(new LocalMappingConfigRepository(configuration["MappingsBaseDirectory"] ?? AppContext.BaseDirectory));
            builder.Services.AddSingleton<IMappingService, MappingService>();
            builder.Services.AddSingleton<IContentHubRepository, ContentHubRepository>();
            // The Dataverse repository collects product numbers per run and the entity synchronizer
            // keeps the definition it works on, so each sync gets its own.
            builder.Services.AddTransient<IDataverseRepository, DataverseRepository>();
            builder.Services.AddTransient<IEntitySynchronizer, EntitySynchronizer>();
            builder.Services.AddTransient<IFullEntitySynchronizer, FullEntitySynchronizer>();
            return builder.Services.BuildServiceProvider();
        }

        /// <summary>
        /// The content hub's entities of each definition that the mapping configs of the
        /// FullSyncSettings entity types sync into, with their property values per culture and
        /// their relation ids.
        /// </summary>
        public static async Task<List<JObject>> GetSyncedEntitiesAsync(IServiceProvider services)
        {
            var configuration = services.GetRequiredService<IConfiguration>();
            var mappings = services.GetRequiredService<IMappingConfigRepository>();
            var operation = configuration[FullSyncSettings.DefaultAction];
            var definitions = new SortedSet<string>();
            foreach (var setting in configuration.GetSection("FullSyncSettings").GetChildren())
                if (!setting.Key.StartsWith("D365") && setting.Key != "DefaultAction")
                    definitions.Add((await mappings.GetOperationMappingConfigAsync(setting.Value, operation)).Entity.TargetType);

            var client = services.GetRequiredService<IWebMClientFactory>().GetMClient();
            var result = new List<JObject>();
            foreach (var definition in definitions)
            {
                var query = Query.CreateQuery(entities => from e in entities where e.DefinitionName == definition select e);
                foreach (var entity in (await client.Querying.QueryAsync(query, EntityLoadConfiguration.Full)).Items)
                {
                    var properties = new JObject();
                    foreach (var property in entity.Properties)
                        properties[property.Name] = property.IsMultiLanguage
                            ? new JObject(entity.Cultures.Select(c => new JProperty(c.Name, entity.GetPropertyValue(property.Name, c))))
                            : JToken.FromObject(entity.GetPropertyValue(property.Name) ?? JValue.CreateNull());
                    result.Add(new JObject
                    {
                        ["id"] = entity.Id, ["definition"] = entity.DefinitionName, ["identifier"] = entity.Identifier, ["properties"] = properties,
                        ["relations"] = new JObject(entity.Relations.Where(r => r.GetIds().Count > 0).Select(r => new JProperty(r.Name + ":" + r.Role, new JArray(r.GetIds()))))
                    });
                }
            }
            return result;
        }

        /// <summary>What the Functions host hands a startup: the service collection.</summary>
        private class FunctionsHostBuilder : IFunctionsHostBuilder
        {
            public IServiceCollection Services { get; } = new ServiceCollection();
        }
    }
}
