/*
 * Bit flags that combine, e.g. Current | Future = 5; NoWay is 0.
 */
using System;

namespace Dortenex.M.Framework.Validation
{
    [Flags]
    public enum In
    {
        NoWay = 0,
        Current = 1,
        Legacy = (1 << 1),
        Future = (1 << 2),
    }
}
