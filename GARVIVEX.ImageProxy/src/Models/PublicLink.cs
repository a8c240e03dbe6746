/*
 * Builds the download URL of a public link. BaseUri is static, so the first SetBaseUri call in a
 * process fixes it for all instances. With RelativeUrl "a/b", VersionHash "h" and Transformation
 * "t", GetFullLink yields the base host plus "/api/public/content/a/b?v=h&t=t"; the leading slash
 * replaces any path in the base.
 */
using System;

namespace GARVIVEX.ImageProxy.Models
{
    public class PublicLink
    {
        public string RelativeUrl { get; set; }
        private static Uri BaseUri { get; set; }
        public string VersionHash { get; set; }
        public string Transformation { get; set; }

        public void SetBaseUri(string baseUri)
        {
            if (BaseUri == null)
            {
                BaseUri = new Uri(baseUri);
            }
        }

        public Uri GetFullLink()
        {
            var relativePath = "/api/public/content/" + RelativeUrl + "?v=" + VersionHash +
                               (string.IsNullOrWhiteSpace(Transformation)
                                   ? string.Empty
                                   : "&t=" + Transformation);

            return new Uri(BaseUri, relativePath);
        }
    }
}
