using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Contracts.Logging;
using Dortenex.M.Sdk.Models.Logging;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Diagnostics
{    /// <summary>
     /// Handles SDK logging and diagnostics.
     /// </summary>
    public static class DiagnosticsClient
    {
        /// <summary>
        /// Starts as a NullLogger so logging calls work before any logger is set.
        /// </summary>
        private static ILogger DebugLogger { get; set; } = new NullLogger();

        /// <summary>
        /// Gets or sets the active logging mechanism.
        /// </summary>
        public static ILogger Logger 
        { 
            get => DebugLogger; 
            set
            {
                // Null is rejected, so Logger is never null.
                SdkGuard.NotNull(nameof(value), value);
                DebugLogger = value; 
            }
        }

        /// <summary>
        /// Specifies whether Http requests and responses should be logged or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static HttpLogging HttpLogging { get; set; } = HttpLogging.Minimal;

        /// <summary>
        /// Specifies whether cache changes should be logged or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static bool LogCaching { get; set; } = true;

        /// <summary>
        /// Specifies whether resilience changes should be logged or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static bool LogResilience { get; set; } = true;

        /// <summary>
        /// Specifies whether warnings should be logged or not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static bool LogWarnings { get; set; } = true;
    }
}
