// Gap: the window size and position type that Purpose and Data name in CoreFx.System.Drawing under this
// name, declared nowhere (WindowEntity, which multiplied its two measures, is listed out as a copy of CachedImage).
namespace CoreFx.System.Drawing
{
    public struct __xx_xx__xxxxxxxxx_____x
    {
        public int ____x___x_xx_x_x_______x { get; set; }
        public int _xxxxxxxx__x____xxx___x { get; set; }
    }
}
