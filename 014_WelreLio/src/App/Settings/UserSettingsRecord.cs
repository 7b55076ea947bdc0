/*
 * Holds user settings as an immutable snapshot that Newtonsoft.Json can read and write, and
 * converts to and from the editable UserSettings class. The constructor that takes UserSettings
 * copies every value and both collections into the record, and ToSettings copies them back into a
 * new UserSettings, so neither side shares collections with the other. The parameterless
 * constructor sets up empty collections and leaves defaults in place, and JSON then overwrites
 * only the keys it contains. Nested capture-extension settings go through their own record type in
 * both directions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio.AppSettings.Settings;

/// <summary>
/// Record equality compares each property with its default comparer, so two snapshots with equal
/// dictionary or list contents but separate collection instances are not equal.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// StringEnumConverter writes the enum member name instead of its number. The JSON key differs
    /// from the property name, and only the key is read. If the key is renamed, JSON stored under
    /// the old key is no longer read and the property keeps its English default.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("LanguageSelectionString")]
    public UiLanguage LanguageSelection { get; init; } = UiLanguage.English;

    /// <summary>
    /// Stored by name like LanguageSelection. It stays English when the key is absent from the
    /// JSON.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("AiGenerationLanguage")]
    public UiLanguage AiGenerationLanguage { get; init; } = UiLanguage.English;

    /// <summary>
    /// Defaults to true, unlike the other flags, so JSON without this key still enables detection.
    /// </summary>
    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage { get; init; } = true;
    
    /// <summary>
    /// Has no initializer, so it stays null after the parameterless constructor unless JSON
    /// supplies it. ToSettings turns that null into default nested settings.
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }

    /// <summary>
    /// Has no StringEnumConverter, so the enum is written as its numeric value. Reordering or
    /// renumbering ThemeMode members changes the meaning of stored values.
    /// </summary>
    [JsonProperty("WindowTheme")]
    public ThemeMode WindowTheme { get; init; }

    /// <summary>
    /// Enable or disable spellcheck in the application.
    /// </summary>
    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; }

    /// <summary>
    /// Automatically capitalize the first letter of the thought name on creation.
    /// </summary>
    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

    /// <summary>
    /// Automatically focus on thought's front when creating a new thought.
    /// </summary>
    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; }

    /// <summary>
    /// Default edit mode.
    /// </summary>
    [JsonProperty("DefaultEditMode")]
    public EditorMode DefaultEditMode { get; init; }

    /// <summary>
    /// Use user's custom timestamp format when saving pages to disk.
    /// </summary>
    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }

    /// <summary>
    /// Custom timestamp format when saving pages to disk.
    /// </summary>
    [JsonProperty("CustomDateTimeFormat")]
    public string CustomDateTimeFormat { get; init; } = "M/d/yyyy h:mm:ss tt";

    /// <summary>
    /// This flag and the other bool settings without an initializer default to false when their key
    /// is missing.
    /// </summary>
    [JsonProperty("IncludeTitle")]
    public bool IncludeTitle { get; init; }

    [JsonProperty("IncludeLabel")]
    public bool IncludeLabel { get; init; }

    [JsonProperty("ShowThoughtDetailsSection")]
    public bool ShowThoughtDetailsSection { get; init; }

    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool LastShowThoughtDetailsSectionState { get; init; }

    [JsonProperty("IncludeLinksAndMentions")]
    public bool IncludeLinksAndMentions { get; init; }

    [JsonProperty("IncludeAttachments")]
    public bool IncludeAttachments { get; init; }

    /// <summary>
    /// Try to prevent widows and orphans when saving pages to image file.
    /// </summary>
    [JsonProperty("PreventWidowsAndOrphans")]
    public bool PreventWidowsAndOrphans { get; init; }

    /// <summary>
    /// Try to prevent orphan header when saving pages to image file.
    /// </summary>
    [JsonProperty("PreventOrphanHeaders")]
    public bool PreventOrphanHeaders { get; init; }

    /// <summary>
    /// Replace website url with page title when saving Markdown file.
    /// </summary>
    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool ReplaceUrlWithPageTitle { get; init; }

    /// <summary>
    /// Paste content from Clipboard with no formatting as default action (CTRL+V).
    /// </summary>
    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool PasteWithoutFormattingAsDefault { get; init; }

    /// <summary>
    /// The four Hide flags each default to false, so every group of search results is shown unless
    /// JSON says otherwise.
    /// </summary>
    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool HidePublicBrainsSearchResults { get; init; }

    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool HideFavPublicBrainsSearchResults { get; init; }

    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool HideSharedBrainsSearchResults { get; init; }

    [JsonProperty("HideUserBrainsSearchResults")]
    public bool HideUserBrainsSearchResults { get; init; }

    /// <summary>
    /// Like WindowTheme, this and BrainsListGroupOption are stored as numbers, so their enum member
    /// order matters for stored values.
    /// </summary>
    [JsonProperty("BrainsListSortOption")]
    public BrainsSortOption BrainsListSortOption { get; init; }

    [JsonProperty("BrainsListGroupOption")]
    public BrainsGroupOption BrainsListGroupOption { get; init; }

    /// <summary>
    /// collection as dictionary
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

    /// <summary>
    /// collection of Id
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }


    // -------------------------------------------------------
    // End of Settings Items

    public UserSettingsRecord()

    {
        // ToSettings passes both collections to copy constructors, and these throw
        // ArgumentNullException on null. These empty defaults keep that call working when the
        // collections are not set from elsewhere.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();

        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Copies a snapshot from live settings. A null argument fails on the first member access.
    /// </summary>
    public UserSettingsRecord(UserSettings settings)
    {
        LanguageSelection = settings.LanguageSelection;

        AiGenerationLanguage = settings.AiGenerationLanguage;

        AutoDetectLanguage = settings.AutoDetectLanguage;

        // The nested settings are wrapped in their own record type, so this record holds no
        // reference to the mutable nested object.
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(settings.CaptureExtensionUiSettings);

        WindowTheme = settings.WindowTheme;

        EnableSpellcheck = settings.EnableSpellcheck;

        AutoCapitalizeThoughtNameOnCreation = settings.AutoCapitalizeThoughtNameOnCreation;

        ActivateLastCreatedThought = settings.ActivateLastCreatedThought;

        DefaultEditMode = settings.DefaultEditMode;

        UseCustomDateTimeFormat = settings.UseCustomDateTimeFormat;

        CustomDateTimeFormat = settings.CustomDateTimeFormat;

        IncludeTitle = settings.IncludeTitle;

        IncludeLabel = settings.IncludeLabel;

        ShowThoughtDetailsSection = settings.ShowThoughtDetailsSection;

        LastShowThoughtDetailsSectionState = settings.LastShowThoughtDetailsSectionState;

        IncludeLinksAndMentions = settings.IncludeLinksAndMentions;

        IncludeAttachments = settings.IncludeAttachments;

        PreventWidowsAndOrphans = settings.PreventWidowsAndOrphans;

        PreventOrphanHeaders = settings.PreventOrphanHeaders;

        ReplaceUrlWithPageTitle = settings.ReplaceUrlWithPageTitle;

        PasteWithoutFormattingAsDefault = settings.PasteWithoutFormattingAsDefault;

        HidePublicBrainsSearchResults = settings.HidePublicBrainsSearchResults;

        HideFavPublicBrainsSearchResults = settings.HideFavPublicBrainsSearchResults;

        HideSharedBrainsSearchResults = settings.HideSharedBrainsSearchResults;

        HideUserBrainsSearchResults = settings.HideUserBrainsSearchResults;

        BrainsListSortOption = settings.BrainsListSortOption;

        BrainsListGroupOption = settings.BrainsListGroupOption;

        // Copied into a plain Dictionary, so later changes to the source dictionary do not show up
        // in this snapshot. Keys are already unique in the source, so the copy cannot hit a
        // duplicate-key error.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(settings.BrainsLastAccessed);

        // The list copy keeps both order and duplicates. For example, the IDs [A, B, A] stay as
        // three entries in that order.
        FavoriteBrainsIdsList = new List<Guid>(settings.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// Builds a fresh editable settings object. Both collections are copied, so later edits to the
    /// returned settings never reach this record. A null CaptureExtensionUiSettings, as left by the
    /// parameterless constructor unless JSON supplied it, gives default nested settings.
    /// </summary>
    public UserSettings ToSettings()
    {
        // BrainsLastAccessed is rebuilt as a ConcurrentDictionary, so the editable side gets a
        // thread-safe map, while the record itself keeps a plain Dictionary behind a read-only
        // interface. A round trip through the settings constructor and back yields equal values in
        // fresh collections.
        return new UserSettings
        {
            LanguageSelection = LanguageSelection,

            AiGenerationLanguage = AiGenerationLanguage,

            AutoDetectLanguage = AutoDetectLanguage,

            CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToSettings() ?? new(),

            WindowTheme = WindowTheme,

            EnableSpellcheck = EnableSpellcheck,

            AutoCapitalizeThoughtNameOnCreation = AutoCapitalizeThoughtNameOnCreation,

            ActivateLastCreatedThought = ActivateLastCreatedThought,

            DefaultEditMode = DefaultEditMode,

            UseCustomDateTimeFormat = UseCustomDateTimeFormat,

            CustomDateTimeFormat = CustomDateTimeFormat,

            IncludeTitle = IncludeTitle,

            IncludeLabel = IncludeLabel,

            ShowThoughtDetailsSection = ShowThoughtDetailsSection,

            LastShowThoughtDetailsSectionState = LastShowThoughtDetailsSectionState,

            IncludeLinksAndMentions = IncludeLinksAndMentions,

            IncludeAttachments = IncludeAttachments,

            PreventWidowsAndOrphans = PreventWidowsAndOrphans,

            PreventOrphanHeaders = PreventOrphanHeaders,

            ReplaceUrlWithPageTitle = ReplaceUrlWithPageTitle,

            PasteWithoutFormattingAsDefault = PasteWithoutFormattingAsDefault,

            HidePublicBrainsSearchResults = HidePublicBrainsSearchResults,

            HideFavPublicBrainsSearchResults = HideFavPublicBrainsSearchResults,

            HideSharedBrainsSearchResults = HideSharedBrainsSearchResults,

            HideUserBrainsSearchResults = HideUserBrainsSearchResults,

            BrainsListSortOption = BrainsListSortOption,

            BrainsListGroupOption = BrainsListGroupOption,

            BrainsLastAccessed = new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),

            FavoriteBrainsIdsList = new List<Guid>(FavoriteBrainsIdsList)
        };
    }
}
