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

namespace Ixlerio.___xxx________xx_xxx___
{
    // The kind of a format mark; the members its callers name.
    public enum _x___x_xxxxxxxx_xxx__x_
    {
        ______xxxxxxx_x__xxx_xxx,
        _____x___xx____x___x_,
        ____x__xxxxx_x__x_xxx_x_,
        __x__x__xx__xx__x__xxxx_,
        __x__xxx_xx_x_xxxxxx__xx,
        __x_x_x___xxx_xx_xxxxx,
        __x_x_xx____xx_x_xx_x,
        __xxx__x___xxxxxx___x_xx,
        __xxx_xxxxxx__xx_xxxx_xx,
        __xxxx__xx_xxxx__x_x_xxx,
        _x____x_xx__x___xxxx___,
        _x__xx_x______x____xx_x,
        _x_x___x_x_x_xx_xxxxx_,
        _x_x_xxx____xx_xx__x__xx,
        _x_xx_x__xxxx_x_x____xx_,
        _xx___xxxxx_x__x_xxxx_,
        _xx_x_xxx_xx__x____x_x_,
        _xx_xx_xxx_x_xx___xxx___,
        _xxxxx__x__xx__xx_______,
        _xxxxxxxx__xxx____x__xxx
    }

    // A format mark: its kind and whether it switches the format on (counted by _xxxx__________x_x___x).
    public class _x___x_x_xxxxx______x_
    {
        public _x___x_xxxxxxxx_xxx__x_ __xx__xx__xxxxxxx_xxx_xx;
        public bool __xx_xxx__xx_xxx___x_x_x;
    }
}
