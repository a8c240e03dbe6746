// Stands in for the CMS host: the item buckets' settings and the tag repository that finds tag items by name.
using System;
using System.Collections.Generic;
using Sitecore.Buckets.Search.Tags;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Buckets.Util
{
    /// <summary>Bucket settings the host configures at start.</summary>
    public static class BucketConfigurationSettings
    {
        /// <summary>The item new tag items are created from.</summary>
        public static ID TagRepositoryId { get; set; }
    }

    public static class Constants
    {
        /// <summary>The bucket settings item, set by the host.</summary>
        public static Item SettingsItem { get; set; }
    }
}

namespace Sitecore.Buckets.Search.Tags
{
    /// <summary>A tag found by the repository: its item name and its item ID.</summary>
    public class TagResult
    {
        public string DisplayText { get; set; }

        public string DisplayValue { get; set; }
    }

    /// <summary>Searches the items under a root whose names contain the text.</summary>
    public class TagRepository : Interfaces.ITagRepository
    {
        private readonly Item _root;

        public TagRepository(Item root) => _root = root;

        public IEnumerable<TagResult> GetTags(string text)
        {
            var found = new List<TagResult>();
            var pending = new Stack<Item>(_root.Children);
            while (pending.Count > 0)
            {
                var item = pending.Pop();
                if (item.Name.Contains(text, StringComparison.OrdinalIgnoreCase))
                {
                    found.Add(new TagResult { DisplayText = item.Name, DisplayValue = item.ID.ToString() });
                }

                foreach (var child in item.Children)
                {
                    pending.Push(child);
                }
            }

            return found;
        }
    }
}

namespace Sitecore.Buckets.Interfaces
{
    public interface ITagRepository
    {
        IEnumerable<TagResult> GetTags(string text);
    }
}
