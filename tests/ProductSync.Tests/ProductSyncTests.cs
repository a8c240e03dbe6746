/*
 * Runs the product sync against two local web apps. StandIns is shared across the class: it starts
 * a Dataverse-shaped HTTPS app and writes the data file for the content hub. Each test then starts
 * its own content hub on that file. Every test builds its own service provider through
 * Program.CreateServices with the hub endpoint added, and runs either a full sync or single
 * synchronizer calls on records mapped by IMappingService. It then reads back what the hub holds,
 * keyed "definition/identifier". Other tests check that missing credentials, a missing or broken
 * mapping config and an unknown property are refused with specific exception types. The last test
 * reads a mapping config out of the storage emulator's mappings container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Dortenex.M.Sdk.Exceptions;
using GARVIVEX.ProductSync.Common.Client;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using GARVIVEX.ProductSync.Common.Results;
using GARVIVEX.ProductSync.Common.Services;
using GARVIVEX.ProductSync.Common.Synchronizer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.PowerPlatform.Dataverse.Client.Exceptions;
using Newtonsoft.Json.Linq;
using Xunit;
using Example = ProductSync.Program;

namespace ProductSync.Tests
{
    /// <summary>
    /// The Dataverse stand-in on 127.0.0.2 (ports 443 and 80), whose certificate the process trusts,
    /// and the content hub stand-in's data with the definitions the sync writes to.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        private readonly WebApplication app;
        /// <summary>
        /// GUID-based names keep repeated or parallel runs from sharing the certificate or the hub
        /// data file.
        /// </summary>
        private readonly string certFile = Path.Combine(Path.GetTempPath(), "product-sync-tests-" + Guid.NewGuid().ToString("N") + ".pem");
        public readonly string HubData = Path.Combine(Path.GetTempPath(), "product-sync-tests-" + Guid.NewGuid().ToString("N") + ".json");

        public StandIns()
        {
            // JArray.Merge with default settings appends, so the hub definitions are added to
            // those already in data.json.
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            ((JArray)data["rest"]["definitions"]).Merge(JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "hub-definitions.json"))));
            File.WriteAllText(HubData, data.ToString());
            // The TLS layer reads SSL_CERT_FILE from the process environment when it first loads the
            // trust store, which the stand-in's HTTPS start does.
            setenv("SSL_CERT_FILE", certFile, 1);
            // The same path goes to the app as CertFile and to the TLS layer as SSL_CERT_FILE, and
            // that shared path is what ties the trust to the app's certificate.
            app = Dataverse.Program.Create(new[] { "--PageSize=2", "--Logging:LogLevel:Default=Warning", "--CertFile=" + certFile });
            // A constructor cannot await, so the start is waited on synchronously.
            app.StartAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Loads the C library by its glibc file name, so this fixture only works on Linux with
        /// glibc.
        /// </summary>
        [DllImport("libc.so.6")]
        private static extern int setenv(string name, string value, int overwrite);

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            File.Delete(certFile);
            // Both temporary files are removed only after the app has stopped.
            File.Delete(HubData);
        }
    }

    public class ProductSyncTests : IClassFixture<StandIns>, IAsyncLifetime
    {
        private readonly StandIns standIns;
        private WebApplication hub;
        private string hubUrl;

        public ProductSyncTests(StandIns standIns) => this.standIns = standIns;

        public async Task InitializeAsync()
        {
            // Each test gets a new hub instance on a free port, started on the shared data file.
            hub = ContentHub.Program.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning", "--DataFile=" + standIns.HubData });
            await hub.StartAsync();
            hubUrl = hub.Urls.First();
        }

        public async Task DisposeAsync() => await hub.StopAsync();

        /// <summary>
        /// Extra settings are passed as command-line style arguments, and the hub endpoint is
        /// always added to them.
        /// </summary>
        private ServiceProvider Services(params string[] settings) =>
            Example.CreateServices(settings.Append("--ContentHub:Endpoint=" + hubUrl).ToArray());

        /// <summary>
        /// When all is false, only SyncDimensions stays on, so only the dimension entities such as
        /// colours are synced. SyncFrom limits the run to records since the start of 2024 UTC.
        /// </summary>
        private static Task<SyncResult> FullSync(ServiceProvider services, bool all = true) =>
            services.GetRequiredService<IFullEntitySynchronizer>().SyncEntitiesAsync(new FullEntitySynchronizerRequest
            {
                SyncTaxonomies = all, SyncDimensions = true, SyncProducts = all, SyncProductVariants = all,
                SyncRelations = all, SyncTranslations = all, SyncFrom = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc)
            });

        /// <summary>
        /// Keys look like "GRV.Product/P100". ToDictionary throws on a duplicate key, so two
        /// entities with the same identifier would fail the test.
        /// </summary>
        private static async Task<Dictionary<string, JObject>> Held(ServiceProvider services) =>
            (await Example.GetSyncedEntitiesAsync(services)).ToDictionary(e => e["definition"] + "/" + e["identifier"]);

        /// <summary>
        /// The anonymous record becomes the entity's properties under its Dataverse column names.
        /// </summary>
        private static async Task<MappedEntity> Map(ServiceProvider services, string type, string operation, object record) =>
            await services.GetRequiredService<IMappingService>().MapDataverseEntityAsync(
                new DataverseEntity { Type = type, Operation = operation, Properties = JObject.FromObject(record) });

        [Fact]
        public async Task FullSyncMovesRecordsSinceTheDateWithTranslationsRelationsAndTemplatedValues()
        {
            using var services = Services();
            var result = await FullSync(services);
            var held = await Held(services);

            // Exactly eleven entities: catalogue, category, colours, products, variants, sizes and
            // style, sorted for comparison.
            Assert.Equal(new[] { "GRV.Catalog/SS24", "GRV.Category/SEAT", "GRV.Color/OAK", "GRV.Color/RED", "GRV.Product/P100", "GRV.Product/P200",
                "GRV.ProductVariant/P100-L", "GRV.ProductVariant/P100-S", "GRV.Size/L", "GRV.Size/S", "GRV.Style/MOD" }, held.Keys.OrderBy(k => k));
            // Every held entity was created by this one sync, so the hub holds none of them before
            // it runs.
            Assert.Equal(held.Count, result.NumberOfEntitiesCreated);
            var chair = held["GRV.Product/P100"];
            Assert.Equal("Chair", (string)chair["properties"]["ProductName"]["en-US"]);
            Assert.Equal("Stoel", (string)chair["properties"]["ProductName"]["nl-BE"]);
            // ProductLabel is filled from a template rather than copied, and combines the product
            // name with its colour code.
            Assert.Equal("CHAIR (RED)", (string)chair["properties"]["ProductLabel"]);
            Assert.Equal("Lente 2024", (string)held["GRV.Catalog/SS24"]["properties"]["CatalogName"]["nl-BE"]);
            // Relations store hub ids. The product is the child side of ColorToProduct and holds
            // the colour's id.
            Assert.Equal(held["GRV.Color/RED"]["id"], chair["relations"]["ColorToProduct:Child"][0]);
            Assert.Equal(held["GRV.Catalog/SS24"]["id"], chair["relations"]["CatalogToProduct:Child"][0]);
            Assert.Equal(chair["id"], held["GRV.ProductVariant/P100-S"]["relations"]["ProductToVariant:Child"][0]);
        }

        [Fact]
        public async Task SecondSyncUpdatesTheEntitiesInsteadOfAddingNew()
        {
            using var services = Services();
            await FullSync(services);
            var first = await Held(services);
            var repository = services.GetRequiredService<IContentHubRepository>();
            // Editing the label in the hub makes P100 differ from its source, so the second sync
            // has exactly one entity to update.
            var chair = await repository.GetEntityByIdentifierAsync("P100");
            chair.SetPropertyValue("ProductLabel", "changed in the hub");
            await repository.SaveEntityAsync(chair);

            var second = await FullSync(services);

            var held = await Held(services);
            Assert.Empty(second.CreatedEntityIds);
            // Only the changed entity is reported as updated, and no new entity is created.
            Assert.Equal(new[] { chair.Id.Value }, second.UpdatedEntityIds);
            Assert.Equal(first.Keys, held.Keys);
            // The second sync writes the templated label over the edit made in the hub.
            Assert.Equal("CHAIR (RED)", (string)held["GRV.Product/P100"]["properties"]["ProductLabel"]);
        }

        [Fact]
        public async Task ChangedColorReplacesTheProductsOneColorAndASecondCategoryIsAdded()
        {
            using var services = Services();
            await FullSync(services);
            var synchronizer = services.GetRequiredService<IEntitySynchronizer>();

            // P200 moves to RED. The assert below expects RED to be its only colour, which means
            // the old colour is replaced, not added to.
            await synchronizer.SyncEntityAsync(await Map(services, "product", "Update", new { grv_productnumber = "P200", grv_name = "Table", grv_colorcode = "RED", grv_stylecode = "MOD" }));
            await synchronizer.SyncEntityAsync(await Map(services, "category", "Update", new { grv_categorycode = "TBL", grv_name = "Tables" }));
            // Adds the TBL category to P100 next to its existing SEAT category.
            await synchronizer.SyncEntityAsync(await Map(services, "producttocategoryrelation", "Update", new { grv_productnumber = "P100", grv_categorycode = "TBL" }));

            var held = await Held(services);
            Assert.Equal(new[] { held["GRV.Color/RED"]["id"] }, held["GRV.Product/P200"]["relations"]["ColorToProduct:Child"]);
            // The ids are sorted because the order inside the relation is not part of what is
            // checked.
            Assert.Equal(new[] { (long)held["GRV.Category/SEAT"]["id"], (long)held["GRV.Category/TBL"]["id"] },
                held["GRV.Product/P100"]["relations"]["CategoryToProduct:Child"].Values<long>().OrderBy(id => id));
        }

        [Fact]
        public async Task DeletesARelationATranslationAndAnEntity()
        {
            using var services = Services();
            await FullSync(services);
            var synchronizer = services.GetRequiredService<IEntitySynchronizer>();

            await synchronizer.DeleteRelationAsync(await Map(services, "producttocatalogrelation", "Delete", new { grv_productnumber = "P100", grv_catalogcode = "SS24" }));
            // The asserts below show that language code 2067 clears the nl-BE value.
            await synchronizer.DeleteTranslationAsync(await Map(services, "producttranslation", "Delete", new { grv_productnumber = "P100", grv_languagecode = "2067" }));
            // OAK's id is read before the deletion, because afterwards it is no longer in Held.
            var oak = (await Held(services))["GRV.Color/OAK"];
            var deleted = await synchronizer.DeleteEntityAsync(await Map(services, "color", "Update", new { grv_colorcode = "OAK", grv_name = "Oak" }));

            var held = await Held(services);
            var chair = held["GRV.Product/P100"];
            // A relation whose last link is removed is absent (null), not an empty array.
            Assert.Null(chair["relations"]["CatalogToProduct:Child"]);
            // Deleting a translation blanks the nl-BE value to "" instead of removing the key.
            // en-US stays, and Translations becomes "{}".
            Assert.Equal("", (string)chair["properties"]["ProductName"]["nl-BE"]);
            Assert.Equal("Chair", (string)chair["properties"]["ProductName"]["en-US"]);
            Assert.Equal("{}", (string)chair["properties"]["Translations"]);
            Assert.Equal(new[] { (long)oak["id"] }, deleted.DeletedEntityIds);
            Assert.False(held.ContainsKey("GRV.Color/OAK"));
        }

        [Fact]
        public void MissingCredentialsAreRefused()
        {
            // An empty secret and a whitespace-only password both count as missing.
            using var services = Services("--Dataverse:ClientSecret=", "--ContentHub:Password= ");

            // The factories are resolved without error and only throw when asked for a client.
            Assert.Throws<InvalidOperationException>(() => services.GetRequiredService<IDataverseClientFactory>().GetClient());
            Assert.Throws<InvalidOperationException>(() => services.GetRequiredService<IWebMClientFactory>().GetMClient());
        }

        [Fact]
        public async Task MissingMappingConfigStopsTheSync()
        {
            // With all set to false only colours are synced, so the "nosuch" colour mapping is
            // loaded and fails.
            using var services = Services("--FullSyncSettings:Color=nosuch");

            // The failure comes wrapped in an AggregateException, and the file error is its inner
            // exception.
            var error = await Assert.ThrowsAsync<AggregateException>(() => FullSync(services, false));

            Assert.Contains("Can't load mapping config file for 'nosuch'", Assert.IsType<FileNotFoundException>(error.InnerException).Message);
        }

        [Fact]
        public async Task DataverseErrorStatusStopsTheSync()
        {
            // Copies the colour mapping and changes its data source to a table the Dataverse app
            // does not serve, which gives NotFound.
            var folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Mappings"));
            File.WriteAllText(Path.Combine(folder, "Mappings", "broken-mapping-config.json"),
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Mappings", "color-mapping-config.json")).Replace("grv_colors?", "grv_missing?"));
            using var services = Services("--MappingsBaseDirectory=" + folder, "--FullSyncSettings:Color=broken");

            var error = await Assert.ThrowsAsync<AggregateException>(() => FullSync(services, false));

            Assert.Contains("NotFound", Assert.IsType<HttpOperationException>(error.InnerException).Message);
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task SyncPropertyMissingOnTheDefinitionIsRefused()
        {
            using var services = Services();

            // "Shade" is not a property on the GRV.Color definition, so the sync stops before
            // anything is written.
            await Assert.ThrowsAsync<PropertyNotFoundException>(() => services.GetRequiredService<IEntitySynchronizer>().SyncEntityAsync(
                new MappedEntity { TargetType = "GRV.Color", TargetIdentifier = "Shade", TargetIdentifierValue = "RED" }));
        }

        [Fact]
        public async Task BlobMappingConfigIsReadFromTheMappingsContainer()
        {
            // Needs the storage emulator to be running at the development storage address.
            var container = new BlobServiceClient("UseDevelopmentStorage=true").GetBlobContainerClient("mappings");
            await container.CreateIfNotExistsAsync();
            await container.GetBlobClient("/color-mapping-config.json").UploadAsync(
                Path.Combine(AppContext.BaseDirectory, "Mappings", "color-mapping-config.json"), true);

            var config = await new BlobMappingConfigRepository("UseDevelopmentStorage=true").GetOperationMappingConfigAsync("Color", "update");

            // The config is looked up by entity name and operation, and must hold both the target
            // type and the Dataverse query.
            Assert.Equal("GRV.Color", config.Entity.TargetType);
            Assert.StartsWith("grv_colors?", config.DataSource);
        }
    }
}
