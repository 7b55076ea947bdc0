using WelreLio.__xxx__x______xx_xx_xx_x;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
{
    [DataContract]
    public class __xxx_x_xx__xxxxxxx_x_x_
    {
        [DataMember(Name = "ColorDict")] public Dictionary<WelreLio.Core.Model.BrainSettingKey, WelreLio.Visuals.ColorValue> ColorDict;
        [DataMember(Name = "WallpaperAlignment")] public WelreLio.Core.Model.WallpaperAlignment WallpaperAlignment;
        [DataMember(Name = "FontName")] public string FontName = "";
        [DataMember(Name = "MarkdownNotesStyle")] public string MarkdownNotesStyle = "";

        public __xxx_x_xx__xxxxxxx_x_x_()
        {
            ColorDict = new Dictionary<WelreLio.Core.Model.BrainSettingKey, WelreLio.Visuals.ColorValue>();
        }
    }
}
