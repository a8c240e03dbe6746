namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The property definitions that add nothing to PropertyDefinition; MemberDefinitionResourceConverter
    /// tells them apart by their "type" name.
    /// </summary>
    public class BooleanPropertyDefinition : PropertyDefinition
    {
    }

    public class DateTimePropertyDefinition : PropertyDefinition
    {
    }

    public class DateTimeOffsetPropertyDefinition : PropertyDefinition
    {
    }

    public class DecimalPropertyDefinition : PropertyDefinition
    {
    }

    public class IntegerPropertyDefinition : PropertyDefinition
    {
    }

    public class JsonPropertyDefinition : PropertyDefinition
    {
    }
}
