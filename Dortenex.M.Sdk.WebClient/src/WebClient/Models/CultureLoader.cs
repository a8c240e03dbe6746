/*
 * Loads the list of cultures from one setting entity on the server and serves it either directly
 * or through a CultureCache. The entity query needs the Localization category id, which is fetched
 * from the server, so the query is built lazily and then reused by later calls. The uncached
 * methods run the query every time and hand the result to the cache. The cached methods read the
 * cache and fall back to the uncached path when it returns nothing. The default culture is the
 * first entry of the list.
 */
using Newtonsoft.Json.Linq;
using Nito.AsyncEx;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;
using ICultureLoader = Dortenex.M.Sdk.Utilities.ICultureLoader;
using Dortenex.M.Sdk.WebClient.Caches;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models
{
    class CultureLoader : ICultureLoader
    {
        #region Fields

        /// <summary>
        /// Built by CreateQueryAsync on the first await and shared by all later awaits, so the
        /// category lookup runs once per loader.
        /// </summary>
        private readonly AsyncLazy<Query> _query;
        private readonly IExtendedMClient _client;
        private readonly CultureCache _cultureCache;
        /// <summary>
        /// Loads only the setting's value property, with no cultures and no relations;
        /// QueryCultureAsync reads that property back with MemberLoadOption.LocalOnly from the
        /// entity loaded with this configuration.
        /// </summary>
        private readonly IEntityLoadConfiguration _loadConfig = new EntityLoadConfiguration(
                CultureLoadOption.None,
                new PropertyLoadOption("M.Setting.Value"),
                RelationLoadOption.None);

        #endregion

        #region Constructors

        public CultureLoader(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
            _cultureCache = new CultureCache();

            _query = new AsyncLazy<Query>(CreateQueryAsync);
        }

        #endregion

        #region Methods

        public async Task<CultureInfo[]> GetAllCulturesAsync()
        {
            var resp = await QueryCultureAsync().ConfigureAwait(false);
            // Each uncached fetch passes its result to the cache, which is where the cached
            // methods later read from.
            _cultureCache.LoadCache(resp);

            return resp;
        }

        public async Task<CultureInfo[]> GetAllCulturesCachedAsync()
        {
            var cachedResp = _cultureCache.GetCachedCultures();
            // On a null cache result the uncached path runs, which queries the server and also
            // fills the cache.
            if (cachedResp == null)
            {
                cachedResp = await GetAllCulturesAsync().ConfigureAwait(false);
            }

            return cachedResp;
        }

        public async Task<CultureInfo> GetDefaultCultureAsync()
        {
            var allCultures = await GetAllCulturesAsync().ConfigureAwait(false);

            return ExtractDefaultCulture(allCultures);
        }

        public async Task<CultureInfo> GetDefaultCultureCachedAsync()
        {
            var allCultures = await GetAllCulturesCachedAsync().ConfigureAwait(false);

            return ExtractDefaultCulture(allCultures);
        }

        /// <summary>
        /// Virtual, so a derived type can supply the culture array without the server query. Both a
        /// missing setting and a missing value end in InternalException.
        /// </summary>
        internal virtual async Task<CultureInfo[]> QueryCultureAsync()
        {
            var query = await _query;

            var setting = await _client.Querying.SingleAsync(query, _loadConfig).ConfigureAwait(false);
            if (setting == null)
            {
                throw new InternalException("Could not find any cultures.");
            }

            var valueJson = await setting.GetPropertyValueAsync<JToken>("M.Setting.Value", MemberLoadOption.LocalOnly).ConfigureAwait(false);
            if (valueJson == null)
            {
                throw new InternalException("Could not find any cultures.");
            }

            // The value is read as a JSON array of culture names. For ["en-US", "nl-BE"] this
            // yields two CultureInfo objects in that order, and the first becomes the default. An
            // unknown name makes CultureInfo.GetCultureInfo throw.
            return JArray
                .FromObject(valueJson)
                .Values<string>()
                .Select(CultureInfo.GetCultureInfo)
                .ToArray();
        }

        /// <summary>
        /// Returns null for a null or empty array instead of throwing; otherwise the server's order
        /// decides which culture is the default.
        /// </summary>
        private static CultureInfo ExtractDefaultCulture(CultureInfo[] cultures)
        {
            if (cultures == null || cultures.Length == 0)
            {
                return null;
            }

            return cultures[0];
        }

        /// <summary>
        /// Matches the setting entity named Cultures that is a child of the Localization category
        /// through SettingCategoryToSettings.
        /// </summary>
        private async Task<Query> CreateQueryAsync()
        {
            var categoryId = await _client.Settings.GetCategoryIdAsync("Localization").ConfigureAwait(false);

            return Query.CreateQuery(entities => from e in entities
                                                 where e.DefinitionName == "M.Setting" &&
                                                       e.Property("M.Setting.Name") == "Cultures" &&
                                                       e.Parent("SettingCategoryToSettings") == categoryId.Value
                                                 select e);
        }

        #endregion
    }
}
