namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The dimension value.
    /// </summary>
    public class DimensionValue : ProcessingParameterValue<Dimension>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionValue"/> class.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        public DimensionValue(Dimension dimension)
        {
            // Stores the reference as is; a null dimension is accepted.
            Value = dimension;
        }
    }
}
