namespace WelreLio.Core.Settings;

using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Language = WelreLio.Core.Enums.Language;
using Theme = WindowTheme;
using BrainsListSort = BrainsListSortOption;
using BrainsListGroup = BrainsListGroupOption;
using CaptureExtensionUISettingsRecord = WelreLio.CaptureExtension.Models.CaptureExtensionUISettingsRecord;

/// <summary>
/// User-specific settings for WelreLio application.
/// Immutable record type that stores user preferences for content capture, UI themes,  brain display options, and
/// search filters.
/// </summary>
public record UserSettingsRecord
{
    /// <summary>
    /// Default constructor for JSON deserialization
    /// </summary>
    public UserSettingsRecord()
    {
        // Initialised here so that a saved file without these keys still deserializes to empty
        // collections and not null, since Newtonsoft.Json builds the record through this
        // constructor and only sets the keys it finds.
        this.BrainsLastAccessed = new Dictionary<Guid, DateTime>();
        this.FavoriteBrainsIdsList = new List<Guid>();
    }

    /// <summary>
    /// Creates a record holding the values of the given user settings
    /// </summary>
    public UserSettingsRecord(UserSettings userSettings)
    {
        // Every property is copied by hand here and again in ToUserSettings. A new property has to
        // be added in both places, or it is silently lost on each round trip between the record
        // and the editable settings.
        this.LanguageSelection = userSettings.LanguageSelection;
        this.AiGenerationLanguage = userSettings.AiGenerationLanguage;
        this.AutoDetectLanguage = userSettings.AutoDetectLanguage;
        // The nested capture settings become their own record, so this record does not share an
        // editable object with the source settings.
        this.CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(userSettings.CaptureExtensionUiSettings);
        this.WindowTheme = userSettings.WindowTheme;
        this.EnableSpellcheck = userSettings.EnableSpellcheck;
        this.AutoCapitalizeThoughtNameOnCreation = userSettings.AutoCapitalizeThoughtNameOnCreation;
        this.ActivateLastCreatedThought = userSettings.ActivateLastCreatedThought;
        this.DefaultEditMode = userSettings.DefaultEditMode;
        this.UseCustomDateTimeFormat = userSettings.UseCustomDateTimeFormat;
        this.CustomDateTimeFormat = userSettings.CustomDateTimeFormat;
        this.IncludeTitle = userSettings.IncludeTitle;
        this.IncludeLabel = userSettings.IncludeLabel;
        this.ShowThoughtDetailsSection = userSettings.ShowThoughtDetailsSection;
        this.LastShowThoughtDetailsSectionState = userSettings.LastShowThoughtDetailsSectionState;
        this.IncludeLinksAndMentions = userSettings.IncludeLinksAndMentions;
        this.IncludeAttachments = userSettings.IncludeAttachments;
        this.PreventWidowsAndOrphans = userSettings.PreventWidowsAndOrphans;
        this.PreventOrphanHeaders = userSettings.PreventOrphanHeaders;
        this.ReplaceUrlWithPageTitle = userSettings.ReplaceUrlWithPageTitle;
        this.PasteWithoutFormattingAsDefault = userSettings.PasteWithoutFormattingAsDefault;
        this.HidePublicBrainsSearchResults = userSettings.HidePublicBrainsSearchResults;
        this.HideFavPublicBrainsSearchResults = userSettings.HideFavPublicBrainsSearchResults;
        this.HideSharedBrainsSearchResults = userSettings.HideSharedBrainsSearchResults;
        this.HideUserBrainsSearchResults = userSettings.HideUserBrainsSearchResults;
        this.BrainsListSortOption = userSettings.BrainsListSortOption;
        this.BrainsListGroupOption = userSettings.BrainsListGroupOption;
        // The cast picks the Dictionary copy constructor, so the record holds its own snapshot and
        // later edits to the settings never reach it. The source must really be an
        // IDictionary<Guid, DateTime>, or the cast throws at run time.
        this.BrainsLastAccessed = new Dictionary<Guid, DateTime>(userSettings.BrainsLastAccessed);
        // A copy for the same reason. Order and any duplicate ids are kept exactly as they are in
        // the source list.
        this.FavoriteBrainsIdsList = new List<Guid>(userSettings.FavoriteBrainsIds);
    }

    /// <summary>
    /// Creates editable user settings that hold the current values
    /// </summary>
    public UserSettings ToUserSettings()
    {
        // The two collections are copied into new instances. Their entries are Guid and DateTime
        // values, so changes made to the returned settings never alter this record.
        return new UserSettings
        {
            LanguageSelection = this.LanguageSelection,
            AiGenerationLanguage = this.AiGenerationLanguage,
            AutoDetectLanguage = this.AutoDetectLanguage,
            CaptureExtensionUiSettings = this.CaptureExtensionUiSettings?.ToSettings() ?? new(),
            WindowTheme = this.WindowTheme,
            EnableSpellcheck = this.EnableSpellcheck,
            AutoCapitalizeThoughtNameOnCreation = this.AutoCapitalizeThoughtNameOnCreation,
            ActivateLastCreatedThought = this.ActivateLastCreatedThought,
            DefaultEditMode = this.DefaultEditMode,
            UseCustomDateTimeFormat = this.UseCustomDateTimeFormat,
            CustomDateTimeFormat = this.CustomDateTimeFormat,
            IncludeTitle = this.IncludeTitle,
            IncludeLabel = this.IncludeLabel,
            ShowThoughtDetailsSection = this.ShowThoughtDetailsSection,
            LastShowThoughtDetailsSectionState = this.LastShowThoughtDetailsSectionState,
            IncludeLinksAndMentions = this.IncludeLinksAndMentions,
            IncludeAttachments = this.IncludeAttachments,
            PreventWidowsAndOrphans = this.PreventWidowsAndOrphans,
            PreventOrphanHeaders = this.PreventOrphanHeaders,
            ReplaceUrlWithPageTitle = this.ReplaceUrlWithPageTitle,
            PasteWithoutFormattingAsDefault = this.PasteWithoutFormattingAsDefault,
            HidePublicBrainsSearchResults = this.HidePublicBrainsSearchResults,
            HideFavPublicBrainsSearchResults = this.HideFavPublicBrainsSearchResults,
            HideSharedBrainsSearchResults = this.HideSharedBrainsSearchResults,
            HideUserBrainsSearchResults = this.HideUserBrainsSearchResults,
            BrainsListSortOption = this.BrainsListSortOption,
            BrainsListGroupOption = this.BrainsListGroupOption,
            BrainsLastAccessed = new ConcurrentDictionary<Guid, DateTime>(this.BrainsLastAccessed),
            FavoriteBrainsIds = new List<Guid>(this.FavoriteBrainsIdsList),
        };
    }
    
    #region User Account Info

    /// <summary>
    /// Language used to display the application
    /// </summary>
    private readonly Language languageSelection = Language.English;

    /// <inheritdoc cref="languageSelection" />
    [JsonProperty("LanguageSelectionString")]
    [JsonConverter(typeof(StringEnumConverter))]
    public Language LanguageSelection
    {
        // The JSON key is "LanguageSelectionString", not the property name. Renaming either one
        // stops previously saved files from loading this value.
        get => this.languageSelection;
        // A backing field with an initialiser keeps English as the default whenever the key is
        // missing from the file. The value is stored as the enum member's name, so renaming a
        // Language member breaks files that were saved earlier.
        init => this.languageSelection = value;
    }

    /// <summary>
    /// The language to apply to thought created via the chat,
    /// this can only be used if the content is not translated
    /// </summary>
    private readonly Language aiGenerationLanguage = Language.English;

    /// <inheritdoc cref="aiGenerationLanguage" />
    [JsonProperty("AiGenerationLanguage")]
    [JsonConverter(typeof(StringEnumConverter))]
    public Language AiGenerationLanguage
    {
        // This also defaults to English when the key is missing. Like LanguageSelection, it is
        // written as the enum name, not a number.
        get => this.aiGenerationLanguage;
        init => this.aiGenerationLanguage = value;
    }

    /// <summary>
    /// Indicates wether to detect the all the language supported on the platform or not
    /// If this method isn't used the all thoughts will be captured as default saved language
    /// </summary>
    private readonly bool autoDetectLanguage = true;

    /// <inheritdoc cref="autoDetectLanguage" />
    [JsonProperty("AutoDetectLanguage")]
    public bool AutoDetectLanguage
    {
        // This defaults to true when the key is missing, unlike the plain bool properties below,
        // which fall back to false.
        get => this.autoDetectLanguage;
        init => this.autoDetectLanguage = value;
    }
    #endregion User Account Info

    #region UiSettings

    #region Capture

    /// <summary>
    /// Special settings for the extension when using "save to brain" or "Update brain with this web page".
    /// </summary>
    [JsonProperty("CaptureExtensionUiSettings")]
    public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }
    
    #endregion Capture

    #region Plugin Settings
    
    /// <summary>
    /// Theme of the application window
    /// </summary>
    [JsonProperty("WindowTheme")]
    public Theme WindowTheme { get; init; }
    
    /// <summary>
    /// To enable the spell check or not
    /// </summary>
    [JsonProperty("EnableSpellcheck")]
    public bool EnableSpellcheck { get; init; }
    
    /// <summary>
    /// Allow the user to turn off the auto capitalization
    /// </summary>
    [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
    public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

    /// <summary>
    /// Activates the last created thought
    /// </summary>
    [JsonProperty("ActivateLastCreatedThought")]
    public bool ActivateLastCreatedThought { get; init; }

    /// <summary>
    /// Default edit mode when welrelio is open
    /// </summary>
    [JsonProperty("DefaultEditMode")]
    public EditMode DefaultEditMode { get; init; }
    #endregion Plugin Settings

    #region ThoughtNavigator Settings
    
    /// <summary>
    /// Whether the custom date and time format is used
    /// </summary>
    [JsonProperty("UseCustomDateTimeFormat")]
    public bool UseCustomDateTimeFormat { get; init; }
    
    /// <summary>
    /// Custom date and time format
    /// </summary>
    private readonly string customDateTimeFormat = "M/d/yyyy h:mm:ss tt";
    
    /// <inheritdoc cref="customDateTimeFormat" />
    [JsonProperty("CustomDateTimeFormat")]
    public string CustomDateTimeFormat
    {
        // The default uses .NET custom format specifiers. Under an en-US culture, 14:05:09 renders
        // as "2:05:09 PM" after the month/day/year part, and "/" takes the current culture's date
        // separator.
        get => this.customDateTimeFormat;
        // Any value set here replaces the default, including the one read from the file. Nothing
        // here checks that the string is a valid format.
        init => this.customDateTimeFormat = value;
    }
    
    /// <summary>
    /// Displays welrelio title above welrelio search bar.
    /// </summary>
    [JsonProperty("IncludeTitle")]
    public bool IncludeTitle { get; init; }

    /// <summary>
    /// Displays the label.
    /// </summary>
    [JsonProperty("IncludeLabel")]
    public bool IncludeLabel { get; init; }
    #endregion ThoughtNavigator Settings

    #region Enhanced Details Settings
    
    /// <summary>
    /// Shows the thought details section
    /// </summary>
    [JsonProperty("ShowThoughtDetailsSection")]
    public bool ShowThoughtDetailsSection { get; init; }

    /// <summary>
    /// Last state of the thought details section
    /// </summary>
    [JsonProperty("LastShowThoughtDetailsSectionState")]
    public bool LastShowThoughtDetailsSectionState { get; init; }
    
    /// <summary>
    /// Displays links and mentions in the search results.
    /// </summary>
    [JsonProperty("IncludeLinksAndMentions")]
    public bool IncludeLinksAndMentions { get; init; }

    /// <summary>
    /// Displays attachments in the search results.
    /// </summary>
    [JsonProperty("IncludeAttachments")]
    public bool IncludeAttachments { get; init; }
    
    #endregion Enhanced Details Settings

    #region Browser Extension Settings

    /// <summary>
    /// Prevents widows and orphans
    /// </summary>
    [JsonProperty("PreventWidowsAndOrphans")]
    public bool PreventWidowsAndOrphans { get; init; }

    /// <summary>
    /// Prevents orphan headers
    /// </summary>
    [JsonProperty("PreventOrphanHeaders")]
    public bool PreventOrphanHeaders { get; init; }
    
    /// <summary>
    /// Replaces an url with the title of its page
    /// </summary>
    [JsonProperty("ReplaceUrlWithPageTitle")]
    public bool ReplaceUrlWithPageTitle { get; init; }
    
    #endregion Browser Extension Settings

    #region Browser Editor Settings
    
    /// <summary>
    /// Paste without Formatting
    /// </summary>
    [JsonProperty("PasteWithoutFormattingAsDefault")]
    public bool PasteWithoutFormattingAsDefault { get; init; }
    
    #endregion Browser Editor Settings

    #region Public Brain Search Settings

    /// <summary>
    /// Hide search results from public brains
    /// </summary>
    [JsonProperty("HidePublicBrainsSearchResults")]
    public bool HidePublicBrainsSearchResults { get; init; }
    
    /// <summary>
    /// Hide search results from favorited public brains
    /// </summary>
    [JsonProperty("HideFavPublicBrainsSearchResults")]
    public bool HideFavPublicBrainsSearchResults { get; init; }

    /// <summary>
    /// Hide search results from shared brains
    /// </summary>
    [JsonProperty("HideSharedBrainsSearchResults")]
    public bool HideSharedBrainsSearchResults { get; init; }
    
    /// <summary>
    /// Hide search results from user's own brains
    /// </summary>
    [JsonProperty("HideUserBrainsSearchResults")]
    public bool HideUserBrainsSearchResults { get; init; }

    #endregion Public Brain Search Settings

    #region Brains List Control Settings
    
    /// <summary>
    /// How the brains list is sorted when loaded
    /// </summary>
    [JsonProperty("BrainsListSortOption")]
    public BrainsListSort BrainsListSortOption { get; init; }
    
    /// <summary>
    /// How the brains list is grouped
    /// </summary>
    [JsonProperty("BrainsListGroupOption")]
    public BrainsListGroup BrainsListGroupOption { get; init; }

    /// <summary>
    /// List of Brains that where last openned by the user
    /// has a time stamp of the last time welrelio was accessed
    /// </summary>
    [JsonProperty("BrainsLastAccessed")]
    public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

    /// <summary>
    /// List of favorite brains ids, allows the brains list to show favorites without opening welrelio
    /// </summary>
    [JsonProperty("FavoriteBrainsIdsList")]
    public IReadOnlyList<Guid> FavoriteBrainsIdsList { get; init; }
    #endregion Brains List Control Settings
    #endregion UiSettings
}
