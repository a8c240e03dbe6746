/*
 * An upload source that downloads the file content from an http or https address through the web
 * client's raw HTTP access. The upload is named after the URI's file name unless a name is given.
 */
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts.Upload;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Upload
{
    /// <summary>
    /// Implementation of an <see cref="IUploadSource"/> that uses a remote http(s) url.
    /// </summary>
    public class HttpUploadSource : IUploadSource
    {
        #region Fields

        private readonly IWebMClient _client;

        private readonly Uri _uri;

        #endregion

        #region Constructors

        public HttpUploadSource(IWebMClient client, Uri uri, string name = "")
        {
            SdkGuard.NotNull(nameof(uri), uri);

            // Any other scheme, such as file or ftp, is rejected with ArgumentException.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                throw new ArgumentException($"'{uri.Scheme}' is not a valid upload source.", nameof(uri));
            }

            _client = client;
            _uri = uri;

            // For a URI whose path ends in /files/photo.jpg and no given name, Name becomes
            // photo.jpg; a path that ends in a slash gives an empty name.
            Name = (!string.IsNullOrEmpty(name)) ? name : Path.GetFileName(uri.LocalPath);
        }

        #endregion

        #region IUploadSource implementation

        public string Name { get; }

        [ExcludeFromCodeCoverage]
        public async Task<Stream> GetStreamAsync()
        {
            var response = await _client.Raw.GetAsync(_uri);
            // A non-success status throws HttpRequestException here, so an error body is never
            // returned as the file stream.
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        #endregion
    }
}
