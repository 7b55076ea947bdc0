/*
 * A tree node for a brain menu entry, whose Kind selects how its title is built: a plugin supplies
 * its own name, a sub-group looks up localized text from a decoded prefix joined to Key, and any
 * other kind gets an empty title. Titles longer than 40 characters are cut and given one of two
 * decoded suffixes, chosen by whether Options contains a decoded marker. Link reads the plugin's
 * first LinkData item, if any, and formats it as a URL. Decode restores each literal by XOR with a
 * mask that changes per character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio.Desktop
{
    public class BrainModel
    {
        public BrainModelKind Kind { get; set; }

        public Plugins.BrainPlugin Plugin { get; set; }

        public BehaviorBase Behavior { get; set; }

        public List<BrainModel> Children { get; set; }

        public string GetTitle(PluginData data)
        {
            var title = string.Empty;

            if (Kind == BrainModelKind.Plugin)
            {
                title = Plugin.GetName(data);
            }
            else if (Kind == BrainModelKind.SubGroup)
            {
                title = GetText(Decode("\u000F,>\"p", "µ$N\u001AÂ{°\u007Fh") + Key, 0, false);
            }
            else
            {
                title = "";
            }

            // A 50-character title keeps its first 40 characters, drops whitespace at the end of
            // that part, and then gets a suffix.
            if (title.Length > 40)
            {
                if (Options != null && Options.Contains(Decode("Á", "")))
                {
                    return title.Substring(0, 40).Trim() + Decode("pm· .", "=ÃÌÒ9rTp");
                }
                return title.Substring(0, 40).Trim() + Decode("ûòÍ", "\u0080!ÛX{66\u0096|¸'¥");
            }

            return title;
        }

        public string Link 
        {
            get
            {
                if (Plugin == null || Plugin.Items == null)
                {
                    return "";
                }

                // Only the first LinkData is used; any later ones are ignored.
                var linkData = Plugin.Items.OfType<LinkData>().FirstOrDefault();

                if (linkData == null)
                {
                    return "";
                }

                return LinkFormatter.GetUrl(linkData);
            }
        }

        public string Options { get; set; }
        
        public string Key { get; set; }

        public string Category { get; set; }

        public string IconName { get; set; }

        private static string Decode(string text, string key)
        {
            // Only the first four key characters are read, and the char cast keeps just the low 16
            // bits of their sum.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The modulo applies before the XOR, so if num were 300 the masks would be 45, 52,
                // 59 and so on, each 7 higher until they wrap below 255.
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
