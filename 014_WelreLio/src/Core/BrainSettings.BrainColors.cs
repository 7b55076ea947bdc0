/*
 * Supplies the default font name and notes style, the list of color keys that are saved and loaded
 * one by one, and a nested table of colors. BrainColors keeps every color in the ColorValues
 * dictionary keyed by setting key. Each named property reads or writes one entry, and SetColor and
 * GetColor do the same for a key chosen at run time. The constructor fills all nineteen entries,
 * so later reads of those keys find a value. FromSettings and SaveToSettings walk ColorSettingKeys
 * plus the two notes color keys through SetColor and GetColor.
 */
using System.Collections.Generic;

namespace WelreLio.Core
{
	public partial class BrainSettings
	{
		/// <summary>
		/// Computed once through DecodeString when the type is initialized. The BrainSettings
		/// constructor uses it for both PlexFontName and NotesCustomFontName.
		/// </summary>
		public static readonly string DefaultFontName = DecodeString("\u008EéÑÝ£¼¼£÷", "");
		/// <summary>
		/// The NotesStyle getter returns this value whenever its backing field is null or empty, so
		/// it is also what SaveToSettings writes in that case.
		/// </summary>
		public static readonly string DefaultNotesStyle = DecodeString("D\u007Fs{WB", "");
		/// <summary>
		/// Fixes which colors FromSettings and SaveToSettings handle in their loops, and in what
		/// order. It holds fifteen keys. The two notes color keys are left out because both methods
		/// handle them with separate calls. ThoughtActiveRotatingIndicator and
		/// ThoughtSelectionOutline are in neither place, so they keep their constructor values and
		/// are never stored. Any key added here must also get an entry in the BrainColors
		/// constructor, or GetColor throws during a save.
		/// </summary>
		public static readonly WelreLio.Core.Model.BrainSettingKey[] ColorSettingKeys = new WelreLio.Core.Model.BrainSettingKey[]
		{
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundCenter,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundTopBottom,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtText,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtTextShadow,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtBackground,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtHighlightOutline,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkNormal,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkHighlighted,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateNormal,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateHighlighted,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtActiveOutline,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarFill,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarOutline,
						WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarHighlighted
		};

		//========================================
		public class BrainColors
		{

			/// <summary>
			/// Backing store for every color. The dictionary indexer throws KeyNotFoundException
			/// when a key has no entry. Because this is a public field, assigning a new dictionary
			/// drops the entries the constructor set, and the named properties then throw until
			/// each key is set again.
			/// </summary>
			public Dictionary<WelreLio.Core.Model.BrainSettingKey, WelreLio.Graphics.ArgbColor> ColorValues = new Dictionary<WelreLio.Core.Model.BrainSettingKey, WelreLio.Graphics.ArgbColor>();

			/// <summary>
			/// Sets each named property, so each of the nineteen keys those properties use has an
			/// entry before any caller reads one. FromSettings relies on this: it starts from these
			/// values and replaces only the colors that have stored records.
			/// </summary>
			public BrainColors()
			{
				this.BackgroundCenter = WelreLio.Graphics.ArgbColor.FromArgb(4294967295);
				this.BackgroundTopBottom = WelreLio.Graphics.ArgbColor.FromArgb(4292604415);
				this.ThoughtText = WelreLio.Graphics.ArgbColor.FromArgb(4278190080);
				this.ThoughtActiveOutline = WelreLio.Graphics.ArgbColor.FromArgb(4278229299);
				this.ThoughtHighlightOutline = WelreLio.Graphics.ArgbColor.FromArgb(4278438700);
				this.GateNormal = WelreLio.Graphics.ArgbColor.FromArgb(4278234601);
				this.GateHighlighted = WelreLio.Graphics.ArgbColor.FromArgb(4278438700);
				this.LinkNormal = WelreLio.Graphics.ArgbColor.FromArgb(4282302182);
				this.LinkHighlighted = WelreLio.Graphics.ArgbColor.FromArgb(4278190182);
				this.ThoughtActiveRotatingIndicator = WelreLio.Graphics.ArgbColor.FromArgb(4287543533);
				this.ThoughtFocusedResizeCircle = WelreLio.Graphics.ArgbColor.FromArgb(4287543533);
				this.ScrollBarFill = WelreLio.Graphics.ArgbColor.FromArgb(4278223528);
				this.ScrollBarOutline = WelreLio.Graphics.ArgbColor.FromArgb(4278223528);
				this.ScrollBarHighlighted = WelreLio.Graphics.ArgbColor.FromArgb(4278438700);
				this.ThoughtSelectionOutline = WelreLio.Graphics.ArgbColor.FromArgb(4278190335);
				this.ThoughtTextShadow = WelreLio.Graphics.ArgbColor.FromArgb(4291611852);
				this.ThoughtBackground = WelreLio.Graphics.ArgbColor.FromArgb(4294967295);
				this.NotesForeground = WelreLio.Graphics.ArgbColor.FromArgb(4278190080);
				this.NotesBackground = WelreLio.Graphics.ArgbColor.FromArgb(4294967295);
			}

			/// <summary>
			/// Like each color property below, this is a view onto one ColorValues entry. The
			/// setter adds or overwrites that entry, and the getter throws only if the entry has
			/// been removed or the dictionary replaced.
			/// </summary>
			public WelreLio.Graphics.ArgbColor BackgroundCenter
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundCenter];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundCenter] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor BackgroundTopBottom
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundTopBottom];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_BackgroundTopBottom] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtText
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtText];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtText] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtActiveOutline
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtActiveOutline];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtHighlightOutline
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtHighlightOutline];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor GateNormal
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateNormal];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateNormal] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor GateHighlighted
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateHighlighted];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_GateHighlighted] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor LinkNormal
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkNormal];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkNormal] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor LinkHighlighted
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkHighlighted];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_LinkHighlighted] = value;
				}
			}

			/// <summary>
			/// Not listed in ColorSettingKeys and not handled separately, so FromSettings never
			/// loads it and SaveToSettings never writes it. Each new BrainSettings starts with the
			/// constructor's value.
			/// </summary>
			public WelreLio.Graphics.ArgbColor ThoughtActiveRotatingIndicator
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtFocusedResizeCircle
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ScrollBarFill
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarFill];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarFill] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ScrollBarOutline
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarOutline];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarOutline] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ScrollBarHighlighted
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarHighlighted];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value;
				}
			}

			/// <summary>
			/// Like ThoughtActiveRotatingIndicator, this color is not in ColorSettingKeys, so it
			/// stays in memory only and resets to the constructor's value on every new instance.
			/// </summary>
			public WelreLio.Graphics.ArgbColor ThoughtSelectionOutline
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtSelectionOutline];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtTextShadow
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtTextShadow];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtTextShadow] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor ThoughtBackground
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtBackground];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Plex_Color_ThoughtBackground] = value;
				}
			}

			/// <summary>
			/// Uses a Notes_ key rather than a Plex_ one. It is saved and loaded through the
			/// explicit notes color calls in FromSettings and SaveToSettings, not through the
			/// ColorSettingKeys loop.
			/// </summary>
			public WelreLio.Graphics.ArgbColor NotesBackground
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Notes_Color_Background] = value;
				}
			}

			public WelreLio.Graphics.ArgbColor NotesForeground
			{
				get
				{
					return this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground];
				}
				set
				{
					this.ColorValues[WelreLio.Core.Model.BrainSettingKey.Notes_Color_Foreground] = value;
				}
			}

			/// <summary>
			/// Accepts any BrainSettingKey, not only color keys, and adds an entry if none exists.
			/// FromSettings reaches it through ApplyColorSetting for every stored color record it
			/// finds.
			/// </summary>
			public void SetColor(WelreLio.Core.Model.BrainSettingKey key, WelreLio.Graphics.ArgbColor color)
			{
				this.ColorValues[key] = color;
			}

			/// <summary>
			/// Throws KeyNotFoundException for a key that was never set. SaveToSettings calls it
			/// for every entry of ColorSettingKeys and for both notes color keys, so each of those
			/// must have a value.
			/// </summary>
			public WelreLio.Graphics.ArgbColor GetColor(WelreLio.Core.Model.BrainSettingKey key)
			{
				return this.ColorValues[key];
			}
		}
	}
}
