namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    /// <summary>
    /// The cropping.
    /// </summary>
    public class Cropping
    {
        /// <summary>
        /// Gets or sets the top left x.
        /// </summary>
        public int TopLeftX { get; set; }

        /// <summary>
        /// Gets or sets the top left y.
        /// </summary>
        public int TopLeftY { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public int Height { get; set; }
    }
}
