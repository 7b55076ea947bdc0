/*
 * Two toggle states, Off at 0 and On at 1, so (ToggleState)1 is On.
 */
namespace WelreLio.Core.Enums
{
    public enum ToggleState
    {
        Off = 0,
        On = 1
    }
}
