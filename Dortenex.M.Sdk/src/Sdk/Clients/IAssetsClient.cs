using Dortenex.M.Sdk.Contracts.Content;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing high-level methods for managing assets.
    /// </summary>
    public interface IAssetsClient
    {
        /// <summary>
        /// Gets the final life cycle manager.
        /// </summary>
        IFinalLifeCycleManager FinalLifeCycleManager { get; }
    }
}
