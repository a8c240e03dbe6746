/*
 * Holds a rendition transformation's name and optional pixel size as read from GraphQL.
 */
namespace GARVIVEX.ImageProxy.Models
{
    public class Transformation
    {
        public string Transformation_Name { get; set; }
        public int? Transformation_Height { get; set; }
        public int? Transformation_Width { get; set; }
    }
}
