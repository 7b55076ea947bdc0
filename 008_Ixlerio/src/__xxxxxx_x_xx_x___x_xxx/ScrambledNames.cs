// Types that IIxlerioOrganizer (the editor surface's contract) and the files beside it name and no
// file declares (no twin found), each with only what its callers use; scrambled names as the callers
// write them.

namespace Ixlerio
{
    public class _x__x__xxxxxx_x__xxxx___
    {
    }

    public class _x__xxxxxx__xx_x_x__x
    {
    }

    public class _x_xxxxx__x_x__x_xx_x__x
    {
    }

    public class _xx___xxx__xx____xxxxxx_
    {
    }
}

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public class __x_____x___xx__xx__xx__
    {
    }

    public class __x_xx_xx_x_x__x_xxx_x
    {
    }

    public class __xx_x_x_x_x__x_xxxx_xx_
    {
    }

    public class _x_x_x_____xx_x_x_x__x
    {
    }

    public class _xxxx___x_xx_xx___xxx
    {
    }

    public class ___x_x_x_x_____xx___xxx_
    {
    }

    public class ___xxx__xxx__x__x_xx__x_
    {
    }

    public class __x__xxxx___x___x__x_xxx
    {
    }

    public class __x_xxx_x___xxx_xx_xx_xx
    {
    }

    public class __xx_xxx_x__x__xx__xx_x_
    {
    }

    public class _xx___x____x__x__xx_x
    {
    }

    public class _xxx_x___xxxx__xxxx__x_x
    {
    }

    /// <summary>The directions a caret moves in (the sheet's moves and jumps switch over these members).</summary>
    public enum CaretDirection
    {
        DocumentEnd,
        DocumentStart,
        ________x_x_xx______,
        _____x__xx___x_xxxx_xx,
        ____xxxx_xx__xxxxxxx_xx,
        ___x_xxxxxx_xxx___x__x__,
        __x__xxx___xx_x_xx__x_xx,
        __x_xxxx__x_xxxxxxx_x,
        __x_xxxxx__x_x_x_xx__,
        __xx_x___xxx__xxxx_x_x,
        _x__xx_x____xx_x__x__x,
        _x_x_x_x____xxxxxxxx_x_x,
        _x_xx___x__x_x_xxxxx___,
        _x_xx_xx_x____xx_xxxxx_,
        _x_xxxx_x___x_x_xx_x__xx,
        _xx__x_xxx_xx__xx_x__x_,
        _xx_x__x_xx__xx____xxx,
        _xxx_______xx_x_xx_xxx_x,
        _xxxx___xx__x_xx___xx__x,
        _xxxxx_xx_____x_x_x_xxx,
    }

    /// <summary>The three modes the organizer's calls are made in (the members its callers name).</summary>
    public enum SnapMode
    {
        __x____x____xx__x__x_x__,
        ______x_x__x___x_xxx,
        __x___xxxx_x_xxxxxxxx_
    }

    /// <summary>A list of items of one kind (the organizer hands out these of ___xxx__xxx__x__x_xx__x_).</summary>
    public class _x_xxxxx___xxx__x_xxx__x<T>
    {
    }
}

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class _xx_____xxxx_xx__x_x__
    {
    }

    public class ___valleren_x
    {
    }

    public class __x____xxx_x_x_xx___xxx
    {
    }
}
