/*
 * Converts between a BrainSettings object and a flat list of BrainSetting records for one brain.
 * Each record is found by the id that BrainSetting.GetSettingId derives from the brain id and the
 * key. ReadSetting calls its callback only when such a record exists, so FromSettings starts from
 * constructor defaults and overrides just what is stored. SaveToSettings works the other way
 * through WriteSetting, which adds missing records to the caller's list and changes a record only
 * when its text differs. All values are stored as text: colors as the text of ToArgb(), Guids and
 * enums through ToString, and booleans as one of two fixed DecodeString results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Core
{
	public partial class BrainSettings
	{
		/// <summary>
		/// A null setting, or a null Value, falls back to a fixed string from DecodeString.
		/// Whatever text remains goes through int.Parse, so a non-numeric or out-of-range stored
		/// value throws FormatException or OverflowException, and the exception propagates out of
		/// FromSettings.
		/// </summary>
		private static void ApplyColorSetting(BrainSettings brainSettings, WelreLio.Core.Model.BrainSettingKey key, WelreLio.Core.Model.BrainSetting setting)
		{
			string value = DecodeString("½", "Å\u00A0k»\u0092-");
			if (setting != null && setting.Value != null) value = setting.Value;

			brainSettings.Colors.SetColor(key, WelreLio.Graphics.ArgbColor.FromArgb(int.Parse(value)));
		}

		/// <summary>
		/// Never modifies the list. Each ReadSetting call sets a different property, so their order
		/// does not affect the result. Two records with the same id make SingleOrDefault throw,
		/// which aborts the whole load.
		/// </summary>
		public static BrainSettings FromSettings(List<WelreLio.Core.Model.BrainSetting> settings, Guid brainId)
		{
			var brainSettings = new BrainSettings();

			//colors
			foreach (var colorKey in ColorSettingKeys)
			{
				// The callback runs synchronously inside ReadSetting, so it always sees the
				// colorKey of the current iteration.
				ReadSetting(settings, brainId, colorKey, colorSetting =>
				{
					ApplyColorSetting(brainSettings, colorKey, colorSetting);
				});
			}

			//note colors
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background, colorSetting =>
			{
				ApplyColorSetting(brainSettings, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background, colorSetting);
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground, colorSetting =>
			{
				ApplyColorSetting(brainSettings, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground, colorSetting);
			});

			//standard settings
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Plex_Font_Name, setting =>
			{
				// Copied as is, including null. Unlike NotesStyle, PlexFontName has no fallback,
				// so a null stored value stays null.
				brainSettings.PlexFontName = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_CustomStyle, setting =>
			{
				// Plain string equality is ordinal and case-sensitive, so only an exact match
				// gives true. Any other text, including null, sets the flag to false rather than
				// leaving the constructor default in place.
				brainSettings.NotesCustomStyle = setting.Value == DecodeString("wxd}", "<FN2Ì");
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Web_OpenUrlsInSameTarget, setting =>
			{
				brainSettings.OpenUrlsInSameTarget = setting.Value == DecodeString("\u008Crrk", "ÎW\u0083O");
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Custom_Font_Name, setting =>
			{
				brainSettings.NotesCustomFontName = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Style, setting =>
			{
				// Stored null or empty text is kept in the backing field, but the NotesStyle
				// getter turns it back into DefaultNotesStyle.
				brainSettings.NotesStyle = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Markdown_Notes_Style, setting =>
			{
				brainSettings.MarkdownNotesStyle = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.BrainName, setting =>
			{
				brainSettings.BrainName = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.MinimumVersionRecommended, setting =>
			{
				brainSettings.MinimumVersionRecommended = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.MinimumVersionRequired, setting =>
			{
				brainSettings.MinimumVersionRequired = setting.Value;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.HomeThoughtId, setting =>
			{
				Guid homeThoughtIdTemp;
				// If the text does not parse, HomeThoughtId keeps whatever the constructor left,
				// because TryParse's out value is discarded.
				if (Guid.TryParse(setting.Value, out homeThoughtIdTemp))
				{
					brainSettings.HomeThoughtId = homeThoughtIdTemp;
				}
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.ThumbnailDate, setting =>
			{
				DateTime thumbnailDate;
				// DateTime.TryParse uses the current culture. ToUniversalTime treats a parsed
				// value of Unspecified kind as local time. On failure the property keeps the
				// DateTime.UtcNow set by the constructor.
				if (DateTime.TryParse(setting.Value, out thumbnailDate))
				{
					brainSettings.ThumbnailDate = thumbnailDate.ToUniversalTime();
				}
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.HideTagsInPlex, setting =>
			{
				brainSettings.HideTagsInPlex = setting.Value == DecodeString("", "\"%ÌØ\u0098}fÕ<") ? true : false;
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.ThoughtSortMethod, setting =>
			{
				WelreLio.Core.Entities.ThoughtSortMethod sortMethod;
				// This generic Enum.TryParse overload is case-sensitive. It also accepts numeric
				// text, including numbers that match no named member. The same pattern is used for
				// the three enum settings below, and on failure each property keeps its
				// constructor value.
				if (Enum.TryParse<WelreLio.Core.Entities.ThoughtSortMethod>(setting.Value, out sortMethod))
				{
					brainSettings.SortMethod = sortMethod;
				}
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.WallpaperImageLocation, setting =>
			{
				WelreLio.Core.Entities.WallpaperLocation wallpaperType;
				if (Enum.TryParse<WelreLio.Core.Entities.WallpaperLocation>(setting.Value, out wallpaperType))
				{
					brainSettings.WallpaperImageLocation = wallpaperType;
				}
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Visibility, setting =>
			{
				WelreLio.Core.Model.BrainVisibility visibility;
				if (Enum.TryParse<WelreLio.Core.Model.BrainVisibility>(setting.Value, out visibility))
				{
					brainSettings.Visibility = visibility;
				}
			});
			ReadSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.EmbedLinkedWebPages, setting =>
			{
				WelreLio.Core.Entities.EmbedWebPagesMode embedWeb;
				if (Enum.TryParse<WelreLio.Core.Entities.EmbedWebPagesMode>(setting.Value, out embedWeb))
				{
					brainSettings.EmbedLinkedWebPages = embedWeb;
				}
			});

			// Every property without a matching, parseable record still holds its constructor
			// value.
			return brainSettings;
		}

		/// <summary>
		/// Changes the caller's list in place. It writes every key, even values still at their
		/// defaults, so afterwards the list holds one record per handled key for this brainId. To
		/// reload the data, FromSettings must be passed the same brainId.
		/// </summary>
		public static void SaveToSettings(List<WelreLio.Core.Model.BrainSetting> settings, BrainSettings brainSettings, Guid brainId)
		{
			foreach (var colorKey in ColorSettingKeys)
			{
				// Colors are written as the text of ToArgb(), and ApplyColorSetting reads them
				// back with int.Parse.
				WriteSetting(settings, brainId, colorKey, brainSettings.Colors.GetColor(colorKey).ToArgb().ToString());
			}

			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background, brainSettings.Colors.GetColor(WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground, brainSettings.Colors.GetColor(WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());

			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Plex_Font_Name, brainSettings.PlexFontName);
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Custom_Font_Name, brainSettings.NotesCustomFontName);

			// Each boolean is stored as one of two fixed DecodeString results. FromSettings reads
			// true only when the stored text equals the string its own comparison uses.
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_CustomStyle, (brainSettings.NotesCustomStyle ? DecodeString("\ròòë", "") : DecodeString("õûÍÛÊ", "\u001A\u0014¬¸c×5ÔV")));
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Web_OpenUrlsInSameTarget, (brainSettings.OpenUrlsInSameTarget ? DecodeString("-\u0012\u0012\u000B", "\u0007(ê?7Æ\"") : DecodeString("", "¹4)ÖÎD")));

			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Notes_Style, brainSettings.NotesStyle);
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Markdown_Notes_Style, brainSettings.MarkdownNotesStyle);

			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.BrainName, brainSettings.BrainName);
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.MinimumVersionRecommended, brainSettings.MinimumVersionRecommended);
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.MinimumVersionRequired, brainSettings.MinimumVersionRequired);

			// Guid.ToString() uses the standard hyphenated format, which Guid.TryParse in
			// FromSettings accepts.
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.HomeThoughtId, brainSettings.HomeThoughtId.ToString());
			// The text format comes from DateFormatting.ToStorageString. FromSettings reads it
			// back with DateTime.TryParse and converts the result to UTC.
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.ThumbnailDate, WelreLio.Common.DateFormatting.ToStorageString(brainSettings.ThumbnailDate));

			// Enums are stored by member name, which the Enum.TryParse calls in FromSettings read
			// back. A value with no named member is written as its number.
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.ThoughtSortMethod, brainSettings.SortMethod.ToString());
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.WallpaperImageLocation, brainSettings.WallpaperImageLocation.ToString());
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.HideTagsInPlex, (brainSettings.HideTagsInPlex ? DecodeString("TU[P", "÷[ci_Ö") : DecodeString("É×Ñ·®", "7\u000B#JþÏï3ý¬\u0002")));
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.Visibility, brainSettings.Visibility.ToString());
			WriteSetting(settings, brainId, WelreLio.Core.Model.BrainSettingKey.EmbedLinkedWebPages, brainSettings.EmbedLinkedWebPages.ToString());
		}

		/// <summary>
		/// Scans the whole list once per key, so a full load costs about the number of keys times
		/// the list length. SingleOrDefault returns null when nothing matches, which skips the
		/// callback, and throws InvalidOperationException when more than one record matches.
		/// </summary>
		private static void ReadSetting(List<WelreLio.Core.Model.BrainSetting> settings, Guid brainId, WelreLio.Core.Model.BrainSettingKey key, Action<WelreLio.Core.Model.BrainSetting> apply)
		{
			var keyId = WelreLio.Core.Model.BrainSetting.GetSettingId(brainId, key);
			var setting = settings.SingleOrDefault(candidate => candidate.Id == keyId);
			if (setting != null)
			{
				apply(setting);
			}
		}

		/// <summary>
		/// Like ReadSetting, this throws if more than one record has the computed id. A missing
		/// record is created and appended, so the list grows only on the first save of each key.
		/// </summary>
		private static void WriteSetting(List<WelreLio.Core.Model.BrainSetting> settings, Guid brainId, WelreLio.Core.Model.BrainSettingKey key, string value)
		{
			var keyId = WelreLio.Core.Model.BrainSetting.GetSettingId(brainId, key);
			var setting = settings.SingleOrDefault(candidate => candidate.Id == keyId);
			if (setting == null)
			{
				setting = WelreLio.Core.Model.BrainSetting.Create(brainId, key);
				settings.Add(setting);
			}
			// Uses ordinal string equality. When the text is unchanged, the modification time and
			// both sync ids stay as they are, so saving identical settings leaves every existing
			// record's text, timestamp and sync ids unchanged.
			if (value != setting.Value)
			{
				setting.Value = value;
				setting.ModificationDateTime = DateTime.UtcNow;
				setting.SyncReceivedId = null;
				setting.SyncSentId = null;
			}
		}
	}
}
