/*
 * Client logic that reads and writes per-brain settings and a per-brain status record. The
 * settings methods find the one settings item that matches the brain's two identifying fields and
 * change it. They then hand it to a newly opened connection and make a final call on that
 * connection. Both status overloads lead into one private method, which either inserts a record
 * for the brain or changes the existing one.
 */
using System.Text.RegularExpressions;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;

namespace WelreLio._x__xx_____x____xx_xx_x_;

public partial class _xxxxxx___x_xx_xx__x___ : IClientLogic
{
    private static readonly ILogger __xx_x_xx__x___x__x_x___ = _xxxx__x____x____xxx_x_.GetLogger(
        ___x_xx_xx_x_xxxxxxxx_x_("Pcw[RFG[\u0012\0&8=1\u0012C7\u0017ëìþãÒÊËÚÙ", "ÏTX\u0087")
    );

    private static readonly string ____xx_xxxx____x_x__xx_ = ___x_xx_xx_x_xxxxxxxx_x_("", "®?%\u0083Ì");

    private static readonly Regex __x__x___xxx___xxxx_xx_x = new Regex(___x_xx_xx_x_xxxxxxxx_x_("", "Ø·ý\u000En`eø"));

    private static readonly Regex _x__xx____x__x___xxxx_x_ = new Regex(___x_xx_xx_x_xxxxxxxx_x_("", ""));

    public static readonly string _xxxxxxx_x_x_______x = ___x_xx_xx_x_xxxxxxxx_x_("", "@æ1ø\u00AD\u00AD v½");

    public static readonly string _x___xx_xxxx_x_x__xxx___ = ___x_xx_xx_x_xxxxxxxx_x_("", "\u0019^mq-ï");

    public static readonly string ____x___xxxx__x____xxx_x = ___x_xx_xx_x_xxxxxxxx_x_(
        "JajI@@{Y4\r$1;#\u001F\u0006\u0014ðÖÅùõËÃÄÔ\u0084º½¹¯",
        "yÀÚõ=$ß8"
    );

    private static readonly string __xxx___x_xx_____xxx___ =
        _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx_x_x___x_x__xxx__x_;

    private static bool _x_xx_xxxx__xxxxx_x__x_x = false;

    /// <summary>
    /// Finds the settings item whose two fields equal the brain's, lets the caller's callback
    /// change it, then hands it to the connection. If this is LINQ Single, it throws when no item
    /// or more than one item matches, and the callback never runs.
    /// </summary>
    public void _x__xx____x_xx_xxxxx_x(
        _xxxxx_xxxx__x_xx____x.______x_x___xx______xx brain,
        Action<
            ___xx_x__xx__x__xxx___x_
        > update
    )
    {
        var settings = _xxxxxxx_xx_x_x___x___xx.Single(item =>
            item._x_x_x___xx__x___xxx__ == brain._x_xxx___x_xxx_x_xx_x_x
            && item.__xx_xx_xx____xx_x_xx_xx == brain.______xxxx_x_x_x_____xx_
        );

        // The callback runs before the connection is opened, so the values handed over below are
        // the ones it left.
        update(settings);

        using var connection = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
        connection._xxxxxx__x__x_x__xxx___x(settings);
        connection.__xxx_xxx_x_xx__xx_();
    }

    public void _xxx__xxxxx____x__xxx_x_(
        _xxxxx_xxxx__x_xx____x.______x_x___xx______xx brain,
        DateTime timestamp
    )
    {
        var settings = _xxxxxxx_xx_x_x___x___xx.Single(item =>
            item._x_x_x___xx__x___xxx__ == brain._x_xxx___x_xxx_x_xx_x_x
            && item.__xx_xx_xx____xx_x_xx_xx == brain.______xxxx_x_x_x_____xx_
        );

        // Only this field is set here; the rest of the matched item goes to the connection
        // unchanged.
        settings.__x__xx___x_xxxx_____xxx = timestamp;

        using var connection = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
        connection._xxxxxx__x__x_x__xxx___x(settings);
        connection.__xxx_xxx_x_xx__xx_();
    }

    /// <summary>
    /// Goes from the owner to that owner's brain and returns two values from its BrainSettings
    /// through out parameters; nothing is written.
    /// </summary>
    public void _x___x_xx_x_x__x_x__xxxx(
        Guid ownerId,
        Guid brainId,
        out string primarySetting,
        out string secondarySetting
    )
    {
        var brainSettings = _x__x__xx_xxxx__x____(ownerId)
            ._xxx___x_xxx_xxxxxx__x__(brainId)
            .BrainSettings;

        primarySetting = brainSettings.______xxx__x_x___xx__x_;
        secondarySetting = brainSettings.__x__xx___xx_xxxxx__x_;
    }

    /// <summary>
    /// This overload takes both ids from the brain object and passes them, with the status, to the
    /// shared private method.
    /// </summary>
    public void _x______xxxx_xxxx__(
        _xxxxx_xxxx__x_xx____x.______x_x___xx______xx brain,
        _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x status
    )
    {
        _xx__xxx__xx_xxxx__xxxx_(
            brain._x_xxx___x_xxx_x_xx_x_x,
            brain.______xxxx_x_x_x_____xx_,
            status
        );
    }

    public void _x______xxxx_xxxx__(
        Guid brainId,
        Guid clientId,
        _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x status
    )
    {
        _xx__xxx__xx_xxxx__xxxx_(brainId, clientId, status);
    }

    private void _xx__xxx__xx_xxxx__xxxx_(
        Guid brainId,
        Guid clientId,
        _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x status
    )
    {
        using var connection = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();

        // Looks up this brain's existing status record; a null result means none has been stored
        // yet.
        var record = _x_x_x___x_x__xxx_______(
            connection,
            brainId,
            default,
            false
        );

        // An Online status stores an empty owner; any other status stores the calling client's id
        // in Guid's default text form (32 hex digits with hyphens).
        var statusOwner =
            status == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x.Online
                ? ""
                : clientId.ToString();

        // With no record, a new one is built from the brain id, status and owner and inserted;
        // otherwise the two fields are changed on the found record.
        if (record == null)
        {
            record = new _xx__xxx_xxxxx___xxx_xxx()
            {
                ___x_x__xxxx_xxx_xxxxx__ = brainId,
                ________xxxx_x____xxx_xx = status,
                _x_x_x__xxx_xx__x__x___x = statusOwner
            };

            connection.__xx_x___x__x_xx___xx___<_xx__xxx_xxxxx___xxx_xxx>(record);
        }
        else
        {
            record.________xxxx_x____xxx_xx = status;
            record._x_x_x__xxx_xx__x__x___x = statusOwner;

            connection._xxxxxx__x__x_x__xxx___x<_xx__xxx_xxxxx___xxx_xxx>(record);
        }

        // This call comes after either branch, and the connection is disposed when the method
        // returns.
        connection.__xxx_xxx_x_xx__xx_();
    }

    /// <summary>
    /// Exception that carries a list of integer pairs and a list of integers; the constructor keeps
    /// the lists it is given rather than copies of them.
    /// </summary>
    private class _xxx_xxx_xxxxxxx_xxx_x_ : Exception
    {
        public readonly List<Tuple<int, int>> _xxxxx___x_xx___x;

        public readonly List<int> ___x_x_xxx_x__x__x_xx__;

        public _xxx_xxx_xxxxxxx_xxx_x_(List<Tuple<int, int>> pairs, List<int> values)
        {
            _xxxxx___x_xx___x = pairs;
            ___x_x_xxx_x__x__x_xx__ = values;
        }
    }
}
