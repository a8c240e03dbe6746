/*
 * Internal enum of four string content kinds, SingleLine through Code.
 */
namespace Dortenex.M.Sdk.Resources.Base
{
    internal enum StringContentType
    {
        SingleLine,
        MultiLine,
        Html,
        Code
    }
}
