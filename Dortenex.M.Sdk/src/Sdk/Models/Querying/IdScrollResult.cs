using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Querying;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity Id scroll result class to enable scroll navigation for a query
    /// </summary>
    public class IdScrollResult : ScrollResultBase<long>, IIdScrollResult
    {
        ///  <summary>
        ///  Initializes a new instance of <see cref="IdScrollResult"/>.
        ///  </summary>
        /// <param name="scrollId"></param>
        /// <param name="items"></param>
        /// <param name="totalItems"></param>
        /// <param name="offset"></param>
        public IdScrollResult(string scrollId, IEnumerable<long> items, long totalItems, long offset)
            : base(scrollId, items, totalItems, offset)
        {
        }
    }
}
