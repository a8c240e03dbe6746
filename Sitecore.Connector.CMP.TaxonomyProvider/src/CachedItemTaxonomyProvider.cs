/*
 * Turns incoming tag names into Sitecore tag items and reuses them through an in-memory cache.
 * CreateTags drops duplicate names, then for each name asks GetTag. GetTag checks the cache and
 * then the tag repository; when it finds nothing, CreateTag and CreateFullTag add a new item under
 * the tag repository and cache it. Both paths cache under the raw tag name and run under one
 * static lock, so lookup and creation are serialized across all instances. Child and parent
 * queries go to the default taxonomy provider created at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Sitecore.Buckets.Interfaces;
using Sitecore.Buckets.Search.Tags;
using Sitecore.ContentTagging.Core;
using Sitecore.ContentTagging.Core.Comparers;
using Sitecore.ContentTagging.Core.Factories;
using Sitecore.ContentTagging.Core.Models;
using Sitecore.ContentTagging.Core.Providers;
using Sitecore.DependencyInjection;
using Sitecore.Buckets.Util;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.SecurityModel;
using Constants = Sitecore.Buckets.Util.Constants;
using Tag = Sitecore.ContentTagging.Core.Models.Tag;

namespace Sitecore.Connector.CMP.TaxonomyProvider
{
    public class CachedItemTaxonomyProvider : ITaxonomyProvider
    {
        /// <summary>
        /// Shared by every instance, so a cache check followed by item creation in one thread
        /// cannot interleave with another thread doing the same for the same name.
        /// </summary>
        private static readonly object LockObj = new object();

        private static CmpSettings _settings;

        protected ITagRepository TagRepository;

        protected IContentTaggingProviderFactory ContentTaggingProviderFactory;

        protected ITaxonomyProvider TaxonomyProvider;

        protected IMemoryCache MemoryCache;

        protected Database DB;

        public CachedItemTaxonomyProvider()
        {
            // Resolves its dependencies from the service locator, then uses the context database
            // when there is one and the master database otherwise.
            MemoryCache = ServiceLocator.ServiceProvider.GetService<IMemoryCache>();
            TagRepository = ServiceLocator.ServiceProvider.GetService<ITagRepository>();
            _settings = ServiceLocator.ServiceProvider.GetService<CmpSettings>();

            ContentTaggingProviderFactory =
                ServiceLocator.ServiceProvider.GetService(typeof(IContentTaggingProviderFactory)) as
                    IContentTaggingProviderFactory;

            if (Context.Database == null)
            {
                DB = Database.GetDatabase("master");
            }
            else
            {
                DB = Context.Database;
            }

            if (ContentTaggingProviderFactory != null)
            {
                this.TaxonomyProvider =
                    this.ContentTaggingProviderFactory.CreateTaxonomyProvider("DefaultTaxonomyProvider");
            }
        }

        /// <summary>
        /// Takes the same dependencies directly rather than through the service locator.
        /// </summary>
        public CachedItemTaxonomyProvider(IMemoryCache memoryCache, ITagRepository tagRepository,
            IContentTaggingProviderFactory ctpFactory, Database db, CmpSettings settings)
        {
            MemoryCache = memoryCache;
            TagRepository = tagRepository;
            ContentTaggingProviderFactory = ctpFactory;
            _settings = settings;
            DB = db;

            if (ContentTaggingProviderFactory != null)
            {
                this.TaxonomyProvider =
                    this.ContentTaggingProviderFactory.CreateTaxonomyProvider("DefaultTaxonomyProvider");
            }
        }

        public virtual string ProviderId => "CachedItemTaxonomyProvider";

        public virtual IEnumerable<Tag> CreateTags(IEnumerable<TagData> tagData)
        {
            List<Tag> list = new List<Tag>();
            // Duplicate names, as judged by TagNameComparer, are handled once, so each distinct
            // name yields at most one Tag.
            foreach (TagData tagData2 in tagData.Distinct(new TagNameComparer()))
            {
                Tag tag2 = GetTag(tagData2.TagName);
                if (tag2 != null)
                {
                    list.Add(tag2);
                    continue;
                }

                // A null from CreateTag (no tag repository item) is skipped.
                var tag = CreateTag(tagData2);
                if (tag == null)
                {
                    continue;
                }

                // Built from the new item's ID rather than taken from CreateFullTag; Data carries
                // the incoming TagData.
                Tag item = new Tag
                {
                    TagName = tagData2.TagName,
                    ID = tag.ToString(),
                    TaxonomyProviderId = this.ProviderId,
                    Data = tagData2
                };
                list.Add(item);
            }

            return list;
        }

        public virtual IEnumerable<Tag> GetChildren(string tagId)
        {
            return this.TaxonomyProvider.GetChildren(tagId);
        }

        public virtual Tag GetParent(string tagId)
        {
            return this.TaxonomyProvider.GetParent(tagId);
        }

        public virtual Tag GetTag(string tagId)
        {
            lock (LockObj)
            {
                if (GetCachedTag(tagId, out var cachedTag))
                {
                    return cachedTag;
                }

                // The repository is searched by the normalized name, and only a result whose
                // DisplayText equals that name exactly is accepted; the first match wins.
                var tags = this.TagRepository.GetTags(NormalizeTagItemName(tagId));
                Tag tag = null;
                if (tags != null)
                {
                    foreach (var item in tags)
                    {
                        if (item.DisplayText != NormalizeTagItemName(tagId))
                        {
                            continue;
                        }

                        tag = new Tag
                        {
                            TaxonomyProviderId = this.ProviderId,
                            TagName = tagId,
                            ID = item.DisplayValue
                        };
                        // Cached under the raw tagId, not the normalized name, which is the same
                        // key CreateFullTag uses, so later calls with the same raw name hit the
                        // cache.
                        this.AddTagToCache(tagId, tag);

                        break;
                    }
                }

                // Null when nothing matched; nothing is cached in that case, so the next call
                // searches the repository again.
                return tag;
            }
        }

        public virtual void AddTagToCache(string tagId, Tag tag)
        {
            // Size 1 lets the entry be stored in a cache that has a size limit; the sliding
            // expiration restarts each time the entry is read.
            var opt = new MemoryCacheEntryOptions().SetSize(1).SetSlidingExpiration(this.GetExpirationTimeSpan());

            // A failed cache write is swallowed: the tag is still returned and is simply looked up
            // again on the next call.
            try
            {
                this.MemoryCache.Set(tagId, tag, opt);
            }
            catch (Exception)
            {
            }
        }

        public virtual TimeSpan GetExpirationTimeSpan()
        {
            // The setting is in minutes, e.g. 30 gives a 30-minute sliding window.
            return TimeSpan.FromMinutes(_settings.CachedItemTaxonomyProviderExpirationTime);
        }

        public virtual bool GetCachedTag(string tagId, out Tag tag)
        {
            var val = this.MemoryCache.Get<Tag>(tagId);

            if (val != null)
            {
                tag = val;
                return true;
            }

            tag = null;
            return false;
        }

        public virtual ID CreateTag(TagData data)
        {
            var tag = CreateFullTag(data);
            // Converts the created tag's string ID back into a Sitecore ID; null when no tag
            // repository item was found.
            return tag == null ? null : new ID(tag.ID);
        }

        public virtual Tag CreateFullTag(TagData data)
        {
            // Normalized item name with "tag" as the fallback name, computed outside the lock
            // since it touches no shared state.
            var tagItemName = NormalizeTagItemName(data.TagName, "tag");
            lock (LockObj)
            {
                // Checked again under the lock so that a tag cached by another thread is reused
                // instead of a second item being created.
                var cachedTag = this.MemoryCache.Get<Tag>(data.TagName);

                if (cachedTag != null)
                {
                    return cachedTag;
                }

                // The item at the configured TagRepositoryId is wrapped as the template for the
                // new tag item.
                var item = this.DB.GetItem(BucketConfigurationSettings.TagRepositoryId);
                var obj = new TemplateItem(item);
                var tagRepository = this.GetTagRepository();
                if (tagRepository == null)
                {
                    return null;
                }

                // Disables security checks so the item can be created and edited whatever the
                // current user's rights are.
                using (new SecurityDisabler())
                {
                    var item2 = tagRepository.Add(tagItemName, obj);
                    // When normalization changed the name, the item keeps the normalized name and
                    // its display name keeps the original text.
                    if (!string.Equals(tagItemName, data.TagName, StringComparison.Ordinal))
                    {
                        item2.Editing.BeginEdit();
                        item2.Fields["__Display Name"].Value = data.TagName;
                        item2.Editing.EndEdit();
                    }

                    Tag tag = new Tag
                    {
                        TagName = data.TagName,
                        ID = item2.ID.ToString(),
                        TaxonomyProviderId = this.ProviderId,
                        Data = data
                    };
                    AddTagToCache(data.TagName, tag);
                    return tag;
                }
            }
        }

        protected virtual Item GetTagRepository()
        {
            // The tag parent is read directly from the database by the custom repository id
            // constant.
            if (!string.IsNullOrEmpty(ServiceStrings.SitecoreCustomTagRepositoryId))
            {
                return this.DB.GetItem(ServiceStrings.SitecoreCustomTagRepositoryId);
            }

            var obj = Constants.SettingsItem;
            var referenceField =
                (ReferenceField)((obj != null) ? obj.Fields[ServiceStrings.SitecoreTagParentFieldId] : null);
            Item item;
            ID iD = referenceField?.TargetItem.ID;
            if ((item = this.DB.GetItem(iD)) != null)
            {
                return item;
            }

            return null;
        }

        protected virtual string NormalizeTagItemName(string rawName, string defaultName = null)
        {
            // Characters are stripped first, and then ProposeValidItemName makes the result a
            // legal item name; defaultName is passed only when it is not blank.
            var name = RemoveDiacritics(rawName);

            return String.IsNullOrWhiteSpace(defaultName)
                ? ItemUtil.ProposeValidItemName(name)
                : ItemUtil.ProposeValidItemName(name, defaultName);
        }

        protected virtual string RemoveDiacritics(string s)
        {
            // Encodes with code page 1251 and decodes the bytes as ASCII, so any byte above 127,
            // such as a Cyrillic letter, comes back as '?'.
            return Encoding.ASCII.GetString(Encoding.GetEncoding(1251).GetBytes(s));
        }
    }
}
