using System;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity id scroller class to enable scroll navigation for a query
    /// </summary>
    public class EntityIdScroller : ScrollerBase<IIdScrollResult>, IIdScroller
    {
        /// <summary>
        /// Ids are always loaded with the ids load configuration, so callers cannot pass one in.
        /// </summary>
        internal EntityIdScroller(IScrollEngine<IIdScrollResult> engine, Query query, TimeSpan timespan)
            : base(engine, query, QueryLoadConfiguration.Ids, timespan)
        {
        }
    }
}
