/*
 * Supplies layout sizes, colours, a theme name and edition-tagged file names, each depending on
 * whether the current edition string equals specialedition. Every property reads edition afresh
 * and compares it with ==, so null or any other value takes the default branch. applymodel matches
 * a model string against specialmodels and, on a match, sets overrideedition and a flag in another
 * namespace; an unmatched model changes nothing.
 */
using System;
using System.Linq;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class editionsettings
    {
        public const string specialedition = "ACR-2020-1";
        private const string model_ga401ivc = "GA401IVC";
        private const string model_gz301vvc = "GZ301VVC";
        private const string model_gz301vuc = "GZ301VUC";
        private const string model_gz301vfc = "GZ301VFC";
        private const string model_gz301vjc = "GZ301VJC";
        private const string model_gz301vic = "GZ301VIC";

        public static string overrideedition { get; set; }

        /// <summary>
        /// The seed is the sum of the key's first four characters, so the key must have at least
        /// four. Each character is XORed with (seed + 7i) % 255, because % binds before ^. For key
        /// "abcd" the seed is 394, which gives masks 139 at i=0 and 146 at i=1. XOR undoes itself,
        /// so the same call both encodes and decodes.
        /// </summary>
        private static string decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        public static string edition
        {
            get
            {
                // Read from an external static value on every access; nothing here caches it.
                return ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x______xx_x__x_x_x_x_x;
            }
        }

        /// <summary>
        /// Returns the name unchanged when edition is null or empty. Otherwise it inserts a
        /// separator and the edition before the extension, or appends them when the name has no
        /// dot.
        /// </summary>
        public static string editionfilename(string filename)
        {
            if (string.IsNullOrEmpty(edition))
            {
                return filename;
            }

            // Only the last dot counts: "a.b.txt" keeps "a.b" as the name and ".txt" as the
            // extension, and ".cfg" gets an empty name.
            var idx = filename.LastIndexOf('.');
            if (idx == -1)
            {
                return filename + decode("\u0084", "\u0011tSÑL\u009Eå¼¢i>") + edition;
            }

            var name = filename.Substring(0, idx);
            var ext = filename.Substring(idx);
            return name + decode("Ã", "") + edition + ext;
        }

        public static int toolbarheight
        {
            get
            {
                // 23 for the special edition; otherwise 114 + 18 = 132.
                if (edition == specialedition)
                {
                    return 23;
                }

                return 114 + 18;
            }
        }

        public static int toolbarareaheight
        {
            get
            {
                if (edition == specialedition)
                {
                    return 30;
                }
                else
                {
                    // Other editions reuse toolbarheight, so the area height is 132.
                    return toolbarheight;
                }
            }
        }

        public static int panelwidth
        {
            get
            {
                // 220 for the special edition, 125 otherwise.
                if (edition == specialedition)
                {
                    return 20 + 200;
                }
                return 125;
            }
        }

        public static int panelheight
        {
            get
            {
                // 670 for the special edition, 165 otherwise.
                if (edition == specialedition)
                {
                    return 800 - 130;
                }
                else
                {
                    return 200 - 35;
                }
            }
        }

        public static Color accentcolor
        {
            get
            {
                // The special edition's accent equals secondarycolor, white at alpha 0.7, while
                // other editions get an opaque colour.
                if (edition == specialedition)
                {
                    return new Color(1, 1, 1, 0.7);
                }
                return new Color(0.12941176470588237, 0.5882352941176471, 0.9529411764705882, 1);
            }
        }

        public static Color secondarycolor
        {
            get
            {
                // The same value for every edition.
                return new Color(1, 1, 1, 0.7);
            }
        }

        public static Color textcolor
        {
            get
            {
                return Colors.White;
            }
        }

        public static string themename
        {
            get
            {
                if (edition == specialedition)
                {
                    return decode("8{", "");
                }

                return decode("Ìï", "û¥\u0003\u0016J¼æI");
            }
        }

        public static int iconsize
        {
            get
            {
                if (edition == specialedition)
                {
                    return 24;
                }
                return 20;
            }
        }

        public static int fontsize
        {
            get
            {
                // 12 for every edition.
                return 12;
            }
        }

        /// <summary>
        /// Uses the same test as usecompactlayout, so the two always agree.
        /// </summary>
        public static bool isspecialedition
        {
            get
            {
                if (edition == specialedition)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static bool usecompactlayout
        {
            get
            {
                if (edition == specialedition)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static int fixedwidth
        {
            get
            {
                // 368 for the special edition and -1 for any other; fixedheight follows the same
                // pattern with 698.
                if (edition == specialedition)
                {
                    return 8 + 360;
                }
                else
                {
                    return -1;
                }
            }
        }

        public static int fixedheight
        {
            get
            {
                if (edition == specialedition)
                {
                    return 698 + 0;
                }
                else
                {
                    return -1;
                }
            }
        }

        public static void applymodel(string model)
        {
            // An exact, case-sensitive match against the six listed model codes.
            if (specialmodels.Contains(model))
            {
                overrideedition = specialedition;
                WelreLio.____xx_x_xxxxx_xxxxx___._xx_xxxx_xx_x_x____x___.___xxx_x__x___x_x_x_x_ = true;
            }
        }

        /// <summary>
        /// Static initializers run before applymodel first executes, so the array is filled by the
        /// time Contains reads it.
        /// </summary>
        private static readonly string[] specialmodels = { model_ga401ivc, model_gz301vvc, model_gz301vuc, model_gz301vfc, model_gz301vjc, model_gz301vic };
    }
}
