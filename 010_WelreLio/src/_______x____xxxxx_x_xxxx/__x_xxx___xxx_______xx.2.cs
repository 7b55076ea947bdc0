/*
 * Implements client operations that find a stored record by two identifiers, change it and write
 * it back, plus a read of two settings values. Each write opens a disposable context from a
 * factory. It passes the changed object to one call, then makes a second parameterless call before
 * the context is disposed. The first two public methods take their record from an in-memory
 * collection, while the update overloads reload it by identifier inside the context. Static fields
 * hold a logger, regular expressions and strings, all produced during type initialisation by
 * decoding stored text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SysConsoleCore;
using SysDataCoreSqlite._______;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio._______x____xxxxx_x_xxxx._x_x_xxx;
using WelreLio._______x____xxxxx_x_xxxx._x_xxx_xxx_x_xxx_xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_;

namespace WelreLio._______x____xxxxx_x_xxxx;

public partial class __x_xxx___xxx_______xx : IClientLogic
{
    /// <summary>
    /// Every encoded string in this file passes through here, and the result comes entirely from
    /// EncodedStringTable.Decode with the given text and key.
    /// </summary>
    private static string ___xx___xx_x___xx__x_xx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    public void _xxxxxxxxxxxxx__x___x_xx(_xxx____xx_____xx___x_ _x__x_xx______xx___xx__, Action<__xx___x___xxxx_x__x__._xxx_x_x____xxxxx__x> ___x___xxxxxx__x_xx_xx__)
    {
        // Single throws when no item or more than one item matches both keys, so exactly one
        // record must match before anything is written.
        var by = _x_xx_xxxx__x_x_x_xx____.Single(_xx_xx_xx_____x___xxxx_x=>_xx_xx_xx_____x___xxxx_x._xxx_x_____x_xxxxxx==_x__x_xx______xx___xx__._x______x_____x_xxx__xx_&&
                                          _xx_xx_xx_____x___xxxx_x._x______xx_____x___x___==_x__x_xx______xx___xx__.___xxxx_x_xx___xx_xxx_x);
        // The callback runs before the write, so any change it makes to the record is included in
        // what the context receives.
        ___x___xxxxxx__x_xx_xx__( by);

        using(var __x_x___xxxxxxx____x___x=__xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x())
        {
            __x_x___xxxxxxx____x___x.__xx_x__xx__xxx___xx_x__(by);
            __x_x___xxxxxxx____x___x.__xx_x__xxx___xx__x____();
        }
    }

    public void _____xx__x_x_x___x_xxxx(_xxx____xx_____xx___x_ ____xxx___xx_xxxxxx_xx__, DateTime _xx_x_x___xx___xxxxx_x__)
    {
        // Uses the same two-key lookup as the method above, so the same exactly-one-match rule
        // applies; the timestamp is set on the in-memory record before a new context writes it.
        var by = _x_xx_xxxx__x_x_x_xx____.Single(_xx_xx_xx_____x___xxxx_x=>_xx_xx_xx_____x___xxxx_x._xxx_x_____x_xxxxxx==____xxx___xx_xxxxxx_xx__._x______x_____x_xxx__xx_&&
                                          _xx_xx_xx_____x___xxxx_x._x______xx_____x___x___==____xxx___xx_xxxxxx_xx__.___xxxx_x_xx___xx_xxx_x);
        by.__xxxx__x_x__x__x__xxx__=_xx_x_x___xx___xxxxx_x__;
        using(var __x_x___xxxxxxx____x___x=__xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x())
        {
            __x_x___xxxxxxx____x___x.__xx_x__xx__xxx___xx_x__(by);
            __x_x___xxxxxxx____x___x.__xx_x__xxx___xx__x____();
        }
    }


    public void _xxxxx_xxx__xxxxx___xx_(Guid _x______x_xx__xx_xx____x, Guid _xxx_xx_x_____xxx_x_xxx, out string _________xxxxx___x__x_xx, out string required)
    {
        // Resolves an object from the first identifier and then an entry within it from the
        // second; two BrainSettings values are copied out, and nothing is written.
        var _xxx__x__xx__xxxxxx=__xxxx_x__x___x____x___x(_x______x_xx__xx_xx____x)._xxxxx_______x_x__x__x__(_xxx_xx_x_____xxx_x_xxx);
        _________xxxxx___x__x_xx= _xxx__x__xx__xxxxxx.BrainSettings.__xxxx_x___xxx_x_xxx_x_;
        required=_xxx__x__xx__xxxxxx.BrainSettings.__x_xx____x__xx_x_xx;
    }

    public void ___xxx___xxxx___xx_xx_xx(_xxx____xx_____xx___x_ __x_xxx_xxx__xx_xxx_x___, __x_xxxxx____xxxx_x_xx_._xxxxxx_xx_xxxxxxx__x_x __xx__x_____xxxxxxxx____)
    {
        // Forwards the two identifiers carried by the object to the shared private update, as the
        // Guid overload below does.
        __xx______x__x_x_x_x__x_(__x_xxx_xxx__xx_xxx_x___._x______x_____x_xxx__xx_, __x_xxx_xxx__xx_xxx_x___.___xxxx_x_xx___xx_xxx_x, __xx__x_____xxxxxxxx____);
    }

    public void ___xxx___xxxx___xx_xx_xx(Guid _xxxxx_x_xx_x__x_xxx___x, Guid __xx_____x_____x_xx_xx, __x_xxxxx____xxxx_x_xx_._xxxxxx_xx_xxxxxxx__x_x __xx__x_____xxxxxxxx____)
    {
        __xx______x__x_x_x_x__x_(_xxxxx_x_xx_x__x_xxx___x, __xx_____x_____x_xx_xx, __xx__x_____xxxxxxxx____);
    }

    void __xx______x__x_x_x_x__x_(Guid _xx_xx_xxx__xxx__x_x_x__, Guid __x_x__x_xx_xxxx_xx_xxx, __x_xxxxx____xxxx_x_xx_._xxxxxx_xx_xxxxxxx__x_x _xxxxx__xx_xx____xx_x)
    {
        using(var __x_x___xxxxxxx____x___x=__xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x())
        {
            // Loads the record by the first identifier inside the context, so this path works from
            // stored state rather than from the in-memory collection used above.
            var _x__xxx____xx__x_ =__x_x___xxxxxxx____x___x.______xx_______xx_xx_xx_<__xx___x___xxxx_x__x__.____xx____xxxx_x__xxxx_>(_xx_xx_xxx__xxx__x_x_x__);
            _x__xxx____xx__x_._x__x_xxx_xxx_x_____xxx_=_xxxxx__xx_xx____xx_x;
            // The second identifier is kept only for values other than the one listed member; for
            // that member the field is cleared to an empty string, whatever identifier was passed.
            _x__xxx____xx__x_.__x_xx__xx_xxxx__x_x_x_=_xxxxx__xx_xx____xx_x== __x_xxxxx____xxxx_x_xx_._xxxxxx_xx_xxxxxxx__x_x.__xxx_xxx_xxxx_x____?"":__x_x__x_xx_xxxx_xx_xxx.ToString();

            __x_x___xxxxxxx____x___x.__xx_x__xx__xxx___xx_x__(_x__xxx____xx__x_);
            __x_x___xxxxxxx____x___x.__xx_x__xxx___xx__x____();
        }
    }

    /// <summary>
    /// Created once for the type, with its name taken from decoded text rather than a literal.
    /// </summary>
    static readonly ____x_xx_xxx__xx__x_xxx.ILogger _x__xx___xx_____xxx__x_x = ____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(___xx___xx_x___xx__x_xx("Ôïë×îÂÃß\u0096üª¤±µ\u0096Ç³\u009B\u0097cc`WMNYT", "cOm`ZÚ\u008A\u0012Q&"));
    static readonly string _xx_x__x_x___xx______x_x = ___xx___xx_x___xx__x_xx("", "G´¾ãÝÞ\u0002w;ª~l1pÖ");

    static readonly System.Text.RegularExpressions.Regex _x____x__xxxxxxx__x_x = new System.Text.RegularExpressions.Regex(___xx___xx_x___xx__x_xx("", "ã¡\u001Bþ"));

    /// <summary>
    /// Exception that carries a list of integer pairs and a list of integers to whoever catches it;
    /// it sets no message of its own.
    /// </summary>
    class __xx___x__x__x___x__: System.Exception
    {
        public readonly List<Tuple<int, int>> _xxxxx____xx_x_xxxxxx_xx;
        public readonly List<int> _x__xxx_x_x_xxxxxxxxxx__;
        public __xx___x__x__x___x__(
            List<Tuple<int, int>> __xxx_x_xxxx_x__x_xx_x__,
            List<int> ___xx_xx_xxxxxxxx_____x__)
        {
            // Both lists are stored by reference, so later changes the caller makes to them show
            // through these fields.
            _xxxxx____xx_x_xxxxxx_xx=__xxx_x_xxxx_x__x_xx_x__;
            _x__xxx_x_x_xxxxxxxxxx__=___xx_xx_xxxxxxxx_____x__;
        }
    }

    /// <summary>
    /// Built during static initialisation, so any exception from the Regex constructor surfaces as
    /// a TypeInitializationException on first use of the class.
    /// </summary>
    static readonly System.Text.RegularExpressions.Regex __x_xxx_x_xxxxxx__xx_x_x = new System.Text.RegularExpressions.Regex(___xx___xx_x___xx__x_xx("ÙÌ½£\u009FîØßÖ²¾ê\u0080ÒÄÉªÕ/)", ""));


    /// <summary>
    /// These three values are public, so other code reads them as already-decoded text once the
    /// type is initialised.
    /// </summary>
    public static readonly string _xxxx___x_xxx___xxx_x__x = ___xx___xx_x___xx__x_xx("_V_Z]/\u0006*!\u001A\u0011\u0002\u0016<òõáçÃíÅÅùÛ«¤º", "6Ô\u001Fó>ôå='u\u009A\u0006x");
    public static readonly string _xx__x_xxxx__x_x_xxx_x = ___xx___xx_x___xx__x_xx("¸r{fqsjNE~5.*\u0010.\u0011\u0005\u0003'<çãàÉÇÇÑÚÛ\u0083£¿¾\u0084\u009A", "");
    public static readonly string ______x__x_xxx_x___x_x_ = ___xx___xx_x___xx__x_xx("nEN-,<\u0017\u0005\u0010)\0\u0015çÏãêðÔòáÕ©§¿\u00A0°\u00A0\u009E\u0081\u0095p", "");
    /// <summary>
    /// Read once during type initialisation, so a later reassignment of the source member is not
    /// reflected here.
    /// </summary>
    static readonly string _______x___xxx__x___x_ = _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x___xx____xxxx__x__;
    /// <summary>
    /// Static, so one value is shared by every instance, and it starts as false.
    /// </summary>
    static bool _xx__x___x_x__x_x___x__ = false;
}
