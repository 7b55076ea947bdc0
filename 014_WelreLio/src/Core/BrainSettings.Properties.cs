/*
 * Defines the settings object's defaults, its properties, and DecodeString, which produces the
 * fixed strings used across the class. The constructor sets the values that FromSettings then
 * overrides from stored records. Two properties are computed on read: NotesStyle falls back to
 * DefaultNotesStyle when empty, and PlexFontNameForDisplay can return null depending on the
 * platform.
 */
using System;

namespace WelreLio.Core
{
	public partial class BrainSettings
	{
		/// <summary>
		/// May hold null or an empty string. Only the NotesStyle getter hides that.
		/// </summary>
		private string notesStyle;

		/// <summary>
		/// Each instance gets its own BrainColors, so changing one object's colors never affects
		/// another.
		/// </summary>
		public BrainSettings()
		{
			PlexFontName = DefaultFontName;
			NotesStyle = DefaultNotesStyle;
			NotesCustomFontName = DefaultFontName;
			Colors = new BrainSettings.BrainColors();
			ThumbnailDate = DateTime.UtcNow;
			SortMethod = WelreLio.Core.Entities.ThoughtSortMethod.Type;
			Visibility = WelreLio.Core.Model.BrainVisibility.Private;
			EmbedLinkedWebPages = WelreLio.Core.Entities.EmbedWebPagesMode.Never;
			HideTagsInPlex = false;
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, because % binds tighter than ^, so
		/// each mask lies in 0 to 254. Only the first four key characters count, and any key
		/// shorter than four returns the input unchanged. For example, key "abcd" gives seed
		/// 97+98+99+100 = 394, so the masks are 394 % 255 = 139 for i = 0 and 401 % 255 = 146 for i
		/// = 1. XOR undoes itself, so applying the same key twice restores the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			if (key.Length < 4) return encoded;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public BrainSettings.BrainColors Colors { get; set; }

		public string PlexFontName { get; set; }

		/// <summary>
		/// Returns null only when PlexFontName equals one fixed DecodeString result and
		/// PlatformFeatures.UseSystemFont is true. Otherwise it returns PlexFontName unchanged.
		/// </summary>
		public string PlexFontNameForDisplay {
			get
			{
				if (PlexFontName == DecodeString("ßûÉÚÖÎ¨«®", "1ú\u008Aà¨÷=ÙG")
					&& PlatformFeatures.UseSystemFont)
				{
					return null;
				}

				return PlexFontName;
			}
		}

		public string NotesCustomFontName { get; set; }

		public string NotesStyle {
			get
			{
				// Because SaveToSettings reads this getter, an empty value is written as
				// DefaultNotesStyle, not as empty text.
				if (notesStyle == null || notesStyle == "")
				{
					return DefaultNotesStyle;
				}
				else
				{
					return notesStyle;
				}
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

		public WelreLio.Core.Entities.ThoughtSortMethod SortMethod { get; set; }

		public WelreLio.Core.Entities.WallpaperLocation WallpaperImageLocation { get; set; }

		public WelreLio.Core.Model.BrainVisibility Visibility { get; set; }

		public WelreLio.Core.Entities.EmbedWebPagesMode EmbedLinkedWebPages { get; set; }
	}
}
