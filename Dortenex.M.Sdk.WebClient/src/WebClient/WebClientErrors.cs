/*
 * Format string: placeholder 0 takes the server's version, placeholder 1 the introducing version.
 */
namespace Dortenex.M.Sdk.WebClient
{
    public static class WebClientErrors
    {
        public static class MClient
        {
            public const string NotSupportedFeature = "This feature is not supported in Content Hub version '{0}'. It was introduced in version '{1}'.";
        }
    }
}
