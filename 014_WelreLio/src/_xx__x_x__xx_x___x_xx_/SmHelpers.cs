/*
 * Sorts file paths and web addresses into content kinds and builds embed markup for providers that
 * a helper identifies. The extension checks strip the dot, lowercase the rest and look it up in
 * small static sets. The suffix, site and content-type checks compare against results of the local
 * Decode, worked out on each call. Classify combines these checks with the item's kind and two
 * predicates from the caller, tests them in a fixed order of priority and returns an
 * SmContentKind. HasKnownContentTypeAsync fetches a response and reuses MapContentType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using WelreLio._x_______xxx_xxx__x_x_;

namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    public static class SmHelpers
    {
        /// <summary>
        /// Returns false for missing files and for names with no characters after the dot. For
        /// example "a.PNG" becomes "png" before the set lookup.
        /// </summary>
        public static bool IsViewableFile(string path)
        {
            if (!File.Exists(path))
                return false;
            string extension = Path.GetExtension(path);
            // Path.GetExtension includes the dot, so a length above 1 means there is at least one
            // character to look up.
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return ViewableExtensions.Contains(extension);
            }
            return false;
        }
        /// <summary>
        /// Same rolling XOR as in the header class: seed from the first four key characters, then
        /// character i XORed with (seed + 7·i) % 255.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0]
                           + key[1]
                           + key[2]
                           + key[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(data);
        }
        public static bool IsMediaFile(string path)
        {
            if (!File.Exists(path))
                return false;
            string extension = Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return MediaExtensions.Contains(extension);
            }
            return false;
        }
        public static bool IsTextFile(string path)
        {
            if (!File.Exists(path))
                return false;
            string extension = Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return TextExtensions.Contains(extension);
            }
            return false;
        }
        public static bool HasLinkSuffix(string location)
        {
            // The comparison ignores case, so suffixes differing only in letter case still match.
            return location.EndsWith(Decode("\u0099Î¡ª", "\u0017[\u009D§(j©"), StringComparison.InvariantCultureIgnoreCase);
        }
        public static bool IsKnownSite(string location)
        {
            // A helper extracts the site from the location. The result must equal one of three
            // decoded values exactly, with an ordinal, case-sensitive ==.
            string site = WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.____xx___x_xxxx_x_xx_xx_(location);
            return site == Decode("UC\\]Ph.;6", "Â9ÃcÏ½Z¹\u0099\"\u0098") || site == Decode("", "°z:«@Gt") || site == Decode("þáàèÖ\u0084ÓÝ", "W\u0018}\u009Ad§B\r");
        }
        public static bool EndsWithKnownSuffix(string location)
        {
            // The input is lowercased once, so the six suffix tests match regardless of the case
            // of the location.
            string lowered = location.ToLower();
            if (lowered.EndsWith(Decode("H\u000F\u0019\u000B", "+\u0008?óas\u0090h<"))
             || lowered.EndsWith(Decode("\u0002TS'", "#fÊ×]>\u0092\"\u0007ø"))
             || lowered.EndsWith(Decode("$avx", "ìôÇ`\u0006cgØuo"))
             || lowered.EndsWith(Decode("/b\u007Fsz", ""))
             || lowered.EndsWith(Decode("|3\u0010\0", "t\u001E2\u008DSRÙP"))
             || lowered.EndsWith(Decode("³×ÝÕ", "c\u0082Z]ó")))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Every test runs, and a later match overwrites an earlier one, so when several substrings
        /// occur the last matching test decides. Returns null when none match.
        /// </summary>
        public static string MapContentType(string contentType)
        {
            string extension = null;
            if (contentType.Contains(Decode("", "¿a.`\u0007«{f")))
            {
                extension = Decode("r\t\u001A\u0016", "þìN\"j\u0090\u008E*i");
            }
            if (contentType.Contains(Decode("", "\u0098Y#[q\u0095Ùd")))
            {
                extension = Decode("ä¡¶¸", "tx¥86gøâ\u0092\tA\u0082\u0087M");
            }
            if (contentType.Contains(Decode("", "÷\rÃ\u0092;")))
            {
                extension = Decode("X\u001Aíí", "]HØ÷|");
            }
            if (contentType.Contains(Decode("ijory\u000CH\\H", "2XT!x\u00025\u0084\u000C?")))
            {
                extension = Decode("à·±\u0093", "ºDôÚöÊ");
            }
            if (contentType.Contains(Decode("b\u007FxGB\u0001FJ$a)53", "²¯/y")))
            {
                extension = Decode("c'-\u0005", "\u009E¹ê\n\u00ADÂÃÃ¯§\u008Fô");
            }
            return extension;
        }
        /// <summary>
        /// Returns null when the helper finds no id or reports a provider other than the three
        /// compared here. Otherwise the id and start offset are placed between decoded markup
        /// fragments.
        /// </summary>
        public static string BuildEmbedCode(string url)
        {
            string markup = null;
            string id, provider;
            id = WelreLio._x_______xxx_xxx__x_x_.SwitchNameAndLabelCommand.__x__x_x_x____xx__x_____(url, out provider);
            int startOffset = ParseStartOffset(url);
            if (id != null)
            {
                if (provider == Decode("WZI7?\u007F::", ""))
                {
                    markup = Decode("\u0010Z\\3)\"3}\u0013\u0002\u0016\rèº©¤¬\u0093\u008F\u0096\u0098×£¤³³\u0096Ô×ÆÎ6(3;Q[S\n\u0019-8'*\u0012R@Y\nóü¼àÏÒÚÀÞ¦ä²·²É\u0088\u0099\u0099fn>", "") + id + Decode("+hVHBC\u0003", "D[K)³\u0081") + startOffset.ToString() + Decode("", "");
                }
                else if (provider == Decode("", "\u0095\u001C9ÅY"))
                {
                    markup = Decode("\u0090ÚÜ³©¢³ý\u0093\u0082\u0096\u008Di5('-\u0014\u000E\u0015\u0019(\"'24\u0017WVIO¶¨³»ÑÛÓ\u008A\u0099\u00AD¸§ª\u0092ÒÀÙ\u008Ar{=cN][C_!e16\rH\u000B\u0018\u001Eæî¾", "\u0095^%\u0093ÚÛ§NQ\u000CÞ") + id + Decode("\u0001682(\u0015U", "Ú\u008CÆ\u0010\\¥Ñ\u00ADñ¡{") + startOffset.ToString() + Decode("", "¯s=óÅ\u0007{®");
                }
                else if (provider == Decode("/\t\n\u000B\u001ARàåü", "¶\u0084ÌQ´ïæ{\u001F\u001BjÎ"))
                {
                    markup = Decode("Z\u0004\u0012\tãäõ·í×Ï\u008E\u009D©¼»¦®ÞÄÝ\u0089mivso\n][T%(`63\u000EE\u0007\u0011\u001Bãâ»", "") + id + Decode("ß\u0093\u0087\u0081\u0090a6\"?AJ^\u000E^:&86:[]R\u001Aïù«çñ×ØÁÛ¨¼òæúÄ\u009C\u009B\u009Du`21,\u0014\u001B\u0017\u001E`/+<;\u000B\u001EL_N¶½±¼\u0082ÏÂÖÓ\u00A0®¼¨\u0085\u008D\u009DËÚ5+-&\u000EAID\\).l", "ÝèKÎS-_Ø\\\u0081à");
                }
            }
            return markup;
        }
        /// <summary>
        /// Returns 0 when the marker is absent or the text after it is not wholly an integer.
        /// </summary>
        static int ParseStartOffset(string url)
        {
            int offset = 0;
            int position = url.IndexOf(Decode("÷·", "7ý\u0012<è#{t"), StringComparison.InvariantCultureIgnoreCase);
            if (position == -1)
            {
                return offset;
            }
            // The marker literal has two characters and Decode keeps the length, so this skips
            // exactly past the marker.
            position += 2;
            // TryParse reads the entire remainder, so "90" gives 90, but "90&x=1" fails and leaves
            // offset at 0.
            int.TryParse(url.Substring(position), out offset);
            return offset;
        }
        public static async Task<bool> HasKnownContentTypeAsync(string url, int timeout)
        {
            HttpWebResponse response = await WelreLio._x_______xxx_xxx__x_x_.SwitchNameAndLabelCommand._xxxxxx_xx______xxx___x(url, timeout);
            if (response == null)
            {
                return false;
            }

            string contentType = response.ContentType;
            // Only the header is needed, so the response is closed before the type is mapped.
            response.Close();

            if (MapContentType(contentType) != null)
                return true;

            return false;
        }
        public static SmHelpers.SmContentKind Classify(____x____x_xxxxxxxxx_xx item, bool resolveLinks, bool allowNoExtension,
            Func<string, bool> isFirstCustomType, Func<string, bool> isSecondCustomType)
        {
            // The extension is lowercased with the invariant culture, so the custom predicates and
            // the native comparison always see lowercase text.
            string extension = Path.GetExtension(item._xxxx__x__x_x_xx_x_x____).ToLowerInvariant();
            if (extension.Length > 1)
            {
                extension = extension.Substring(1);
            }
            bool hasNoExtension = extension == Decode("", "");

            // The predicates run only for a non-empty extension, so callers never receive an empty
            // string.
            bool isFirstCustom = extension.Length > 0 && isFirstCustomType(extension);
            bool isSecondCustom = extension.Length > 0 && isSecondCustomType(extension);

            bool isNative = extension == _x_xx____x_______xxxxx_.___xx__xx______xx____x_.Substring(1);
            // For this kind with an approved location, the order is second custom, first custom,
            // link suffix, known site (only when not on Windows), exclusion, then Generic. Without
            // resolveLinks the result is always None.
            if (item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.__xxxx__xx__x_x_xx__xx_
             && WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.___xx_xxx__xx_xxxxx_xxx(item.__xxx_xxxx__x____))
            {
                if (resolveLinks)
                {
                    if (isSecondCustom)
                        return SmHelpers.SmContentKind.SecondCustom;
                    else if (isFirstCustom)
                        return SmHelpers.SmContentKind.FirstCustom;
                    else if (HasLinkSuffix(item.__xxx_xxxx__x____))
                        return SmHelpers.SmContentKind.Link;
                    else if (!WelreLio.Core.ClientInfo.IsWindows && IsKnownSite(item.__xxx_xxxx__x____))
                        return SmHelpers.SmContentKind.KnownSite;
                    else if (IsExcluded(item.__xxx_xxxx__x____))
                        return SmHelpers.SmContentKind.None;
                    else
                        return SmHelpers.SmContentKind.Generic;
                }
                return SmHelpers.SmContentKind.None;
            }
            // Six item kinds count as file-like. Only these reach the file-existence and extension
            // checks below.
            bool isFileType = item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xx_x___xx___xx__x__x_
                                        || item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.__xx___x___xx_x__xxx
                                        || item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x__x_x__x__x__x_xx_x
                                        || item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___xx_xx__xxxx__xxxxx_x_
                                        || item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xxx_x__x_xxx_xxx__xx__
                                        || item.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.____xxx_xx_x__xx___xxxx_;
            // A missing file wins over every other file check, so MissingFile is returned even
            // when the extension would match a custom type.
            if (isFileType && !File.Exists(item._xxxx__x__x_x_xx_x_x____))
                return SmHelpers.SmContentKind.MissingFile;

            else if (isFileType && hasNoExtension)
            {
                // A file-like item with no extension becomes a Link only when the caller allows
                // it.
                if (!allowNoExtension)
                    return SmHelpers.SmContentKind.None;
                else
                    return SmHelpers.SmContentKind.Link;
            }
            else if (isFileType && isSecondCustom)
                return SmHelpers.SmContentKind.SecondCustom;
            else if (isFileType && isFirstCustom)
                return SmHelpers.SmContentKind.FirstCustom;
            else if (isFileType && IsTextFile(item._xxxx__x__x_x_xx_x_x____))
                return SmHelpers.SmContentKind.TextFile;
            else if (isFileType && IsMediaFile(item._xxxx__x__x_x_xx_x_x____) || IsViewableFile(item._xxxx__x__x_x_xx_x_x____))
            {
                // Media is tested again here to tell MediaFile apart from other entries that land
                // in this branch, which fall back to Generic.
                if (IsMediaFile(item._xxxx__x__x_x_xx_x_x____))
                    return SmHelpers.SmContentKind.MediaFile;
                else
                    return SmHelpers.SmContentKind.Generic;
            }
            else if (isFileType && isNative)
                return SmHelpers.SmContentKind.NativeFile;

            return SmHelpers.SmContentKind.None;
        }
        public static bool IsExcluded(string location)
        {
            // With this body, no location is ever excluded, so the exclusion step in Classify
            // never returns None.
            return false;
        }

        public static readonly string DefaultText = Decode("óÏÜÊÄÓ¥§èöÏ\u0089\u0081\u0081\u0099w${tA@KF\u00130:861\u0003\u001FZ\u001Cëï", "(e\u000C\u0001óõµ-$XH\rp");
        /// <summary>
        /// Each set starts from decoded entries and uses the default case-sensitive comparer. The
        /// Is…File methods therefore lowercase the extension before the lookup.
        /// </summary>
        static readonly HashSet<string> MediaExtensions = new HashSet<string>() { Decode("3?5", "\u0018¨\u000E|"), Decode("$&3\r", "") };
        static readonly HashSet<string> TextExtensions = new HashSet<string>() { Decode("\u0001\u0017", "|\u008CZ\tP,/dÊ¯"), Decode("9,/", "\u009A2\u0019g®8»Á") };
        static readonly HashSet<string> ViewableExtensions = new HashSet<string>() { Decode("\u0099\u008Cm", "ïP\u00810}¼m\u0010"), Decode("âåõó", "uÏTð\r\u009F.Cý\u0087£"), Decode("²¾¨", "ç\u00A0>ú\u0095E"), Decode("snw", "v\u009Bì\u0004ø|òÆ\u001B8\u0082Ut") };
        /// <summary>
        /// Members are numbered in order from None = 0 to MissingFile = 10. Classify can return
        /// every member except Reserved.
        /// </summary>
        public enum SmContentKind
        {
            None = 0,
            Generic,
            TextFile,
            Link,
            KnownSite,
            FirstCustom,
            SecondCustom,
            NativeFile,
            Reserved,
            MediaFile,
            MissingFile,
        }
    }
}
