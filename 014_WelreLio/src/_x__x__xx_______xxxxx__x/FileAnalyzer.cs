/*
 * Classifies files and web addresses by their extension, name ending, presence on disk and HTTP
 * content type. Every string the class compares against is stored encoded and turned back into
 * text by Decode, either once when the static fields initialize or each time a method runs. The
 * three extension predicates follow one pattern: the file must exist, and then its lowercase
 * extension without the dot is looked up in one set. The classification method combines these
 * predicates with caller-supplied extension filters and outside lookups to pick a member of the
 * nested enum. The content-type helper backs the web-address check.
 */
namespace WelreLio._x__x__xx_______xxxxx__x
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using _xx__xxx______xxx_xx___xx;
    using _x_xx_x_____x___xx__xx_x_;
    using _x__xxxxxxx__xxxxxxxx_x__;
    #endregion Usings

    /// <summary>
    /// Utility class for file analysis.
    /// </summary>
    public static class FileAnalyzer
    {
        #region Binary files
        /// <summary>
        /// True only when the file exists and its extension, with the dot removed and lowercased,
        /// is in BinaryExtensions. File.Exists runs first, so a missing path never reaches the
        /// extension lookup.
        /// </summary>
        public static bool _x_x___xx____x_xx___x___(string _xxxxx_x_x_______x_x__x_)
        {
            if (!File.Exists(_xxxxx_x_x_______x_x__x_))
            {
                return false;
            }
            string extension = Path.GetExtension(_xxxxx_x_x_______x_x__x_);
            // Path.GetExtension includes the leading dot, so a length of 1 or less means there is
            // no extension or only a lone dot. Either case falls through to false.
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                if (BinaryExtensions.Contains(extension))
                {
                    return true;
                }
            }
            return false;
        }
        public static readonly string _x_____x____x_x_x_x___ =
           Decode("Ò¬½µ¥°\u0084\u0080ÉÕ-g\u007Fc{V\u0003ZW /*%r\u0017\u001B\u001B\u0017îâü»ûÊÌ", "");
        /// <summary>
        /// The sets hold extensions without the dot and in lowercase, matching the form the
        /// predicates produce. They are decoded once, during static initialization, before any
        /// method of the class runs.
        /// </summary>
        private static readonly HashSet<string> InfoExtensions =
            new HashSet<string>() { Decode("ïóÉ", "vãRê\u008Feõ¦"), Decode("\u0017÷äü", "á!\u0017cÅ\u0097e¯å") };
        private static readonly HashSet<string> ScriptExtensions =
            new HashSet<string>() { Decode("y\u007F", "\u0019[¦øØÁû\u000BD'Ñ\u001Cß\u0082}{"), Decode("\u001F\n\r", "D\u001C\u008F{3") };
        private static readonly HashSet<string> BinaryExtensions =
            new HashSet<string>() { Decode("\u0090tj", "2ûò×°\u000E?"), Decode("9,2\n", "*\u000CBØèÀ©øÚ"),
                Decode("hTN", "\u0016¾zË\u0007X"), Decode("!<9", "") };
        #endregion Binary files
        #region Decoding
        /// <summary>
        /// The transform is its own inverse, so applying it to encoded text gives back the plain
        /// text, and every output has the same length as its input. The seed is the sum of the
        /// first four key characters, truncated to a 16-bit char.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1]
            + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length;
                i++)
            {
                // Each character is XORed with (seed + i*7) % 255, which always lies between 0 and
                // 254. With a seed of 100, character 0 uses 100, character 1 uses 107, and
                // character 22 uses 254. Character 23 wraps to (100 + 161) % 255 = 6.
                chars[i] =
                    (char)(chars[i]
                          ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        #endregion Decoding
        #region Info files
        /// <summary>
        /// Same existence check and extension handling as the binary predicate, but the lookup goes
        /// to InfoExtensions.
        /// </summary>
        public static bool ____x___xxxx_x__xx___x_x(string __xx_xxx_xxx____x___x_x_)
        {
            if (!File.Exists(__xx_xxx_xxx____x___x_x_))
            {
                return false;
            }
            string extension = Path.GetExtension(__xx_xxx_xxx____x___x_x_);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                if (InfoExtensions.Contains(extension))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Info files
        #region Script files
        /// <summary>
        /// Same pattern again, with the lookup done in ScriptExtensions.
        /// </summary>
        public static bool __xx_x_________xx_____xx(string _x__xxx__x___xx__x__x___)
        {
            if (!File.Exists(_x__xxx__x___xx__x__x___))
            {
                return false;
            }
            string extension = Path.GetExtension(_x__xxx__x___xx__x__x___);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                if (ScriptExtensions.Contains(extension))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Script files
        #region File name suffix
        /// <summary>
        /// This only tests the end of the string and never touches the disk. It ignores case using
        /// invariant-culture rules.
        /// </summary>
        public static bool ___xx_x_____x__x_xxxx_xx(string __xxx__xxx___x__xxxxx)
        {
            return __xxx__xxx___x__xxxxx.EndsWith(Decode("¼éÄÁ", ">ô\u008CÒ»"), System.StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion File name suffix
        #region Reference files
        public static bool _x_xx_xxxx___xx____x__x_(string _xx__x____x_x__x______)
        {
            // The name returned by the outside helper must equal one of three decoded names
            // exactly, including case.
            string name = WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._xx__x__xxxx_x_x___x_xxx(_xx__x____x_x__x______);
            return name == Decode("", "Ñ/\r)'R") || name == Decode(";$-O\u0011\0\u0003\tñé÷·ÃÈÃ", "")
            || name == Decode("À¯²º\u00A0ò\u0081\u008F", "ðA\u008DùÎ9\u0084");
        }
        #endregion Reference files
        #region Name endings
        /// <summary>
        /// The input is lowercased with the current culture before the six suffix tests, so its
        /// original casing doesn't matter. EndsWith here also uses culture-sensitive comparison.
        /// </summary>
        public static bool ____xxxx_x_xx___x__x_xx(string _xx__xxx_____xxx_x____)
        {
            string lower = _xx__xxx_____xxx_x____.ToLower();
            if (lower.EndsWith(Decode("Z\u0019ïù", "Ð%??")) || lower.EndsWith(Decode("\u009CÞ©¡", ""))
                || lower.EndsWith(Decode("\u0016O(*", ""))
                || lower.EndsWith(Decode(">}n@K", "1;ÆÜß¿è")) ||
                 lower.EndsWith(Decode("", "±Ã=,è\u001ES\u0015")) || lower.EndsWith(Decode("", "\u0082ÀÕJV<N9")))
            {
                return true;
            }
            return false;
        }
        #endregion Name endings
        #region Content types
        /// <summary>
        /// The tests are separate if statements rather than an else-if chain. If the input contains
        /// several markers, the last match wins, and null means none matched. Contains is ordinal
        /// and case-sensitive.
        /// </summary>
        public static string _x__xxxxxxx_xxx________x(string _x_x_xx_xxx_xx__xxxx__)
        {
            string result = null;
            if (_x_x_xx_xxx_xx__xxxx__.Contains(Decode("ìáòýÄ\u0087ÅÆØ£", "\u0019é^$Q'$U")))
            {
                result = Decode("ªáâþ", "\u0088'éê(\u008E");
            }
            if (_x_x_xx_xxx_xx__xxxx__.Contains(Decode("\u001F\u0010åì÷¶ÐÉÉ", "")))
            {
                result = Decode("X\rêì", "");
            }
            if (_x_x_xx_xxx_xx__xxxx__.Contains(Decode("ØÕÞ¡¨û¼\u008B\u008F", "")))
            {
                result = Decode("\u008DÍØÞ", "íéWt`g\u0090\u0002ÜÚß");
            }
            if (_x_x_xx_xxx_xx__xxxx__.Contains(Decode("henqx\u000BI_I", "\u001C~%AF\u0096°")))
            {
                result = Decode("3FFB", "WOn\u0008Ym");
            }
            if (_x_x_xx_xxx_xx__xxxx__.Contains(Decode("\u009E\u0093gjq4Q_W\u001CF( ", "ÈÃ*Aêâ¬\u0093r,")))
            {
                result = Decode("ã§\u00AD\u0085", "Ó\u0006\u000Bèysú¼\u000CÃ÷Ð");
            }
            return result;
        }
        #endregion Content types
        #region Messages
        /// <summary>
        /// The outside lookup returns a name and sets kind. No message is produced when the name is
        /// null or when kind matches none of the three decoded values. The number is parsed before
        /// either check, and the third branch doesn't use it.
        /// </summary>
        public static string _xx_xxxxxxx__x_xxx____xx(string _____xx_xxxx_xxx_x__x_x)
        {
            string message = null;
            string name, kind;
            name =
                WelreLio._x__x_xx___x___xxx__xxx_._x_xx__x_xxx_x_xx_x_xx__._xx__xx__x_xxxx__x___x_(
                    _____xx_xxxx_xxx_x__x_x, out kind);
            int number = ParseNumber(_____xx_xxxx_xxx_x__x_x);
            if (name != null)
            {
                if (kind == Decode("gJYGOo**", ""))
                {
                    message = Decode("", "Ù³mçäµ³") + name + Decode("O\u0004\näþç§", "ÒËbo£`áq") + number.ToString()
                        + Decode("ÔÚd{qz{GCA^$:rqmCUNVéáüôñÆ\u0094", "\u0085\u009EÔúbTJè;");
                }
                else
                 if (kind == Decode("", "ì¦0+?[óò\u0096Ã\u0010Ií©>\rïE"))
                {
                    message = Decode("", "B\u008B©ÁæXH") + name + Decode("\u0012GO#;$j", "¶&È\u0087") + number.ToString()
                        + Decode("©µúÑËÜÝÝ©¿°¾\u0090Ô×ÇÙ81;rD[QZ[{", "%\u001Acë\u0014f");
                }
                else
                 if (kind == Decode("VNCPSm)>5", "-½íGB\u0080S\u0010"))
                {
                    message = Decode("S\u001F\u001Böêÿü\u0080ÔÜÖ\u0081ä¢¥¬¯\u0095×ÛÔsfpazT\u0003BR/,?y=\n\u0001\\\u000Cèìêù²", "nY°ö'Áé\u009A\u009Cò") + name + Decode("\u001D]YCR qc|\0\u0005\u001FM\u001Fýçû÷Å\u009A\u009E\u0093Ý®ºê¨°\u0094\u0099\u0086\u009Aj~,(8\u0006Z]_6!mpoU\\V]¡àêÿúÌß\u008F\u009Eñ÷þðûÃ\u008C\u0083\u0099mblznGOC\u0005\u0018vjjgM\0\u0016\u0005\u001Fèé\u00AD",
                        "");
                }
            }
            return message;
        }
        
        /// <summary>
        /// Decode keeps lengths, so the marker is two characters long, which is why the index moves
        /// forward by 2. Everything after the marker must parse as a whole integer. For example, a
        /// remainder of "42" gives 42, while "42 x" makes TryParse fail, which sets the result to
        /// 0.
        /// </summary>
        private static int ParseNumber(string text)
        {
            int number = 0;
            int index = text.IndexOf(Decode("´ú", "f(\u0011!¿®"), System.StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
            {
                return number;
            }
            index += 2;
            int.TryParse(text.Substring(index), out number);
            return number;
        }
        #endregion Messages
        #region Web addresses
        /// <summary>
        /// False when the outside request returns no response. The content type is read before the
        /// response is closed. The result is true only when the content-type helper recognizes that
        /// value.
        /// </summary>
        public static bool _____xxx_x__x_x____xx_x_(string ___xx__xx__xxx_xxxx__x__, int ____xxxxxxxx_xxx__xx_x)
        {
            System.Net.HttpWebResponse response = WelreLio._x__x_xx___x___xxx__xxx_._x_xx__x_xxx_x_xx_x_xx__.___x____x__xxx_x_xx(
                ___xx__xx__xxx_xxxx__x__, ____xxxxxxxx_xxx__xx_x);
            if (response == null)
            {
                return false;
            }
            string contentType = response.ContentType;
            response.Close();
            if (_x__xxxxxxx_xxx________x(contentType) != null)
            {
                return true;
            }
            return false;
        }
        #endregion Web addresses
        #region Classification
        public static FileAnalyzer.____x___x__x___x _xx_xx_xx_xx_x_xxx_x_x_(___xx_x___x_x_xx_xx_x_x ___xxxxx__x_x_x_xxxxx__, bool __x____xxxxx_x__x__x_, bool ___xxx___x_xx__xx__xxx__, Func<string, bool> ____x____x_x__x_xx, Func<string, bool> __x____x__x_xx__x_x__x__)
        {
            // ToLowerInvariant runs on the whole extension before the dot is stripped. A lone "."
            // keeps its dot and still counts as non-empty for the filter calls.
            string extension = Path.GetExtension(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__).ToLowerInvariant();
            if (extension.Length > 1)
            {
                extension = extension.Substring(1);
            }
            bool matchesFixed = extension == Decode(">1:", "");
            // Both filters run for every non-empty extension, even when a later branch ignores
            // their results. The caller's delegates should therefore be cheap and free of side
            // effects.
            bool matchesFirstFilter = extension.Length > 0 && ____x____x_x__x_xx.Invoke(extension);
            bool matchesSecondFilter = extension.Length > 0 && __x____x__x_xx__x_x__x__.Invoke(extension);
            // The comparison value has its first character removed, so that value is expected to
            // begin with a dot.
            bool matchesDefault = extension == __xx__xxxxxxxxxx________.__xx__x__xx___x____.Substring(1);
            if (___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xx_x______xxx_xx_xxx__
             && WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx.__xx__xxx__xxx_x__xx__x_(___xxxxx__x_x_x_xxxxx__.___x__x__x__xxx_xx_x_x_x))
            {
                // When the first flag is off, this kind always yields the enum's first member.
                // When it is on, the second filter is checked before the first, and both are
                // checked before the name-based tests.
                if (__x____xxxxx_x__x__x_)
                {
                    if (matchesSecondFilter)
                    {
                        return FileAnalyzer.____x___x__x___x._______x_x_xx_x_x_x___x_;
                    }
                    else if (matchesFirstFilter)
                    {
                        return FileAnalyzer.____x___x__x___x.__x__x__x___xxxxxxx__x_x;
                    }
                    else if (___xx_x_____x__x_xxxx_xx(___xxxxx__x_x_x_xxxxx__.___x__x__x__xxx_xx_x_x_x))
                    {
                        return FileAnalyzer.____x___x__x___x.__x_xxx___xxxxxx___xxxx_;
                    }
                    else if (!_____x_xxxxxxxx_x__xx__._xxx_x__x____xxxx______x && _x_xx_xxxx___xx____x__x_(___xxxxx__x_x_x_xxxxx__.___x__x__x__xxx_xx_x_x_x))
                    {
                        return FileAnalyzer.____x___x__x___x.__xxxx____x_x_xxxx_xx_x_;
                    }
                    else if (___x_x___x__x_xx__xxxx_x(___xxxxx__x_x_x_xxxxx__.___x__x__x__xxx_xx_x_x_x))
                    {
                        return FileAnalyzer.____x___x__x___x._x________xx__xx_x__x_x_;
                    }
                    return FileAnalyzer.____x___x__x___x._xx_x_x__x_xx_x__xx_xx__;
                }
                else return FileAnalyzer.____x___x__x___x._x________xx__xx_x__x_x_;
            }
            // Only these six kinds take part in the extension-based branches below. Any other kind
            // can reach the binary test at most, and otherwise falls to the final else.
            bool isFileKind = ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xxx___xx_x__xxxx___x_ ||
                       ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xx_xx_x__x_____x__x__x_ ||
                       ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.___xx_xxxx_x_xxxxx__xx ||
                       ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.___xx__x_x_xxx_x_x_xxx_ ||
                       ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.__x__x__xx_x__xx_x_x ||
                       ___xxxxx__x_x_x_xxxxx__.___xxx___xx_xxxxxx__xx_ == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xx_x_xx__x_xxxxxxxx_x_x;
            // A missing file is reported before any extension rule is applied, so it takes
            // priority over every match.
            if (isFileKind && !File.Exists(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__))
            {
                return FileAnalyzer.____x___x__x___x.__x__x_x____xx___x_xx__x;
            }
            // The non-short-circuit & gives the same result as && here because both operands are
            // plain bools.
            if (isFileKind & matchesFixed)
            {
                if (!___xxx___x_xx__xx__xxx__)
                {
                    return FileAnalyzer.____x___x__x___x._x________xx__xx_x__x_x_;
                }
                return FileAnalyzer.____x___x__x___x.__x_xxx___xxxxxx___xxxx_;
            }
            else if (isFileKind && matchesSecondFilter)
            {
                return FileAnalyzer.____x___x__x___x._______x_x_xx_x_x_x___x_;
            }
            else if (isFileKind & matchesFirstFilter)
            {
                return FileAnalyzer.____x___x__x___x.__x__x__x___xxxxxxx__x_x;
            }
            else if (isFileKind && __xx_x_________xx_____xx(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__))
            {
                return FileAnalyzer.____x___x__x___x.____x__x__xx__xxx_xx_x_;
            }
            else if (isFileKind && ____x___xxxx_x__xx___x_x(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__) || _x_x___xx____x_xx___x___(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__))
            {
                if (____x___xxxx_x__xx___x_x(___xxxxx__x_x_x_xxxxx__.__xx__xxx__x_______xx__))
                {
                    return FileAnalyzer.____x___x__x___x.__xx_____x__x_xxxx__xx_;
                }
                return FileAnalyzer.____x___x__x___x._xx_x_x__x_xx_x__xx_xx__;
            }
            else if (isFileKind & matchesDefault)
            {
                return FileAnalyzer.____x___x__x___x._xx_xxxx_xxxxx_x__x__x_x;
            }
            else
            {
                return FileAnalyzer.____x___x__x___x._x________xx__xx_x__x_x_;
            }
        }
        /// <summary>
        /// Needs the static flag to be set and a non-null name from the outside lookup; the out
        /// kind is discarded.
        /// </summary>
        public static bool ___x_x___x__x_xx__xxxx_x(string ___xxx__x_xxxx___x_x____)
        {
            string kind;
            return _____x_xxxxxxxx_x__xx__._xxx_x__x____xxxx______x && WelreLio._x__x_xx___x___xxx__xxx_._x_xx__x_xxx_x_xx_x_xx__._xx__xx__x_xxxx__x___x_(___xxx__x_xxxx___x_x____, out kind) != null;
        }
        #endregion Classification
        #region Kinds
        /// <summary>
        /// The result type of the classification method. The first member has value 0 and is the
        /// one returned on fallback paths.
        /// </summary>
        public enum ____x___x__x___x
        {
            _x________xx__xx_x__x_x_,
            _xx_x_x__x_xx_x__xx_xx__,
            ____x__x__xx__xxx_xx_x_,
            __x_xxx___xxxxxx___xxxx_,
            __xxxx____x_x_xxxx_xx_x_,
            __x__x__x___xxxxxxx__x_x,
            _______x_x_xx_x_x_x___x_,
            _xx_xxxx_xxxxx_x__x__x_x,
            __xx_x_xx___x_xxxxxx____,
            __xx_____x__x_xxxx__xx_,
            __x__x_x____xx___x_xx__x
        }
        #endregion Kinds
    }
}
