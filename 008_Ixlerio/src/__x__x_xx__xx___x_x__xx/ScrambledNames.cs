// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    // The kind of a format event; the members its callers name.
    public enum _x_x___xx_xx___xx___x
    {
        ______xx__xxx__x_____xx_,
        ____x_xx_xx____x_xxxxx_x,
        ____xxxxxx___x_x_xxx_xx_,
        ___xx__xxxxx_x_xxx__xx__,
        __x_x___x___xxxx_x_xx_x,
        __x_xxxxxxx_xx__x___,
        __xx__x_x___xx___xxxxx_x,
        __xx__xx_xx__x_xxx_x,
        __xxx_xxxx_x___x__xxxx__,
        _x____xx___xx______x_,
        _x____xxxx______x__x__xx,
        _x___x___x_xxxx_xx__,
        _x__xx_xx_xxx__x______x,
        _x_xxx_______xx__x__x_xx,
        _x_xxxxx_xxx____xx___x,
        _xxxxxx_x__________x___x
    }

    // A format event: its kind and whether it switches the format on (counted by __x_x__xxxxx_x__xxxx_xx_).
    public class _xx__xxx_x_x__xx__x___xx
    {
        public _x_x___xx_xx___xx___x _x_x_xx_xxxx_x_xxx_xx_xx;
        public bool _x_x_x__x__x___x_x_xxx__;
    }
}
