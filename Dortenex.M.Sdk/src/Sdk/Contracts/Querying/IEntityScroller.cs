using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents a scroller over entity scroll results.
    /// </summary>
    public interface IEntityScroller : IScroller<IEntityScrollResult>
    {
    }
}
