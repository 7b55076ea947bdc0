// Types that files of this folder name and no file declares (under any name: no twin found), each
// with only what its built callers use; scrambled names as the callers write them.

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    /// <summary>The hex form of the colours under the scrambled names this folder's table style and
    /// theme call (ColorHelper's).</summary>
    public static class _x___x_x_xxxx_xx__xx_xx
    {
        public static string __xx____x_x__xx___x_x___(SkiaSharp.SKColor color) => ColorHelper.ToHex(color);

        public static SkiaSharp.SKColor _x_x_x__x_xxxx_xxx__x___(string hex) => ColorHelper.FromHex(hex);
    }
}
