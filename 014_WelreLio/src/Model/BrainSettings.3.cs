/*
 * Maps a brain's flat list of keyed setting records to a typed settings object and back. Load
 * starts from the constructor's defaults. For each known key it looks up the record whose id
 * BrainSetting.CreateId derives from the brain id and key, and overwrites the default only when
 * that record exists and its text parses. Save walks the same keys and writes every persisted
 * member back as text into the same list. Colors live in the nested ColorSettings dictionary keyed
 * by BrainSettingKey, and literal strings pass through the private XOR routine Decode before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Drawing;
using WelreLio.Model.Data;
using WelreLio.Utilities;

namespace WelreLio.Model
{
    /// <summary>
    /// Instances are plain mutable holders. Load only reads the record list, while Save changes it
    /// in place by adding or updating records.
    /// </summary>
    public class BrainSettings
    {
        public static readonly string DefaultFontName = Decode("", "");

        /// <summary>
        /// Load overlays stored values on these defaults, so a key with no record, or with text
        /// that fails to parse, keeps what is set here. Members not assigned here, such as
        /// HomeThoughtId, WallpaperImageLocation and BrainName, keep their type defaults.
        /// </summary>
        public BrainSettings()
        {
            PlexFontName = DefaultFontName;
            NotesStyle = DefaultNotesStyle;
            NotesCustomFontName = DefaultFontName;
            Colors = new ColorSettings();
            // Load replaces this only when a stored date parses, so a brain without one reports
            // the moment it was constructed.
            ThumbnailDate = DateTime.UtcNow;
            ThoughtSortMethod = BrainPreferredSortMethod.Type;
            Visibility = BrainVisibility.Private;
            EmbedLinkedWebPages = EmbedLinkedWebPagesMode.Never;
            HideTagsInPlex = false;
        }

        public ColorSettings Colors { get; set; }
        public string PlexFontName { get; set; }
        /// <summary>
        /// Returns null instead of the stored name when the name equals one specific decoded font
        /// name and PlatformInfo.UseNativeFont is set. Every other name, including null, passes
        /// through unchanged.
        /// </summary>
        public string EffectivePlexFontName
        {
            get
            {
                return PlexFontName == Decode("\"\u0014\u0014\tãùýøÃ", "õgÎ>\u0087X¿ \u001E") && PlatformInfo.UseNativeFont ? null : PlexFontName;
            }
        }

        /// <summary>
        /// Reversible XOR transform. The seed is the sum of the first four key characters truncated
        /// to a char, and character i is XORed with (seed + 7i) mod 255. For a seed of 300, index 0
        /// uses mask 45 and index 2 uses 314 mod 255 = 59. Running it again with the same key
        /// restores the input, because XOR with the same mask cancels.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Only the first four key characters count, so keys that share them give the same
            // output.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is reduced mod 255 and lies between 0 and 254, so only the low eight
                // bits of each char can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Backing field for NotesStyle. It may hold null or empty, and the getter hides that.
        /// </summary>
        private string notesStyle;
        public string NotesCustomFontName { get; set; }
        /// <summary>
        /// Reads never return null or empty because they fall back to DefaultNotesStyle. As a
        /// result, Save writes that default when nothing was set, and a stored empty value loads as
        /// the default.
        /// </summary>
        public string NotesStyle
        {
            get { return string.IsNullOrEmpty(notesStyle) ? DefaultNotesStyle : notesStyle; }
            set { notesStyle = value; }
        }
        /// <summary>
        /// Static field initializers run in declaration order before any instance constructor, so
        /// this value is ready when the constructor reads it.
        /// </summary>
        public readonly static string DefaultNotesStyle = Decode("êÁÑÙ±¤", "ÈÛý\u0005+úd¯C\u008A");
        public string MarkdownNotesStyle { get; set; }
        public bool NotesCustomStyle { get; set; }
        public bool OpenUrlsInSameTarget { get; set; }
        public string BrainName { get; set; }
        public string MinimumVersionRecommended { get; set; }
        public string MinimumVersionRequired { get; set; }
        public Guid HomeThoughtId { get; set; }
        public DateTime ThumbnailDate { get; set; }
        public bool HideTagsInPlex { get; set; }
        public BrainPreferredSortMethod ThoughtSortMethod { get; set; }
        public CanvasBackgroundImageLocation WallpaperImageLocation { get; set; }
        public BrainVisibility Visibility { get; set; }
        public EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }
        #region plex

        /// <summary>
        /// Fifteen plex colors, each of which Load and Save persist as one record.
        /// ThoughtActiveRotatingIndicator and ThoughtSelectionOutline are not listed, so neither
        /// method reads or writes them. Adding a key here makes both directions handle it, but
        /// ColorSettings must already hold a value for that key or Save's GetColor throws.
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
        #endregion
        #region methods

        /// <summary>
        /// ReadSetting only calls this with a record it found, so in practice the fallback covers a
        /// null Value. Whichever text is chosen goes through int.Parse, which throws
        /// FormatException for non-numeric text and OverflowException outside the int range.
        /// </summary>
        private static void SetColor(BrainSettings brainSettings, BrainSettingKey key, BrainSetting setting)
        {
            var value = Decode("p", "4û¡nyîO(");
            if (setting != null && setting.Value != null)
            {
                value = setting.Value;
            }
            // Save stores ToArgb().ToString(), so this parse is the reverse half of that round
            // trip.
            brainSettings.Colors.SetColor(key, ArgbColor.FromArgb(int.Parse(value)));
        }

        /// <summary>
        /// Builds a fresh object with constructor defaults, then makes one ReadSetting call per
        /// key. Each lambda captures brainSettings and runs only when a record with the derived id
        /// exists. The order of the calls does not matter, because each one writes a different
        /// member.
        /// </summary>
        public static BrainSettings Load(List<BrainSetting> settings, Guid brainId)
        {
            BrainSettings brainSettings = new BrainSettings();

            // The lambda captures the loop variable, but ReadSetting invokes it synchronously
            // inside the same iteration, so each key colors its own entry.
            foreach (var plexColorKey in PlexColorKeys)
            {
                ReadSetting(settings, brainId, plexColorKey, (BrainSetting setting) =>
                {
                    SetColor(brainSettings, plexColorKey, setting);
                });
            }

            ReadSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, (BrainSetting setting) =>
            {
                SetColor(brainSettings, BrainSettingKey.Notes_Color_Background, setting);
            });

            ReadSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, (BrainSetting setting) =>
            {
                SetColor(brainSettings, BrainSettingKey.Notes_Color_Foreground, setting);
            });

            ReadSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, (BrainSetting setting) =>
            {
                // Assigned as stored, null included. EffectivePlexFontName passes null through.
                brainSettings.PlexFontName = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, (BrainSetting setting) =>
            {
                // Only an exact, case-sensitive match with the decoded text sets the flag. Any
                // other value, including null, leaves it false.
                brainSettings.NotesCustomStyle = setting.Value == Decode("", "");
            });

            ReadSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, (BrainSetting setting) =>
            {
                // Same exact-match rule as the other flags. A saved true survives only if Save's
                // true branch decodes to exactly this comparison text, because the two sides
                // decode separately.
                brainSettings.OpenUrlsInSameTarget = setting.Value == Decode("È±¿´", "»\u00ADíeé\u008F");
            });

            ReadSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, (BrainSetting setting) =>
            {
                brainSettings.NotesCustomFontName = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.Notes_Style, (BrainSetting setting) =>
            {
                // A null or empty stored style still reads back as DefaultNotesStyle through the
                // property getter.
                brainSettings.NotesStyle = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, (BrainSetting setting) =>
            {
                brainSettings.MarkdownNotesStyle = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.BrainName, (BrainSetting setting) =>
            {
                brainSettings.BrainName = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, (BrainSetting setting) =>
            {
                brainSettings.MinimumVersionRecommended = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, (BrainSetting setting) =>
            {
                brainSettings.MinimumVersionRequired = setting.Value;
            });

            ReadSetting(settings, brainId, BrainSettingKey.HomeThoughtId, (BrainSetting setting) =>
            {
                Guid homeThoughtId;
                // Unparseable text leaves HomeThoughtId at Guid.Empty, because the constructor
                // never sets it.
                if (Guid.TryParse(setting.Value, out homeThoughtId)) { brainSettings.HomeThoughtId = homeThoughtId; }
            });

            ReadSetting(settings, brainId, BrainSettingKey.ThumbnailDate, (BrainSetting setting) =>
            {

                DateTime thumbnailDate;
                // The text is parsed under the current culture and then converted to UTC. Text
                // without a zone parses as unspecified kind, which ToUniversalTime treats as local
                // time, so the result shifts by the machine's offset.
                if (DateTime.TryParse(setting.Value, out thumbnailDate)) { brainSettings.ThumbnailDate = thumbnailDate.ToUniversalTime(); }
            });

            ReadSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, (BrainSetting setting) =>
            {
                brainSettings.HideTagsInPlex = setting.Value == Decode("Ë´¸±", "\u009EGO\u008A[");
            });

            ReadSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, (BrainSetting setting) =>
            {
                BrainPreferredSortMethod sortMethod;

                // Enum.TryParse with no ignoreCase flag is case-sensitive. It also accepts numeric
                // text, even a number with no named member. On failure the constructor's Type
                // default stays.
                if (Enum.TryParse(setting.Value, out sortMethod)) { brainSettings.ThoughtSortMethod = sortMethod; }
            });

            ReadSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, (BrainSetting setting) =>
            {
                CanvasBackgroundImageLocation imageLocation;

                // On failure the enum keeps its zero value, because the constructor sets none.
                if (Enum.TryParse(setting.Value, out imageLocation)) { brainSettings.WallpaperImageLocation = imageLocation; }
            });

            ReadSetting(settings, brainId, BrainSettingKey.Visibility, (BrainSetting setting) =>
            {
                BrainVisibility visibility;

                // On failure the constructor's Private default stays.
                if (Enum.TryParse(setting.Value, out visibility)) { brainSettings.Visibility = visibility; }
            });

            ReadSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, (BrainSetting setting) =>
            {
                EmbedLinkedWebPagesMode embedMode;

                // On failure the constructor's Never default stays.
                if (Enum.TryParse(setting.Value, out embedMode)) { brainSettings.EmbedLinkedWebPages = embedMode; }
            });

            return brainSettings;
        }

        /// <summary>
        /// Writes every persisted member into the caller's list in place and adds missing records.
        /// Values are stored as text: colors as decimal ARGB integers, enums by name and Guids in
        /// string form, matching what Load parses. Only records whose text actually changes get a
        /// new timestamp.
        /// </summary>
        public static void Save(List<BrainSetting> settings, BrainSettings brainSettings, Guid brainId)
        {
            foreach (var plexColorKey in PlexColorKeys)
            {
                // GetColor throws KeyNotFoundException if the dictionary lacks the key. The
                // ColorSettings constructor fills every key in PlexColorKeys.
                WriteSetting(settings, brainId, plexColorKey, brainSettings.Colors.GetColor(plexColorKey).ToArgb().ToString());
            }

            WriteSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, brainSettings.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, brainSettings.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());
            WriteSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, brainSettings.PlexFontName);
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, brainSettings.NotesCustomFontName);
            // Load turns this flag on only when the stored text equals its own decoded comparison
            // text. The true branch here must decode to that same text for the value to
            // round-trip.
            WriteSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, brainSettings.NotesCustomStyle ? Decode("xaoD", "") : Decode("..:.\u0001", "héL©\rar1`¢"));
            WriteSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, brainSettings.OpenUrlsInSameTarget ? Decode("áîÖÏ", "vg\u008259úa´9Ï") : Decode("îîúîÁ", "Ô)\u000C~Y\u0002â"));
            // Reads through the getter, so an unset style is stored as DefaultNotesStyle rather
            // than null.
            WriteSetting(settings, brainId, BrainSettingKey.Notes_Style, brainSettings.NotesStyle);
            WriteSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, brainSettings.MarkdownNotesStyle);
            WriteSetting(settings, brainId, BrainSettingKey.BrainName, brainSettings.BrainName);
            WriteSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, brainSettings.MinimumVersionRecommended);
            WriteSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, brainSettings.MinimumVersionRequired);
            // Guid.ToString gives the hyphenated form that Guid.TryParse accepts in Load.
            WriteSetting(settings, brainId, BrainSettingKey.HomeThoughtId, brainSettings.HomeThoughtId.ToString());
            // DateTimeUtility chooses the text format. Load reads it back with DateTime.TryParse
            // followed by ToUniversalTime.
            WriteSetting(settings, brainId, BrainSettingKey.ThumbnailDate, DateTimeUtility.ToSortableString(brainSettings.ThumbnailDate));
            // Enum names round-trip through Enum.TryParse in Load. Renaming a member leaves
            // existing stored text unparseable, and those brains fall back to the default.
            WriteSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, brainSettings.ThoughtSortMethod.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, brainSettings.WallpaperImageLocation.ToString());
            // As with the other flags, the true text here must equal the text Load compares
            // against after decoding.
            WriteSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, brainSettings.HideTagsInPlex ? Decode("\u008Ds}j", "ðõ°b(a\u0006û") : Decode("Y'!'>", ""));
            WriteSetting(settings, brainId, BrainSettingKey.Visibility, brainSettings.Visibility.ToString());
            WriteSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, brainSettings.EmbedLinkedWebPages.ToString());
        }
        #region protected static methods
        /// <summary>
        /// Finds the one record whose id BrainSetting.CreateId derives from the brain id and key,
        /// scanning the whole list each time. SingleOrDefault throws InvalidOperationException if
        /// two records share that id. A missing record skips apply, so the default stays.
        /// </summary>
        private static void ReadSetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, Action<BrainSetting> apply)
        {
            Guid settingId = BrainSetting.CreateId(brainId, key);
            BrainSetting setting = settings.SingleOrDefault(candidate => candidate.Id == settingId);
            if (setting != null) apply(setting);
        }
        /// <summary>
        /// Finds or creates the record for the key, then touches it only when the text differs. A
        /// change stamps ModificationDateTime with UtcNow and clears both sync ids. Equal text,
        /// including null compared with null, leaves the record alone, so saving unchanged settings
        /// marks nothing as modified.
        /// </summary>
        private static void WriteSetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, string value)
        {
            //Find existing
            Guid settingId = BrainSetting.CreateId(brainId, key);
            BrainSetting setting = settings.SingleOrDefault(candidate => candidate.Id == settingId);
            //Update or add
            if (setting == null)
            {
                // The new record joins the list immediately. It stays there even when the value
                // then matches its initial Value and no stamp is applied.
                setting = BrainSetting.Create(brainId, key);
                settings.Add(setting);
            }
            // String inequality here compares contents, not references.
            if (value != setting.Value)
            {
                setting.Value = value;
                setting.ModificationDateTime = DateTime.UtcNow;
                setting.SyncReceivedId = null;
                setting.SyncSentId = null;
            }
        }
        #endregion
        #endregion
        #region inner classes

        #region plex

        /// <summary>
        /// Holds every color in Values keyed by BrainSettingKey. Each named property is a view over
        /// one key, so setting a property and calling SetColor with its key change the same entry.
        /// </summary>
        public class ColorSettings
        {
            /// <summary>
            /// The dictionary is public and mutable. Removing an entry makes the matching property
            /// getter and GetColor throw KeyNotFoundException.
            /// </summary>
            public Dictionary<BrainSettingKey, ArgbColor> Values = new Dictionary<BrainSettingKey, ArgbColor>();

            /// <summary>
            /// Seeds all nineteen named entries with 32-bit ARGB values. For example, 4278190080 is
            /// 0xFF000000: alpha 255 with red, green and blue at 0. uint.MaxValue sets all four
            /// channels to 255.
            /// </summary>
            public ColorSettings()
            {
                BackgroundCenter = ArgbColor.FromArgb(uint.MaxValue);
                BackgroundTopBottom = ArgbColor.FromArgb(4292604415u);
                ThoughtText = ArgbColor.FromArgb(4278190080u);
                ThoughtActiveOutline = ArgbColor.FromArgb(4278229299u);
                ThoughtHighlightOutline = ArgbColor.FromArgb(4278438700u);
                GateNormal = ArgbColor.FromArgb(4278234601u);
                GateHighlighted = ArgbColor.FromArgb(4278438700u);
                LinkNormal = ArgbColor.FromArgb(4282302182u);
                LinkHighlighted = ArgbColor.FromArgb(4278190182u);
                ThoughtActiveRotatingIndicator = ArgbColor.FromArgb(4287543533u);
                ThoughtFocusedResizeCircle = ArgbColor.FromArgb(4287543533u);
                ScrollBarFill = ArgbColor.FromArgb(4278223528u);
                ScrollBarOutline = ArgbColor.FromArgb(4278223528u);
                ScrollBarHighlighted = ArgbColor.FromArgb(4278438700u);
                ThoughtSelectionOutline = ArgbColor.FromArgb(4278190335u);
                ThoughtTextShadow = ArgbColor.FromArgb(4291611852u);
                ThoughtBackground = ArgbColor.FromArgb(uint.MaxValue);
                NotesForeground = ArgbColor.FromArgb(4278190080u);
                NotesBackground = ArgbColor.FromArgb(uint.MaxValue);
            }

            /// <summary>
            /// Getters index the dictionary directly, so they rely on the constructor having filled
            /// the key.
            /// </summary>
            public ArgbColor BackgroundCenter
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_BackgroundCenter];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_BackgroundCenter] = value;
                }
            }
            public ArgbColor BackgroundTopBottom
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_BackgroundTopBottom];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value;
                }
            }
            public ArgbColor ThoughtText
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtText];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtText] = value;
                }
            }
            public ArgbColor ThoughtTextShadow
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtTextShadow];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value;
                }
            }
            public ArgbColor ThoughtBackground
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtBackground];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtBackground] = value;
                }
            }
            public ArgbColor ThoughtHighlightOutline
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value;
                }
            }
            public ArgbColor LinkNormal
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_LinkNormal];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_LinkNormal] = value;
                }
            }
            public ArgbColor LinkHighlighted
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_LinkHighlighted];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_LinkHighlighted] = value;
                }
            }
            public ArgbColor GateNormal
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_GateNormal];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_GateNormal] = value;
                }
            }
            public ArgbColor GateHighlighted
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_GateHighlighted];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_GateHighlighted] = value;
                }
            }
            public ArgbColor ThoughtActiveOutline
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value;
                }
            }
            /// <summary>
            /// This color is not in PlexColorKeys, so Save never writes it and Load never reads it.
            /// Every new instance starts from the constructor value.
            /// </summary>
            public ArgbColor ThoughtActiveRotatingIndicator
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value;
                }
            }
            public ArgbColor ThoughtFocusedResizeCircle
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value;
                }
            }
            public ArgbColor ScrollBarFill
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ScrollBarFill];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ScrollBarFill] = value;
                }
            }
            public ArgbColor ScrollBarOutline
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ScrollBarOutline];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ScrollBarOutline] = value;
                }
            }
            public ArgbColor ScrollBarHighlighted
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value;
                }
            }
            /// <summary>
            /// This color is also not in PlexColorKeys, so it is neither saved nor loaded.
            /// </summary>
            public ArgbColor ThoughtSelectionOutline
            {
                get
                {
                    return Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline];
                }

                set
                {
                    Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value;
                }
            }
            /// <summary>
            /// Stored under a notes key that Load and Save handle separately from PlexColorKeys.
            /// </summary>
            public ArgbColor NotesBackground
            {
                get
                {
                    return Values[BrainSettingKey.Notes_Color_Background];
                }

                set
                {
                    Values[BrainSettingKey.Notes_Color_Background] = value;
                }
            }
            public ArgbColor NotesForeground
            {
                get
                {
                    return Values[BrainSettingKey.Notes_Color_Foreground];
                }

                set
                {
                    Values[BrainSettingKey.Notes_Color_Foreground] = value;
                }
            }

            /// <summary>
            /// Adds or overwrites any key, including keys with no named property.
            /// </summary>
            public void SetColor(BrainSettingKey key, ArgbColor color)
            {
                Values[key] = color;
            }

            /// <summary>
            /// Throws KeyNotFoundException for a key that was never set. Save relies on every key
            /// it asks for being present.
            /// </summary>
            public ArgbColor GetColor(BrainSettingKey key)
            {
                return Values[key];
            }
        }
        #endregion
        #endregion
    }
}
