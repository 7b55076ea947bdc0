/*
 * Builds a release-notes dialog. The constructor hands its three arguments to BuildUi, which sets
 * a localized title and puts the main and extra content into one word-wrapped label. It also picks
 * the button set by whether the version is major. Every localized key passes through DecodeString
 * before it is looked up.
 */
namespace WelreLio.Dialogs
{
    /// <summary>
    /// Shows the release notes
    /// </summary>
    public class ReleaseNotesDialog : DialogBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReleaseNotesDialog(bool isMajorVersion, string mainContent, string extraContent)
        {
            BuildUi(isMajorVersion, mainContent, extraContent);
        }

        /// <summary>
        /// Design the UI of the release notes
        /// </summary>
        /// <param name="isMajorVersion">True if we are on a major version</param>
        /// <param name="mainContent">Main content</param>
        /// <param name="extraContent">Extra content</param>
        private void BuildUi(bool isMajorVersion, string mainContent, string extraContent)
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("×ëÒÈÜ\u009Bé\u00AD¯©¨º\u0085\u0099\u0091\u009FFxcwm", "-¿E`\u0082\u009A× "), 0, false);

            // The main and extra content are joined with a newline into one string, which is the
            // only format argument passed to GetText.
            Xwt.Label notesLabel = new AppLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("M}drV\u0005gW%?>0?\u0017\u000F\u0015=\rôâæ", "óv\u001F~>ÈDO%"), 1, new[]
            {
                string.Join('\n', new[]
                {
                    mainContent,
                    extraContent
                })
            }));
            // Word wrapping lets long notes break at word boundaries inside the 600-wide dialog
            // instead of running on one line.
            notesLabel.Wrap = Xwt.WrapMode.Word;
            // A major version gets one localized label and an empty second array; otherwise the
            // second array carries one more localized label.
            if (isMajorVersion)
            {
                SetButtons(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("~0;?%p7\t\0\u000Eàúû", ""), 0, false), System.Array.Empty<string>());
            }
            else
            {
                SetButtons(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "jW9L\u000FÙ3ËÉ"), 0, false), new string[]
                    {WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÎàëÏÕ\u0080çÙ°¾°ª«", ""), 0, false)});
            }

            Content = notesLabel;

            Width = 600;
        }

        /// <summary>
        /// XORs each character with a mask built from the key. The first four key characters are
        /// summed into a char seed, wrapping at 65536, and character i is XORed with (seed + 7i) %
        /// 255. For example, a seed of 300 gives masks 45, 52 and 59 for i = 0, 1 and 2. The mask
        /// stays below 255, so only the low eight bits change, and a second pass with the same key
        /// gives back the input.
        /// </summary>
        private static string DecodeString(string encoded,
            string key)
        {
            if (key.Length < 4) return encoded; // a key too short to decode with: the literal as given
            var seed = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
