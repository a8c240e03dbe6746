using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class RenditionMapper
    {
        private readonly IExtendedMClient _client;

        public RenditionMapper(IExtendedMClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Maps the given entity id and rendition extension data into a collection of <see cref="IRendition"/>.
        /// </summary>
        /// <param name="entityId">The id of the entity which the <see cref="IRendition"/>s are associated with.</param>
        /// <param name="extensionData">The json object which contains the rendition data.</param>
        /// <returns>A collection of <see cref="IRendition"/></returns>
        public IList<IRendition> MapRenditions(long entityId, IDictionary<string, JToken> extensionData)
        {
            // A null dictionary yields an empty result rather than throwing.
            if (extensionData == null)
            {
                return Array.Empty<IRendition>();
            }

            // The capacity is sized from the whole extension data, not from the number of
            // renditions.
            IList<IRendition> renditions = new List<IRendition>(extensionData.Count);

            JObject renditionsObject = null;
            if (extensionData.TryGetValue("renditions", out var renditionsToken))
            {
                renditionsObject = renditionsToken as JObject;
            }

            // When there is no "renditions" key, or it is not a JSON object, the result is empty.
            if (renditionsObject == null)
            {
                return renditions;
            }

            // Map all the renditions from the json object.
            foreach (var property in renditionsObject.Properties())
            {
                // Properties with no values are skipped, so no rendition is created for them.
                if (!property.HasValues)
                {
                    continue;
                }

                // FromObject expects each rendition value to be an array of items that carry an
                // "href".
                var renditionArray = JArray.FromObject(property.Value);

                // Create a list of RenditionItems with approximately the size of the array.
                var items = new List<IRenditionItem>(renditionArray.Count);

                // Map the individual renditions into the item.
                foreach (var item in renditionArray)
                {
                    var hrefToken = item["href"];
                    if (hrefToken == null)
                    {
                        continue;
                    }

                    var href = hrefToken.ToObject<string>();

                    // Only absolute URIs are kept. Invalid ones are logged and dropped, so a
                    // rendition can end up with no items.
                    if (Uri.TryCreate(href, UriKind.Absolute, out var uri))
                    {
                        var renditionItem = new RenditionItem(uri);
                        items.Add(renditionItem);
                    }
                    else
                    {
                        _client.Logger.Warn(() => $"Could not create a {nameof(RenditionItem)} for entity " +
                                                  $"with id {entityId} because the rendition with name " +
                                                  $"'{property.Name}' and value '{href}' is not a valid URI.");
                    }
                }

                // The property name becomes the rendition name.
                var rendition = new Rendition(property.Name, items);
                renditions.Add(rendition);
            }

            return renditions;
        }
    }
}
