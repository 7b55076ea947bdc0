/*
 * Serializable appearance values: a colour per setting key, a wallpaper alignment, a font name and
 * a Markdown notes style. A newly constructed instance starts with an empty dictionary and empty
 * strings, so neither the dictionary nor the two strings is null.
 */
using WelreLio.__xxx__x______xx_xx_xx_x;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
{
    [DataContract]
    public class __xxx_x_xx__xxxxxxx_x_x_
    {
        [DataMember(Name = "ColorDict")] public Dictionary<BrainSettingKey, ____x_x____xxxxxx_xx___> ColorDict;
        [DataMember(Name = "WallpaperAlignment")] public _xx__xxxxx_xx__x_xx_x___ WallpaperAlignment;
        [DataMember(Name = "FontName")] public string FontName = "";
        [DataMember(Name = "MarkdownNotesStyle")] public string MarkdownNotesStyle = "";

        public __xxx_x_xx__xxxxxxx_x_x_()
        {
            ColorDict = new Dictionary<BrainSettingKey, ____x_x____xxxxxx_xx___>();
        }
    }
}
