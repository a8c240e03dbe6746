using System;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Framework.Essentials.LoadConfigurations;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity scroller class to enable scroll navigation for a query
    /// </summary>
    public class EntityScroller : ScrollerBase<IEntityScrollResult>, IEntityScroller
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EntityScroller"/>
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="query"></param>
        /// <param name="loadConfiguration"></param>
        /// <param name="timespan"></param>
        public EntityScroller(IScrollEngine<IEntityScrollResult> engine, Query query, IQueryLoadConfiguration loadConfiguration, TimeSpan timespan)
            : base(engine, query, loadConfiguration, timespan)
        {
            // Runs on the copy made by the base constructor, never on the caller's query.
            Query.MakeSureEntitiesAreLoaded();
        }
    }
}
