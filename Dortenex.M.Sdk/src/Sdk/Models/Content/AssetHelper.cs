using System;
using System.Globalization;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Content;
using Dortenex.M.Sdk.Mappers;

namespace Dortenex.M.Sdk.Models.Content
{
    /// <summary>
    /// Asset helper class
    /// </summary>
    public class AssetHelper
    {
        private readonly IAsset _asset;
        private readonly IMClient _client;

        /// <summary>
        /// Gets or sets the Title value.
        /// </summary>
        public string Title
        {
            // The property is read by name, so these members must be loaded first, for example via
            // LoadTypedMembersAsync.
            get { return _asset.GetPropertyValue<string>("Title"); }
            set { _asset.SetPropertyValue("Title", value); }
        }

        /// <summary>
        /// Gets or sets the filename value.
        /// </summary>
        public string FileName
        {
            get { return _asset.GetPropertyValue<string>("FileName"); }
            set { _asset.SetPropertyValue("FileName", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetHelper"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="asset">IEntity</param>
        public AssetHelper(IMClient client, IAsset asset)
        {
            _client = client;
            _asset = asset;
        }

        /// <summary>
        /// Loads members with typed options.
        /// </summary>
        public Task LoadTypedMembersAsync()
        {
            // These names must match the ones read by the members of this class; a member missing
            // here is not loaded.
            var propertyLoadOption = new PropertyLoadOption(
                "Title",
                "FileName",
                "Description");

            // Loading this relation is needed before GetFinalLifeCycleStatusAsync can find a
            // parent id.
            var relationLoadOption = new RelationLoadOption(
                "FinalLifeCycleStatusToAsset");

            return _asset.LoadMembersAsync(propertyLoadOption, relationLoadOption);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="culture">The culture</param>
        /// <returns>A description string.</returns>
        public string GetDescription(CultureInfo culture) =>
            _asset.GetPropertyValue<string>("Description", culture);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="culture">The culture</param>
        /// <param name="description">The actual description.</param>
        public void SetDescription(CultureInfo culture, string description)
        {
            _asset.SetPropertyValue("Description", culture, description);
        }

        /// <summary>
        /// Gets the final life cycle status.
        /// </summary>
        /// <returns>The final life cycle status if any.</returns>
        public async Task<FinalLifeCycleStatus?> GetFinalLifeCycleStatusAsync()
        {
            var relation = _asset.GetRelation<IChildToOneParentRelation>("FinalLifeCycleStatusToAsset");
            // Returns null when the relation was not loaded or has no parent, with no extra
            // request made.
            if (relation == null || !relation.Parent.HasValue)
            {
                return null;
            }

            // Only StatusValue is fetched, with no cultures and no relations, to keep the lookup
            // small.
            var loadConfiguration = new EntityLoadConfiguration(
                CultureLoadOption.None,
                new PropertyLoadOption("StatusValue"),
                RelationLoadOption.None);

            var entity = await _client.Entities.GetAsync(relation.Parent.Value, loadConfiguration).ConfigureAwait(false);
            // A parent id that no longer resolves to an entity also yields null.
            if (entity == null)
            {
                return null;
            }

            return FinalLifeCycleStatusMapper.Map(entity.GetPropertyValue<string>("StatusValue"));
        }
    }
}
