/*
 * Holds one brain's display and behaviour settings and converts them to and from a flat list of
 * Setting entries. Each entry is found by an id that Setting.CreateId derives from the brain id
 * and a BrainSettingKey. The constructor fills in defaults. LoadFromSettings then overwrites only
 * the values whose entries exist, parsing each text value by its type. SaveToSettings writes every
 * mapped value back, creating missing entries and touching only the ones whose text changed.
 * Colors live in the nested PlexColors dictionary, and the PlexColorKeys array plus two notes keys
 * decide which colors take part in that round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Utilities;

namespace WelreLio.Core
{
    /// <summary>
    /// Mutable settings object; FromSettings builds one, LoadFromSettings fills an existing one,
    /// and SaveToSettings writes one back, all through the same key-to-id matching.
    /// </summary>
    public class BrainSettings
    {
        /// <summary>
        /// Backing field for NotesStyle, kept separate so the getter can substitute
        /// DefaultNotesStyle while Clone copies the raw value unchanged.
        /// </summary>
        private string notesStyle;

        /// <summary>
        /// Defaults used whenever no stored entry exists for a key, since LoadFromSettings leaves
        /// unmatched members as they are here. Members not assigned here, such as BrainName,
        /// HomeThoughtId and WallpaperImageLocation, start at their type defaults.
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            // A fresh PlexColors fills its dictionary with all nineteen colors its constructor
            // sets, so GetColor calls on those keys can find a value.
            Colors = new BrainSettings.PlexColors();
            // Stored as UTC; LoadFromSettings converts parsed dates with ToUniversalTime to keep
            // that form.
            ThumbnailDate = DateTime.UtcNow;
            ThoughtSortMethod = ThoughtSortOrder.Type;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = EmbedWebPagesMode.Never;
            HideTagsInPlex = false;
            ShowPlex = true;
            PlexLocation = PlexPosition.Auto;
            PlexSize = PlexSizeOption.Medium;
            PlexFontSize = FontSizeOption.Medium;
            ShowReport = false;
            ForceLayout = false;
            StraightLinks = false;
            Backimator = false;
            PublicSearch = true;
            OtherBrainsSearch = true;
            GatherThoughts = false;
            AnimationSpeed = 750f;
            WanderDelay = 1000f;
            HeroImages = false;
        }

        /// <summary>
        /// Builds a new instance through the default constructor and then copies the listed members
        /// over the defaults. Colors is a reference to the same PlexColors object, so SetColor on
        /// the clone also changes the original. Members not listed, such as BrainName,
        /// NotesCustomStyle, HomeThoughtId and WallpaperImageLocation, keep the constructor's
        /// values rather than the source's.
        /// </summary>
        public BrainSettings Clone()
        {
            // notesStyle is copied through the field, not the property, so a null or empty style
            // stays null or empty in the clone instead of being replaced by DefaultNotesStyle.
            return new BrainSettings
            {
                PlexFontName = PlexFontName,
                notesStyle = notesStyle,
                NotesCustomFontName = NotesCustomFontName,
                Colors = Colors,
                ThumbnailDate = ThumbnailDate,
                ThoughtSortMethod = ThoughtSortMethod,
                Visibility = Visibility,
                EmbedLinkedWebPages = EmbedLinkedWebPages,
                HideTagsInPlex = HideTagsInPlex,
                ShowPlex = ShowPlex,
                PlexLocation = PlexLocation,
                PlexSize = PlexSize,
                PlexFontSize = PlexFontSize,
                ShowReport = ShowReport,
                ForceLayout = ForceLayout,
                StraightLinks = StraightLinks,
                Backimator = Backimator,
                PublicSearch = PublicSearch,
                OtherBrainsSearch = OtherBrainsSearch,
                GatherThoughts = GatherThoughts,
                AnimationSpeed = AnimationSpeed,
                WanderDelay = WanderDelay,
                HeroImages = HeroImages
            };
        }

        /// <summary>
        /// Produces a string of the same length as encoded by XOR-ing each character with a value
        /// derived from the key and the character's position. Only the first four characters of key
        /// are read, so it must have at least four.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The four character codes are summed as ints, and the cast to char keeps the sum
            // modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            // Each position gets its own mask: seed plus 7 times the index, taken modulo 255. For
            // example, a seed of 400 gives masks 145, 152 and 159 at indexes 0, 1 and 2.
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is reduced to 0..254 before the
                // XOR, and only the low eight bits of each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public BrainSettings.PlexColors Colors { get; set; }

        public string PlexFontName { get; set; }

        /// <summary>
        /// Returns null instead of the stored name only when both hold: the name equals one
        /// specific decoded string, and the code runs on a Mac. In every other case the stored name
        /// is returned unchanged.
        /// </summary>
        public string EffectivePlexFontName => PlexFontName == DecodeString("&\u0010\u0010õïåñüÇ", "Úm~§¿\u008B§") && Platform.IsMac ? null : PlexFontName;

        public string NotesCustomFontName { get; set; }

        /// <summary>
        /// The getter never returns null or empty; either becomes DefaultNotesStyle. Because of
        /// this, SaveToSettings always stores a non-empty style.
        /// </summary>
        public string NotesStyle { get { return notesStyle == null || notesStyle == "" ? DefaultNotesStyle : notesStyle; } set => notesStyle = value; }

        public string MarkdownNotesStyle { get; set; }

        public bool NotesCustomStyle { get; set; }

        public bool OpenUrlsInSameTarget { get; set; }

        public string BrainName { get; set; }

        public string MinimumVersionRecommended { get; set; }

        public string MinimumVersionRequired { get; set; }

        public Guid HomeThoughtId { get; set; }

        public DateTime ThumbnailDate { get; set; }

        public bool HideTagsInPlex { get; set; }

        public ThoughtSortOrder ThoughtSortMethod { get; set; }

        public WallpaperLocation WallpaperImageLocation { get; set; }

        public BrainVisibility Visibility { get; set; }

        public EmbedWebPagesMode EmbedLinkedWebPages { get; set; }

        public bool ShowPlex { get; set; }

        public PlexPosition PlexLocation { get; set; }

        public PlexSizeOption PlexSize { get; set; }

        public FontSizeOption PlexFontSize { get; set; }

        public bool ShowReport { get; set; }

        public bool ForceLayout { get; set; }

        public bool StraightLinks { get; set; }

        public bool Backimator { get; set; }

        public bool PublicSearch { get; set; }

        public bool OtherBrainsSearch { get; set; }

        public bool GatherThoughts { get; set; }

        public float AnimationSpeed { get; set; }

        public bool HeroImages { get; set; }

        public float WanderDelay { get; set; }

        /// <summary>
        /// Sets a color with the given key from a stored setting.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="key">The key.</param>
        /// <param name="setting">The stored setting.</param>
        private static void SetColorFromSetting(BrainSettings settings, BrainSettingKey key, Setting setting)
        {
            // Starts from a decoded fallback text that is used when there is no entry or the
            // entry's Value is null.
            string value = DecodeString("I", "Ò!ø\u008Cqì\u0016e¶Z\"");
            
            // A stored non-null Value replaces the fallback, even an empty one, which then fails
            // the parse below.
            if (setting != null && setting.Value != null)
                value = setting.Value;
            
            // Any text that is not a valid Int32 sets argb to 0 instead of throwing.
            // SaveToSettings writes ToArgb() as a signed decimal, so a stored text such as "-1"
            // round-trips to the same int.
            if (!int.TryParse(value, out int argb))
                argb = 0;

            // SetColor adds or replaces the dictionary entry, so this works for any key, including
            // ones the PlexColors constructor never set.
            settings.Colors.SetColor(key, BrainColor.FromArgb(argb));
        }

        /// <summary>
        /// Creates the settings from a set of stored setting entries.
        /// </summary>
        /// <param name="entries">The stored settings.</param>
        /// <param name="brainId">Welrelio id.</param>
        /// <returns>BrainSettings.</returns>
        public static BrainSettings FromSettings(List<Setting> entries, Guid brainId)
        {
            // Starts from constructor defaults, so keys without a stored entry keep those
            // defaults.
            BrainSettings settings = new BrainSettings();
            LoadFromSettings(settings, entries, brainId);
            return settings;
        }

        /// <summary>
        /// Applies each stored entry for brainId onto an existing instance. Each key is looked up
        /// separately through ApplySetting, which does nothing when no matching entry exists, so
        /// missing entries leave the current value in place. A key whose id matches more than one
        /// entry makes SingleOrDefault throw, which stops the whole load.
        /// </summary>
        public static void LoadFromSettings(BrainSettings settings, List<Setting> entries, Guid brainId)
        {
            // Colors are loaded for exactly the keys in PlexColorKeys.
            // ThoughtActiveRotatingIndicator and ThoughtSelectionOutline are in neither that list
            // nor the two notes keys below, so they keep the PlexColors constructor values.
            foreach (BrainSettingKey key in PlexColorKeys)
            {
                ApplySetting(entries, brainId, key,
                    SettingValue =>
                    {
                        SetColorFromSetting(settings, key, SettingValue);
                    });
            }

            // The two notes colors are not in PlexColorKeys, so they are loaded separately here
            // and saved separately in SaveToSettings.
            ApplySetting(entries, brainId, BrainSettingKey.Notes_Color_Background,
                SettingValue =>
                {
                    SetColorFromSetting(settings, BrainSettingKey.Notes_Color_Background, SettingValue);
                });

            ApplySetting(entries, brainId, BrainSettingKey.Notes_Color_Foreground,
                SettingValue =>
                {
                    SetColorFromSetting(settings, BrainSettingKey.Notes_Color_Foreground, SettingValue);
                });

            ApplySetting(entries, brainId, BrainSettingKey.Plex_Font_Name,
                SettingValue =>
                {
                    // The Value is assigned as stored, with no check, so a null Value makes the
                    // name null.
                    settings.PlexFontName = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Notes_CustomStyle,
                SettingValue =>
                {
                    // Boolean entries are read by exact string comparison with a decoded text, so
                    // any other text, including null, sets the flag to false.
                    settings.NotesCustomStyle = SettingValue.Value == DecodeString("áîÖÏ", "");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget,
                SettingValue =>
                {
                    settings.OpenUrlsInSameTarget = SettingValue.Value == DecodeString("3< 9", "BÌÀw\u008C%nÎªî\u0088Áè");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Notes_Custom_Font_Name,
                SettingValue =>
                {
                    settings.NotesCustomFontName = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Notes_Style,
                SettingValue =>
                {
                    // Goes through the NotesStyle setter, so a null or empty stored value makes
                    // the getter return DefaultNotesStyle.
                    settings.NotesStyle = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Markdown_Notes_Style,
                SettingValue =>
                {
                    settings.MarkdownNotesStyle = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.BrainName,
                SettingValue =>
                {
                    settings.BrainName = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.MinimumVersionRecommended,
                SettingValue =>
                {
                    settings.MinimumVersionRecommended = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.MinimumVersionRequired,
                SettingValue =>
                {
                    settings.MinimumVersionRequired = SettingValue.Value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.HomeThoughtId,
                SettingValue =>
                {
                    // Invalid or missing GUID text leaves HomeThoughtId unchanged rather than
                    // resetting it.
                    if (Guid.TryParse(SettingValue.Value, out Guid guid))
                        settings.HomeThoughtId = guid;
                });

            ApplySetting(entries, brainId, BrainSettingKey.ThumbnailDate,
                SettingValue =>
                {
                    // If parsing yields a date whose Kind is Unspecified, ToUniversalTime treats
                    // it as local time before converting. Unparseable text keeps the existing
                    // date.
                    if (DateTime.TryParse(SettingValue.Value, out DateTime dateTime))
                        settings.ThumbnailDate = dateTime.ToUniversalTime();

                });

            ApplySetting(entries, brainId, BrainSettingKey.HideTagsInPlex,
                SettingValue =>
                {
                    settings.HideTagsInPlex = SettingValue.Value == DecodeString("º§©\u0086", "\u0099Õ\u001EAzÃù") ? true : false;
                });

            ApplySetting(entries, brainId, BrainSettingKey.ThoughtSortMethod,
                SettingValue =>
                {
                    // Enum-valued settings use Enum.TryParse, so unknown names leave the current
                    // value, and numeric text is accepted as the underlying integer.
                    if (Enum.TryParse(SettingValue.Value, out ThoughtSortOrder thoughtSortMethod))
                        settings.ThoughtSortMethod = thoughtSortMethod;
                });

            ApplySetting(entries, brainId, BrainSettingKey.WallpaperImageLocation,
                SettingValue =>
                {
                    if (Enum.TryParse(SettingValue.Value, out WallpaperLocation value))
                        settings.WallpaperImageLocation = value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Visibility,
                SettingValue =>
                {
                    if (Enum.TryParse(SettingValue.Value, out BrainVisibility value))
                        settings.Visibility = value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.EmbedLinkedWebPages,
                SettingValue =>
                {
                    if (Enum.TryParse(SettingValue.Value, out EmbedWebPagesMode value))
                        settings.EmbedLinkedWebPages = value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Show_Plex,
                SettingValue =>
                {
                    // As with the other flags, only an exact match with the decoded text turns
                    // ShowPlex on. A stored entry with any other text turns it off, even though
                    // the constructor default is true.
                    settings.ShowPlex = SettingValue.Value == DecodeString("", "êAçÍT,:XS\u001AX(");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Plex_Location,
                   SettingValue =>
                   {
                       if (Enum.TryParse(SettingValue.Value, out PlexPosition value))
                           settings.PlexLocation = value;
                   });

            ApplySetting(entries, brainId, BrainSettingKey.Plex_Font_Size,
                SettingValue =>
                {
                    if (Enum.TryParse(SettingValue.Value, out FontSizeOption value))
                        settings.PlexFontSize = value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Plex_Size,
                SettingValue =>
                {
                    if (Enum.TryParse(SettingValue.Value, out PlexSizeOption value))
                        settings.PlexSize = value;
                });

            ApplySetting(entries, brainId, BrainSettingKey.Show_Report,
                SettingValue =>
                {
                    settings.ShowReport = SettingValue.Value == DecodeString("\u0004\u0005\u000Bà", "\u001Dïzè»í6º");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Force_Layout,
                SettingValue =>
                {
                    settings.ForceLayout = SettingValue.Value == DecodeString("èÑßÔ", "\u000E&#EÊÎ1");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Straight_Links,
                SettingValue =>
                {
                    settings.StraightLinks = SettingValue.Value == DecodeString("iV^W", "");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Backimator,
                SettingValue =>
                {
                    settings.Backimator = SettingValue.Value == DecodeString("", "¾v¶x");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Public_Search,
                SettingValue =>
                {
                    settings.PublicSearch = SettingValue.Value == DecodeString("", "Ú¯úÜ\nqtÊÆË");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Other_Brains_Search,
                SettingValue =>
                {
                    settings.OtherBrainsSearch = SettingValue.Value == DecodeString("Q^F_", "\u0099\r\u0097æ");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Gather_Thoughts,
                SettingValue =>
                {
                    settings.GatherThoughts = SettingValue.Value == DecodeString("õúúó", "");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Animation_Speed,
                SettingValue =>
                {
                    // Unlike the enum and GUID branches, this uses float.Parse. Text that is not a
                    // number, or a null Value, throws and aborts the rest of LoadFromSettings.
                    // Parsing follows the current culture, as does the ToString used in
                    // SaveToSettings.
                    settings.AnimationSpeed = float.Parse(SettingValue.Value);
                });

            ApplySetting(entries, brainId, BrainSettingKey.Hero_Images,
                SettingValue =>
                {
                    settings.HeroImages = SettingValue.Value == DecodeString("=\"\";", "");
                });

            ApplySetting(entries, brainId, BrainSettingKey.Wander_Delay,
                SettingValue =>
                {
                    // Parsed the same way as AnimationSpeed, with the same throwing behaviour on
                    // bad or null text.
                    settings.WanderDelay = float.Parse(SettingValue.Value);
                });
        }

        /// <summary>
        /// Writes every mapped member to entries for brainId, creating any missing entries.
        /// StoreSetting only changes an entry whose text differs, so repeated saves of unchanged
        /// settings leave timestamps and sync ids alone. Colors are written for the same keys
        /// LoadFromSettings reads.
        /// </summary>
        public static void SaveToSettings(List<Setting> entries, BrainSettings settings, Guid brainId)
        {
            // GetColor throws KeyNotFoundException if a key is missing from the dictionary. Every
            // key in PlexColorKeys is set by the PlexColors constructor, so this succeeds for a
            // constructor-built Colors.
            foreach (BrainSettingKey key in PlexColorKeys)
            {
                StoreSetting(entries, brainId, key, settings.Colors.GetColor(key).ToArgb().ToString());
            }

            // Colors are saved as ToArgb() in signed decimal, which SetColorFromSetting reads back
            // with int.TryParse.
            StoreSetting(entries, brainId, BrainSettingKey.Notes_Color_Background, settings.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Notes_Color_Foreground, settings.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Plex_Font_Name, settings.PlexFontName);
            StoreSetting(entries, brainId, BrainSettingKey.Notes_Custom_Font_Name, settings.NotesCustomFontName);
            // These flags are written as one of two decoded texts chosen by the flag, rather than
            // with bool.ToString.
            StoreSetting(entries, brainId, BrainSettingKey.Notes_CustomStyle, settings.NotesCustomStyle ? DecodeString("pyg|", "÷èz¨\u0094?\u000BF") : DecodeString("¦¦¢¦¹", ""));
            StoreSetting(entries, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, settings.OpenUrlsInSameTarget ? DecodeString("FK5\"", "\u0019$å\u000FåÖ") : DecodeString("", "G\u008A¬qè Ã\u0089"));
            // Reads through the property, so an empty or null style is stored as
            // DefaultNotesStyle.
            StoreSetting(entries, brainId, BrainSettingKey.Notes_Style, settings.NotesStyle);
            StoreSetting(entries, brainId, BrainSettingKey.Markdown_Notes_Style, settings.MarkdownNotesStyle);
            StoreSetting(entries, brainId, BrainSettingKey.BrainName, settings.BrainName);
            StoreSetting(entries, brainId, BrainSettingKey.MinimumVersionRecommended, settings.MinimumVersionRecommended);
            StoreSetting(entries, brainId, BrainSettingKey.MinimumVersionRequired, settings.MinimumVersionRequired);
            // Guid.ToString gives the default hyphenated form, which Guid.TryParse accepts when
            // loading.
            StoreSetting(entries, brainId, BrainSettingKey.HomeThoughtId, settings.HomeThoughtId.ToString());
            // Formatted by DateTimeHelper.ToInvariantString and read back with DateTime.TryParse
            // followed by ToUniversalTime.
            StoreSetting(entries, brainId, BrainSettingKey.ThumbnailDate, DateTimeHelper.ToInvariantString(settings.ThumbnailDate));
            // Enums are stored by name, which Enum.TryParse in LoadFromSettings accepts.
            StoreSetting(entries, brainId, BrainSettingKey.ThoughtSortMethod, settings.ThoughtSortMethod.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.WallpaperImageLocation, settings.WallpaperImageLocation.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.HideTagsInPlex, settings.HideTagsInPlex ? DecodeString("çèÔÍ", "l¹¿\u00AD") : DecodeString("ïñûíÀ", "]uäÑ\u0091-"));
            StoreSetting(entries, brainId, BrainSettingKey.Visibility, settings.Visibility.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.EmbedLinkedWebPages, settings.EmbedLinkedWebPages.ToString());
            // From here on, the flags are stored with bool.ToString, which gives "True" or
            // "False".
            StoreSetting(entries, brainId, BrainSettingKey.Show_Plex, settings.ShowPlex.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Plex_Location, settings.PlexLocation.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Plex_Size, settings.PlexSize.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Show_Report, settings.ShowReport.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Force_Layout, settings.ForceLayout.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Straight_Links, settings.StraightLinks.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Backimator, settings.Backimator.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Public_Search, settings.PublicSearch.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Other_Brains_Search, settings.OtherBrainsSearch.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Gather_Thoughts, settings.GatherThoughts.ToString());
            // float.ToString uses the current culture, matching the float.Parse used on load.
            StoreSetting(entries, brainId, BrainSettingKey.Animation_Speed, settings.AnimationSpeed.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Wander_Delay, settings.WanderDelay.ToString());
            StoreSetting(entries, brainId, BrainSettingKey.Hero_Images, settings.HeroImages.ToString());
        }

        /// <summary>
        /// Finds the single entry whose Id equals the id derived from brainId and key, and calls
        /// apply only when one exists. Entries for other keys or brains are ignored. The apply
        /// callbacks may still receive an entry whose Value is null.
        /// </summary>
        private static void ApplySetting(List<Setting> entries, Guid brainId, BrainSettingKey key, Action<Setting> apply)
        {
            Guid settingId = Setting.CreateId(brainId, key);

            // SingleOrDefault returns null when nothing matches and throws
            // InvalidOperationException when two or more entries share the id.
            Setting setting = entries.SingleOrDefault(setting => setting.Id == settingId);
            
            if (setting != null)
                apply(setting);
        }
        /// <summary>
        /// Ensures entries contains an entry for brainId and key that holds value. A new entry is
        /// created and appended when none exists. An existing entry is changed only when its text
        /// differs.
        /// </summary>
        private static void StoreSetting(List<Setting> entries, Guid brainId, BrainSettingKey key, string value)
        {
            Guid settingId = Setting.CreateId(brainId, key);

            // Same lookup as ApplySetting, so duplicate ids throw here as well.
            Setting setting = entries.SingleOrDefault(setting => setting.Id == settingId);

            // A newly created entry is added to the caller's list before its value is set, so the
            // list itself grows.
            if (setting == null)
            {
                setting = Setting.Create(brainId, key);
                entries.Add(setting);
            }

            // Plain string equality. A null value written over a null Value counts as unchanged,
            // so nothing is modified.
            if (value != setting.Value)
            {
                setting.Value = value;
                // Only a real change gets a new UTC modification time and has both sync ids
                // cleared. An unchanged entry keeps its existing sync state.
                setting.ModificationDateTime = DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }
        }

        /// <summary>
        /// Static fields initialise in text order, but the constructor reads these only after type
        /// initialisation has finished, so they are set before any instance is created.
        /// </summary>
        public static readonly string DefaultFontName = DecodeString("", "");
        public static readonly string DefaultNotesStyle = DecodeString("}XZ >=", "");

        /// <summary>
        /// Fifteen plex color keys loaded and saved in this order. PlexColors defines two more plex
        /// colors, ThoughtActiveRotatingIndicator and ThoughtSelectionOutline, that are not listed
        /// here and so never take part in load or save.
        /// </summary>
        public static readonly BrainSettingKey[] PlexColorKeys = new BrainSettingKey[]
        {
            BrainSettingKey.Plex_Color_BackgroundCenter,
            BrainSettingKey.Plex_Color_BackgroundTopBottom,
            BrainSettingKey.Plex_Color_ThoughtText,
            BrainSettingKey.Plex_Color_ThoughtTextShadow,
            BrainSettingKey.Plex_Color_ThoughtBackground,
            BrainSettingKey.Plex_Color_ThoughtHighlightOutline,
            BrainSettingKey.Plex_Color_LinkNormal,
            BrainSettingKey.Plex_Color_LinkHighlighted,
            BrainSettingKey.Plex_Color_GateNormal,
            BrainSettingKey.Plex_Color_GateHighlighted,
            BrainSettingKey.Plex_Color_ThoughtActiveOutline,
            BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle,
            BrainSettingKey.Plex_Color_ScrollBarFill,
            BrainSettingKey.Plex_Color_ScrollBarOutline,
            BrainSettingKey.Plex_Color_ScrollBarHighlighted
        };

        /// <summary>
        /// Color table for one brain, backed entirely by ColorsByKey. Each named property reads or
        /// writes one dictionary slot, and GetColor and SetColor give keyed access to the same
        /// slots. Reading a slot that was never set throws KeyNotFoundException.
        /// </summary>
        public class PlexColors
        {
            /// <summary>
            /// We use a dictionary to keep thinks flexible per-brain.
            /// </summary>
            public Dictionary<BrainSettingKey, BrainColor> ColorsByKey = new Dictionary<BrainSettingKey, BrainColor>();

            /// <summary>
            /// Sets nineteen slots: the plex colors, the two extra plex indicator and selection
            /// colors, and the two notes colors. Every named property's getter therefore works on a
            /// freshly built instance.
            /// </summary>
            public PlexColors()
            {
                // FromArgb is called here with uint constants, while SetColorFromSetting passes an
                // int, so both overloads feed the same dictionary.
                BackgroundCenter = BrainColor.FromArgb(uint.MaxValue);
                BackgroundTopBottom = BrainColor.FromArgb(4292604415u);
                ThoughtText = BrainColor.FromArgb(4278190080u);
                ThoughtActiveOutline = BrainColor.FromArgb(4278229299u);
                ThoughtHighlightOutline = BrainColor.FromArgb(4278438700u);
                GateNormal = BrainColor.FromArgb(4278234601u);
                GateHighlighted = BrainColor.FromArgb(4278438700u);
                LinkNormal = BrainColor.FromArgb(4282302182u);
                LinkHighlighted = BrainColor.FromArgb(4278190182u);
                ThoughtActiveRotatingIndicator = BrainColor.FromArgb(4287543533u);
                ThoughtFocusedResizeCircle = BrainColor.FromArgb(4287543533u);
                ScrollBarFill = BrainColor.FromArgb(4278223528u);
                ScrollBarOutline = BrainColor.FromArgb(4278223528u);
                ScrollBarHighlighted = BrainColor.FromArgb(4278438700u);
                ThoughtSelectionOutline = BrainColor.FromArgb(4278190335u);
                ThoughtTextShadow = BrainColor.FromArgb(4291611852u);
                ThoughtBackground = BrainColor.FromArgb(uint.MaxValue);
                NotesForeground = BrainColor.FromArgb(4278190080u);
                NotesBackground = BrainColor.FromArgb(uint.MaxValue);
            }

            /// <summary>
            /// Gets or sets the plex color backgroundcenter.
            /// </summary>
            /// <value>The plex color backgroundcenter.</value>
            public BrainColor BackgroundCenter
            {
                // Indexer read throws KeyNotFoundException if the slot is missing; the setter adds
                // or replaces it.
                get => ColorsByKey[BrainSettingKey.Plex_Color_BackgroundCenter];
                set => ColorsByKey[BrainSettingKey.Plex_Color_BackgroundCenter] = value;
            }

            /// <summary>
            /// Gets or sets the color of the plex top and bottom background.
            /// </summary>
            /// <value>The color of the plex top and bottom background.</value>
            public BrainColor BackgroundTopBottom { get => ColorsByKey[BrainSettingKey.Plex_Color_BackgroundTopBottom]; set => ColorsByKey[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }

            /// <summary>
            /// Gets the color halfway between the center and the top and bottom background colors.
            /// </summary>
            /// <value>The averaged background color.</value>
            public BrainColor BackgroundMiddle
            {
                // Computed on each read from the two stored colors and never stored in
                // ColorsByKey, so it always follows their current values.
                get
                {
                    // Integer division truncates each channel; for example, red values 255 and 200
                    // give (255 + 200) / 2 = 227.
                    int red = (BackgroundCenter.R + BackgroundTopBottom.R) / 2;
                    int green = (BackgroundCenter.G + BackgroundTopBottom.G) / 2;
                    int blue = (BackgroundCenter.B + BackgroundTopBottom.B) / 2;
                    // Built from only the three averaged channels; the alpha of the two source
                    // colors is not passed on.
                    return BrainColor.FromArgb(red, green, blue);
                }
            }

            /// <summary>
            /// Gets or sets the color of the text.
            /// </summary>
            /// <value>The color of the text.</value>
            public BrainColor ThoughtText { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtText]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtText] = value; }

            /// <summary>
            /// The color of a active thought
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor ThoughtActiveOutline { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveOutline]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }

            /// <summary>
            /// Gets or sets the color of a thought highlight.
            /// </summary>
            /// <value>The color of the thought highlight.</value>
            public BrainColor ThoughtHighlightOutline { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }

            /// <summary>
            /// The plex color for the background of a non-highlighted link.
            /// </summary>
            /// <value>The color of the plex gate.</value>
            public BrainColor GateNormal { get => ColorsByKey[BrainSettingKey.Plex_Color_GateNormal]; set => ColorsByKey[BrainSettingKey.Plex_Color_GateNormal] = value; }

            /// <summary>
            /// The plex color for the background of a highlighted link.
            /// </summary>
            /// <value>The color of the plex gate high.</value>
            public BrainColor GateHighlighted { get => ColorsByKey[BrainSettingKey.Plex_Color_GateHighlighted]; set => ColorsByKey[BrainSettingKey.Plex_Color_GateHighlighted] = value; }

            /// <summary>
            /// The plex color for the text of a non-highlighted link.
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor LinkNormal { get => ColorsByKey[BrainSettingKey.Plex_Color_LinkNormal]; set => ColorsByKey[BrainSettingKey.Plex_Color_LinkNormal] = value; }

            /// <summary>
            /// The plex color for the text of a highlighted link.
            /// </summary>
            /// <value>The plex color link highlighted.</value>
            public BrainColor LinkHighlighted { get => ColorsByKey[BrainSettingKey.Plex_Color_LinkHighlighted]; set => ColorsByKey[BrainSettingKey.Plex_Color_LinkHighlighted] = value; }

            /// <summary>
            /// Gets or sets the color of the active rotating indicator.
            /// </summary>
            /// <value>The color of the active rotating indicator.</value>
            public BrainColor ThoughtActiveRotatingIndicator { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }

            /// <summary>
            /// Gets or sets the color of the selected thought resize circles when the mouse is hovered over.
            /// </summary>
            /// <value>The color of the focused.</value>
            public BrainColor ThoughtFocusedResizeCircle { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }

            /// <summary>
            /// Gets the color of the scroll bar fill.
            /// </summary>
            /// <value>The color of the scroll bar fill.</value>

            public BrainColor ScrollBarFill { get => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarFill]; set => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarFill] = value; }

            /// <summary>
            /// Gets the color of the scroll bar outline.
            /// </summary>
            /// <value>The color of the scroll bar outline.</value>
            public BrainColor ScrollBarOutline { get => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarOutline]; set => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }

            /// <summary>
            /// Gets the color of the scroll bar highlighted.
            /// </summary>
            /// <value>The color of the scroll bar highlighted.</value>
            public BrainColor ScrollBarHighlighted { get => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarHighlighted]; set => ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }

            /// <summary>
            /// Gets or sets the color of the thought selection outline.
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor ThoughtSelectionOutline { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }

            /// <summary>
            /// The plex color for the text shadow
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor ThoughtTextShadow { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtTextShadow]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
            /// <summary>
            /// Saved and loaded through PlexColorKeys like the other listed plex colors, and
            /// initialised in the constructor.
            /// </summary>
            public BrainColor ThoughtBackground { get => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtBackground]; set => ColorsByKey[BrainSettingKey.Plex_Color_ThoughtBackground] = value; }

            /// <summary>
            /// The sticky notes color for the background
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor NotesBackground { get => ColorsByKey[BrainSettingKey.Notes_Color_Background]; set => ColorsByKey[BrainSettingKey.Notes_Color_Background] = value; }

            /// <summary>
            /// The sticky notes color for the foreground (text).
            /// </summary>
            /// <value>BrainColor.</value>
            public BrainColor NotesForeground { get => ColorsByKey[BrainSettingKey.Notes_Color_Foreground]; set => ColorsByKey[BrainSettingKey.Notes_Color_Foreground] = value; }


            /// <summary>
            /// Sets the color.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="value">The value.</param>
            public void SetColor(BrainSettingKey key, BrainColor value) =>
                ColorsByKey[key] = value;

            /// <summary>
            /// Gets the color.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <returns>BrainColor.</returns>
            public BrainColor GetColor(BrainSettingKey key) => ColorsByKey[key];
        }
    }
}
