namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    /// <summary>
    /// One value of a processing parameter; the parameter's type tells the converters which value
    /// class holds it.
    /// </summary>
    public interface IProcessingParameterValue
    {
    }
}
