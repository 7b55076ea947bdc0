/*
 * Part of a partial class that implements IIxlerioSheet and IDisposable; this part sets up only
 * static data and a small nested holder type. A logger and four text values are produced once,
 * when the type initializes, by passing encoded literals through a helper that forwards to
 * EncodedStringTable.Decode. Four fixed arrays list members of __x____xxxx___x_xxxxx__x.
 */
using System;
using System.Collections.Concurrent;
using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xx_xxxx_xxxx_xxxx_x___;
using WelreLio.__xxx___xx_x_x____xx_;
using WelreLio._x_x__xxxxx_xx_xxxxx_;
using WelreLio.__x__xxxxx___xxxx_xxx;
using WelreLio.__xxx_xx___xx__xxxx_x;
using DiffPlex;
using DiffPlex.Model;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using WelreLio;
using WelreLio._x_x__xxxxx_xx_xxxxx_;
using WelreLio._xx_xxxx_xxxx_xxxx_x___;
using WelreLio.__ccgxgg;
using WelreLio.__xxx___xx_x_x____xx_;
using WelreLio.__x__xxxxx___xxxx_xxx;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.__xxx_xx___xx__xxxx_x;

namespace Ixlerio.____xxxxxx__x___x__x___;

public partial class _x_x__xx__x__xxxx__x__x : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Routes every encoded literal and key in this part through the one shared decoder, so all of
    /// them are turned back into text the same way.
    /// </summary>
    private static string __x_xx___xx___x__x___xxx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Static, so every instance shares this single logger, created once when the type initializes.
    /// </summary>
    private static readonly ILogger _x__xx___xxx_x_xx_ = ______xx_x__x___xxxx_xxx.GetLogger(__x_xx___xx___x__x___xxx("\u001D8\u001E\n\\/éâù»×ÆÐÐë×£¨\u00A0", ""));
    /// <summary>
    /// Two six-element and two three-element lists; readonly fixes which array each field refers
    /// to, but code in this class could still overwrite individual elements.
    /// </summary>
    private static readonly __x____xxxx___x_xxxxx__x[] _xx_xx__xx_x__xxx___xx__ = new __x____xxxx___x_xxxxx__x[6] { __x____xxxx___x_xxxxx__x.__xx__xxxxxx_xx_xxxx____, __x____xxxx___x_xxxxx__x._xx_x___x__x_xx_x_x__x__, __x____xxxx___x_xxxxx__x.__xx_x__x__xxxxx_x_x_x, __x____xxxx___x_xxxxx__x.____xxx_x_xxxx__xx__xx_, __x____xxxx___x_xxxxx__x.__x___x______xx_xxx_xx_x, __x____xxxx___x_xxxxx__x._____x_xx_xx_xx___xx_x_ };
    private static readonly __x____xxxx___x_xxxxx__x[] ____x_x__x__xx__xxxxxx__ = new __x____xxxx___x_xxxxx__x[6] { __x____xxxx___x_xxxxx__x.__x_x_xx__x_xx_____x, __x____xxxx___x_xxxxx__x.__x__x__xxxxxxx_x__xxx__, __x____xxxx___x_xxxxx__x.__x_xx__xx__x__xx___x_x_, __x____xxxx___x_xxxxx__x._x__xx__xx_x_xx__xxx, __x____xxxx___x_xxxxx__x.__xxxxx__x____x__xx___, __x____xxxx___x_xxxxx__x.__x__x_x_xxxx___x______x };
    private static readonly __x____xxxx___x_xxxxx__x[] _xx_xxx__x_xx___xxxxx_x_ = new __x____xxxx___x_xxxxx__x[3] { __x____xxxx___x_xxxxx__x.__xxxx_____x_x___xx_x__x, __x____xxxx___x_xxxxx__x.____xx_xxx_xx_x_x__xx__x, __x____xxxx___x_xxxxx__x.____xxxx_x___xx_xxx_x__x };
    private static readonly __x____xxxx___x_xxxxx__x[] _x___x__xxx__xx_x_xx_ = new __x____xxxx___x_xxxxx__x[3] { __x____xxxx___x_xxxxx__x._x__xx___xx_x__xxx_x_xx, __x____xxxx___x_xxxxx__x.___xx__x____xxxxx___xxx, __x____xxxx___x_xxxxx__x._xxxx_xx__xxxxx_____x_ };
    /// <summary>
    /// Decoded once at type initialization, so every instance reads the same text.
    /// </summary>
    private static readonly string ______xxxx_x___xxxxx_xxx = __x_xx___xx___x__x___xxx("&HEH\u0016^(*!*]E\u0003\u0014\u0008ë¨±ëíÅÞÑÏÿëø\u008C\u0080Ç±ÙÓ\";h5>JBPV(+$k\u007F\t\n\0\u0012äèùûÙÇÃÅ×Í\u009Aã±¿\u008B\u009D½\u0096\u008AnQ<@|\0m\u001Dblnm", "K?ÉÅ31K\u0011³");
    private static readonly string _x_x__x_xxx______xx_ = __x_xx___xx___x__x___xxx("þº¶¨¦_\"M7mCCP^0d=6*\r0\\RÚÖÓ¿À\u008E\u0082î\u0090", "Ûdb=¹}\u001F");
    private static readonly string __x___xx__x__xxx__x_x = __x_xx___xx___x__x___xxx("üÉÐ×\u0090ï\u0090½òÉ×ÑØ×Yb:0\u001E\u0001OV]`", "\u0080\u00012î?");
    private static readonly string __xxx_xxxxx__x__x_x_xx = __x_xx___xx___x__x___xxx("%£¦·¹åÇáÙÉ\u0096®¢µ\u0081\u0084\u008B¡\u0094mxVvUEBPr&==11\u0003-WU£Ô", "ÑßÖõâþ\u0014Y\u009F\u0018?+ÖÓ");
    /// <summary>
    /// Pairs a reference that only the constructor sets, since its setter is private, with a flag
    /// that starts false and that code in the enclosing class can change later.
    /// </summary>
    private class __xx___x___xxxx_xxxxx
    {
        internal Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_ ___xxxx_x__x_x_x_____x_x
        {
            get;
            private set;
        }

        internal bool _xxxx___x__xx___xxx_x
        {
            get;
            set;
        }

        internal __xx___x___xxxx_xxxxx(Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_ _x__xxx_xx_x_xx_xx_)
        {
            ___xxxx_x__x_x_x_____x_x = _x__xxx_xx_x_xx_xx_;
            // Setting false explicitly matches the default for bool, so each new holder begins
            // with the flag cleared.
            _xxxx___x__xx___xxx_x = false;
        }
    }
}
