/*
 * Holds one brain's display and behaviour settings and converts them to and from a flat list of
 * BrainSetting rows, one row per BrainSettingKey. The constructor gives each property a default.
 * Load or LoadInto then overwrites only the properties whose row exists for the brain, parsing
 * each row's string value. Save writes properties back as strings, adding rows that are missing
 * and touching only rows whose value changed. Colors live in the nested ColorSettings dictionary,
 * and both directions walk PlexColorKeys plus the two notes colors. ReadSetting and WriteSetting
 * find a row by the id BrainSetting.CreateId builds from the brain id and key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using WelreLio.Graphics;
using WelreLio.Core.Model;
using WelreLio.Utilities;

namespace WelreLio.Core
{
    /// <summary>
    /// Settings object for one brain; instances come from the constructor or Clone, or from Load,
    /// which starts from the constructor defaults and applies stored rows on top.
    /// </summary>
    public class BrainSettings
    {
        // Default font name.
        public static readonly string DefaultFontName = Unscramble("̶͉̆̌͜͠͠", "");
        // Default notes style.
        public static readonly string DefaultNotesStyle = Unscramble("̷͉̠̆̌͜͠", "");

        /// <summary>
        /// Backing field for NotesStyle; it can hold null or an empty string, which the getter
        /// masks with DefaultNotesStyle, and Clone copies this raw field rather than the masked
        /// property.
        /// </summary>
        private string notesStyle;

        /// <summary>
        /// Every value set here is the fallback for a key that has no row when LoadInto runs,
        /// because LoadInto only overwrites what it finds. Members not set here, such as
        /// HomeThoughtId, WallpaperImageLocation, BrainName and the version strings, keep their
        /// language defaults (Guid.Empty, the enum's zero value, null).
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            Colors = new BrainSettings.ColorSettings();
            // Set to the current UTC time, so a loaded brain without a ThumbnailDate row, or with
            // one that fails to parse, reports the moment its settings were built.
            ThumbnailDate = DateTime.UtcNow;
            ThoughtSortMethod = ThoughtSortType.Type;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = WebPageEmbedding.Never;
            HideTagsInPlex = false;
            ShowPlex = true;
            PlexLocation = PlexLocationType.Auto;
            PlexSize = PlexSizeType.Medium;
            PlexFontSize = PlexFontSizeType.Medium;
            ShowReport = false;
            ForceLayout = false;
            StraightLinks = false;
            Backimator = false;
            PublicSearch = true;
            OtherBrainsSearch = true;
            GatherThoughts = false;
            // Stored as a float; Save writes it with float.ToString and LoadInto reads it back
            // with float.Parse, both in the current culture.
            AnimationSpeed = 750f;
            WanderDelay = 1000f;
            HeroImages = false;
        }

        /// <summary>
        /// Turns a literal into a string one character at a time. A seed is formed from the first
        /// four characters of key, and each character at index i is XORed with (seed + i * 7) %
        /// 255. Because % binds tighter than ^, the modulo applies to the sum before the XOR, so
        /// the mask for each position lies between 0 and 254.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Only the first four characters of key contribute, added together as char codes and
            // truncated to a char; any characters after the fourth are ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask grows by 7 per position before the modulo. For a seed of 100 the masks
                // for the first three characters are 100, 107 and 114, wrapping after passing 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Copies the scalar and string settings into a new instance. Colors is assigned by
        /// reference, so the clone and the original share one ColorSettings dictionary, and a color
        /// changed on either is seen by both.
        /// </summary>
        public BrainSettings Clone()
        {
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
        /// Stores every color in the Values dictionary keyed by BrainSettingKey; each named
        /// property is a typed view over one dictionary entry, so setting a property and calling
        /// SetColor with the same key change the same value.
        /// </summary>
        public class ColorSettings
        {
            /// <summary>
            /// Public and mutable; the dictionary indexer throws KeyNotFoundException for a key
            /// never set, which is why the constructor seeds every key the named properties read.
            /// </summary>
            public Dictionary<BrainSettingKey, BrainColor> Values = new Dictionary<BrainSettingKey, BrainColor>(); // The colors for a given level.
            // These are initialized in this constructor with default values.
            public ColorSettings()
            {
                // Each assignment goes through a property setter into Values. This seeds 19
                // entries: the 15 keys in PlexColorKeys, the rotating indicator and selection
                // outline colors, and the two notes colors.
                BackgroundCenter = BrainColor.FromArgb(uint.MaxValue);
                BackgroundTopBottom = BrainColor.FromArgb(4292604415);
                ThoughtText = BrainColor.FromArgb(4278190080);
                ThoughtActiveOutline = BrainColor.FromArgb(4278229299);
                ThoughtHighlightOutline = BrainColor.FromArgb(4278438700);
                GateNormal = BrainColor.FromArgb(4278234601);
                GateHighlighted = BrainColor.FromArgb(4278438700);
                LinkNormal = BrainColor.FromArgb(4282302182);
                LinkHighlighted = BrainColor.FromArgb(4278190182);
                ThoughtActiveRotatingIndicator = BrainColor.FromArgb(4287543533);
                ThoughtFocusedResizeCircle = BrainColor.FromArgb(4287543533);
                ScrollBarFill = BrainColor.FromArgb(4278223528);
                ScrollBarOutline = BrainColor.FromArgb(4278223528);
                ScrollBarHighlighted = BrainColor.FromArgb(4278438700);
                ThoughtSelectionOutline = BrainColor.FromArgb(4278190335);
                ThoughtTextShadow = BrainColor.FromArgb(4291611852);
                ThoughtBackground = BrainColor.FromArgb(uint.MaxValue);
                NotesForeground = BrainColor.FromArgb(4278190080);
                NotesBackground = BrainColor.FromArgb(uint.MaxValue);
            }
            // ==================================================================
            // Default Colors
            // ==================================================================
            public BrainColor BackgroundCenter // Background center color value.
            {
                get { return Values[BrainSettingKey.Plex_Color_BackgroundCenter]; }
                set { Values[BrainSettingKey.Plex_Color_BackgroundCenter] = value; }
            }
            public BrainColor BackgroundTopBottom // Background top/bottom color value.
            {
                get { return Values[BrainSettingKey.Plex_Color_BackgroundTopBottom]; }
                set { Values[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }
            }
            /// <summary>
            /// Read-only and not stored in Values; it is recomputed on each read from the two
            /// background colors, so it follows any change to either of them.
            /// </summary>
            public BrainColor Background // Background color value.
            {
                get
                {
                    // Each channel is the integer average of the two colors, rounded down. For
                    // example, red channels of 255 and 200 give (255 + 200) / 2 = 227. Alpha is
                    // not averaged; only red, green and blue are passed on.
                    int r = ((BackgroundCenter.R + BackgroundTopBottom.R) / 2);
                    int g = ((BackgroundCenter.G + BackgroundTopBottom.G) / 2);
                    int b = ((BackgroundCenter.B + BackgroundTopBottom.B) / 2);
                    return BrainColor.FromArgb((int)r, (int)g, (int)b);
                }
            }
            public BrainColor ThoughtText // Normal thought text color.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtText]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtText] = value; }
            }
            public BrainColor ThoughtActiveOutline // Color of active thoughts.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }
            }
            public BrainColor ThoughtHighlightOutline // Color of highlighted thoughts.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }
            }
            public BrainColor GateNormal // Normal gate color.
            {
                get { return Values[BrainSettingKey.Plex_Color_GateNormal]; }
                set { Values[BrainSettingKey.Plex_Color_GateNormal] = value; }
            }
            public BrainColor GateHighlighted // Highlighted gate color.
            {
                get { return Values[BrainSettingKey.Plex_Color_GateHighlighted]; }
                set { Values[BrainSettingKey.Plex_Color_GateHighlighted] = value; }
            }
            public BrainColor LinkNormal // Normal link color.
            {
                get { return Values[BrainSettingKey.Plex_Color_LinkNormal]; }
                set { Values[BrainSettingKey.Plex_Color_LinkNormal] = value; }
            }
            public BrainColor LinkHighlighted // Highlighted link color.
            {
                get { return Values[BrainSettingKey.Plex_Color_LinkHighlighted]; }
                set { Values[BrainSettingKey.Plex_Color_LinkHighlighted] = value; }
            }
            public BrainColor ThoughtActiveRotatingIndicator // The color used for the rotating indicator on active thoughts.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }
            }
            public BrainColor ThoughtFocusedResizeCircle // The color of the resize circle on focused thoughts.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }
            }
            public BrainColor ScrollBarFill // Plex color of scroll bar fill inside thought.
            {
                get { return Values[BrainSettingKey.Plex_Color_ScrollBarFill]; }
                set { Values[BrainSettingKey.Plex_Color_ScrollBarFill] = value; }
            }
            public BrainColor ScrollBarOutline // Plex color of scroll bar outline inside thought.
            {
                get { return Values[BrainSettingKey.Plex_Color_ScrollBarOutline]; }
                set { Values[BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }
            }
            public BrainColor ScrollBarHighlighted // Plex color of scroll bar at mouse location inside thought.
            {
                get { return Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted]; }
                set { Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }
            }
            public BrainColor ThoughtSelectionOutline // The color of selected thought outlines.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }
            }
            public BrainColor ThoughtTextShadow // Plex color of the text shadow.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtTextShadow]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
            }
            public BrainColor ThoughtBackground // Plex color of the thought background.
            {
                get { return Values[BrainSettingKey.Plex_Color_ThoughtBackground]; }
                set { Values[BrainSettingKey.Plex_Color_ThoughtBackground] = value; }
            }
            // ==================================================================
            // Notes Colors
            // ==================================================================
            public BrainColor NotesBackground // Notes color background.
            {
                get { return Values[BrainSettingKey.Notes_Color_Background]; }
                set { Values[BrainSettingKey.Notes_Color_Background] = value; }
            }
            public BrainColor NotesForeground // Notes color foreground.
            {
                get { return Values[BrainSettingKey.Notes_Color_Foreground]; }
                set { Values[BrainSettingKey.Notes_Color_Foreground] = value; }
            }

            /// <summary>
            /// Adds the key if absent or replaces its color; LoadColor uses this, so keys beyond
            /// the named properties could be stored as well.
            /// </summary>
            public void SetColor(BrainSettingKey key, BrainColor color)
            {
                Values[key] = color;
            }

            /// <summary>
            /// Throws KeyNotFoundException if the key was never set; Save calls it for each key in
            /// PlexColorKeys and both notes keys, all of which the ColorSettings constructor seeds.
            /// </summary>
            public BrainColor GetColor(BrainSettingKey key)
            {
                return (Values[key]);
            }
        }

        /// <summary>
        /// The 15 plex color keys that LoadInto reads and Save writes, in this order. The rotating
        /// indicator and selection outline colors are not in this list, so they are neither loaded
        /// nor saved and keep their constructor defaults.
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

        public ColorSettings Colors { get; set; }
        public string PlexFontName { get; set; }
        /// <summary>
        /// Read-only view of PlexFontName. It returns null only when the name equals one particular
        /// unscrambled font name and RuntimeFlags.IsWebClient is set; otherwise it returns
        /// PlexFontName unchanged, including null.
        /// </summary>
        public string CustomPlexFontName
        {
            get
            {
                // The comparison is exact, ordinal and case-sensitive string equality; both
                // conditions must hold for the null result.
                if (PlexFontName == Unscramble("_{IZVN(+.", "") && RuntimeFlags.IsWebClient)
                    return null;
                else
                    return PlexFontName;
            }
        }
        public string NotesCustomFontName { get; set; } // Custom font name.
        /// <summary>
        /// Never returns null or empty. An empty stored value reads back as DefaultNotesStyle, and
        /// because Save writes through this getter, the default is what gets stored for it.
        /// </summary>
        public string NotesStyle // Notes style.
        {
            get
            {
                if (notesStyle == null || notesStyle == "")
                    return DefaultNotesStyle;
                else
                    return notesStyle;
            }
            set
            {
                notesStyle = value;
            }
        }
        public string MarkdownNotesStyle { get; set; }
        public bool NotesCustomStyle { get; set; }
        public bool OpenUrlsInSameTarget { get; set; }
        public string BrainName { get; set; }
        public string MinimumVersionRecommended { get; set; }
        public string MinimumVersionRequired { get; set; }
        public Guid HomeThoughtId { get; set; }
        public DateTime ThumbnailDate { get; set; }
        public bool HideTagsInPlex { get; set; }
        public ThoughtSortType ThoughtSortMethod { get; set; }
        public WallpaperLocation WallpaperImageLocation { get; set; }
        public BrainVisibility Visibility { get; set; }
        public WebPageEmbedding EmbedLinkedWebPages { get; set; }
        public bool ShowPlex { get; set; }
        public PlexLocationType PlexLocation { get; set; }
        public PlexSizeType PlexSize { get; set; }
        public PlexFontSizeType PlexFontSize { get; set; }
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
        #region Load From Files
        /// <summary>
        /// Sets one color from a stored row. The text falls back to an unscrambled literal when the
        /// row or its value is null, and the parsed number falls back to 0 when the text is not a
        /// valid int.
        /// </summary>
        static void LoadColor(BrainSettings settings, BrainSettingKey key, BrainSetting setting)
        {
            string text = Unscramble("Ì", "");
            if (setting != null && setting.Value != null)
                text = setting.Value;
            int rgb;
            // int.TryParse accepts the signed decimal form that Save produces with
            // ToArgb().ToString(), so stored colors round-trip through this pair.
            if (!int.TryParse(text, out rgb))
                rgb = 0;
            // Writes straight into the Colors dictionary, so the color is replaced in whatever
            // ColorSettings instance this settings object currently holds, including one shared
            // with a clone.
            settings.Colors.SetColor(key, BrainColor.FromArgb(rgb));
        }

        /// <summary>
        /// Starts from a fresh default instance so every key without a row keeps its constructor
        /// default, then applies the stored rows.
        /// </summary>
        public static BrainSettings Load(List<BrainSetting> settingList, Guid brainId)
        {
            var ds = new BrainSettings();
            LoadInto(ds, settingList, brainId);
            return ds;
        }

        /// <summary>
        /// Applies each stored row for this brain to an existing settings object. A key with no row
        /// leaves the current value untouched, so calling this on an already populated object
        /// merges rather than resets. Each lookup can throw if the list holds more than one row
        /// with the same id, and the two float.Parse calls can throw on bad text.
        /// </summary>
        public static void LoadInto(BrainSettings settings, List<BrainSetting> settingList, Guid brainId)
        {
            // The lambda captures the foreach variable key; since C# 5 each iteration gets its own
            // copy, so each color is stored under its own key.
            foreach (var key in PlexColorKeys)
            {
                ReadSetting(settingList, brainId, key, (setting) => LoadColor(settings, key, setting));
            }
            ReadSetting(settingList, brainId, BrainSettingKey.Notes_Color_Background, (setting) => LoadColor(settings, BrainSettingKey.Notes_Color_Background, setting));
            ReadSetting(settingList, brainId, BrainSettingKey.Notes_Color_Foreground, (setting) => LoadColor(settings, BrainSettingKey.Notes_Color_Foreground, setting));
            // A row whose Value is null sets the font name to null; only a missing row keeps the
            // default name.
            ReadSetting(settingList, brainId, BrainSettingKey.Plex_Font_Name, (setting) => settings.PlexFontName = setting.Value);
            // Boolean settings are true only when the stored text is exactly equal, case included,
            // to the unscrambled literal; any other text, or null, yields false rather than
            // keeping the default.
            ReadSetting(settingList, brainId, BrainSettingKey.Notes_CustomStyle, (setting) => settings.NotesCustomStyle = setting.Value == Unscramble("\u0087\u0088wl", "\u0094o>±\r\u0099Ç\u001D7í7ä¥ô"));
            ReadSetting(settingList, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, (setting) => settings.OpenUrlsInSameTarget = setting.Value == Unscramble("¬\u00AD\u0093\u0088", "¢>¼;\u001C\u0082ij}"));
            ReadSetting(settingList, brainId, BrainSettingKey.Notes_Custom_Font_Name, (setting) => settings.NotesCustomFontName = setting.Value);
            ReadSetting(settingList, brainId, BrainSettingKey.Notes_Style, (setting) => settings.NotesStyle = setting.Value);
            ReadSetting(settingList, brainId, BrainSettingKey.Markdown_Notes_Style, (setting) => settings.MarkdownNotesStyle = setting.Value);
            ReadSetting(settingList, brainId, BrainSettingKey.BrainName, (setting) => settings.BrainName = setting.Value);
            ReadSetting(settingList, brainId, BrainSettingKey.MinimumVersionRecommended, (setting) => settings.MinimumVersionRecommended = setting.Value);
            ReadSetting(settingList, brainId, BrainSettingKey.MinimumVersionRequired, (setting) => settings.MinimumVersionRequired = setting.Value);
            // Guid.TryParse failure, including a null value, leaves HomeThoughtId at its current
            // value, which is Guid.Empty after the constructor.
            ReadSetting(settingList, brainId, BrainSettingKey.HomeThoughtId, (setting) => { if (Guid.TryParse(setting.Value, out var id)) { settings.HomeThoughtId = id; } });
            // The parsed time is converted to UTC; a value parsed without zone information is
            // treated as local time by ToUniversalTime. An unparseable value keeps the
            // constructor's UtcNow.
            ReadSetting(settingList, brainId, BrainSettingKey.ThumbnailDate, (setting) => { if (DateTime.TryParse(setting.Value, out var dt)) { settings.ThumbnailDate = dt.ToUniversalTime(); } });
            ReadSetting(settingList, brainId, BrainSettingKey.HideTagsInPlex, (setting) => settings.HideTagsInPlex = ((setting.Value == Unscramble("&+\u0015\u0002", ">³iöI¿\u008F")) ? (true) : (false)));
            // Enum.TryParse is case-sensitive here and also accepts numeric text, even a number
            // with no named member; on failure the existing value is kept.
            ReadSetting(settingList, brainId, BrainSettingKey.ThoughtSortMethod, (setting) => { if (Enum.TryParse(setting.Value, out ThoughtSortType enum_)) { settings.ThoughtSortMethod = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.WallpaperImageLocation, (setting) => { if (Enum.TryParse(setting.Value, out WallpaperLocation enum_)) { settings.WallpaperImageLocation = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.Visibility, (setting) => { if (Enum.TryParse(setting.Value, out BrainVisibility enum_)) { settings.Visibility = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.EmbedLinkedWebPages, (setting) => { if (Enum.TryParse(setting.Value, out WebPageEmbedding enum_)) { settings.EmbedLinkedWebPages = enum_; } });
            // Unlike the other flags, ShowPlex defaults to true, so a row with any other text
            // turns it off.
            ReadSetting(settingList, brainId, BrainSettingKey.Show_Plex, (setting) => settings.ShowPlex = setting.Value == Unscramble("%**\u0003", ""));
            ReadSetting(settingList, brainId, BrainSettingKey.Plex_Location, (setting) => { if (Enum.TryParse(setting.Value, out PlexLocationType enum_)) { settings.PlexLocation = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.Plex_Font_Size, (setting) => { if (Enum.TryParse(setting.Value, out PlexFontSizeType enum_)) { settings.PlexFontSize = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.Plex_Size, (setting) => { if (Enum.TryParse(setting.Value, out PlexSizeType enum_)) { settings.PlexSize = enum_; } });
            ReadSetting(settingList, brainId, BrainSettingKey.Show_Report, (setting) => settings.ShowReport = setting.Value == Unscramble("̹", ""));
            ReadSetting(settingList, brainId, BrainSettingKey.Force_Layout, (setting) => settings.ForceLayout = setting.Value == Unscramble("\u0081\u008Eqn", "sô9T"));
            ReadSetting(settingList, brainId, BrainSettingKey.Straight_Links, (setting) => settings.StraightLinks = setting.Value == Unscramble("H1?4", ""));
            ReadSetting(settingList, brainId, BrainSettingKey.Backimator, (setting) => settings.Backimator = setting.Value == Unscramble("\u000C\róè", "\u0090\u000C\u0086UÃýGû3"));
            ReadSetting(settingList, brainId, BrainSettingKey.Public_Search, (setting) => settings.PublicSearch = setting.Value == Unscramble("LM3(", ";2^l"));
            ReadSetting(settingList, brainId, BrainSettingKey.Other_Brains_Search, (setting) => settings.OtherBrainsSearch = setting.Value == Unscramble("ÜÝÃØ", "Æ\u001DßäÇ<ñ¡õ"));
            ReadSetting(settingList, brainId, BrainSettingKey.Gather_Thoughts, (setting) => settings.GatherThoughts = setting.Value == Unscramble("¦«\u0095\u0082", "\u008F+ÓD·\u0099"));
            // float.Parse throws FormatException for non-numeric text and ArgumentNullException
            // for null, stopping LoadInto with the settings after this point left unapplied. It
            // uses the current culture, matching the culture-dependent ToString in Save.
            ReadSetting(settingList, brainId, BrainSettingKey.Animation_Speed, (setting) => settings.AnimationSpeed = float.Parse(setting.Value));
            ReadSetting(settingList, brainId, BrainSettingKey.Hero_Images, (setting) => settings.HeroImages = setting.Value == Unscramble("ÙÆÎ§", "õ?\u0001wø]9¯p\u0088"));
            ReadSetting(settingList, brainId, BrainSettingKey.Wander_Delay, (setting) => settings.WanderDelay = float.Parse(setting.Value));
        }
        #endregion

        #region Save To File
        /// <summary>
        /// Writes the settings into settingList for this brain, appending rows that do not exist
        /// yet. Rows whose text already matches are left alone, so saving unchanged settings
        /// touches no timestamps and causes no resync.
        /// </summary>
        public static void Save(List<BrainSetting> settingList, BrainSettings settings, Guid brainId)
        {
            // Colors.
            {
                int rgb;
                // Each color is stored as the decimal text of its signed ARGB int, which LoadColor
                // parses back with int.TryParse.
                foreach (var key in PlexColorKeys)
                {
                    WriteSetting(settingList, brainId, key, settings.Colors.GetColor(key).ToArgb().ToString());
                }
                // The two notes colors are not in PlexColorKeys, so they are written separately
                // here, reusing the rgb local.
                rgb = settings.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb();
                WriteSetting(settingList, brainId, BrainSettingKey.Notes_Color_Background, rgb.ToString());
                rgb = settings.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb();
                WriteSetting(settingList, brainId, BrainSettingKey.Notes_Color_Foreground, rgb.ToString());
            }
            // Text.
            WriteSetting(settingList, brainId, BrainSettingKey.Plex_Font_Name, settings.PlexFontName);
            WriteSetting(settingList, brainId, BrainSettingKey.Notes_Custom_Font_Name, settings.NotesCustomFontName);
            // Writes one of two unscrambled literals, chosen by the flag.
            WriteSetting(settingList, brainId, BrainSettingKey.Notes_CustomStyle, settings.NotesCustomStyle ? Unscramble("ûäèÁ", "") : Unscramble("NNZN!", "V\u0089Lûsw\u001Fç"));
            WriteSetting(settingList, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, settings.OpenUrlsInSameTarget ? Unscramble("zgiF", "|gª\u007F\u009C\u008AÉ|ßÍ#R#z") : Unscramble("xD@@_", "°o Ýþv_á>ý"));
            // Uses the NotesStyle getter, so a null or empty stored style is written as
            // DefaultNotesStyle.
            WriteSetting(settingList, brainId, BrainSettingKey.Notes_Style, settings.NotesStyle);
            WriteSetting(settingList, brainId, BrainSettingKey.Markdown_Notes_Style, settings.MarkdownNotesStyle);
            WriteSetting(settingList, brainId, BrainSettingKey.BrainName, settings.BrainName);
            WriteSetting(settingList, brainId, BrainSettingKey.MinimumVersionRecommended, settings.MinimumVersionRecommended);
            WriteSetting(settingList, brainId, BrainSettingKey.MinimumVersionRequired, settings.MinimumVersionRequired);
            // Guid.ToString uses the hyphenated form, which Guid.TryParse in LoadInto accepts.
            WriteSetting(settingList, brainId, BrainSettingKey.HomeThoughtId, settings.HomeThoughtId.ToString());
            // The date is formatted by DateFormat.ToIsoString, and LoadInto reads it with
            // DateTime.TryParse followed by ToUniversalTime.
            WriteSetting(settingList, brainId, BrainSettingKey.ThumbnailDate, DateFormat.ToIsoString(settings.ThumbnailDate));
            WriteSetting(settingList, brainId, BrainSettingKey.ThoughtSortMethod, settings.ThoughtSortMethod.ToString());
            WriteSetting(settingList, brainId, BrainSettingKey.WallpaperImageLocation, settings.WallpaperImageLocation.ToString());
            WriteSetting(settingList, brainId, BrainSettingKey.HideTagsInPlex, settings.HideTagsInPlex ? Unscramble("̶͉̆̌͜͠͠͝", "Þ=Þç×0Q2»") : Unscramble("¡¯¹¯\u0086", "ÃBúÆ¸wÊn»þ"));
            WriteSetting(settingList, brainId, BrainSettingKey.Visibility, settings.Visibility.ToString());
            // Linked Pages.
            WriteSetting(settingList, brainId, BrainSettingKey.EmbedLinkedWebPages, settings.EmbedLinkedWebPages.ToString());
            // Plex Search.
            WriteSetting(settingList, brainId, BrainSettingKey.Show_Plex, settings.ShowPlex.ToString());
            // Enum values are written with ToString, giving the member name for defined values,
            // which Enum.TryParse in LoadInto reads back.
            WriteSetting(settingList, brainId, BrainSettingKey.Plex_Location, settings.PlexLocation.ToString());
            WriteSetting(settingList, brainId, BrainSettingKey.Plex_Size, settings.PlexSize.ToString());
            // bool.ToString produces "True" or "False"; on load these flags are compared by exact
            // string equality against their unscrambled literals.
            WriteSetting(settingList, brainId, BrainSettingKey.Show_Report, settings.ShowReport.ToString());
            WriteSetting(settingList, brainId, BrainSettingKey.Force_Layout, settings.ForceLayout.ToString());
            // Straight Links.
            WriteSetting(settingList, brainId, BrainSettingKey.Straight_Links, settings.StraightLinks.ToString());
            // Backimator.
            WriteSetting(settingList, brainId, BrainSettingKey.Backimator, settings.Backimator.ToString());
            // Public Search.
            WriteSetting(settingList, brainId, BrainSettingKey.Public_Search, settings.PublicSearch.ToString());
            // Other Brains Search.
            WriteSetting(settingList, brainId, BrainSettingKey.Other_Brains_Search, settings.OtherBrainsSearch.ToString());
            // Gather Thoughts.
            WriteSetting(settingList, brainId, BrainSettingKey.Gather_Thoughts, settings.GatherThoughts.ToString());
            // Animation Speed.
            WriteSetting(settingList, brainId, BrainSettingKey.Animation_Speed, settings.AnimationSpeed.ToString());
            // Wander Delay.
            WriteSetting(settingList, brainId, BrainSettingKey.Wander_Delay, settings.WanderDelay.ToString());
            // Hero Images.
            WriteSetting(settingList, brainId, BrainSettingKey.Hero_Images, settings.HeroImages.ToString());
        }
        #endregion

        /// <summary>
        /// Looks up this brain's row for key and, only if one exists, hands it to apply. A missing
        /// row leaves the target setting as it was and adds nothing to the list. SingleOrDefault
        /// throws InvalidOperationException when two rows share the id.
        /// </summary>
        static void ReadSetting(List<BrainSetting> settingList, Guid brainId, BrainSettingKey key, Action<BrainSetting> apply)
        {
            // ReadSetting and WriteSetting both build the row id with this same call, so they
            // locate the same row as long as CreateId returns the same id for the same brain and
            // key.
            Guid settingId = BrainSetting.CreateId(brainId, key);
            var s = settingList.SingleOrDefault(setting => { return setting.Id == settingId; });
            if (s != null) // We do NOT want to create a new entity if it doesn't exist.
            {
                // apply always receives a non-null row, but the row's Value may still be null, and
                // each lambda in LoadInto handles that on its own.
                apply(s);
            }
        }
        /// <summary>
        /// Makes sure this brain has a row for key and gives it the new text. The != test is
        /// ordinal string comparison and handles null, so writing null into a row whose value is
        /// already null changes nothing.
        /// </summary>
        static void WriteSetting(List<BrainSetting> settingList, Guid brainId, BrainSettingKey key, string value)
        {
            Guid settingId = BrainSetting.CreateId(brainId, key);
            var s = settingList.SingleOrDefault(setting => { return setting.Id == settingId; });
            if (s == null) // We have a new entity.
            {
                // The created row is appended to the caller's list, so it is seen by later lookups
                // in the same Save call and by the caller afterward.
                s = BrainSetting.Create(brainId, key);
                settingList.Add(s);
            }
            // This test also covers a newly created row: its initial Value is compared like any
            // other. Only a differing value triggers the update.
            if (value != s.Value) // Value has changed.
            {
                s.Value = value;
                // The timestamp is set only for a real change, so a save that rewrites identical
                // values leaves modification times as they were.
                s.ModificationDateTime = DateTime.UtcNow;
                // All changes need to be reset so that the client resyncs them, even if it already has them.
                s.SyncReceivedId = null;
                // Clearing both sync ids together marks the row as not sent and not received, so
                // the next sync sends it again.
                s.SyncSentId = null;
            }
        }
    }
}
