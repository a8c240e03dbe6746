/*
 * Constant template names for the upload and upload-finalize API endpoints, nested under Api by
 * endpoint.
 */
namespace Dortenex.M.Sdk.WebClient
{
    internal static class WebConstants
    {
        internal static class Api
        {
            internal static class Upload
            {
                public const string TemplateName = "upload";
            }

            internal static class UploadFinalize
            {
                public const string TemplateName = "upload_finalize";
            }
        }
    }
}
