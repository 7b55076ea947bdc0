using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.WelreLio.x_xx___x_xx_x__xx_x_xx___xxxx;

namespace WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

/// <summary>
/// Represents the user settings record.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserSettingsRecord"/> class.
    /// </summary>
    public UserSettingsRecord()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UserSettingsRecord"/> class from the given settings.
    /// </summary>
    /// <param name="settings">The settings to copy the values from.</param>
    public UserSettingsRecord(_xxxx____x_xxx____xx_x__ settings)
    {
        // Each setting is mapped by hand between differently named members. A new setting must be
        // added here, in the reverse conversion, PrintMembers, Equals and the copy constructor, or
        // that path silently drops it.
        _______xx_x__xxx_x_xxxx_ = settings._xxxx_x___x_xxxx_xxx_x_;
        __xxx_x_____x_x__x = settings._x_xx__xx__x___xx______x;
        __x_xx_xx____xx____x__x = settings._x_xxx_xxx___x__xxxx_x_x;
        // This is built through the capture-extension record's constructor, matching the
        // conversion method called on that record when this record is turned back into a settings
        // model.
        _xxxxxx_xx___xx_x__x_x_x = new CaptureExtensionUISettingsRecord(settings.___xx_x_x__xx__x___xxxxx);
        ____xx_x_xx___xxxx_xx__ = settings.__xx_____x_x_x____xx_;
        _x__x___x_x__xxx_x_xx___ = settings._xxx___x___x_x_x____xx_;
        ____x_x__xx_xx_xxx_x_xxx = settings._xxx_xxx_____x__xx_____;
        __x__xxxx_xxxx_x_xxx_xx_ = settings._xxxx_x_____xxx__x_x_x_x;
        _x__xx_x_xxxx_x_x = settings._xxx_x_______x__xxx_x__x;
        _xxxx_xxxx_x______x__xx_ = settings._xx_xx_x_x_x_x__xxxx_;
        __x__xx___xxxx_xxx____x_ = settings._x__x__x_xx_x_xx_x___xx;
        __xxxxx___xx_xxxxx__x_ = settings._xx____x__xxxxxx_xx_x;
        _xxx_xxxxxx___xx_x__xx__ = settings._xx_xxxx__x__xx_xx____xx;
        ___x___x__xxx_x_x_____ = settings.__xx___x__x_x_x_________;
        // The stored earlier state is copied on its own and is not derived from the current
        // details-section flag copied just above. The two can differ.
        ____xx__x____xxx__xxxx = settings._xxx_____x____;
        ___x_xx_xxx_x_x_xx_xxx__ = settings.___xxxx_x_xxx_x_xxx_xxx_;
        ___xx__xxx____xx__xxxxxx = settings._xxx_xx___x___xx___xxxx;
        _x__xxx__xx_xx___xxxxx__ = settings.__xx_____xx__xxxx_x_xxxx;
        _____x__xxxx__xxxxxxxx__ = settings._xx_xxxxx_xx_xx_x_xxxxx_;
        _xx___x_x_x_xxx_x_xxxx_x = settings.__xx_____x__xxx____x_x_x;
        __x__x_x___x_xxxx____ = settings._____x_x_x_x__xxx_xx___x;
        _x___x_xxx___x_xx_xxxx = settings._xx__x_xx_xx_xxxxx_x;
        _x__xxx_______xxxxx__x_ = settings.____xx_xxxxxxx__xxxx_xxx;
        _x_xx_x___x__x___xxxx__ = settings.__x_xx__x__x____x_xx__x_;
        _x__xxxx_xxx_x_xx_xxx_x_ = settings._x_____xxx_xxxxxx_xx_xx;
        __xx__xx_xxx_xx_x___xx = settings._xxx_x_xxxxx_xx_xxx_xx_x;
        __x___xx__x_xx_x_x_xxx_ = settings.__x_x_x_x_x__x_xxx_x_;
        // Copying into a new Dictionary gives this record its own snapshot, so later changes to
        // the settings model's dictionary do not reach it. A null dictionary on the settings
        // throws ArgumentNullException here.
        _x__x__xxxx_x_____xxx_x_ = new Dictionary<Guid, DateTime>(settings._xxxxxx__xxxxxxx_x__x);
        // The new List keeps the favourites in the same order as the source and is detached from
        // it. A null source list throws ArgumentNullException.
        _x__x_x___xx_x_xx__xx = new List<Guid>(settings._x_x_______x_x_x__x___);
    }

    /// <summary>
    /// Gets or sets the saved UI language of the app.
    /// </summary>
    [JsonProperty("LanguageSelectionString")]
    [JsonConverter(typeof (StringEnumConverter))]
    public __xxxxx_x__x_xx_xxxx_ _______xx_x__xxx_x_xxxx_
    {
        // The JSON key comes from the JsonProperty name, not the member name, so renaming the
        // member keeps saved files readable, while changing the key string does not.
        // StringEnumConverter writes the enum by member name, for example "English", so renaming
        // an enum member breaks stored values and reordering members does not.
        get;
        // With init, Newtonsoft.Json, object initializers and with-expressions can set the value,
        // but later code cannot. A key missing from the JSON keeps the initializer's value,
        // because deserialization starts from the parameterless constructor. The capture-extension
        // member has no initializer, so a missing key leaves it null.
        init;
    } = __xxxxx_x__x_xx_xxxx_.English;

    /// <summary>
    /// Gets or sets the saved language of generation.
    /// </summary>
    [JsonProperty("AiGenerationLanguage")]
    [JsonConverter(typeof (StringEnumConverter))]
    public __xxxxx_x__x_xx_xxxx_ __xxx_x_____x_x__x { get; init; } = __xxxxx_x__x_xx_xxxx_.English;

    /// <summary>
    /// Gets or sets a value indicating whether reading language should be automatically detected or not.
    /// </summary>
    [JsonProperty("AutoDetectLanguage")]
    public bool __x_xx_xx____xx____x__x { get; init; } = true;

    /// <summary>
    /// Gets or sets capture extension UI settings.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord _xxxxxx_xx___xx_x__x_x_x { get; init; }

    /// <summary>
    /// Gets or sets the saved theme of the app's window.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public __x_x_xx___x_x_x__xx_xxx ____xx_x_xx___xxxx_xx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether spellcheck is enabled or not.
    /// </summary>
    [JsonProperty("EnableSpellcheck")]
    public bool _x__x___x_x__xxx_x_xx___ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether thought name is automatically capitalized on creation or not.
    /// </summary>
    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool ____x_x__xx_xx_xxx_x_xxx { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether the last created thought should be activated on reception or not.
    /// </summary>
    [JsonProperty("ActivateLastCreatedThought")]
    public bool __x__xxxx_xxxx_x_xxx_xx_ { get; init; }

    /// <summary>
    /// Gets or sets the default edit mode that will be set when the app is open.
    /// </summary>
    [JsonProperty("DefaultEditMode")]
    public _x___x_xxx_x_xx__x_x_xx _x__xx_x_xxxx_x_x { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether Custom DateTime Format should be used by default when copying or not.
    /// </summary>
    [JsonProperty("UseCustomDateTimeFormat")]
    public bool _xxxx_xxxx_x______x__xx_ { get; init; }

    /// <summary>
    /// Gets or sets the Custom DateTime Format that ressembles https://learn.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string __x__xx___xxxx_xxx____x_ { get; init; } = "M/d/yyyy h:mm:ss tt";

    /// <summary>
    /// Gets or sets a value indicating whether title should be included when copying thoughts or not.
    /// </summary>
    [JsonProperty("IncludeTitle")]
    public bool __xxxxx___xx_xxxxx__x_ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether label should be included when copying thoughts or not.
    /// </summary>
    [JsonProperty("IncludeLabel")]
    public bool _xxx_xxxxxx___xx_x__xx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether the "Thought Details" section should be displayed or not.
    /// </summary>
    [JsonProperty("ShowThoughtDetailsSection")]
    public bool ___x___x__xxx_x_x_____ { get; init; }

    /// <summary>
    /// Gets or sets the last stored <see cref="___x___x__xxx_x_x_____" /> value.
    /// </summary>
    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool ____xx__x____xxx__xxxx { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether thought links and children should be included when copying thoughts or not.
    /// </summary>
    [JsonProperty("IncludeLinksAndMentions")]
    public bool ___x_xx_xxx_x_x_xx_xxx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether thoughts attachments and URL should be included when copying thoughts or not.
    /// </summary>
    [JsonProperty("IncludeAttachments")]
    public bool ___xx__xxx____xx__xxxxxx { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether widows and orphans content should be preventing when copying thoughts or not.
    /// </summary>
    [JsonProperty("PreventWidowsAndOrphans")]
    public bool _x__xxx__xx_xx___xxxxx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether orphan headers should be prevented when copying thoughts or not.
    /// </summary>
    [JsonProperty("PreventOrphanHeaders")]
    public bool _____x__xxxx__xxxxxxxx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether newly added thought URLs should replaced by their page titles or not.
    /// </summary>
    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool _xx___x_x_x_xxx_x_xxxx_x { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether pasting thought content should use raw text instead of formatted content or not.
    /// </summary>
    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool __x__x_x___x_xxxx____ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether results of public brains should be excluded from brains search or not.
    /// </summary>
    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool _x___x_xxx___x_xx_xxxx { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether results of my favorite public brains should be excluded from brains search or not.
    /// </summary>
    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool _x__xxx_______xxxxx__x_ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether results of brains I have been shared should be excluded from brains search or not.
    /// </summary>
    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool _x_xx_x___x__x___xxxx__ { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether results of my brains should be excluded from brains search or not.
    /// </summary>
    [JsonProperty("HideUserBrainsSearchResults")]
    public bool _x__xxxx_xxx_x_xx_xxx_x_ { get; init; }

    /// <summary>
    /// Gets or sets the sort option currently selected in brains list.
    /// </summary>
    [JsonProperty("BrainsListSortOption")]
    public _xx__xxxx_x__x_x__xx__ __xx__xx_xxx_xx_x___xx { get; init; }

    /// <summary>
    /// Gets or sets the group option currently selected in brains list.
    /// </summary>
    [JsonProperty("BrainsListGroupOption")]
    public ___x____xx__xx___x_x_x__ __x___xx__x_xx_x_x_xxx_ { get; init; }

    /// <summary>
    /// Gets or sets UTC dates of the last access of brains not part of the favorites.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> _x__x__xxxx_x_____xxx_x_ { get; init; } = new Dictionary<Guid, DateTime>();

    /// <summary>
    /// Gets or sets the IDs of brains bookmarked by the user as favorite.
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> _x__x_x___xx_x_xx__xx { get; init; } = new List<Guid>();

    /// <summary>
    /// Return a new <see cref="_xxxx____x_xxx____xx_x__"/> holding a copy of the current settings.
    /// </summary>
    public _xxxx____x_xxx____xx_x__ _x__xxx___xxxx_x__x_____()
    {
        // The dictionary and list are copied into new ConcurrentDictionary and List instances, so
        // edits in the settings model never change this record. Both collections must be non-null
        // before this runs, because each is copied here.
        return new _xxxx____x_xxx____xx_x__
        {
            _xxxx_x___x_xxxx_xxx_x_ = _______xx_x__xxx_x_xxxx_,
            _x_xx__xx__x___xx______x = __xxx_x_____x_x__x,
            _x_xxx_xxx___x__xxxx_x_x = __x_xx_xx____xx____x__x,
            ___xx_x_x__xx__x___xxxxx = _xxxxxx_xx___xx_x__x_x_x?.__xxx__x_xxx__x_xx_() ?? new(),
            __xx_____x_x_x____xx_ = ____xx_x_xx___xxxx_xx__,
            _xxx___x___x_x_x____xx_ = _x__x___x_x__xxx_x_xx___,
            _xxx_xxx_____x__xx_____ = ____x_x__xx_xx_xxx_x_xxx,
            _xxxx_x_____xxx__x_x_x_x = __x__xxxx_xxxx_x_xxx_xx_,
            _xxx_x_______x__xxx_x__x = _x__xx_x_xxxx_x_x,
            _xx_xx_x_x_x_x__xxxx_ = _xxxx_xxxx_x______x__xx_,
            _x__x__x_xx_x_xx_x___xx = __x__xx___xxxx_xxx____x_,
            _xx____x__xxxxxx_xx_x = __xxxxx___xx_xxxxx__x_,
            _xx_xxxx__x__xx_xx____xx = _xxx_xxxxxx___xx_x__xx__,
            __xx___x__x_x_x_________ = ___x___x__xxx_x_x_____,
            _xxx_____x____ = ____xx__x____xxx__xxxx,
            ___xxxx_x_xxx_x_xxx_xxx_ = ___x_xx_xxx_x_x_xx_xxx__,
            _xxx_xx___x___xx___xxxx = ___xx__xxx____xx__xxxxxx,
            __xx_____xx__xxxx_x_xxxx = _x__xxx__xx_xx___xxxxx__,
            _xx_xxxxx_xx_xx_x_xxxxx_ = _____x__xxxx__xxxxxxxx__,
            __xx_____x__xxx____x_x_x = _xx___x_x_x_xxx_x_xxxx_x,
            _____x_x_x_x__xxx_xx___x = __x__x_x___x_xxxx____,
            _xx__x_xx_xx_xxxxx_x = _x___x_xxx___x_xx_xxxx,
            ____xx_xxxxxxx__xxxx_xxx = _x__xxx_______xxxxx__x_,
            __x_xx__x__x____x_xx__x_ = _x_xx_x___x__x___xxxx__,
            _x_____xxx_xxxxxx_xx_xx = _x__xxxx_xxx_x_xx_xxx_x_,
            _xxx_x_xxxxx_xx_xxx_xx_x = __xx__xx_xxx_xx_x___xx,
            __x_x_x_x_x__x_xxx_x_ = __x___xx__x_xx_x_x_xxx_,
            _xxxxxx__xxxxxxx_x__x = new ConcurrentDictionary<Guid, DateTime>(
                _x__x__xxxx_x_____xxx_x_),
            _x_x_______x_x_x__x___ = new List<Guid>(_x__x_x___xx_x_xx__xx)
        };
    }

    /// <summary>
    /// Returns a <see cref="string" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // This produces the record display form, for example "UserSettingsRecord {
        // _______xx_x__xxx_x_xxxx_ = English, ... }". PrintMembers supplies everything between the
        // braces.
        var stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("UserSettingsRecord");
        stringBuilder.Append(" { ");
        // PrintMembers here always returns true, so the space before the closing brace is always
        // added. A derived override returning false would produce "UserSettingsRecord { }".
        if (PrintMembers(stringBuilder))
        {
            stringBuilder.Append(' ');
        }

        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Appends the name and value of each property to the given builder.
    /// </summary>
    /// <returns><c>true</c> when members have been appended.</returns>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        // This throws InsufficientExecutionStackException when the stack is nearly exhausted,
        // instead of overflowing while nested records such as the capture-extension settings print
        // themselves.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("_______xx_x__xxx_x_xxxx_ = ");
        builder.Append(_______xx_x__xxx_x_xxxx_.ToString());
        builder.Append(", __xxx_x_____x_x__x = ");
        builder.Append(__xxx_x_____x_x__x.ToString());
        builder.Append(", __x_xx_xx____xx____x__x = ");
        builder.Append(__x_xx_xx____xx____x__x.ToString());
        builder.Append(", _xxxxxx_xx___xx_x__x_x_x = ");
        // The value is appended as an object, so the capture-extension record's own ToString text
        // is used. A null value appends nothing after "= ".
        builder.Append(_xxxxxx_xx___xx_x__x_x_x);
        builder.Append(", ____xx_x_xx___xxxx_xx__ = ");
        builder.Append(____xx_x_xx___xxxx_xx__.ToString());
        builder.Append(", _x__x___x_x__xxx_x_xx___ = ");
        builder.Append(_x__x___x_x__xxx_x_xx___.ToString());
        builder.Append(", ____x_x__xx_xx_xxx_x_xxx = ");
        builder.Append(____x_x__xx_xx_xxx_x_xxx.ToString());
        builder.Append(", __x__xxxx_xxxx_x_xxx_xx_ = ");
        builder.Append(__x__xxxx_xxxx_x_xxx_xx_.ToString());
        builder.Append(", _x__xx_x_xxxx_x_x = ");
        builder.Append(_x__xx_x_xxxx_x_x.ToString());
        builder.Append(", _xxxx_xxxx_x______x__xx_ = ");
        builder.Append(_xxxx_xxxx_x______x__xx_.ToString());
        builder.Append(", __x__xx___xxxx_xxx____x_ = ");
        // The string is appended directly. A null format leaves "= " followed straight by the next
        // separator.
        builder.Append(__x__xx___xxxx_xxx____x_);
        builder.Append(", __xxxxx___xx_xxxxx__x_ = ");
        builder.Append(__xxxxx___xx_xxxxx__x_.ToString());
        builder.Append(", _xxx_xxxxxx___xx_x__xx__ = ");
        builder.Append(_xxx_xxxxxx___xx_x__xx__.ToString());
        builder.Append(", ___x___x__xxx_x_x_____ = ");
        builder.Append(___x___x__xxx_x_x_____.ToString());
        builder.Append(", ____xx__x____xxx__xxxx = ");
        builder.Append(____xx__x____xxx__xxxx.ToString());
        builder.Append(", ___x_xx_xxx_x_x_xx_xxx__ = ");
        builder.Append(___x_xx_xxx_x_x_xx_xxx__.ToString());
        builder.Append(", ___xx__xxx____xx__xxxxxx = ");
        builder.Append(___xx__xxx____xx__xxxxxx.ToString());
        builder.Append(", _x__xxx__xx_xx___xxxxx__ = ");
        builder.Append(_x__xxx__xx_xx___xxxxx__.ToString());
        builder.Append(", _____x__xxxx__xxxxxxxx__ = ");
        builder.Append(_____x__xxxx__xxxxxxxx__.ToString());
        builder.Append(", _xx___x_x_x_xxx_x_xxxx_x = ");
        builder.Append(_xx___x_x_x_xxx_x_xxxx_x.ToString());
        builder.Append(", __x__x_x___x_xxxx____ = ");
        builder.Append(__x__x_x___x_xxxx____.ToString());
        builder.Append(", _x___x_xxx___x_xx_xxxx = ");
        builder.Append(_x___x_xxx___x_xx_xxxx.ToString());
        builder.Append(", _x__xxx_______xxxxx__x_ = ");
        builder.Append(_x__xxx_______xxxxx__x_.ToString());
        builder.Append(", _x_xx_x___x__x___xxxx__ = ");
        builder.Append(_x_xx_x___x__x___xxxx__.ToString());
        builder.Append(", _x__xxxx_xxx_x_xx_xxx_x_ = ");
        builder.Append(_x__xxxx_xxx_x_xx_xxx_x_.ToString());
        builder.Append(", __xx__xx_xxx_xx_x___xx = ");
        builder.Append(__xx__xx_xxx_xx_x___xx.ToString());
        builder.Append(", __x___xx__x_xx_x_x_xxx_ = ");
        builder.Append(__x___xx__x_xx_x_x_xxx_.ToString());
        builder.Append(", _x__x__xxxx_x_____xxx_x_ = ");
        // When this holds a Dictionary, only the type name is printed, such as
        // "System.Collections.Generic.Dictionary`2[System.Guid,System.DateTime]", and none of its
        // entries.
        builder.Append(_x__x__xxxx_x_____xxx_x_);
        builder.Append(", _x__x_x___xx_x_xx__xx = ");
        // When this holds a List, only its type name is printed, not the favourite Guids.
        builder.Append(_x__x_x___xx_x_xx__xx);
        // This always returns true, so ToString always adds the space before "}".
        return true;
    }

    /// <summary>
    /// Returns a <see cref="bool" /> that represents whether the current <see cref="UserSettingsRecord"/> is equal to a specified value.
    /// It compares each properties and their value.
    /// </summary>
    public virtual bool Equals(UserSettingsRecord? other)
    {
        // The dictionary and list members use the default comparer, which for these collection
        // types compares references rather than entries, so rebuilt collections holding the same
        // Guids and dates do not match here. EqualityContract differs for a derived record type,
        // so a derived instance never equals a plain UserSettingsRecord. The date-time format
        // string is compared ordinally and case-sensitively.
        return ReferenceEquals(this, other) || ((other is not null) && (EqualityContract == other.EqualityContract) &&
            EqualityComparer<__xxxxx_x__x_xx_xxxx_>.Default
                .Equals(_______xx_x__xxx_x_xxxx_, other._______xx_x__xxx_x_xxxx_) &&
            EqualityComparer<__xxxxx_x__x_xx_xxxx_>.Default.Equals(__xxx_x_____x_x__x, other.__xxx_x_____x_x__x) &&
            EqualityComparer<bool>.Default
                .Equals(__x_xx_xx____xx____x__x, other.__x_xx_xx____xx____x__x) &&
            EqualityComparer<CaptureExtensionUISettingsRecord>.Default.Equals(
                _xxxxxx_xx___xx_x__x_x_x, other._xxxxxx_xx___xx_x__x_x_x) &&
            EqualityComparer<__x_x_xx___x_x_x__xx_xxx>.Default
                .Equals(____xx_x_xx___xxxx_xx__, other.____xx_x_xx___xxxx_xx__) &&
            EqualityComparer<bool>.Default.Equals(_x__x___x_x__xxx_x_xx___, other._x__x___x_x__xxx_x_xx___) &&
            EqualityComparer<bool>.Default.Equals(____x_x__xx_xx_xxx_x_xxx, other.____x_x__xx_xx_xxx_x_xxx) &&
            EqualityComparer<bool>.Default.Equals(__x__xxxx_xxxx_x_xxx_xx_, other.__x__xxxx_xxxx_x_xxx_xx_) &&
            EqualityComparer<_x___x_xxx_x_xx__x_x_xx>.Default.Equals(_x__xx_x_xxxx_x_x, other._x__xx_x_xxxx_x_x) &&
            EqualityComparer<bool>.Default.Equals(_xxxx_xxxx_x______x__xx_, other._xxxx_xxxx_x______x__xx_) &&
            EqualityComparer<string>.Default.Equals(__x__xx___xxxx_xxx____x_, other.__x__xx___xxxx_xxx____x_) &&
            EqualityComparer<bool>.Default.Equals(__xxxxx___xx_xxxxx__x_, other.__xxxxx___xx_xxxxx__x_) &&
            EqualityComparer<bool>.Default.Equals(_xxx_xxxxxx___xx_x__xx__, other._xxx_xxxxxx___xx_x__xx__) &&
            EqualityComparer<bool>.Default.Equals(___x___x__xxx_x_x_____, other.___x___x__xxx_x_x_____) &&
            EqualityComparer<bool>.Default.Equals(____xx__x____xxx__xxxx, other.____xx__x____xxx__xxxx) &&
            EqualityComparer<bool>.Default.Equals(___x_xx_xxx_x_x_xx_xxx__, other.___x_xx_xxx_x_x_xx_xxx__) &&
            EqualityComparer<bool>.Default.Equals(___xx__xxx____xx__xxxxxx, other.___xx__xxx____xx__xxxxxx) &&
            EqualityComparer<bool>.Default.Equals(_x__xxx__xx_xx___xxxxx__, other._x__xxx__xx_xx___xxxxx__) &&
            EqualityComparer<bool>.Default.Equals(_____x__xxxx__xxxxxxxx__, other._____x__xxxx__xxxxxxxx__) &&
            EqualityComparer<bool>.Default.Equals(_xx___x_x_x_xxx_x_xxxx_x, other._xx___x_x_x_xxx_x_xxxx_x) &&
            EqualityComparer<bool>.Default.Equals(__x__x_x___x_xxxx____, other.__x__x_x___x_xxxx____) &&
            EqualityComparer<bool>.Default.Equals(_x___x_xxx___x_xx_xxxx, other._x___x_xxx___x_xx_xxxx) &&
            EqualityComparer<bool>.Default.Equals(_x__xxx_______xxxxx__x_, other._x__xxx_______xxxxx__x_) &&
            EqualityComparer<bool>.Default.Equals(_x_xx_x___x__x___xxxx__, other._x_xx_x___x__x___xxxx__) &&
            EqualityComparer<bool>.Default.Equals(_x__xxxx_xxx_x_xx_xxx_x_, other._x__xxxx_xxx_x_xx_xxx_x_) &&
            EqualityComparer<_xx__xxxx_x__x_x__xx__>.Default.Equals(__xx__xx_xxx_xx_x___xx,
                other.__xx__xx_xxx_xx_x___xx) &&
            EqualityComparer<___x____xx__xx___x_x_x__>.Default.Equals(__x___xx__x_xx_x_x_xxx_,
                other.__x___xx__x_xx_x_x_xxx_) &&
            EqualityComparer<IReadOnlyDictionary<Guid, DateTime>>.Default.Equals(_x__x__xxxx_x_____xxx_x_,
                other._x__x__xxxx_x_____xxx_x_) &&
            EqualityComparer<IReadOnlyList<Guid>>.Default.Equals(_x__x_x___xx_x_xx__xx,
                other._x__x_x___xx_x_xx__xx));
    }

    /// <summary>
    /// Copy constructor that does a value copy of each properties.
    /// </summary>
    /// <param name="original">The record to copy.</param>
    protected UserSettingsRecord(UserSettingsRecord original)
    {
        // With-expressions use this constructor. Unlike the constructor taking settings, it copies
        // references: the capture-extension record, the dictionary and the list are shared between
        // the original and the copy, so a change made through those collection objects shows in
        // both.
        _______xx_x__xxx_x_xxxx_ = original._______xx_x__xxx_x_xxxx_;
        __xxx_x_____x_x__x = original.__xxx_x_____x_x__x;
        __x_xx_xx____xx____x__x = original.__x_xx_xx____xx____x__x;
        _xxxxxx_xx___xx_x__x_x_x = original._xxxxxx_xx___xx_x__x_x_x;
        ____xx_x_xx___xxxx_xx__ = original.____xx_x_xx___xxxx_xx__;
        _x__x___x_x__xxx_x_xx___ = original._x__x___x_x__xxx_x_xx___;
        ____x_x__xx_xx_xxx_x_xxx = original.____x_x__xx_xx_xxx_x_xxx;
        __x__xxxx_xxxx_x_xxx_xx_ = original.__x__xxxx_xxxx_x_xxx_xx_;
        _x__xx_x_xxxx_x_x = original._x__xx_x_xxxx_x_x;
        _xxxx_xxxx_x______x__xx_ = original._xxxx_xxxx_x______x__xx_;
        __x__xx___xxxx_xxx____x_ = original.__x__xx___xxxx_xxx____x_;
        __xxxxx___xx_xxxxx__x_ = original.__xxxxx___xx_xxxxx__x_;
        _xxx_xxxxxx___xx_x__xx__ = original._xxx_xxxxxx___xx_x__xx__;
        ___x___x__xxx_x_x_____ = original.___x___x__xxx_x_x_____;
        ____xx__x____xxx__xxxx = original.____xx__x____xxx__xxxx;
        ___x_xx_xxx_x_x_xx_xxx__ = original.___x_xx_xxx_x_x_xx_xxx__;
        ___xx__xxx____xx__xxxxxx = original.___xx__xxx____xx__xxxxxx;
        _x__xxx__xx_xx___xxxxx__ = original._x__xxx__xx_xx___xxxxx__;
        _____x__xxxx__xxxxxxxx__ = original._____x__xxxx__xxxxxxxx__;
        _xx___x_x_x_xxx_x_xxxx_x = original._xx___x_x_x_xxx_x_xxxx_x;
        __x__x_x___x_xxxx____ = original.__x__x_x___x_xxxx____;
        _x___x_xxx___x_xx_xxxx = original._x___x_xxx___x_xx_xxxx;
        _x__xxx_______xxxxx__x_ = original._x__xxx_______xxxxx__x_;
        _x_xx_x___x__x___xxxx__ = original._x_xx_x___x__x___xxxx__;
        _x__xxxx_xxx_x_xx_xxx_x_ = original._x__xxxx_xxx_x_xx_xxx_x_;
        __xx__xx_xxx_xx_x___xx = original.__xx__xx_xxx_xx_x___xx;
        __x___xx__x_xx_x_x_xxx_ = original.__x___xx__x_xx_x_x_xxx_;
        // The same dictionary instance is now referenced by both records.
        _x__x__xxxx_x_____xxx_x_ = original._x__x__xxxx_x_____xxx_x_;
        // The same list instance is now referenced by both records.
        _x__x_x___xx_x_xx__xx = original._x__x_x___xx_x_xx__xx;
    }
}
