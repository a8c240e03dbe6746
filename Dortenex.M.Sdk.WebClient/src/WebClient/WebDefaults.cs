using System;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.WebClient
{
    /// <summary>
    /// Process-wide settings. Changes apply to every client and take effect the next time a value
    /// is read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class WebDefaults
    {
        [ExcludeFromCodeCoverage]
        public static class RefreshTokenPolicy
        {
            /// <summary>
            /// The number of times the refresh token step is attempted.
            /// </summary>
            public static int RetryCount { get; set; } = 5;
        }

        [ExcludeFromCodeCoverage]
        public static class RetryPolicy
        {
            /// <summary>
            /// The maximum number of retry attempts before giving up. Default value is 3.
            /// </summary>
            public static int RetryCount { get; set; } = 3;
        }

        [ExcludeFromCodeCoverage]
        public static class RetryAfterPolicy
        {
            /// <summary>
            /// The maximum number of retry attempts before giving up. Default value is 9.
            /// </summary>
            public static int RetryCount { get; set; } = 9;

            /// <summary>
            /// If the response doesn't include a Retry-After header, this value will be used for the next wait criteria on top of the exponential backoff. Default value is 30 seconds.
            /// </summary>
            public static TimeSpan DefaultWait { get; set; } = TimeSpan.FromSeconds(30);
        }

        [ExcludeFromCodeCoverage]
        public static class DefinitionCache
        {
            /// <summary>
            /// When this is false, definitions expire a fixed time after they are loaded.
            /// </summary>
            public static bool SlidingExpiration { get; set; } = false;
            /// <summary>
            /// Each definition is kept for this long; the default is 5 seconds.
            /// </summary>
            public static TimeSpan CacheDuration { get; set; } = TimeSpan.FromSeconds(5);
        }

        [ExcludeFromCodeCoverage]
        public static class UploadPolicy
        {
            /// <summary>
            /// Files of at least this many bytes are uploaded in chunks of this size.
            /// </summary>
            internal static int ChunkSize => 1000000;
            /// <summary>
            /// A value of zero or less makes the semaphore constructor throw when a chunked upload
            /// starts.
            /// </summary>
            public static int ParallelChunkUploads { get; set; } = Environment.ProcessorCount;
        }

        [ExcludeFromCodeCoverage]
        public static class TimeoutPolicy
        {
            /// <summary>
            /// Determines the timeout value for each individual HTTP request.
            /// </summary>
            public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(90);
        }

        [ExcludeFromCodeCoverage]
        public static class CulturesCache
        {
            /// <summary>
            /// When the value is true, any incoming request will reset the cache duration counter; default is false.
            /// </summary>
            public static bool SlidingExpiration { get; set; } = false;

            /// <summary>
            /// Determines how long the cultures should be cached. Defaults to 5 seconds.
            /// </summary>
            public static TimeSpan CacheDuration { get; set; } = TimeSpan.FromSeconds(5);
        }
    }
}
