// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace DocumentRendering.Formatting
{
}

namespace Ixlerio
{
    // The same two kinds as the settings copy _x_x_xx_xxx_x___xx_ names them.
    public enum _xxx_x___x___xxxxx____x
    {
        _x_xx___xxxxx__x_x_x__x_
    }

    public enum _xxxx__xx_xx_x__xx_x
    {
        _x_xxxx_x__x__x__x__x__x
    }

    // The same two kinds as the settings copy _x__xxxx_x__xxx_xxx (Settings._solver.cs) names them.
    public enum __xxx___x_x_x___x
    {
        _x__x___xxxxxx___xxx_x__
    }

    public enum _x_x___xxx_xxxxxxx__x__
    {
        __xxx__x____x_xx__x_x__
    }

    // The same two kinds as the settings copy _x_xxx_xxx_x_x_x__x____ names them (Defaults' DisplayMode and
    // RenderMode), with the one member each that it names.
    public enum _xx_xxx___xxx_xx_x__x___
    {
        __xx__x_x_x_xx___x_x___x
    }

    public enum __x_x__x_xx___xx_xxx
    {
        _x__x___xxx__x__x_x___x
    }

    // The same two kinds as the settings copy __xxx_xx_x_xxx_x_x_x_xx names them; the first is also the display
    // kind that the sheet _xxxxx__________x_xxxxxx compares and 010's and 015's settings store. Members as the
    // files name them, the settings' default first (010 passes (kind)0 as the default).
    public enum _________xxx__x__xx_x_
    {
        __xx_xxx_xxx___x__xxxxxx,
        ___x__x___x_xxxx__
    }

    public enum __xx__xx____x__xxxxx_x__
    {
        _xx_x_xxx__xx__x_xx_xx,
        _x___x___x_xxxx_x__x__x
    }

    // The text alignment as Settings._solver.cs and the justify actions of 015 name it (Ixlerio.TextAlignment's
    // members, whose names the obfuscator kept, and three more that the justify actions pass, as they name them).
    public enum ___x__xxxxxxxx__x_x____
    {
        Unknown,
        Default,
        Left,
        Center,
        Right,
        _x_xxxxxx_x_x_xx_xx__,
        _x_x_x_x_x_xxxx,
        _xxxx_x__xxx_x_xx_
    }
}
