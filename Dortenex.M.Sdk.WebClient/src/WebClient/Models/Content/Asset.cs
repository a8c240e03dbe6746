/*
 * Asset entity that keeps the base Entity behaviour and forwards each asset-specific member
 * (title, file name, localized description, typed member loading and final life cycle status) to
 * one AssetHelper built for this instance.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Content;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Content;
using Dortenex.M.Sdk.Resources.Content;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Content
{
    [System.Obsolete]
    internal class Asset : Entity, IAsset
    {
        private readonly AssetHelper _helper;

        public string Title { get => _helper.Title; set => _helper.Title = value; }
        public string FileName { get => _helper.FileName; set => _helper.FileName = value; }

        public Asset(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
            // The helper receives this entity, so it reads and writes the same instance; the base
            // constructor has already run by this point, so the entity is initialised when the
            // helper sees it.
            _helper = new AssetHelper(client, this);
        }

        public string GetDescription(CultureInfo culture)
        {
            return _helper.GetDescription(culture);
        }

        public void SetDescription(CultureInfo culture, string description)
        {
            _helper.SetDescription(culture, description);
        }

        [ExcludeFromCodeCoverage]
        public Task LoadTypedMembersAsync()
        {
            return _helper.LoadTypedMembersAsync();
        }

        [ExcludeFromCodeCoverage]
        public Task<FinalLifeCycleStatus?> GetFinalLifeCycleStatusAsync()
        {
            return _helper.GetFinalLifeCycleStatusAsync();
        }
    }
}
