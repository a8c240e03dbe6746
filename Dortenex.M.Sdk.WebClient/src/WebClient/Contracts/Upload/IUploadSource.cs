using System.IO;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Contracts.Upload
{
    /// <summary>
    /// A source of content used when uploading.
    /// </summary>
    public interface IUploadSource
    {
        /// <summary>
        /// The name given to the content.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a stream of the content.
        /// </summary>
        /// <returns>A stream of the content.</returns>
        Task<Stream> GetStreamAsync();
    }
}
