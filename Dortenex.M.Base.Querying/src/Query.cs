/*
 * Query is the JSON body of a search: filter, paging, sorting, scroll time and the inherited load
 * configuration. The three factories run a lambda against a fresh QueryableEntities root, parse
 * its expression with re-linq into a QueryModel and let QueryModelVisitor build the Query. They
 * differ only in how they settle LoadConfiguration afterwards.
 */
namespace Dortenex.M.Base.Querying
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Filters;
    using Framework.Essentials.LoadConfigurations;
    using Framework.Essentials.Json;
    using Framework.Utilities;
    using Linq;
    using Newtonsoft.Json;

    public class Query : QueryLoadingResource
    {
        [JsonProperty("filter")]
        public QueryFilter Filter { get; set; }

        [JsonProperty("skip")]
        public int? Skip { get; set; }

        /// <summary>
        /// Defaults to 50 results when neither the caller nor the JSON sets a take, while Skip
        /// stays null.
        /// </summary>
        [JsonProperty("take")]
        public int? Take { get; set; } = 50;

        [JsonProperty("sorting")]
        public IEnumerable<Sorting> Sorting { get; set; }

        [JsonProperty("scroll_time")]
        public TimeSpan? ScrollTime { get; set; }

        [JsonProperty("entity_load_options")]
        [Obsolete("For backward compatibility only. New code should use LoadConfiguration instead.")]
        public EntityLoadOptions EntityLoadOptions { get; set; }
        
        public static Query CreateQuery(Func<QueryableEntities<IQueryableEntity>, IQueryable<IQueryableEntity>> query)
        {
            Guard.NotNull(nameof(query), query);

            var entities = new QueryableEntities<IQueryableEntity>();
            // Runs only the lambda's operator calls, which just extend the expression, so nothing
            // reaches the throwing executor.
            var completeQuery = query(entities);
            var parsedQuery = Remotion.Linq.Parsing.Structure.QueryParser.CreateDefault().GetParsedQuery(completeQuery.Expression);
            // A null configuration becomes Ids, and one set by the lambda is kept.
            var result = QueryModelVisitor.GetQuery(parsedQuery);

			// Backwards compatbility: if no load configurarion was defined, define the default one
            if (result.LoadConfiguration == null)
                result.LoadConfiguration = QueryLoadConfiguration.Ids;

            return result;
        }

        public static Query CreateEntitiesQuery(Func<QueryableEntities<IQueryableEntity>, IQueryable<IQueryableEntity>> query)
        {
            Guard.NotNull(nameof(query), query);

            var entities = new QueryableEntities<IQueryableEntity>();
            var completeQuery = query(entities);
            var parsedQuery = Remotion.Linq.Parsing.Structure.QueryParser.CreateDefault().GetParsedQuery(completeQuery.Expression);
            // Only an explicit LoadEntities == false becomes Default; a null configuration stays
            // null, since null?.LoadEntities == false evaluates to false.
            var result = QueryModelVisitor.GetQuery(parsedQuery);

			// Backwards compatbility: if the query was an Ids query, define the default one
			if (result.LoadConfiguration?.LoadEntities == false)
                result.LoadConfiguration = QueryLoadConfiguration.Default;

            return result;
        }

        public static Query CreateIdsQuery(Func<QueryableEntities<IQueryableEntity>, IQueryable<IQueryableEntity>> query)
        {
            Guard.NotNull(nameof(query), query);
            
            var queryModel = CreateEntitiesQuery(query);
            // Overwrites any configuration the parsed lambda produced, so the result always
            // carries QueryLoadConfiguration.Ids.
            queryModel.LoadConfiguration = QueryLoadConfiguration.Ids;

            return queryModel;
        }
    }
}
