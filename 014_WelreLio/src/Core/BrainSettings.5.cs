/*
 * Maps a brain's display and behaviour options between a flat list of keyed Setting records and a
 * typed BrainSettings object. Load starts from constructor defaults and hands the instance to
 * Apply, which looks up each known key with FindSetting and parses the record's text into the
 * matching property or color. A missing record, or most unparsable typed values, leaves the
 * property as it was. Save goes the other way, turning each property into text and writing it
 * through SetSetting, which adds absent records and stamps changed ones. Colors live in the nested
 * ColorScheme dictionary keyed by BrainSettingKey, and a private XOR routine yields several string
 * constants used in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Drawing;
using WelreLio.Utilities;

namespace WelreLio.Core
{
	public class BrainSettings
	{
		/// <summary>
		/// Backing field for NotesStyle, kept apart so the getter can substitute the default while
		/// the stored value stays null or empty.
		/// </summary>
		private string _notesStyle;

		#region Constructor

		/// <summary>
		/// Sets the values a brain has before Apply overlays stored records.
		/// WallpaperImageLocation, NotesCustomStyle, WebOpenUrlsInSameTarget and the string
		/// properties are not assigned here, so they start at their type defaults.
		/// </summary>
		public BrainSettings()
		{
			PlexFontName = DefaultPlexFontName;
			NotesStyle = DefaultNotesStyle;
			NotesCustomFontName = DefaultPlexFontName;
			// Each instance gets its own ColorScheme, already seeded with every color by the
			// ColorScheme constructor, so LoadColor and Save can index it directly.
			PlexColors = new ColorScheme();
			ThumbnailDate = DateTime.UtcNow;
			ThoughtSortMethod = ThoughtSortMethodEnum.Type;
			Visibility = VisibilityEnum.Private;
			EmbedLinkedWebPages = EmbedLinkedWebPagesEnum.Never;
			HideTagsInPlex = false;
			ShowPlex = true;
			PlexLocation = PlexLocationEnum.Auto;
			PlexSize = PlexSizeEnum.Medium;
			PlexFontSize = PlexFontSizeEnum.Medium;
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
		/// The initializer runs after the parameterless constructor, so any property not listed
		/// here takes the constructor's value (or its type default) rather than the source's.
		/// PlexColors is a class reference, so the clone and the source share one ColorScheme and a
		/// color set on either shows in both. _notesStyle is copied raw, so an empty style stays
		/// empty in the clone while its getter still reports the default.
		/// </summary>
		public BrainSettings Clone()
		{
			return new BrainSettings
			{
				PlexFontName = PlexFontName,
				_notesStyle = _notesStyle,
				NotesCustomFontName = NotesCustomFontName,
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

		#endregion

		#region Properties

		public ColorScheme PlexColors { get; set; }

		public string PlexFontName { get; set; }

		/// <summary>
		/// Returns null instead of the name only when PlexFontName equals a decoded constant and
		/// Platform.OmitDefaultFontName is set. In every other case it returns PlexFontName
		/// unchanged, including null.
		/// </summary>
		public string EffectivePlexFontName
		{
			get
			{
				if (PlexFontName == DecodeString("", "½#¼G8ÂEMc") && Platform.OmitDefaultFontName)
				{
					return null;
				}

				return PlexFontName;
			}
		}

		public string NotesCustomFontName { get; set; }

		/// <summary>
		/// Never returns null or empty: either case yields DefaultNotesStyle. Save reads through
		/// this getter, so an unset style is written out as the default text.
		/// </summary>
		public string NotesStyle
		{
			get
			{
				if (_notesStyle == null || _notesStyle == "")
				{
					return DefaultNotesStyle;
				}

				return _notesStyle;
			}
			set => _notesStyle = value;
		}

		public string MarkdownNotesStyle { get; set; }

		public bool NotesCustomStyle { get; set; }

		public bool WebOpenUrlsInSameTarget { get; set; }

		public string BrainName { get; set; }

		public string MinimumVersionRecommended { get; set; }

		public string MinimumVersionRequired { get; set; }

		public Guid HomeThoughtId { get; set; }

		public DateTime ThumbnailDate { get; set; }

		public bool HideTagsInPlex { get; set; }

		public ThoughtSortMethodEnum ThoughtSortMethod { get; set; }

		public WallpaperImageLocationEnum WallpaperImageLocation { get; set; }

		public VisibilityEnum Visibility { get; set; }

		public EmbedLinkedWebPagesEnum EmbedLinkedWebPages { get; set; }

		public bool ShowPlex { get; set; }

		public PlexLocationEnum PlexLocation { get; set; }

		public PlexSizeEnum PlexSize { get; set; }

		public PlexFontSizeEnum PlexFontSize { get; set; }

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

		#endregion

		#region Private Methods

		/// <summary>
		/// Reverses a simple XOR mask; because XOR undoes itself, the same routine also produces
		/// the encoded form. Only the first four characters of key matter, so key must hold at
		/// least four, or key[3] throws IndexOutOfRangeException. An empty encoded string skips the
		/// loop.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			// The sum of four chars is an int; the cast to char keeps it modulo 65536.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the mask is (seed + 7i) mod 255, always 0 to 254, and
				// only the low eight bits of each char change. For example a seed of 300 gives
				// mask 45 at i = 0 and 52 at i = 1.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Reads a stored color as decimal ARGB text. When the setting or its value is null it
		/// falls back to a decoded default text, and any text int.TryParse rejects becomes argb 0.
		/// The result replaces the entry for key in the target's existing ColorScheme.
		/// </summary>
		private static void LoadColor(BrainSettings target, BrainSettingKey key, Setting setting)
		{
			var text = DecodeString("û", "8É·\u0012Ñ");
			if (setting != null && setting.Value != null)
			{
				text = setting.Value;
			}

			int argb;
			if (!int.TryParse(text, out argb)) argb = 0;

			target.PlexColors.SetColor(key, TheColor.FromArgb(argb));
		}

		/// <summary>
		/// Runs action only when a record with the computed id exists, so an absent key leaves the
		/// target untouched. SingleOrDefault throws InvalidOperationException if two records share
		/// that id. Each call scans the whole list.
		/// </summary>
		private static void FindSetting(List<Setting> settings, Guid brainId, BrainSettingKey key, Action<Setting> action)
		{
			var settingId = Setting.GetId(brainId, key);

			var setting = settings.SingleOrDefault(candidate => candidate.Id == settingId);
			if (setting != null)
			{
				action.Invoke(setting);
			}
		}

		/// <summary>
		/// Writes one record in place in the caller's list. A missing record is created and
		/// appended first. Only a value that actually differs updates the modification time and
		/// clears both sync ids, so saving unchanged settings does not mark them for sync again.
		/// </summary>
		private static void SetSetting(List<Setting> settings, Guid brainId, BrainSettingKey key, string value)
		{
			var settingId = Setting.GetId(brainId, key);
			var setting = settings.SingleOrDefault(candidate => candidate.Id == settingId);
			if (setting == null)
			{
				setting = Setting.Create(brainId, key);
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

		#endregion

		#region Load and Save

		/// <summary>
		/// Load always yields a full object: constructor defaults for every key that has no stored
		/// record.
		/// </summary>
		public static BrainSettings Load(List<Setting> settings, Guid brainId)
		{
			var brainSettings = new BrainSettings();
			Apply(brainSettings, settings, brainId);
			return brainSettings;
		}

		/// <summary>
		/// Apply overlays stored values onto an existing object rather than resetting it, so a
		/// property whose record is missing keeps whatever target already held.
		/// </summary>
		public static void Apply(BrainSettings target, List<Setting> settings, Guid brainId)
		{
			// Only keys in ColorKeys plus the two notes colors are read from storage. The other
			// ColorScheme entries keep their constructor colors.
			foreach (var key in ColorKeys)
			{
				FindSetting(settings, brainId, key, setting => LoadColor(target, key, setting));
			}

			FindSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, setting => LoadColor(target, BrainSettingKey.Notes_Color_Background, setting));
			FindSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, setting => LoadColor(target, BrainSettingKey.Notes_Color_Foreground, setting));
			FindSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, setting => target.PlexFontName = setting.Value);
			// Boolean records compare the stored text with a decoded constant using ordinal,
			// case-sensitive equality. Any other text, including null, sets the property to false
			// rather than leaving it unchanged.
			FindSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, setting => target.NotesCustomStyle = setting.Value == DecodeString("åêêÃ", ""));
			FindSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, setting => target.WebOpenUrlsInSameTarget = setting.Value == DecodeString("\u0004\u0005\u000Bà", ""));
			FindSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, setting => target.NotesCustomFontName = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.Notes_Style, setting => target.NotesStyle = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, setting => target.MarkdownNotesStyle = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.BrainName, setting => target.BrainName = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, setting => target.MinimumVersionRecommended = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, setting => target.MinimumVersionRequired = setting.Value);
			FindSetting(settings, brainId, BrainSettingKey.HomeThoughtId, setting =>
			{
				Guid homeThoughtId;
				// An unparsable id leaves HomeThoughtId at its previous value, Guid.Empty for a
				// fresh object. Save writes Guid.ToString(), whose default format Guid.TryParse
				// accepts.
				if (Guid.TryParse(setting.Value, out homeThoughtId))
				{
					target.HomeThoughtId = homeThoughtId;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.ThumbnailDate, setting =>
			{
				DateTime thumbnailDate;
				// DateTime.TryParse honours an offset or Z suffix if present. Text without one
				// parses with an unspecified kind, which ToUniversalTime treats as local time
				// before converting.
				if (DateTime.TryParse(setting.Value, out thumbnailDate))
				{
					target.ThumbnailDate = thumbnailDate.ToUniversalTime();
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, setting => target.HideTagsInPlex = setting.Value == DecodeString("\u000Bôøñ", "\u0082>º\u0004¦__Ye"));
			FindSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, setting =>
			{
				ThoughtSortMethodEnum sortMethod;
				// Enum.TryParse here is case-sensitive and also accepts numeric text, including
				// numbers that name no member. On failure the property keeps its current value,
				// and the same holds for each enum below.
				if (Enum.TryParse(setting.Value, out sortMethod))
				{
					target.ThoughtSortMethod = sortMethod;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, setting =>
			{
				WallpaperImageLocationEnum wallpaperImageLocation;
				if (Enum.TryParse(setting.Value, out wallpaperImageLocation))
				{
					target.WallpaperImageLocation = wallpaperImageLocation;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.Visibility, setting =>
			{
				VisibilityEnum visibility;
				if (Enum.TryParse(setting.Value, out visibility))
				{
					target.Visibility = visibility;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, setting =>
			{
				EmbedLinkedWebPagesEnum embedLinkedWebPages;
				if (Enum.TryParse(setting.Value, out embedLinkedWebPages))
				{
					target.EmbedLinkedWebPages = embedLinkedWebPages;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.Show_Plex, setting => target.ShowPlex = setting.Value == DecodeString("\u000C\róè", ""));
			FindSetting(settings, brainId, BrainSettingKey.Plex_Location, setting =>
			{
				PlexLocationEnum plexLocation;
				if (Enum.TryParse(setting.Value, out plexLocation))
				{
					target.PlexLocation = plexLocation;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.Plex_Font_Size, setting =>
			{
				PlexFontSizeEnum plexFontSize;
				if (Enum.TryParse(setting.Value, out plexFontSize))
				{
					target.PlexFontSize = plexFontSize;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.Plex_Size, setting =>
			{
				PlexSizeEnum plexSize;
				if (Enum.TryParse(setting.Value, out plexSize))
				{
					target.PlexSize = plexSize;
				}
			});
			FindSetting(settings, brainId, BrainSettingKey.Show_Report, setting => target.ShowReport = setting.Value == DecodeString("wxd}", "DCJ1î\u009BiÌ´m#"));
			FindSetting(settings, brainId, BrainSettingKey.Force_Layout, setting => target.ForceLayout = setting.Value == DecodeString("Í²²«", "G$¬¡ð\u0093"));
			FindSetting(settings, brainId, BrainSettingKey.Straight_Links, setting => target.StraightLinks = setting.Value == DecodeString("±¾¦¿", "ë\u00AD_Ìó\u0012ø\u009E\u001Bô¨§X&!x1"));
			FindSetting(settings, brainId, BrainSettingKey.Backimator, setting => target.Backimator = setting.Value == DecodeString("", ""));
			FindSetting(settings, brainId, BrainSettingKey.Public_Search, setting => target.PublicSearch = setting.Value == DecodeString("ÛÄÈ¡", "Z\u0016]áÛ"));
			FindSetting(settings, brainId, BrainSettingKey.Other_Brains_Search, setting => target.OtherBrainsSearch = setting.Value == DecodeString("ôõûð", "èj¿mÂ\u008AÚ"));
			FindSetting(settings, brainId, BrainSettingKey.Gather_Thoughts, setting => target.GatherThoughts = setting.Value == DecodeString("ÿàìÅ", "\u001Bu\u001CÞûN\u0015£"));
			// Unlike the TryParse branches, float.Parse throws FormatException on malformed text
			// and ArgumentNullException on a null value, aborting the rest of Apply. It uses the
			// current culture, as does the ToString call in Save.
			FindSetting(settings, brainId, BrainSettingKey.Animation_Speed, setting => target.AnimationSpeed = float.Parse(setting.Value));
			FindSetting(settings, brainId, BrainSettingKey.Hero_Images, setting => target.HeroImages = setting.Value == DecodeString("øáïÄ", "\u0099ä<Ñ»_"));
			FindSetting(settings, brainId, BrainSettingKey.Wander_Delay, setting => target.WanderDelay = float.Parse(setting.Value));
		}

		/// <summary>
		/// Writes every listed property back into the caller's list through SetSetting, so records
		/// for other keys are left as they are.
		/// </summary>
		public static void Save(List<Setting> settings, BrainSettings source, Guid brainId)
		{
			// The loop variable is a key, not a record. GetColor indexes the dictionary directly
			// and throws KeyNotFoundException if the scheme lacks the entry, which the ColorScheme
			// constructor's seeding prevents for these keys.
			foreach (var setting in ColorKeys)
			{
				SetSetting(settings, brainId, setting, source.PlexColors.GetColor(setting).ToArgb().ToString());
			}

			SetSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, source.PlexColors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
			SetSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, source.PlexColors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());
			SetSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, source.PlexFontName);
			SetSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, source.NotesCustomFontName);
			// A true flag is written as "1", a false one as a decoded constant. Apply decides true
			// by matching its own decoded constant, not "1".
			SetSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, source.NotesCustomStyle ? "1" : DecodeString("¤¨¼¤»", "\u0002;:K\u000C"));
			SetSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, source.WebOpenUrlsInSameTarget ? "1" : DecodeString("\u001Dãåãò", "À\u0092z\u00ADàÕ"));
			SetSetting(settings, brainId, BrainSettingKey.Notes_Style, source.NotesStyle);
			SetSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, source.MarkdownNotesStyle);
			SetSetting(settings, brainId, BrainSettingKey.BrainName, source.BrainName);
			SetSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, source.MinimumVersionRecommended);
			SetSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, source.MinimumVersionRequired);
			SetSetting(settings, brainId, BrainSettingKey.HomeThoughtId, source.HomeThoughtId.ToString());
			// DateTimeHelper.ToIsoString provides the text that Apply later reads with
			// DateTime.TryParse and converts to UTC.
			SetSetting(settings, brainId, BrainSettingKey.ThumbnailDate, DateTimeHelper.ToIsoString(source.ThumbnailDate));
			SetSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, source.ThoughtSortMethod.ToString());
			SetSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, source.WallpaperImageLocation.ToString());
			// Both branches write decoded constants. Apply reads this key as true only when the
			// text equals its own decoded constant.
			SetSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, source.HideTagsInPlex ? DecodeString("Q^F_", "\u0085\u001C+X") : DecodeString(")71\u0017\u000E", "ËûI>\u0098\u0007\u009B¦B(5EVã"));
			SetSetting(settings, brainId, BrainSettingKey.Visibility, source.Visibility.ToString());
			SetSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, source.EmbedLinkedWebPages.ToString());
			// From here on, booleans are written with bool.ToString, which yields "True" or
			// "False". Apply compares against decoded constants.
			SetSetting(settings, brainId, BrainSettingKey.Show_Plex, source.ShowPlex.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Plex_Location, source.PlexLocation.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Plex_Size, source.PlexSize.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Show_Report, source.ShowReport.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Force_Layout, source.ForceLayout.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Straight_Links, source.StraightLinks.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Backimator, source.Backimator.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Public_Search, source.PublicSearch.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Other_Brains_Search, source.OtherBrainsSearch.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Gather_Thoughts, source.GatherThoughts.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Animation_Speed, source.AnimationSpeed.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Wander_Delay, source.WanderDelay.ToString());
			SetSetting(settings, brainId, BrainSettingKey.Hero_Images, source.HeroImages.ToString());
		}

		#endregion

		/// <summary>
		/// Static fields initialise in textual order before the first instance exists, so the
		/// constructor can read both defaults.
		/// </summary>
		public static readonly string DefaultPlexFontName = DecodeString("\u000EiQ]#<<#w", "Ø;÷\u001Aé\u0012");

		public static readonly string DefaultNotesStyle = DecodeString("!\u001C\u001Eäúá", "QÒ§\u00A0,\u0012Öñ");

		/// <summary>
		/// The plex colors that Apply and Save move through storage, in this order. Adding a key
		/// here also requires ColorScheme to seed it, or Save throws.
		/// </summary>
		public static readonly BrainSettingKey[] ColorKeys = new[]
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

		#region Plex

		/// <summary>
		/// Holds colors in one dictionary keyed by BrainSettingKey. The named properties are views
		/// onto that dictionary, so setting a property and calling SetColor with its key change the
		/// same entry.
		/// </summary>
		public class ColorScheme
		{
			/// <summary>
			/// Public and mutable. Removing an entry makes the matching property getter and
			/// GetColor throw KeyNotFoundException.
			/// </summary>
			public Dictionary<BrainSettingKey, TheColor> Colors =
				new Dictionary<BrainSettingKey, TheColor>();

			/// <summary>
			/// Seeds every named color through its setter, which is what makes the indexing getters
			/// and Save's GetColor calls safe to use on a fresh scheme. The hex literals are laid
			/// out as alpha, red, green, blue, all with full alpha.
			/// </summary>
			public ColorScheme()
			{
				BackgroundCenter = TheColor.FromArgb(0xFFFFFFFF);
				BackgroundTopBottom = TheColor.FromArgb(0xFFDBF1FF);
				ThoughtText = TheColor.FromArgb(0xFF000000);
				ThoughtActiveOutline = TheColor.FromArgb(0xFF009933);
				ThoughtHighlightOutline = TheColor.FromArgb(0xFF03CB2C);
				GateNormal = TheColor.FromArgb(0xFF00ADE9);
				GateHighlighted = TheColor.FromArgb(0xFF03CB2C);
				LinkNormal = TheColor.FromArgb(0xFF3EBEE6);
				LinkHighlighted = TheColor.FromArgb(0xFF000066);
				ThoughtActiveRotatingIndicator = TheColor.FromArgb(0xFF8EB8ED);
				ThoughtFocusedResizeCircle = TheColor.FromArgb(0xFF8EB8ED);
				ScrollBarFill = TheColor.FromArgb(0xFF0082A8);
				ScrollBarOutline = TheColor.FromArgb(0xFF0082A8);
				ScrollBarHighlighted = TheColor.FromArgb(0xFF03CB2C);
				ThoughtSelectionOutline = TheColor.FromArgb(0xFF0000FF);
				ThoughtTextShadow = TheColor.FromArgb(0xFFCCCCCC);
				ThoughtBackground = TheColor.FromArgb(0xFFFFFFFF);
				NotesForeground = TheColor.FromArgb(0xFF000000);
				NotesBackground = TheColor.FromArgb(0xFFFFFFFF);
			}

			public TheColor BackgroundCenter
			{
				get => Colors[BrainSettingKey.Plex_Color_BackgroundCenter];
				set => Colors[BrainSettingKey.Plex_Color_BackgroundCenter] = value;
			}

			public TheColor BackgroundTopBottom
			{
				get => Colors[BrainSettingKey.Plex_Color_BackgroundTopBottom];
				set => Colors[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value;
			}

			/// <summary>
			/// Derived rather than stored, so it has no key and is never saved. Each channel is the
			/// integer mean of the two backgrounds, truncated. With the defaults, red (255 + 219) /
			/// 2 = 237, green (255 + 241) / 2 = 248 and blue (255 + 255) / 2 = 255.
			/// </summary>
			public TheColor BackgroundMiddle
			{
				get
				{
					var red = (BackgroundCenter.R + BackgroundTopBottom.R) / 2;
					var green = (BackgroundCenter.G + BackgroundTopBottom.G) / 2;
					var blue = (BackgroundCenter.B + BackgroundTopBottom.B) / 2;

					return TheColor.FromArgb(red, green, blue);
				}
			}

			public TheColor ThoughtText
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtText];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtText] = value;
			}

			public TheColor ThoughtActiveOutline
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtActiveOutline];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value;
			}

			public TheColor ThoughtHighlightOutline
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtHighlightOutline];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value;
			}

			public TheColor GateNormal
			{
				get => Colors[BrainSettingKey.Plex_Color_GateNormal];
				set => Colors[BrainSettingKey.Plex_Color_GateNormal] = value;
			}

			public TheColor GateHighlighted
			{
				get => Colors[BrainSettingKey.Plex_Color_GateHighlighted];
				set => Colors[BrainSettingKey.Plex_Color_GateHighlighted] = value;
			}

			public TheColor LinkNormal
			{
				get => Colors[BrainSettingKey.Plex_Color_LinkNormal];
				set => Colors[BrainSettingKey.Plex_Color_LinkNormal] = value;
			}

			public TheColor LinkHighlighted
			{
				get => Colors[BrainSettingKey.Plex_Color_LinkHighlighted];
				set => Colors[BrainSettingKey.Plex_Color_LinkHighlighted] = value;
			}

			public TheColor ThoughtActiveRotatingIndicator
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value;
			}

			public TheColor ThoughtFocusedResizeCircle
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value;
			}

			public TheColor ScrollBarFill
			{
				get => Colors[BrainSettingKey.Plex_Color_ScrollBarFill];
				set => Colors[BrainSettingKey.Plex_Color_ScrollBarFill] = value;
			}

			public TheColor ScrollBarOutline
			{
				get => Colors[BrainSettingKey.Plex_Color_ScrollBarOutline];
				set => Colors[BrainSettingKey.Plex_Color_ScrollBarOutline] = value;
			}

			public TheColor ScrollBarHighlighted
			{
				get => Colors[BrainSettingKey.Plex_Color_ScrollBarHighlighted];
				set => Colors[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value;
			}

			public TheColor ThoughtSelectionOutline
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtSelectionOutline];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value;
			}

			public TheColor ThoughtTextShadow
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtTextShadow];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value;
			}

			public TheColor ThoughtBackground
			{
				get => Colors[BrainSettingKey.Plex_Color_ThoughtBackground];
				set => Colors[BrainSettingKey.Plex_Color_ThoughtBackground] = value;
			}

			public TheColor NotesBackground
			{
				get => Colors[BrainSettingKey.Notes_Color_Background];
				set => Colors[BrainSettingKey.Notes_Color_Background] = value;
			}

			public TheColor NotesForeground
			{
				get => Colors[BrainSettingKey.Notes_Color_Foreground];
				set => Colors[BrainSettingKey.Notes_Color_Foreground] = value;
			}

			/// <summary>
			/// Adds the key if absent or replaces its color, so unlike GetColor it never throws for
			/// a missing key.
			/// </summary>
			public void SetColor(BrainSettingKey key, TheColor color)
			{
				Colors[key] = color;
			}

			/// <summary>
			/// Throws KeyNotFoundException for any key the scheme was not seeded with or later
			/// given through SetColor.
			/// </summary>
			public TheColor GetColor(BrainSettingKey key)
			{
				return Colors[key];
			}
		}

		#endregion
	}
}
