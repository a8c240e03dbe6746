/*
 * Treats codes 200 through 299 inclusive as success, so 204 passes and 300 fails.
 */
using System.Net;

namespace Dortenex.M.Framework.Essentials.Http
{
    public static class StatusCodeHelper
    {
        public static bool IsSuccessStatusCode(HttpStatusCode statusCode)
        {
            var result = (int)statusCode;

            return ((result >= 200) && (result <= 299));
        }
    }
}
