namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The color profile value.
    /// </summary>
    public class ColorProfileValue : ProcessingParameterValue<string>
    {
        /// <summary>
        /// Constants for the two named color profiles; the constructor also accepts any other
        /// string.
        /// </summary>
        public const string Rgb = "sRGB";

        public const string Cmyk = "CMYK";

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorProfileValue"/> class.
        /// </summary>
        /// <param name="colorProfile">The color profile value.</param>
        public ColorProfileValue(string colorProfile)
        {
            Value = colorProfile;
        }
    }
}
