/*
 * Holds a user's settings as an immutable record whose values are set only by a constructor or an
 * init accessor. Each property is read from and written to JSON by Newtonsoft under a fixed key.
 * The record converts both ways with UserSettingsContainerRecord: one constructor copies all of a
 * container's values in, and ToContainerRecord builds a new container from this record's values.
 * The nested capture-extension settings go through their own record's constructor and
 * ToContainerRecord. Both collections are copied into new instances in each direction, so the
 * record and the container never hold the same collection object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.Sys.Settings;

// ReSharper disable once CheckNamespace
namespace WelreLio.Settings;

/// <summary>
/// It is critical to keep the names of the properties the same as in the original UserSettingsRecord class for JSON serialization/deserialization to work properly.
/// </summary>
public record UserSettingsRecord
{
	/// <summary>
	/// These field initializers are the defaults for a record built with the parameterless
	/// constructor when no init accessor overwrites them. The container constructor assigns every
	/// property, so these defaults are replaced there.
	/// </summary>
	private readonly bool _autoDetectLanguage = true;
	private readonly LanguageEnum _languageSelection = LanguageEnum.English;
	private readonly LanguageEnum _aiGenerationLanguage = LanguageEnum.English;
	/// <summary>
	/// .NET custom pattern: month and day without leading zeros, four-digit year, 12-hour clock
	/// with seconds and an AM/PM designator. It only takes effect while no other value is assigned
	/// to CustomDateTimeFormat.
	/// </summary>
	private readonly string _customDateTimeFormat = "M/d/yyyy h:mm:ss tt";
	/// <summary>
	/// Stays null on a record from the parameterless constructor unless it is set through its init
	/// accessor. ToContainerRecord handles that null case explicitly.
	/// </summary>
	private readonly CaptureExtensionUISettingsRecord _captureExtensionUiSettings;
	private readonly WindowThemeEnum _windowTheme;
	private readonly bool _enableSpellcheck;
	private readonly bool _autoCapitalizeThoughtNameOnCreation;
	private readonly bool _activateLastCreatedThought;
	private readonly EditModeEnum _defaultEditMode;
	private readonly bool _useCustomDateTimeFormat;
	private readonly bool _includeTitle;
	private readonly bool _includeLabel;
	private readonly bool _showThoughtDetailsSection;
	private readonly bool _lastShowThoughtDetailsSectionState;
	private readonly bool _includeLinksAndMentions;
	private readonly bool _includeAttachments;
	private readonly bool _preventWidowsAndOrphans;
	private readonly bool _preventOrphanHeaders;
	private readonly bool _replaceUrlWithPageTitle;
	private readonly bool _pasteWithoutFormattingAsDefault;
	private readonly bool _hidePublicBrainsSearchResults;
	private readonly bool _hideFavPublicBrainsSearchResults;
	private readonly bool _hideSharedBrainsSearchResults;
	private readonly bool _hideUserBrainsSearchResults;
	private readonly BrainSortOption _brainsListSortOption;
	private readonly BrainGroupOption _brainsListGroupOption;
	/// <summary>
	/// Exposed only through read-only interfaces, but the constructors store a fresh Dictionary and
	/// List, so callers cannot change the record's contents through these properties.
	/// </summary>
	private readonly IReadOnlyDictionary<Guid, DateTime> _brainsLastAccessed;
	private readonly IReadOnlyList<Guid> _favoriteBrainsIdsList;

	/// <summary>
	/// Both collections start empty because ToContainerRecord passes them to collection copy
	/// constructors, which throw ArgumentNullException on null. CaptureExtensionUiSettings is left
	/// null here.
	/// </summary>
	public UserSettingsRecord()
	{
		BrainsLastAccessed = new Dictionary<Guid, DateTime>();
		FavoriteBrainsIdsList = new List<Guid>();
	}

	/// <summary>
	/// Copies a container into a new record. A null container throws a NullReferenceException on
	/// the first read. Scalar values are copied directly, while the nested settings and both
	/// collections are rebuilt, so later changes to the container's collections do not show up in
	/// this record.
	/// </summary>
	public UserSettingsRecord(UserSettingsContainerRecord container)
	{
		LanguageSelectionString = container.LanguageSelectionString;
		AiGenerationLanguage = container.AiGenerationLanguage;
		AutoDetectLanguage = container.AutoDetectLanguage;
		// The nested container is converted by CaptureExtensionUISettingsRecord's own constructor,
		// so any null handling for it depends on that constructor.
		CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(container.CaptureExtensionUiSettings);
		WindowTheme = container.WindowTheme;
		EnableSpellcheck = container.EnableSpellcheck;
		AutoCapitalizeThoughtNameOnCreation = container.AutoCapitalizeThoughtNameOnCreation;
		ActivateLastCreatedThought = container.ActivateLastCreatedThought;
		DefaultEditMode = container.DefaultEditMode;
		UseCustomDateTimeFormat = container.UseCustomDateTimeFormat;
		// Replaces the default format with the container's value, whatever it is, including null.
		CustomDateTimeFormat = container.CustomDateTimeFormat;
		IncludeTitle = container.IncludeTitle;
		IncludeLabel = container.IncludeLabel;
		ShowThoughtDetailsSection = container.ShowThoughtDetailsSection;
		LastShowThoughtDetailsSectionState = container.LastShowThoughtDetailsSectionState;
		IncludeLinksAndMentions = container.IncludeLinksAndMentions;
		IncludeAttachments = container.IncludeAttachments;
		PreventWidowsAndOrphans = container.PreventWidowsAndOrphans;
		PreventOrphanHeaders = container.PreventOrphanHeaders;
		ReplaceUrlWithPageTitle = container.ReplaceUrlWithPageTitle;
		PasteWithoutFormattingAsDefault = container.PasteWithoutFormattingAsDefault;
		HidePublicBrainsSearchResults = container.HidePublicBrainsSearchResults;
		HideFavPublicBrainsSearchResults = container.HideFavPublicBrainsSearchResults;
		HideSharedBrainsSearchResults = container.HideSharedBrainsSearchResults;
		HideUserBrainsSearchResults = container.HideUserBrainsSearchResults;
		BrainsListSortOption = container.BrainsListSortOption;
		BrainsListGroupOption = container.BrainsListGroupOption;
		// Dictionary's copy constructor accepts an IDictionary<Guid, DateTime>, hence the cast.
		// The cast throws InvalidCastException if the container's object does not implement that
		// interface. A null collection makes the copy constructor throw.
		BrainsLastAccessed = new Dictionary<Guid, DateTime>((IDictionary<Guid, DateTime>)container.BrainsLastAccessed);
		// Copies the ids into a new list in the same order, keeping any duplicates.
		FavoriteBrainsIdsList = new List<Guid>(container.FavoriteBrainsIdsList);
	}

	/// <summary>
	/// It is critical to keep the names of the properties the same as in the original UserSettingsRecord class for JSON serialization/deserialization to work properly.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("LanguageSelectionString")]
	public LanguageEnum LanguageSelectionString
	{
		get => _languageSelection;
		init => _languageSelection = value;
	}

	/// <summary>
	/// StringEnumConverter writes the enum member name instead of its number, so renaming a
	/// LanguageEnum member changes the stored JSON and breaks reading older values.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("AiGenerationLanguage")]
	public LanguageEnum AiGenerationLanguage
	{
		get => _aiGenerationLanguage;
		init => _aiGenerationLanguage = value;
	}

	/// <summary>
	/// The JsonProperty names here and below pin each JSON key to its current spelling, so renaming
	/// the C# property alone does not change the stored format.
	/// </summary>
	[JsonProperty("AutoDetectLanguage")]
	public bool AutoDetectLanguage
	{
		get => _autoDetectLanguage;
		init => _autoDetectLanguage = value;
	}

	/// <summary>
	/// Serialized as a nested JSON object, or as null when the field was never set.
	/// </summary>
	[JsonProperty("CaptureExtensionUiSettings")]
	public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings
	{
		get => _captureExtensionUiSettings;
		init => _captureExtensionUiSettings = value;
	}

	/// <summary>
	/// Unlike the two language properties, this enum has no StringEnumConverter attribute, so
	/// whether it is written as a name or a number depends on the serializer settings in use.
	/// </summary>
	[JsonProperty("WindowTheme")]
	public WindowThemeEnum WindowTheme
	{
		get => _windowTheme;
		init => _windowTheme = value;
	}

	[JsonProperty("EnableSpellcheck")]
	public bool EnableSpellcheck
	{
		get => _enableSpellcheck;
		init => _enableSpellcheck = value;
	}

	[JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
	public bool AutoCapitalizeThoughtNameOnCreation
	{
		get => _autoCapitalizeThoughtNameOnCreation;
		init => _autoCapitalizeThoughtNameOnCreation = value;
	}

	[JsonProperty("ActivateLastCreatedThought")]
	public bool ActivateLastCreatedThought
	{
		get => _activateLastCreatedThought;
		init => _activateLastCreatedThought = value;
	}

	[JsonProperty("DefaultEditMode")]
	public EditModeEnum DefaultEditMode
	{
		get => _defaultEditMode;
		init => _defaultEditMode = value;
	}

	[JsonProperty("UseCustomDateTimeFormat")]
	public bool UseCustomDateTimeFormat
	{
		get => _useCustomDateTimeFormat;
		init => _useCustomDateTimeFormat = value;
	}

	/// <summary>
	/// Holds the pattern only. The code that applies it reads UseCustomDateTimeFormat to decide
	/// whether to use it.
	/// </summary>
	[JsonProperty("CustomDateTimeFormat")]
	public string CustomDateTimeFormat
	{
		get => _customDateTimeFormat;
		init => _customDateTimeFormat = value;
	}

	[JsonProperty("IncludeTitle")]
	public bool IncludeTitle
	{
		get => _includeTitle;
		init => _includeTitle = value;
	}

	[JsonProperty("IncludeLabel")]
	public bool IncludeLabel
	{
		get => _includeLabel;
		init => _includeLabel = value;
	}

	[JsonProperty("ShowThoughtDetailsSection")]
	public bool ShowThoughtDetailsSection
	{
		get => _showThoughtDetailsSection;
		init => _showThoughtDetailsSection = value;
	}

	/// <summary>
	/// Kept separately from ShowThoughtDetailsSection and copied independently in both conversions.
	/// </summary>
	[JsonProperty("LastShowThoughtDetailsSectionState")]
	public bool LastShowThoughtDetailsSectionState
	{
		get => _lastShowThoughtDetailsSectionState;
		init => _lastShowThoughtDetailsSectionState = value;
	}

	[JsonProperty("IncludeLinksAndMentions")]
	public bool IncludeLinksAndMentions
	{
		get => _includeLinksAndMentions;
		init => _includeLinksAndMentions = value;
	}

	[JsonProperty("IncludeAttachments")]
	public bool IncludeAttachments
	{
		get => _includeAttachments;
		init => _includeAttachments = value;
	}

	[JsonProperty("PreventWidowsAndOrphans")]
	public bool PreventWidowsAndOrphans
	{
		get => _preventWidowsAndOrphans;
		init => _preventWidowsAndOrphans = value;
	}

	[JsonProperty("PreventOrphanHeaders")]
	public bool PreventOrphanHeaders
	{
		get => _preventOrphanHeaders;
		init => _preventOrphanHeaders = value;
	}

	[JsonProperty("ReplaceUrlWithPageTitle")]
	public bool ReplaceUrlWithPageTitle
	{
		get => _replaceUrlWithPageTitle;
		init => _replaceUrlWithPageTitle = value;
	}

	[JsonProperty("PasteWithoutFormattingAsDefault")]
	public bool PasteWithoutFormattingAsDefault
	{
		get => _pasteWithoutFormattingAsDefault;
		init => _pasteWithoutFormattingAsDefault = value;
	}

	[JsonProperty("HidePublicBrainsSearchResults")]
	public bool HidePublicBrainsSearchResults
	{
		get => _hidePublicBrainsSearchResults;
		init => _hidePublicBrainsSearchResults = value;
	}

	[JsonProperty("HideFavPublicBrainsSearchResults")]
	public bool HideFavPublicBrainsSearchResults
	{
		get => _hideFavPublicBrainsSearchResults;
		init => _hideFavPublicBrainsSearchResults = value;
	}

	[JsonProperty("HideSharedBrainsSearchResults")]
	public bool HideSharedBrainsSearchResults
	{
		get => _hideSharedBrainsSearchResults;
		init => _hideSharedBrainsSearchResults = value;
	}

	[JsonProperty("HideUserBrainsSearchResults")]
	public bool HideUserBrainsSearchResults
	{
		get => _hideUserBrainsSearchResults;
		init => _hideUserBrainsSearchResults = value;
	}

	[JsonProperty("BrainsListSortOption")]
	public BrainSortOption BrainsListSortOption
	{
		get => _brainsListSortOption;
		init => _brainsListSortOption = value;
	}

	[JsonProperty("BrainsListGroupOption")]
	public BrainGroupOption BrainsListGroupOption
	{
		get => _brainsListGroupOption;
		init => _brainsListGroupOption = value;
	}

	/// <summary>
	/// Each brain id maps to a single DateTime, so recording a new access for the same id replaces
	/// the old value instead of adding a second entry.
	/// </summary>
	[JsonProperty("BrainsLastAccessed")]
	public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed
	{
		get => _brainsLastAccessed;
		init => _brainsLastAccessed = value;
	}

	/// <summary>
	/// A list rather than a set, so order and any duplicate ids are kept as stored.
	/// </summary>
	[JsonProperty("FavoriteBrainsIdsList")]
	public IReadOnlyList<Guid> FavoriteBrainsIdsList
	{
		get => _favoriteBrainsIdsList;
		init => _favoriteBrainsIdsList = value;
	}

	/// <summary>
	/// Builds a fresh container from the current values, so the container can be changed without
	/// affecting this immutable record.
	/// </summary>
	public UserSettingsContainerRecord ToContainerRecord()
	{
		// A null CaptureExtensionUiSettings becomes a default-constructed container instead of
		// null. The last-accessed map is copied into a new ConcurrentDictionary and the favorites
		// into a new List. Both copies throw ArgumentNullException if either collection was set to
		// null through its init accessor.
		return new UserSettingsContainerRecord
		             {
		             LanguageSelectionString = LanguageSelectionString,
		             AiGenerationLanguage = AiGenerationLanguage,
		             AutoDetectLanguage = AutoDetectLanguage,
		             CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToContainerRecord() ?? new(),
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
