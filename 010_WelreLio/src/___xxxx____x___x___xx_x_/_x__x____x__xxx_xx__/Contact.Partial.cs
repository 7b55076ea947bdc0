/*
 * Forwards each overridden member of _xx___x_x_x_x__x_xxx__xx to the injected
 * __xx__x__xxxxxx_xx__x_x instance. Every member follows the same path: it creates a request with
 * _x__x__xxxxx_x_xx_xx_xxx, chains parameter additions onto it, and passes it to one of that
 * instance's generic execution methods, typed with the member's own return type. Members that
 * return Task await _x_x_xxxx_x_x_x____xx__ or __xx_x__x_xxx_xxx__xxxx_. The others call
 * _x_xx_x__x__x___xxx_x__x directly, or _xxx_xxxxx_x__xx_x__x_xx in two cases. Names handed to the
 * request are either literals or strings produced at each call by the private static
 * _x_x______x_x__x____x__.
 */
using System;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__;

/// <summary>
/// Keeps no mutable state of its own. Both fields are readonly and set once in the constructor, so
/// every call builds a fresh request object and nothing carries over from one call to the next
/// within this class.
/// </summary>
public class _x__x___xxxx____xxxxx_xx : _xx___x_x_x_x__x_xxx__xx
{
    private readonly __xx__x__xxxxxx_xx__x_x _xx__xxx_x_____xxxxxx_;
    private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription __x__xxxxxx_x_xxxx_____x;

    /// <summary>
    /// Stores both dependencies exactly as given, without any null checks. A null argument would
    /// therefore only surface later, when a member dereferences the field.
    /// </summary>
    public _x__x___xxxx____xxxxx_xx(
        __xx__x__xxxxxx_xx__x_x _xx_xxxxx__x__x___x_xx_x,
        WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription __xxx____xx_xxx_x__x__x)
    {
        _xx__xxx_x_____xxxxxx_ = _xx_xxxxx__x__x___x_xx_x;
        __x__xxxxxx_x_xxxx_____x = __xxx____xx_xxx_x__x__x;
    }

    /// <summary>
    /// Uses the synchronous execution path. The caller blocks until _x_xx_x__x__x___xxx_x__x
    /// returns the ClientValueResult&lt;bool&gt;, and the Guid is the request's only parameter.
    /// </summary>
    public override ClientValueResult<bool> _________xx_xxx__x__x_x(
        Guid ___xx__xxx__x_xxx_xxxxx_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_("", ___xx__xxx__x_xxx_xxxxx_);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientValueResult<bool>>(request);
    }

    /// <summary>
    /// Builds no request and adds no parameters. It simply returns whatever the client's
    /// _xx___x_xx____x_x__xx_x reports.
    /// </summary>
    public override bool ____xx_x___x_x_xx_x_xx()
    {
        return _xx__xxx_x_____xxxxxx_._xx___x_xx____x_x__xx_x();
    }

    /// <summary>
    /// Asynchronous member that sends both string arguments plus one value taken from the stored
    /// AppDescription. This is the only place that field is read.
    /// </summary>
    public override async Task<_x__xxx_xx_x_xxxx__x_xxx>
        _x_xxx___x_x_x__xx_xx(string __xxx_x_xx_x_x__x_x_xx_, string _____xxxxxx___x_xx_xxxx_)
    {
        var request = _xx__xxx_x_____xxxxxx_
            ._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("2=0.\r\u000B\u001C\u001D0ôÈùúËÅñÓÚ·©\u00A0©", "Ö8dÓ©ù9¥\u0001õ"), __xxx_x_xx_x_x__x_x_xx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\\RI2? $9", ""), _____xxxxxx___x_xx_xxxx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ÝÜÛ\u00AD«¥\u00AD\u00AD\u0083", ""), __x__xxxxxx_x_xxxx_____x.____xxxxx__xxxx_xx__xx__);
        // Awaits the client's _x_x_xxxx_x_x_x____xx__ and returns its typed result unchanged. Any
        // exception it throws propagates to the caller.
        return await _xx__xxx_x_____xxxxxx_._x_x_xxxx_x_x_x____xx__
            <_x__xxx_xx_x_xxxx__x_xxx>(request);
    }

    /// <summary>
    /// Maps each character c at position i to c XOR ((seed + 7·i) % 255), where seed is the sum of
    /// the first four characters of the second argument, truncated to a char. The % binds tighter
    /// than ^, so the mask always falls in 0–254 and only the low eight bits of each character can
    /// change. XOR is its own inverse, so applying the method twice with the same second argument
    /// returns the original text. Example: if the four characters sum to 100, position 0 uses mask
    /// 100, position 1 uses 107, position 22 uses 254 and position 23 uses 261 % 255 = 6.
    /// </summary>
    private static string _x_x______x_x__x____x__(string _x_____x__x_____xx_x_xx, string ___xx_x______x_______x)
    {
        // Reads indexes 0 to 3 unconditionally, so the second argument must hold at least four
        // characters or an IndexOutOfRangeException is thrown. Any characters after the fourth are
        // ignored. A sum above 65535 wraps around in the char cast.
        var seed = (char)(___xx_x______x_______x[0] + ___xx_x______x_______x[1] + ___xx_x______x_______x[2] + ___xx_x______x_______x[3]);
        // Works on a copy of the characters, so the input string itself is left unchanged.
        var chars = _x_____x__x_____xx_x_xx.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            // seed + index * 7 is computed as an int before the modulo, so the mask keeps cycling
            // through 0–254 for long inputs instead of overflowing the char range.
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        // Returns a new string with the same length as the first argument. An empty first argument
        // gives an empty result once the four-character read has succeeded.
        return new string(chars);
    }
    
    /// <summary>
    /// The first argument to _x__x__xxxxx_x_xx_xx_xxx is itself produced by
    /// _x_x______x_x__x____x__. This happens on every call, because none of these helper results
    /// are cached.
    /// </summary>
    public override async Task<ClientOperationResult>
        _xxxx_x__x_xx__xx___xx_x(Guid _xxxxxxxx_x__x__xx___xx_, string _xxx__xx_x___xxxx_xx)
    {
        // The Guid goes in under an empty name and the string under a name from the helper.
        // Because adds are chained, their order is the order of the calls.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__(" \u001FóþêäÑËÌÛÚï\u0086»¡´Ì¾\u0086\u0097FfmasQkDLW", "\u008Evd\ný¾"))
            .______x_xxxx_x_xxxxxxx_("", _xxxxxxxx_x__x__xx___xx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u000C\u0019\u0019á", ""), _xxx__xx_x___xxxx_xx);
        return await _xx__xxx_x_____xxxxxx_._x_x_xxxx_x_x_x____xx__
            <ClientOperationResult>(request);
    }

    /// <summary>
    /// Synchronous counterpart to the pattern: one Guid parameter, with the result type
    /// ClientOperationResult fixed by the generic argument.
    /// </summary>
    public override ClientOperationResult _x___xx_x_x_x_x_xxx__xx_(Guid __x_xx_xx_x_x__xx__x_x)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_("", __x_xx_xx_x_x__xx__x_x);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Takes eight arguments and forwards every one of them as its own parameter, in declaration
    /// order. Nothing is validated or transformed here, so nulls and empty strings are passed
    /// through as given.
    /// </summary>
    public override async Task<__xxx_x___xxx__xx____xx_>

        ___xxx___x___x_x_(string _x__x__xxx_x___x__xx_xxx, string _x_xx___xxxxx___x__x__x_,
            string ____x_____xxx_x_xxx_x___, string ___x__xxx_x_x___x__xxx__,
            string _x___x_xxx___x_x_xxxx_x_, bool ___x___xx_x_xx_xx__xx___,
            bool _xxx___xxx_x_xx____x___, string __x_x____xxx__xx_x_x_)
    {
        // The two bool arguments are added like any other value. Only three of the eight names
        // pass through _x_x______x_x__x____x__; the rest are literal "".
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_("", _x__x__xxx_x___x__xx_xxx)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("vlghUFBS", "-À©nL¿h\u001A\tA)J¯"), _x_xx___xxxxx___x__x__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("éÿï×ßüØ\u00AD¢", "Hó\u0001Rt¨Ä."), ____x_____xxx_x_xxx_x___)
            .______x_xxxx_x_xxxxxxx_("", ___x__xxx_x_x___x__xxx__)
            .______x_xxxx_x_xxxxxxx_("", _x___x_xxx___x_x_xxxx_x_)
            .______x_xxxx_x_xxxxxxx_("", ___x___xx_x_xx_xx__xx___)
            .______x_xxxx_x_xxxxxxx_("", _xxx___xxx_x_xx____x___)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("³³¯§¨\u008A\u0084\u0096¿rh{e", "óÔK¬\u0008ê\u00ADí£]\u009A#ÍÚ9ï\u0001Y\u0080¨\u008A"), __x_x____xxx__xx_x_x_);
        return await _xx__xxx_x_____xxxxxx_._x_x_xxxx_x_x_x____xx__
            <__xxx_x___xxx__xx____xx_>(request);
    }

    /// <summary>
    /// Sends a request with no parameters at all. Its outcome therefore depends only on the client
    /// and on the string given to _x__x__xxxxx_x_xx_xx_xxx.
    /// </summary>
    public override _____x_xxxxxxxx____xxx__ ___xxx__xx__x_xx____xx()
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("");

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<_____x_xxxxxxxx____xxx__>(request);
    }

    public override
        ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.__xxxxxx___xx_x_xxxx__x_>
        _x_xxx_xx_x___xxxxxxx__(string ____x__x__xxx__xx__x_xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_("", ____x__x__xxx__xx__x_xx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.__xxxxxx___xx_x_xxxx__x_>>(request);
    }

    public override __xxx__xxx___xxx_xxxxxx _x_x__xxxxx_xx___x_x_xx()
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("`_3>*$\u0011\u000B\u000C\u001B\u001A¯ÀëáÞÑËØÖÌ\u008A¤§¯", ""));

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<__xxx__xxx___xxx_xxxxxx>(request);
    }

    public override ClientValueResult<string> _xx_x_x____x__x_x__x()
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("Qlba{W`\\](+`\u00118\u0010$\u0002\u001CîÆçÔìÊáÔÁ", ""));

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientValueResult<string>>(request);
    }

    /// <summary>
    /// Passes ____x_____x_xxx___x___x_.___x___x__xxx_xx_x_xx___ as a second argument when creating
    /// the request. This overload is used here and in the later members that supply such a value.
    /// </summary>
    public override ClientValueResult<string> _xxx_____xx_xxxx_xx_x__x()
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_.___x___x__xxx_xx_x_xx___);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientValueResult<string>>(request);
    }

    /// <summary>
    /// Sends the Guid and the DateTime under helper-produced names, and also adds a fixed int 12
    /// under an empty name. Callers cannot change that value.
    /// </summary>
    public override ___xx___x____x_xxx_x_ _x_xxxxx_x__x_____x__(
        Guid __x___xxx____x_xx_xxxx_,
        DateTime _xx_xxxx_xx_xxx__x___xx)
    {
        // The DateTime goes to the add method as is. Any handling of its Kind or time zone is left
        // to that method.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ËúÔÛÑÉ\u008E¦·¾½Ê«\u0096\u008EQp~t[IETS#!#?)\u001D", "\u0082þâ4v\u001F'@"))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("Ø³©¦¸\u0094\u0080", "=T+ý%Ä¨"), __x___xxx____x_xx_xxxx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("3;7\0\u0002\u0007.èåê", "5Èº\u0097I¿"), _xx_xxxx_xx_xxx__x___xx)
            .______x_xxxx_x_xxxxxxx_("", 12);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<___xx___x____x_xxx_x_>(request);
    }

    public override ClientValueResult<System.Collections.Generic.List<Guid>>
        _xxxx_xx_x_xx___xxxxx_xx(
            Guid __xxxxx_x__xxx_x__x__x_,
            int _xxxxxxxx_x_x__xx_x__x__)
    {
        // Both the Guid and the int are sent unchanged. No range check is applied to the int, so
        // zero and negative values are forwarded as they are.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ÓâüãùÑæÞßÖ¥â\u0093¾\u0096º\u0089\u0099\u009DVb}uV`TD", "=\u008BNig0Pð\u0016²/"))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ÚÍ§¤º\u0092\u0086", ""), __xxxxx_x__xxx_x__x__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("nPJ@M", ""), _xxxxxxxx_x_x__xx_x__x__);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<System.Collections.Generic.List<Guid>>>(request);
    }

    /// <summary>
    /// The nullable Guid is added directly, so a null value is handed to the add method rather than
    /// being left out. The result comes from __xx_x__x_xxx_xxx__xxxx_ instead of
    /// _x_x_xxxx_x_x_x____xx__.
    /// </summary>
    public override async Task<ClientValueResult<string>>
        ___xx_xx_x__xx_x___x___(Guid ___xx_xx_x__x_____x_x_x_,
            Guid? _x_xxx_xx___x__________x, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx_x_xxx_xx__x__x
                _____x__x_x_xxx_x_xxx_x_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ZM'$:\u0012\u0006", ""), ___xx_xx_x__x_____x_x_x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("öèâðûÑå×", "\u00ADÜt\u0083O"), _x_xxx_xx___x__________x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("QMA]$<\u001B/-\u0001", "eF¬Ì\u0090£"), _____x__x_x_xxx_x_xxx_x_);

        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <ClientValueResult<string>>(request);
    }

    /// <summary>
    /// Single-Guid asynchronous member that awaits __xx_x__x_xxx_xxx__xxxx_, typed with
    /// _xxx___xxxxx_x_xx_xxxx__.
    /// </summary>
    public override async Task<_xxx___xxxxx_x_xx_xxxx__> __xxxx_xx_xx_____x_x__x(
        Guid _x__xxxxx__xxxx____xxxxx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\"5/<2*\u000E", "¥éDl¨¼h¦í"), _x__xxxxx__xxxx____xxxxx);
        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <_xxx___xxxxx_x_xx_xxxx__>(request);
    }

    /// <summary>
    /// A list argument is added as one value. The list reference is handed to the add method, and
    /// whether it is copied is up to that method.
    /// </summary>
    public override async Task<ClientValueResult<bool>>
        _x____xxx_x__x_x__xxxxx(
            Guid _x_xx_xx_x_x__xxxx_xx_x_,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_ _x_x___x_xx_xxx__x__xx,
            System.Collections.Generic.List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
                ._xx___x_xxxx_x_xx__xx_> _xx_xxx__xx_x_x__x__xx)
    {
        // The name for the first add needs a helper call, while the enum-typed value and the list
        // go in under empty names.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("\u00A0\u009Fp\u007FueRJKZYn\u001D?2<\u0010\u000E0\u000BáîàÔÿÀÏÂË", ""))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ÒÅß¬¢\u009A¾", "mJ¸@6v3E\u001D"), _x_xx_xx_x_x__xxxx_xx_x_)
            .______x_xxxx_x_xxxxxxx_("", _x_x___x_xx_xxx__x__xx)
            .______x_xxxx_x_xxxxxxx_("", _xx_xxx__xx_x_x__x__xx);

        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <ClientValueResult<bool>>(request);
    }

    public override async Task<ClientOperationResult>
        __x__xxxxx_xx_x_xxxx(Guid _x______xxxxxx_xx_xx_xx_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("®`~e\u007FSd@QT'd\u0001<\u000E\u00038\u0010\u000EêìøûþÒÄÛÕ\u008E\u00A0¾¼", "/D\u00ADÜ\u009CgÓôs"))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("õôëçÕÇ", "\u000C\u0090¨;@\u0083j"), _x______xxxxxx_xx_xx_xx_);
        return await _xx__xxx_x_____xxxxxx_._x_x_xxxx_x_x_x____xx__
            <ClientOperationResult>(request);
    }

    /// <summary>
    /// Takes a single string, added under a helper-produced name, and returns the
    /// ClientOperationResult unchanged.
    /// </summary>
    public override async Task<ClientOperationResult>
        __x_xx_x__x___xx__xxxx__(string _x_x_x____x__x_x_x_xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ÆùÑÜÔÊó©ª½¸Íº\u0095\u0099\u009AVlghUFBSl ?6.$\u0005\u000E\u001F\u0011", "\u0006iª{íá\u001E\u000CÒO"))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("UTKGR\"'4", "\u000Cª81EÛ"), _x_x_x____x__x_x_x_xx);
        return await _xx__xxx_x_____xxxxxx_._x_x_xxxx_x_x_x____xx__
            <ClientOperationResult>(request);
    }

    /// <summary>
    /// Three numeric and Guid inputs plus ____x_____x_xxx___x___x_._x__xx____xx_xxxx__xxx_x when
    /// the request is created. Although it sits among asynchronous members, this one runs
    /// synchronously.
    /// </summary>
    public override _xx____xx_x__x __x__x_xxxxx___x_xxxx__x(
        Guid __xx_____xxx_x_____xx_x_, long ___xx__x_x__x_xx_____x__,
        int _x_xx_x_________x__x_)
    {
        // The long and the int are forwarded without bounds checks, so out-of-range values are
        // passed on as given.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ÆùÑÜÔÊó©ª½¸Í®\u0095\u0083\u00ADc\u007Fb~PzIY]\u0001)?.\0+\u0007\u0003\u0013ï", "\u000C\u0014U d¸Ò.Ç¹"), ____x_____x_xxx___x___x_._x__xx____xx_xxxx__xxx_x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ED*(\u001B=", ""), __xx_____xxx_x_____xx_x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("êÔÆÜÁó¥¬¢½«", "Ñt\\öü"), ___xx__x_x__x_xx_____x__)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("û÷ÓÃßè«³µ", "É\u0081ì`»"), _x_xx_x_________x__x_);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <_xx____xx_x__x>(request);
    }

    public override async Task<_xx____xx_x__x> _xx_xxxxx__xxxx___xxx___(Guid ___x____xxxx__xxx__x_xxx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x__xx____xx_xxxx__xxx_x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("«¢¶·\u008B¥\u0097", "FÖêÁZ·¤\u0092ÀØ"), ___x____xxxx__xxx__x_xxx);
        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <_xx____xx_x__x>(request);
    }

    /// <summary>
    /// The enum argument is cast to int before it is added, so the request carries the numeric
    /// value rather than the enum itself. Any value, including one with no named member, passes the
    /// cast.
    /// </summary>
    public override __xxx_x___xxx__xx____xx_ __xxx_x___x_xxxxxx_x__(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.
        ____x_xx_______xxxx_x___ _xx_xxx__xx___x__xxxx)
    {
        // The static member passed here, _x______x__x__xxx__x_, is the second argument used by
        // most of the members that follow.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("x}ykMOWK\u0014>>0", "e\u0098\\\u00AD\u008FÙ,MNf^\u009D\u0091P\u000C\u001BQ0¹"), (int)_xx_xxx__xx___x__xxxx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <__xxx_x___xxx__xx____xx_>(request);
    }

    /// <summary>
    /// One Guid under a helper-produced name, executed synchronously with the result type
    /// ___xx_x_x_xx_x___xxxx_xx.
    /// </summary>
    public override ___xx_x_x_xx_x___xxxx_xx __xx___xxx__xx__xxx_x__(Guid _xxxx____x_xx__xx_xx__xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("l#?\">\u0010%\u001F\u0010\u0017æ£ÔÿÕëÎÚØª¯³«³\u009E\u0080\u0096µjm}", "Hf\"n"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("QH !!\u001F9", ""), _xxxx____x_xx__xx_xx__xx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <___xx_x_x_xx_x___xxxx_xx>(request);
    }

    /// <summary>
    /// Forwards a Guid, a value of type ___x_xxxx___x_x_xx_xx_x_ and a Dictionary keyed by Guid.
    /// The dictionary goes through as a single value, so the add method decides how it is handled,
    /// empty or not.
    /// </summary>
    public override
        ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___xxxxxx_x__xx__xxxx__x>
        ____x___xx___xx__x____xx(
            Guid __x___xx_xx_xx_x_xx__xx_,
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ __x__x_x_x_______x_x___,
            System.Collections.Generic.Dictionary<Guid, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x_x__x___xxx_x_xx_>
                ________xxx_x_x__x___xxx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("A|RQKGp,-8;p!\u0008\0+ðìÃîðÆÿÇÛµ½¼", ""), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("Û²¦§»\u0095\u0087", "êñ\u00AD/?2°f"), __x___xx_xx_xx_x_xx__xx_)
            .______x_xxxx_x_xxxxxxx_("", __x__x_x_x_______x_x___)
            .______x_xxxx_x_xxxxxxx_("", ________xxx_x_x__x___xxx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___xxxxxx_x__xx__xxxx__x>>(request);
    }

    /// <summary>
    /// Takes a Guid and a string, with the string under an empty name. It returns the operation
    /// result from the synchronous path.
    /// </summary>
    public override ClientOperationResult ___xxx___xxx_x_x_x__x_(
        Guid _x_xx__xxxx___x__x_x___,
        string _xx__xxx__xxxx_xx_xxxxxx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("ßÊÔ¢\u0081«", ""), _x_xx__xxxx___x__x_x___)
            .______x_xxxx_x_xxxxxxx_("", _xx__xxx__xxxx_xx_xxxxxx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Sends no parameters and returns a wrapped List of _x____xx_xxxx__x__x__xxx as produced by
    /// the client.
    /// </summary>
    public override ClientValueResult<
        System.Collections.Generic.List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xx_xxxx__x__x__xxx> >
        __x_xx__xxx__xx___xxxxx_()
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<System.Collections.Generic.List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xx_xxxx__x__x__xxx>>>(request);
    }

    /// <summary>
    /// Sends two Guids and a string, each under its own helper-produced name, in the order they are
    /// declared.
    /// </summary>
    public override ClientOperationResult _xx_x__xxx_x_xx__x_x_x__(
        Guid __x_x__xx___xxxxx__x__x,
        Guid __x_x_xxxx_xxxxxxx___,
        string _xxx__x_x_xxx_x_xxx__x__)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u0015\u000CäåýÓÅ", "ò\u008BµC\u008F\u0004\u00AD<\u0003-Úf¶5ëz8j"), __x_x__xx___xxxxx__x__x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("8\u001F\u0010\u0018\u001BHÀýûþòÖÂÈØ´®¡»\u0095\u0087", ""), __x_x_xxxx_xxxxxxx___)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("4?\t\t\u001D\u001EàúÆò", "o¨;\u0004Î"), _xxx__x_x_xxx_x_xxx__x__);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// One Guid, synchronous. The first argument of the request is a longer helper-produced string
    /// combined with the shared static second argument.
    /// </summary>
    public override ClientOperationResult __xxxxx_x_xxxx_x___x(Guid _xxxxxxx___xx_x_x_____x_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("'\u001EðÿõåÒÊËÚÙî\u008C¦¥¼\u0097\u0098\u009D\u009Ahi{sZKDUU%\u0004/99\r\u000E\u0010\n", "CD Ìöe&\u008F*Æ"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("VI# >\u001E:", "o\u0018¹òáÍ?+T\u000E"), _xxxxxxx___xx_x_x_____x_);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Sends two Guids and awaits a ClientValueResult&lt;DateTime&gt; from
    /// __xx_x__x_xxx_xxx__xxxx_.
    /// </summary>
    public override async Task<ClientValueResult<DateTime>> __xxx__xx___xx__x_xx_xx(
        Guid _xxx___x__xxxx_xx_xxx_x, Guid __xxxxx_x__xxxx___x_xx_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("]pnUOCtP!$7t%\u000C\u00046\nñíðòÌÍÁÂð«¯»¿\u0089\u0082\u008A±\u009DpnFpMB", "\u0003hZHsFF\r"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("øÓÉÆØô\u00A0", "¶&¦\u0017û]"), _xxx___x__xxxx_xx_xxx_x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("MGN +';8\n\u001F;\u001D", "\"¡Ç\u00A0zÛ¼/"), __xxxxx_x__xxxx___x_xx_);

        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <ClientValueResult<DateTime>>(request);
    }

    public override async Task<_xx____xx_x__x> _xxx_____x_x_x_x__x_xx_(Guid __x___xx____x_x__xx__,
        Guid _xx____xx__x_xxxxx_xx_x)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("Zueh@^\u007FU&!,y\u001A\u0001\u001F3\rôæíýñÆÄÅþÖª¨", ""), ____x_____x_xxx___x___x_._x__xx____xx_xxxx__xxx_x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("æùóðÎîÊ", "!Ô$j\u0012Ùá¦/\u0087"), __x___xx____x_x__xx__)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u0098u|nuuIN\\M\t#", ""), _xx____xx__x_xxxxx_xx_x);

        return await _xx__xxx_x_____xxxxxx_.__xx_x__x_xxx_xxx__xxxx_
            <_xx____xx_x__x>(request);
    }

    /// <summary>
    /// One Guid under a helper-produced name, returning a ClientOperationResult synchronously.
    /// </summary>
    public override ClientOperationResult _xx__x_______xxx___xx__x(Guid __x___xxx_____x_xxxxx_xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("7\u000E\0\u000FåõÂúûÊÉ\u009EêÚ«¢¢¾§\u0091\u0084\u0092\u008ChlxZAJ_BP1", "\u00A0i\u0084Õí6p<·B'=¦"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("Øÿ°¸»è\u00A0\u009D\u009B\u009E\u0092wei{UA@Xt ", ""), __x___xxx_____x_xxxxx_xx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Attaches the stream with _x_x_x__x_xxxxx__x__xxxx rather than the usual add method, and
    /// executes through _xxx_xxxxx_x__xx_x__x_xx. The stream belongs to the caller, since this
    /// method neither disposes nor rewinds it.
    /// </summary>
    public override ClientOperationResult ___x_x_xxx_xxxxx_xx__xx_(System.IO.Stream ___x_x_x__xxxxxxx___xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            ._x_x_x__x_xxxxx__x__xxxx(_x_x______x_x__x____x__("àÂÓÞ®¨½¡µ\u0080¨\u0084\u0096dkk;fJZ", "S &\u000B\u0098ü\u0082."), ___x_x_x__xxxxxxx___xx);

        return _xx__xxx_x_____xxxxxx_._xxx_xxxxx_x__xx_x__x_xx
            <ClientOperationResult>(request);
    }

    /// <summary>
    /// Takes six arguments, including a List&lt;Guid&gt; and a bool. The list is added last, under
    /// a helper-produced name, while the middle four go in under empty names.
    /// </summary>
    public override
        ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x_x__x___xxx_x_xx_>
        _xxx__x__x_xxx___xxx_x_(Guid __xxx_x_x_x_xx__xxx_,
            Guid _xxxx_____xxxx_x_xxxx_,
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.___x_xxxx___x_x_xx_xx_x_ __xx_xx___x_x__x___x_x_x,
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxxx_x_xxxx____xxxxx_x _____x____x_xx_x_____x_,
            System.Collections.Generic.List<Guid> _x_xx_xxx____xxxx_xxxxxx,
            bool __xxxx_xx____xxxxx_x_xx_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("'\u001EðÿõåÒÊËÚÙî\u0081¡¿©\u008D\u008A\u009E\u0090{m\\osG", "Ñ½^\u0086\u0010\tî"))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("72<:)\u0003", "Ræ6Ô\u009En\u0085Ì;"), __xxx_x_x_x_xx__xxx_)
            .______x_xxxx_x_xxxxxxx_("", _xxxx_____xxxx_x_xxxx_)
            .______x_xxxx_x_xxxxxxx_("", __xx_xx___x_x__x___x_x_x)
            .______x_xxxx_x_xxxxxxx_("", _____x____x_xx_x_____x_)
            .______x_xxxx_x_xxxxxxx_("", __xxxx_xx____xxxxx_x_xx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("I[B\\'#?<\u000E\u0013\u001D!\u0013ÑïçýíÒ", "\u0082\u008BÏJ"), _x_xx_xxx____xxxx_xxxxxx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x_x__x___xxx_x_xx_>>(request);
    }

    /// <summary>
    /// Passes the byte array, together with the second int argument, to ___x_xx_x_xx__x___xxxxx
    /// along with a FileUtils member. The Guid, the first int and the long are then added as
    /// ordinary parameters.
    /// </summary>
    public override ClientOperationResult ___x____x__xx______xx___(Guid ___x__xx__xx__x_x___x_,
        byte[] __xxx__xx_x____xx__xx_, int __x__x__xxx_xxx__xx_xxxx,
        int ____x_xx_xx__xx___xx_xx_, long _____________xxxx_xx____)
    {
        // The byte array is handed over by reference. Changing it before the synchronous call
        // returns could affect what that call sees.
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ø×Ë¶¢¼\u0099³\u0084\u0083\u0092×Wugay`FX]Q2\u001E-5\u0001-\u0015\u001B\näÏûïÏÃ", "¼\u009DxØuñ\u0085"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .___x_xx_x_xx__x___xxxxx(WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.____xx_x______xxx_x_xx__,
                __xxx__xx_x____xx__xx_, ____x_xx_xx__xx___xx_xx_)
            .______x_xxxx_x_xxxxxxx_("", ___x__xx__xx__x_x___x_)
            .______x_xxxx_x_xxxxxxx_("", __x__x__xxx_xxx__xx_xxxx)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u008Cosoy^Z^TKl## ", "ì[Oarô\u0014¿\u0018²(D"), _____________xxxx_xx____);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Sends a Guid and a long under empty names, with no validation of the long.
    /// </summary>
    public override ClientOperationResult ___x_xx___xxxx_xxx_xx_x_(Guid __x_xxxx__x______xx__xxx,
        long __xx__x__x__x_xx_x_x_x_x)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ûÊÄË¡¹\u009E¶\u0087\u008E\u008DÚµjbfpAKGOY\0&8=1\u0012>\r\u0015áÍõûêÄ", "ý+n\u0011"), ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_("", __x_xxxx__x______xx__xxx)
            .______x_xxxx_x_xxxxxxx_("", __xx__x__x__x_xx_x_x_x_x);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Sends a Guid, an int and a string, each under a helper-produced name.
    /// </summary>
    public override ClientOperationResult _____xx__xxxx_xxxxxxx__x(Guid _x_x_xx___x_xxxx___xx,
        int _x_xx__x_x__xxxxx_xxx__, string _xxx_xxx____x_xxxxx_xxxx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("", ____x_____x_xxx___x___x_._x______x__x__xxx__x_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u008Axfl_y", "¬k\u0096K ÁÞ"), _x_x_xx___x_xxxx___xx)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("DF@R(\t>-1\u0012", ""), _x_xx__x_x__xxxxx_xxx__)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("\u008F\u008DÅ", "«LÕ\u0015©yôçLìò"), _xxx_xxx____x_xxxxx_xxxx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// This request is created from a literal with no static second argument. It carries one Guid
    /// and returns _xxxx_x____x_xxxxx_x__xx.
    /// </summary>
    public override _xxxx_x____x_xxxxx_x__xx ____x____xx____x_xx____(Guid _xxx_x__x_xxx__x_x_xx_x_)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("éØÆÌÿÙ", "¦=\u0005±c"), _xxx_x__x_xxx__x_x_xx_x_);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <_xxxx_x____x_xxxxx_x__xx>(request);
    }

    /// <summary>
    /// Sends a single Guid under an empty name and returns the ClientOperationResult directly.
    /// </summary>
    public override ClientOperationResult _x___xxxx_x_xx______xx_(
        Guid ____xxxx_x_xx_x_xx___xx)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_("", ____xxxx_x_xx_x_xx___xx);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x<ClientOperationResult>(request);
    }

    /// <summary>
    /// Sends a Guid and a bool, both under helper-produced names, and returns a wrapped
    /// __x_x___x__x_x__x__x_x_x.
    /// </summary>
    public override
        ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.__x_x___x__x_x__x__x_x_x>
        __x__xx_xxx_x_x_x_x_xx_(Guid _xx_x_x_xx____xx____xx_,
            bool _x__xx_x__xx_____x_x___)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("A|RQKGp,-8;p \u0004\u001A\u001AîàêòÍÜÂÐ", ""))
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("#.0\u0006%\u0017", "Y\u0014\"ÀÉ6ª"), _xx_x_x_xx____xx____xx_)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("getk\\JDQU6\u000752:+\t\u0004)øæìÆòÍÅÆ", "»\u0011ö?"), _x__xx_x__xx_____x_x___);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__.__x_x___x__x_x__x__x_x_x>>(request);
    }

    public override 
        ClientValueResult<
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___._xx__xxxxxxxx_x_xxxxx___ >
        __xx___xxx__x__xxxxx_x__(
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxxxxxx__x___x_xxx__xxx _xxx__x______x__x_x__x__)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("§\u009Eq|tjSIJ]Xm\u000E5#\u001F\u0010\u0018\u001B\u001FïüæõüÐÎÖì°£¯¡¹ª\u0084\u0097\u0097", "!Ýs\u0082·Ð"))
            .______x_xxxx_x_xxxxxxx_("", _xxx__x______x__x_x__x__);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
                ._xx__xxxxxxxx_x_xxxxx___ >>(request);
    }

    public override 
        ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
            ._xx__xxxxxxxx_x_xxxxx___ > 
        __x_____x_x__x__x_x_x_(
            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxxxxxx__x___x_xxx__xxx _x_xx_x_xx_x_xxx___x_xx, bool _________x_xx_xxx_xx_x_x,
            bool _x__x__x_x_x_x_xx___x_x)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx(_x_x______x_x__x____x__("ÛêäëÁÙþÖ§®\u00ADú\u009B\u0086\u009E¤\u0096arz}yM^X[^2(0\u000E\u0012\r\u0011\u0003\u001BÌâõõ", "\u0088Ù×Nnmj7làÈNw©û"))
            .______x_xxxx_x_xxxxxxx_("", _x_xx_x_xx_x_xxx___x_xx)
            .______x_xxxx_x_xxxxxxx_("", _________x_xx_xxx_xx_x_x)
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("O^dZ+-\u0005'9\u0017\r\u0017\u001FÎîéóï", "XHP5I8¬\u007F\u001CÝ¡"), _x__x__x_x_x_x_xx___x_x);
        return _xx__xxx_x_____xxxxxx_._xxx_xxxxx_x__xx_x__x_xx
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
                ._xx__xxxxxxxx_x_xxxxx___ >>(request);
    }

    /// <summary>
    /// Sends one bool under a helper-produced name and returns the wrapped ___x______xx__x_xxxx__x
    /// from the synchronous path.
    /// </summary>
    public override ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
            .___x______xx__x_xxxx__x> 
        _x__xxx_x_x_xx__xx__(bool _xxx_xx_x_x_x__xxxx_x)
    {
        var request = _xx__xxx_x_____xxxxxx_._x__x__xxxxx_x_xx_xx_xxx("")
            .______x_xxxx_x_xxxxxxx_(_x_x______x_x__x____x__("qlgN@R4,", ""), _xxx_xx_x_x_x__xxxx_x);

        return _xx__xxx_x_____xxxxxx_._x_xx_x__x__x___xxx_x__x
            <ClientValueResult<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxx_____x_xx__xxx___
                .___x______xx__x_xxxx__x>>(request);
    }
}
