/*
 * Builds the fixed records tied to one source Guid: a brain record, a system entity, and four
 * pairs of text field definitions and field values, each pair with its own constant UTC timestamp.
 * Every Guid comes from _xx__x___xxxx____x__x_x_ on __x___xxxx___xxx_x_x__x_, which takes a Guid
 * and a string. The source id and BrainIdSalt give the brain id, and the brain id with a per-pair
 * string gives each definition, value and entity id. The static strings are set in textual order
 * before first use, and callers pass only the source Guid.
 */
using System;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public static class SystemEntityFactory
{
    /// <summary>
    /// Used as both creation and modification time of the first pair. DateTimeKind.Utc keeps it
    /// from being read as local time.
    /// </summary>
    private static readonly DateTime Created2022 = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Combined with the brain id for the first pair's definition id. CreateFieldValue2022 repeats
    /// that combination so the value points at the definition.
    /// </summary>
    private static readonly string FieldDefinitionSalt2022 = Unscramble(
        "\u0097\u0091ekj8xFLXVV2$;5\u0011G\0\u0005\u001BãéáÿÏËÊÅ\u0093±¸·«Í\u0094\u008B\u0081\u0088meuj", "\u0091`(×·\u009C\"");

    /// <summary>
    /// Combined with the brain id by GetFieldValueId2022 to give the first pair's value id.
    /// </summary>
    private static readonly string FieldValueSalt2022 = Unscramble(
        "53\u0004\u0004\u000B[\u000BåççüÓ\u0089ÞÇÙ¥¯£½±\u0085\u0088\u0087Õvytj2UH@O+'7$", "");

    private static readonly DateTime Created2020 = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Combined with the brain id for the second pair's definition id, in both
    /// CreateFieldDefinition2020 and CreateFieldValue2020.
    /// </summary>
    private static readonly string FieldDefinitionSalt2020 = Unscramble(
        "çáêúù\u0089Ï×ß©©§¡µ\u008C\u0084\u0082ÖpuksyQO_[Z5c<2\u0006\r\u0015\u0019SçþòóÏÛ",
        "v³Î\u0088\u008EíuÆ¡Â");

    /// <summary>
    /// Combined with the brain id by GetFieldValueId2020.
    /// </summary>
    private static readonly string FieldValueSalt2020 = Unscramble(
        "\u0010\u0014áçö´ÖÆÂÀÙ°ä¡ªº\u0080\u0088\u0086\u009Emitk1NDP_''}5,\u0004\u0005\u001D\t", "");

    private static readonly DateTime Created2021 = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Combined with the brain id for the third pair's definition id, in both the definition and
    /// the value factory.
    /// </summary>
    private static readonly string FieldDefinitionSalt2021 = Unscramble(
        "\u009Eibbq1GOWQQ/9=4\u000C\u001A^\u0007\u000CàêöèÄÆÌÓÎê¨§ª\u0094\u0088\u0083Ø\u008Cmea",
        "P\u0014\u0016~ãädËºx");

    /// <summary>
    /// Combined with the brain id by GetFieldValueId2021.
    /// </summary>
    private static readonly string FieldValueSalt2021 = Unscramble(
        "_)\"\"1q\u0015\u000B\u001D\r\u001Aõ£äéÇÏÕÅÛ«¯¶©Ï\u008B\u009A\u0085\u0089ja>jHF\\",
        "©¼Ùø0\u0018Iô¿g.ïá\u0099\u000B");

    private static readonly DateTime Created2023 = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Used for the fourth pair by CreateFieldDefinition2023, CreateFieldValue2023 and
    /// GetFieldValueId2023.
    /// </summary>
    private static readonly string FieldSalt2023 = Unscramble(
        "îæóñÀ\u0086ÄØ¬²«¦ò\u0093\u0098\u0094\u009Eeuk{\u007FFY\u001F[J59;6O\u000B\u0002\u0016\u0017ë¡àÿÕÜÆØÚ·", "");

    /// <summary>
    /// Root string: every other Guid here is built from the brain id that this string forms with
    /// the source id.
    /// </summary>
    private static readonly string BrainIdSalt = Unscramble("", "Üc\u009Edã\u0005q");

    /// <summary>
    /// Passed to the _xx_xxx_x_xxxxxxx__x_x_ factory and combined with the brain id in
    /// GetSystemEntityId.
    /// </summary>
    private static readonly string SystemEntitySalt = Unscramble("", "");

    /// <summary>
    /// Repeats GetBrainId's exact expression and compares. A match requires the combining call to
    /// return the same Guid for the same inputs.
    /// </summary>
    public static bool IsBrainId(Guid brainId, Guid sourceId) =>
        brainId == __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(sourceId, BrainIdSalt);

    /// <summary>
    /// Passes the brain id as the second argument and a Guid built from it as the first. The third
    /// argument is the same static member CreateSystemEntity uses for its timestamps.
    /// </summary>
    public static __x_x_xx___xxxx_x_x_x_x CreateBrainRecord(Guid sourceId)
    {
        var id = GetBrainId(sourceId);
        return __x_x_xx___xxxx_x_x_x_x.__x____x_xxx_xx_x__x__(
            __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(id, Unscramble("", "")),
            id,
            ____xxxxxx_x__xx________.___x__xxxx__xxxx___xx___);
    }

    /// <summary>
    /// Builds the first pair's text definition. Its Id equals the FieldDefinitionId that
    /// CreateFieldValue2022 computes for the same source id. Name is unscrambled again on every
    /// call.
    /// </summary>
    public static __xx__x_x_xx_x_x___x_x__ CreateFieldDefinition2022(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        var fielddefinitionid = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldDefinitionSalt2022);
        return new __xx__x_x_xx_x_x___x_x__
        {
            Id = fielddefinitionid,
            BrainId = brainid,
            CreationDateTime = Created2022,
            ModificationDateTime = Created2022,
            DataType = _xx__xx_xx_xx_x_x_xxxxx.Text,
            Name = Unscramble("", "\u001BèU\u0083åî\u0082×")
        };
    }

    /// <summary>
    /// Builds the first pair's value. Id comes from GetFieldValueId2022, SourceId is the brain id
    /// itself, and TextValue starts empty, so repeated calls with one source id give equal
    /// contents.
    /// </summary>
    public static ____xx______x_xxxxx____ CreateFieldValue2022(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        return new ____xx______x_xxxxx____
        {
            Id = GetFieldValueId2022(sourceId),
            BrainId = brainid,
            CreationDateTime = Created2022,
            ModificationDateTime = Created2022,
            FieldDefinitionId = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldDefinitionSalt2022),
            SourceId = brainid,
            SourceType = ____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x.___x__xxx_x_______xx___,
            TextValue = ""
        };
    }

    public static Guid GetFieldValueId2022(Guid sourceId)
    {
        // Computing the brain id first means value ids differ per brain even though the string is
        // shared.
        var id = GetBrainId(sourceId);
        return __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(id, FieldValueSalt2022);
    }

    /// <summary>
    /// Starts from the object the _xx_xxx_x_xxxxxxx__x_x_ factory returns, then overwrites Id,
    /// BrainId and both timestamps. Kind is set to System, so the result depends only on sourceId.
    /// </summary>
    public static _xx_xxx_x_xxxxxxx__x_x_ CreateSystemEntity(Guid sourceId)
    {
        var brainentity = _xx_xxx_x_xxxxxxx__x_x_.__x___xx_xxx__________(SystemEntitySalt);
        brainentity.Id = GetSystemEntityId(sourceId);
        brainentity.CreationDateTime = ____xxxxxx_x__xx________.___x__xxxx__xxxx___xx___;
        brainentity.ModificationDateTime = ____xxxxxx_x__xx________.___x__xxxx__xxxx___xx___;
        brainentity.BrainId = GetBrainId(sourceId);
        brainentity.Kind = ___x_xxxx_x_xx_xx__x____.System;
        // Attaches a new nested object built from fixed arguments (empty string, zeros, two false
        // flags, null), the same on every call.
        brainentity._x__xxxxxxx_xx_xx_x_x_x = new _xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xx___xx__x___xxx_x__(
            __xxx_x__x_xx___xxx_x___._x____xx__xxx___x_xx_x,
            "",
            0,
            false,
            false,
            0,
            null);
        return brainentity;
    }

    /// <summary>
    /// The first step of every derivation in this class; IsBrainId repeats this expression.
    /// </summary>
    public static Guid GetBrainId(Guid sourceId) =>
        __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(sourceId, BrainIdSalt);

    /// <summary>
    /// Works in two steps: source id to brain id, then brain id with SystemEntitySalt.
    /// </summary>
    public static Guid GetSystemEntityId(Guid sourceId) =>
        __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(GetBrainId(sourceId), SystemEntitySalt);

    /// <summary>
    /// Second pair's definition: same shape as the first pair, with its own string, timestamp and
    /// Name.
    /// </summary>
    public static __xx__x_x_xx_x_x___x_x__ CreateFieldDefinition2020(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        var fielddefinitionid = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldDefinitionSalt2020);

        return new __xx__x_x_xx_x_x___x_x__
        {
            Id = fielddefinitionid,
            BrainId = brainid,
            CreationDateTime = Created2020,
            ModificationDateTime = Created2020,
            DataType = _xx__xx_xx_xx_x_x_xxxxx.Text,
            Name = Unscramble("u~v|DZJX^!8|1\t\u0003\n\u0010\u0012®èãùöÈÞ", "\u008BmS¸\u0087ìÕ")
        };
    }

    /// <summary>
    /// Second pair's value: FieldDefinitionId repeats CreateFieldDefinition2020's Id expression to
    /// link the two.
    /// </summary>
    public static ____xx______x_xxxxx____ CreateFieldValue2020(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        return new ____xx______x_xxxxx____
        {
            Id = GetFieldValueId2020(sourceId),
            BrainId = brainid,
            CreationDateTime = Created2020,
            ModificationDateTime = Created2020,
            FieldDefinitionId = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldDefinitionSalt2020),
            SourceId = brainid,
            SourceType = ____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x.___x__xxx_x_______xx___,
            TextValue = ""
        };
    }

    /// <summary>
    /// Source id to brain id, then combined with FieldValueSalt2020.
    /// </summary>
    public static Guid GetFieldValueId2020(Guid sourceId) =>
        __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(GetBrainId(sourceId), FieldValueSalt2020);

    /// <summary>
    /// Third pair's definition, built the same way with FieldDefinitionSalt2021.
    /// </summary>
    public static __xx__x_x_xx_x_x___x_x__ CreateFieldDefinition2021(
        Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        var fielddefinitionid = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldDefinitionSalt2021);
        return new __xx__x_x_xx_x_x___x_x__
        {
            Id = fielddefinitionid,
            BrainId = brainid,
            CreationDateTime = Created2021,
            ModificationDateTime = Created2021,
            DataType = _xx__xx_xx_xx_x_x_xxxxx.Text,
            Name = Unscramble("\u0003\u0008äîêäøÊÈ×Êî¤»¦¨\u008C\u0087Ü\u0088ii}", "HON\u008DÅà")
        };
    }

    /// <summary>
    /// Third pair's value, linked to the definition through the shared FieldDefinitionSalt2021
    /// combination.
    /// </summary>
    public static ____xx______x_xxxxx____ CreateFieldValue2021(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        return new ____xx______x_xxxxx____
        {
            Id = GetFieldValueId2021(sourceId),
            BrainId = brainid,
            CreationDateTime = Created2021,
            ModificationDateTime = Created2021,
            FieldDefinitionId =
                __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid,
                    FieldDefinitionSalt2021),
            SourceId = brainid,
            SourceType = ____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x.___x__xxx_x_______xx___,
            TextValue = ""
        };
    }

    /// <summary>
    /// Source id to brain id, then combined with FieldValueSalt2021.
    /// </summary>
    public static Guid GetFieldValueId2021(Guid sourceId) =>
        __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(GetBrainId(sourceId), FieldValueSalt2021);

    /// <summary>
    /// Fourth pair's definition, with Id built from FieldSalt2023.
    /// </summary>
    public static __xx__x_x_xx_x_x___x_x__ CreateFieldDefinition2023(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        var fielddefinitionid = __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldSalt2023);
        return new __xx__x_x_xx_x_x___x_x__
        {
            Id = fielddefinitionid,
            BrainId = brainid,
            CreationDateTime = Created2023,
            ModificationDateTime = Created2023,
            DataType = _xx__xx_xx_xx_x_x_xxxxx.Text,
            Name = Unscramble("", "¿ÊJ×\u008DªcÃ¹}\u001C")
        };
    }

    /// <summary>
    /// Fourth pair's value: Id comes from GetFieldValueId2023, and FieldDefinitionId repeats the
    /// definition's Id expression.
    /// </summary>
    public static ____xx______x_xxxxx____ CreateFieldValue2023(Guid sourceId)
    {
        var brainid = GetBrainId(sourceId);
        return new ____xx______x_xxxxx____
        {
            Id = GetFieldValueId2023(sourceId),
            BrainId = brainid,
            CreationDateTime = Created2023,
            ModificationDateTime = Created2023,
            FieldDefinitionId =
                __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(brainid, FieldSalt2023),
            SourceId = brainid,
            SourceType = ____xx______x_xxxxx____._xx_xxxx_xxxx__x_x_x.___x__xxx_x_______xx___,
            TextValue = ""
        };
    }

    /// <summary>
    /// Source id to brain id, then combined with FieldSalt2023.
    /// </summary>
    public static Guid GetFieldValueId2023(Guid sourceId) =>
        __x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(GetBrainId(sourceId), FieldSalt2023);

    /// <summary>
    /// Same transform as in PasswordProtectedKey: a key from the first four characters of keyText,
    /// then each character XORed with (key + 7i) % 255.
    /// </summary>
    private static string Unscramble(string text, string keyText)
    {
        var key = (char)(keyText[0] + keyText[1] + keyText[2] +
                         keyText[3]);

        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }
}
