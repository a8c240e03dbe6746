using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents the id result of a scroll.
    /// </summary>
    public interface IIdScrollResult : IScrollResult<long>
    {
    }
}
