/*
 * Holds one brain's display and behavior settings and rebuilds them from the flat list of
 * BrainSetting records. The constructor fills defaults. Load starts from a fresh default object
 * and, key by key, lets ApplySetting hand it the stored record, whose string is copied or parsed
 * into the matching property. The default font name, default notes style and the boolean marker
 * strings are computed at run time by Decode, and the NotesStyle getter substitutes the default
 * for null or empty values.
 */
using System;
using System.Collections.Generic;
using WelreLio.Graphics;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public partial class BrainSettings
    {
        private string _notesStyle;
        /// <summary>
        /// Computed once by Decode when the class is first used; the constructor uses it for both
        /// font names.
        /// </summary>
        public static readonly string DefaultFontName = Decode("C6\u001Cææûùè\u008A", "Aìý?ÈE#î");

        /// <summary>
        /// Plex color keys that Save and Load both loop over, so adding a key here makes it
        /// persisted; the key must also be seeded in ColorSettings or Save's GetColor throws.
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
        /// Sets the values that Load keeps for every key with no stored record. WallpaperLocation,
        /// HomeThoughtId, MarkdownNotesStyle, BrainName, both version strings and the two remaining
        /// booleans are left at their type defaults.
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            Colors = new ColorSettings();

            ThumbnailDate = DateTime.UtcNow;
            SortMethod = ThoughtSortMethod.ByManualOrder;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = EmbedLinkedWebPagesMode.Default;
            HideTagsInPlex = false;
        }

        /// <summary>
        /// Builds a default BrainSettings and overrides fields one key at a time, each only when a
        /// record for this brain and key exists. Parsed fields use TryParse, so an unparsable value
        /// leaves the default in place. Colors differ: LoadColor uses int.Parse, and a bad color
        /// string makes Load throw.
        /// </summary>
        public static BrainSettings Load(List<BrainSetting> settings, Guid brainId)
        {
            var brainSettings = new BrainSettings();

            foreach (var key in PlexColorKeys)
            {
                ApplySetting(settings, brainId, key, setting =>
                {
                    LoadColor(brainSettings, key, setting);
                });
            }

            ApplySetting(settings, brainId, BrainSettingKey.Notes_Color_Background, setting =>
            {
                LoadColor(brainSettings, BrainSettingKey.Notes_Color_Background, setting);
            });

            ApplySetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, setting =>
            {
                LoadColor(brainSettings, BrainSettingKey.Notes_Color_Foreground, setting);
            });

            ApplySetting(settings, brainId, BrainSettingKey.Plex_Font_Name, setting =>
            {
                brainSettings.PlexFontName = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, setting =>
            {
                // True only on an exact, case-sensitive match with the decoded constant; any other
                // stored value, null included, gives false.
                brainSettings.UseCustomNotesStyle = (setting.Value == Decode("", "©Óüä÷a_¨"));
            });

            ApplySetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, setting =>
            {
                brainSettings.OpenUrlsInSameTarget = (setting.Value == Decode("", "k@Çm\u008B©\u000CøÓôû\u0080F"));
            });

            ApplySetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, setting =>
            {
                brainSettings.NotesCustomFontName = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.Notes_Style, setting =>
            {
                brainSettings.NotesStyle = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, setting =>
            {
                brainSettings.MarkdownNotesStyle = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.BrainName, setting =>
            {
                brainSettings.BrainName = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, setting =>
            {
                brainSettings.MinimumVersionRecommended = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, setting =>
            {
                brainSettings.MinimumVersionRequired = setting.Value;
            });

            ApplySetting(settings, brainId, BrainSettingKey.HomeThoughtId, setting =>
            {
                if (Guid.TryParse(setting.Value, out var homeThoughtId))
                    brainSettings.HomeThoughtId = homeThoughtId;
            });

            ApplySetting(settings, brainId, BrainSettingKey.ThumbnailDate, setting =>
            {
                // DateTime.TryParse follows the current culture, and ToUniversalTime treats an
                // unspecified Kind as local time, so the stored text's format and zone decide the
                // result.
                if (DateTime.TryParse(setting.Value, out var thumbnailDate))
                    brainSettings.ThumbnailDate = thumbnailDate.ToUniversalTime();
            });

            ApplySetting(settings, brainId, BrainSettingKey.HideTagsInPlex, setting =>
            {
                brainSettings.HideTagsInPlex = (setting.Value == Decode("? ,\u0005", "ÖO\u0010\u0015»ôÔS"));
            });

            ApplySetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, setting =>
            {
                // Enum.TryParse accepts member names and numeric strings, including numbers that
                // match no declared member.
                if (Enum.TryParse(setting.Value, out ThoughtSortMethod sortMethod))
                    brainSettings.SortMethod = sortMethod;
            });

            ApplySetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, setting =>
            {
                if (Enum.TryParse(setting.Value, out WallpaperImageLocation wallpaperLocation))
                    brainSettings.WallpaperLocation = wallpaperLocation;
            });

            ApplySetting(settings, brainId, BrainSettingKey.Visibility, setting =>
            {
                if (Enum.TryParse(setting.Value, out BrainVisibility visibility))
                    brainSettings.Visibility = visibility;
            });

            ApplySetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, setting =>
            {
                if (Enum.TryParse(setting.Value, out EmbedLinkedWebPagesMode embedLinkedWebPages))
                    brainSettings.EmbedLinkedWebPages = embedLinkedWebPages;
            });

            return brainSettings;


        }

        public ColorSettings Colors { get; set; }
        public string PlexFontName { get; set; }
        public string NotesCustomFontName { get; set; }


        /// <summary>
        /// The getter never returns null or empty, while the setter stores the value as given; Save
        /// reads through this getter, so it writes the default rather than an empty value.
        /// </summary>
        public string NotesStyle
        {
            get { return (_notesStyle == null || _notesStyle == @"")
                    ? DefaultNotesStyle
                    : _notesStyle;

            }
            set { _notesStyle = value; }
        }

        public static readonly string DefaultNotesStyle = Decode("¿\u0096em}x", "È§x\nÞÎ\u0019¤\u0092á");
        public string MarkdownNotesStyle { get; set; }
        public bool UseCustomNotesStyle { get; set; }
        /// <summary>
        /// Parses the stored value as a decimal int and stores it under key via SetColor. A null
        /// record value falls back to a decoded constant. int.Parse throws FormatException or
        /// OverflowException on text that is not a 32-bit integer.
        /// </summary>
        private static void LoadColor(BrainSettings brainSettings, BrainSettingKey key, BrainSetting setting)
        {

            string value = Decode("k", "u\u0083É\u0098\u00A0³\\");
            if (setting != null && setting.Value != null)
                value = setting.Value;

            brainSettings.Colors.SetColor(key, ArgbColor.FromArgb(int.Parse(value)));

        }

        /// <summary>
        /// Applies a per-character XOR mask. The seed is the sum of the first four key characters
        /// cut to 16 bits. Character i is XORed with (seed + 7i) % 255, since % binds tighter than
        /// ^, so only the low eight bits change. For example, a key whose first four codes sum to
        /// 300 gives masks 45, 52 and 59 for indexes 0, 1 and 2. A key shorter than four characters
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }


        public bool OpenUrlsInSameTarget { get; set; }
        public string BrainName { get; set; }
        public string MinimumVersionRecommended { get; set; }
        public string MinimumVersionRequired { get; set; }
        public Guid HomeThoughtId { get; set; }
        public DateTime ThumbnailDate { get; set; }
        public bool HideTagsInPlex { get; set; }

        public ThoughtSortMethod SortMethod { get; set; }

        public WallpaperImageLocation WallpaperLocation { get; set; }

        public BrainVisibility Visibility { get; set; }

        public EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }

    }
}
