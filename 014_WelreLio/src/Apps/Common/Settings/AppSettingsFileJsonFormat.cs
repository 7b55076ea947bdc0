/*
 * Holds the application's user settings as a plain object that Newtonsoft.Json reads from and
 * writes to a settings file. Each JsonProperty attribute fixes the JSON key, so renaming a C#
 * property does not change the file format. Property initializers supply defaults for keys missing
 * from the file. The private DecodeString helper builds two string values at construction time:
 * the CustomDateTimeFormat default and the logger name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.Sys.Logging;

namespace WelreLio.Apps.Common.Settings
{
public class AppSettingsFileJsonFormat
{
	[JsonProperty("WindowTheme")]
	public WindowThemeValue WindowTheme
	{
		get;
		set;
	}

	[JsonProperty("EnableSpellcheck")]
	public bool EnableSpellcheck
	{
		get;
		set;
	}

	[JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
	public bool AutoCapitalizeThoughtNameOnCreation
	{
		get;
		set;
	}

	/// <summary>
	/// Unlike the other bools, which default to false, this one stays true when the key is absent.
	/// </summary>
	[JsonProperty("AutoDetectLanguage")]
	public bool AutoDetectLanguage
	{
		get;
		set;
	} = true;


	[JsonProperty("ActivateLastCreatedThought")]
	public bool ActivateLastCreatedThought
	{
		get;
		set;
	}

	[JsonProperty("DefaultEditMode")]
	public NoteEditingMode DefaultEditMode
	{
		get;
		set;
	}

	[JsonProperty("UseCustomDateTimeFormat")]
	public bool UseCustomDateTimeFormat
	{
		get;
		set;
	}

	[JsonProperty("IncludeTitle")]
	public bool IncludeTitle
	{
		get;
		set;
	}

	[JsonProperty("IncludeLabel")]
	public bool IncludeLabel
	{
		get;
		set;
	}

	[JsonProperty("ShowThoughtDetailsSection")]
	public bool ShowThoughtDetailsSection
	{
		get;
		set;
	}

	[JsonProperty("LastShowThoughtDetailsSectionState")]
	public bool LastShowThoughtDetailsSectionState
	{
		get;
		set;
	}

	/// <summary>
	/// The enum is stored by member name rather than number, so renaming a LanguageSelection member
	/// breaks reading older files.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("LanguageSelectionString")]
	public LanguageSelection LanguageSelectionString { get; set; } = LanguageSelection.English;


	[JsonConverter(typeof(StringEnumConverter))]
	[JsonProperty("AiGenerationLanguage")]
	public LanguageSelection AiGenerationLanguage { get; set; } = LanguageSelection.English;


	[JsonProperty("IncludeLinksAndMentions")]
	public bool IncludeLinksAndMentions
	{
		get;
		set;
	}

	[JsonProperty("IncludeAttachments")]
	public bool IncludeAttachments
	{
		get;
		set;
	}

	/// <summary>
	/// Starts as a non-null instance, so callers can read nested options without a null check.
	/// </summary>
	[JsonProperty("CaptureExtensionUiSettings")]
	public CaptureExtensionUiSettings CaptureExtensionUiSettings { get; set; } = new CaptureExtensionUiSettings();


	[JsonProperty("PreventWidowsAndOrphans")]
	public bool PreventWidowsAndOrphans
	{
		get;
		set;
	}

	[JsonProperty("PreventOrphanHeaders")]
	public bool PreventOrphanHeaders
	{
		get;
		set;
	}

	[JsonProperty("ReplaceUrlWithPageTitle")]
	public bool ReplaceUrlWithPageTitle
	{
		get;
		set;
	}

	[JsonProperty("PasteWithoutFormattingAsDefault")]
	public bool PasteWithoutFormattingAsDefault
	{
		get;
		set;
	}


	/// <summary>
	/// The default is computed by DecodeString each time an instance is constructed.
	/// </summary>
	[JsonProperty("CustomDateTimeFormat")]
	public string CustomDateTimeFormat { get; set; } = DecodeString(";Rà¤ëàÙÞ\u008EÝ\u0086®§ë«¬Æ\u0099\u0080", "ðÎïÆ\u0013£g*");

	/// <summary>
	/// A concurrent dictionary keyed by brain Guid lets several threads update access times without
	/// extra locking.
	/// </summary>
	[JsonProperty("BrainsLastAccessed")]
	public ConcurrentDictionary<Guid, DateTime> BrainsLastAccessed { get; set; } = new ConcurrentDictionary<Guid, DateTime>();


	[JsonProperty("FavoriteBrainsIdsList")]
	public List<Guid> FavoriteBrainsIdsList { get; set; } = new List<Guid>();


	[JsonProperty("HidePublicBrainsSearchResults")]
	public bool HidePublicBrainsSearchResults
	{
		get;
		set;
	}

	[JsonProperty("HideFavPublicBrainsSearchResults")]
	public bool HideFavPublicBrainsSearchResults
	{
		get;
		set;
	}

	[JsonProperty("HideSharedBrainsSearchResults")]
	public bool HideSharedBrainsSearchResults
	{
		get;
		set;
	}

	[JsonProperty("HideUserBrainsSearchResults")]
	public bool HideUserBrainsSearchResults
	{
		get;
		set;
	}

	[JsonProperty("BrainsListSortOption")]
	public BrainsListSortOption BrainsListSortOption
	{
		get;
		set;
	}

	[JsonProperty("BrainsListGroupOption")]
	public BrainsListGroupOption BrainsListGroupOption
	{
		get;
		set;
	}

	/// <summary>
	/// Each character is XORed with a mask derived from the key and the character's position.
	/// Because XOR is its own inverse, applying the function twice with the same key returns the
	/// input.
	/// </summary>
	private static string DecodeString(string encoded, string key)
	{
		// Only the first four key characters count, so the key needs at least four or an
		// IndexOutOfRangeException is thrown. Their int sum wraps modulo 65536 when cast to char.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = encoded.ToCharArray();
		for (int index = 0; index < chars.Length; index++)
		{
			// % binds tighter than ^, so the mask is (seed + index*7) % 255, in the range 0–254.
			// For example, a seed of 100 at index 3 gives a mask of 121.
			chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
		}
		return new string(chars);
	}

	/// <summary>
	/// The logger name is computed once, when the type is initialized.
	/// </summary>
	private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("U`jToEB\\\u0017\u0003(<0r.\u0005\u0015\u001D\u0013¨ØçþÐúÕÃÊ¬¢´©", "~ôð\u009C¡\u001DòK"));
}
}
