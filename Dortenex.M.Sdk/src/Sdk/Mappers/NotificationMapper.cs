/*
 * Builds the JSON parameters for a realtime notification request: title and options at the top
 * level, with the notification level and link nested under "extra".
 */
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Models.Notifications;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Mappers
{
    public static class NotificationMapper
    {
        public static JObject MapParameters(RealtimeRequest request)
        {
            SdkGuard.NotNull(nameof(request), request);
            // The level is stored as the enum's name, and a null Link gives a null "link" value
            // rather than throwing.
            JObject extra = new JObject { { "level", request.NotificationLevel.ToString() }, { "link", request.Link?.OriginalString } };
            return new JObject { { "title", request.Title }, { "options", request.Options }, { "extra", extra } };
        }
    }
}
