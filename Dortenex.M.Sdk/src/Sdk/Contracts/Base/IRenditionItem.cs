using System;
using System.IO;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a rendition item.
    /// </summary>
    public interface IRenditionItem
    {
        /// <summary>
        /// Gets the reference.
        /// </summary>
        Uri Href { get; }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        Task<Stream> GetStreamAsync();

        /// <summary>
        /// Downloads the item asynchronously to the provided path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="overwrite">Determines whether an existing file at the provided file path should be overwritten</param>
        Task DownloadAsync(string filePath, bool overwrite  = false);
    }
}
