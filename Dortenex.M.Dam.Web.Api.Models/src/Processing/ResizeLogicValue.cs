namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The resize logic value.
    /// </summary>
    public class ResizeLogicValue : ProcessingParameterValue<ResizeLogicValues>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeLogicValue"/> class.
        /// </summary>
        /// <param name="logic">The logic.</param>
        public ResizeLogicValue(ResizeLogicValues logic)
        {
            // Wraps one resize logic setting as a processing value.
            Value = logic;
        }
    }
}
