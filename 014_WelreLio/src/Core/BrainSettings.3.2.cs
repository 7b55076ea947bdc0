/*
 * Writes a BrainSettings object back into a brain's flat list of BrainSetting records, one record
 * per BrainSettingKey, with every value turned into a string. Save pushes each property through
 * SetSetting. SetSetting finds the record by the id built from brain id and key, adds one when
 * none exists, and touches the value, modification time and sync ids only when the string changes.
 * ApplySetting does the matching lookup for Load and runs its callback only on a found record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Utilities;

namespace WelreLio.Core
{
	public partial class BrainSettings
	{
	    /// <summary>
	    /// The list is changed in place and nothing is removed, so keys that Save does not write
	    /// keep their existing records. Colors come from GetColor, which throws if the dictionary
	    /// lacks a key, though a ColorSettings built by its own constructor holds every key read
	    /// here.
	    /// </summary>
	    public static void Save(List<BrainSetting> settings, BrainSettings brainSettings, Guid brainId)
	    {
	        foreach (var key in PlexColorKeys)
	        {
	            // Colors are stored as the string form of ToArgb so that LoadColor can read them
	            // back with int.Parse.
	            SetSetting(settings, brainId, key, brainSettings.Colors.GetColor(key).ToArgb().ToString());
	        }

	        SetSetting(settings, brainId, BrainSettingKey.Notes_Color_Background, brainSettings.Colors.GetColor(BrainSettingKey.Notes_Color_Background).ToArgb().ToString());
	        SetSetting(settings, brainId, BrainSettingKey.Notes_Color_Foreground, brainSettings.Colors.GetColor(BrainSettingKey.Notes_Color_Foreground).ToArgb().ToString());
	        SetSetting(settings, brainId, BrainSettingKey.Plex_Font_Name, brainSettings.PlexFontName);
	        SetSetting(settings, brainId, BrainSettingKey.Notes_Custom_Font_Name, brainSettings.NotesCustomFontName);
	        // Booleans are stored as one of two fixed strings; Load treats a record as true only
	        // when its value equals its decoded constant exactly.
	        SetSetting(settings, brainId, BrainSettingKey.Notes_CustomStyle, brainSettings.UseCustomNotesStyle ? Decode("µºº³", "lEÄK\u0003ÔJë·\u0099Ï") : @"");
	        SetSetting(settings, brainId, BrainSettingKey.Web_OpenUrlsInSameTarget, brainSettings.OpenUrlsInSameTarget ? Decode("ÚÇÉ¦", "\u0018Äçé\rã") : Decode("ÄÈÜÄÛ", "D\u0008ø]\u0012zLÅÍ"));
	        SetSetting(settings, brainId, BrainSettingKey.Notes_Style, brainSettings.NotesStyle);
	        SetSetting(settings, brainId, BrainSettingKey.Markdown_Notes_Style, brainSettings.MarkdownNotesStyle);
	        SetSetting(settings, brainId, BrainSettingKey.BrainName, brainSettings.BrainName);
	        SetSetting(settings, brainId, BrainSettingKey.MinimumVersionRecommended, brainSettings.MinimumVersionRecommended);
	        SetSetting(settings, brainId, BrainSettingKey.MinimumVersionRequired, brainSettings.MinimumVersionRequired);
	        SetSetting(settings, brainId, BrainSettingKey.HomeThoughtId, brainSettings.HomeThoughtId.ToString());
	        SetSetting(settings, brainId, BrainSettingKey.ThumbnailDate, DateTimeHelper.ToStorageString(brainSettings.ThumbnailDate));
	        // Enums are stored by name through ToString, which Load reads back with Enum.TryParse.
	        SetSetting(settings, brainId, BrainSettingKey.ThoughtSortMethod, brainSettings.SortMethod.ToString());
	        SetSetting(settings, brainId, BrainSettingKey.WallpaperImageLocation, brainSettings.WallpaperLocation.ToString());
	        SetSetting(settings, brainId, BrainSettingKey.HideTagsInPlex, brainSettings.HideTagsInPlex ? Decode("kTXQ", "´^½NÏm\u001D[\u00940;í") : Decode("Ù§¡§¾", "2´]{4"));
	        SetSetting(settings, brainId, BrainSettingKey.Visibility, brainSettings.Visibility.ToString());
	        SetSetting(settings, brainId, BrainSettingKey.EmbedLinkedWebPages, brainSettings.EmbedLinkedWebPages.ToString());

	    }

	    /// <summary>
	    /// Looks up the record for this brain and key and calls apply on it; with no record nothing
	    /// happens, so the caller's default stays. SingleOrDefault throws InvalidOperationException
	    /// when two records share the id.
	    /// </summary>
	    private static void ApplySetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, Action<BrainSetting> apply)
	    {
	        var id = BrainSetting.CreateId(brainId, key);
	        var c = settings.SingleOrDefault(setting => setting.Id == id);
	        if (c != null)
	            apply(c);
	    }

	    private static void SetSetting(List<BrainSetting> settings, Guid brainId, BrainSettingKey key, string value)
	    {
	        var id = BrainSetting.CreateId(brainId, key);
	        var c = settings.SingleOrDefault(setting => setting.Id == id);
	        if (c == null)
	        {
	            c = BrainSetting.Create(brainId, key);
	            settings.Add(c);
	        }

	        // Comparing first means an unchanged value keeps its old modification time and sync
	        // ids, so a full Save marks only the records whose strings differ; a real change
	        // stamps UTC now and clears both sync ids.
	        if (value != c.Value)
	        {
	            c.Value = value;
	            c.ModificationDateTime = DateTime.UtcNow;
	            c.SyncReceivedId = null;
	            c.SyncSentId = null;
	        }
	    }
	}
}
