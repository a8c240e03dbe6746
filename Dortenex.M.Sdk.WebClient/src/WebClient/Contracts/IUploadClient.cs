/*
 * Declares a single cancellable upload call that takes an UploadRequest and returns the raw HTTP
 * response.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient.Models.Upload;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    public interface IUploadClient
    {
        Task<HttpResponseMessage> UploadAsync(UploadRequest request, CancellationToken cancellationToken = default);
    }
}
