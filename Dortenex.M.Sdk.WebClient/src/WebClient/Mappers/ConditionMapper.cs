/*
 * Converts policy conditions both ways between the web API Condition model, which holds entities
 * as Link lists, and the SDK ICondition model, which holds them as lists of long ids. Each
 * single-condition overload resolves its two lists, direct entities and then entities, through the
 * client's LinkHelper. Each list overload awaits the single overloads one after another, so output
 * order matches input order. A null condition maps to null, and a null list maps to an empty
 * array. A null element inside a list becomes a null entry rather than being dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class ConditionMapper
    {
        internal static async Task<IList<ICondition>> MapAsync(IExtendedMClient client, IEnumerable<Condition> conditions)
        {
            if (conditions == null)
                return Array.Empty<ICondition>();

            // Count() walks the sequence once just to size the list, and the loop below walks it
            // again.
            var items = new List<ICondition>(conditions.Count());
            foreach (var condition in conditions)
            {
                // Conditions are awaited one at a time, so the link lookups for one condition
                // finish before the next condition starts.
                var mapped = await MapAsync(client, condition).ConfigureAwait(false);
                items.Add(mapped);
            }

            return items;
        }

        internal static async Task<ICondition> MapAsync(IExtendedMClient client, Condition condition)
        {
            if (condition == null)
                return null;

            // A null link list becomes an empty id array inside MapIdsAsync, so the SDK condition
            // never receives null id lists from this path.
            var directs = await MapIdsAsync(client, condition.DirectEntities).ConfigureAwait(false);
            var entities = await MapIdsAsync(client, condition.Entities).ConfigureAwait(false);

            // The name is fully qualified because the bare Condition here resolves to the API
            // model.
            return new Dortenex.M.Sdk.Models.Policies.Condition
            {
                DirectEntityIds = directs,
                EntityIds = entities
            };
        }

        /// <summary>
        /// This is the reverse direction, from SDK conditions back to API conditions, with the same
        /// null and ordering rules as the overload above.
        /// </summary>
        internal static async Task<IList<Condition>> MapAsync(IExtendedMClient client, IList<ICondition> conditions)
        {
            if (conditions == null)
                return Array.Empty<Condition>();

            var items = new List<Condition>(conditions.Count());
            foreach (var condition in conditions)
            {
                var mapped = await MapAsync(client, condition).ConfigureAwait(false);
                items.Add(mapped);
            }

            return items;
        }

        internal static async Task<Condition> MapAsync(IExtendedMClient client, ICondition condition)
        {
            if (condition == null)
                return null;

            var directs = await MapEntityLinksAsync(client, condition.DirectEntityIds).ConfigureAwait(false);
            var entities = await MapEntityLinksAsync(client, condition.EntityIds).ConfigureAwait(false);

            // ToList copies the mapped links into new List instances for the API model's
            // properties.
            return new Condition
            {
                DirectEntities = directs.ToList(),
                Entities = entities.ToList()
            };
        }

        /// <summary>
        /// The null guard returns an empty array; any other input is handed to
        /// LinkHelper.IdsFromEntitiesAsync.
        /// </summary>
        private static async Task<IList<long>> MapIdsAsync(IExtendedMClient client, IEnumerable<Link> idLinks)
        {
            if (idLinks == null)
                return Array.Empty<long>();

            return await client.LinkHelper.IdsFromEntitiesAsync(idLinks).ConfigureAwait(false);
        }

        /// <summary>
        /// This mirrors MapIdsAsync: null ids give an empty link array, and any other input goes to
        /// LinkHelper.EntitiesToLinksAsync.
        /// </summary>
        private static async Task<IList<Link>> MapEntityLinksAsync(IExtendedMClient client, IEnumerable<long> entityLinks)
        {
            if (entityLinks == null)
                return Array.Empty<Link>();

            return await client.LinkHelper.EntitiesToLinksAsync(entityLinks).ConfigureAwait(false);
        }
    }
}
