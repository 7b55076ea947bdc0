/*
 * Holds a user's preferences as a plain object that Json.NET maps to and from JSON, each property
 * under the key given in its JsonProperty attribute. Properties with initializers keep those
 * values when their key is absent from the input, because the constructor runs before the
 * deserializer fills in the keys it finds. The other properties fall back to false or the enum's
 * zero value. A private static helper supplies the defaults for the date format and the logger
 * name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio.OTHER.ToolsAndExtensions;

namespace WelreLio.Models.Settings
{
    public class UserSettings
    {
        [JsonProperty("WindowTheme")]
        public WindowTheme WindowTheme { get; set; }

        [JsonProperty("EnableSpellcheck")]
        public bool EnableSpellcheck { get; set; }

        [JsonProperty("AutoCapitalizeThoughtNameOnCreation")]
        public bool AutoCapitalizeThoughtNameOnCreation { get; set; }

        [JsonProperty("ActivateLastCreatedThought")]
        public bool ActivateLastCreatedThought { get; set; }

        [JsonProperty("DefaultEditMode")]
        public EditMode DefaultEditMode { get; set; }

        [JsonProperty("UseCustomDateTimeFormat")]
        public bool UseCustomDateTimeFormat { get; set; }

        [JsonProperty("IncludeTitle")]
        public bool IncludeTitle { get; set; }

        [JsonProperty("IncludeLabel")]
        public bool IncludeLabel { get; set; }

        [JsonProperty("ShowThoughtDetailsSection")]
        public bool ShowThoughtDetailsSection { get; set; }

        [JsonProperty("LastShowThoughtDetailsSectionState")]
        public bool LastShowThoughtDetailsSectionState { get; set; }

        [JsonProperty("IncludeLinksAndMentions")]
        public bool IncludeLinksAndMentions { get; set; }

        [JsonProperty("IncludeAttachments")]
        public bool IncludeAttachments { get; set; }

        [JsonProperty("PreventWidowsAndOrphans")]
        public bool PreventWidowsAndOrphans { get; set; }

        [JsonProperty("PreventOrphanHeaders")]
        public bool PreventOrphanHeaders { get; set; }

        [JsonProperty("ReplaceUrlWithPageTitle")]
        public bool ReplaceUrlWithPageTitle { get; set; }

        [JsonProperty("PasteWithoutFormattingAsDefault")]
        public bool PasteWithoutFormattingAsDefault { get; set; }

        [JsonProperty("HidePublicBrainsSearchResults")]
        public bool HidePublicBrainsSearchResults { get; set; }

        [JsonProperty("HideFavPublicBrainsSearchResults")]
        public bool HideFavPublicBrainsSearchResults { get; set; }

        [JsonProperty("HideSharedBrainsSearchResults")]
        public bool HideSharedBrainsSearchResults { get; set; }

        [JsonProperty("HideUserBrainsSearchResults")]
        public bool HideUserBrainsSearchResults { get; set; }

        [JsonProperty("BrainsListSortOption")]
        public BrainsListSortOption BrainsListSortOption { get; set; }

        [JsonProperty("BrainsListGroupOption")]
        public BrainsListGroupOption BrainsListGroupOption { get; set; }

        /// <summary>
        /// XORs each character with (e + 7·t) % 255, where t is the character's index and e is the
        /// sum of the key's first four characters, truncated to a char. Because XOR undoes itself,
        /// calling this again with the same key reverses the result. A key shorter than four
        /// characters throws IndexOutOfRangeException. For example, if e were 300, the mask at
        /// index 2 would be (300 + 14) % 255 = 59.
        /// </summary>
        private static string DecodeString(string encoded, string key) { char e = (char)(key[0] + key[1] + key[2] + key[3]); char[] s = encoded.ToCharArray(); for (int t = 0; t < s.Length; t++) { s[t] = (char)(s[t] ^ ((e + t * 7) % 255)); } return new string(s); }

        /// <summary>
        /// StringEnumConverter writes the enum member's name rather than its number, and the JSON
        /// key differs from the property name.
        /// </summary>
        [JsonProperty("LanguageSelectionString")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Language LanguageSelection { get; set; } = Language.English;

        [JsonProperty("AiGenerationLanguage")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Language AiGenerationLanguage { get; set; } = Language.English;

        [JsonProperty("AutoDetectLanguage")]
        public bool AutoDetectLanguage { get; set; } = true;

        /// <summary>
        /// The instance is created up front so the nested settings are not null when the key is
        /// missing.
        /// </summary>
        [JsonProperty("CaptureExtensionUiSettings")]
        public CaptureExtensionUiSettings CaptureExtensionUiSettings { get; set; } = new CaptureExtensionUiSettings();

        [JsonProperty("CustomDateTimeFormat")]
        public string CustomDateTimeFormat { get; set; } = DecodeString("", "zÀZáÉöñ±þïü©");

        /// <summary>
        /// A ConcurrentDictionary lets several threads record access times per brain Guid without
        /// extra locking.
        /// </summary>
        [JsonProperty("BrainsLastAccessed")]
        public ConcurrentDictionary<Guid, DateTime> BrainsLastAccessed { get; set; } = new ConcurrentDictionary<Guid, DateTime>();

        [JsonProperty("FavoriteBrainsIdsList")]
        public List<Guid> FavoriteBrainsIdsList { get; set; } = new List<Guid>();

        /// <summary>
        /// Json.NET skips static members, so the logger is never serialized. It is created once,
        /// when the type is first used, with a name produced by DecodeString.
        /// </summary>
        private static readonly ILogger _logger = WelreLio.OTHER.ToolsAndExtensions.LoggerFactory.Get(DecodeString("", "µ\u0094m\u0096È©,Ä«a"));
    }
}
