using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models;

namespace Dortenex.M.Sdk.WebClient.Extensions
{
    /// <summary>
    /// Extension data functionality.
    /// </summary>
    public static class ExtensionDataExtension
    {
        /// <summary>
        /// Returns custom server response fields as <see cref="IDictionary{String, JToken}"/>.
        /// </summary>
        /// <param name="entity">Instance of <see cref="Entity"/> to get extension data from.</param>
        public static IDictionary<string, JToken> GetExtensionData(this IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            IDictionary<string, JToken> data = null;
            // Only the concrete Entity has extension data. Other IEntity types, or a null
            // dictionary, give a new empty dictionary.
            if (entity is Entity concreteEntity)
            {
                data = concreteEntity.ExtensionData;
            }

            return data ?? new Dictionary<string, JToken>();
        }
    }
}
