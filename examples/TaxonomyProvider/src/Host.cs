using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Sitecore.Buckets.Interfaces;
using Sitecore.Buckets.Search.Tags;
using Sitecore.Buckets.Util;
using Sitecore.Connector.CMP;
using Sitecore.Connector.CMP.TaxonomyProvider;
using Sitecore.ContentTagging.Core;
using Sitecore.ContentTagging.Core.Factories;
using Sitecore.ContentTagging.Core.Providers;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.DependencyInjection;
using Sitecore.SecurityModel;

namespace TaxonomyProviderExample
{
    /// <summary>The CMS host's part: its runtime, the master database and the services the provider resolves.</summary>
    public static class Host
    {
        /// <summary>Sets up a fresh master database and service locator; returns the tag repository item.</summary>
        public static Item Start()
        {
            // The host's runtime has code page 1251, which the provider uses to strip diacritics.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            var master = new Database(ServiceStrings.DefaultDatabase);
            Item repository;
            using (new SecurityDisabler())
            {
                repository = master.Root.Add("Tags", null, new ID(ServiceStrings.SitecoreCustomTagRepositoryId));
                BucketConfigurationSettings.TagRepositoryId = repository.ID;

                var settings = master.Root.Add("Bucket settings", null);
                settings.Editing.BeginEdit();
                settings.Fields[ServiceStrings.SitecoreTagParentFieldId].Value = repository.ID.ToString();
                settings.Editing.EndEdit();
                Constants.SettingsItem = settings;
            }

            ServiceLocator.ServiceProvider = new ServiceCollection()
                .AddMemoryCache()
                .AddSingleton<ITagRepository>(new TagRepository(repository))
                .AddSingleton(new CmpSettings { CachedItemTaxonomyProviderExpirationTime = 30 })
                .AddSingleton<ITaxonomyProvider>(new DefaultTaxonomyProvider(master))
                .AddSingleton<IContentTaggingProviderFactory, ContentTaggingProviderFactory>()
                .BuildServiceProvider();
            return repository;
        }
    }
}
