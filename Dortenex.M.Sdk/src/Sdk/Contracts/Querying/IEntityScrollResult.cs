using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents the entity result of a scroll.
    /// </summary>
    public interface IEntityScrollResult : IScrollResult<IEntity>
    {
    }
}
