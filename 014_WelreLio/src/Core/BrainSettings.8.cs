/*
 * Holds per-brain display and behavior settings and converts them to and from a flat list of
 * Setting entities, one entity per BrainSettingKey. FromEntities starts from the constructor
 * defaults and, for each key, looks up the entity whose Id comes from Setting.CreateId(brainId,
 * key). It overwrites a default only when that entity exists and, for typed values, when its value
 * parses. ToEntities walks the same keys the other way, adding missing entities to the caller's
 * list and touching an entity only when its string value changes. Colors live in a nested
 * ColorSettings dictionary keyed by BrainSettingKey, which the named color properties and both
 * persistence methods read through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Graphics;
using WelreLio.Util;

namespace WelreLio.Core
{
    /// <summary>
    /// A plain mutable bag with no locking, so an instance shared across threads needs outside
    /// coordination.
    /// </summary>
    public class BrainSettings
    {
        /// <summary>
        /// Starting value of both PlexFontName and NotesCustomFontName; FromEntities replaces
        /// either one only when a stored font entity for it exists.
        /// </summary>
        public static readonly string DefaultFontName = "";
        /// <summary>
        /// The NotesStyle getter returns this whenever the backing field is null or empty, so the
        /// getter never yields null or empty.
        /// </summary>
        public static readonly string DefaultNotesStyle = "ÀûÿÇÛÞ";
        /// <summary>
        /// The 15 plex color keys that FromEntities and ToEntities persist in a loop. The two notes
        /// colors are handled by separate calls. ThoughtActiveRotatingIndicator and
        /// ThoughtSelectionOutline appear in neither, so they keep their ColorSettings constructor
        /// values across a load and are never written.
        /// </summary>
        public static readonly BrainSettingKey[] PlexColorKeys = new BrainSettingKey[] { BrainSettingKey.Plex_Color_BackgroundCenter, BrainSettingKey.Plex_Color_BackgroundTopBottom, BrainSettingKey.Plex_Color_ThoughtText, BrainSettingKey.Plex_Color_ThoughtTextShadow, BrainSettingKey.Plex_Color_ThoughtBackground, BrainSettingKey.Plex_Color_ThoughtHighlightOutline, BrainSettingKey.Plex_Color_LinkNormal, BrainSettingKey.Plex_Color_LinkHighlighted, BrainSettingKey.Plex_Color_GateNormal, BrainSettingKey.Plex_Color_GateHighlighted, BrainSettingKey.Plex_Color_ThoughtActiveOutline, BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle, BrainSettingKey.Plex_Color_ScrollBarFill, BrainSettingKey.Plex_Color_ScrollBarOutline, BrainSettingKey.Plex_Color_ScrollBarHighlighted };

        /// <summary>
        /// Sets the defaults that FromEntities starts from, and any key with no stored entity keeps
        /// the value set here. WallpaperImageLocation is not assigned, so it starts as the enum's
        /// default value. ThumbnailDate is the construction time in UTC.
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            Colors = new ColorSettings();
            ThumbnailDate = DateTime.UtcNow;
            ThoughtSortMethod = ThoughtSortMethod.Type;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = EmbedLinkedWebPagesMode.Never;
            HideTagsInPlex = false;
        }

        /// <summary>
        /// Every color is stored in ColorsByKey, so the named properties and SetColor/GetColor are
        /// two views of the same entries.
        /// </summary>
        public class ColorSettings
        {
            /// <summary>
            /// Public and mutable: an entry added under any other key becomes readable through
            /// GetColor, and removing a key makes its named property getter throw
            /// KeyNotFoundException.
            /// </summary>
            public Dictionary<BrainSettingKey, BrainColor> ColorsByKey = new Dictionary<BrainSettingKey, BrainColor>();

            /// <summary>
            /// Fills 19 keys, including every key in PlexColorKeys and both notes keys, so the
            /// property getters and the GetColor calls in ToEntities find an entry on a fresh
            /// instance.
            /// </summary>
            public ColorSettings() {
                BackgroundCenter = BrainColor.FromArgb(0xFFFFFFFF);
                BackgroundTopBottom = BrainColor.FromArgb(0xFFDBF1FF);
                ThoughtText = BrainColor.FromArgb(0xFF000000);
                ThoughtActiveOutline = BrainColor.FromArgb(0xFF009933);
                ThoughtHighlightOutline = BrainColor.FromArgb(0xFF03C744);
                GateNormal = BrainColor.FromArgb(0xFF00ADE9);
                GateHighlighted = BrainColor.FromArgb(0xFF03C744);
                LinkNormal = BrainColor.FromArgb(0xFF3EBEE6);
                LinkHighlighted = BrainColor.FromArgb(0xFF000066);
                ThoughtActiveRotatingIndicator = BrainColor.FromArgb(0xFF8EB8ED);
                ThoughtFocusedResizeCircle = BrainColor.FromArgb(0xFF8EB8ED);
                ScrollBarFill = BrainColor.FromArgb(0xFF0082A8);
                ScrollBarOutline = BrainColor.FromArgb(0xFF0082A8);
                ScrollBarHighlighted = BrainColor.FromArgb(0xFF03C744);
                ThoughtSelectionOutline = BrainColor.FromArgb(0xFF0000FF);
                ThoughtTextShadow = BrainColor.FromArgb(0xFFCCCCCC);
                ThoughtBackground = BrainColor.FromArgb(0xFFFFFFFF);
                NotesForeground = BrainColor.FromArgb(0xFF000000);
                NotesBackground = BrainColor.FromArgb(0xFFFFFFFF);
            }

            /// <summary>
            /// Each property getter uses the dictionary indexer, which throws KeyNotFoundException
            /// rather than returning a default when the key is missing; each setter adds or
            /// replaces the entry.
            /// </summary>
            public BrainColor BackgroundCenter {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_BackgroundCenter]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_BackgroundCenter] = value; }
            }

            public BrainColor BackgroundTopBottom {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_BackgroundTopBottom]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }
            }

            public BrainColor ThoughtText {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtText]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtText] = value; }
            }

            public BrainColor ThoughtActiveOutline {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveOutline]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }
            }

            public BrainColor ThoughtHighlightOutline {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }
            }

            public BrainColor GateNormal {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_GateNormal]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_GateNormal] = value; }
            }

            public BrainColor GateHighlighted {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_GateHighlighted]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_GateHighlighted] = value; }
            }

            public BrainColor LinkNormal {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_LinkNormal]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_LinkNormal] = value; }
            }

            public BrainColor LinkHighlighted {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_LinkHighlighted]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_LinkHighlighted] = value; }
            }

            public BrainColor ThoughtActiveRotatingIndicator {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }
            }

            public BrainColor ThoughtFocusedResizeCircle {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }
            }

            public BrainColor ScrollBarFill {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarFill]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarFill] = value; }
            }

            public BrainColor ScrollBarOutline {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarOutline]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }
            }

            public BrainColor ScrollBarHighlighted {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarHighlighted]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }
            }

            public BrainColor ThoughtSelectionOutline {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }
            }

            public BrainColor ThoughtTextShadow {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtTextShadow]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
            }

            public BrainColor ThoughtBackground {
                get { return ColorsByKey[BrainSettingKey.Plex_Color_ThoughtBackground]; }
                set { ColorsByKey[BrainSettingKey.Plex_Color_ThoughtBackground] = value; }
            }

            /// <summary>
            /// The notes colors use Notes_ keys rather than Plex_ keys, which is why FromEntities
            /// and ToEntities handle them outside the PlexColorKeys loop.
            /// </summary>
            public BrainColor NotesBackground {
                get { return ColorsByKey[BrainSettingKey.Notes_Color_Background]; }
                set { ColorsByKey[BrainSettingKey.Notes_Color_Background] = value; }
            }

            public BrainColor NotesForeground {
                get { return ColorsByKey[BrainSettingKey.Notes_Color_Foreground]; }
                set { ColorsByKey[BrainSettingKey.Notes_Color_Foreground] = value; }
            }

            /// <summary>
            /// Accepts any key, even one without a named property, and replaces an existing entry
            /// instead of throwing on a duplicate.
            /// </summary>
            public void SetColor(BrainSettingKey key, BrainColor color) { ColorsByKey[key] = color; }

            /// <summary>
            /// Throws KeyNotFoundException for a key that was never set; the constructor's defaults
            /// cover every key ToEntities asks for.
            /// </summary>
            public BrainColor GetColor(BrainSettingKey key) { return ColorsByKey[key]; }
        }

        /// <summary>
        /// Has a public setter, so a caller can swap in another ColorSettings; a new instance
        /// arrives pre-filled, but one whose dictionary lost a persisted key would make ToEntities
        /// throw.
        /// </summary>
        public ColorSettings Colors { get; set; }

        public string PlexFontName { get; set; }

        /// <summary>
        /// When Platform.IsMac is true, one specific stored font name maps to null; every other
        /// name, and every name on other platforms, passes through unchanged. ToEntities writes
        /// PlexFontName rather than this value, so the mapping never reaches storage.
        /// </summary>
        public string EffectivePlexFontName {
            get {
                if (PlexFontName == "pZ*;1/\u000B\n\u0011" && Platform.IsMac)
                    return null;
                return PlexFontName;
            }
        }

        public string NotesCustomFontName { get; set; }

        /// <summary>
        /// Reads substitute DefaultNotesStyle for null or empty, while writes keep the raw value.
        /// For example, setting "" and reading back gives DefaultNotesStyle, and ToEntities then
        /// stores DefaultNotesStyle, not "".
        /// </summary>
        public string NotesStyle {
            get {
                if (notesStyle == null || notesStyle == "")
                    return DefaultNotesStyle;
                return notesStyle;
            }
            set { notesStyle = value; }
        }

        /// <summary>
        /// Has no constructor default, so it stays null unless FromEntities finds its entity, and
        /// in that case ToEntities stores null.
        /// </summary>
        public string MarkdownNotesStyle { get; set; }

        private string notesStyle;

        public bool NotesCustomStyle { get; set; }

        public bool OpenUrlsInSameTarget { get; set; }

        public string BrainName { get; set; }

        public string MinimumVersionRecommended { get; set; }

        public string MinimumVersionRequired { get; set; }

        /// <summary>
        /// Keeps its default unless FromEntities parses a stored Guid; ToEntities writes
        /// Guid.ToString(), the hyphenated form that Guid.TryParse reads back.
        /// </summary>
        public System.Guid HomeThoughtId { get; set; }

        public DateTime ThumbnailDate { get; set; }

        public bool HideTagsInPlex { get; set; }

        public ThoughtSortMethod ThoughtSortMethod { get; set; }

        public WallpaperImageLocation WallpaperImageLocation { get; set; }

        public BrainVisibility Visibility { get; set; }

        public EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }

        /// <summary>
        /// Parses one stored color into settings.Colors under key, and a null setting or null value
        /// falls back to the literal assigned here. int.Parse reads a signed 32-bit decimal, so an
        /// opaque color whose alpha is FF appears as a negative number: 0xFF000000 reads as
        /// -16777216.
        /// </summary>
        private static void LoadColor(BrainSettings settings, BrainSettingKey key, Setting setting)
        {
            string colorValue = "Ä";
            if (setting != null && setting.Value != null)
                colorValue = setting.Value;

            // int.Parse throws FormatException for non-numeric text and OverflowException outside
            // the Int32 range; nothing here catches either, so one unreadable color aborts the
            // whole FromEntities call.
            settings.Colors.SetColor(key, BrainColor.FromArgb(int.Parse(colorValue)));
        }

        /// <summary>
        /// Entities for other brains or keys are ignored because each lookup goes by the derived
        /// Id. Each key is handled by one independent ApplySetting call, and no two calls touch the
        /// same property, so their order does not change the result.
        /// </summary>
        public static BrainSettings FromEntities(List<Setting> settingEntities, System.Guid brainId)
        {
            BrainSettings settings = new BrainSettings();

            // The delegate runs synchronously inside ApplySetting, so the captured colorKey is
            // always the key of the current iteration.
            foreach (BrainSettingKey colorKey in PlexColorKeys)
                ApplySetting(settingEntities, brainId, colorKey,
                    delegate (Setting setting) {
                        LoadColor(settings,
                            colorKey,
                            setting);
                    });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Notes_Color_Background,
                delegate (Setting setting) {
                    LoadColor(settings,
                        BrainSettingKey.Notes_Color_Background,
                        setting);
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Notes_Color_Foreground,
                delegate (Setting setting) {
                    LoadColor(settings,
                        BrainSettingKey.Notes_Color_Foreground,
                        setting);
                });

            // Copies the value as is, so a stored null replaces the default font name with null.
            ApplySetting(settingEntities, brainId, BrainSettingKey.Plex_Font_Name,
                delegate (Setting setting) {
                    settings.PlexFontName = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Notes_CustomStyle,
                delegate (Setting setting) {
                    // True only for an exact, case-sensitive match with this literal; any other
                    // text, including null, gives false.
                    settings.NotesCustomStyle = (setting.Value ==
                                                                         "ïÐÜÕ");
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Web_OpenUrlsInSameTarget,
                delegate (Setting setting) {
                    settings.OpenUrlsInSameTarget = (setting.Value ==
                                                                         "\u0001\u000Eöï");
                });

            ApplySetting(
                settingEntities, brainId, BrainSettingKey.Notes_Custom_Font_Name,
                delegate (Setting setting) {
                    // Like the plex font, a stored null replaces the default here.
                    settings.NotesCustomFontName = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Notes_Style,
                delegate (Setting setting) {
                    // A null or empty stored value is harmless here, because the NotesStyle getter
                    // falls back to DefaultNotesStyle.
                    settings.NotesStyle = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.Markdown_Notes_Style,
                delegate (Setting setting) {
                    settings.MarkdownNotesStyle = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.BrainName,
                delegate (Setting setting) {
                    settings.BrainName = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.MinimumVersionRecommended,
                delegate (Setting setting) {
                    settings.MinimumVersionRecommended = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.MinimumVersionRequired,
                delegate (Setting setting) {
                    settings.MinimumVersionRequired = setting.Value;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.HomeThoughtId,
                delegate (Setting setting) {
                    // An unparseable id leaves HomeThoughtId unchanged instead of failing the
                    // load.
                    System.Guid id;
                    if (System.Guid.TryParse(setting.Value, out id))
                        settings.HomeThoughtId = id;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.ThumbnailDate,
                delegate (Setting setting) {
                    System.DateTime date;
                    // DateTime.TryParse uses the current culture. An unparseable value keeps the
                    // construction time. A parsed value is converted to UTC, and a value with no
                    // offset is treated as local time.
                    if (System.DateTime.TryParse(setting.Value, out date))
                        settings.ThumbnailDate =
                            date.ToUniversalTime();
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.HideTagsInPlex,
                delegate (Setting setting) {
                    // Same exact-match rule as the other flags: only this literal gives true.
                    settings.HideTagsInPlex =
                        (setting.Value == "q~f\u007F" ? 1 : 0) != 0;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.ThoughtSortMethod,
                delegate (Setting setting) {
                    ThoughtSortMethod result;
                    // Enum.TryParse here is case-sensitive and accepts a member name, such as
                    // "Type" as written by ToString() for the default, or a numeric string, even
                    // one outside the declared members; a failed parse keeps the current value.
                    if (System.Enum.TryParse(setting.Value, out result))
                        settings.ThoughtSortMethod = result;
                });

            ApplySetting(
                settingEntities, brainId, BrainSettingKey.WallpaperImageLocation,
                delegate (Setting setting) {
                    WallpaperImageLocation result;
                    if (System.Enum.TryParse(setting.Value, out result))
                        settings.WallpaperImageLocation = result;
                });

            ApplySetting(settingEntities, brainId, BrainSettingKey.Visibility,
                delegate (Setting setting) {
                    BrainVisibility result;
                    if (System.Enum.TryParse(setting.Value, out result))
                        settings.Visibility = result;
                });

            ApplySetting(settingEntities, brainId,
                BrainSettingKey.EmbedLinkedWebPages,
                delegate (Setting setting) {
                    EmbedLinkedWebPagesMode result;
                    if (System.Enum.TryParse(setting.Value, out result))
                        settings.EmbedLinkedWebPages = result;
                });

            return settings;
        }

        /// <summary>
        /// Writes every key, in the order below, into settingEntities for brainId, appending an
        /// entity for any key not yet present, so the list is changed in place. StoreSetting leaves
        /// entities with equal values untouched, so saving settings that match storage changes no
        /// timestamps.
        /// </summary>
        public static void ToEntities(List<Setting> settingEntities,
            BrainSettings settings, System.Guid brainId)
        {
            foreach (BrainSettingKey colorKey in PlexColorKeys)
            {
                // ToArgb().ToString() gives the decimal form that LoadColor parses back with
                // int.Parse.
                StoreSetting(settingEntities, brainId, colorKey,
                    settings.Colors.GetColor(colorKey).ToArgb().ToString());
            }

            StoreSetting(settingEntities, brainId, BrainSettingKey.Notes_Color_Background, settings.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
            StoreSetting(settingEntities, brainId, BrainSettingKey.Notes_Color_Foreground, settings.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());
            StoreSetting(settingEntities, brainId, BrainSettingKey.Plex_Font_Name, settings.PlexFontName);
            StoreSetting(settingEntities, brainId, BrainSettingKey.Notes_Custom_Font_Name, settings.NotesCustomFontName);
            StoreSetting(settingEntities, brainId, BrainSettingKey.Notes_CustomStyle, settings.NotesCustomStyle ? "òÿáþ" : "ÏÑÛÍ\u00A0");
            StoreSetting(settingEntities, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, settings.OpenUrlsInSameTarget ? "þãíú" : "\u0003\r\u001F\tä");
            // Goes through the NotesStyle getter, so a null or empty field is stored as
            // DefaultNotesStyle.
            StoreSetting(settingEntities, brainId, BrainSettingKey.Notes_Style, settings.NotesStyle);
            StoreSetting(settingEntities, brainId, BrainSettingKey.Markdown_Notes_Style, settings.MarkdownNotesStyle);
            StoreSetting(settingEntities, brainId, BrainSettingKey.BrainName, settings.BrainName);
            StoreSetting(settingEntities, brainId, BrainSettingKey.MinimumVersionRecommended, settings.MinimumVersionRecommended);
            StoreSetting(settingEntities, brainId, BrainSettingKey.MinimumVersionRequired, settings.MinimumVersionRequired);
            StoreSetting(settingEntities, brainId, BrainSettingKey.HomeThoughtId, settings.HomeThoughtId.ToString());
            // The date goes out through DateUtil.ToIsoString; FromEntities reads it back with
            // DateTime.TryParse followed by ToUniversalTime.
            StoreSetting(settingEntities, brainId, BrainSettingKey.ThumbnailDate, DateUtil.ToIsoString(settings.ThumbnailDate));
            // Enum values are written by name via ToString(), the form that Enum.TryParse reads
            // back in FromEntities.
            StoreSetting(settingEntities, brainId, BrainSettingKey.ThoughtSortMethod, settings.ThoughtSortMethod.ToString());
            StoreSetting(settingEntities, brainId, BrainSettingKey.WallpaperImageLocation, settings.WallpaperImageLocation.ToString());
            StoreSetting(settingEntities, brainId, BrainSettingKey.HideTagsInPlex, settings.HideTagsInPlex ? "ØÁÏ¤" : "Ú¢¦¢½");
            StoreSetting(settingEntities, brainId, BrainSettingKey.Visibility, settings.Visibility.ToString());
            StoreSetting(settingEntities, brainId, BrainSettingKey.EmbedLinkedWebPages, settings.EmbedLinkedWebPages.ToString());
        }

        /// <summary>
        /// Looks up the entity whose Id equals Setting.CreateId(brainId, key) and passes it to
        /// apply, or does nothing when there is none. SingleOrDefault throws
        /// InvalidOperationException if two entities share that Id, so the list must hold at most
        /// one entity per key. Each call scans the whole list.
        /// </summary>
        private static void ApplySetting(List<Setting> settingEntities, System.Guid brainId, BrainSettingKey key, System.Action<Setting> apply)
        {
            System.Guid settingId = Setting.CreateId(brainId, key);
            Setting entity = System.Linq.Enumerable.SingleOrDefault(settingEntities, candidate => candidate.Id == settingId);

            if (entity != null) apply(entity);
        }

        /// <summary>
        /// Finds or creates the entity for key, then writes value only when it differs from the
        /// stored one. String inequality is ordinal, and null equals only null. As in ApplySetting,
        /// two entities with the same Id make SingleOrDefault throw.
        /// </summary>
        private static void StoreSetting(List<Setting> settingEntities, System.Guid brainId, BrainSettingKey key, string value)
        {
            System.Guid settingId = Setting.CreateId(brainId, key);
            Setting entity = System.Linq.Enumerable.SingleOrDefault(settingEntities, candidate => candidate.Id == settingId);

            // A missing entity is created via Setting.Create and appended to the caller's list, so
            // later lookups in the same ToEntities call find it.
            if (entity == null)
            {
                entity = Setting.Create(brainId, key);
                settingEntities.Add(entity);
            }

            // Skipping equal values keeps ModificationDateTime and both sync ids as they were, so
            // unchanged settings are not stamped again.
            if (value != entity.Value)
            {
                entity.Value = value;
                // A real change stamps the current UTC time and clears SyncReceivedId and
                // SyncSentId, so no earlier sync id stays attached to the new value.
                entity.ModificationDateTime = DateTime.UtcNow;
                entity.SyncReceivedId = null;
                entity.SyncSentId = null;
            }
        }
    }
}
