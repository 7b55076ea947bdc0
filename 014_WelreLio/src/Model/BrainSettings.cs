/*
 * Holds the plex and notes colors in one dictionary keyed by brain setting key. Each named
 * property reads or writes one dictionary entry. The constructor seeds every key that has a named
 * property, which is why the getters do not fail on a new scheme. GetColor and SetColor reach the
 * same entries by key, and Load and Store use them to handle colors in a loop. BackgroundAverage
 * is the one value worked out from other entries rather than stored.
 */
using System.Collections.Generic;
using WelreLio.Drawing;

namespace WelreLio.Model
{
    public partial class BrainSettings
    {
        /// <summary>
        /// Plex and notes colors, kept by brain setting key.
        /// </summary>
        public class ColorScheme
        {
            //
            // Dictionary
            //
            public Dictionary<BrainSetting.BrainSettingKey, BrainColor> ColorsByKey = new Dictionary<BrainSetting.BrainSettingKey, BrainColor>();


            //
            // Constructor
            //
            public ColorScheme()
            {
                // Each assignment goes through a property setter and so creates the dictionary
                // entry. Nineteen keys are seeded, covering all of PlexColorKeys, both notes
                // colors, and the selection outline and rotating indicator, which are never
                // persisted.
                BackgroundCenter = BrainColor.FromArgb(0xFFFFFFFF);
                // Together with BackgroundCenter this also sets the default BackgroundAverage.
                BackgroundTopBottom = BrainColor.FromArgb(0xFFDBF1FF);

                ThoughtText = BrainColor.FromArgb(0xFF000000);
                ThoughtActiveOutline = BrainColor.FromArgb(0xFF009933);

                // Thoughts
                ThoughtHighlightOutline = BrainColor.FromArgb(0xFF03CB2C);
                // GateHighlighted, ThoughtHighlightOutline and ScrollBarHighlighted start from the
                // same literal.
                GateNormal = BrainColor.FromArgb(0xFF00ADE9);
                GateHighlighted = BrainColor.FromArgb(0xFF03CB2C);
                LinkNormal = BrainColor.FromArgb(0xFF3EBEE6);
                LinkHighlighted = BrainColor.FromArgb(0xFF000066);
                // Starts from the same literal as ThoughtFocusedResizeCircle on the next line.
                ThoughtActiveRotatingIndicator = BrainColor.FromArgb(0xFF8EB8ED);
                ThoughtFocusedResizeCircle = BrainColor.FromArgb(0xFF8EB8ED);

                // Fill and outline start from the same literal.
                ScrollBarFill = BrainColor.FromArgb(0xFF0082A8);
                ScrollBarOutline = BrainColor.FromArgb(0xFF0082A8);
                ScrollBarHighlighted = BrainColor.FromArgb(0xFF03CB2C);

                // Seeded here only; this key is not in PlexColorKeys, so Load and Store never
                // touch it.
                ThoughtSelectionOutline = BrainColor.FromArgb(0xFF0000FF);

                ThoughtTextShadow = BrainColor.FromArgb(0xFFCCCCCC);
                // Same literal as BackgroundCenter and NotesBackground.
                ThoughtBackground = BrainColor.FromArgb(0xFFFFFFFF);

                // Notes
                NotesForeground = BrainColor.FromArgb(0xFF000000);

                // Last seeded entry; after this every key used by Load, Store and the named
                // properties exists in the dictionary.
                NotesBackground = BrainColor.FromArgb(0xFFFFFFFF);
            }

            
            //
            // Properties
            //

            // Background Center
            public BrainColor BackgroundCenter
            {
                // The indexer getter throws KeyNotFoundException if the entry has been removed
                // from the public dictionary. The setter adds the entry or replaces it.
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_BackgroundCenter]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_BackgroundCenter] = value; }
            }
            

            
            // Background Top/Bottom
            public BrainColor BackgroundTopBottom
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_BackgroundTopBottom]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_BackgroundTopBottom] = value; }
            }
            

            // Background Average
            public BrainColor BackgroundAverage
            {
                // Averages each channel of the two background colors with integer division, which
                // truncates. With the seeded colors the reds 255 and 219 give 237, the greens 255
                // and 241 give 248, and the blues 255 and 255 give 255. An odd sum such as 255 +
                // 220 = 475 gives 237.
                get 
                {
                    //
                    // Average Red
                    //
                    int averageRed = (BackgroundCenter.Red 
                                     + BackgroundTopBottom.Red) / 2;

                    //
                    // Average Green
                    //
                    int averageGreen = (BackgroundCenter.Green 
                                     + BackgroundTopBottom.Green) / 2;


                    //
                    // Average Blue
                    //
                    int averageBlue = (BackgroundCenter.Blue 
                                     + BackgroundTopBottom.Blue) / 2;


                    // Only red, green and blue are passed, so alpha from neither source color is
                    // carried into the result.
                    return BrainColor.FromArgb(averageRed, averageGreen, averageBlue);
                }
            }
            

            // Thoughts - Text
            public BrainColor ThoughtText
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtText]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtText] = value; }
            }
            

            // Thoughts - Active Outline
            public BrainColor ThoughtActiveOutline
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtActiveOutline]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtActiveOutline] = value; }
            }
            

            // Thoughts - Highlight Outline
            public BrainColor ThoughtHighlightOutline
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtHighlightOutline]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtHighlightOutline] = value; }
            }
            

            // Thoughts - Gate Link Normal 
            public BrainColor GateNormal
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_GateNormal]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_GateNormal] = value; }
            }
            

            // Thoughts - Gate Link Highlight
            public BrainColor GateHighlighted
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_GateHighlighted]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_GateHighlighted] = value; }
            }
            

            // Thoughts - Link Normal
            public BrainColor LinkNormal
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_LinkNormal]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_LinkNormal] = value; }
            }
            

            // Thoughts - Link Highlight
            public BrainColor LinkHighlighted
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_LinkHighlighted]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_LinkHighlighted] = value; }
            }
            

            // Thoughts - Rotating Indicator
            public BrainColor ThoughtActiveRotatingIndicator
            {
                // Backed by a seeded key that is outside PlexColorKeys, so its value lives only in
                // memory.
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtActiveRotatingIndicator] = value; }
            }
            

            // Focused Thought - Resize Circle
            public BrainColor ThoughtFocusedResizeCircle
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtFocusedResizeCircle] = value; }
            }
            

            // Scrollbar Fill
            public BrainColor ScrollBarFill
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarFill]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarFill] = value; }
            }
            

            // Scrollbar Outline
            public BrainColor ScrollBarOutline
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarOutline]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarOutline] = value; }
            }
            

            // Scrollbar Highlighted
            public BrainColor ScrollBarHighlighted
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarHighlighted]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ScrollBarHighlighted] = value; }
            }
            

            // Thoughts - Selection Outline
            public BrainColor ThoughtSelectionOutline
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtSelectionOutline]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtSelectionOutline] = value; }
            }
            

            // Thoughts - Text Shadow
            public BrainColor ThoughtTextShadow
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtTextShadow]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtTextShadow] = value; }
            }
            

            // Thoughts - Background
            public BrainColor ThoughtBackground
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtBackground]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Plex_Color_ThoughtBackground] = value; }
            }
            

            // Notes - Background
            public BrainColor NotesBackground
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Notes_Color_Background]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Notes_Color_Background] = value; }
            }
            

            // Notes - Foreground
            public BrainColor NotesForeground
            {
                get { return ColorsByKey[BrainSetting.BrainSettingKey.Notes_Color_Foreground]; }
                set { ColorsByKey[BrainSetting.BrainSettingKey.Notes_Color_Foreground] = value; }
            }



            //
            // Generic Functions
            //
            public void SetColor(BrainSetting.BrainSettingKey key, BrainColor color)
            {
                // Indexer assignment adds or overwrites, so any key can be stored, including keys
                // with no named property.
                ColorsByKey[key] = color;
            }
            
            /// <summary>
            /// Generic read used by Store for each persisted color key.
            /// </summary>
            public BrainColor GetColor(BrainSetting.BrainSettingKey key)
            {
                // Throws KeyNotFoundException for a key that was never seeded or set, so callers
                // should use only keys that are present.
                return ColorsByKey[key];
            }
        }
    }
}
