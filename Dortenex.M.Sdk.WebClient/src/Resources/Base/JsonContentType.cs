/*
 * Public enum with a single JSON content kind, Renditions.
 */
namespace Dortenex.M.Sdk.Resources.Base
{
    public enum JsonContentType
    {
        Renditions
    }
}
