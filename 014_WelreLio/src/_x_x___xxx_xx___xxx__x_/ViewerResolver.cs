/*
 * Maps attachments and URLs to a ViewerKind and supplies helpers for that choice. Resolve runs a
 * URL attachment through preview, external viewer, PDF, media and block checks, and a file
 * attachment through existence, PDF, preview, external viewer, text, HTML, image and native
 * checks, returning the first match. File tests lowercase the extension and look it up in fixed
 * sets, while URL tests compare suffixes or hosts with fixed strings produced by Unscramble.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace WelreLio._x_x___xxx_xx___xxx__x_
{
    public static class ViewerResolver
    {
        public static bool IsImageFile(string path)
        {
            // A path that does not exist returns false before the extension is read, so the check
            // also tests existence.
            if (!File.Exists(path))
            {
                return false;
            }
            var extension = Path.GetExtension(path);
            // Path.GetExtension keeps the leading dot, so only what follows it is looked up:
            // "photo.JPG" becomes "jpg" through culture-sensitive ToLower. A path without an
            // extension gives an empty string and returns false.
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return ImageExtensions.Contains(extension);
            }
            return false;
        }

        private static string Unscramble(string text, string key)
        {
            // A key shorter than four characters returns the text unchanged; otherwise character i
            // is XORed with (seed + 7i) % 255, where seed is the first four key characters summed
            // into a char.
            if (key.Length < 4) return text;
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public static bool IsHtmlFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            var extension = Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return HtmlExtensions.Contains(extension);
            }
            return false;
        }

        public static bool IsTextFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            var extension = Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return TextExtensions.Contains(extension);
            }
            return false;
        }

        public static bool IsPdfUrl(string url)
        {
            return url.EndsWith(Unscramble("\u0001FY\"", ""), StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsMediaUrl(string url)
        {
            // The value compared is the URL's host from UrlHelper.GetHost, matched exactly and
            // case-sensitively against three fixed strings.
            string contentType = WelreLio.Utilities.UrlHelper.GetHost(url);
            return contentType == Unscramble("\u0084\u0090lm`8~KF", "") || contentType == Unscramble("\u000E÷ð\u00A0ìóÖÞÄÚÚè®»¶", "ûf}\u0099¤\u0091[-í") || contentType == Unscramble("}dgmU\tLP", "\u009Cª\u0018¤¾&ª");
        }

        public static bool HasVideoExtension(string path)
        {
            // The path is lowercased with the current culture and its end is compared with six
            // fixed suffixes by culture-sensitive EndsWith.
            string lower = path.ToLower();
            if (lower.EndsWith(Unscramble("7BJ^", "u¾Ø\u000C")) || lower.EndsWith(Unscramble("9yLJ", "\\\u00ADý\u000F9[md\u0004G")) || lower.EndsWith(Unscramble("ü©\u008E\u0080", "(@\u00A0É²\u009DÄ;")) || lower.EndsWith(Unscramble("", "¼°ëû\u007Fï4\u001BÌÝ\u009E")) || lower.EndsWith(Unscramble("z1\u0012\u000E", "t\u000F(¨>ZÃh")) || lower.EndsWith(Unscramble("©ýãû", "\u001E·Q`b")))
            {
                return true;
            }
            return false;
        }

        public static readonly string SupportedExtensions = Unscramble("«§¤²¬\u008B\u008D\u009FÀ-&~xj@_\u001CS,)(3.K\u0018\u0002\u0010îéëç²ÄÃ×", "aJX¾¹ýAÔ\u00019\u0082£<Æ");

        /// <summary>
        /// These sets use the default case-sensitive comparer, which is why the Is*File methods
        /// lowercase the extension before calling Contains.
        /// </summary>
        private static readonly HashSet<string> HtmlExtensions = new()
        {
            Unscramble("R\\T", "\u0082UfëcÚ?eæ:þ"),
            Unscramble("øêÏÉ", "\u00A0 %¬a×[ï0k\u008F")
        };

        private static readonly HashSet<string> TextExtensions = new()
        {
            Unscramble("4\u0004", "Ø¯òÝ8¤"),
            Unscramble("úíè", "Ç\u0017Gh")
        };

        private static readonly HashSet<string> ImageExtensions = new()
        {
            Unscramble("\u001E\té", "\u0097åå\u0013Ê»ÍoÖ_öEÖå"),
            Unscramble("\\O/%", "9\u0091|ì|ûÙ\u00ADàÓ"),
            Unscramble("L0*", ")\u0008ªc°"),
            Unscramble("L',", "Ó¢ÕïÎ\u008A")
        };

        /// <summary>
        /// Values are set explicitly; Resolve can return every kind except Unknown.
        /// </summary>
        public enum ViewerKind
        {
            None = 0,
            Browser = 1,
            Text = 2,
            Pdf = 3,
            Media = 4,
            ExternalViewer = 5,
            Preview = 6,
            Native = 7,
            Unknown = 8,
            Html = 9,
            Missing = 10
        }

        public static ViewerKind Resolve(WelreLio.Core.AttachmentItem item, bool allowWebContent, bool allowPdf, Func<string, bool> supportsExternalViewer, Func<string, bool> supportsPreview)
        {
            // The extension always comes from FilePath, even for URL attachments, so the preview
            // and external viewer checks use the file path's extension, not the URL's.
            var extension = Path.GetExtension(item.FilePath).ToLowerInvariant();
            if (extension.Length > 1)
            {
                extension = extension.Substring(1);
            }
            var isPdf = extension == Unscramble("\0\u0013\u0018", "(\u0096aPo");
            // With no extension, neither delegate is invoked and both flags are false.
            var hasExternalViewer = extension.Length > 0 && supportsExternalViewer.Invoke(extension);
            var hasPreview = extension.Length > 0 && supportsPreview.Invoke(extension);
            var isNative = extension == WelreLio.Utilities.FileConstants.NativeExtension.Substring(1);
            // Only an ExternalUrl whose Location passes UrlHelper.IsUrl takes this branch; one
            // that fails falls through to the file checks, where only the image test can match it.
            if (item.Type == WelreLio.Core.Model.AttachmentType.ExternalUrl && WelreLio.Utilities.UrlHelper.IsUrl(item.Location))
            {
                // When web content is not allowed, every URL attachment gets None; otherwise the
                // checks run in order, the first hit wins, and Browser is the fallback.
                if (allowWebContent)
                {
                    if (hasPreview)
                    {
                        return ViewerKind.Preview;
                    }

                    if (hasExternalViewer)
                    {
                        return ViewerKind.ExternalViewer;
                    }

                    if (IsPdfUrl(item.Location))
                    {
                        return ViewerKind.Pdf;
                    }

                    // While _______x_xx__xx_x.IsMac is true, Media is never chosen and such URLs
                    // go on to the block check and then Browser.
                    if (!_______x_xx__xx_x.IsMac && IsMediaUrl(item.Location))
                    {
                        return ViewerKind.Media;
                    }

                    if (IsBlockedUrl(item.Location))
                    {
                        return ViewerKind.None;
                    }

                    return ViewerKind.Browser;
                }

                return ViewerKind.None;
            }

            // Files, folders, notes files and imported files all count as file attachments and all
            // go through File.Exists, which returns false for a directory path.
            bool isFileAttachment = item.Type == WelreLio.Core.Model.AttachmentType.InternalFile || item.Type == WelreLio.Core.Model.AttachmentType.ExternalFile || item.Type == WelreLio.Core.Model.AttachmentType.InternalFolder || item.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder || item.Type == WelreLio.Core.Model.AttachmentType.NotesFile || item.Type == WelreLio.Core.Model.AttachmentType.ImportedFile;

            if (isFileAttachment && !File.Exists(item.FilePath))
            {
                return ViewerKind.Missing;
            }

            // PDF is tested before preview and external viewers, so a PDF never reaches them; with
            // allowPdf false it resolves to None instead of trying another viewer.
            if (isFileAttachment & isPdf)
            {
                if (!allowPdf)
                {
                    return ViewerKind.None;
                }

                return ViewerKind.Pdf;
            }

            if (isFileAttachment & hasPreview)
            {
                return ViewerKind.Preview;
            }

            if (isFileAttachment & hasExternalViewer)
            {
                return ViewerKind.ExternalViewer;
            }

            if (isFileAttachment && IsTextFile(item.FilePath))
            {
                return ViewerKind.Text;
            }

            // && binds tighter than ||, so an existing image file reaches this branch whatever the
            // attachment type; inside, an HTML file gives Html and anything else, images included,
            // gives Browser.
            if (isFileAttachment && IsHtmlFile(item.FilePath) || IsImageFile(item.FilePath))
            {
                if (IsHtmlFile(item.FilePath))
                {
                    return ViewerKind.Html;
                }

                return ViewerKind.Browser;
            }

            if (isFileAttachment & isNative)
            {
                return ViewerKind.Native;
            }

            return ViewerKind.None;
        }

        private static int ParseStartTime(string url)
        {
            var seconds = 0;
            // Finds a fixed two-character marker, ignoring case, and parses everything after it as
            // seconds.
            var index = url.IndexOf(Unscramble("ý\u00AD", "öpý$N§\u00AD®"), StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
            {
                return seconds;
            }
            index += 2;
            // TryParse needs the rest of the URL to be only a number; on failure it sets seconds
            // to 0, so "90" after the marker gives 90 but "90&x=1" gives 0. A missing marker also
            // gives 0.
            int.TryParse(url.Substring(index), out seconds);
            return seconds;
        }

        public static bool IsBlockedUrl(string url) => false;

        public static async Task<bool> IsPlayableUrlAsync(string url, int timeout)
        {
            HttpWebResponse response = await WelreLio.___x_xx_x___xx__x__x.AsyncWebHelper.GetResponseAsync(url, timeout);
            if (response == null)
            {
                return false;
            }
            string contentType = response.ContentType;
            // Only the content type is needed, so the response is closed before classification to
            // release the connection.
            response.Close();
            if (GetMediaType(contentType) == null)
            {
                return false;
            }
            return true;
        }

        public static string GetMediaType(string contentType)
        {
            string mediaType = null;
            // Five ordinal, case-sensitive substring tests run in sequence with no else, so when
            // several match the last one decides; no match returns null, and a null contentType
            // throws.
            if (contentType.Contains(Unscramble("«", "\u000C|\u0004ä`btúô5\u008D")))
            {
                mediaType = Unscramble("j!\">", "b½\u0084\u009Fh¢");
            }
            if (contentType.Contains(Unscramble("ÓþÏ§", "\u00A0ì×\\f]3>ó\u0018P")))
            {
                mediaType = Unscramble("\u008DÚßß", "U\u009D÷¸m\t");
            }
            if (contentType.Contains(Unscramble("õÏ°©", "pW\n\u0083Â¯\u00ADE")))
            {
                mediaType = Unscramble("\u00ADíøþ", "\u0013Þ¾Ò¹");
            }
            if (contentType.Contains(Unscramble("\u0005\u001E\u001Bæí\u00A0ôðÔ", "ÙÁ;\u0095F")))
            {
                mediaType = Unscramble("&m{m", "=\u0093\u00034!Ö\u00ADi");
            }
            if (contentType.Contains(Unscramble("øõþÁÈ\u009BÈ´®û¯³\u0089", "\u0095h»×è\u00ADìe!ðR")))
            {
                mediaType = Unscramble("î´¸²", "_L$ðt2aè6þàQ");
            }
            return mediaType;
        }

        public static string GetEmbedHtml(string url)
        {
            string html = null;
            // ParseVideoId supplies both the id and the provider name; a null id returns null
            // without the provider being checked.
            string videoId = WelreLio.Utilities.WebHelper.ParseVideoId(url, out string provider);
            int startSeconds = ParseStartTime(url);
            if (videoId != null)
            {
                // The provider is compared exactly with three fixed names, and any other provider
                // leaves html null.
                if (provider == Unscramble("ùèûáé\u008DÈÔ", "ÖÕæì¤"))
                {
                    // The markup is fixed text with the id and the start seconds spliced in
                    // unescaped.
                    html = Unscramble("\u0089Õ¥¸°µºÆ\u009A\u009D\u009Fwb,?.\u0016\u001D\u0011\u001Cb!5>9\r\u0018N]°¸¿³º\u0084ØÀÚýà¦¡¨\u0093\u0099Ë×/pyb2ZEDLJ$(z8\r\u0004_\u0012\u0013çé÷µ", "7Ì~3¹\u000B") + videoId + Unscramble("¯¦¬í§º¼ÞðÔê¸°À²", "¾öéÄ\u0002h") + startSeconds.ToString() + Unscramble("¿½¶ï´èÔß", "\r1ë1¬\u0094Þg'«");
                }
                else if (provider == Unscramble("³ÝÍÑÏé", "'ÔhC³û\u009Däø\u0095Ã"))
                {
                    html = Unscramble("\u0099ÅÕÈ\u00A0¥ªöª\u008D\u008F\u0086\u0091</>&-\u0001\u000C\u0012Q%.)=(^M@HO£ª´èÐÊ\u008D\u0090Ö±¸£©ÛÇÀ\u0081\u008Ar\"juT\\ZTXj(=4O\u0002\u0003\u0017\u0019ç¥", "%·m[û%¼\u008C\u007FÔ¿³\u000F\r") + videoId + Unscramble("\u0096ÃÃß·¸î", "Ð\u0016B\u0080É") + startSeconds.ToString() + Unscramble("<\u0002OBVS .<(\u0005\r\u001DKZ´¬¬¥\u008FÎÈÇÝ®¯ï", "");
                }
                else if (provider == Unscramble("][T%(`63\u000E", "Ð\u009DÀû¼º"))
                {
                    // This provider's markup takes only the id; the parsed start time is not
                    // inserted.
                    html = Unscramble(" JLCYR#m')\u0001TW\u001F\nñüà\u00A0\u008E\u0087ßÚÜ½®\u00A0÷\u0096\u008E\u0083\u0090\u0093*h}t\u000FQGQY,e", "¶Âìµ_\u008Bêñ¸") + videoId + Unscramble("ý½¹£²\u0080ÑÃÜcd`,|\\@ZT$u\u007Fp<\t\u001BI\tïõúçýÊÞ\u008C\u0088\u0098æº½¿\u0096\u0081ÍÐÏ6=1<\u0002AU^Y-8n}PX_SZ¤íàøÍÂÌÚÎ§¯£åøÖÊÊÇ,cwj~KH\n", "0º\tÎ¯\u0080¦\u007Fê");
                }
            }
            return html;
        }
    }
}
