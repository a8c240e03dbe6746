/*
 * Exposes server API metadata: its info and route dictionary, a refresh call, and a switch that
 * turns off compatibility checks.
 */
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient.Models;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    public interface IApiClient
    {
        bool DisableCompatibilityChecks { get; set; }

        Task<IApiInfo> GetApiInfoAsync();

        Task<ApiRoutesDictionary> GetApiRoutesAsync();

        Task Refresh();
    }
}
