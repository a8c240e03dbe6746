/*
 * Integration tests that drive each area of an IWebMClient against the Hub fixture. The areas are
 * entities, definitions, querying, data sources, cultures, users, policies, commands, scripts,
 * settings, packages, jobs, uploads, notifications, assets, raw HTTP, impersonation, error mapping
 * and token refresh. IClassFixture shares one Hub among all tests in the class, so they change
 * common server state. Most tests use their own identifiers, such as product.E1, product.C1,
 * Colors and Test.Brand, and several delete what they create. The default client acts as
 * Administrator, as the greeting script reports; other clients log in with Hub.Client(user,
 * password).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Content;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Base.DataSources;
using Dortenex.M.Sdk.Models.Base.PropertyDefinitions;
using Dortenex.M.Sdk.Models.Jobs;
using Dortenex.M.Sdk.Models.Notifications;
using Dortenex.M.Sdk.Models.Policies;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Models.Upload;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SdkClient.Tests
{
    /// <summary>Each job of the SDK through MClientFactory.CreateMClient against the content hub stand-in.</summary>
    public class JobTests : IClassFixture<Hub>
    {
        /// <summary>
        /// The hub's second culture next to the default en-US; it carries multi-language values,
        /// labels and subjects.
        /// </summary>
        private static readonly CultureInfo Dutch = CultureInfo.GetCultureInfo("nl-BE");
        private readonly Hub _hub;
        private readonly IWebMClient _client;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh client on the
        /// shared hub.
        /// </summary>
        public JobTests(Hub hub)
        {
            _hub = hub;
            _client = hub.Client();
        }

        /// <summary>
        /// Returns an unsaved product; callers must save it. Its identifier is "product." plus the
        /// number, and its single asset child is 24.
        /// </summary>
        private async Task<IEntity> NewProductAsync(string number)
        {
            var product = await _client.EntityFactory.CreateAsync("M.PCM.Product", CultureLoadOption.All);
            product.Identifier = "product." + number;
            product.SetPropertyValue("ProductNumber", number);
            product.SetPropertyValue("ProductName", Dutch, "Kast");
            product.SetPropertyValue("ProductStatus", "Draft");
            product.GetRelation<IParentToManyChildrenRelation>("PCMProductToAsset").Children.Add(24);
            return product;
        }

        [Fact]
        public async Task Entities()
        {
            // SaveAsync returns the new id; the Full load configuration brings back properties and
            // relations, so the name, status and child can be compared at once.
            var id = await _client.Entities.SaveAsync(await NewProductAsync("E1"));
            var saved = await _client.Entities.GetAsync(id, EntityLoadConfiguration.Full);
            Assert.Equal(("Kast", "Draft", 24L), (saved.GetPropertyValue<string>("ProductName", Dutch), saved.GetPropertyValue<string>("ProductStatus"),
                saved.GetRelation<IParentToManyChildrenRelation>("PCMProductToAsset").Children.Single()));

            // Adding Weight and a second child 23, then reloading by identifier, shows that a save
            // of a loaded entity keeps the earlier child and adds the new one.
            saved.SetPropertyValue("Weight", 3.5m);
            saved.GetRelation<IParentToManyChildrenRelation>("PCMProductToAsset").Children.Add(23);
            await _client.Entities.SaveAsync(saved);
            var updated = await _client.Entities.GetAsync("product.E1", EntityLoadConfiguration.Full);
            Assert.Equal((3.5m, 2), (updated.GetPropertyValue<decimal?>("Weight"), updated.GetRelation<IParentToManyChildrenRelation>("PCMProductToAsset").Children.Count));
            await _client.Entities.DeleteAsync(id);
            // GetAsync gives null for a deleted id, whereas DeleteAsync on an unknown id throws
            // NotFoundException (see NotFound).
            Assert.Null(await _client.Entities.GetAsync(id));

            // Child relations read back take the shape a new entity of the definition has: many parents, one parent.
            foreach (var (childId, definition, relation) in new[] { (12L, "User", "UserGroupToUser"), (23L, "M.Asset", "PCMProductToAsset") })
                Assert.Equal((await _client.EntityFactory.CreateAsync(definition)).GetRelation(relation).GetType(),
                    (await _client.Entities.GetAsync(childId, EntityLoadConfiguration.Full)).GetRelation(relation).GetType());
        }

        [Fact]
        public async Task EntityDefinitions()
        {
            var asset = await _client.EntityDefinitions.GetAsync("M.Asset");
            Assert.Equal("M.Asset", (await _client.EntityDefinitions.GetAsync(asset.Id.Value)).Name);
            // TotalNumberOfResults counts all 8 definitions even though only a range of 3 was
            // asked for.
            Assert.Equal(8, (await _client.EntityDefinitions.GetRangeAsync(0, 3)).TotalNumberOfResults);

            // Test.Brand round trip: save returns the id, a Dutch label is added and saved again,
            // then the name-to-id map is checked and the definition is deleted.
            var definition = new EntityDefinition { Name = "Test.Brand" };
            definition.MemberGroups.Add(new MemberGroup { Name = "General", MemberDefinitions = { new StringPropertyDefinition { Name = "BrandName" } } });
            var id = await _client.EntityDefinitions.SaveAsync(definition);
            var saved = await _client.EntityDefinitions.GetAsync(id);
            saved.Labels[Dutch] = "Merk";
            await _client.EntityDefinitions.SaveAsync(saved);
            Assert.Equal("Merk", (await _client.EntityDefinitions.GetAsync("Test.Brand")).Labels[Dutch]);
            Assert.Equal(new Dictionary<string, long> { ["Test.Brand"] = id }, await _client.EntityDefinitions.GetIdsAsync(new[] { "Test.Brand" }));
            await _client.EntityDefinitions.DeleteAsync(id);
            Assert.Null(await _client.EntityDefinitions.GetAsync("Test.Brand"));
        }

        [Fact]
        public async Task QueryingWithIteratorAndScroller()
        {
            // Products with Weight over 10 or Dutch name Stoel, minus identifier x, ordered by
            // ProductNumber descending; the expected ids 26 then 25 reflect that order.
            var query = Query.CreateQuery(entities => from e in entities
                where e.DefinitionName == "M.PCM.Product" && (e.Property("Weight") > 10 || e.Property("ProductName", Dutch) == "Stoel") && !(e.Identifier == "x")
                orderby e.Property("ProductNumber") descending select e);
            Assert.Equal(new long[] { 26, 25 }, (await _client.Querying.QueryIdsAsync(query)).Items);

            // The entity iterator walks every status page by page; the values come back in id
            // order.
            var iterator = _client.Entities.GetEntityIterator("M.Final.LifeCycle.Status");
            var statuses = new List<string>();
            while (await iterator.MoveNextAsync()) statuses.AddRange(iterator.Current.Items.Select(e => e.GetPropertyValue<string>("StatusValue")));
            Assert.Equal(new[] { "Created", "UnderReview", "Approved", "Rejected", "Archived" }, statuses);

            // Take(2) sets the page size, so the scroller returns 17,18 then 19,20 then 21 and
            // stops.
            var scroller = _client.Querying.CreateEntityIdScroller(Query.CreateQuery(entities => entities.Where(e => e.DefinitionName == "M.Final.LifeCycle.Status").Take(2)));
            var ids = new List<long>();
            while (await scroller.MoveNextAsync()) ids.AddRange(scroller.Current.Items);
            Assert.Equal(new long[] { 17, 18, 19, 20, 21 }, ids);

            var idIterator = _client.Querying.CreateEntityIdIterator(Query.CreateQuery(entities => entities.Where(e => e.DefinitionName == "M.Final.LifeCycle.Status").Take(2)));
            // Runs to the last page, 21; one step back must give the page before it, 19,20.
            while (await idIterator.MoveNextAsync()) { }
            Assert.True(await idIterator.MovePreviousAsync());
            Assert.Equal(new long[] { 19, 20 }, idIterator.Current.Items);
        }

        [Fact]
        public async Task DataSources()
        {
            Assert.Contains("ProductStatus", await _client.DataSources.GetAllAsync());
            var colors = new FlatDataSource("Colors");
            colors.Values.Add(new FlatDataSourceValue("Red", new Dictionary<CultureInfo, string> { [Dutch] = "Rood" }));
            await _client.DataSources.CreateAsync(colors);
            colors.Values.Add(new FlatDataSourceValue("Blue"));
            await _client.DataSources.UpdateAsync(colors);
            // GetAsync returns a general data source, hence the cast to read flat values.
            var read = (IFlatDataSource)await _client.DataSources.GetAsync("Colors");
            Assert.Equal(("Rood", 2), (read.Values[0].Labels[Dutch], read.Values.Count));
            await _client.DataSources.DeleteAsync("Colors");
            Assert.Null(await _client.DataSources.GetAsync("Colors"));
        }

        [Fact]
        public async Task Cultures()
        {
            // Cultures come back in the order en-US, nl-BE, and en-US is the default.
            Assert.Equal(new[] { "en-US", "nl-BE" }, (await _client.Cultures.GetAllCulturesAsync()).Select(c => c.Name));
            Assert.Equal("en-US", (await _client.Cultures.GetDefaultCultureCachedAsync()).Name);
        }

        [Fact]
        public async Task Users()
        {
            Assert.Equal(13, await _client.Users.GetUserIdAsync("Editor"));
            Assert.Equal("Everyone", await _client.Users.GetUserGroupNameAsync(11));
            // ContinueWith sets Username on the factory's new User before SaveAsync receives it.
            var id = await _client.Entities.SaveAsync(await _client.EntityFactory.CreateAsync("User").ContinueWith(t => { t.Result.SetPropertyValue("Username", "Viewer"); return t.Result; }));
            await _client.Users.SetPasswordAsync(id, "View!23");
            // A separate client logged in with the new password resolves its own id; after
            // ResetPasswordAsync the same credentials fail with AuthenticationException.
            Assert.Equal(id, await _hub.Client("Viewer", "View!23").Users.GetUserIdAsync("Viewer"));
            await _client.Users.ResetPasswordAsync(id);
            await Assert.ThrowsAsync<AuthenticationException>(() => _hub.Client("Viewer", "View!23").Users.GetUserIdAsync("Viewer"));
        }

        [Fact]
        public async Task PoliciesAndPermissions()
        {
            var policy = await _client.Policies.GetUserGroupPolicyAsync(11);
            // Group 11 (Everyone) starts with exactly one rule covering M.Asset and M.PCM.Product;
            // the added M.Setting Read rule is read back as the last rule.
            Assert.Equal(new[] { "M.Asset", "M.PCM.Product" }, policy.Rules.Single().DefinitionNames);
            var rule = new Rule { Type = Dortenex.M.Sdk.Contracts.Policies.RuleType.Regular };
            rule.DefinitionNames.Add("M.Setting");
            rule.Permissions.Add("Read");
            policy.Rules.Add(rule);
            await _client.Policies.UpdateAsync(policy);
            var added = (await _client.Policies.GetUserGroupPolicyAsync(11)).Rules.Last();
            Assert.Equal("M.Setting:Read", string.Join(",", added.DefinitionNames) + ":" + string.Join(",", added.Permissions));

            // Permissions depend on the caller. Editor gets only Read on 15 and the administrator
            // gets all four on 23. Asking for user 13 on 14 returns none, and user 13's own policy
            // has no rules.
            Assert.Equal(new[] { "Read" }, await _hub.Client("Editor", "Edit!23").Permissions.GetPermissionsAsync(15));
            Assert.Equal(new[] { "Read", "Update", "Create", "Delete" }, await _client.Permissions.GetPermissionsAsync(23));
            Assert.Empty(await _client.Permissions.GetPermissionsAsync(14, userId: 13));
            Assert.Empty((await _client.Policies.GetUserPolicyAsync(13)).Rules);
        }

        [Fact]
        public async Task Commands()
        {
            var id = await _client.Entities.SaveAsync(await NewProductAsync("C1"));
            // The command's JSON result lists the deleted ids under "deleted", which must be the
            // id just saved.
            var result = await _client.Commands.ExecuteCommandAsync("entities", "delete", new JObject { ["identifiers"] = new JArray("product.C1") });
            Assert.Equal(new[] { id }, result["deleted"].Values<long>());
        }

        [Fact]
        public async Task Scripts()
        {
            // Script.Total multiplies the inputs, 2.5 × 4 = 10. Script.Greeting returns the name
            // and the calling user. Script.Average without the inputs it needs raises
            // ScriptException.
            Assert.Equal(10m, (await _client.Scripts.ExecuteActionScriptAsync("Script.Total", new JObject { ["price"] = 2.5, ["quantity"] = 4 })).Value<decimal>());
            var greeting = await _client.Scripts.ExecuteActionScriptAsync("Script.Greeting", new JObject { ["name"] = "Ann" });
            Assert.Equal("Hello Ann by Administrator", $"{greeting["greeting"]} by {greeting["user"]}");
            await Assert.ThrowsAsync<ScriptException>(() => _client.Scripts.ExecuteActionScriptAsync("Script.Average", new JObject { ["total"] = 1 }));
        }

        [Fact]
        public async Task Settings()
        {
            Assert.Equal(14, await _client.Settings.GetCategoryIdAsync("Localization"));
            var setting = await _client.Settings.GetSettingAsync("Localization", "DateFormat");
            // The setting value is a JSON object whose "short" member holds the date pattern.
            Assert.Equal("dd/MM/yyyy", (string)setting.GetPropertyValue<JToken>("M.Setting.Value")["short"]);
            Assert.Equal(2, (await _client.Settings.GetSettingsForCategoryAsync("Localization")).Count);
        }

        [Fact]
        public async Task Package()
        {
            // Export options map definition names to labels in the given culture.
            Assert.Equal("Product", (await _client.Package.GetExportOptionsAsync(Dutch))["M.PCM.Product"]);
            Assert.True(await _client.Package.ExportAsync(new[] { "M.Asset" }) > 26);
            // With includeSystemOwned false, only M.PCM.Product is in the download, so M.Setting
            // is left out. The returned order id is fetched raw.
            var order = await _client.Package.ExportAsync(new[] { "M.Setting", "M.PCM.Product" }, includeSystemOwned: false);
            var exported = JObject.Parse(await (await _client.Raw.GetAsync($"/api/downloadorders/{order}")).Content.ReadAsStringAsync())["definitions"];
            Assert.Equal(new[] { "M.PCM.Product" }, exported.Select(d => (string)d["name"]));
        }

        [Fact]
        public async Task Jobs()
        {
            var request = new WebFetchJobRequest("Fetch chair", 23);
            request.Urls.Add(new Uri("https://example.com/chair.png"));
            // A fetch job for asset 23 returns a new id, above every seeded id up to 26.
            Assert.True(await _client.Jobs.CreateFetchJobAsync(request) > 26);
        }

        [Fact]
        public async Task Uploads()
        {
            // A unique temp file name keeps parallel runs from sharing a file.
            var path = Path.Combine(Path.GetTempPath(), $"upload-{Guid.NewGuid():N}.txt");
            File.WriteAllText(path, "stand-in upload");
            var response = await _client.Uploads.UploadAsync(new UploadRequest(new LocalUploadSource(path, "notes.txt"), "AssetUploadConfiguration", "NewAsset"));
            // UploadAsync returns the raw HTTP response; its JSON asset_id points at the new
            // asset, whose FileName is the given upload name, not the temp path.
            var asset = await _client.Entities.GetAsync((long)JObject.Parse(await response.Content.ReadAsStringAsync())["asset_id"]);
            Assert.Equal("notes.txt", asset.GetPropertyValue<string>("FileName"));
            File.Delete(path);
        }

        [Fact]
        public async Task Notifications()
        {
            Assert.Equal("Welkom", (await _client.Notifications.GetMailTemplateAsync("Welcome", EntityLoadConfiguration.Full)).GetSubject(Dutch));
            await _client.Notifications.SendEmailNotificationAsync(new MailRequestByUsername { MailTemplateName = "Welcome", Recipients = { "Editor" } });
            await _client.Notifications.SendRealTimeNotificationAsync(new RealtimeRequestBroadcast { Title = "Maintenance" });
            await _client.Notifications.SendConfirmationEmailAsync("Editor");
            // Sent notifications are read raw. The email, broadcast and confirmation each appear
            // by type, and the broadcast is stored as Raw with Administrator among its recipients.
            var sent = JObject.Parse(await (await _client.Raw.GetAsync("/api/notifications")).Content.ReadAsStringAsync())["items"];
            Assert.Contains(sent, n => (string)n["type"] == "Welcome" && n["recipients"].Values<string>().SequenceEqual(new[] { "Editor" }));
            Assert.Contains(sent, n => (string)n["type"] == "Raw" && n["recipients"].Values<string>().Contains("Administrator"));
            Assert.Contains(sent, n => (string)n["type"] == "ConfirmationEmail");
        }

        [Fact]
        public async Task Assets()
        {
            var manager = _client.Assets.FinalLifeCycleManager;
            // Submit must come before reject; afterwards asset 24's status relation points at the
            // Rejected status id.
            await manager.SubmitAsync(24);
            await manager.RejectAsync(24, "Blurred");
            var asset = await _client.Entities.GetAsync(24, EntityLoadConfiguration.Full);
            Assert.Equal(await manager.GetFinalLifeCycleStatusIdAsync(FinalLifeCycleStatus.Rejected),
                asset.GetRelation<IChildToOneParentRelation>("FinalLifeCycleStatusToAsset").Parent);
        }

        [Fact]
        public async Task Raw()
        {
            // The raw call reads asset.table by identifier and finds id 24.
            var response = await _client.Raw.GetAsync("/api/entities/identifier/asset.table");
            Assert.Equal(24, (long)JObject.Parse(await response.Content.ReadAsStringAsync())["id"]);
        }

        [Fact]
        public async Task Impersonate()
        {
            var editor = (IWebMClient)await _client.ImpersonateAsync("Editor");
            object sender = null;
            // RequestCreated is raised with the impersonated client itself as sender.
            editor.RequestCreated += (s, _) => sender = s;
            await editor.Raw.GetAsync("/api/entities/identifier/asset.table");
            Assert.Same(editor, sender);

            // Only a WeakReference survives the helper. After a full collection with finalizers,
            // the impersonated client must be gone, so the parent client keeps no strong reference
            // to it.
            var unused = ImpersonateAndDrop();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(unused.IsAlive);
        }

        /// <summary>
        /// NoInlining keeps the strong reference from .Result inside the helper's frame, where the
        /// collection cannot see it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private WeakReference ImpersonateAndDrop() => new WeakReference(_client.ImpersonateAsync("Editor").Result);

        [Fact]
        public async Task RefusedPassword()
        {
            // A wrong password surfaces as AuthenticationException from TestConnectionAsync.
            await Assert.ThrowsAsync<AuthenticationException>(() => _hub.Client("Administrator", "wrong").TestConnectionAsync());
        }

        [Fact]
        public async Task NotFound()
        {
            await Assert.ThrowsAsync<NotFoundException>(() => _client.Entities.DeleteAsync(999999));
        }

        [Fact]
        public async Task ValidationErrorBody()
        {
            // Saving this product yields a ValidationException with exactly one failure, whose
            // source is identifier.
            var copy = await NewProductAsync("P100");
            var error = await Assert.ThrowsAsync<ValidationException>(() => _client.Entities.SaveAsync(copy));
            Assert.Equal("identifier", error.Failures.Single().Source);
        }

        [Fact]
        public async Task ExpiredTokenIsRefreshed()
        {
            // A private Hub with a one-second token lifetime, set up and disposed by hand because
            // it is not the class fixture.
            var hub = new Hub("--OAuth:TokenSeconds=1");
            await hub.InitializeAsync();
            var client = hub.Client();
            var tokens = 0;
            client.RefreshTokenReceived += (_, _) => tokens++;
            await client.TestConnectionAsync();
            await Task.Delay(1500);
            Assert.Equal(13, await client.Users.GetUserIdAsync("Editor"));
            // One token comes from the first connection. The second comes when the expired token
            // is refreshed after the 1.5 s delay, before GetUserIdAsync succeeds.
            Assert.Equal(2, tokens);
            await hub.DisposeAsync();
        }
    }
}
