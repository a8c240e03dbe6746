namespace dortenex.m.platform.services.common
{
    /// <summary>
    /// The base of the conditional validations of a property or relation definition;
    /// ConditionalValidationConverter picks the concrete type from the keys of the JSON object.
    /// </summary>
    public abstract class ConditionalValidationResource
    {
    }
}
