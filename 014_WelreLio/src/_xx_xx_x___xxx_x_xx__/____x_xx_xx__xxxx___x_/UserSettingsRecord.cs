/*
 * Holds a user's preferences as an immutable record that Newtonsoft.Json writes and reads under
 * fixed key names, with the enum-valued language fields stored as their names. An instance is
 * built in one of two ways: empty, through the parameterless constructor, where property
 * initializers supply the defaults, or from an instance of the mutable settings type, whose values
 * it copies one by one. ToMutableSettings maps the values back the other way, so the two
 * conversions give a round trip between the editable form and this snapshot. Both directions copy
 * the two collections instead of sharing them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

/// <summary>
/// Record equality compares every property by value, but the two collection properties compare by
/// reference. Two records holding equal entries in distinct collection instances are therefore
/// unequal.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// The JSON key deliberately differs from the property name, so renaming the property leaves
    /// stored data readable, while editing the key string does not. StringEnumConverter writes the
    /// member name instead of its number, so renaming an enum member stops previously written text
    /// from matching.
    /// </summary>
    [JsonProperty("LanguageSelectionString")]
    [JsonConverter(typeof(StringEnumConverter))]
    public _xxx_xxx_xxx_xx_x__x___x LanguageSelection { get; init; } = _xxx_xxx_xxx_xx_x__x___x.English;

    [JsonProperty("AiGenerationLanguage")]
    [JsonConverter(typeof(StringEnumConverter))]
    public _xxx_xxx_xxx_xx_x__x___x AiGenerationLanguage { get; init; } = _xxx_xxx_xxx_xx_x__x___x.English;

    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage { get; init; } = true;

    /// <summary>
    /// The parameterless constructor leaves this null, and it stays null when the JSON lacks the
    /// key.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }

    /// <summary>
    /// With no initializer, a missing key leaves the enum's default (zero) value.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public __x__x_x_x___x_x_x____xx WindowTheme { get; init; }

    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; } = false;

    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; } = false;

    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; } = false;

    [JsonProperty("DefaultEditMode")]
    public _x__x_x___x_xxx_xx___x DefaultEditMode { get; init; }

    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// This default pattern gives the month and day without leading zeros, a four-digit year, and
    /// 12-hour time with an AM/PM designator. It applies only when the JSON has no value for this
    /// key.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";

    [JsonProperty("IncludeTitle")]
    public bool IncludeTitle { get; init; }

    [JsonProperty("IncludeLabel")]
    public bool IncludeLabel { get; init; }

    [JsonProperty("ShowThoughtDetailsSection")]
    public bool ShowThoughtDetailsSection { get; init; }

    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool LastShowThoughtDetailsSectionState { get; init; } = false;

    [JsonProperty("IncludeLinksAndMentions")]
    public bool IncludeLinksAndMentions { get; init; } = false;

    [JsonProperty("IncludeAttachments")]
    public bool IncludeAttachments { get; init; }

    [JsonProperty("PreventWidowsAndOrphans")]
    public bool PreventWidowsAndOrphans { get; init; }

    [JsonProperty("PreventOrphanHeaders")]
    public bool PreventOrphanHeaders { get; init; }

    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool ReplaceUrlWithPageTitle { get; init; }

    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool PasteWithoutFormattingAsDefault { get; init; }

    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool HidePublicBrainsSearchResults { get; init; }

    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool HideFavPublicBrainsSearchResults { get; init; }

    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool HideSharedBrainsSearchResults { get; init; }

    [JsonProperty("HideUserBrainsSearchResults")]
    public bool HideUserBrainsSearchResults { get; init; }

    [JsonProperty("BrainsListSortOption")]
    public ___xx_x__x_x_x_x__xx_x BrainsListSortOption { get; init; }

    [JsonProperty("BrainsListGroupOption")]
    public _x__x___x__x__x_x___ BrainsListGroupOption { get; init; }

    /// <summary>
    /// The Guid keys are written as JSON object property names.
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }

    /// <summary>
    /// Starting both collections empty means a default record serializes them as empty rather than
    /// null. It also keeps the copying constructors in ToMutableSettings from receiving null, which
    /// they reject with ArgumentNullException.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Copies each value from the mutable settings. The reference-typed values are rebuilt rather
    /// than shared, so later edits to the source do not leak into this snapshot.
    /// </summary>
    public UserSettingsRecord(_x_x_____x__x___xx__xxx settings)
    {
        LanguageSelection = settings.___xx___xx___x_x__xxxx_x;
        AiGenerationLanguage = settings.___xx__x__x_x____xx_x___;
        AutoDetectLanguage = settings.__x_xxxxx__xxx_xx__xxx__;
        // The nested settings go through their own record constructor, mirroring the conversion
        // call made in ToMutableSettings.
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(settings.___xxxx_xxxxxx_x_xx_x);
        WindowTheme = settings.__xx_x_x_xx__x_x_;
        EnableSpellcheck = settings.__x__xx_x_x___x_x_xxx__x;
        AutoCapitalizeThoughtNameOnCreation = settings.___xxxx__x_x__x______xx_;
        ActivateLastCreatedThought = settings._x_x_xxxx_x_x_x__x_xx_x_;
        DefaultEditMode = settings._x_x___x_x_xx_x__x__x__;
        UseCustomDateTimeFormat = settings._x_______xxx__xx_x_x__;
        CustomDateTimeFormat = settings.____xx_x_x_xx_x_x_xx_x;
        IncludeTitle = settings._xxxx__x__xxx_x____xx_x;
        IncludeLabel = settings._xx_x___x_x_xx___xxx__xx;
        ShowThoughtDetailsSection = settings._xx___x___x__xxx__xxx__x;
        LastShowThoughtDetailsSectionState = settings._____xx__xx_xxx__xxx___;
        IncludeLinksAndMentions = settings.__x_x___xx__xxxx_x___xx_;
        IncludeAttachments = settings.___xx_x_xxx_x____xx_xx;
        PreventWidowsAndOrphans = settings.__x_x_xx_xx_x_xxx___xx_x;
        PreventOrphanHeaders = settings.__x__xxxxx__xx__xx;
        ReplaceUrlWithPageTitle = settings._xxxxxx_xx__x__x_x__x_xx;
        PasteWithoutFormattingAsDefault = settings._____x___x__x__x____xx_x;
        HidePublicBrainsSearchResults = settings._xx_xxx_x_x_____x__xxx;
        HideFavPublicBrainsSearchResults = settings.___x_xx_____xxxx__xx__;
        HideSharedBrainsSearchResults = settings._xx_x_x__x__xx__x_x__x_x;
        HideUserBrainsSearchResults = settings.__xx_xx___xxxxxx__x_xx__;
        BrainsListSortOption = settings.___xx__x__xx_xxxx_xx;
        BrainsListGroupOption = settings.__xx_x_x_x_xx___xx_____x;

        // A new Dictionary is filled from the source entries, so a null source collection throws
        // here instead of yielding an empty record.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(settings._xxx_xxx_xxx_xxxxx_x_xxx);
        FavoriteBrainsIdsList = new List<Guid>(settings.__xxx_____x____x__xxx___);
    }

    /// <summary>
    /// Builds a new mutable object on each call. Its collections are fresh copies, so edits made
    /// through it never reach this record. A null CaptureExtensionUiSettings, which the
    /// parameterless constructor leaves, gives new default nested settings.
    /// </summary>
    public _x_x_____x__x___xx__xxx ToMutableSettings() => new()
    {
        ___xx___xx___x_x__xxxx_x = LanguageSelection,
        ___xx__x__x_x____xx_x___ = AiGenerationLanguage,
        __x_xxxxx__xxx_xx__xxx__ = AutoDetectLanguage,
        ___xxxx_xxxxxx_x_xx_x = CaptureExtensionUiSettings?._xxx_x_x____xxxxx_x_x_x() ?? new(),
        __xx_x_x_xx__x_x_ = WindowTheme,
        __x__xx_x_x___x_x_xxx__x = EnableSpellcheck,
        ___xxxx__x_x__x______xx_ = AutoCapitalizeThoughtNameOnCreation,
        _x_x_xxxx_x_x_x__x_xx_x_ = ActivateLastCreatedThought,
        _x_x___x_x_xx_x__x__x__ = DefaultEditMode,
        _x_______xxx__xx_x_x__ = UseCustomDateTimeFormat,
        ____xx_x_x_xx_x_x_xx_x = CustomDateTimeFormat,
        _xxxx__x__xxx_x____xx_x = IncludeTitle,
        _xx_x___x_x_xx___xxx__xx = IncludeLabel,
        _xx___x___x__xxx__xxx__x = ShowThoughtDetailsSection,
        _____xx__xx_xxx__xxx___ = LastShowThoughtDetailsSectionState,
        __x_x___xx__xxxx_x___xx_ = IncludeLinksAndMentions,
        ___xx_x_xxx_x____xx_xx = IncludeAttachments,
        __x_x_xx_xx_x_xxx___xx_x = PreventWidowsAndOrphans,
        __x__xxxxx__xx__xx = PreventOrphanHeaders,
        _xxxxxx_xx__x__x_x__x_xx = ReplaceUrlWithPageTitle,
        _____x___x__x__x____xx_x = PasteWithoutFormattingAsDefault,
        _xx_xxx_x_x_____x__xxx = HidePublicBrainsSearchResults,
        ___x_xx_____xxxx__xx__ = HideFavPublicBrainsSearchResults,
        _xx_x_x__x__xx__x_x__x_x = HideSharedBrainsSearchResults,
        __xx_xx___xxxxxx__x_xx__ = HideUserBrainsSearchResults,
        ___xx__x__xx_xxxx_xx = BrainsListSortOption,
        __xx_x_x_x_xx___xx_____x = BrainsListGroupOption,
        _xxx_xxx_xxx_xxxxx_x_xxx = new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),
        __xxx_____x____x__xxx___ = new List<Guid>(FavoriteBrainsIdsList)
    };
}
