/*
 * Describes where a resource lives as a value type that carries a kind plus either a path string
 * or a pair of ids with an optional location. The static factories choose the kind and the private
 * constructor. The path factories join their parts with Path.Combine and return Empty, after
 * logging, when that join throws ArgumentException. The built-in entries and the logger name are
 * built once, at type initialization, through Decode.
 */
using System;
using System.IO;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace WelreLio._xx__xx___xxxx_x___x____;

public struct ResourceLocation
{
    private static readonly ILogger Logger = ____x_xxx__xx_x___xxx_x.GetLogger(Decode("", ""));
    /// <summary>
    /// Left as the struct default: the Kind member with value zero, a null Location, null ids and
    /// IsMarked false.
    /// </summary>
    public static readonly ResourceLocation Empty;
    /// <summary>
    /// Each built-in entry uses the same kind and holds only a decoded path string, with no ids.
    /// </summary>
    public static readonly ResourceLocation BuiltIn1 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("FqEe\\TU-d\u00127-\u0003C&\u001EñæååýÀß\u009Dó¢§¡¥ó°\u008A\u0095×qfh", "½\u001C:ý*"));
    public static readonly ResourceLocation BuiltIn2 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("ÍÈÂìÇÝª¤ÿ\u009B°\u0094\u0088Ú©fy~mmEHG\u0015\u000B*?9-K!\u0012\u0013í¦ÿøú", ""));
    public static readonly ResourceLocation BuiltIn3 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("Cv@nA[(&a\u00152\u0016\u000E\\+åôáàîÀÏÂ\u0096ö¥¢º¨Ì¤\u0085\u009B\u008Ao}x~d@\\Rj<<6)O\u0018\u0001\u0011", "¬z%Ê\u008BVÌ"));
    public static readonly ResourceLocation BuiltIn4 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("", "òªñÙö\u0008\u0088"));
    public static readonly ResourceLocation BuiltIn5 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("ÜçóßÖÊÛ×î\u0084¡§¹Í¸\u0094\u008Bor|vyP\u0004x[P(>z\u001D\r\u0005\u0014\u0012\u000C«üýý", ""));
    public static readonly ResourceLocation BuiltIn6 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("\u0016!5\u0015,\u0004\u0005\u001DTÂçýó³öÎÁÖµµ\u00AD°¯Í£\u0092\u0097nt PdWOCV^*\u000B=7\u0007G\0\u0019\u0019", "öªé¶?¸K@Ã¾\u008B"));
    public static readonly ResourceLocation BuiltIn7 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕ@ec}1tHGT7;32-K%\u0010\u0015ïû¡ÆñÅÈ×Ñ¯«ª°®Í\u009A\u009F\u009F", ""));
    public static readonly ResourceLocation BuiltIn8 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("ÂõÁéÀØ©©à\u0096³\u0091\u008Fßªeta`n@OB\u0016v%\":(L \u0003'\u000CìúòîÄ\u0086ßØÚ", "i¶à\u0095wö2\u007F"));
    public static readonly ResourceLocation BuiltIn9 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("\u001A=9!\u0018\u0010\u0011\u0011¨ÎûéÇ\u0087âÒÍª¹¡¹\u0084\u009BÁ¿\u009Ejb`4iI\\xR0.!w\u0010\t\t", "G])\u0080\u0014ì"));
    public static readonly ResourceLocation BuiltIn10 = new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.______x_xxxxx_x_____xxxx, Decode("@sGkBVW+b\u00105\u0013\rA$\u0018÷äçëÃÂÝ\u009Bõ\u00A0¥¿«ñ®\u008C\u0087¾uo\u007Fl1VCS", "@T\u0095é\u0014ç"));

    /// <summary>
    /// True only when Kind equals this one member; the other fields are not checked.
    /// </summary>
    public bool IsPrimaryKind => Kind == __xx_xx__xxx_x___x_xxx_x._x_x____x___x_______xxxx;

    public bool IsMarked { get; set; }

    public __xx_xx__xxx_x___x_xxx_x Kind { get; set; }

    public string Location { get; set; }

    public Guid? BrainId { get; set; }

    public Guid? ItemId { get; set; }

    /// <summary>
    /// The parts are joined in order, and a rooted later part drops the earlier ones. For example,
    /// on Unix ("a", "/b") gives "/b".
    /// </summary>
    public static ResourceLocation FromPath(params string[] parts)
    {
        return CreateFromPathParts(__xx_xx__xxx_x___x_xxx_x._xx_xxxx_x___x__x_x_x___, parts);
    }

    public static ResourceLocation FromSource(_____xx_xx_xxx___xx_x source)
    {
        return FromSource(source.BrainId, source.SourceId, source.Location);
    }

    /// <summary>
    /// The source id is stored in ItemId, so source and item locations share that property.
    /// </summary>
    public static ResourceLocation FromSource(Guid brainId, Guid sourceId, string location)
    {
        return new ResourceLocation(__xx_xx__xxx_x___x_xxx_x._xxxx___xxxxx_x___x____x, brainId, sourceId, location);
    }

    /// <summary>
    /// Each character is XORed with (c + i * 7) % 255, where c is the sum of the first four key
    /// characters wrapped to a char. If c is 10, indexes 0, 1 and 2 are XORed with 10, 17 and 24.
    /// Applying the same key twice restores the input.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    /// <summary>
    /// Takes the same three values as FromSource but tags them with a different kind.
    /// </summary>
    public static ResourceLocation FromSourceAlternate(_____xx_xx_xxx___xx_x source)
    {
        return new ResourceLocation(__xx_xx__xxx_x___x_xxx_x.____xxx__xx_xxxx_xx__, source.BrainId, source.SourceId, source.Location);
    }

    public static ResourceLocation FromAlternatePath(params string[] parts)
    {
        return CreateFromPathParts(__xx_xx__xxx_x___x_xxx_x.____xx__xx_x__xx_x_x_x_x, parts);
    }

    /// <summary>
    /// A null parts array or a null element makes Path.Combine throw ArgumentNullException, which
    /// is an ArgumentException, so it lands in the catch as well.
    /// </summary>
    private static ResourceLocation CreateFromPathParts(__xx_xx__xxx_x___x_xxx_x kind, string[] parts)
    {
        try
        {
            string path = Path.Combine(parts);
            return new ResourceLocation(kind, path);
        }
        catch (ArgumentException value)
        {
            // The message holds the joined parts and the exception text and takes no format
            // arguments.
            Logger.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(Decode("", "íÊîuj«BÃ\u008D\u0091±Ü"), string.Join(Decode("W[^¢", "3V\u0085aù"), parts), Decode("srXI", "DFåã"), $"{value}"), Array.Empty<object>()), 79);
            // Callers get Empty instead of an exception, so they must compare against it to detect
            // a bad path.
            return Empty;
        }
    }

    /// <summary>
    /// The result has a null Location and takes BrainId and Id from the item.
    /// </summary>
    public static ResourceLocation FromItem(_xx__x_x_x_x___xx__ item)
    {
        return new ResourceLocation(item);
    }

    private ResourceLocation(__xx_xx__xxx_x___x_xxx_x kind, string value)
    {
        Kind = kind;
        Location = value;
        // A struct constructor must assign every auto-property, so unused ids are set explicitly
        // to null.
        BrainId = default(Guid?);
        ItemId = default(Guid?);
        IsMarked = false;
    }

    private ResourceLocation(__xx_xx__xxx_x___x_xxx_x kind, Guid brainId, Guid itemId, string location)
    {
        Kind = kind;
        Location = location;
        BrainId = brainId;
        ItemId = itemId;
        IsMarked = false;
    }

    private ResourceLocation(_xx__x_x_x_x___xx__ item)
    {
        Kind = __xx_xx__xxx_x___x_xxx_x._xx__x__xxx__xxx_x____;
        Location = null;
        BrainId = item.BrainId;
        ItemId = item.Id;
        IsMarked = false;
    }
}
