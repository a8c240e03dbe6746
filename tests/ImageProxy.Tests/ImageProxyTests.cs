/*
 * Runs the image proxy end to end inside the test process. AppFixture starts a local content hub
 * on a free loopback port, puts the URL mapping blob into the local storage emulator, and builds
 * the proxy's host from its Program with configuration overrides. Requests go through
 * FunctionHost.InvokeAsync instead of over HTTP. xUnit shares one AppFixture across all
 * ImageProxyTests, so the mapping is shared state, and the two tests that change it put the
 * original back in a finally block. Response bodies are compared byte for byte with what the
 * content hub serves from the matching public content link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using GARVIVEX.ImageProxy.Exceptions;
using ImageProxyHost;
using Microsoft.AspNetCore.Builder;
using Microsoft.Azure.Functions.Worker.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace ImageProxy.Tests
{
    /// <summary>
    /// The content hub stand-in on a free 127.0.0.1 port, Azurite's "mappings" container
    /// (UseDevelopmentStorage=true) and the app's host built as its Program does, driven as the
    /// Functions host drives it.
    /// </summary>
    public class AppFixture : IAsyncLifetime
    {
        /// <summary>
        /// Three templates, from the plainest to the most specific. The last key names the content
        /// hub field that the product number is queried by.
        /// </summary>
        public const string Mapping = @"{""ProductUrl"": ""/Products/{ProductNumber}_{SequenceNumber}.png"",
            ""ProductVariantUrl"": ""/Products/{ProductNumber}-{Variant}_{SequenceNumber}.png"",
            ""ProductVariantWithConfigurationUrl"": ""/Products/{ProductNumber}-{Variant}-{Configuration}_{SequenceNumber}.png"",
            ""ContentHubGraphQLProductFieldToQuery"": ""ProductNumber""}";

        private WebApplication _contentHub;
        private IHost _app;
        private readonly BlobContainerClient _mappings = new("UseDevelopmentStorage=true", "mappings");
        public FunctionHost Host { get; private set; }
        public string ContentHubUrl { get; private set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the operating system pick the port. The real address can only be read
            // from Urls after StartAsync, so ContentHubUrl is set after the start.
            _contentHub = ContentHub.Program.Create(new[] { "--urls=http://127.0.0.1:0", "--GraphQL:Token=test-token", "--GraphQL:PageSize=2" });
            await _contentHub.StartAsync();
            ContentHubUrl = _contentHub.Urls.First();
            await _mappings.CreateIfNotExistsAsync();
            // overwrite: true replaces any mapping that an earlier run left in the emulator, so
            // every run starts from Mapping.
            await _mappings.GetBlobClient("url-mapping-config.json").UploadAsync(BinaryData.FromString(Mapping), overwrite: true);
            // These in-memory settings are added after the Program's own sources, so they override
            // them and point the proxy at the local hub and the emulator.
            _app = GARVIVEX.ImageProxy.Program.CreateHostBuilder()
                .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["GraphQLClient:BaseUrl"] = ContentHubUrl,
                    ["GraphQLClient:Token"] = "test-token",
                    ["GraphQLClient:IsPreview"] = "true",
                    ["ContentHubUrl"] = ContentHubUrl,
                    ["URLMappingConfigStorage"] = "UseDevelopmentStorage=true",
                    ["CacheInHours"] = "1"
                }))
                .Build();
            // Host is the entry point the tests use to send requests and to fire the blob trigger.
            Host = new FunctionHost(_app.Services);
        }

        /// <summary>Puts a new url-mapping-config.json into Azurite and lets the host fire the blob trigger.</summary>
        public async Task PutMappingAsync(string json)
        {
            await _mappings.GetBlobClient("url-mapping-config.json").UploadAsync(BinaryData.FromString(json), overwrite: true);
            // The await matters: requests sent after this method returns must already see the new
            // mapping.
            await Host.ScanMappingsAsync();
        }

        public async Task DisposeAsync()
        {
            _app.Dispose();
            await _contentHub.DisposeAsync();
        }
    }

    public class ImageProxyTests : IClassFixture<AppFixture>
    {
        private readonly AppFixture _fixture;
        /// <summary>
        /// One static client for the whole class. It is used only to fetch the expected bytes
        /// straight from the content hub.
        /// </summary>
        private static readonly HttpClient Http = new();

        public ImageProxyTests(AppFixture fixture) => _fixture = fixture;

        private async Task<(HttpStatusCode Status, byte[] Body)> GetAsync(string path)
        {
            // Only the part of the path after /api/ changes between tests, and no headers are
            // sent.
            var response = await _fixture.Host.InvokeAsync("GET", new Uri("http://127.0.0.1:7071/api/" + path), new HttpHeadersCollection());
            var body = new MemoryStream();
            // An empty body (null) gives an empty array instead of an exception.
            if (response.Body != null)
                await response.Body.CopyToAsync(body);
            return (response.StatusCode, body.ToArray());
        }

        /// <summary>
        /// Builds the hub's public content address from a link that may carry a version and a
        /// transformation query.
        /// </summary>
        private Task<byte[]> PublicContentAsync(string link) => Http.GetByteArrayAsync(_fixture.ContentHubUrl + "/api/public/content/" + link);

        [Fact]
        public async Task Image_by_product_and_sequence_number()
        {
            var (status, body) = await GetAsync("Products/P100_002.png");

            Assert.Equal(HttpStatusCode.OK, status);
            // Sequence number 002 must give the content behind the "d4e5f6?v=h2" link.
            Assert.Equal(await PublicContentAsync("d4e5f6?v=h2"), body);
        }

        [Fact]
        public async Task Width_and_height_pick_the_matching_transformation()
        {
            // w=100 and h=100 must choose the transformation named thumbnail_100, which shows up
            // as the t parameter of the expected link.
            var (status, body) = await GetAsync("Products/P100_001.png?w=100&h=100");

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal(await PublicContentAsync("a1b2c3?v=h1&t=thumbnail_100"), body);
        }

        [Fact]
        public async Task Unknown_product_is_404()
        {
            Assert.Equal(HttpStatusCode.NotFound, (await GetAsync("Products/P999_001.png")).Status);
            // P300's one gallery asset has a public link, but none for the product gallery.
            Assert.Equal(HttpStatusCode.NotFound, (await GetAsync("Products/P300_001.png")).Status);
        }

        [Fact]
        public async Task One_segment_path_is_400()
        {
            // The path has a single segment and fits none of the /Products/ templates. A URL that
            // matches no template is BadRequest, while a matching URL for an unknown product is
            // NotFound.
            Assert.Equal(HttpStatusCode.BadRequest, (await GetAsync("P100_001.png")).Status);
        }

        [Fact]
        public async Task Changed_mapping_blob_changes_which_urls_match()
        {
            try
            {
                // Swaps .png for .jpg in all three templates, so afterwards .png URLs match
                // nothing and give 400.
                await _fixture.PutMappingAsync(AppFixture.Mapping.Replace(".png", ".jpg"));

                Assert.Equal(HttpStatusCode.OK, (await GetAsync("Products/P200_001.jpg")).Status);
                Assert.Equal(HttpStatusCode.BadRequest, (await GetAsync("Products/P200_001.png")).Status);
            }
            finally
            {
                // Puts the shared mapping back even when an assert fails, because the other tests
                // in the class expect the .png templates.
                await _fixture.PutMappingAsync(AppFixture.Mapping);
            }
        }

        [Fact]
        public async Task GraphQL_errors_are_raised_as_GraphQLException()
        {
            try
            {
                // Querying by "Colour" makes the hub reject the GraphQL query. The
                // GraphQLException propagates out of InvokeAsync instead of becoming an error
                // status, and its message must name the colour_eq filter.
                await _fixture.PutMappingAsync(AppFixture.Mapping.Replace("\"ProductNumber\"", "\"Colour\""));

                var error = await Assert.ThrowsAsync<GraphQLException>(() => GetAsync("Products/P100_001.png"));
                Assert.Contains("colour_eq", error.Message);
            }
            finally
            {
                await _fixture.PutMappingAsync(AppFixture.Mapping);
            }
        }
    }
}
