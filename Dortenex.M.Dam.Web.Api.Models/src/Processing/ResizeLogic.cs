namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The resize logic.
    /// </summary>
    public class ResizeLogic
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeLogic"/> class.
        /// </summary>
        /// <param name="logic">The logic.</param>
        public ResizeLogic(ResizeLogicValues logic)
        {
            // Stored once; the private setter permits no later change.
            Logic = logic;
        }

        /// <summary>
        /// Gets the logic.
        /// </summary>
        [JsonProperty("resizelogic")]
        public ResizeLogicValues Logic { get; private set; }
    }
}
