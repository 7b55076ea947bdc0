/*
 * Thought kinds numbered 0 to 5 explicitly; Undefined is zero, so it is the default.
 */
using System;
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum ThoughtKind
    {
        [UmbraPreserve]
        Undefined = 0,
        [UmbraPreserve]
        Normal = 1,
        [UmbraPreserve]
        Type = 2,
        [UmbraPreserve]
        Event = 3,
        [UmbraPreserve]
        Tag = 4,
        [UmbraPreserve]
        System = 5
    }
}
