/*
 * Holds a set of settings values as an immutable record that Newtonsoft.Json reads and writes
 * under the fixed key names given in the JsonProperty attributes, so renaming a property leaves
 * stored JSON readable while changing a key string does not. Property initializers supply the
 * defaults for keys missing from stored JSON. The second constructor copies values in from another
 * settings type, and the clone method copies them back out, pairing the same members in the same
 * order. Both conversions rebuild the dictionary and list, so the two objects never hold the same
 * collection instances.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

/// <summary>
/// A `with` expression on this record copies property references, so a copy made that way shares
/// the dictionary and list with its source, unlike the constructor and clone method below, which
/// build new ones.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// Written as the enum member's name, such as "English", rather than its number, so reordering
    /// the enum's members does not change what stored JSON means; the same converter turns the name
    /// back into the value on read.
    /// </summary>
    [JsonProperty("LanguageSelectionString")]
    [JsonConverter(typeof(StringEnumConverter))]
    public _x_xx__xxxx_x___x__x__ _xx_____x_x___x________x { get; init; } =
        _x_xx__xxxx_x___x__x__.English;

    /// <summary>
    /// Uses the same default and string conversion as LanguageSelectionString but is stored under
    /// its own key, so the two values can differ.
    /// </summary>
    [JsonProperty("AiGenerationLanguage")]
    [JsonConverter(typeof(StringEnumConverter))]
    public _x_xx__xxxx_x___x__x__ __x_xxxx__x_x____x____x_ { get; init; } =
        _x_xx__xxxx_x___x__x__.English;

    [JsonProperty("AutoDetectLanguage")]
    public bool __x_x__x_xxx____x____x { get; init; } = true;

    /// <summary>
    /// Defaults to a new instance, so JSON that lacks this key still leaves a non-null object here.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord _xx__________x_xx__ { get; init; } = new();

    #region Settings

    /// <summary>
    /// Has no initializer, so JSON without this key leaves the enum's value 0. The same holds for
    /// the other enum settings without initializers, and the bool settings without one default to
    /// false.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public _x_xxxxxx_x_x_x_xxx___ _xx_xxx__x___x_xx_x_x_x { get; init; }

    [JsonProperty("EnableSpellcheck")] public bool _x_xxxxxx_x__x__x__xxx { get; init; }

    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool _____xx__x__x_x____x___x { get; init; }

    [JsonProperty("ActivateLastCreatedThought")]
    public bool __x___xx__xxxx__xx__xxxx { get; init; }

    [JsonProperty("DefaultEditMode")]
    public _xx_xx_xx_xxx_xx__x_x___ _xxxx__xx_____xxxx_xx_x { get; init; }

    [JsonProperty("UseCustomDateTimeFormat")]
    public bool __xx____xx__x_xxx_____ { get; init; }

    /// <summary>
    /// Default is a .NET custom format. M and d have no leading zeros, yyyy is a four-digit year, h
    /// is a 12-hour clock and tt is the culture's AM/PM designator.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string __x_x___x_xxx__x_x_x__x { get; init; } = "M/d/yyyy h:mm:ss tt";

    #region commands settings

    [JsonProperty("IncludeTitle")]
    public bool __x_xxx__x___x_xx_x__xx_ { get; init; }

    [JsonProperty("IncludeLabel")]
    public bool _x___xx_____xx_xxx__x_xx { get; init; }

    [JsonProperty("ShowThoughtDetailsSection")]
    public bool __x_xx_x__x_x_x_x_x_____ { get; init; }

    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool _x_____x_x_x__xxxxxxx__ { get; init; }

    [JsonProperty("IncludeLinksAndMentions")]
    public bool __xx_x_xxxx_xxx_x__x__xx { get; init; }

    [JsonProperty("IncludeAttachments")]
    public bool ___x_xxx__x___xx_xxxx_xx { get; init; }

    #endregion

    #region PDF export

    [JsonProperty("PreventWidowsAndOrphans")]
    public bool ___x_x_x_xxxx_x__x_x___x { get; init; }

    [JsonProperty("PreventOrphanHeaders")]
    public bool ______xxxx_x__x_x_x__xx { get; init; }

    #endregion

    #region paste without formatting

    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool ___x___x_xx_xxxx__xx___x { get; init; }

    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool _x_xxx_x__xxxxx_x__x_x_x { get; init; }

    #endregion

    #region Brains list filters

    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool __x____xxx__x_x_x__xx_x_ { get; init; }

    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool _x_____x___x_x______xx { get; init; }

    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool __x___x_xxx_xx___xx_x__x { get; init; }

    [JsonProperty("HideUserBrainsSearchResults")]
    public bool _xx_x_x______xx_xx_xxx { get; init; }

    #endregion

    [JsonProperty("BrainsListSortOption")]
    public ___xx_x_xx__x__xxxx___x_ _x_x_xxxx_xx_x__x__ { get; init; }

    #region brains list additional settings

    [JsonProperty("BrainsListGroupOption")]
    public ____x____x__x_x_x_xx_ __x__x_xxx_xxx_xxx___x { get; init; }

    /// <summary>
    /// Typed read-only but initialized with a mutable Dictionary. Record equality compares this
    /// reference, not the entries, so two records with equal contents but separate dictionaries are
    /// not equal.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> _x_xxxx_x_x_x___xxx_xx_x { get; init; } =
        new Dictionary<Guid, DateTime>();

    /// <summary>
    /// As with the dictionary above, equality compares the list reference rather than its items.
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> _x__xxxx___x_xxx_xx_xx_x { get; init; } = new List<Guid>();

    #endregion

    #endregion

    #region ctors

    /// <summary>
    /// Newtonsoft uses this public parameterless constructor when deserializing, then sets the keys
    /// present in the JSON through the init accessors; absent keys keep their initializer values.
    /// </summary>
    public UserSettingsRecord() { }

    /// <summary>
    /// A null argument throws NullReferenceException at the first member read. Each assignment
    /// mirrors one in the clone method, so adding a setting means adding the property and a line in
    /// both places.
    /// </summary>
    public UserSettingsRecord(_xx___x__xx__x__x_____xx __xxxxxxx_x_x___xx_xx)
    {
        _xx_____x_x___x________x = __xxxxxxx_x_x___xx_xx.___xxx_x_xxx_____x_x__x;
        __x_xxxx__x_x____x____x_ = __xxxxxxx_x_x___xx_xx._xx____xxx_x__xx_xx_xx_;
        __x_x__x_xxx____x____x = __xxxxxxx_x_x___xx_xx._x___x_x_xx_xx_x__x_x_xx;
        // Built through that type's constructor from the source's member rather than assigned, so
        // this record gets its own instance.
        _xx__________x_xx__ = new(__xxxxxxx_x_x___xx_xx._x_xxxx_x__xx_x_x_x_xx_);

        _xx_xxx__x___x_xx_x_x_x = __xxxxxxx_x_x___xx_xx.___x_xx_x__x_x____x__xxx;
        _x_xxxxxx_x__x__x__xxx = __xxxxxxx_x_x___xx_xx.________xxxx__xxxxxxxx;
        _____xx__x__x_x____x___x = __xxxxxxx_x_x___xx_xx.__xx__xx_x_____xxx__;
        __x___xx__xxxx__xx__xxxx = __xxxxxxx_x_x___xx_xx._x__x__x_x___x____x__xx_;
        _xxxx__xx_____xxxx_xx_x = __xxxxxxx_x_x___xx_xx.____x___xxx_x__xx__x__;

        __xx____xx__x_xxx_____ = __xxxxxxx_x_x___xx_xx.__x_x_x_xxxxx_x_x_x____;

        __x_x___x_xxx__x_x_x__x = __xxxxxxx_x_x___xx_xx.___x__x____xxx_x_xxxxx_x;

        __x_xxx__x___x_xx_x__xx_ = __xxxxxxx_x_x___xx_xx.__xxxx___x_x_x___x_____x;
        _x___xx_____xx_xxx__x_xx = __xxxxxxx_x_x___xx_xx.__xx__x_x_x__x_x__x____;
        __x_xx_x__x_x_x_x_x_____ = __xxxxxxx_x_x___xx_xx._xxxxx___xxx_xx_xx_x__x_;
        _x_____x_x_x__xxxxxxx__ = __xxxxxxx_x_x___xx_xx._x__x___x_xx_xxx_xxx_;
        __xx_x_xxxx_xxx_x__x__xx = __xxxxxxx_x_x___xx_xx._x___xxx__xx__x___x_xx__;
        ___x_xxx__x___xx_xxxx_xx = __xxxxxxx_x_x___xx_xx.__x_xx__x_xx_x__xxxxx__;

        ___x_x_x_xxxx_x__x_x___x = __xxxxxxx_x_x___xx_xx._______x_xx_xxxx__xx_;
        ______xxxx_x__x_x_x__xx = __xxxxxxx_x_x___xx_xx._xxxxxx____xx_x_x___x_xx;

        ___x___x_xx_xxxx__xx___x = __xxxxxxx_x_x___xx_xx.__xx_xx____x__x_x____x__;

        _x_xxx_x__xxxxx_x__x_x_x = __xxxxxxx_x_x___xx_xx._xxx__xx__x_x_x__x___x;

        __x____xxx__x_x_x__xx_x_ = __xxxxxxx_x_x___xx_xx._x__xxx__xxx_____x_xx_;
        _x_____x___x_x______xx = __xxxxxxx_x_x___xx_xx._xx___xxxx_xxxx______x_;
        __x___x_xxx_xx___xx_x__x = __xxxxxxx_x_x___xx_xx.__x___x_____x_xxxx_x_;
        _xx_x_x______xx_xx_xxx = __xxxxxxx_x_x___xx_xx._x___x_____x_x_____xxxx;

        _x_x_xxxx_xx_x__x__ = __xxxxxxx_x_x___xx_xx._x_xx__xx_xx_xxx_xx_xx_;

        __x__x_xxx_xxx_xxx___x = __xxxxxxx_x_x___xx_xx.____x_x___xxx__xxx__x_x_;

        // Copies the entries into a new Dictionary, so later changes to the source's collection do
        // not appear here; a null source collection makes the Dictionary constructor throw
        // ArgumentNullException.
        _x_xxxx_x_x_x___xxx_xx_x = new Dictionary<Guid, DateTime>(
            __xxxxxxx_x_x___xx_xx._x___x______x_x_x_x_xxxx);

        // Copies the items into a new List in the same order, with the same independence and the
        // same ArgumentNullException on a null source.
        _x__xxxx___x_xxx_xx_xx_x = new List<Guid>(
            __xxxxxxx_x_x___xx_xx.__xx_xx__xx_xxx___xxx_);
    }

    #endregion

    #region Clone

    /// <summary>
    /// Returns a new object on every call, filled through its parameterless constructor and an
    /// object initializer. The capture settings are converted by their own method, and both
    /// collections are passed to new constructors, so the result holds none of this record's
    /// collection instances.
    /// </summary>
    public _xx___x__xx__x__x_____xx __xxxxxx_xxx_x__xxx_x___() =>
        new()
        {
            ___xxx_x_xxx_____x_x__x = _xx_____x_x___x________x,
            _xx____xxx_x__xx_xx_xx_ = __x_xxxx__x_x____x____x_,
            _x___x_x_xx_xx_x__x_x_xx = __x_x__x_xxx____x____x,
            _x_xxxx_x__xx_x_x_x_xx_ = _xx__________x_xx__.__x__x_xx_x__xxxxx__x(),

            ___x_xx_x__x_x____x__xxx = _xx_xxx__x___x_xx_x_x_x,
            ________xxxx__xxxxxxxx = _x_xxxxxx_x__x__x__xxx,
            __xx__xx_x_____xxx__ = _____xx__x__x_x____x___x,
            _x__x__x_x___x____x__xx_ = __x___xx__xxxx__xx__xxxx,
            ____x___xxx_x__xx__x__ = _xxxx__xx_____xxxx_xx_x,

            __x_x_x_xxxxx_x_x_x____ = __xx____xx__x_xxx_____,

            ___x__x____xxx_x_xxxxx_x = __x_x___x_xxx__x_x_x__x,

            __xxxx___x_x_x___x_____x = __x_xxx__x___x_xx_x__xx_,
            __xx__x_x_x__x_x__x____ = _x___xx_____xx_xxx__x_xx,
            _xxxxx___xxx_xx_xx_x__x_ = __x_xx_x__x_x_x_x_x_____,
            _x__x___x_xx_xxx_xxx_ = _x_____x_x_x__xxxxxxx__,
            _x___xxx__xx__x___x_xx__ = __xx_x_xxxx_xxx_x__x__xx,
            __x_xx__x_xx_x__xxxxx__ = ___x_xxx__x___xx_xxxx_xx,

            _______x_xx_xxxx__xx_ = ___x_x_x_xxxx_x__x_x___x,
            _xxxxxx____xx_x_x___x_xx = ______xxxx_x__x_x_x__xx,

            __xx_xx____x__x_x____x__ = ___x___x_xx_xxxx__xx___x,

            _xxx__xx__x_x_x__x___x = _x_xxx_x__xxxxx_x__x_x_x,

            _x__xxx__xxx_____x_xx_ = __x____xxx__x_x_x__xx_x_,
            _xx___xxxx_xxxx______x_ = _x_____x___x_x______xx,
            __x___x_____x_xxxx_x_ = __x___x_xxx_xx___xx_x__x,
            _x___x_____x_x_____xxxx = _xx_x_x______xx_xx_xxx,

            _x_xx__xx_xx_xxx_xx_xx_ = _x_x_xxxx_xx_x__x__,

            ____x_x___xxx__xxx__x_x_ = __x__x_xxx_xxx_xxx___x,

            _x___x______x_x_x_x_xxxx =
                new(_x_xxxx_x_x_x___xxx_xx_x),

            __xx_xx__xx_xxx___xxx_ =
                new(_x__xxxx___x_xxx_xx_xx_x)
        };

    #endregion
}
