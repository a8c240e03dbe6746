/*
 * Wraps any object as a processing parameter value without a specific type.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    public class SimpleValue : ProcessingParameterValue<object>
    {
        public SimpleValue(object value)
        {
            Value = value;
        }
    }
}
