/*
 * Pairs a PreviewDownloadInfo with a URL and a save path in settable properties.
 */
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class SaveDownloadMeta
    {
        public PreviewDownloadInfo PreviewInfo { get; set; }
        public string Url { get; set; }
        public string SavePath { get; set; }
    }
}
