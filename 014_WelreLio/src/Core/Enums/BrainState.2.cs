using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Ready is 1 and 0 is not a member, so default(BrainState) differs from UnknownNotReady as well as
/// from every real state.
/// </summary>
public enum BrainState
{
    [UmbraPreserve]
    Ready = 1,         // Normal
    [UmbraPreserve]
    Locked = 2,             // This is local state only
    [UmbraPreserve]
    ReadOnly = 3,               // This is local state only
    [UmbraPreserve]
    UnknownNotReady = 4                 // This should never happen, something is wrong
}
