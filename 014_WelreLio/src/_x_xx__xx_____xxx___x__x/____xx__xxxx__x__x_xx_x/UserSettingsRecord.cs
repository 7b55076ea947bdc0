/*
 * Holds one user's settings as an immutable, JSON-serializable record and converts to and from the
 * mutable type `_xxxxx_xxxxx______x_____`. The copy constructor reads every property from a
 * mutable instance, and ToMutable writes each one back, so a round trip should keep all values.
 * The two collections are copied into new instances in both directions, so the record and the
 * mutable object never share a dictionary or list. Newtonsoft attributes fix the JSON key of each
 * property, and the two language properties are written as enum name strings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

/// <summary>
/// Being a record, equality compares fields by value, but the dictionary and list fields compare by
/// reference, so two records with equal entries in separate collection instances are not equal.
/// </summary>
public record UserSettingsRecord
{
	/// <summary>
	/// Starts both collections empty so they are never null, while every other field keeps its
	/// initializer default or its type default; CaptureExtensionUiSettings stays null here, which
	/// is why ToMutable guards it with ?. and ?? new().
	/// </summary>
	public UserSettingsRecord()
	{
		BrainsLastAccessed = new Dictionary<Guid, DateTime>();
		FavoriteBrainsIdsList = new List<Guid>();
	}

	/// <summary>
	/// Copies every property from the mutable source, so the field initializers never survive this
	/// path; a null source throws NullReferenceException on the first property read.
	/// </summary>
	public UserSettingsRecord(_xxxxx_xxxxx______x_____ source)
	{
		LanguageSelection = source.__x___xx_xxxx_xx_xxxxxx;
		AiGenerationLanguage = source.___xxxxxxxxx_xxxxx_xx;
		AutoDetectLanguage = source.____x_xx_x___xx_x____x;
		// Wraps the nested mutable settings in its own record type, and ToMutable turns it back
		// with `___xxx_x____xx______x_x_()`.
		CaptureExtensionUiSettings = new CaptureExtensionUISettingsRecord(source._xx__x__xx__xxxx__xxx_xx);
		WindowTheme = source.___xxxx_xxx____x_xxxxxx_;
		EnableSpellcheck = source._x_x_xx___x___x_x_xx_;
		AutoCapitalizeThoughtNameOnCreation = source._xx_xxx_xxx____x__xx_x_;
		ActivateLastCreatedThought = source.__x__x____x___xxxx_xx;
		DefaultEditMode = source._xxxx_x_x__x_____x______;
		UseCustomDateTimeFormat = source.__xxxxx_xxxxxx_____xxx;
		CustomDateTimeFormat = source._xxx_xxx_x_x___x__xx_x_;
		IncludeTitle = source._x____xx__x__xx_xxx_____;
		IncludeLabel = source._x_xx__x_x___x_x__xx__x_;
		ShowThoughtDetailsSection = source._xxxxxx___x_xxxx_x__x_x;
		LastShowThoughtDetailsSectionState = source.__xxxxxx__xx_x_x___xxx_x;
		IncludeLinksAndMentions = source.___xx__x___x_xxx_xx_x_x_;
		IncludeAttachments = source.__xxxx__xxx_x__x__x__xxx;
		PreventWidowsAndOrphans = source.__xxxx_x_x____x_x_x__xx;
		PreventOrphanHeaders = source.__x__x_x___x____xx_x_x__;
		ReplaceUrlWithPageTitle = source._xxx_x____xx_x__x_x___xx;
		PasteWithoutFormattingAsDefault = source._xx__xxx_xxxxxxxxxxx_;
		HidePublicBrainsSearchResults = source._x_xx_x_____xx_xx______;
		HideFavPublicBrainsSearchResults = source.__xxxx___xx_x__x_xxx__x_;
		HideSharedBrainsSearchResults = source.__xxx__x_xxxx__xxxx_xx_;
		HideUserBrainsSearchResults = source.___x___xx__x__xx___xx;
		BrainsListSortOption = source._xx_xx___x_____xxx_____;
		BrainsListGroupOption = source._xxxx_xxxxxx_xx__xx___xx;
		// Copies the entries into a fresh Dictionary, so later changes to the source collection, a
		// ConcurrentDictionary when it comes from ToMutable, do not show through this record; a
		// null source collection makes the constructor throw ArgumentNullException.
		BrainsLastAccessed = new Dictionary<Guid, DateTime>(source.__xx___xxx_x__x___xx__x_);
		// The List copy keeps order and any duplicate ids exactly as the source holds them.
		FavoriteBrainsIdsList = new List<Guid>(source.___xxx_x_xx_x_xxxxxx_);
	}

	/// <summary>
	/// Builds a new mutable instance that mirrors this record, so callers edit the copy and can
	/// build a new record from it with the copy constructor.
	/// </summary>
	public _xxxxx_xxxxx______x_____ ToMutable()
	{
		// Each collection goes into a new instance, BrainsLastAccessed into a
		// ConcurrentDictionary, so edits to the result never reach this record; a null nested
		// settings record becomes a default-constructed object, so a record from the parameterless
		// constructor still yields a non-null value there.
		return new _xxxxx_xxxxx______x_____
		{
			__x___xx_xxxx_xx_xxxxxx = LanguageSelection,
			___xxxxxxxxx_xxxxx_xx = AiGenerationLanguage,
			____x_xx_x___xx_x____x = AutoDetectLanguage,
			_xx__x__xx__xxxx__xxx_xx = CaptureExtensionUiSettings?.___xxx_x____xx______x_x_() ?? new(),
			___xxxx_xxx____x_xxxxxx_ = WindowTheme,
			_x_x_xx___x___x_x_xx_ = EnableSpellcheck,
			_xx_xxx_xxx____x__xx_x_ = AutoCapitalizeThoughtNameOnCreation,
			__x__x____x___xxxx_xx = ActivateLastCreatedThought,
			_xxxx_x_x__x_____x______ = DefaultEditMode,
			__xxxxx_xxxxxx_____xxx = UseCustomDateTimeFormat,
			_xxx_xxx_x_x___x__xx_x_ = CustomDateTimeFormat,
			_x____xx__x__xx_xxx_____ = IncludeTitle,
			_x_xx__x_x___x_x__xx__x_ = IncludeLabel,
			_xxxxxx___x_xxxx_x__x_x = ShowThoughtDetailsSection,
			__xxxxxx__xx_x_x___xxx_x = LastShowThoughtDetailsSectionState,
			___xx__x___x_xxx_xx_x_x_ = IncludeLinksAndMentions,
			__xxxx__xxx_x__x__x__xxx = IncludeAttachments,
			__xxxx_x_x____x_x_x__xx = PreventWidowsAndOrphans,
			__x__x_x___x____xx_x_x__ = PreventOrphanHeaders,
			_xxx_x____xx_x__x_x___xx = ReplaceUrlWithPageTitle,
			_xx__xxx_xxxxxxxxxxx_ = PasteWithoutFormattingAsDefault,
			_x_xx_x_____xx_xx______ = HidePublicBrainsSearchResults,
			__xxxx___xx_x__x_xxx__x_ = HideFavPublicBrainsSearchResults,
			__xxx__x_xxxx__xxxx_xx_ = HideSharedBrainsSearchResults,
			___x___xx__x__xx___xx = HideUserBrainsSearchResults,
			_xx_xx___x_____xxx_____ = BrainsListSortOption,
			_xxxx_xxxxxx_xx__xx___xx = BrainsListGroupOption,
			__xx___xxx_x__x___xx__x_ = new ConcurrentDictionary<Guid, DateTime>(BrainsLastAccessed),
			___xxx_x_xx_x_xxxxxx_ = new List<Guid>(FavoriteBrainsIdsList)
		};
	}

	/// <summary>
	/// StringEnumConverter writes the enum member name instead of its number, and the JSON key
	/// differs from the property name, so renaming either changes what stored JSON must contain to
	/// be read back.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("LanguageSelectionString")]
	public _x_x____xx__xxx_x_x___ LanguageSelection
	{
		// This is the pattern for every property: init lets the readonly backing field be set only
		// in a constructor, an object initializer or a `with` expression, so a change needs a new
		// record.
		get => _languageSelection;
		init => _languageSelection = value;
	}

	/// <summary>
	/// Apart from LanguageSelection, this is the only property carrying StringEnumConverter; the
	/// other non-primitive properties use the serializer's default handling.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("AiGenerationLanguage")]
	public _x_x____xx__xxx_x_x___ AiGenerationLanguage
	{
		get => _aiGenerationLanguage;
		init => _aiGenerationLanguage = value;
	}

	/// <summary>
	/// Defaults to true through its field initializer, unlike the other bools, which default to
	/// false.
	/// </summary>
	[JsonProperty("AutoDetectLanguage")]
	public bool AutoDetectLanguage
	{
		get => _autoDetectLanguage;
		init => _autoDetectLanguage = value;
	}

	/// <summary>
	/// Can be null when the record comes from the parameterless constructor and nothing assigns it.
	/// </summary>
	[JsonProperty("CaptureExtensionUiSettings")]
	public CaptureExtensionUISettingsRecord CaptureExtensionUiSettings
	{
		get => _captureExtensionUiSettings;
		init => _captureExtensionUiSettings = value;
	}

	[JsonProperty("WindowTheme")]
	public _x___x__xx_x_x___xx__xx_ WindowTheme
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
	public ____xxxx__x____xx_x_xxxx DefaultEditMode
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
	/// Stored as given, with no format check here; its default comes from the field initializer.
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
	public _xx_xxx_xx_xxxxxx_x BrainsListSortOption
	{
		get => _brainsListSortOption;
		init => _brainsListSortOption = value;
	}

	[JsonProperty("BrainsListGroupOption")]
	public __xx_x_xx__x_xx_x_xxxx_ BrainsListGroupOption
	{
		get => _brainsListGroupOption;
		init => _brainsListGroupOption = value;
	}

	/// <summary>
	/// Exposed read-only, so callers cannot add or remove entries; keys are unique, one timestamp
	/// for each id.
	/// </summary>
	[JsonProperty("BrainsLastAccessed")]
	public IReadOnlyDictionary<Guid, DateTime> BrainsLastAccessed
	{
		get => _brainsLastAccessed;
		init => _brainsLastAccessed = value;
	}

	/// <summary>
	/// Read-only view over the list; position and repeats are kept as given.
	/// </summary>
	[JsonProperty("FavoriteBrainsIdsList")]
	public IReadOnlyList<Guid> FavoriteBrainsIdsList
	{
		get => _favoriteBrainsIdsList;
		init => _favoriteBrainsIdsList = value;
	}

	/// <summary>
	/// Field initializers run before either constructor body, so these defaults last only through
	/// the parameterless constructor, or when the JSON omits the key and nothing else assigns it.
	/// </summary>
	private readonly _x_x____xx__xxx_x_x___ _languageSelection = _x_x____xx__xxx_x_x___.English;

	private readonly _x_x____xx__xxx_x_x___ _aiGenerationLanguage = _x_x____xx__xxx_x_x___.English;

	private readonly bool _autoDetectLanguage = true;

	/// <summary>
	/// No initializer, so this stays null unless a constructor or init sets it.
	/// </summary>
	private readonly CaptureExtensionUISettingsRecord _captureExtensionUiSettings;

	private readonly _x___x__xx_x_x___xx__xx_ _windowTheme;

	private readonly bool _enableSpellcheck;

	private readonly bool _autoCapitalizeThoughtNameOnCreation;

	private readonly bool _activateLastCreatedThought;

	private readonly ____xxxx__x____xx_x_xxxx _defaultEditMode;

	private readonly bool _useCustomDateTimeFormat;

	/// <summary>
	/// A .NET custom date and time format string, used as the value whenever CustomDateTimeFormat
	/// is not assigned.
	/// </summary>
	private readonly string _customDateTimeFormat = "M/d/yyyy h:mm:ss tt";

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

	private readonly _xx_xxx_xx_xxxxxx_x _brainsListSortOption;

	private readonly __xx_x_xx__x_xx_x_xxxx_ _brainsListGroupOption;

	/// <summary>
	/// Declared as the read-only interface, while both constructors store a Dictionary here.
	/// </summary>
	private readonly IReadOnlyDictionary<Guid, DateTime> _brainsLastAccessed;

	/// <summary>
	/// Both constructors store a List here, empty in the parameterless one and copied from the
	/// source in the other.
	/// </summary>
	private readonly IReadOnlyList<Guid> _favoriteBrainsIdsList;
}
