/*
 * Represents a width and height in one unit of measurement, with an optional label.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    public class Dimension
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public UnitOfMeasurement Unit { get; set; }

        public string Label { get; set; }

        public Dimension(double width, double height, UnitOfMeasurement unit)
        {
            Width = width;
            Height = height;
            Unit = unit;
        }

        public Dimension(double width, double height, UnitOfMeasurement unit, string label) : this(width, height,
            unit)
        {
            Label = label;
        }

        public Dimension()
        {
        }

        /// <summary>
        /// Compares width, height and unit exactly and ignores the label, so 100x50 in the same
        /// unit matches whatever the labels are. The other dimension must not be null.
        /// </summary>
        public bool Equals(Dimension other)
        {
            return Width == other.Width && Height == other.Height && Unit == other.Unit;
        }
    }
}
