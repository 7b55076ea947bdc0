/*
 * Thought kinds numbered 0 to 5, with Undefined as the zero default and System as the highest
 * value.
 */
using System;
using WelreLio.Umbra;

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
        System = 5,
    }
}
