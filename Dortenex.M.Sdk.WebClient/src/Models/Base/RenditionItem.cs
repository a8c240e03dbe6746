/*
 * Rendition item that streams its content from Href through one HttpClient shared by every
 * instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Models.Base
{
    internal class RenditionItem : RenditionItemBase
    {
        private static readonly HttpClient DownloadClient = new HttpClient();

        internal RenditionItem(Uri href)
        {
            Href = href;
        }

        [ExcludeFromCodeCoverage]
        public override Task<Stream> GetStreamAsync()
        {
            // Returns the response body stream, which the caller owns and disposes.
            return DownloadClient.GetStreamAsync(Href);
        }
    }
}
