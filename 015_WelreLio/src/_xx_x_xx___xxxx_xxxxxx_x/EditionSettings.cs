/*
 * Static settings that switch banner and logo sizes, title fonts, the product title and window
 * minimums between two sets of values. Each property makes its choice on every read by comparing
 * EditionId with SpecialEditionId. ApplyHardwareModel stores SpecialEditionId in DetectedEdition
 * and sets a flag when the given model is in SupportedModels. AppendEditionSuffix and ProductTitle
 * build their strings from pieces kept encoded and decoded at run time by DecodeString.
 */
using System;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using WelreLio._______xxxxxxxx____xxxx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class EditionSettings
    {
        /// <summary>
        /// ApplyHardwareModel matches against this list with ordinal, case-sensitive string
        /// equality, so a model must match one entry exactly.
        /// </summary>
        private static readonly string[] SupportedModels = { "GA401IVC", "GZ301VVC", "GZ301VUC", "GZ301VFC", "GZ301VJC", "GZ301VIC" };
        private const string ModelGA401IVC = "GA401IVC";
        private const string ModelGZ301VVC = "GZ301VVC";
        private const string ModelGZ301VUC = "GZ301VUC";
        public const string SpecialEditionId = "ACR-2020-1";
        private const string ModelGZ301VFC = "GZ301VFC";
        private const string ModelGZ301VJC = "GZ301VJC";
        private const string ModelGZ301VIC = "GZ301VIC";
        public static string DetectedEdition { get; set; } = null;

        /// <summary>
        /// Read again on every access, so every property below follows the current value instead of
        /// one cached at startup.
        /// </summary>
        public static string EditionId => _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx__xxx_xx___x___xx;

        /// <summary>
        /// A null or empty EditionId returns fileName unchanged. In every other case fileName must
        /// not be null.
        /// </summary>
        public static string AppendEditionSuffix(string fileName)
        {
            if (string.IsNullOrEmpty(EditionId))
            {
                return fileName;
            }
            // Only the last dot splits name from extension, so "a.tar.gz" keeps ".gz" as the
            // extension and the suffix goes after "a.tar"; a leading dot as in ".cfg" gives an
            // empty name.
            int dotIndex = fileName.LastIndexOf('.');
            if (dotIndex == -1)
            {
                // With no dot, the decoded separator and EditionId are appended to the end.
                return fileName + DecodeString("\u0096", "^F\u0092\u0081\u001B¢") + EditionId;
            }
            string name = fileName.Substring(0, dotIndex);
            string ext = fileName.Substring(dotIndex);
            return name + DecodeString("Ù", "+`\u0004h\u0087\\\u0099#±\u0014ÈPO7U½6Å¸·") + EditionId + ext;
        }

        public static int BannerHeight
        {
            get
            {
                if (EditionId == SpecialEditionId)
                {
                    return 0x17;
                }
                return 0x84;
            }
        }

        public static int CompactBannerHeight
        {
            get
            {
                if (EditionId == SpecialEditionId)
                {
                    return 0x1e;
                }
                // Outside the special edition this falls back to BannerHeight, so both read 132
                // there; the special edition gets 30 here against 23 for BannerHeight.
                return BannerHeight;
            }
        }

        public static int LogoWidth
        {
            get
            {
                if (EditionId == SpecialEditionId)
                {
                    return 220;
                }
                return 0x7d;
            }
        }

        public static int LogoAreaWidth
        {
            get
            {
                if (EditionId == SpecialEditionId)
                {
                    return 670;
                }
                return 0xa5;
            }
        }

        public static Color BackgroundColor => Colors.White;

        public static string ProductTitle
        {
            get
            {
                if (EditionId == SpecialEditionId)
                {
                    return DecodeString("¥ô", "");
                }
                return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("üÖ§¡»¼Ì¨\u0092\u0098\u008Br#B~PZYXP", "[\u008A%\u00ADãé"), 0, false) + DecodeString("é", "S¥âí¾\u009A6");
            }
        }

        public static int TitleFontSize => (EditionId == SpecialEditionId) ? 24 : 16;

        public static int SubtitleFontSize => 12;

        public static bool ShowsCustomBranding => EditionId == SpecialEditionId? true : false;
        public static bool HidesStandardMenu => EditionId == SpecialEditionId ? true : false;

        /// <summary>
        /// Non-special editions get -1 here rather than a size.
        /// </summary>
        public static int MinimumWindowHeight => (EditionId == SpecialEditionId) ? 368 : -1;
        public static int MinimumWindowWidth => (EditionId == SpecialEditionId) ? 698 : -1;

        public static void ApplyHardwareModel(string model)
        {
            // A null or unlisted model is simply not found and leaves DetectedEdition and the flag
            // untouched; nothing in this class clears them once set.
            if (SupportedModels.Contains(model))
            {
                DetectedEdition = SpecialEditionId;
                WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__._x__xx___x_x_x__x_xxxxxx = true;
            }
        }

        /// <summary>
        /// Each char is XORed with (key + 7*i) mod 255, where key is the sum of the first four salt
        /// chars truncated to 16 bits; % binds tighter than ^. The salt needs at least four chars.
        /// Example: key 300 gives masks 45, 52 and 59 for the first three chars. Because XOR undoes
        /// itself, running the output through again with the same salt restores the input.
        /// </summary>
        private static string DecodeString(string value, string salt)
        {
            char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
