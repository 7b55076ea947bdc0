/*
 * An immutable snapshot of a user's settings that Newtonsoft.Json writes and reads, with each
 * property stored under the key in its JsonProperty attribute. The constructor that takes a
 * UserSettings object copies every value out of it. ToUserSettings goes the other way and builds a
 * new UserSettings from the record. Both directions copy the collections into new instances, so
 * the record and the live settings object never share a dictionary or list. When a key is missing
 * from the JSON, the property keeps the default from its initializer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.BrainCore.Models;

namespace WelreLio.BrainCore.Models;

public record UserSettingsRecord
{
	/// <summary>
	/// StringEnumConverter stores the two language choices as enum member names rather than
	/// numbers. The other enum properties have no converter, so they are stored as numbers, and
	/// reordering those enums would change what already-saved values mean.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("LanguageSelectionString")]
	public LanguageDropdownOptionEnum LanguageSelection {get; init;} = LanguageDropdownOptionEnum.English;
	
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("AiGenerationLanguage")]
	public LanguageDropdownOptionEnum AiGenerationLanguage {get; init;} = LanguageDropdownOptionEnum.English;

	[JsonProperty("AutoDetectLanguage")]
	public bool AutoDetectLanguage {get; init;} = true;

	[JsonProperty("CaptureExtensionUiSettings")]
	public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings {get; init;}
	
	[JsonProperty("WindowTheme")]
	public WindowThemeEnum WindowTheme {get; init;}

	[JsonProperty("EnableSpellcheck")]
	public bool EnableSpellcheck {get; init;}

	[JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
	public bool AutoCapitalizeThoughtNameOnCreation {get; init;}
	
	[JsonProperty("ActivateLastCreatedThought")]
	public bool ActivateLastCreatedThought {get; init;}

	[JsonProperty("DefaultEditMode")]
	public ThoughtDefaultEditModeEnum DefaultEditMode {get; init;}

	[JsonProperty("UseCustomDateTimeFormat")]
	public bool UseCustomDateTimeFormat {get; init;}

	[JsonProperty("CustomDateTimeFormat")]
	public string CustomDateTimeFormat {get; init;} = "M/d/yyyy h:mm:ss tt";

	[JsonProperty("IncludeTitle")]
	public bool IncludeTitle {get; init;}

	[JsonProperty("IncludeLabel")]
	public bool IncludeLabel {get; init;}

	[JsonProperty("ShowThoughtDetailsSection")]
	public bool ShowThoughtDetailsSection {get; init;}

	[JsonProperty("LastShowThoughtDetailsSectionState")]
	public bool LastShowThoughtDetailsSectionState {get; init;}

	[JsonProperty("IncludeLinksAndMentions")]
	public bool IncludeLinksAndMentions {get; init;}

	[JsonProperty("IncludeAttachments")]
	public bool IncludeAttachments {get; init;}

	[JsonProperty("PreventWidowsAndOrphans")]
	public bool PreventWidowsAndOrphans {get; init;}

	[JsonProperty("PreventOrphanHeaders")]
	public bool PreventOrphanHeaders {get; init;}

	[JsonProperty("ReplaceUrlWithPageTitle")]
	public bool ReplaceUrlWithPageTitle {get; init;}

	[JsonProperty("PasteWithoutFormattingAsDefault")]
	public bool PasteWithoutFormattingAsDefault {get; init;}
	
	[JsonProperty("HidePublicBrainsSearchResults")]
	public bool HidePublicBrainsSearchResults {get; init;}
	
	[JsonProperty("HideFavPublicBrainsSearchResults")]
	public bool HideFavPublicBrainsSearchResults {get; init;}
	
	[JsonProperty("HideSharedBrainsSearchResults")]
	public bool HideSharedBrainsSearchResults {get; init;}
	
	[JsonProperty("HideUserBrainsSearchResults")]
	public bool HideUserBrainsSearchResults {get; init;}
	
	[JsonProperty("BrainsListSortOption")]
	public BrainsListSortOptionEnum BrainsListSortOption {get; init;}
	
	[JsonProperty("BrainsListGroupOption")]
	public BrainsListGroupOptionEnum BrainsListGroupOption {get; init;}
	
	[JsonProperty("BrainsLastAccessed")]
	public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed {get; init;} = new Dictionary<Guid, DateTime>();
	
	[JsonProperty("FavoriteBrainsIdsList")]
	public IReadOnlyList<Guid> FavoriteBrainsIdsList {get; init;} = new List<Guid>();


	/// <summary>
	/// Newtonsoft.Json uses this public parameterless constructor when deserializing. Any property
	/// absent from the JSON keeps its initializer value.
	/// </summary>
	public UserSettingsRecord()
	{
		
	}
	
	/// <summary>
	/// The settings argument must not be null. Its BrainsLastAccessed and FavoriteBrainsIdsList
	/// must also be non-null, because the collection copy constructors throw on null.
	/// </summary>
	public UserSettingsRecord( UserSettings settings )
	{
		LanguageSelection = settings.LanguageSelection;
		AiGenerationLanguage = settings.AiGenerationLanguage;
		AutoDetectLanguage = settings.AutoDetectLanguage;
		// Wraps the nested settings in their own record type, so the whole snapshot serializes as
		// records.
		CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord( settings.CaptureExtensionUiSettings );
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
		
		// Copies the collections instead of keeping references. Later changes to the live settings
		// therefore cannot alter this snapshot after it has been taken.
		BrainsLastAccessed = new Dictionary<Guid, DateTime>( settings.BrainsLastAccessed );
		FavoriteBrainsIdsList = new List<Guid>( settings.FavoriteBrainsIdsList );
	}

	/// <summary>
	/// Builds a fresh UserSettings from the record. Each scalar is copied as-is, and new collection
	/// instances are created so callers can mutate the result without touching the record.
	/// </summary>
	public UserSettings ToUserSettings()
	{
		return new UserSettings
		{
			LanguageSelection = this.LanguageSelection,
			AiGenerationLanguage = this.AiGenerationLanguage,
			AutoDetectLanguage = this.AutoDetectLanguage,
			CaptureExtensionUiSettings = CaptureExtensionUiSettings?.ToCaptureExtensionUISettings() ?? new UserSettings().CaptureExtensionUiSettings,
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
			FavoriteBrainsIdsList = new List<Guid>( this.FavoriteBrainsIdsList )
		};
	}
}
