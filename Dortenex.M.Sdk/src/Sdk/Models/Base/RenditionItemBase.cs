using System;
using System.IO;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// Base class of a rendition item.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Contracts.Base.IRenditionItem" />
    public abstract class RenditionItemBase : IRenditionItem
    {
        /// <summary>
        /// Gets the stream of the rendition item.
        /// </summary>
        /// <returns>The stream.</returns>
        public abstract Task<Stream> GetStreamAsync();

        /// <summary>
        /// Gets the href.
        /// </summary>
        /// <value>The href.</value>
        public Uri Href { get; protected set; }

        /// <summary>
        /// Downloads the rendition item to the specified location.
        /// </summary>
        /// <param name="filePath">The absolute path to where to download the image.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite] if a file with the same name already exists.</param>
        /// <returns>
        /// An asynchronous operation.
        /// </returns>
        public async Task DownloadAsync(string filePath, bool overwrite = false)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(filePath), filePath);

            // CreateNew makes the download fail when a file already exists; Create truncates and
            // replaces it.
            var fileMode = overwrite ? FileMode.Create : FileMode.CreateNew;
            // The remote stream is opened before the file, so a failed fetch leaves no empty file
            // behind.
            using (var stream = await GetStreamAsync().ConfigureAwait(false))
            using (var fileStream = new FileStream(filePath, fileMode, FileAccess.Write))
            {
                // The copy is synchronous and blocks the calling thread for the whole download.
                stream.CopyTo(fileStream);
            }
        }
    }
}
