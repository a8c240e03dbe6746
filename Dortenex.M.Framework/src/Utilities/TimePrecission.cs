/*
 * Precision levels ordered from days (0) to microseconds (5); Max follows implicitly as 6.
 */
namespace Dortenex.M.Framework.Utilities
{
    public enum TimePrecission
    {
        d = 0,
        h = 1,
        min = 2,
        s = 3,
        ms = 4,
        micros = 5,
        Max
    }
}
