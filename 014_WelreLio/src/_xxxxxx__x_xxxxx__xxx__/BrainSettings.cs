/*
 * Holds one brain's display and behavior settings and converts them to and from a flat list of
 * keyed setting records. Load looks up one record per key through ApplySetting and parses its text
 * into the matching property. FromSettings does the same starting from constructor defaults. Save
 * walks the same keys and writes text back through StoreSetting, which creates records that are
 * not there yet. Both helpers derive a record's Id from the brain Id and the key, so the record
 * Save writes is the one Load finds. Colors live in the nested PlexColorTheme, a dictionary keyed
 * by setting key that its constructor fills with defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Sys.Logic;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// A mutable set of settings for a single brain. A new instance already holds usable defaults,
    /// so a caller can use it as it is or Load records onto it.
    /// </summary>
    public class BrainSettings
    {
        /// <summary>
        /// Decoded once when the type is initialized. The constructor uses this one value for both
        /// Typeface and NotesFontName.
        /// </summary>
        public static readonly string DefaultTypeface = DecodeString("", "Â¥)Ç");
        /// <summary>
        /// Used by the constructor, and also as the fallback the NotesStyle getter returns whenever
        /// its backing field is null or empty.
        /// </summary>
        public static readonly string DefaultNotesStyle = DecodeString("ÕðÂÈÆÕ", "ð\u0082aÃý2ô");

        /// <summary>
        /// The 15 color keys that Load and Save walk in a loop. A PlexColorTheme color whose key is
        /// not listed here, such as ThoughtActiveRotatingIndicator or ThoughtSelectionOutline, is
        /// neither read nor written, so it keeps its constructor default. The two notes colors are
        /// handled by separate calls after the loop. A new color key has to be added here, or given
        /// its own calls, before it is persisted.
        /// </summary>
        public static readonly ____xx_xxxxx__x__xx_.BrainSettingKey[] PlexColorKeys = new[] {
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundCenter,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundTopBottom,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtText,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtTextShadow,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtBackground,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtHighlightOutline,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkNormal,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkHighlighted,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateNormal,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateHighlighted,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtActiveOutline,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarFill,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarOutline,
            ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarHighlighted,
        };

        /// <summary>
        /// Sets the values that Load keeps for any key with no matching record.
        /// WallpaperImageLocation, HomeThoughtId, BrainName, MarkdownNotesStyle and the version
        /// strings are not set here, so they start at their type defaults (enum value 0,
        /// Guid.Empty, null).
        /// </summary>
        public BrainSettings()
        {
            Typeface = DefaultTypeface;
            NotesStyle = DefaultNotesStyle;
            NotesFontName = DefaultTypeface;
            // Each instance gets its own theme, already seeded with every default color the
            // theme's getters need.
            PlexColors = new PlexColorTheme();
            // Kept in UTC, the same form that Load produces through ToUniversalTime.
            ThumbnailDate = System.DateTime.UtcNow;
            ThoughtSortMethod = ____xx_xxxxx__x__xx_._xx_xx_xxxx_x_x_xxx__xx_.Type;
            Visibility = ____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.Private;
            EmbedLinkedWebPages = ____xx_xxxxx__x__xx_._x_x_x_xx__xx__x_x__x_x_.Never;
            HideTagsInPlex = false;
            ShowPlex = true;
            PlexLocation = ____xx_xxxxx__x__xx_._x__x___xxxx___x_xx_x_x.Auto;
            PlexSize = ____xx_xxxxx__x__xx_._x_x_x_x__xx___x____x__x.Medium;
            PlexFontSize = ____xx_xxxxx__x__xx_.__xx_xx_xxxx___x___x__x_.Medium;
            ShowReport = false;
            ForceLayout = false;
            StraightLinks = false;
            Backimator = false;
            PublicSearch = true;
            OtherBrainsSearch = true;
            GatherThoughts = false;
            // Plain float defaults. Load replaces them only when a record exists, and it parses
            // that record's text with float.Parse.
            AnimationSpeed = 750f;
            WanderDelay = 1000f;
            HeroImages = false;
        }

        /// <summary>
        /// Turns a stored string back into text with a per-character XOR mask. The mask is built
        /// from a seed and the character's position, so the same character decodes differently at
        /// different indices. XOR undoes itself, so running the output through again with the same
        /// key gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters count. Their sum is computed as an int and then
            // cast to char, which wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Here % binds tighter than ^, so each character is XORed with (seed + 7*i) mod
                // 255, a value from 0 to 254. For example, a seed of 100 gives masks 100, 107 and
                // 114 for indices 0, 1 and 2. A seed of 250 gives 250 at index 0 and then 257 mod
                // 255 = 2 at index 1.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Builds the copy with the parameterless constructor, so defaults are set first and the
        /// initializer below then overwrites the listed members.
        /// </summary>
        public BrainSettings Clone()
        {
            return new BrainSettings()
            {
                Typeface = Typeface,
                notesStyle = notesStyle,
                NotesFontName = NotesFontName,
                PlexColors = PlexColors,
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
        /// Load and Save use this without a null check, so it must not be null when they run.
        /// </summary>
        public PlexColorTheme PlexColors { get; set; }

        public string Typeface { get; set; }
        /// <summary>
        /// Returns null only when Typeface equals the fixed decoded string and the AppDescription
        /// flag is also set. In every other case it returns Typeface unchanged, including a null
        /// Typeface.
        /// </summary>
        public string TypefaceName {
            get {
                if (Typeface == DecodeString("EqwTLD^]$", "LÙR\u0094\u0004$\u000Cì§") && AppDescription._x_x___xx__x_xxx_____x_) {
                    return null;
                }
                return Typeface;
            }
        }

        public string NotesFontName { get; set; }

        /// <summary>
        /// Backing field for NotesStyle. It may hold null or an empty string, which the getter
        /// hides.
        /// </summary>
        private string notesStyle;
        public string NotesStyle
        {
            // A null or empty value reads back as DefaultNotesStyle, so assigning an empty string
            // in effect resets the style. Save writes this getter value, so it stores the default
            // rather than the empty string.
            get { return string.IsNullOrEmpty(notesStyle) ? DefaultNotesStyle : notesStyle; }
            set { notesStyle = value; }
        }
        public string MarkdownNotesStyle { get; set; }

        public bool NotesCustomStyle { get; set; }
        public bool OpenUrlsInSameTarget { get; set; }

        public string BrainName { get; set; }
        public string MinimumVersionRecommended { get; set; }

        public string MinimumVersionRequired { get; set; }
        /// <summary>
        /// Stays Guid.Empty until Load finds a record that Guid.TryParse accepts. Save writes it
        /// with Guid.ToString(), whose default format TryParse reads back.
        /// </summary>
        public System.Guid HomeThoughtId { get; set; }
        public System.DateTime ThumbnailDate { get; set; }

        public bool HideTagsInPlex { get; set; }
        public ____xx_xxxxx__x__xx_._xx_xx_xxxx_x_x_xxx__xx_ ThoughtSortMethod { get; set; }
        public ____xx_xxxxx__x__xx_.__xx_xx__xxxx_____x__x_x WallpaperImageLocation { get; set; }
        public ____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_ Visibility { get; set; }
        public ____xx_xxxxx__x__xx_._x_x_x_xx__xx__x_x__x_x_ EmbedLinkedWebPages { get; set; }

        public bool ShowPlex { get; set; }

        public ____xx_xxxxx__x__xx_._x__x___xxxx___x_xx_x_x PlexLocation { get; set; }
        public ____xx_xxxxx__x__xx_._x_x_x_x__xx___x____x__x PlexSize { get; set; }
        public ____xx_xxxxx__x__xx_.__xx_xx_xxxx___x___x__x_ PlexFontSize { get; set; }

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
        /// Reads one color record into the theme. A missing record or a null value falls back to a
        /// fixed default text. That text, or the record's text, is parsed as an int and then turned
        /// into a color.
        /// </summary>
        private static void LoadColor(BrainSettings brainSettings, ____xx_xxxxx__x__xx_.BrainSettingKey key, ____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x setting)
        {
            var value = DecodeString("\u0096", "°\u009Avä\u0016Ø\u000C");
            if (setting != null && setting.Value != null)
            {
                value = setting.Value;
            }
            int id;
            // Text that int.TryParse rejects, such as non-numeric or out-of-range text, becomes 0
            // here instead of throwing, so a bad color record never stops Load.
            if (!int.TryParse(value, out id))
            {
                id = 0;
            }
            // Adds or replaces the dictionary entry for this key. The color is built with the same
            // factory the theme uses for its default colors.
            brainSettings.PlexColors.SetColor(key, WelreLio.___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(id));
        }

        /// <summary>
        /// Starts from constructor defaults, so every key without a record keeps its default in the
        /// result.
        /// </summary>
        public static BrainSettings FromSettings(List<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> settings, System.Guid brainId)
        {
            var result = new BrainSettings();
            Load(result, settings, brainId);
            return result;
        }

        /// <summary>
        /// Applies every record found for this brain onto an existing instance. Keys with no record
        /// leave the current value untouched, so loading onto a changed instance keeps those
        /// changes. Color records go through LoadColor. String records are copied as they are.
        /// Flags are compared against fixed strings. Guid, date and enum records use TryParse and
        /// keep the old value when parsing fails. The two floats use float.Parse, which can throw.
        /// </summary>
        public static void Load(BrainSettings brainSettings, List<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> settings, System.Guid brainId)
        {
            // Load Plex Colors
            foreach (var colorKey in PlexColorKeys)
            {
                // The lambda runs synchronously inside ApplySetting, and foreach gives each
                // iteration its own colorKey, so each call colors the right entry.
                ApplySetting(settings, brainId, colorKey, setting => { LoadColor(brainSettings, colorKey, setting); });
            }

            // The notes colors are not in PlexColorKeys, so they get their own calls. They still
            // go through LoadColor and end up in the same dictionary that NotesBackground and
            // NotesForeground read.
            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background, setting =>
            {
                LoadColor(brainSettings, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background, setting);
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground, setting =>
            {
                LoadColor(brainSettings, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground, setting);
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Font_Name, setting =>
            {
                // The value is copied as it is. A null value sets Typeface to null, and
                // TypefaceName then returns null as well.
                brainSettings.Typeface = setting.Value;
            });

            //Notes
            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_CustomStyle, setting =>
            {
                brainSettings.NotesCustomStyle = setting.Value == DecodeString("", "");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Web_OpenUrlsInSameTarget, setting =>
            {
                // Flags like this one are true only when the text matches the fixed string
                // exactly, with an ordinal, case-sensitive comparison. Any other text, or null,
                // sets the flag to false rather than keeping its earlier value.
                brainSettings.OpenUrlsInSameTarget = setting.Value == DecodeString("ÇÈ´\u00AD", "ë»{\u0090öB¶Æö");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Custom_Font_Name, setting =>
            {
                brainSettings.NotesFontName = setting.Value;
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Style, setting =>
            {
                // The setter accepts null or empty text, which the getter then reports as
                // DefaultNotesStyle.
                brainSettings.NotesStyle = setting.Value;
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Markdown_Notes_Style, setting =>
            {
                brainSettings.MarkdownNotesStyle = setting.Value;
            });

            //...brain settings
            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.BrainName, setting =>
            {
                brainSettings.BrainName = setting.Value;
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.MinimumVersionRecommended, setting =>
            {
                brainSettings.MinimumVersionRecommended = setting.Value;
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.MinimumVersionRequired, setting =>
            {
                brainSettings.MinimumVersionRequired = setting.Value;
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.HomeThoughtId, setting =>
            {
                System.Guid outGuid;
                // A malformed or null value makes TryParse fail, so HomeThoughtId keeps its
                // previous value.
                if (System.Guid.TryParse(setting.Value, out outGuid))
                {
                    brainSettings.HomeThoughtId = outGuid;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.ThumbnailDate, setting =>
            {
                System.DateTime outDate;
                // DateTime.TryParse uses the current culture. A result of unspecified kind is
                // treated as local time by ToUniversalTime, while a result already of UTC kind is
                // kept as it is.
                if (System.DateTime.TryParse(setting.Value, out outDate))
                {
                    brainSettings.ThumbnailDate = outDate.ToUniversalTime();
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.HideTagsInPlex, setting =>
            {
                brainSettings.HideTagsInPlex = (setting.Value == DecodeString("", "\nlÞ\u008EEGÝº\u0082½ô¹") ? true : false);
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.ThoughtSortMethod, setting =>
            {
                ____xx_xxxxx__x__xx_._xx_xx_xxxx_x_x_xxx__xx_ e;
                // Enum.TryParse is case-sensitive here and accepts both member names and numeric
                // text. For example, "2" parses even if no member has that value. When parsing
                // fails, the property keeps its current value. The enum records below follow the
                // same rule.
                if (System.Enum.TryParse(setting.Value, out e))
                {
                    brainSettings.ThoughtSortMethod = e;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.WallpaperImageLocation, setting =>
            {
                ____xx_xxxxx__x__xx_.__xx_xx__xxxx_____x__x_x of;
                if (System.Enum.TryParse(setting.Value, out of))
                {
                    brainSettings.WallpaperImageLocation = of;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Visibility, setting =>
            {
                ____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_ v;
                if (System.Enum.TryParse(setting.Value, out v))
                {
                    brainSettings.Visibility = v;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.EmbedLinkedWebPages, setting =>
            {
                ____xx_xxxxx__x__xx_._x_x_x_xx__xx__x_x__x_x_ v;
                if (System.Enum.TryParse(setting.Value, out v))
                {
                    brainSettings.EmbedLinkedWebPages = v;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Show_Plex, setting =>
            {
                brainSettings.ShowPlex = setting.Value == DecodeString("boQN", "bD¥ÉO;");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Location, setting =>
            {
                ____xx_xxxxx__x__xx_._x__x___xxxx___x_xx_x_x v;
                if (System.Enum.TryParse(setting.Value, out v))
                {
                    brainSettings.PlexLocation = v;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Font_Size, setting =>
            {
                ____xx_xxxxx__x__xx_.__xx_xx_xxxx___x___x__x_ v;
                if (System.Enum.TryParse(setting.Value, out v))
                {
                    brainSettings.PlexFontSize = v;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Size, setting =>
            {
                ____xx_xxxxx__x__xx_._x_x_x_x__xx___x____x__x v;
                if (System.Enum.TryParse(setting.Value, out v))
                {
                    brainSettings.PlexSize = v;
                }
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Show_Report, setting =>
            {
                brainSettings.ShowReport = setting.Value == DecodeString("ñþæÿ", "*LW·É3Ià\u007F@\u009F");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Force_Layout, setting =>
            {
                brainSettings.ForceLayout = setting.Value == DecodeString("45;0", "'Õ\u0089¹ó\t\u00AD\u0084@");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Straight_Links, setting =>
            {
                brainSettings.StraightLinks = setting.Value == DecodeString("ÔÕÛÐ", "");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Backimator, setting =>
            {
                brainSettings.Backimator = setting.Value == DecodeString("\u008Atxq", "Ç*é#§wc(ß-\u0093");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Public_Search, setting =>
            {
                brainSettings.PublicSearch = setting.Value == DecodeString("¢¯\u0091\u008E", " 1\u009FåU$R");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Other_Brains_Search, setting =>
            {
                brainSettings.OtherBrainsSearch = setting.Value == DecodeString("", "¯¨ÑBI»fä<");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Gather_Thoughts, setting =>
            {
                brainSettings.GatherThoughts = setting.Value == DecodeString("Ï°¼µ", "a\u0010_ê\u00A0");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Animation_Speed, setting =>
            {
                // float.Parse uses the current culture. It throws FormatException on non-numeric
                // text and ArgumentNullException on null. Unlike the Guid and enum records, a bad
                // value here aborts Load: properties applied before this step stay set, and
                // Hero_Images and Wander_Delay are not reached.
                brainSettings.AnimationSpeed = float.Parse(setting.Value);
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Hero_Images, setting =>
            {
                brainSettings.HeroImages = setting.Value == DecodeString("pyg|", "ÞÚ\u0096³&\u000BÖ");
            });

            ApplySetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Wander_Delay, setting =>
            {
                // This is the last step, so a parse failure here loses only WanderDelay.
                brainSettings.WanderDelay = float.Parse(setting.Value);
            });
        }

        /// <summary>
        /// Writes every persisted property into the list, adding records for keys that have none
        /// yet. Values that did not change leave their record untouched, so saving the same
        /// settings twice marks nothing as modified the second time.
        /// </summary>
        public static void Save(List<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> settings, BrainSettings brainSettings, System.Guid brainId)
        {
            // To string Plex Colors
            foreach (var colorKey in PlexColorKeys)
            {
                // The color member's result is turned into text with ToString. LoadColor reads it
                // back with int.TryParse, so this text must stay an integer to survive a round
                // trip; otherwise the color loads as 0.
                StoreSetting(settings, brainId, colorKey, brainSettings.PlexColors.GetColor(colorKey).___xxxx__x_x_xxxx_xx__().ToString());
            }

            // GetColor indexes the dictionary directly. This works because the theme's constructor
            // seeds both notes keys.
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background, brainSettings.PlexColors.GetColor(____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background).___xxxx__x_x_xxxx_xx__().ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground, brainSettings.PlexColors.GetColor(____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground).___xxxx__x_x_xxxx_xx__().ToString());

            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Font_Name, brainSettings.Typeface);

            //...Notes
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Custom_Font_Name, brainSettings.Typeface);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_CustomStyle, brainSettings.NotesCustomStyle ? DecodeString("", "§,!÷") : DecodeString("", "kªyaP"));
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Web_OpenUrlsInSameTarget, brainSettings.OpenUrlsInSameTarget ? DecodeString("»¤¨\u0081", "\u0085\u00ADA[\u0011]×ò") : DecodeString("", "\u0089:u!~ÏSâ9ÈaªE\u0001"));
            // Writes the getter value, so a null or empty style is stored as DefaultNotesStyle.
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Style, brainSettings.NotesStyle);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Markdown_Notes_Style, brainSettings.MarkdownNotesStyle);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.BrainName, brainSettings.BrainName);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.MinimumVersionRecommended, brainSettings.MinimumVersionRecommended);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.MinimumVersionRequired, brainSettings.MinimumVersionRequired);
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.HomeThoughtId, brainSettings.HomeThoughtId.ToString());
            // The date is formatted by a helper. Load reads it back with DateTime.TryParse and
            // converts the result to UTC.
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.ThumbnailDate, WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._xxxxx__xx_xx___xx__xxx(brainSettings.ThumbnailDate));
            // Enum ToString writes the member name, or a number for a value with no member.
            // Enum.TryParse in Load accepts either form.
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.ThoughtSortMethod, brainSettings.ThoughtSortMethod.ToString());

            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.WallpaperImageLocation, brainSettings.WallpaperImageLocation.ToString());

            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.HideTagsInPlex, brainSettings.HideTagsInPlex ? DecodeString("\u0089wyv", "t\u008F\u00ADL\u0007ë") : DecodeString("\u001Fáëýð", "³\u0004`a\u0085_ve´"));
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Visibility, brainSettings.Visibility.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.EmbedLinkedWebPages, brainSettings.EmbedLinkedWebPages.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Show_Plex, brainSettings.ShowPlex.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Location, brainSettings.PlexLocation.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Size, brainSettings.PlexSize.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Show_Report, brainSettings.ShowReport.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Force_Layout, brainSettings.ForceLayout.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Straight_Links, brainSettings.StraightLinks.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Backimator, brainSettings.Backimator.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Public_Search, brainSettings.PublicSearch.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Other_Brains_Search, brainSettings.OtherBrainsSearch.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Gather_Thoughts, brainSettings.GatherThoughts.ToString());

            // float.ToString here and float.Parse in Load both use the current culture, so the
            // text round-trips when both run under the same culture.
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Animation_Speed, brainSettings.AnimationSpeed.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Wander_Delay, brainSettings.WanderDelay.ToString());
            StoreSetting(settings, brainId, ____xx_xxxxx__x__xx_.BrainSettingKey.Hero_Images, brainSettings.HeroImages.ToString());
        }

        /// <summary>
        /// Finds the single record whose Id is derived from this brain and key, and passes it to
        /// apply. With no match, apply is never called. SingleOrDefault throws
        /// InvalidOperationException if two records share the Id, so duplicates stop Load partway
        /// through.
        /// </summary>
        private static void ApplySetting(List<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> settings, System.Guid brainId, ____xx_xxxxx__x__xx_.BrainSettingKey key, System.Action<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> apply)
        {
            var settingId = ____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x._x_xxx_____x__x_xxx_(brainId, key);
            var setting = settings.SingleOrDefault(s => s.Id == settingId);
            if (setting != null)
            {
                apply(setting);
            }
        }

        /// <summary>
        /// Finds or creates the record for this brain and key, then updates it only when the text
        /// differs. The same Id derivation as ApplySetting keeps reads and writes on one record.
        /// </summary>
        private static void StoreSetting(List<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x> settings, System.Guid brainId,
            ____xx_xxxxx__x__xx_.BrainSettingKey key, string value)
        {
            var settingId = ____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x._x_xxx_____x__x_xxx_(brainId, key);
            var setting = settings.SingleOrDefault(s => s.Id == settingId);
            if (setting == null)
            {
                // The new record is appended to the caller's list, so a later lookup in the same
                // Save, or a following Load, finds it.
                setting = ____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x.___x___x_xx____x___x_x_x(brainId, key);
                settings.Add(setting);
            }
            // An ordinal comparison, where null differs from any text. When the text changes, the
            // record gets a fresh UTC modification time and both sync ids are cleared. When it
            // does not change, the record keeps its timestamp and sync ids.
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = System.DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }
        }

        /// <summary>
        /// A set of named colors stored in one dictionary keyed by setting key. Each named property
        /// is a thin wrapper over an entry, and SetColor and GetColor reach the same entries by
        /// key.
        /// </summary>
        public class PlexColorTheme
        {
            /// <summary>
            /// A public field. Every named getter uses the indexer, which throws
            /// KeyNotFoundException for a key that was never set, so each key must be seeded before
            /// it is read.
            /// </summary>
            public System.Collections.Generic.Dictionary<____xx_xxxxx__x__xx_.BrainSettingKey, ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__> Colors = new System.Collections.Generic.Dictionary<____xx_xxxxx__x__xx_.BrainSettingKey, ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__>();

            /// <summary>
            /// Seeds 19 entries through the property setters, which add them to Colors. The order
            /// does not matter because each setter writes its own key. The constants go unchanged
            /// to the color factory.
            /// </summary>
            public PlexColorTheme()
            {
                BackgroundCenter = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(uint.MaxValue);
                BackgroundTopBottom = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4292604415);
                ThoughtText = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278190080);
                ThoughtActiveOutline = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278229299);
                ThoughtHighlightOutline = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278438700);
                GateNormal = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278234601);
                GateHighlighted = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278438700);
                LinkNormal = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4282302182);
                LinkHighlighted = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278190182);
                ThoughtActiveRotatingIndicator = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4287543533);
                ThoughtFocusedResizeCircle = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4287543533);
                ScrollBarFill = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278223528);
                ScrollBarOutline = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278223528);
                ScrollBarHighlighted = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278438700);
                ThoughtSelectionOutline = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278190335);
                ThoughtTextShadow = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4291611852);
                ThoughtBackground = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4294967295);
                NotesForeground = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4278190080);
                NotesBackground = ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(4294967295);
            }

            #region Background

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ BackgroundCenter
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundCenter]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundCenter] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ BackgroundTopBottom
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundTopBottom]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }
            }

            /// <summary>
            /// Computed on each read from the two background colors. It is not stored in Colors and
            /// has no key, so it is never persisted.
            /// </summary>
            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ BackgroundAverage
            {
                get
                {
                    // Each of the r, g and b components is averaged with integer division, which
                    // truncates. For example, 255 and 200 give 455 / 2 = 227.
                    int r = (BackgroundCenter.__x______x____x_xx_x_xx + BackgroundTopBottom.__x______x____x_xx_x_xx) / 2;
                    int g = (BackgroundCenter.__xx_x_x_x__xx_x__x_xxxx + BackgroundTopBottom.__xx_x_x_x__xx_x__x_xxxx) / 2;
                    int b = (BackgroundCenter.__x__xx__xxxx_x_x_x_x___ + BackgroundTopBottom.__x__xx__xxxx_x_x_x_x___) / 2;

                    return ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(r, g, b);
                }
            }
            #endregion
            #region Thoughts

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtText
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtText]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtText] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtActiveOutline
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtActiveOutline]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtHighlightOutline
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ GateNormal
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateNormal]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateNormal] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ GateHighlighted
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateHighlighted]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_GateHighlighted] = value; }
            }

            #endregion
            #region Links

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ LinkNormal
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkNormal]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkNormal] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ LinkHighlighted
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkHighlighted]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_LinkHighlighted] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtActiveRotatingIndicator
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtFocusedResizeCircle
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }
            }

            #endregion

            #region Scroll Bars

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ScrollBarFill
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarFill]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarFill] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ScrollBarOutline
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarOutline]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ScrollBarHighlighted
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarHighlighted]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }
            }

            #endregion

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtSelectionOutline
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }
            }
            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtTextShadow
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtTextShadow]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ ThoughtBackground
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtBackground]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Plex_Color_ThoughtBackground] = value; }
            }

            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ NotesBackground
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Background] = value; }
            }
            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ NotesForeground
            {
                get { return Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground]; }
                set { Colors[____xx_xxxxx__x__xx_.BrainSettingKey.Notes_Color_Foreground] = value; }
            }


            /// <summary>
            /// Adds or replaces the entry. Any key is accepted, including keys that no named
            /// property wraps.
            /// </summary>
            public void SetColor(____xx_xxxxx__x__xx_.BrainSettingKey key, ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ color)
            {
                Colors[key] = color;
            }


            /// <summary>
            /// Throws KeyNotFoundException for a key that was never set. Save asks only for the 15
            /// listed keys and the two notes keys, all of which the constructor seeds.
            /// </summary>
            public ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__ GetColor(____xx_xxxxx__x__xx_.BrainSettingKey key)
            {
                return Colors[key];
            }
        }
    }
}
