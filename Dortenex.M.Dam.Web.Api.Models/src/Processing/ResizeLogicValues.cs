/*
 * Names the resize strategies. With no EnumMember attributes, JSON carries the member names as
 * written, for example "SmartCropping".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ResizeLogicValues
    {
        DoNotResize,
        FillFramesProportionally,
        FitImagesProportionally,
        SmartCropping
    }
}
