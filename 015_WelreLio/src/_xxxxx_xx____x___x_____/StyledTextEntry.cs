/*
 * Text entry in the desktop color scheme that tracks whether its text is empty. When the platform
 * supports accessible text and accessibility is active, it also sets accessible text from a
 * decoded string.
 */
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ 
{
    public class StyledTextEntry : TextEntry
    {
        #region Properties

        /// <summary>
        /// Starts true and is updated only by the Changed handler, so it reflects the text as of
        /// the last Changed event.
        /// </summary>
        private bool isEmpty = true;
        public bool IsEmpty { get { return isEmpty; } }

        #endregion Properties

        #region UI-Actions for changes

        #region StyledTextEntry()
        public StyledTextEntry() 
        {
            BackgroundColor = global::WelreLio.Desktop.Colors.BackgroundColor;
            TextColor = global::WelreLio.Desktop.Colors.ForegroundColor;

            Changed += new System.EventHandler(
                (sender, e) => { 
                isEmpty = Text.Length == 0; }

        );

            if (global::WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, Decode("", "À'\"\u0095ÌÁD"), null);
		}
        #endregion StyledTextEntry()

        #region Decode(encoded, key)
        private static string Decode(string encoded, string key)
        {
            // Each char is XORed with (sum of the key's first four chars + 7·index) % 255.
            char chkey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arrClear = encoded.ToCharArray();
            for (int ix = 0; ix < arrClear.Length; ix++) { arrClear[ix] = (char)(arrClear[ix] ^ (chkey + ix * 7) % 255); }
            return new string(arrClear);
        }
        #endregion Decode(encoded, key)

        #endregion UI-Actions for changes

    }

}
