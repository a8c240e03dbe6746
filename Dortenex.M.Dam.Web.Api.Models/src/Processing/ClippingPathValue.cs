namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The clipping path value.
    /// </summary>
    public class ClippingPathValue : ProcessingParameterValue<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClippingPathValue"/> class.
        /// </summary>
        /// <param name="clippingPath">
        /// The clipping path.
        /// </param>
        public ClippingPathValue(string clippingPath)
        {
            // Stores the clipping path string unchanged, including null or empty.
            Value = clippingPath;
        }
    }
}
