// Gap: the window size and position type that Purpose and Data name in CoreFx.System.Drawing under this
// name, declared nowhere (WindowEntity, which multiplied its two measures, is listed out as a copy of CachedImage, so
// no built file reads a member of it).
namespace CoreFx.System.Drawing
{
    public struct __xx_xx__xxxxxxxxx_____x
    {
    }
}
