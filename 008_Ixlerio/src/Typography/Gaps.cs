using System;

// Types that the Typography files name and no file declares.
namespace Ixlerio.Typography
{
    /// <summary>
    /// Raised when a font download has finished (Fonts.FontDownloaded): a font family's archive
    /// (false) or a fallback font (true).
    /// </summary>
    public class FontDownloadedEventArgs : EventArgs
    {
        public readonly bool IsFallback;

        public FontDownloadedEventArgs(bool isFallback)
        {
            IsFallback = isFallback;
        }
    }
}
