using System;

// Types that the Fonts files name and no file declares.
namespace Ixlerio.Fonts
{
    /// <summary>
    /// Raised when a missing font has come in (FontCore.OnFontMissingEvent): after a downloaded font
    /// archive was unpacked (false) or a single font file was downloaded (true).
    /// </summary>
    public class OnFontStateChangedEventArgs : EventArgs
    {
        public readonly bool IsFontFile;

        public OnFontStateChangedEventArgs(bool isFontFile)
        {
            IsFontFile = isFontFile;
        }
    }
}
