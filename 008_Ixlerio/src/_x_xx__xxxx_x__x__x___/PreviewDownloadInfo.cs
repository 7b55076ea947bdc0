/*
 * Groups two download tasks, one for the main preview and one for assets, with a total byte count.
 */
using Ixlerio.__xxxx____xx____xx_x___x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class PreviewDownloadInfo
    {
        public ContentDownloadTask MainPreviewTask { get; set; }
        public ContentDownloadTask AssetsTask { get; set; }
        public long TotalBytes { get; set; }
    }
}
