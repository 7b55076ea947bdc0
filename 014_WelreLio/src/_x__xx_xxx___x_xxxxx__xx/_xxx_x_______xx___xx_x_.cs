/*
 * Describes a source location as a small mutable value: a kind, an optional path string, optional
 * brain and source ids, and a flag. Instances come from private constructors reached through
 * static factories. Path-based factories combine parts with Path.Combine. Source-based factories
 * copy ids and location from an attachment or from raw Guids, and FromItem copies only the ids
 * from an item reference. A set of static presets share one kind and differ by decoded location
 * string. A failed path combination is logged and yields Empty, so callers test results against
 * Empty.
 */
using System;
using System.IO;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public struct _xxx_x_______xx___xx_x_
{
    /// <summary>
    /// Created during static initialization, before the presets, and used only by CreateFromPath to
    /// report failed path combinations.
    /// </summary>
    private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger =
        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(
            DecodeString("", "\u0015ÌÃ'\u0010!íd"));

    /// <summary>
    /// default(...) skips the constructors: Kind takes the enum's zero value, Location and both ids
    /// are null and IsFlagged is false.
    /// </summary>
    public static readonly _xxx_x_______xx___xx_x_ Empty = default(_xxx_x_______xx___xx_x_);

    /// <summary>
    /// Each preset uses the two-argument constructor, so its ids are null, it is not flagged, and
    /// its Location is the decoded string.
    /// </summary>
    public static readonly _xxx_x_______xx___xx_x_ _x_x___xx_xxxx__x__x___x =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("\u001F:<\"\u0015\u000F\u001C\u0012\u00ADÉþêú\u0088ÿÑÈ\u00AD¼¢´»\u0096Âº\u0099mgc9JDK\u001DJ//", "K\u00AD\u0011AÐn\u000C"));

    public static readonly _xxx_x_______xx___xx_x_ _xxxx___x__x__xx____x_xx =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("ÆñÅåÜÔÕ\u00ADä\u0092·\u00AD\u0083Ã¦\u009Epedj|C^\u001Ar!&>$p(\r\u001A\u0016¯øáñ", ""));

    public static readonly _xxx_x_______xx___xx_x_ _xx_x_xx_x_x_x____xxx_x =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("", ""));

    public static readonly _xxx_x_______xx___xx_x_ __xx___xx__x_xxxx_xxxxx_ =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("bU!\t 8\t\t@6\u0013ñï¿ÊúÕÂÁÉ¡¬£ù\u0097\u0086\u0083\u009D\u0089,\\b{0UBT", "ldôp\u008B\u0013MJì"));

    public static readonly _xxx_x_______xx___xx_x_ _x_x___xxx___x_xxx_____x =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("gR$\n=74\nE1\u0016òâ\u00A0ÇùÐÅÄÊÜ£¾ú\u0092\u0081\u0086\u009E\u0084Ð@bx\u007FG[\u001EGP\"", "ªã¢\u0002\u0014ú.èÏ\u0083OÑ\u00AD"));

    public static readonly _xxx_x_______xx___xx_x_ __xx_xx__x_xxx___x_x____ =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("©miQh@AA\u0018~+97w2\u0002\u001D\u001A\tñéôë±ïÎÛÕ±ç\u0095¯ª\u0080\u009E\u009D\u009BnOy{{\u000B\\]]", "¶G°OÆ\u0082\u000B)î®aL±¾¢"));

    public static readonly _xxx_x_______xx___xx_x_ ___xx__x_xx_x___xxxx_x =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("fQ%\u0005<45\rD2\u0017\rã£ÆþÑÆÅÅÝ\u00A0¿ý\u0093\u0082\u0087\u0081\u0085ÓU`ryD@@ZY!9|)\u000E\0", ""));

    public static readonly _xxx_x_______xx___xx_x_ _xxxxx__xx__xx_xx____ =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("", ""));

    public static readonly _xxx_x_______xx___xx_x_ ____xxx__xxxx_xxx__x____ =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("j-)\u0011(\0\u0001\u0001X>ëù÷·òÂÝÚÉ±©´«ñ¯\u008E\u009B\u0095p$YylhB@^1g 99", "Ï3\u0092¨þ\u0099½4"));

    public static readonly _xxx_x_______xx___xx_x_ __xx______xx___xxx__x_ =
        new _xxx_x_______xx___xx_x_(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_xxxxxx_x_x_x__x__,
            DecodeString("ßúüâÕÏÜÒí\u0089¾ªºÈ¿\u0091\u0088l\u007Fc{zU\u0003}X-'#y\u0016\u0004\u001F6\u000Cäæû¸íÊÌ", "®A {o"));

    public bool IsSpecialKind
    {
        // Compares against one kind that no factory or preset here passes to a constructor.
        get { return Kind == _xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___._xxxx_x______x_x___xx_; }
    }

    /// <summary>
    /// Every constructor sets this false; it changes only through the setter.
    /// </summary>
    public bool IsFlagged { get; set; }

    public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___ Kind { get; set; }

    public string Location { get; set; }

    public Guid? BrainId { get; set; }

    public Guid? SourceId { get; set; }

    private _xxx_x_______xx___xx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___ kind, string value)
    {
        // Path-style constructor: ids are cleared to null, so the value carries only a kind and a
        // location.
        Kind = kind;
        Location = value;
        BrainId = null;
        SourceId = null;
        IsFlagged = false;
    }

    private _xxx_x_______xx___xx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___ kind, Guid brainId, Guid sourceId, string location)
    {
        Kind = kind;
        Location = location;
        BrainId = brainId;
        SourceId = sourceId;
        IsFlagged = false;
    }

    private _xxx_x_______xx___xx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx_x_xxxxxxx__x_x_ reference)
    {
        // Item references get a fixed kind and keep only their ids; reference.Location is not
        // copied, and Location stays null.
        Kind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___._x__xx____x___x_xx__xx_;
        Location = null;
        BrainId = reference.BrainId;
        SourceId = reference.Id;
        IsFlagged = false;
    }

    public static _xxx_x_______xx___xx_x_ FromPathParts(params string[] paths)
    {
        // Same as FromAlternatePathParts except for the kind stored with the combined path.
        return CreateFromPath(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__xxxx_x_xx__x__x__x, paths);
    }

    public static _xxx_x_______xx___xx_x_ FromSource(WelreLio.Core.Model.Attachment source)
    {
        // Unpacks the attachment and reuses the Guid overload, so both overloads yield the same
        // kind.
        return FromSource(source.BrainId, source.SourceId, source.Location);
    }

    public static _xxx_x_______xx___xx_x_ FromSource(Guid brainId, Guid sourceId,
        string location)
    {
        return new _xxx_x_______xx___xx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__xx__x__x_xx_x__xx_, brainId, sourceId, location);
    }

    public static _xxx_x_______xx___xx_x_ FromSecondarySource(WelreLio.Core.Model.Attachment source)
    {
        // Differs from FromSource(Attachment) only in the kind it stores.
        return new _xxx_x_______xx___xx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__x_x_x_x_xxxxxxx_xxxxx_, source.BrainId, source.SourceId,
            source.Location);
    }

    public static _xxx_x_______xx___xx_x_ FromAlternatePathParts(params string[] paths)
    {
        return CreateFromPath(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.__xx__x__x__x_____x_x_x, paths);
    }

    private static string DecodeString(string encoded, string key)
    {
        // Only key[0] to key[3] count; their sum seeds a mask that grows by 7 per position and is
        // reduced mod 255, and because XOR undoes itself the same call restores the original text.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }

    private static _xxx_x_______xx___xx_x_ CreateFromPath(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___ kind, string[] paths)
    {
        try
        {
            // Path.Combine throws ArgumentNullException, a subclass of ArgumentException, when the
            // array or any part is null, so the catch below also covers null input; a rooted later
            // part drops the earlier ones, so parts "a" and "/b" give "/b".
            string text = Path.Combine(paths);
            return new _xxx_x_______xx___xx_x_(kind, text);
        }
        catch (ArgumentException ex)
        {
            // Builds the message from decoded text, the parts joined by a decoded separator, and
            // the exception text, then passes it with a fixed 79 to the logger.
            Logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("mWUX4?;6\u000EG\r\u0014\täâå¸ùÉß\u0094\u0093å", "\u0015\"zvL½\u000C"), string.Join(DecodeString("\u0014\u0016ao", "Æ\u001Eð]TZä\u009F\n"), paths), DecodeString("²Ñ", "zãlåÅ=úa\u0089\u0094"), $"{ex}"), Array.Empty<object>()), 79);
            // Failure is signalled by returning Empty rather than rethrowing, so the caller gets
            // Kind's zero value and a null Location.
            return Empty;
        }
    }

    public static _xxx_x_______xx___xx_x_ FromItem(WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx_x_xxxxxxx__x_x_ reference)
    {
        // Wraps the item-reference constructor; see its note on the dropped Location.
        return new _xxx_x_______xx___xx_x_(reference);
    }
}
