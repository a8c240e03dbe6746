/*
 * A web-client entity that adds a case-insensitive rendition lookup and a permissions call to
 * EntityBase. The constructor indexes the supplied renditions by name, and GetRendition and
 * Renditions read that index. GetPermissionsAsync gets a permissions link for the entity id from
 * the client's link helper. It fetches that link through raw HTTP access and turns the JSON body
 * into a set of permission names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models
{
    class Entity : EntityBase
    {
        #region Fields

        private readonly IExtendedMClient _client;
        /// <summary>
        /// Keyed by rendition name with OrdinalIgnoreCase, so "Preview" and "preview" find the same
        /// entry.
        /// </summary>
        private readonly IDictionary<string, IRendition> _renditions;

        #endregion

        #region Properties

        internal IDictionary<string, JToken> ExtensionData { get; set; }

        /// <inheritdoc />
        public override IReadOnlyList<IRendition> Renditions => _renditions.Values.ToList();

        #endregion

        #region Constructors

        public Entity(IExtendedMClient client, EntityConstructionArgs args)
            : base(client, args)
        {
            _client = client;
            if (args.Renditions != null)
            {
                // The capacity comes from the supplied count. When two renditions share a name,
                // ignoring case, the later one replaces the earlier.
                _renditions = new Dictionary<string, IRendition>(args.Renditions.Count(), StringComparer.OrdinalIgnoreCase);
                foreach (var rendition in args.Renditions)
                {
                    _renditions[rendition.Name] = rendition;
                }
            }
            else
            {
                _renditions = new Dictionary<string, IRendition>(StringComparer.OrdinalIgnoreCase);
            }
        }

        #endregion
        #region Methods

        /// <inheritdoc />
        public override IRendition GetRendition(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            if (_renditions != null)
            {
                IRendition rendition;
                // An unknown name returns null instead of throwing; the guard above has already
                // rejected null or blank names.
                if (_renditions.TryGetValue(name, out rendition))
                {
                    return rendition;
                }
            }

            return null;
        }

        /// <inheritdoc />
        public override async Task<ISet<string>> GetPermissionsAsync()
        {
            // Permissions need a persisted entity, because Id.Value is used to build the request
            // link.
            if (IsNew)
            {
                throw new InvalidOperationException("Cannot load permissions on an entity that has not been persisted yet.");
            }

            var linkModel = await _client.LinkHelper.PermissionsForEntityToLinkAsync(Id.Value).ConfigureAwait(false);
            var rep = await _client.Raw.GetAsync(linkModel.Uri).ConfigureAwait(false);
            var permissions = await rep.Content.ReadAsJsonAsync<PermissionsResource>().ConfigureAwait(false);
            // A missing body or a missing permission list gives an empty set; otherwise duplicate
            // names collapse into one set entry.
            if (permissions?.Permissions == null)
            {
                return new HashSet<string>();
            }

            return new HashSet<string>(permissions.Permissions);
        }
        #endregion
    }
}
