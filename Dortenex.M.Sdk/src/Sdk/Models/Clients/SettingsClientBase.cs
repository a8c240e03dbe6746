/*
 * Looks up setting entities by a category name. Each lookup first turns the category name into an
 * id through GetCategoryIdAsync, then queries "M.Setting" entities whose parent in the
 * SettingCategoryToSettings relation is that id. A missing category makes GetSettingAsync return
 * null but makes GetSettingsForCategoryAsync throw NotFoundException. All queries go through the
 * client given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// Base implementation of <see cref="ISettingsClient"/> which defines the
    /// core functionality of the client
    /// </summary>
    public abstract class SettingsClientBase : ISettingsClient
    {
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new instance of the <see cref="SettingsClientBase"/>
        /// </summary>
        /// <param name="client">The <see cref="IMClient"/> that will be used to execute queries</param>
        public SettingsClientBase(IMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <inheritdoc />
        public async Task<long?> GetCategoryIdAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var categoryQuery = Query.CreateQuery(src => src.Where(
                e => e.DefinitionName == "M.SettingCategory" &&
                e.Property("M.SettingCategory.Name") == name));

            var ids = await _client.Querying.QueryIdsAsync(categoryQuery).ConfigureAwait(false);

            long? categoryId = null;
            // Single throws InvalidOperationException when more than one category has this name,
            // so duplicate names fail instead of quietly picking one; no match leaves the result
            // null.
            if (ids.Items.Count > 0) categoryId = ids.Items.Single();

            return categoryId;
        }

        /// <inheritdoc />
        public async Task<IEntity> GetSettingAsync(string category, string name, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(category), category);
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var categoryId = await GetCategoryIdAsync(category).ConfigureAwait(false);
            // Stops here so the setting query below never runs without a category id to filter on.
            if (!categoryId.HasValue) return null; // No setting with the given category exists

            // A setting matches only when both its name and its parent category match, so the same
            // setting name can exist in different categories.
            var query = Query.CreateQuery(src => src.Where(
                e => e.DefinitionName == "M.Setting" &&
                e.Property("M.Setting.Name") == name &&
                e.Parent("SettingCategoryToSettings") == categoryId.Value));

            var result = await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false);

            // If several settings in the category share the name, the first returned item wins; no
            // match gives null.
            return result.Items.FirstOrDefault();
        }

        /// <inheritdoc />
        public async Task<IList<IEntity>> GetSettingsForCategoryAsync(string category, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(category), category);

            var categoryId = await GetCategoryIdAsync(category).ConfigureAwait(false);
            // Unlike GetSettingAsync, an unknown category is an error here rather than an empty
            // result.
            if (!categoryId.HasValue) throw new NotFoundException($"Settings category with name '{category}' was not found.");

            var query = Query.CreateQuery(src => src.Where(e =>
                e.DefinitionName == "M.Setting" &&
                e.Parent("SettingCategoryToSettings") == categoryId.Value));

            var result = await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false);

            // ToList returns a new list, which satisfies the IList return type.
            return result.Items.ToList();
        }
    }
}
