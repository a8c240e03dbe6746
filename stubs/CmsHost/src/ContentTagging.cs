// Stands in for the CMS host: content tagging's tag models, the tag-name comparer, taxonomy providers and their factory.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.ContentTagging.Core.Models;
using Sitecore.ContentTagging.Core.Providers;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.ContentTagging.Core.Models
{
    public class TagData
    {
        public string TagName { get; set; }
    }

    public class Tag
    {
        public string ID { get; set; }

        public string TagName { get; set; }

        public string TaxonomyProviderId { get; set; }

        public TagData Data { get; set; }
    }
}

namespace Sitecore.ContentTagging.Core.Comparers
{
    /// <summary>Tag data are equal when their names are.</summary>
    public class TagNameComparer : IEqualityComparer<TagData>
    {
        public bool Equals(TagData x, TagData y) => string.Equals(x?.TagName, y?.TagName, StringComparison.Ordinal);

        public int GetHashCode(TagData obj) => obj.TagName?.GetHashCode() ?? 0;
    }
}

namespace Sitecore.ContentTagging.Core.Providers
{
    public interface ITaxonomyProvider
    {
        string ProviderId { get; }

        IEnumerable<Tag> CreateTags(IEnumerable<TagData> tagData);

        Tag GetTag(string tagId);

        IEnumerable<Tag> GetChildren(string tagId);

        Tag GetParent(string tagId);
    }
}

namespace Sitecore.ContentTagging.Core.Factories
{
    public interface IContentTaggingProviderFactory
    {
        ITaxonomyProvider CreateTaxonomyProvider(string providerId);
    }

    /// <summary>Hands out the registered taxonomy provider with the given ID.</summary>
    public class ContentTaggingProviderFactory : IContentTaggingProviderFactory
    {
        private readonly IEnumerable<ITaxonomyProvider> _providers;

        public ContentTaggingProviderFactory(IEnumerable<ITaxonomyProvider> providers) => _providers = providers;

        public ITaxonomyProvider CreateTaxonomyProvider(string providerId) => _providers.FirstOrDefault(p => p.ProviderId == providerId);
    }
}

namespace Sitecore.ContentTagging.Core
{
    /// <summary>The host's default taxonomy provider: tags are items, their tree is the item tree.</summary>
    public class DefaultTaxonomyProvider : ITaxonomyProvider
    {
        private readonly Database _db;

        public DefaultTaxonomyProvider(Database db) => _db = db;

        public string ProviderId => "DefaultTaxonomyProvider";

        public IEnumerable<Tag> GetChildren(string tagId) => _db.GetItem(tagId)?.Children.Select(ToTag) ?? Enumerable.Empty<Tag>();

        public Tag GetParent(string tagId)
        {
            var parent = _db.GetItem(tagId)?.Parent;
            return parent == null ? null : ToTag(parent);
        }

        // The taxonomy provider creates and reads tags through its own provider; these two are not called on this one.
        public IEnumerable<Tag> CreateTags(IEnumerable<TagData> tagData) => throw new NotSupportedException();

        public Tag GetTag(string tagId) => throw new NotSupportedException();

        private Tag ToTag(Item item) => new Tag { ID = item.ID.ToString(), TagName = item.DisplayName, TaxonomyProviderId = ProviderId };
    }
}
