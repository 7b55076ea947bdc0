// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.___xxx________xx_xxx___
{
    public class _xx_x_____xxxx_x_____xx_
    {
    }

    /// <summary>A table's ten colours, each optional, as the table style compares them (declared nowhere).</summary>
    public class _xxx__xxx_x____xx__xx__x
    {
        public SkiaSharp.SKColor? ___xxx___x____xxx___xxx_, _xx_x_x_xxx_________x_xx, __________x_xxx___x_, __x_____x_x_x_x_xxx_x__,
            __xxxxxx__x__x__xxx__x_, __x___xx_x__xx__x_x_xx_x, __xx__xx___x___xx_xxx___, __xx_x___x_xxxxx_xx__x__,
            _x_x_x__xx___xx_xx_xxx_, _x_xxx_xx__xxxxxxx__;
    }
}
