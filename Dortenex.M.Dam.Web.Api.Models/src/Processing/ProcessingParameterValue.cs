namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    /// <summary>
    /// Generic holder for one typed processing parameter value.
    /// </summary>
    public class ProcessingParameterValue<T> : IProcessingParameterValue
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value { get; set; }
    }
}
