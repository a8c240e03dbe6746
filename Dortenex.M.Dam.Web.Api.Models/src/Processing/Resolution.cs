namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    /// <summary>
    /// The resolution.
    /// </summary>
    public class Resolution
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution"/> class.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="unit">
        /// The unit.
        /// </param>
        public Resolution(int value, UnitOfMeasurement unit)
        {
            // No range check is applied, so zero or negative values are kept as given.
            Value = value;
            Unit = unit;
        }

        public Resolution()
        {
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public UnitOfMeasurement Unit { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Compares value and unit only; a null argument throws a NullReferenceException.
        /// </summary>
        public bool Equals(Resolution value)
        {
            return Value == value.Value && Unit == value.Unit;
        }
    }
}
