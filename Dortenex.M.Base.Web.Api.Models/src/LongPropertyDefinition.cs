/*
 * A property definition subtype that adds nothing to PropertyDefinition.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class LongPropertyDefinition : PropertyDefinition
    {
        public LongPropertyDefinition()
        {
            
        }
    }
}
