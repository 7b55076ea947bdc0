/*
 * Keeps a brain's colors in one dictionary keyed by BrainSettingKey, with each named property
 * reading or writing a single entry, so the properties, SetColor and GetColor all share the same
 * storage. The constructor seeds nineteen entries, which covers every key in PlexColorKeys plus
 * the two notes colors that Save reads. Reading a key that was never set throws
 * KeyNotFoundException, while writing one adds or replaces it.
 */
using System;
using System.Collections.Generic;
using WelreLio.Graphics;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
	public partial class BrainSettings {
		public class ColorSettings
		{        
			/// <summary>
			/// Public and mutable, so outside code can add or remove entries; removing a seeded key
			/// makes its property getter and GetColor throw.
			/// </summary>
			public Dictionary<BrainSettingKey, ArgbColor> Values = new Dictionary<BrainSettingKey, ArgbColor>();
			public ColorSettings()
			{
		        // Each literal is already a uint and Convert.ToUInt32 keeps it one, which selects
		        // the FromArgb overload taking uint; LoadColor instead passes an int parsed from
		        // storage.
		        PlexBackgroundCenter = ArgbColor.FromArgb(Convert.ToUInt32(0xFFFFFFFF)); 
		        PlexBackgroundTopBottom = ArgbColor.FromArgb(Convert.ToUInt32(0xFFDBF1FF)); 
		        ThoughtText = ArgbColor.FromArgb(Convert.ToUInt32(0xFF000000)); 
		        ThoughtActiveOutline = ArgbColor.FromArgb(Convert.ToUInt32(0xFF009933)); 
		        ThoughtHighlightOutline = ArgbColor.FromArgb(Convert.ToUInt32(0xFF03CB2C)); 
		        GateNormal = ArgbColor.FromArgb(Convert.ToUInt32(0xFF00ADE9)); 
		        GateHighlighted = ArgbColor.FromArgb(Convert.ToUInt32(0xFF03CB2C)); 
		        LinkNormal = ArgbColor.FromArgb(Convert.ToUInt32(0xFF3EBEE6)); 
		        LinkHighlighted = ArgbColor.FromArgb(Convert.ToUInt32(0xFF000066)); 
		        // This key and ThoughtSelectionOutline are seeded but are not in PlexColorKeys, so
		        // Save and Load never carry them and they stay at these defaults after Load.
		        ThoughtActiveRotatingIndicator = ArgbColor.FromArgb(Convert.ToUInt32(0xFF8EB8ED)); 
		        ThoughtFocusedResizeCircle = ArgbColor.FromArgb(Convert.ToUInt32(0xFF8EB8ED)); 
		        ScrollBarFill = ArgbColor.FromArgb(Convert.ToUInt32(0xFF0082A8)); 
		        ScrollBarOutline = ArgbColor.FromArgb(Convert.ToUInt32(0xFF0082A8)); 
		        ScrollBarHighlighted = ArgbColor.FromArgb(Convert.ToUInt32(0xFF03CB2C)); 
		        ThoughtSelectionOutline = ArgbColor.FromArgb(Convert.ToUInt32(0xFF0000FF)); 
		        ThoughtTextShadow = ArgbColor.FromArgb(Convert.ToUInt32(0xFFCCCCCC)); 
		        ThoughtBackground = ArgbColor.FromArgb(Convert.ToUInt32(0xFFFFFFFF)); 
		        NotesForeground = ArgbColor.FromArgb(Convert.ToUInt32(0xFF000000)); 
		        NotesBackground = ArgbColor.FromArgb(Convert.ToUInt32(0xFFFFFFFF)); 
		    }
		    /// <summary>
		    /// Each property is a thin view on Values under its key; the getter throws
		    /// KeyNotFoundException if the entry has been removed.
		    /// </summary>
		    public ArgbColor PlexBackgroundCenter
		    {
		        get { return Values[BrainSettingKey.Plex_Color_BackgroundCenter]; }
		        set { Values[BrainSettingKey.Plex_Color_BackgroundCenter] = value; }
		    }

		    public ArgbColor PlexBackgroundTopBottom
		    {
		        get { return Values[BrainSettingKey.Plex_Color_BackgroundTopBottom]; }
		        set { Values[BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }
		    }

		    public ArgbColor ThoughtText
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtText]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtText] = value; }
		    }

		    public ArgbColor ThoughtActiveOutline
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }
		    }

		    public ArgbColor ThoughtHighlightOutline
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }
		    }

		    public ArgbColor GateNormal
		    {
		        get { return Values[BrainSettingKey.Plex_Color_GateNormal]; }
		        set { Values[BrainSettingKey.Plex_Color_GateNormal] = value; }
		    }

		    public ArgbColor GateHighlighted
		    {
		        get { return Values[BrainSettingKey.Plex_Color_GateHighlighted]; }
		        set { Values[BrainSettingKey.Plex_Color_GateHighlighted] = value; }
		    }

		    public ArgbColor LinkNormal
		    {
		        get { return Values[BrainSettingKey.Plex_Color_LinkNormal]; }
		        set { Values[BrainSettingKey.Plex_Color_LinkNormal] = value; }
		    }

		    public ArgbColor LinkHighlighted
		    {
		        get { return Values[BrainSettingKey.Plex_Color_LinkHighlighted]; }
		        set { Values[BrainSettingKey.Plex_Color_LinkHighlighted] = value; }
		    }

		    public ArgbColor ThoughtActiveRotatingIndicator
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }
		    }

		    public ArgbColor ThoughtFocusedResizeCircle
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }
		    }

		    public ArgbColor ScrollBarFill
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ScrollBarFill]; }
		        set { Values[BrainSettingKey.Plex_Color_ScrollBarFill] = value; }
		    }

		    public ArgbColor ScrollBarOutline
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ScrollBarOutline]; }
		        set { Values[BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }
		    }

		    public ArgbColor ScrollBarHighlighted
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted]; }
		        set { Values[BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }
		    }

		    public ArgbColor ThoughtSelectionOutline
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }
		    }

		    public ArgbColor ThoughtTextShadow
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtTextShadow]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
		    }

		    public ArgbColor ThoughtBackground
		    {
		        get { return Values[BrainSettingKey.Plex_Color_ThoughtBackground]; }
		        set { Values[BrainSettingKey.Plex_Color_ThoughtBackground] = value; }
		    }

		    /// <summary>
		    /// The notes colors use Notes_ keys rather than Plex_ ones; Save and Load handle them
		    /// outside the PlexColorKeys loop.
		    /// </summary>
		    public ArgbColor NotesBackground
		    {
		        get { return Values[BrainSettingKey.Notes_Color_Background]; }
		        set { Values[BrainSettingKey.Notes_Color_Background] = value; }
		    }

		    public ArgbColor NotesForeground
		    {
		        get { return Values[BrainSettingKey.Notes_Color_Foreground]; }
		        set { Values[BrainSettingKey.Notes_Color_Foreground] = value; }
		    }
		    /// <summary>
		    /// Adds or overwrites the entry; Load goes through here for every stored color.
		    /// </summary>
		    public void SetColor(BrainSettingKey key, ArgbColor color)
		    {
		        Values[key] = color;
		    }

		    /// <summary>
		    /// Throws KeyNotFoundException for a key not in Values; Save calls this for each
		    /// PlexColorKeys entry and both notes keys.
		    /// </summary>
		    public ArgbColor GetColor(BrainSettingKey key)
		    {
		        return Values[key];
		    }
		}
	}
}
