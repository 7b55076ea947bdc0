/*
 * Static per-model settings. A model check stores a constant and sets a flag on another type. Most
 * properties then return one value when a separately read current value equals that constant, and
 * another value otherwise. A file-name helper inserts the current value before the extension.
 */
using System;
using System.Linq;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class _xxxxx_x_xx_xxx_xxxxxx
    {
        /// <summary>
        /// The value that every comparison in this class tests against.
        /// </summary>
        public const string _x_xx_xxxxxx__xxx__x__x_ = "ACR-2020-1";

        /// <summary>
        /// Among the members here, only the model check writes this. The comparisons read the
        /// property below instead.
        /// </summary>
        public static string __x_x__xxx_x_____x_x_x__ { get; set; }

        /// <summary>
        /// Read from another type on every access, not cached.
        /// </summary>
        public static string _xxx_x___xxxxxx___x_xx__ { get { return _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x_x_xxxx____x_x; } }

        private const string ModelGa401Ivc = "GA401IVC";
        private const string ModelGz301Vvc = "GZ301VVC";
        private const string ModelGz301Vuc = "GZ301VUC";
        private const string ModelGz301Vfc = "GZ301VFC";
        private const string ModelGz301Vjc = "GZ301VJC";
        private const string ModelGz301Vic = "GZ301VIC";


        private static readonly string[] SupportedModels = { ModelGa401Ivc, ModelGz301Vvc, ModelGz301Vuc, ModelGz301Vfc, ModelGz301Vjc, ModelGz301Vic };

        /// <summary>
        /// The value goes before the last dot. For "report.txt", the dot is at 6, giving "report" +
        /// separator + value + ".txt". With no dot, the separator and value are appended. If the
        /// value is null or empty, the name is returned unchanged.
        /// </summary>
        public static string __xxxxxxxxxx__xxx__x_x__(string fileName)
        {
            if (string.IsNullOrEmpty(_xxx_x___xxxxxx___x_xx__))
                return fileName;
            int aIndex = fileName.LastIndexOf('.');
            if (aIndex == -1)
                return fileName + Decode("ð", "Ã%º;æ|f") + _xxx_x___xxxxxx___x_xx__;
            string aName = fileName.Substring(0, aIndex);
            string aExt = fileName.Substring(aIndex);
            return aName + Decode("¥", "DîÃ\u0094yiOE\u0097I*") + _xxx_x___xxxxxx___x_xx__ + aExt;
        }

        public static int _x___x_x_xx_x_x_xxxxx__
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 23;
                return 132;
            }
        }

        /// <summary>
        /// When the value does not match, this falls back to the property above, giving 132.
        /// </summary>
        public static int ____xx__x_x_xxxx___
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 30;
                return _x___x_x_xx_x_x_xxxxx__;
            }
        }

        public static int __xxxx_xx___x____x
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 220;
                return 125;
            }
        }

        public static int ____xxx_x__________x__xx
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 670;
                return 165;
            }
        }


        /// <summary>
        /// Returns white whatever the current value is.
        /// </summary>
        public static Xwt.Drawing.Color ___x_x__xxxx_xx___xx_x
        {
            get
            {
                return Xwt.Drawing.Colors.White;
            }
        }

        /// <summary>
        /// A match gives a decoded short string. Otherwise it gives translated text followed by a
        /// decoded suffix.
        /// </summary>
        public static string ___xx_xx__xxx__xxx_____x
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return Decode("B\u0015", "");
                return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("k_\\($5w!\u0005\u0001\0\u0008\u00ADÜôêìÏÂÚ", "\u0092ÒÙïX§§U»"), 0, false) + Decode("~", "");
            }
        }

        public static int _____x_xx__xx___x______
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 24;
                return 16;
            }
        }

        /// <summary>
        /// Returns 12 in both cases.
        /// </summary>
        public static int ____________x_x__
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 12;
                return 12;
            }
        }

        public static bool _x___xx__x_x_xxxx_x____
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return true;
                return false;
            }
        }

        public static bool _xxxxx___xx__x____x__xx_
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// A match gives 368, otherwise -1. The next property follows the same pattern with 698.
        /// </summary>
        public static int _x_xxxx__x__xxx___x_xx
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 368;
                return -1;
            }
        }

        public static int _xx_xxxx___xx___
        {
            get
            {
                if (_xxx_x___xxxxxx___x_xx__ == _x_xx_xxxxxx__xxx__x__x_)
                    return 698;
                return -1;
            }
        }

        /// <summary>
        /// Matching uses exact, case-sensitive string equality against the six model codes. An
        /// unknown model changes nothing, and nothing here clears a match once it has been set.
        /// </summary>
        public static void __xx_xx__x____x_x____xxx(string model)
        {
            if (SupportedModels.Contains(model))
            {
                __x_x__xxx_x_____x_x_x__ = _x_xx_xxxxxx__xxx__x__x_;
                WelreLio._x_x_x_xxxx_xxxxx__xx_xx.___x_xx___x_x_x_x_x_xx__._x__xx___x_xxxx____xx_ = true;
            }
        }

        /// <summary>
        /// Same scheme as the other `Decode` copies. Each character is XORed with `(seed + i*7) %
        /// 255`, where `seed` is the sum of the first four key characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
