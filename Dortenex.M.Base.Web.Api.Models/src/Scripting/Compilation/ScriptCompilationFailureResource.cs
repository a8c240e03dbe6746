namespace Dortenex.M.Base.Web.Api.Models.Scripting.Compilation
{
    /// <summary>
    /// One diagnostic of a failed script compilation.
    /// </summary>
    public class ScriptCompilationFailureResource : Resource
    {
    }
}
