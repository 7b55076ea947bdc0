/*
 * Holds one brain's display and behaviour settings as typed properties and converts them to and
 * from a list of BrainSetting records, each found by an id built from the brain id and a
 * BrainSettingKey. FromSettings builds a package with the constructor defaults and then
 * LoadFromSettings overwrites each property whose record exists, so keys with no record keep their
 * defaults. SaveToSettings writes the package back into the same list in place, adding records
 * that are missing and restamping only those whose text changes. Colors live in the nested
 * ColorSet dictionary, and both directions reach them through ColorSettingKeys plus the two notes
 * color keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Base.Models;
using WelreLio.Drawing;
using WelreLio.Utilities;

namespace WelreLio.Base
{
    public class SettingPackage
    {
        /// <summary>
        /// Sets the values that LoadFromSettings leaves in place for any key with no stored record.
        /// The font and notes style defaults come from static readonly fields, which are
        /// initialised before any instance can be built.
        /// </summary>
        public SettingPackage()
		{
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            // The ColorSet constructor stores an entry for every key in ColorSettingKeys and for
            // both notes keys, so GetColor in SaveToSettings finds each key it asks for.
            Colors = new ColorSet();
            // Kept in UTC: the load path also converts a parsed date with ToUniversalTime before
            // storing it.
            ThumbnailDate = DateTime.UtcNow;
            SortMethod = ThoughtSortMethod.Type;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = EmbedLinkedWebPagesOption.Never;
            HideTagsInPlex = false;
            ShowPlex = true;
            PlexLocation = PlexPosition.Auto;
            PlexSize = PlexSizeOption.Medium;
            PlexFontSize = PlexFontSizeOption.Medium;
            ShowReport = false;
            ForceLayout = false;
            StraightLinks = false;
            Backimator = false;
            PublicSearch = true;
            OtherBrainsSearch = true;
            GatherThoughts = false;
            AnimationSpeed = 750;
            WanderDelay = 1000;
            HeroImages = false;
        }

        /// <summary>
        /// Creates a shallow copy of this SettingPackage.
        /// </summary>
        public SettingPackage Clone()
        {
            // The ColorSet reference is copied, not duplicated, so a SetColor made through the
            // clone also changes this package. notesStyle is copied from the field rather than the
            // getter, so a null or empty style stays unset in the clone and still reads back as
            // DefaultNotesStyle.
            return new SettingPackage
            {
                PlexFontName = PlexFontName,
                notesStyle = notesStyle,
                NotesCustomFontName = NotesCustomFontName,
                Colors = Colors,
                ThumbnailDate = ThumbnailDate,
                SortMethod = SortMethod,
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
        /// Backing field for NotesStyle. It may hold null or an empty string, which the getter
        /// replaces with DefaultNotesStyle.
        /// </summary>
        private string notesStyle;
         
        public ColorSet Colors { get; set; }

        public string PlexFontName { get; set; }

        /// <summary>
        /// Returns null instead of PlexFontName only when the name equals the string produced by
        /// the Decode call and PlatformInfo.IsMac is true. In every other case it returns
        /// PlexFontName unchanged, including when that is null.
        /// </summary>
        public string EffectivePlexFontName
        {
            get => (PlexFontName == Decode("", "!(W=îØÔD") && PlatformInfo.IsMac) ? null : PlexFontName;
        }

        /// <summary>
        /// Sums the first four key characters into one char c, then XORs the character at index i
        /// with (c + 7*i) % 255. For example, a key sum of 300 gives the mask (300 + 14) % 255 = 59
        /// at i = 2. Only key[0] to key[3] affect the result. The mask depends only on c and i, so
        /// running the output through Decode again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] carr = text.ToCharArray();
            for (int i = 0; i < carr.Length; i++)
                carr[i] = (char)(carr[i] ^ ((c + i * 7) % 255));
            return new string(carr);
        }

		public string NotesCustomFontName { get; set; }

        /// <summary>
        /// The getter never returns null or empty: either case yields DefaultNotesStyle. The setter
        /// stores the value as given, so SaveToSettings, which reads through this getter, writes
        /// the default text rather than an empty one.
        /// </summary>
        public string NotesStyle
        {
            get {
                return (notesStyle == null || notesStyle == "")
                    ? DefaultNotesStyle
                    : notesStyle;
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

        public ThoughtSortMethod SortMethod { get; set; }

        public WallpaperLocation WallpaperImageLocation { get; set; }

        public BrainVisibility Visibility { get; set; }

        public EmbedLinkedWebPagesOption EmbedLinkedWebPages { get; set; }

        public bool ShowPlex { get; set; }

        public PlexPosition PlexLocation { get; set; }

        public PlexSizeOption PlexSize { get; set; }

        public PlexFontSizeOption PlexFontSize { get; set; }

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
		/// Takes the record's text, or the Decode result when the record or its Value is null, and
		/// parses it as a signed int. If parsing fails it uses 0. The resulting BrainColor replaces
		/// the ColorSet entry for key. A color's stored form is the decimal text of ToArgb written
		/// by SaveToSettings.
		/// </summary>
		private static void LoadColor(SettingPackage package, BrainSettingKey key, BrainSetting setting)
		{
            var sValue = Decode("¾", "");
			if (setting != null && setting.Value != null)
                sValue = setting.Value;

            if (!int.TryParse(sValue, out int sInt))
                sInt = 0;
            
            package.Colors.SetColor(key, BrainColor.FromArgb(sInt));
        }

        /// <summary>
        /// Starts from a default-initialised package, so the result is fully usable even when
        /// settings holds no records for brainId.
        /// </summary>
        public static SettingPackage FromSettings(List<BrainSetting> settings, Guid brainId)
        {
			var package = new SettingPackage();
			LoadFromSettings(package, settings, brainId);
			return package;
		}

        /// <summary>
        /// Applies each stored record onto package. Missing records, and enum, Guid or date text
        /// that fails to parse, leave the current property untouched. Each boolean flag becomes
        /// true only when the text equals its Decode result, so any other text, null included, sets
        /// it false. Works on an existing package as well as a fresh one.
        /// </summary>
        public static void LoadFromSettings(SettingPackage package, List<BrainSetting> settings, Guid brainId)
		{
            // Each plex color key goes through LoadColor. The lambda runs synchronously inside
            // ReadSetting, so capturing key here is bound to the current iteration.
            foreach (BrainSettingKey key in ColorSettingKeys)
			{
                ReadSetting(settings, brainId, key, (setting) =>
				{
                    LoadColor(package, key, setting);
                });
			}

            // The two notes color keys are not in ColorSettingKeys, so they are read separately
            // here and saved separately in SaveToSettings.
            ReadSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, (sResult) =>
            {
                LoadColor(package, BrainSettingKey.Notes_Color_Background, sResult);
            });

			ReadSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, (sResult) =>
			{
                LoadColor(package, BrainSettingKey.Notes_Color_Foreground, sResult);
			});

			// String settings are copied as stored, null included. This can leave PlexFontName
			// null, whereas the constructor default is DefaultFontName.
			ReadSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, (setting) =>
            {
                package.PlexFontName = setting.Value;
			});

            // The flag is true only for an exact, case-sensitive match with the Decode result.
            ReadSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, (setting) =>
            {
                package.NotesCustomStyle = setting.Value == Decode("Ë´¸±", "\u008C}\u0012£Ó¸þÌ");
             });

            ReadSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, (setting) =>
            {
                package.OpenUrlsInSameTarget = setting.Value == Decode("", "\u001FÍñ\u000Cf\u0007^Y½,:ÎÓ£UÙÑÈ");
            });

            ReadSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, (xml) =>
			{
                package.NotesCustomFontName = xml.Value;
			});

			// A null or empty stored style is accepted here and shows up as DefaultNotesStyle
			// through the getter.
			ReadSetting(settings, brainId, BrainSettingKey.Notes_Style, (setting) =>
			{
                package.NotesStyle = setting.Value;
			});

			ReadSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, (xml) =>
			{
                package.MarkdownNotesStyle = xml.Value;
			});

			ReadSetting(settings, brainId, BrainSettingKey.BrainName, (setting) =>
			{
                package.BrainName = setting.Value; 
			});

			ReadSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, (setting) =>
			{
                package.MinimumVersionRecommended = setting.Value;
			});

			ReadSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, (setting) =>
			{
                package.MinimumVersionRequired = setting.Value;
			});

			// Text that is not a valid Guid keeps the current value, which on a fresh package is
			// Guid.Empty, because the constructor does not set HomeThoughtId.
			ReadSetting(settings, brainId, BrainSettingKey.HomeThoughtId, (setting) =>
			{
				if (Guid.TryParse(setting.Value, out var gResult))
					package.HomeThoughtId = gResult;
			});

			ReadSetting(settings, brainId, BrainSettingKey.ThumbnailDate, (setting) =>
			{
				// DateTime.TryParse uses the current culture. ToUniversalTime treats a result of
				// unspecified kind as local time before shifting it to UTC.
				if (DateTime.TryParse(setting.Value, out var dtResult))
					package.ThumbnailDate = dtResult.ToUniversalTime();
			});

			ReadSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, (setting) =>
			{
                package.HideTagsInPlex = setting.Value == Decode("boQN", "\u0085<\\÷\u0005Àtykgmk");
			});

			ReadSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, (setting) =>
			{
				// This Enum.TryParse overload is case-sensitive and also accepts numeric text. A
				// number with no named member still succeeds and is stored as that value.
				if (Enum.TryParse<ThoughtSortMethod>(setting.Value, out var tsort))
                    package.SortMethod = tsort;
			});

			ReadSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, (setting) =>
			{
				if (Enum.TryParse<WallpaperLocation>(setting.Value, out var wallpaperLocation))
                    package.WallpaperImageLocation = wallpaperLocation;
			});

			ReadSetting(settings, brainId, BrainSettingKey.Visibility, (setting) =>
			{
				if (Enum.TryParse<BrainVisibility>(setting.Value, out var brainVisibility))
                    package.Visibility = brainVisibility;
			});

			ReadSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, (setting) =>
			{
				if (Enum.TryParse<EmbedLinkedWebPagesOption>(setting.Value, out var brainEmbedLinkedWebPages))
                    package.EmbedLinkedWebPages = brainEmbedLinkedWebPages;
			});

			// SaveToSettings writes this flag as bool.ToString(), that is "True" or "False", while
			// this line compares against the Decode result. The flag reloads as true only when
			// those texts match.
			ReadSetting(settings, brainId, BrainSettingKey.Show_Plex, (xml) =>
			{
                package.ShowPlex = xml.Value == Decode("ýââû", "ëv\u0015\u0012");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Plex_Location, (setting) =>
			{
				if (Enum.TryParse<PlexPosition>(setting.Value, out var plexLocation))
                    package.PlexLocation = plexLocation;
			});

			ReadSetting(settings, brainId, BrainSettingKey.Plex_Font_Size, (setting) =>
			{
				if (Enum.TryParse<PlexFontSizeOption>(setting.Value, out var plexFontSize))
                    package.PlexFontSize = plexFontSize;
			});

			ReadSetting(settings, brainId, BrainSettingKey.Plex_Size, (setting) =>
			{
				if (Enum.TryParse<PlexSizeOption>(setting.Value, out var plexSize))
                    package.PlexSize = plexSize;
			});

			ReadSetting(settings, brainId, BrainSettingKey.Show_Report, (xml) =>
			{
                package.ShowReport = xml.Value == Decode("!.\u0016\u000F", "º¹N\u0092E¹Ù");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Force_Layout, (xml) =>
			{
                package.ForceLayout = xml.Value == Decode("'(\u0014\r", "gBbGU");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Straight_Links, (xml) =>
			{
                package.StraightLinks = xml.Value == Decode("\u008Atxq", "{Rvº\u001DìJ");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Backimator, (setting) =>
			{
                package.Backimator = setting.Value == Decode("ÿàìÅ", "E\u0002å^\u000Bèé¹\u0099\u0095~³4\u0099f±÷");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Public_Search, (setting) =>
			{
                package.PublicSearch = setting.Value == Decode("M22+", "Î\u0004n÷¿ê\u0090ûú2m¡ed");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Other_Brains_Search, (setting) =>
			{
                package.OtherBrainsSearch = setting.Value == Decode("R_A^", "«'²\u00A0Yµ");
			});

			ReadSetting(settings, brainId, BrainSettingKey.Gather_Thoughts, (setting) =>
			{
                package.GatherThoughts = setting.Value == Decode("ïÐÜÕ", "Ý¶\u009Eh1Hc?");
			});

			// float.Parse uses the current culture and throws on non-numeric or null text. The
			// exception leaves LoadFromSettings here, so HeroImages and WanderDelay, read below,
			// are not applied.
			ReadSetting(settings, brainId, BrainSettingKey.Animation_Speed, (xml) =>
			{
                package.AnimationSpeed = float.Parse(xml.Value);
			});

			ReadSetting(settings, brainId, BrainSettingKey.Hero_Images, (setting) =>
			{
                package.HeroImages = setting.Value == Decode("", "");
			});

			// Same parsing rule as AnimationSpeed. Because this is the last read, a failure here
			// leaves all earlier properties already applied.
			ReadSetting(settings, brainId, BrainSettingKey.Wander_Delay, (xml) =>
			{
                package.WanderDelay = float.Parse(xml.Value);
			});
		}

        /// <summary>
        /// Every value is written as a string: colors as the decimal text of ToArgb, enums by
        /// member name, and bools and floats through ToString. Floats use the current culture,
        /// matching float.Parse on load. NotesCustomStyle, OpenUrlsInSameTarget and HideTagsInPlex
        /// instead use pairs of Decode constants. Records already in the list for other keys or
        /// other brains are left alone.
        /// </summary>
        public static void SaveToSettings(List<BrainSetting> settings, SettingPackage package, Guid brainId)
        {
            // Same fifteen plex keys that LoadFromSettings reads, written in the same order.
            foreach (BrainSettingKey key in ColorSettingKeys)
            {
                WriteSetting(settings, brainId, key, 
                    package.Colors.GetColor(key).ToArgb().ToString());
            }

            var notes_Color_Background = package.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb();
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, notes_Color_Background.ToString());

            var notes_Color_Foreground = package.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb();
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, notes_Color_Foreground.ToString());
            
            WriteSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, package.PlexFontName);
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, package.NotesCustomFontName);

            // Writes one of two Decode constants depending on the flag, unlike the flags further
            // down, which use bool.ToString().
            WriteSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, 
                package.NotesCustomStyle ? Decode("3< 9", "#ï9úÅzÒ®") : Decode("ÖÖÒ¶©", ""));
            
            WriteSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, 
                package.OpenUrlsInSameTarget ? Decode("", "\u0087U2M\u001B@") : Decode("", "\u0089ý405?"));
            
            // Reads through the getter, so an unset notesStyle is persisted as DefaultNotesStyle.
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Style, package.NotesStyle);
            WriteSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, package.MarkdownNotesStyle);
            WriteSetting(settings, brainId, BrainSettingKey.BrainName, package.BrainName);
            WriteSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, package.MinimumVersionRecommended);
            WriteSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, package.MinimumVersionRequired);
            // An unset HomeThoughtId is written as the text of Guid.Empty.
            WriteSetting(settings, brainId, BrainSettingKey.HomeThoughtId, package.HomeThoughtId.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.ThumbnailDate, 
                DateTimeUtils.ToInvariantString(package.ThumbnailDate));
            WriteSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, package.SortMethod.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, package.WallpaperImageLocation.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, 
                package.HideTagsInPlex ? Decode("áîÖÏ", "í\u0019Y5ò^\r$M~\u00A0*\u009C") : Decode("", ""));
            
            WriteSetting(settings, brainId, BrainSettingKey.Visibility, package.Visibility.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, package.EmbedLinkedWebPages.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Show_Plex, package.ShowPlex.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Plex_Location, package.PlexLocation.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Plex_Size, package.PlexSize.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Show_Report, package.ShowReport.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Force_Layout, package.ForceLayout.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Straight_Links, package.StraightLinks.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Backimator, package.Backimator.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Public_Search, package.PublicSearch.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Other_Brains_Search, package.OtherBrainsSearch.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Gather_Thoughts, package.GatherThoughts.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Animation_Speed, package.AnimationSpeed.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Wander_Delay, package.WanderDelay.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Hero_Images, package.HeroImages.ToString());
        }

        /// <summary>
        /// Calls action only when exactly one record has the computed id, so lambdas can
        /// dereference setting without a null check, though setting.Value may still be null.
        /// SingleOrDefault throws InvalidOperationException if more than one record shares that id.
        /// </summary>
        private static void ReadSetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, Action<BrainSetting> action)
        {
			var settingId = BrainSetting.CreateId(brainId, key);
			var setting = settings.SingleOrDefault(s => s.Id == settingId);
			if (setting != null)
				action(setting);
		}

        /// <summary>
        /// Finds or appends the record for key, then compares texts with string equality. Only a
        /// changed value sets the new text, stamps the UTC modification time and clears both sync
        /// ids, so saving an unchanged package leaves every existing record as it was. A newly
        /// created record whose Value already equals value gets no stamp.
        /// </summary>
        private static void WriteSetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, string value)
        {
            var settingId = BrainSetting.CreateId(brainId, key);
            var setting = settings.SingleOrDefault(s => s.Id == settingId);
            if (setting == null)
            {
                setting = BrainSetting.Create(brainId, key);
                settings.Add(setting);
            }
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }
        }

        /// <summary>
        /// Computed by Decode once, during static initialisation. The constructor uses it for both
        /// PlexFontName and NotesCustomFontName.
        /// </summary>
        public static readonly string DefaultFontName = Decode("", "U+çù\u001A\u0099&ÙäayÚ\\\u009AÉ");

        public static readonly string DefaultNotesStyle = Decode("åÀÒØ¶¥", "üK@ cr°\u0017");

        /// <summary>
        /// The fifteen plex color keys that the load and save loops walk. ColorSet also holds
        /// ThoughtActiveRotatingIndicator and ThoughtSelectionOutline, which are not listed here,
        /// so they are never loaded or saved and keep their ColorSet constructor values.
        /// </summary>
        public static readonly BrainSettingKey[] ColorSettingKeys = {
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
        /// Dictionary-backed color table. Each named property reads or writes exactly one
        /// BrainSettingKey entry, so a named property and GetColor or SetColor with the same key
        /// see the same value. A getter throws KeyNotFoundException for any key missing from
        /// Values.
        /// </summary>
        public class ColorSet
		{
			public Dictionary<BrainSettingKey, BrainColor> Values = new Dictionary<BrainSettingKey, BrainColor>();

            /// <summary>
            /// Stores nineteen entries, so every named getter works straight after construction.
            /// The literals are ARGB with the alpha byte 0xFF.
            /// </summary>
            public ColorSet()
			{
				BackgroundCenter = BrainColor.FromArgb(0xFFFFFFFF);
				BackgroundTopBottom = BrainColor.FromArgb(0xFFDBF1FF);
				ThoughtText = BrainColor.FromArgb(0xFF000000);
				ThoughtActiveOutline = BrainColor.FromArgb(0xFF009933);
				ThoughtHighlightOutline = BrainColor.FromArgb(0xFF03CB2C);
				GateNormal = BrainColor.FromArgb(0xFF00ADE9);
				GateHighlighted = BrainColor.FromArgb(0xFF03CB2C);
				LinkNormal = BrainColor.FromArgb(0xFF3EBEE6);
				LinkHighlighted = BrainColor.FromArgb(0xFF000066);
				ThoughtActiveRotatingIndicator = BrainColor.FromArgb(0xFF8EB8ED);
				ThoughtFocusedResizeCircle = BrainColor.FromArgb(0xFF8EB8ED);
				ScrollBarFill = BrainColor.FromArgb(0xFF0082A8);
				ScrollBarOutline = BrainColor.FromArgb(0xFF0082A8);
				ScrollBarHighlighted = BrainColor.FromArgb(0xFF03CB2C);
				ThoughtSelectionOutline = BrainColor.FromArgb(0xFF0000FF);
				ThoughtTextShadow = BrainColor.FromArgb(0xFFCCCCCC);
				ThoughtBackground = BrainColor.FromArgb(0xFFFFFFFF);
				NotesForeground = BrainColor.FromArgb(0xFF000000);
				NotesBackground = BrainColor.FromArgb(0xFFFFFFFF);
			}

			public BrainColor BackgroundCenter { get => Values[BrainSettingKey.Plex_Color_BackgroundCenter]; set => Values[BrainSettingKey.Plex_Color_BackgroundCenter] = value; }

			public BrainColor BackgroundTopBottom { get => Values[BrainSettingKey.Plex_Color_BackgroundTopBottom]; set => Values[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }

			/// <summary>
			/// Computed on each read, not stored. Each channel is the truncated integer mean of the
			/// two background colors. With the constructor defaults, red is (255 + 219) / 2 = 237,
			/// green is (255 + 241) / 2 = 248 and blue is (255 + 255) / 2 = 255.
			/// </summary>
			public BrainColor BackgroundAverage
			{
				get
				{
					int red = (BackgroundCenter.R + BackgroundTopBottom.R) / 2;
					int green = (BackgroundCenter.G + BackgroundTopBottom.G) / 2;
					int blue = (BackgroundCenter.B + BackgroundTopBottom.B) / 2;
					return BrainColor.FromArgb(red, green, blue);
				}
			}
			public BrainColor ThoughtText
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtText];
				set => Values[BrainSettingKey.Plex_Color_ThoughtText] = value;
			}
			public BrainColor ThoughtActiveOutline
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline];
				set => Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value;
			}
			public BrainColor ThoughtHighlightOutline
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline];
				set => Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value;
			}

			public BrainColor GateNormal
			{
				get => Values[BrainSettingKey.Plex_Color_GateNormal];
				set => Values[BrainSettingKey.Plex_Color_GateNormal] = value;
			}
			public BrainColor GateHighlighted
			{
				get => Values[BrainSettingKey.Plex_Color_GateHighlighted];
				set => Values[BrainSettingKey.Plex_Color_GateHighlighted] = value;
			}

			public BrainColor LinkNormal
			{
				get => Values[BrainSettingKey.Plex_Color_LinkNormal];
				set => Values[BrainSettingKey.Plex_Color_LinkNormal] = value;
			}
			public BrainColor LinkHighlighted
			{
				get => Values[BrainSettingKey.Plex_Color_LinkHighlighted];
				set => Values[BrainSettingKey.Plex_Color_LinkHighlighted] = value;
			}
			public BrainColor ThoughtActiveRotatingIndicator
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator];
				set => Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value;
			}
			public BrainColor ThoughtFocusedResizeCircle
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle];
				set => Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value;
			}
			public BrainColor ScrollBarFill
			{
				get => Values[BrainSettingKey.Plex_Color_ScrollBarFill];
				set => Values[BrainSettingKey.Plex_Color_ScrollBarFill] = value;
			}
			public BrainColor ScrollBarOutline
			{
				get => Values[BrainSettingKey.Plex_Color_ScrollBarOutline];
				set => Values[BrainSettingKey.Plex_Color_ScrollBarOutline] = value;
			}
			public BrainColor ScrollBarHighlighted
			{
				get => Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted];
				set => Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value;
			}
			public BrainColor ThoughtSelectionOutline
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline];
				set => Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value;
			}
			public BrainColor ThoughtTextShadow
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtTextShadow];
				set => Values[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value;
			}
			public BrainColor ThoughtBackground
			{
				get => Values[BrainSettingKey.Plex_Color_ThoughtBackground];
				set => Values[BrainSettingKey.Plex_Color_ThoughtBackground] = value;
			}

			public BrainColor NotesBackground
			{
				get => Values[BrainSettingKey.Notes_Color_Background];
				set => Values[BrainSettingKey.Notes_Color_Background] = value;
			}
			public BrainColor NotesForeground
			{
				get => Values[BrainSettingKey.Notes_Color_Foreground];
				set => Values[BrainSettingKey.Notes_Color_Foreground] = value;
			}

			/// <summary>
			/// Adds the key if absent and replaces it otherwise, so it can also store keys that
			/// have no named property.
			/// </summary>
			public void SetColor(BrainSettingKey key, BrainColor color)
			{
				Values[key] = color;
			}

			/// <summary>
			/// Throws KeyNotFoundException for a key never stored. Keys set by the constructor or
			/// by SetColor are always found.
			/// </summary>
			public BrainColor GetColor(BrainSettingKey key)
			{
				return Values[key];
			}
		}
	}
}
