/*
 * Uploads a file in three server steps. UploadAsync checks server compatibility, opens the source
 * stream and describes the file; UploadFileAsync then posts that description to get an upload URL,
 * sends the bytes, and posts the first response's body to the finalize link, returning that
 * response. Files of at least ChunkSize bytes go as numbered chunks in parallel, limited by a
 * semaphore, followed by a completion call; smaller files go in one multipart post.
 * UploadBlobAsync wraps each payload in a form and checks the response.
 */
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.WebClient.Resources.Upload;
using Dortenex.M.Sdk.WebClient.Contracts;
using Dortenex.M.Sdk.WebClient.Models.Upload;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class UploadClient : IUploadClient
    {
        private static readonly FileVersion FileVersion = new FileVersion(4, 0, 0, 0);
        private readonly IExtendedMClient _client;

        public UploadClient(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        public async Task<HttpResponseMessage> UploadAsync(UploadRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The compatibility check runs before the argument guards, against version 4.0.0.0.
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.NotNull(nameof(request), request);
            SdkGuard.NotNull("Source", request.Source);

            // The stream stays open until every chunk and the finalize call have finished, and is
            // disposed afterwards.
            using (var stream = await request.Source.GetStreamAsync().ConfigureAwait(false))
            {
                var uploadRequest = new UploadRequestWrapper()
                {
                    FileName = request.Source.Name,
                    FileSize = stream.Length,
                    UploadConfiguration = new UploadConfiguration(request.ConfigurationName, request.ConfigurationParameters),
                    Action = new UploadAction(request.ActionName, request.ActionParameters)
                };

                return await UploadFileAsync(uploadRequest, stream, cancellationToken).ConfigureAwait(false);
            }
        }

        private async Task<HttpResponseMessage> UploadFileAsync(UploadRequestWrapper uploadRequest, Stream stream, CancellationToken cancellationToken)
        {
            SdkGuard.NotNull(nameof(uploadRequest), uploadRequest);
            SdkGuard.NotNull(nameof(stream), stream);

            Link webApiLink = await _client.LinkHelper.CreateUploadToLinkAsync().ConfigureAwait(false);

            HttpResponseMessage createUrlMessage = await _client.Raw.PostAsync(webApiLink.Uri, new JsonContent(uploadRequest)).ConfigureAwait(false);

            await createUrlMessage.HandleErrors().ConfigureAwait(false);

            // The Location header is the upload URL for both paths.
            if (createUrlMessage.Headers.Location == null)
            {
                throw new WebApiException("Unable to extract location header from response.", createUrlMessage.StatusCode);
            }

            var createUrlResponse = await createUrlMessage.Content
                .ReadAsJsonAsync<CreateUploadUriResponseBody>()
                .ConfigureAwait(false);

            // A file of exactly ChunkSize bytes takes this path as one chunk. For 2,500,000 bytes
            // with the 1,000,000 ChunkSize, chunksCount = ceil(2.5) = 3, and the chunks hold
            // 1,000,000, 1,000,000 and 500,000 bytes.
            if (stream.Length >= WebDefaults.UploadPolicy.ChunkSize)
            {
                long chunksCount = (long)Math.Ceiling((decimal)stream.Length / WebDefaults.UploadPolicy.ChunkSize);
                long chunkCurrent = 0;
                // Parameters are appended with "&", so the Location URL is expected to carry a
                // query already.
                var chunksUpload = $"{createUrlMessage.Headers.Location?.ToString()}&chunks={chunksCount}";

                byte[] buffer = new byte[WebDefaults.UploadPolicy.ChunkSize];

                List<Task> chunkTasks = new List<Task>();
                var semaphore = new SemaphoreSlim(WebDefaults.UploadPolicy.ParallelChunkUploads);

                int bytesRead;
                // With throwOnEndOfStream false, each read fills the whole buffer except the last,
                // which returns what remains; zero ends the loop.
                while ((bytesRead = await stream.ReadAtLeastAsync(buffer, buffer.Length, throwOnEndOfStream: false, cancellationToken).ConfigureAwait(false)) > 0)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Cancelling stops reading, waits for any chunks already started, and
                        // then throws.
                        await Task.WhenAll(chunkTasks).ConfigureAwait(false);
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    // Waiting before starting a task pauses reading while ParallelChunkUploads
                    // chunks are in flight, capping memory at that many copies.
                    await semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
                    // The shared buffer is overwritten by the next read, so each task gets its own
                    // copy, and the count and 0-based chunk index are captured before chunkCurrent
                    // advances.
                    var localBuffer = buffer.ToArray();
                    var localBytesRead = bytesRead;
                    var localChunkCurrent = chunkCurrent++;

                    chunkTasks.Add(Task.Run(async () =>
                    {
                        try
                        {
                            await UploadBlobAsync(uploadRequest.FileName, new ByteArrayContent(localBuffer, 0, localBytesRead), new Uri($"{chunksUpload}&chunk={localChunkCurrent}")).ConfigureAwait(false);
                        }
                        finally
                        {
                            // Released even when the chunk fails, so later chunks can still start.
                            semaphore.Release();
                        }
                    }, cancellationToken));
                }

                // A failed chunk makes WhenAll throw, and then no completion call is sent.
                await Task.WhenAll(chunkTasks).ConfigureAwait(false);

                // Posting the chunks URL with no chunk index and no body signals that all chunks
                // are sent.
                HttpResponseMessage completeUpload = await _client.Raw.PostAsync(new Uri(chunksUpload)).ConfigureAwait(false);
                await completeUpload.HandleErrors().ConfigureAwait(false);
            }
            else
            {
                // Small files are posted whole to the Location URL.
                await UploadBlobAsync(uploadRequest.FileName, new StreamContent(stream), createUrlMessage.Headers.Location).ConfigureAwait(false);
            }

            // Finalize the upload
            var finalizeUploadLink = await _client.LinkHelper.FinalizeUploadToLinkAsync().ConfigureAwait(false);
            // The finalize call sends back the body received from the first post.
            var finalizeUploadResponse = await _client.Raw.PostAsync(
                finalizeUploadLink.Uri, 
                new JsonContent(createUrlResponse)).ConfigureAwait(false);

            await finalizeUploadResponse.HandleErrors().ConfigureAwait(false);
            return finalizeUploadResponse;
        }

        private async Task UploadBlobAsync(string fileName, HttpContent content, Uri uri)
        {
            // Disposing the form also disposes the content added to it.
            using (MultipartFormDataContent form = new MultipartFormDataContent())
            {
                form.Add(content, "file", fileName);

                HttpResponseMessage blobResponse = await _client.Raw.PostAsync(uri, form).ConfigureAwait(false);
                await blobResponse.HandleErrors().ConfigureAwait(false);
            }
        }
    }
}
