using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents a scroller over id scroll results.
    /// </summary>
    public interface IIdScroller : IScroller<IIdScrollResult>
    {
    }
}
