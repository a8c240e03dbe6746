namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The cropping value.
    /// </summary>
    public class CroppingValue : ProcessingParameterValue<Cropping>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CroppingValue"/> class.
        /// </summary>
        /// <param name="config">The crop configuration.</param>
        public CroppingValue(Cropping config)
        {
            // Stores the crop settings as is; a null config is accepted.
            Value = config;
        }
    }
}
