using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public static class FileTypeHelper
    {
        /// <summary>
        /// Returns true only for an existing file whose extension, with the dot removed and
        /// lower-cased, is in BrowserExtensions. A missing file, a name with no extension, or a
        /// bare dot all give false.
        /// </summary>
        public static bool IsBrowserFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);
            // GetExtension includes the leading dot, so Length > 1 means at least one character
            // follows it. The dot is dropped before the lookup because the sets hold bare
            // lower-case strings.
            if (ext.Length > 1)
            {
                ext = ext.Substring(1).ToLower();
                return BrowserExtensions.Contains(ext);
            }

            return false;
        }

        /// <summary>
        /// Same steps as IsBrowserFile, looked up in MarkupExtensions.
        /// </summary>
        public static bool IsMarkupFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);
            if (ext.Length > 1)
            {
                ext = ext.Substring(1).ToLower();
                return MarkupExtensions.Contains(ext);
            }

            return false;
        }

        /// <summary>
        /// Same steps as IsBrowserFile, looked up in TextExtensions.
        /// </summary>
        public static bool IsTextFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);
            if (ext.Length > 1)
            {
                ext = ext.Substring(1).ToLower();
                return TextExtensions.Contains(ext);
            }

            return false;
        }

        /// <summary>
        /// Suffix test against one decoded string, ignoring case under the invariant culture;
        /// location must not be null.
        /// </summary>
        public static bool HasPreviewSuffix(string location)
        {
            return location.EndsWith(Deobfuscate(
                    "\u000EWJS",
                    ""),
                StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Adds the first four key characters into one 16-bit char, then XORs character j with
        /// (base + 7j) % 255, so the output keeps the input's length. Example: a base of 300 gives
        /// masks 45, 52 and 59 for j = 0, 1 and 2. Running it twice with the same key restores the
        /// text, because XOR undoes itself.
        /// </summary>
        private static string Deobfuscate(string text, string key)
        {
            var consistentBase =
                (char)(key[0] +
                       key[1] +
                       key[2] +
                       key[3]);

            var chars = text.ToCharArray();
            for (var j = 0; j < chars.Length; j++)
            {
                var c = chars[j];
                chars[j] = (char)(c ^ ((consistentBase + (j * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Resolves url to a MIME type through an external helper. Returns true when the result
        /// equals any of three decoded values; the comparison is exact and case-sensitive.
        /// </summary>
        public static bool HasEmbeddableMimeType(string url)
        {
            var mt = WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_.__xx__x__xxxx_xxx_xx__x_(url);
            return mt == Deobfuscate(
                       "",
                       "") ||
                   mt == Deobfuscate(
                       "\u0007\0\t«õüïÕÝÍÓ\u0093§¤¿",
                       "_b\u008D!ü¬²N") ||
                   mt == Deobfuscate(
                       "øçúâè\u008AÉ×",
                       "");
        }

        /// <summary>
        /// Lower-cases the whole name, then tests six decoded suffixes with EndsWith. Returns true
        /// on the first match and false if none match.
        /// </summary>
        public static bool HasSupportedExtension(string fileName)
        {
            var newExt = fileName.ToLower();
            if (newExt.EndsWith(Deobfuscate(
                                    "{>\u000E\u001A",
                                    "r¨|½SIß9d\u0092H/]üóÞ")) ||
                newExt.EndsWith(Deobfuscate(
                    "³ÃÂÔ",
                    "BîU\u0017G¦")) ||
                newExt.EndsWith(Deobfuscate(
                    "z+\u000C\u000E",
                    ">Üú>l")) ||
                newExt.EndsWith(Deobfuscate(
                    "",
                    "×\u000FT'^`")) ||
                newExt.EndsWith(Deobfuscate(
                    "\u0012):6",
                    "K<?u(Ò\u000F>³\u008C´\u00AD")) ||
                newExt.EndsWith(Deobfuscate(
                    "©ýãû",
                    "IA¢Z\u0083§©'èî")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests contentType for five decoded substrings in turn. Because the ifs are not chained
        /// with else, the format of the last substring found wins. Returns null when none occur,
        /// which IsSupportedContent reads as unsupported. string.Contains is ordinal and
        /// case-sensitive here.
        /// </summary>
        public static string GetFormatFromContentType(string contentType)
        {
            string format = null;
            if (contentType.Contains(Deobfuscate(
                    "",
                    "L¬^\u0095´>/tº")))
            {
                format = Deobfuscate(
                    "{6\u0013\r",
                    "");
            }

            if (contentType.Contains(Deobfuscate(
                    "ìáòýÄ\u0087ßØÚ",
                    "Æ<@BåÐaï")))
            {
                format = Deobfuscate(
                    "g 99",
                    "\u0087¶t\u0096ëL");
            }

            if (contentType.Contains(Deobfuscate(
                    "\u0010íæéð³ÄÃ×",
                    "!\u001BsÉÁ«!\u001B&YFu\u0011?ê")))
            {
                format = Deobfuscate(
                    "Ã\u0093\u0092e",
                    "c1\u001A?ÙúH|");
            }

            if (contentType.Contains(Deobfuscate(
                    "-&3>\u0005H\u000C\u0018\u000C",
                    "")))
            {
                format = Deobfuscate(
                    "+n~j",
                    "É2ñ\u0017´");
            }

            if (contentType.Contains(Deobfuscate(
                    "",
                    "")))
            {
                format = Deobfuscate(
                    "]\t÷ï",
                    "\u00950ÊâÙÍm´y\u000F)");
            }

            return format;
        }

        /// <summary>
        /// Asks an external helper to recognize url; it returns keyWords and a case label through
        /// keyCase. For each of three known labels, the result joins a decoded prefix, keyWords and
        /// decoded trailing text. The first two labels also insert the offset from GetStartOffset.
        /// Returns null when keyWords is null or the label matches none of the three.
        /// </summary>
        public static string GetEmbedUrl(string url)
        {
            string autoType = null;
            string keyWords, keyCase;
            keyWords = WelreLio.___x_xxx_x__x_x_____xxx._xx_x_x___x__xx_x___x_.____x_xxx_x__x___xxxx_(
                url,
                out keyCase);
            // Parsed for every url, even when keyWords turns out null; only the first two branches
            // use it.
            var revisionNumber = GetStartOffset(url);
            if (keyWords != null)
            {
                if (keyCase == Deobfuscate(
                        "\u0087ix`n\u000CKU",
                        "ø¯bóF\u001A\u009A"))
                {
                    autoType = Deobfuscate(
                                   "",
                                   "\u0007k4´gØ\r") +
                               keyWords +
                               Deobfuscate(
                                   "",
                                   "R)\u0004b¥§") +
                               revisionNumber.ToString() +
                               Deobfuscate(
                                   "",
                                   "");
                    return autoType;
                }

                if (keyCase == Deobfuscate(
                        "",
                        "8±\u0007É"))
                {
                    autoType = Deobfuscate(
                                   "©õÅØÐÕÚæº½¿\u0096\u0081ÍÐÏ6=1<\u0002AU^Y-8n}PX_SZ¤øàú\u009D\u0080ÆÁÈ³¹ë÷ð\u0091\u009A\u0083ÕzedljDH\u001AX-$\u007F23\u0007\t\u0017U",
                                   "") +
                               keyWords +
                               Deobfuscate(
                                   "þ»»·¯\u0090Ö",
                                   "ìÃ³]M6P") +
                               revisionNumber.ToString() +
                               Deobfuscate(
                                   "",
                                   "");
                    return autoType;
                }

                // This branch adds no offset; its decoded text after keyWords is the only suffix.
                if (keyCase == Deobfuscate(
                        "\u008Ckdux0FC^",
                        "\u008Eêý\u0083\u00AD]"))
                {
                    autoType = Deobfuscate(
                                   "",
                                   "\u0082\te4,y\u00AD¦öè\"ìÑâ") +
                               keyWords +
                               Deobfuscate(
                                   "Ü\u009E\u0098\u008Clb3%:BGA\u0003]?!=5\u0007T@Q\u001Fèü¨êÎÚÛÄÜ\u00AD¿ïéÇÇ\u0099\u009C\u0098pc/>\u0011\u0017\u001E\u0010\u001Bc\"418\u000E\u0019I\\³¹\u00A0²¹\u0085ÊÁÛ¬\u00AD\u00AD¹¯\u0080\u008E\u0080Ä&8((!\u000BBTK!*+k",
                                   "%»o\u0093Ò#µ)\u001C\u0012ìV4zÀ¯");
                    return autoType;
                }
            }

            return autoType;
        }

        /// <summary>
        /// Finds a two-character decoded marker, ignoring case, and parses everything after it as
        /// an int. Returns 0 when the marker is absent. It also returns 0 when the rest of the
        /// string is not a whole integer, because TryParse sets its out value to 0 on failure. For
        /// example, a tail of 90 gives 90, but 90 followed by other text gives 0.
        /// </summary>
        private static int GetStartOffset(string url)
        {
            var revision = 0;
            var index = url.IndexOf(
                Deobfuscate(
                    "è\u009E",
                    "J\u001ABõS\u009CµZ"),
                StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
            {
                return revision;
            }

            index += 2;
            int.TryParse(
                url.Substring(index),
                out revision);

            return revision;
        }

        /// <summary>
        /// Gets an object for url from an external helper within timeout; a null result means
        /// false. ContentType is read before Close, so the object is released before
        /// classification. Content counts as supported when GetFormatFromContentType finds a format
        /// for it.
        /// </summary>
        public static bool IsSupportedContent(string url, int timeout)
        {
            var res = WelreLio.___x_xxx_x__x_x_____xxx._xx_x_x___x__xx_x___x_._x_x___xxxxx_xx_x_xx_xx_(
                url,
                timeout);
            if (res == null)
            {
                return false;
            }

            var ct = res.ContentType;
            res.Close();
            if (GetFormatFromContentType(ct) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses how to show an attachment. Attachments whose kind equals one specific value, and
        /// whose second property passes an external check, take the web branch. All others go
        /// through the path-based checks in order, and the first that holds decides. The two
        /// delegates judge image and audio by the bare lower-case extension.
        /// </summary>
        public static ViewerKind GetViewerKind(
            _xxxxxx_xx_xxx_xx___x_xx attachment,
            bool allowWeb,
            bool allowPreview,
            Func<string, bool> isImageExtension,
            Func<string, bool> isAudioExtension)
        {
            // Lower-cased under the invariant culture. The dot is stripped only when something
            // follows it, so an empty extension stays empty and the delegate calls below are
            // skipped.
            var ext = Path.GetExtension(attachment.__xxxxx__xxxxxxxxxxx__x_)
                .ToLowerInvariant();
            if (ext.Length > 1)
            {
                ext = ext.Substring(1);
            }

            var isPic = ext == Deobfuscate(
                            "¯\u0082\u008B",
                            "\u008C¿o$G\u00AD¾*\u0008í");
            var isSongArt = ext.Length > 0 && isImageExtension(ext);
            var isSubMusic = ext.Length > 0 && isAudioExtension(ext);
            // Compared with a static value minus its first character, to match the dot-free form
            // of ext.
            var isSeal = ext == _xxx_x_xx_______x__xx___.__x______xx___xxxxxx___x.Substring(1);

            if (attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx &&
                WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_.__xxx__x_x__x_xx_x_x___x(
                    attachment._x______x____x__xxx__xx_))
            {
                // Inside the web branch the order is audio, image, preview suffix, embeddable
                // MIME, video service, then Browser. When allowWeb is false, the branch returns
                // External.
                if (allowWeb)
                {
                    if (isSubMusic)
                    {
                        return ViewerKind.Audio;
                    }

                    if (isSongArt)
                    {
                        return ViewerKind.Image;
                    }

                    if (HasPreviewSuffix(attachment._x______x____x__xxx__xx_))
                    {
                        return ViewerKind.Preview;
                    }

                    // Embedded needs the static flag to be false, while IsVideoServiceUrl needs it
                    // to be true. So for a given flag value, only one of these two returns can be
                    // reached.
                    if (!_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx &&
                        HasEmbeddableMimeType(attachment._x______x____x__xxx__xx_))
                    {
                        return ViewerKind.Embedded;
                    }

                    if (IsVideoServiceUrl(attachment._x______x____x__xxx__xx_))
                    {
                        return ViewerKind.External;
                    }

                    return ViewerKind.Browser;
                }

                return ViewerKind.External;
            }

            // Six kind values count as local files. Only these can get Missing, Preview, Audio,
            // Image, Text or OwnFormat.
            var isLocalFile = attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x ||
                              attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x ||
                              attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x ||
                              attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx ||
                              attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__ ||
                              attachment._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__;
            // Checked first, so a local attachment whose file is gone reports Missing instead of
            // falling through to the extension-based kinds.
            if (isLocalFile && !File.Exists(attachment.__xxxxx__xxxxxxxxxxx__x_))
            {
                return ViewerKind.Missing;
            }

            // The isPic test comes before the image delegate, so that extension always gets
            // Preview, or External when allowPreview is false, even if isImageExtension would also
            // accept it.
            if (isLocalFile && isPic)
            {
                if (!allowPreview)
                {
                    return ViewerKind.External;
                }

                return ViewerKind.Preview;
            }

            if (isLocalFile && isSubMusic)
            {
                return ViewerKind.Audio;
            }

            if (isLocalFile && isSongArt)
            {
                return ViewerKind.Image;
            }

            if (isLocalFile && IsTextFile(attachment.__xxxxx__xxxxxxxxxxx__x_))
            {
                return ViewerKind.Text;
            }

            // && binds tighter than ||, so any path that passes IsBrowserFile enters this block
            // whether or not isLocalFile holds. Inside, a markup extension still yields Markup;
            // anything else yields Browser.
            if (isLocalFile && IsMarkupFile(attachment.__xxxxx__xxxxxxxxxxx__x_) ||
                IsBrowserFile(attachment.__xxxxx__xxxxxxxxxxx__x_))
            {
                if (IsMarkupFile(attachment.__xxxxx__xxxxxxxxxxx__x_))
                {
                    return ViewerKind.Markup;
                }

                return ViewerKind.Browser;
            }

            if (isLocalFile && isSeal)
            {
                return ViewerKind.OwnFormat;
            }

            // Fallback for anything unmatched; GetViewerKind never returns Other.
            return ViewerKind.External;
        }

        /// <summary>
        /// True only when the static flag is set and the external helper returns a non-null result
        /// for url; the provider out value is discarded.
        /// </summary>
        public static bool IsVideoServiceUrl(string url)
        {
            string provider;
            return _____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx &&
                   WelreLio.___x_xxx_x__x_x_____xxx._xx_x_x___x__xx_x___x_.____x_xxx_x__x___xxxx_(url, out provider) != null;
        }

        /// <summary>
        /// Decoded once at type initialization, like the three sets below.
        /// </summary>
        public static readonly string DefaultFormat = Deobfuscate(
            "",
            "\u000CB¸\u000C");

        /// <summary>
        /// The HashSet uses the default ordinal, case-sensitive comparer, which is why the Is*File
        /// methods lower-case the extension before calling Contains.
        /// </summary>
        private static readonly HashSet<string> MarkupExtensions = new HashSet<string>
        {
            Deobfuscate(
                "àòÊ",
                ""),
            Deobfuscate(
                "¨º¿¹",
                "@\u009F ÂåÏ"),
        };

        private static readonly HashSet<string> TextExtensions = new HashSet<string>
        {
            Deobfuscate(
                "÷Å",
                ""),
            Deobfuscate(
                "\u0087\u0082v",
                "0Ú\u0018Ð+=6>Ï\u00A0K4r[t"),
        };

        private static readonly HashSet<string> BrowserExtensions = new HashSet<string>
        {
            Deobfuscate(
                "tWG",
                "ÀÏÅÅÒM\u0098\u0095¿Î0zÝS±"),
            Deobfuscate(
                "\u0093wg}",
                "i÷3g\u0013¤"),
            Deobfuscate(
                "O5-",
                ".¾\u0099µ\u0001wò"),
            Deobfuscate(
                "",
                "s?×c-ép<Ý@"),
        };

        /// <summary>
        /// The explicit numbers fix each member's integer value, so any value stored or compared as
        /// a number stays stable if members are reordered.
        /// </summary>
        public enum ViewerKind
        {
            External = 0, 
            Browser = 1, 
            Text = 2, 
            Preview = 3, 
            Embedded = 4, 
            Image = 5, 
            Audio = 6, 
            OwnFormat = 7, 
            Other = 8, 
            Markup = 9, 
            Missing = 10, 
        }
    }
}
