/*
 * Holds one user's settings as an immutable record, serialized with Newtonsoft.Json, and converts
 * to and from the mutable UserSettingsRecordTmp. Each public property is an init-only wrapper over
 * a readonly field, so the field initializers supply defaults that the parameterless constructor
 * and object initializers keep unless they overwrite them. The UserSettingsRecordTmp constructor
 * and ToTmpObject map the same 29 properties in opposite directions. Both directions copy the two
 * collections into new instances, so editing one side's collections never changes the other.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

public record UserSettingsRecord
{
    /// <summary>
    /// Starts both collections empty so readers can enumerate them without a null check.
    /// CaptureExtensionUiSettings is left null here; ToTmpObject allows for that.
    /// </summary>
    public UserSettingsRecord()
    {
        BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Field initializers run before this body, so their defaults are overwritten by whatever the
    /// Tmp object holds. A null BrainsLastAccessed or FavoriteBrainsIdsList on the Tmp object makes
    /// the Dictionary or List copy constructor throw ArgumentNullException.
    /// </summary>
    public UserSettingsRecord(UserSettingsRecordTmp original)
    {
        LanguageSelectionString = original.LanguageSelectionString;
        AiGenerationLanguage = original.AiGenerationLanguage;
        AutoDetectLanguage = original.AutoDetectLanguage;
        // The nested settings pass through the CaptureExtensionUISettingsRecord constructor rather
        // than being assigned directly, so the record type is built from the Tmp's nested value.
        CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(original.CaptureExtensionUiSettings);
        WindowTheme = original.WindowTheme;
        EnableSpellcheck = original.EnableSpellcheck;
        AutoCapitalizeThoughtNameOnCreation = original.AutoCapitalizeThoughtNameOnCreation;
        ActivateLastCreatedThought = original.ActivateLastCreatedThought;
        DefaultEditMode = original.DefaultEditMode;
        UseCustomDateTimeFormat = original.UseCustomDateTimeFormat;
        CustomDateTimeFormat = original.CustomDateTimeFormat;
        IncludeTitle = original.IncludeTitle;
        IncludeLabel = original.IncludeLabel;
        ShowThoughtDetailsSection = original.ShowThoughtDetailsSection;
        LastShowThoughtDetailsSectionState = original.LastShowThoughtDetailsSectionState;
        IncludeLinksAndMentions = original.IncludeLinksAndMentions;
        IncludeAttachments = original.IncludeAttachments;
        PreventWidowsAndOrphans = original.PreventWidowsAndOrphans;
        PreventOrphanHeaders = original.PreventOrphanHeaders;
        ReplaceUrlWithPageTitle = original.ReplaceUrlWithPageTitle;
        PasteWithoutFormattingAsDefault = original.PasteWithoutFormattingAsDefault;
        HidePublicBrainsSearchResults = original.HidePublicBrainsSearchResults;
        HideFavPublicBrainsSearchResults = original.HideFavPublicBrainsSearchResults;
        HideSharedBrainsSearchResults = original.HideSharedBrainsSearchResults;
        HideUserBrainsSearchResults = original.HideUserBrainsSearchResults;
        BrainsListSortOption = original.BrainsListSortOption;
        BrainsListGroupOption = original.BrainsListGroupOption;
        // Copying the entries into a new Dictionary, and the ids into a new List below, means
        // later edits to the Tmp object's collections do not show up in this record.
        BrainsLastAccessed = new Dictionary<Guid, DateTime>(original.BrainsLastAccessed);
        FavoriteBrainsIdsList = new List<Guid>(original.FavoriteBrainsIdsList);
    }

    /// <summary>
    /// These defaults apply only when a property is not set through an initializer or the Tmp
    /// constructor, for example English for both language settings and true for AutoDetectLanguage.
    /// </summary>
    private readonly LanguageSelection languageSelectionString = LanguageSelection.English;
    private readonly LanguageSelection aiGenerationLanguage = LanguageSelection.English;
    private readonly bool autoDetectLanguage = true;
    /// <summary>
    /// Stays null on a record built with the parameterless constructor unless an initializer sets
    /// it.
    /// </summary>
    private readonly CaptureExtensionUISettingsRecord captureExtensionUiSettings;
    private readonly ColorThemes windowTheme;
    private readonly bool enableSpellcheck;
    private readonly bool autoCapitalizeThoughtNameOnCreation;
    private readonly bool activateLastCreatedThought;
    private readonly EditMode defaultEditMode;
    private readonly bool useCustomDateTimeFormat;
    /// <summary>
    /// A .NET custom format pattern: month and day without leading zeros, a four-digit year, a
    /// 12-hour clock via h and an AM/PM designator via tt.
    /// </summary>
    private readonly string customDateTimeFormat = "M/d/yyyy h:mm:ss tt";
    private readonly bool includeTitle;
    private readonly bool includeLabel;
    private readonly bool showThoughtDetailsSection;
    private readonly bool lastShowThoughtDetailsSectionState;
    private readonly bool includeLinksAndMentions;
    private readonly bool includeAttachments;
    private readonly bool preventWidowsAndOrphans;
    private readonly bool preventOrphanHeaders;
    private readonly bool replaceUrlWithPageTitle;
    private readonly bool pasteWithoutFormattingAsDefault;
    private readonly bool hidePublicBrainsSearchResults;
    private readonly bool hideFavPublicBrainsSearchResults;
    private readonly bool hideSharedBrainsSearchResults;
    private readonly bool hideUserBrainsSearchResults;
    private readonly BrainsListSortOption brainsListSortOption;
    private readonly BrainsListGroupOption brainsListGroupOption;
    /// <summary>
    /// Record equality compares these fields with the default comparer, which for the dictionary
    /// and list is reference equality. Two records holding identical entries in separate
    /// collections therefore compare as unequal.
    /// </summary>
    private readonly IReadOnlyDictionary<Guid, DateTime> brainsLastAccessed;
    private readonly IReadOnlyList<Guid> favoriteBrainsIdsList;

    /// <summary>
    /// StringEnumConverter writes the enum member name rather than its number. Order fixes the
    /// property's position in the JSON output. PropertyName pins the JSON key so renaming the C#
    /// property does not change stored data.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty(Order = 0, PropertyName = "LanguageSelectionString")]
    public LanguageSelection LanguageSelectionString { get => languageSelectionString; init => languageSelectionString = value; }
    
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty(Order = 1, PropertyName = "AiGenerationLanguage")]
    public LanguageSelection AiGenerationLanguage { get => aiGenerationLanguage; init => aiGenerationLanguage = value; }
    
    /// <summary>
    /// Defaults to true through the field initializer when the JSON or initializer leaves it out.
    /// </summary>
    [JsonProperty(Order = 2, PropertyName = "AutoDetectLanguage")]
    public bool AutoDetectLanguage { get => autoDetectLanguage; init => autoDetectLanguage = value; }
    
    /// <summary>
    /// Written as a nested JSON object; a null value is the case ToTmpObject replaces with a fresh
    /// default.
    /// </summary>
    [JsonProperty(Order = 3, PropertyName = "CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get => captureExtensionUiSettings; init => captureExtensionUiSettings = value; }
    
    /// <summary>
    /// Unlike the two language properties, this enum has no converter attribute here, so its JSON
    /// form depends on the serializer settings in use. The same holds for DefaultEditMode and the
    /// list sort and group options.
    /// </summary>
    [JsonProperty(Order = 4, PropertyName = "WindowTheme")]
    public ColorThemes WindowTheme { get => windowTheme; init => windowTheme = value; }
    
    [JsonProperty(Order = 5, PropertyName = "EnableSpellcheck")]
    public bool EnableSpellcheck { get => enableSpellcheck; init => enableSpellcheck = value; }
    
    [JsonProperty(Order = 6, PropertyName = "AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get => autoCapitalizeThoughtNameOnCreation; init => autoCapitalizeThoughtNameOnCreation = value; }

    [JsonProperty(Order = 7, PropertyName = "ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get => activateLastCreatedThought; init => activateLastCreatedThought = value; }
    
    [JsonProperty(Order = 8, PropertyName = "DefaultEditMode")]
    public EditMode DefaultEditMode { get => defaultEditMode; init => defaultEditMode = value; }
    
    [JsonProperty(Order = 9, PropertyName = "UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat {get => useCustomDateTimeFormat; init => useCustomDateTimeFormat = value;}
    
    /// <summary>
    /// Keeps the initializer's pattern unless an initializer, JSON or the Tmp constructor sets
    /// another string.
    /// </summary>
    [JsonProperty(Order = 10, PropertyName = "CustomDateTimeFormat")]
    public string CustomDateTimeFormat { get => customDateTimeFormat; init => customDateTimeFormat = value; }
    
    [JsonProperty(Order = 11, PropertyName = "IncludeTitle")]
    public bool IncludeTitle { get => includeTitle; init => includeTitle = value; }
    
    [JsonProperty(Order = 12, PropertyName = "IncludeLabel")]
    public bool IncludeLabel { get => includeLabel; init => includeLabel = value; }
    
    [JsonProperty(Order = 13, PropertyName = "ShowThoughtDetailsSection")]
    public bool ShowThoughtDetailsSection { get => showThoughtDetailsSection; init => showThoughtDetailsSection = value; }
    
    /// <summary>
    /// Stored separately from ShowThoughtDetailsSection, so both values are persisted and copied
    /// independently.
    /// </summary>
    [JsonProperty(Order = 14, PropertyName = "LastShowThoughtDetailsSectionState")]
    public bool LastShowThoughtDetailsSectionState { get => lastShowThoughtDetailsSectionState; init => lastShowThoughtDetailsSectionState = value; }
    
    [JsonProperty(Order = 15, PropertyName = "IncludeLinksAndMentions")]
    public bool IncludeLinksAndMentions { get => includeLinksAndMentions; init => includeLinksAndMentions = value; }
    
    [JsonProperty(Order = 16, PropertyName = "IncludeAttachments")]
    public bool IncludeAttachments { get => includeAttachments; init => includeAttachments = value; }
    
    [JsonProperty(Order = 17, PropertyName = "PreventWidowsAndOrphans")]
    public bool PreventWidowsAndOrphans { get => preventWidowsAndOrphans; init => preventWidowsAndOrphans = value; }
    
    [JsonProperty(Order = 18, PropertyName = "PreventOrphanHeaders")]
    public bool PreventOrphanHeaders { get => preventOrphanHeaders; init => preventOrphanHeaders = value; }
    
    [JsonProperty(Order = 19, PropertyName = "ReplaceUrlWithPageTitle")]
    public bool ReplaceUrlWithPageTitle { get => replaceUrlWithPageTitle; init => replaceUrlWithPageTitle = value; }
    
    [JsonProperty(Order = 20, PropertyName = "PasteWithoutFormattingAsDefault")]
    public bool PasteWithoutFormattingAsDefault { get => pasteWithoutFormattingAsDefault; init => pasteWithoutFormattingAsDefault = value; }
    
    [JsonProperty(Order = 21, PropertyName = "HidePublicBrainsSearchResults")]
    public bool HidePublicBrainsSearchResults { get => hidePublicBrainsSearchResults; init => hidePublicBrainsSearchResults = value; }
    
    [JsonProperty(Order = 22, PropertyName = "HideFavPublicBrainsSearchResults")]
    public bool HideFavPublicBrainsSearchResults { get => hideFavPublicBrainsSearchResults; init => hideFavPublicBrainsSearchResults = value; }
    
    [JsonProperty(Order = 23, PropertyName = "HideSharedBrainsSearchResults")]
    public bool HideSharedBrainsSearchResults { get => hideSharedBrainsSearchResults; init => hideSharedBrainsSearchResults = value; }
    
    [JsonProperty(Order = 24, PropertyName = "HideUserBrainsSearchResults")]
    public bool HideUserBrainsSearchResults { get => hideUserBrainsSearchResults; init => hideUserBrainsSearchResults = value; }

    /// <summary>
    /// Sort and group options are independent enums, each carried through both conversions
    /// unchanged.
    /// </summary>
    [JsonProperty(Order = 25, PropertyName = "BrainsListSortOption")]
    public BrainsListSortOption BrainsListSortOption { get => brainsListSortOption; init => brainsListSortOption = value; }

    [JsonProperty(Order = 26, PropertyName = "BrainsListGroupOption")]
    public BrainsListGroupOption BrainsListGroupOption { get => brainsListGroupOption; init => brainsListGroupOption = value; }

    /// <summary>
    /// Maps brain ids to DateTime values, written as a JSON object keyed by the Guid text.
    /// </summary>
    [JsonProperty(Order = 27, PropertyName = "BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get => brainsLastAccessed; init => brainsLastAccessed = value; }

    /// <summary>
    /// Kept as an ordered list, so the JSON array order and any repeated ids are preserved as
    /// given.
    /// </summary>
    [JsonProperty(Order = 28, PropertyName = "FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get => favoriteBrainsIdsList; init => favoriteBrainsIdsList = value; }

    /// <summary>
    /// Builds a mutable copy for code that needs to change settings. Nested settings go through
    /// their own ToTmpObject, and a null nested value becomes a new default Tmp instead of null.
    /// The dictionary is copied into a ConcurrentDictionary and the ids into a new List, so changes
    /// to the result do not reach this record. If either collection was set to null through an
    /// initializer, these copy constructors throw ArgumentNullException.
    /// </summary>
    public UserSettingsRecordTmp ToTmpObject()
    {
        // Passing the result to the UserSettingsRecordTmp constructor yields a record with the
        // same values. The one exception is a null CaptureExtensionUiSettings, which comes back as
        // a record built from a default Tmp rather than null.
        return new UserSettingsRecordTmp
        {
            LanguageSelectionString = LanguageSelectionString,
            AiGenerationLanguage = AiGenerationLanguage,
            AutoDetectLanguage = AutoDetectLanguage,
            CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToTmpObject() ?? new(),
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
            FavoriteBrainsIdsList = new List<Guid>(FavoriteBrainsIdsList),
        };
    }
}
