/*
 * Wraps a resolution so it can serve as a processing parameter value.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    public class ResolutionValue : ProcessingParameterValue<Resolution>
    {
        public ResolutionValue(Resolution resolution)
        {
            Value = resolution;
        }
    }
}
