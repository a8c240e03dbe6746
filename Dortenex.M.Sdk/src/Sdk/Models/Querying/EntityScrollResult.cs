using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity scroll result class to enable scroll navigation for a query
    /// </summary>
    public class EntityScrollResult : ScrollResultBase<IEntity>, IEntityScrollResult
    {
        ///  <summary>
        ///  Initializes a new instance of <see cref="EntityScrollResult"/>.
        ///  </summary>
        /// <param name="scrollId"></param>
        /// <param name="items"></param>
        /// <param name="totalItems"></param>
        /// <param name="offset"></param>
        public EntityScrollResult(string scrollId, IEnumerable<IEntity> items, long totalItems, long offset)
            : base(scrollId, items, totalItems, offset)
        {
        }
    }
}
