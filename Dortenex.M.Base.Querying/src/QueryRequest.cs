/*
 * Carries a Query alongside the inherited load configuration.
 */
namespace Dortenex.M.Base.Querying
{
    public class QueryRequest : QueryLoadingResource
    {
        public Query Query { get; set; }
    }
}
