/*
 * Holds the user's preferences in a shape that Newtonsoft.Json writes and reads, and converts them
 * to and from the UserSettings model. The copy constructor takes a snapshot of a UserSettings,
 * including new copies of its two collections. ToUserSettings goes the other way and returns a new
 * UserSettings with its own collections. Property initializers and the parameterless constructor
 * supply the values kept when a stored JSON object lacks a key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Enums;
using WelreLio.Core.Models.Settings;

namespace WelreLio.Client.Settings;

/// <summary>
/// Each property has an explicit JsonProperty name, so renaming a C# property does not change its
/// stored key. That key is what has to stay stable for files already written.
/// </summary>
public record UserSettingsRecord
{
	/// <summary>
	/// StringEnumConverter stores the enum member's name rather than its number. The JSON key
	/// differs from the property name, so this value is read from and written to
	/// LanguageSelectionString.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("LanguageSelectionString")]
	public Language LanguageSelection { get; init; } = Language.English;

	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("AiGenerationLanguage")]
	public Language AiGenerationLanguage { get; init; } = Language.English;

	/// <summary>
	/// Defaults to true, so a JSON object without this key turns detection on. The bool properties
	/// below have no initializer and fall back to false.
	/// </summary>
	[JsonProperty("AutoDetectLanguage")]
	public bool AutoDetectLanguage { get; init; } = true;

	/// <summary>
	/// No initializer here, so the parameterless constructor leaves this null until JSON supplies
	/// it, and ToUserSettings then gives new default nested settings.
	/// </summary>
	[JsonProperty("CaptureExtensionUiSettings")]
	public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings { get; init; }

	/// <summary>
	/// Unlike the two language properties, this and the other enum properties have no
	/// StringEnumConverter attribute, so their stored form follows the serializer's settings.
	/// </summary>
	[JsonProperty("WindowTheme")]
	public ThemeOption WindowTheme { get; init; }

	[JsonProperty("EnableSpellcheck")]
	public bool EnableSpellcheck { get; init; }

	[JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
	public bool AutoCapitalizeThoughtNameOnCreation { get; init; }

	[JsonProperty("ActivateLastCreatedThought")]
	public bool ActivateLastCreatedThought { get; init; }

	[JsonProperty("DefaultEditMode")]
	public EditMode DefaultEditMode { get; init; }

	[JsonProperty("UseCustomDateTimeFormat")]
	public bool UseCustomDateTimeFormat { get; init; }

	/// <summary>
	/// The default pattern gives month, day and hour without leading zeros, a four-digit year and a
	/// 12-hour clock with an AM/PM designator.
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
	public bool LastShowThoughtDetailsSectionState { get; init; }

	[JsonProperty("IncludeLinksAndMentions")]
	public bool IncludeLinksAndMentions { get; init; }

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
	public BrainsSortOption BrainsListSortOption { get; init; }

	[JsonProperty("BrainsListGroupOption")]
	public BrainsGroupOption BrainsListGroupOption { get; init; }

	[JsonProperty("BrainsLastAccessed")]
	public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed { get; init; }

	/// <summary>
	/// Stored under FavoriteBrainsIdsList rather than the property name.
	/// </summary>
	[JsonProperty("FavoriteBrainsIdsList")]
	public IReadOnlyList<Guid> FavoriteBrainsIds { get; init; }

	/// <summary>
	/// Only the two collections are set here; every other property keeps its initializer or its
	/// type default. Newtonsoft.Json uses this public parameterless constructor and then assigns
	/// the properties present in the JSON.
	/// </summary>
	public UserSettingsRecord()
	{
		BrainsLastAccessed = new Dictionary<Guid, DateTime>();
		FavoriteBrainsIds = new List<Guid>();
	}

	/// <summary>
	/// Property initializers still run before this body, but every property is then overwritten
	/// from settings. The settings argument and its two collections must be non-null, because the
	/// Dictionary and List constructors throw on a null source.
	/// </summary>
	public UserSettingsRecord(UserSettings settings)
	{
		LanguageSelection = settings.LanguageSelection;
		AiGenerationLanguage = settings.AiGenerationLanguage;
		AutoDetectLanguage = settings.AutoDetectLanguage;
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
		// Copying into new collections keeps later edits to the settings' dictionary or list from
		// showing up in this record.
		BrainsLastAccessed = new Dictionary<Guid, DateTime>(settings.BrainsLastAccessed);
		FavoriteBrainsIds = new List<Guid>(settings.FavoriteBrainsIds);
	}

	/// <summary>
	/// Builds a new UserSettings from this record and leaves the record itself unchanged.
	/// </summary>
	public UserSettings ToUserSettings()
	{
		// Null capture settings fall back to a new default instance. BrainsLastAccessed becomes a
		// ConcurrentDictionary copied from the record's entries, which are already unique, so the
		// copy cannot hit a duplicate key. If either collection is null, its copy constructor
		// throws ArgumentNullException.
		return new UserSettings
		{
			LanguageSelection = LanguageSelection,
			AiGenerationLanguage = AiGenerationLanguage,
			AutoDetectLanguage = AutoDetectLanguage,
			CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToCaptureExtensionUISettings() ?? new(),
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
			BrainsLastAccessed = new System.Collections.Concurrent.ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),
			FavoriteBrainsIds = new List<Guid>(FavoriteBrainsIds)
		};
	}
}
