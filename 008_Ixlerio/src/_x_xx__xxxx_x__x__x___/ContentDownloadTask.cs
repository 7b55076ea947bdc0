/*
 * Holds settable data for one download: a size limit, estimated total, optional speed and
 * progress, and a main-preview flag.
 */
using Ixlerio.__xxxx____xx____xx_x___x_;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class ContentDownloadTask
    {
        public int MaxSize { get; set; }
        public int? Speed { get; set; }
        public int? ProgressPercent { get; set; }
        public int EstimatedTotalSize { get; set; }
        public bool IsMainPreview { get; set; }
    }
}
