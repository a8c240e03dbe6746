/*
 * Tests the cached item taxonomy provider against an item database in the test process. Each test
 * instance calls Host.Start in a field initializer and gets back the repository item that tags are
 * created under. The tests cover creating tag items, reusing an existing item or a cached tag by
 * exact name, and turning a name into a valid item name while keeping the raw text as the display
 * name. They also follow the item tree for children and parent, and check that names are skipped
 * when there is no repository item.
 */
using System.Linq;
using Sitecore.Connector.CMP.TaxonomyProvider;
using Sitecore.ContentTagging.Core.Models;
using Sitecore.ContentTagging.Core.Providers;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.SecurityModel;
using TaxonomyProviderExample;
using Xunit;

namespace TaxonomyProvider.Tests
{
    // The provider's cache lock, settings and the host's service locator are static: the tests run one at a time.
    public class CachedItemTaxonomyProviderTests
    {
        /// <summary>
        /// Assigned per test instance. The tests check this item's Children to see what the
        /// provider created.
        /// </summary>
        private readonly Item _repository = Host.Start();

        /// <summary>
        /// Only TagName is set on each TagData.
        /// </summary>
        private static TagData[] Names(params string[] names) => names.Select(n => new TagData { TagName = n }).ToArray();

        private Item AddTag(Item parent, string name)
        {
            // Disables security checks so that setup can add items without access rights.
            using (new SecurityDisabler())
            {
                return parent.Add(name, null);
            }
        }

        [Fact]
        public void CreateTags_NewNames_CreateTagItemsUnderTheRepository()
        {
            ITaxonomyProvider provider = new CachedItemTaxonomyProvider();

            var tags = provider.CreateTags(Names("Red", "Blue")).ToList();

            // Items are created in the order the names were given.
            Assert.Equal(new[] { "Red", "Blue" }, _repository.Children.Select(i => i.Name));
            // Each returned tag's ID must be the ID of the item created for it.
            Assert.Equal(_repository.Children.Select(i => i.ID.ToString()), tags.Select(t => t.ID));
            Assert.All(tags, t => Assert.Equal("CachedItemTaxonomyProvider", t.TaxonomyProviderId));
        }

        [Fact]
        public void CreateTags_ExistingName_ReturnsItOnceAndCreatesNothing()
        {
            var existing = AddTag(_repository, "Green");

            // The same name twice in one call must give one tag for the existing item and create
            // nothing.
            var tags = new CachedItemTaxonomyProvider().CreateTags(Names("Green", "Green")).ToList();

            Assert.Equal(existing.ID.ToString(), Assert.Single(tags).ID);
            Assert.Single(_repository.Children);
        }

        [Fact]
        public void CreateTags_NameTheItemNameCannotHold_KeepsRawNameAsDisplayName()
        {
            var tag = Assert.Single(new CachedItemTaxonomyProvider().CreateTags(Names("Café/Bar")));

            var item = Assert.Single(_repository.Children);
            // "Café/Bar" becomes "CafeBar": the accent is dropped and the slash removed, while the
            // display name keeps the raw name.
            Assert.Equal("CafeBar", item.Name);
            Assert.Equal("Café/Bar", item.Fields["__Display Name"].Value);
            Assert.Equal(item.ID.ToString(), tag.ID);
        }

        [Fact]
        public void GetTag_CachedName_IsReturnedWithoutRepositoryItem()
        {
            var provider = new CachedItemTaxonomyProvider();
            var cached = new Tag { ID = ID.NewID.ToString(), TagName = "Cached" };
            provider.AddTagToCache("Cached", cached);

            // A cache hit returns the very object that was stored.
            Assert.Same(cached, provider.GetTag("Cached"));
        }

        [Fact]
        public void GetTag_RepositoryNameOnlyContainingTheName_IsNotTaken()
        {
            AddTag(_repository, "Redwood");

            // The lookup is by exact name: "Redwood" contains "Red" but is not returned.
            Assert.Null(new CachedItemTaxonomyProvider().GetTag("Red"));
        }

        [Fact]
        public void GetChildrenAndGetParent_FollowTheItemTree()
        {
            var parent = AddTag(_repository, "Colour");
            var child = AddTag(parent, "Amber");
            ITaxonomyProvider provider = new CachedItemTaxonomyProvider();

            Assert.Equal(child.ID.ToString(), Assert.Single(provider.GetChildren(parent.ID.ToString())).ID);
            // Children and parent are found by item ID strings, following the tree built above.
            Assert.Equal(parent.ID.ToString(), provider.GetParent(child.ID.ToString()).ID);
        }

        [Fact]
        public void CreateTags_NoTagRepositoryItem_SkipsTheName()
        {
            var empty = new Database(ServiceStrings.DefaultDatabase);

            // Both asserts are needed: no tag may come back, and nothing may be added under this
            // database's root.
            Assert.Empty(new CachedItemTaxonomyProvider().CreateTags(new[] { new TagData { TagName = "Red" } }));
            Assert.Empty(empty.Root.Children);
        }
    }
}
