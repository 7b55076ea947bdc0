/*
 * Handles a registered command by passing a string built by the local XOR routine to
 * LinkOpener.Open with true. The document argument is not used. DecodeString is a private copy of
 * the routine found in the other command classes.
 */
using WelreLio.Processors.Search;
using WelreLio.Search;
using WelreLio.Tasks;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Implements a command for displaying Markdown reference.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.MarkdownReference")]
    public class MarkdownReferenceCommand : WelreLio.CoreUi.TextAssistantCommandBase
    {
        public override void Run(WelreLio.CoreUi.TextAssistant document)
        {
            WelreLio.Commands.Notes.LinkOpener.Open(DecodeString("", "Ëû\u009EûõXº½U"), true);
        }

        /// <summary>
        /// XOR string decryption method.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, so the key must have at least
            // four characters or indexing throws; characters after the fourth do not affect the
            // result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                // The % is applied before ^, so each character is XORed with (seed + 7*index) mod
                // 255. If the seed is 100, index 0 uses 100, index 1 uses 107, and index 23 uses
                // 261 % 255 = 6. Running the routine again with the same key restores the input.
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }

            return new string(chars);
        }
    }
}
