/*
 * Converts a brain's settings between a typed object and a flat list of key/value records.
 * FromRecords builds an object with constructor defaults and hands it to Load. For each key it
 * handles, Load finds the single record whose Id comes from MakeId(brainId, key) and parses its
 * text into the matching property, keeping the default wherever a record is absent or does not
 * parse. Store goes the other way, turning each property into text and passing it to Update, which
 * adds a missing record and rewrites only values that differ. Fixed texts such as font names and
 * boolean markers are kept encoded and recovered at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Drawing;

namespace WelreLio.Model
{
    public partial class BrainSettings
    {
        /// <summary>
        /// Computed once when the type is initialized; the constructor uses it as the starting
        /// value of both PlexFontName and NotesCustomFontName.
        /// </summary>
        public static readonly string DefaultFontName = Decode("", "Æs?ºÇÇ\u0019");
        /// <summary>
        /// Also the value the NotesStyle getter falls back to whenever the stored style is null or
        /// empty.
        /// </summary>
        public static readonly string DefaultNotesStyle = Decode("QLNTJQ", "");

        /// <summary>
        /// Load and Store walk this array, so only the 15 plex color keys listed here are read from
        /// or written to records (the two notes colors are handled separately after the loop). A
        /// key added to ColorScheme but not here stays in memory only. Each key listed here is also
        /// seeded by the ColorScheme constructor, which is what lets Store call GetColor on it
        /// without a missing-key exception.
        /// </summary>
        public static readonly BrainSetting.BrainSettingKey[] PlexColorKeys = new BrainSetting.BrainSettingKey[]
        {
            BrainSetting.BrainSettingKey.Plex_Color_BackgroundCenter,
            BrainSetting.BrainSettingKey.Plex_Color_BackgroundTopBottom,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtText,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtTextShadow,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtBackground,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtHighlightOutline,
            BrainSetting.BrainSettingKey.Plex_Color_LinkNormal,
            BrainSetting.BrainSettingKey.Plex_Color_LinkHighlighted,
            BrainSetting.BrainSettingKey.Plex_Color_GateNormal,
            BrainSetting.BrainSettingKey.Plex_Color_GateHighlighted,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtActiveOutline,
            BrainSetting.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle,
            BrainSetting.BrainSettingKey.Plex_Color_ScrollBarFill,
            BrainSetting.BrainSettingKey.Plex_Color_ScrollBarOutline,
            BrainSetting.BrainSettingKey.Plex_Color_ScrollBarHighlighted
        };

        /// <summary>
        /// Raw stored name; callers that honour the OmitDefaultFont flag read EffectivePlexFontName
        /// instead.
        /// </summary>
        public string PlexFontName { get; set; }

        /// <summary>
        /// Backing field kept apart from NotesStyle so that Clone can copy the raw value, including
        /// null or empty, rather than the resolved default.
        /// </summary>
        private string notesStyle;

        /// <summary>
        /// These are the values a brain gets for every key Load does not find, because Load only
        /// overwrites properties whose records exist and parse. Properties not set here keep their
        /// language defaults: false for NotesCustomStyle and OpenUrlsInSameTarget, null for the
        /// strings, Guid.Empty for HomeThoughtId, and the zero value of WallpaperPlacement.
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            // A fresh scheme, already seeded with a color for every named property, so color
            // lookups by plex or notes key succeed before any records are loaded.
            Colors = new ColorScheme();
            // Stored in UTC to match Load, which converts parsed thumbnail dates with
            // ToUniversalTime.
            ThumbnailDate = DateTime.UtcNow;
            ThoughtSortMethod = BrainSetting.SortOrder.Type;
            Visibility = BrainSetting.BrainVisibility.Private;
            EmbedLinkedWebPages = BrainSetting.EmbedPolicy.Never;
            HideTagsInPlex = false;
            ShowPlex = true;
            PlexLocation = BrainSetting.PlexDock.Auto;
            PlexSize = BrainSetting.PlexScale.Medium;
            PlexFontSize = BrainSetting.FontScale.Medium;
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
        /// Builds a new object through the default constructor and then overwrites the listed
        /// properties with this instance's values. Any property left out of the initializer keeps
        /// the constructor default rather than this instance's value.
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

        public ColorScheme Colors { get; set; }

        /// <summary>
        /// Lets callers suppress one particular font name. When PlexFontName equals that decoded
        /// name and AppFlags.OmitDefaultFont is on, the getter returns null. In every other case it
        /// returns PlexFontName unchanged, which may itself be null.
        /// </summary>
        public string EffectivePlexFontName
        {
            get
            {
                // Plain string equality, so the match is exact and case-sensitive; a null
                // PlexFontName never matches.
                if (PlexFontName == Decode("µ``e\u007FUALW", "¹íjë¹«mUÏ§áÎ")
                    && AppFlags.OmitDefaultFont)
                {
                    return null;
                }

                return PlexFontName;
            }
        }

        /// <summary>
        /// Turns an encoded text back into plain text by XOR-ing each character with a mask. The
        /// mask comes from the first four characters of the key and the character's position.
        /// Because XOR undoes itself, the same key applied to the plain text gives the encoded form
        /// back. Characters after the fourth in the key play no part.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            // The four code units are added as integers and cast to char, so a sum above 65535
            // wraps around. The key needs at least four characters for these indexes to exist.
            char e = (char)(key[0] + key[1] +
                            key[2] + key[3]);

            // Works on a separate array so the input string is left as it is; an empty input gives
            // an empty result.
            char[] s = encoded.ToCharArray();

            for (int t = 0; t < s.Length; t++)
            {
                // The modulus binds tighter than XOR, so the mask is (e + 7t) % 255, always
                // between 0 and 254. For example, at position 3 the mask is (e + 21) % 255, so
                // neighbouring characters get masks 7 apart modulo 255.
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }

            return new string(s);
        }

        public string NotesCustomFontName { get; set; }

        /// <summary>
        /// A null or empty value can be set, but it reads back as DefaultNotesStyle, so Store never
        /// writes an empty notes style.
        /// </summary>
        public string NotesStyle
        {
            get
            {
                return string.IsNullOrEmpty(notesStyle) ? DefaultNotesStyle : notesStyle;
            }
            set { notesStyle = value; }
        }

        public string MarkdownNotesStyle { get; set; }

        public bool NotesCustomStyle { get; set; }
        public bool OpenUrlsInSameTarget { get; set; }

        public string BrainName { get; set; }

        public string MinimumVersionRecommended { get; set; }
        public string MinimumVersionRequired { get; set; }

        /// <summary>
        /// Guid.Empty unless a record with a parseable Guid is loaded.
        /// </summary>
        public Guid HomeThoughtId { get; set; }
        public DateTime ThumbnailDate { get; set; }
        public bool HideTagsInPlex { get; set; }

        public BrainSetting.SortOrder ThoughtSortMethod { get; set; }
        public BrainSetting.WallpaperPlacement WallpaperImageLocation { get; set; }
        public BrainSetting.BrainVisibility Visibility { get; set; }
        public BrainSetting.EmbedPolicy EmbedLinkedWebPages { get; set; }

        public bool ShowPlex { get; set; }

        public BrainSetting.PlexDock PlexLocation { get; set; }
        public BrainSetting.PlexScale PlexSize { get; set; }
        public BrainSetting.FontScale PlexFontSize { get; set; }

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
        /// Parses a color record as a decimal 32-bit integer, the form Store writes with
        /// ToArgb().ToString(), and puts it into the scheme under the given key. It starts from a
        /// decoded fallback text and replaces it with the record's value when there is one. If the
        /// text does not parse, the integer falls back to 0. In every case the key's existing entry
        /// is overwritten, including the constructor default.
        /// </summary>
        private static void ReadColor(BrainSettings settings,
            BrainSetting.BrainSettingKey key,
            BrainSetting.Record record)
        {
            string e = Decode(" ", "C\u0094áV\u0017");

            // WhenFound only passes non-null records, so in practice this only filters out a
            // record whose Value is null.
            if (record != null && record.Value != null)
            {
                e = record.Value;
            }

            int s;
            if (!Int32.TryParse(e, out s))
            {
                // TryParse already leaves the out value at 0 on failure; the assignment states
                // that fallback explicitly.
                s = 0;
            }

            settings.Colors.SetColor(key,
                BrainColor.FromArgb(s));
        }
        /// <summary>
        /// Entry point for reading: constructor defaults first, then Load overwrites whatever the
        /// records supply for this brain.
        /// </summary>
        public static BrainSettings FromRecords(
            List<BrainSetting.Record> records,
            Guid brainId)
        {
            BrainSettings settings = new BrainSettings();

            // Only records whose Id matches MakeId(brainId, key) are used, so records of other
            // brains in the same list are ignored.
            Load(settings, records, brainId);

            return settings;
        }

        /// <summary>
        /// Reads each handled key through WhenFound, which runs the lambda only when exactly one
        /// matching record exists; a missing record leaves the current value. Boolean settings are
        /// decided by exact, case-sensitive string equality against a decoded marker, so any other
        /// text, including null, sets them to false. Enum settings change only when Enum.TryParse
        /// succeeds. Each key is handled on its own, so the order of these blocks does not change
        /// the result. More than one record with the same Id makes SingleOrDefault throw, and Load
        /// stops part-way with the earlier keys already applied.
        /// </summary>
        public static void Load(BrainSettings settings,
            List<BrainSetting.Record> records, Guid brainId)
        {
            // The lambda runs synchronously inside WhenFound, so capturing the loop variable
            // always binds the key of the current iteration.
            foreach (var colorKey in PlexColorKeys)
            {
                WhenFound(records,
                    brainId,
                    colorKey, (record) =>
                    {
                        ReadColor(settings, colorKey, record);
                    });
            }

            // The notes colors are not in PlexColorKeys, so each is read with its own lookup.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Notes_Color_Background, (record) =>
                {
                    ReadColor(settings, BrainSetting.BrainSettingKey.Notes_Color_Background, record);
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Notes_Color_Foreground, (record) =>
                {
                    ReadColor(settings, BrainSetting.BrainSettingKey.Notes_Color_Foreground, record);
                });

            // Assigned as stored, so a record with a null value sets PlexFontName to null.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Plex_Font_Name, (setting) =>
                {
                    settings.PlexFontName = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Notes_CustomStyle, (setting) =>
                {
                    // Exact comparison with the decoded marker; any other value turns the flag
                    // off.
                    settings.NotesCustomStyle = (setting.Value == Decode("ÝÂÂÛ", "¤ky 7üa×"));
                });
                        
            WhenFound(records,
                brainId, 
                BrainSetting.BrainSettingKey.Web_OpenUrlsInSameTarget, (setting) =>
                {
                    settings.OpenUrlsInSameTarget = (setting.Value == Decode("ýââû", "ïþ!ànÆ*\u0099¦"));
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Notes_Custom_Font_Name, (setting) =>
                {
                    settings.NotesCustomFontName = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Notes_Style, (setting) =>
                {
                    // Through the property setter; a null or empty record value therefore reads
                    // back as DefaultNotesStyle.
                    settings.NotesStyle = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Markdown_Notes_Style, (setting) =>
                {
                    settings.MarkdownNotesStyle = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.BrainName, (setting) =>
                {
                    // Taken verbatim; BrainName has no constructor default, so without a record it
                    // stays null.
                    settings.BrainName = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.MinimumVersionRecommended, (setting) =>
                {
                    settings.MinimumVersionRecommended = setting.Value;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.MinimumVersionRequired, (setting) =>
                {
                    settings.MinimumVersionRequired = setting.Value;
                });
                        
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.HomeThoughtId, (setting) =>
                {
                    Guid homeThoughtId;

                    // A value that is not a valid Guid leaves HomeThoughtId at its previous value,
                    // Guid.Empty after construction.
                    if (Guid.TryParse(setting.Value, out homeThoughtId))
                    {
                        settings.HomeThoughtId = homeThoughtId;
                    }
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.ThumbnailDate, (setting) =>
                {
                    DateTime thumbnailDate;

                    // DateTime.TryParse uses the current culture, and a parsed value without zone
                    // information is treated as local time by ToUniversalTime.
                    if (DateTime.TryParse(setting.Value, out thumbnailDate))
                    {
                        settings.ThumbnailDate = thumbnailDate.ToUniversalTime();
                    }
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.HideTagsInPlex, (setting) =>
                {
                    // Equivalent to a plain equality test; the conditional adds nothing beyond the
                    // comparison.
                    settings.HideTagsInPlex = setting.Value == Decode("ñþæÿ", "L·m\x0014ÌÉ\x0085") ? true : false;
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.ThoughtSortMethod, (setting) =>
                {
                    BrainSetting.SortOrder sortMethod;

                    // Enum.TryParse is case-sensitive here and also accepts numeric text. A number
                    // with no named member still parses and is stored as that raw value.
                    if (Enum.TryParse<BrainSetting.SortOrder>(setting.Value, out sortMethod))
                    {
                        settings.ThoughtSortMethod = sortMethod;
                    }
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.WallpaperImageLocation, (setting) =>
                {
                    BrainSetting.WallpaperPlacement wallpaperLocation;

                    if (Enum.TryParse<BrainSetting.WallpaperPlacement>(setting.Value, out wallpaperLocation))
                    {
                        settings.WallpaperImageLocation = wallpaperLocation;
                    }
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Visibility, (setting) =>
                {
                    BrainSetting.BrainVisibility visibility;

                    if (Enum.TryParse<BrainSetting.BrainVisibility>(setting.Value, out visibility))
                    {
                        settings.Visibility = visibility;
                    }
                });
                        
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.EmbedLinkedWebPages, (setting) =>
                {
                    BrainSetting.EmbedPolicy embedLinkedWebPages;

                    if (Enum.TryParse<BrainSetting.EmbedPolicy>(setting.Value, out embedLinkedWebPages))
                    {
                        settings.EmbedLinkedWebPages = embedLinkedWebPages;
                    }
                });

            // Store writes this key with bool.ToString(), so the value round-trips only if the
            // decoded marker equals that text exactly.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Show_Plex, (setting) =>
                {
                    settings.ShowPlex = setting.Value == Decode("zgiF", "");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Plex_Location, (setting) =>
                {
                    BrainSetting.PlexDock plexLocation;

                    if (Enum.TryParse<BrainSetting.PlexDock>(setting.Value, out plexLocation))
                    {
                        settings.PlexLocation = plexLocation;
                    }
                });

            // Parsed the same way as the other enum keys; a failed parse keeps the constructor
            // default of Medium.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Plex_Font_Size, (setting) =>
                {
                    BrainSetting.FontScale plexFontSize;

                    if (Enum.TryParse<BrainSetting.FontScale>(setting.Value, out plexFontSize))
                    {
                        settings.PlexFontSize = plexFontSize;
                    }
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Plex_Size, (setting) =>
                {
                    BrainSetting.PlexScale plexSize;

                    if (Enum.TryParse<BrainSetting.PlexScale>(setting.Value, out plexSize))
                    {
                        settings.PlexSize = plexSize;
                    }
                });

            // Like Show_Plex, this must match the text Store produces with bool.ToString().
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Show_Report, (setting) =>
                {
                    settings.ShowReport = setting.Value == Decode("\x0080\x0089vo", "");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Force_Layout, (setting) =>
                {
                    settings.ForceLayout = setting.Value == Decode("\x0001\x000E\x00F6\x00EF", "");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Straight_Links, (setting) =>
                {
                    settings.StraightLinks = setting.Value == Decode("\x008Crrk", "");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Backimator, (setting) =>
                {
                    settings.Backimator = setting.Value == Decode("¸¡¯\u0084", "áBÂåÊp^");
                });
            
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Public_Search, (setting) =>
                {
                    settings.PublicSearch = setting.Value == Decode("ZGI&", "1%Ýù\x0010Ufâ");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Other_Brains_Search, (setting) =>
                {
                    settings.OtherBrainsSearch = setting.Value == Decode("\x0086\x008Btm", "\x0004]]4");
                });

            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Gather_Thoughts, (setting) =>
                {
                    settings.GatherThoughts = setting.Value == Decode("", "¿_]ì?=\"|");
                });

            // float.Parse reads with the current culture, matching the culture-dependent
            // float.ToString that Store uses for this key.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Animation_Speed, (setting) =>
                {
                    settings.AnimationSpeed = float.Parse(setting.Value);
                });
            
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Hero_Images, (setting) =>
                {
                    settings.HeroImages = setting.Value == Decode("ÞÃÍÚ", "ö®ù\x000B0\x001C×'ièã");
                });
           
            // Same parsing as Animation_Speed; the constructor default of 1000 applies only when
            // no record exists.
            WhenFound(records,
                brainId,
                BrainSetting.BrainSettingKey.Wander_Delay, (setting) =>
                {
                    settings.WanderDelay = float.Parse(setting.Value);
                });
        }

        /// <summary>
        /// Writes every handled property back into the record list for this brain and mutates the
        /// list in place; nothing is removed. Colors go out as the decimal text of ToArgb, which
        /// ReadColor parses back. Enums go out as their names and booleans through bool.ToString or
        /// a pair of decoded markers. Because Update writes only changed values, calling Store
        /// twice with the same settings leaves records untouched the second time. NotesStyle is
        /// read through its getter, so an unset style is written as DefaultNotesStyle.
        /// </summary>
        public static void Store(List<BrainSetting.Record> records, BrainSettings settings, Guid brainId)
        {
            // Same key list as Load, so every persisted plex color is read and written
            // symmetrically.
            foreach (var colorKey in PlexColorKeys)
            {
                // GetColor finds an entry for each of these keys because the ColorScheme
                // constructor seeds them all.
                Update(records,
                    brainId, colorKey,
                    settings.Colors.GetColor(colorKey).ToArgb().ToString());
            }

            // Add brand new Brain Setting Ids if there are no matching IDs.

            //
            // Notes - Background Color
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Notes_Color_Background,
                settings.Colors.GetColor(BrainSetting.BrainSettingKey.Notes_Color_Background).ToArgb().ToString());

            //
            // Notes - Foreground Color
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Notes_Color_Foreground,
                settings.Colors.GetColor(BrainSetting.BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());

            //
            // Plex - Custom Font Name
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Plex_Font_Name,
                settings.PlexFontName);

            //
            // Notes - Custom Font Name
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Notes_Custom_Font_Name,
                settings.NotesCustomFontName);

            //
            // Notes - Custom Style
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Notes_CustomStyle,
                settings.NotesCustomStyle ? Decode("K481", "") : Decode("p|HXW", "\x0007Â·\x0094<¾"));

            //
            // Web - OpenUrlsInSameTarget
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Web_OpenUrlsInSameTarget,
                settings.OpenUrlsInSameTarget ? Decode("ýââû", "") : Decode("793\x0015\b", "Î§=\x009D\vâµ/"));

            //
            // Notes - Style
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Notes_Style,
                settings.NotesStyle);

            //
            // Markdown_Notes_Style
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.Markdown_Notes_Style,
                settings.MarkdownNotesStyle);

            //
            // BrainName
            //
            Update(records,
                brainId, BrainSetting.BrainSettingKey.BrainName,
                settings.BrainName);

            //
            // Minimum Version Recommended
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.MinimumVersionRecommended,
                settings.MinimumVersionRecommended);

            //
            // Minimum Version Required
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.MinimumVersionRequired,
                settings.MinimumVersionRequired);

            //
            // HomeThoughtId
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.HomeThoughtId,
                settings.HomeThoughtId.ToString());

            //
            // ThumbnailDate
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.ThumbnailDate,
                WelreLio.Utilities.DateTimeFormat.ToStorageString(settings.ThumbnailDate));

            //
            // ThoughtSortMethod
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.ThoughtSortMethod,
                settings.ThoughtSortMethod.ToString());

            //
            // WallpaperImageLocation
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.WallpaperImageLocation,
                settings.WallpaperImageLocation.ToString());

            //
            // HideTagsInPlex
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.HideTagsInPlex,
                settings.HideTagsInPlex ? Decode("$%+\0", "¿&üm\u00A0É\n\x0089×\x0018ÄÅ") : Decode("ÓÝ¯¹´", ""));

            //
            // Visibility
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Visibility,
                settings.Visibility.ToString());

            //
            // EmbedLinkedWebPages
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.EmbedLinkedWebPages,
                settings.EmbedLinkedWebPages.ToString());

            //
            // Show_Plex
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Show_Plex,
                settings.ShowPlex.ToString());

            //
            // Plex_Location
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Plex_Location,
                settings.PlexLocation.ToString());

            //
            // Plex_Size
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Plex_Size,
                settings.PlexSize.ToString());

            //
            // Show_Report
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Show_Report,
                settings.ShowReport.ToString());

            //
            // Force Layout
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Force_Layout,
                settings.ForceLayout.ToString());

            //
            // StraightLinks
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Straight_Links,
                settings.StraightLinks.ToString());

            //
            // Backimator
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Backimator,
                settings.Backimator.ToString());

            //
            // PublicSearch
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Public_Search,
                settings.PublicSearch.ToString());

            //
            // OtherBrainsSearch
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Other_Brains_Search,
                settings.OtherBrainsSearch.ToString());

            //
            // GatherThoughts
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Gather_Thoughts,
                settings.GatherThoughts.ToString());

            //
            // AnimationSpeed
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Animation_Speed,
                settings.AnimationSpeed.ToString());

            //
            // WanderDelay
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Wander_Delay,
                settings.WanderDelay.ToString());

            //
            // Hero Images
            //

            Update(records,
                brainId, BrainSetting.BrainSettingKey.Hero_Images,
                settings.HeroImages.ToString());
        }

        /// <summary>
        /// Looks up the record for one key of one brain and runs the action only when it exists.
        /// When nothing matches, the action is skipped and nothing else happens.
        /// </summary>
        private static void WhenFound(List<BrainSetting.Record> records, Guid brainId,
            BrainSetting.BrainSettingKey key, Action<BrainSetting.Record> action)
        {
            // Record Ids are derived from the brain and the key, so finding a setting needs no
            // separate brain or key columns.
            Guid id = BrainSetting.Record.MakeId(brainId, key);

            // A linear scan per key; SingleOrDefault returns null when nothing matches and throws
            // if two records share the Id.
            BrainSetting.Record s = records.SingleOrDefault(record => record.Id == id);

            if (s != null)
            {
                action(s);
            }
        }

        /// <summary>
        /// Makes sure a record exists for the key, then sets its value only if it differs. A value
        /// change also refreshes the modification time and clears both sync ids.
        /// </summary>
        private static void Update(List<BrainSetting.Record> records, Guid brainId,
            BrainSetting.BrainSettingKey key, string value)
        {
            Guid id = BrainSetting.Record.MakeId(brainId, key);

            // Same lookup as WhenFound, with the same exception when the Id is duplicated.
            BrainSetting.Record s = records.SingleOrDefault(record => record.Id == id);

            if (s == null)
            {
                // This setting is currently missing, so create one.
                s = BrainSetting.Record.Create(brainId, key);
                // Added to the caller's list, so the new record is visible to later lookups within
                // the same Store pass.
                records.Add(s);
            }

            // If the setting value has changed...
            if (value != s.Value)
            {
                // Only a real change reaches here, so untouched settings keep their timestamp and
                // sync ids.
                s.Value = value;

                // Signal the new value.
                s.ModificationDateTime = DateTime.UtcNow;
                // Both sync ids are reset together with the timestamp whenever the value changes.
                s.SyncReceivedId = null;
                s.SyncSentId = null;

            }
        }
    }
}
