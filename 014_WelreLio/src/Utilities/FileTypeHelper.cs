/*
 * Classifies attachments and URLs for display. GetViewerType combines the extension checks with
 * caller-supplied document and source-code predicates, the attachment type and, for web
 * attachments, HasPdfExtension and IsOnlineVideoHost, returning the first match in a fixed
 * priority order. GetVideoFormat maps a content type to a format name, and IsStreamableUrl applies
 * it to a live web response. GetEmbedHtml builds player markup from a parsed video id and a start
 * time read from the URL. Comparison strings, extension sets and HTML fragments are produced at
 * run time by the private Unscramble routine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using WelreLio.Models;
using Attachment = WelreLio.Core.AttachmentItem; // the attachment with a FilePath that GetViewerType reads
using ModelTypes = WelreLio.Core.Model;

namespace WelreLio.Utilities
{
    public static class FileTypeHelper
    {
        /// <summary>
        /// Validates whether a specified local file has an image file extension.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <returns>
        /// <c>true</c> if the file exists and has a supported image extension; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsImageFile(string path)
        {
            // A missing file is rejected before its extension is examined, so a path to a deleted
            // image returns false.
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);

            // Path.GetExtension returns an empty string for names without an extension, so Length
            // > 1 requires a character after the period; e.g. "Clip.ABC" gives ".ABC", then "abc"
            // for the lookup.
            if (ext.Length > 1)
            {
                // remove the period
                ext = ext.Substring(1).ToLower();

                // ToLower uses the current culture and the set uses the default case-sensitive
                // comparer, so matching relies on that lowercasing.
                return ImageExtensions.Contains(ext);
            }
            return false;
        }

        /// <summary>
        /// Check whether a specified local file has a video file extension.
        /// </summary>
        /// <param name="path">The path of the file to check</param>
        /// <returns>
        /// <c>true</c> if file exists and has supported file extension, <c>false</c> otherwise
        /// </returns>
        public static bool IsVideoFile(string path)
        {
            // Same existence and extension handling as IsImageFile, checked against
            // VideoExtensions.
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);

            if (ext.Length > 1)
            {
                // remove the period
                ext = ext.Substring(1).ToLower();

                return VideoExtensions.Contains(ext);
            }
            return false;
        }

        public static bool IsTextFile(string path)
        {
            // Same steps against TextExtensions; GetViewerType consults this only for file-type
            // attachments.
            if (!File.Exists(path))
            {
                return false;
            }

            var ext = Path.GetExtension(path);

            if (ext.Length > 1)
            {
                // remove the period
                ext = ext.Substring(1).ToLower();

                return TextExtensions.Contains(ext);
            }
            return false;
        }

        public static bool HasPdfExtension(string name)
        {
            // Case-insensitive suffix test on the raw name with no existence check; GetViewerType
            // applies it to a URL as well.
            return name.EndsWith(Unscramble("\u008DÚÕÞ", ""), StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsOnlineVideoHost(string address)
        {
            // Exact, case-sensitive equality between the host from UrlHelper.GetHost and three
            // decoded names, so a host spelled differently does not match.
            var titleValue = WelreLio.Utilities.UrlHelper.GetHost(address);
            return titleValue == Unscramble("jJGTW\u0011%\"9", "J:ªì\u0006\u008F\u001BuQß") || titleValue == Unscramble("qzc5[FECK')}9\u000E\u0005", "M\u0097¢~2é¶\u0099¢") || titleValue == Unscramble("", "");
        }

        /// <summary>
        /// Checks whether the path ends with an executable file extension.
        /// </summary>
        /// <param name="path">The path to check</param>
        /// <returns><c>true</c>if an executable file is detected</returns>
        public static bool IsExecutable(string path)
        {
            // The path is lowercased once and tested against six decoded suffixes; any single
            // match returns true.
            var s = path.ToLower();
            if (s.EndsWith(Unscramble("\"qwQ", "¿Ûò}sÔö")) || s.EndsWith(Unscramble("", "")) || s.EndsWith(Unscramble("¯øáñ", "#\u000F\u0098¶§¼Ô")) || s.EndsWith(Unscramble("", "zú\u009CÀò§§ZÈ6J")) || s.EndsWith(Unscramble("", "")) || s.EndsWith(Unscramble("\u0085ÁÏ§", "ªÎ§\u008A")))
            {
                return true;
            }
            return false;
        }

        public static string GetVideoFormat(string contentType)
        {
            string format = null;
            // The checks are independent ifs, so when a content type contains several markers the
            // last matching one wins; null means none matched, and a null contentType throws.
            if (contentType.Contains(Unscramble("%>;\u0006\r@\u001C\ráì", "µ\u0085\\´ß")))
            {
                format = Unscramble("h'$<", "xë\u0008Ù£¿ñ");
            }
            if (contentType.Contains(Unscramble("\u0092nkv}0VCS", "")))
            {
                format = Unscramble("\u0005BW'", "");
            }
            if (contentType.Contains(Unscramble("c|yxC\u0002SR$", "ÇGë\u000F¹x\u0098£Á")))
            {
                format = Unscramble("", "");
            }
            if (contentType.Contains(Unscramble(@"äãìâü¡Ý¨¢¡", "To\"\u0007{ú\u009F.^ëø \u008F")))
            {
                format = Unscramble("\u0017\"*>", "xª¯f÷=\"}·\t");
            }
            if (contentType.Contains(Unscramble("\u0014éêõü\u008FÔØÒ\u0097»§½", "")))
            {
                format = Unscramble(@".", "Ìé/\u0002\u0099¸ZF");
            }
            return format;
        }

        public static string GetEmbedHtml(string url)
        {
            string embedHtml = null;
            string videoId, provider;
            // ParseVideoId returns the id and reports the provider through the out parameter; a
            // null id leaves embedHtml null.
            videoId = WelreLio.Utilities.WebHelper.ParseVideoId(url, out provider);
            // Computed before the id check, so it also runs for unrecognized URLs; it is 0 when no
            // start marker is present.
            int startTime = GetStartTime(url);
            if (videoId != null)
            {
                // Each provider branch joins a decoded prefix, the video id, a decoded middle
                // part, the start time in seconds and a decoded suffix; a provider matching none
                // of the three leaves the result null.
                if (provider == Unscramble("|cfnT\u0006MS", "\n¿:\u0001@\\"))
                {
                    embedHtml = Unscramble("Ækobvs@\u000CDS%<'kzU[B\\§§æðõÄÂÅ\u0085\u0098÷ýäþÅÉ\u0083\u0085\u009D;*|oVYC\r\u0011j;$-O\u0011\0\u0003\tñé÷·ÃÈÃ\u009AÙ®¨´¼ð", "") + videoId + Unscramble(@"`m", "\n1àK\u0001\u0098") + startTime.ToString() + Unscramble(@"Üß©xV´jÈ", "[&³qS\u0090");
                }
                else if (provider == Unscramble("wpy;eL_EM]#c74\u000F", "?f]ü¾t÷ÝÃØi\u001B")) 
                    embedHtml = Unscramble("\u001FCWJ^+(t,\u000B\r\u0004\u001FC¢½£ª\u0084\u008F\u008FÞØ\u00AD¬º\u00ADÝÀßÅÌ!,2jRD\u0013\u0012T7>!+eIB\u0003\u000Cõ§éøëÑÙÑßï«\u00A0»ò\u0081\u0086\u0090\u009Ce'", "1ï\u0087z nJ¥^\u008E") + videoId + Unscramble("\u0096ÃÃß·¸î", "") + startTime.ToString() + Unscramble("", "\u008E¼D¼Þ{Ú¨Ïq");
                else if (provider == Unscramble(" 4\t\u000E\u001DWãèã", "\u009A7ü\u0087ÃÛf")) 
                    embedHtml = Unscramble("", "") + videoId + Unscramble("\u0007K/98>_YV\u0016\u0013õ·ñãÍÁÁÓ\u0080ôí³´\u0090Ü\u009E\u009A\u008EpyspT\u001A\u001E\u0012\u001C4#5,7[JEK²¬··öÀÅÔÒµõèçíÔÎÕÙgzn{xFD@]%5srlDTMW\u0016àÿõöÇ\u0097", "\u0007cóÙv'\u0098");
            }
            return embedHtml;
        }

        static string Unscramble(string text, string key) {
			// Same decoding as RequestAuthorization.Unscramble: the first four key characters set
			// the offset and each character is XORed with (offset + 7·i) mod 255.
			char offset = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			// Lightweight obfuscation
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((offset + (i * 7)) % 255));
			}
			return new string(chars);
		}
        
		private static int GetStartTime(string url)
        {
			int seconds = 0;
            // Case-insensitive search for a two-character marker; the index += 2 below skips
            // exactly that marker.
            var index = url.IndexOf(Unscramble("\u0099É", ".bÅ\u0097;¡?Þï"), StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
            {
				return seconds;
			}

			// add the length of search term.
			index += 2;
            // Everything after the marker must be an integer: a remainder "90" gives 90, but
            // "90&x=1" or an empty remainder fails TryParse, which sets seconds to 0.
            int.TryParse(url.Substring(index), out seconds);

            return seconds;
        }
        public static bool IsStreamableUrl(string url, int timeout)
        {
            // A null response counts as not streamable.
            var response = WelreLio.Utilities.WebHelper.GetResponse(url, timeout);

            if (response == null)
            {
                return false;
            }

            string contentType = response.ContentType;

            // The response is closed as soon as its content type is read, before classification.
            response.Close();

            if (GetVideoFormat(contentType) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines how the specified attachment should be displayed.
        /// </summary>
        public static ViewerType GetViewerType(Attachment attachment, bool allowWeb, Func<string, bool> isDocumentExtension, Func<string, bool> isSourceCodeExtension)
        {
            // The extension is lowercased invariantly and its period removed, so ".PDF" becomes
            // "pdf"; a name without extension leaves an empty string, which the Length > 0 guards
            // keep away from the caller predicates.
            var ext = Path.GetExtension(attachment.FilePath).ToLowerInvariant();
            if (ext.Length > 1)
            {
                // remove the period
                ext = ext.Substring(1);
            }

            var isPdf = ext == Unscramble("b}F", "YQW\u00109H¾ö>%{Ñ¹");
            var isDocument = ext.Length > 0 && isDocumentExtension(ext);
            var isSourceCode = ext.Length > 0 && isSourceCodeExtension(ext);
            // Substring(1) drops the first character of NativeExtension so it compares like ext,
            // which has lost its period.
            var isNative = ext == FileConstants.NativeExtension.Substring(1);

            // Web attachments are decided before any file check, in this order: source code,
            // document, PDF suffix on Location, known video host, else Browser; the source-code
            // and document tests use the extension of FilePath, not Location.
            if (attachment.Type == ModelTypes.AttachmentType.ExternalUrl && WelreLio.Utilities.UrlHelper.IsUrl(attachment.Location))
            {
                if (!allowWeb)
                {
                    return ViewerType.None;
                }
                if (isSourceCode)
                {
                    return ViewerType.SourceCode;
                }
                if (isDocument)
                {
                    return ViewerType.Document;
                }
                if (HasPdfExtension(attachment.Location))
                {
                    return ViewerType.Pdf;
                }
                if (IsOnlineVideoHost(attachment.Location))
                {
                    return ViewerType.OnlineVideo;
                }
                return ViewerType.Browser;
            }

            // Six attachment types count as local files or folders; other types can still reach
            // the image test below but no other file branch.
            var isFile = attachment.Type == ModelTypes.AttachmentType.InternalFile
                || attachment.Type == ModelTypes.AttachmentType.ExternalFile
                || attachment.Type == ModelTypes.AttachmentType.InternalFolder
                || attachment.Type == ModelTypes.AttachmentType.ExternalFolder
                || attachment.Type == ModelTypes.AttachmentType.NotesFile
                || attachment.Type == ModelTypes.AttachmentType.ImportedFile;

            // A missing local file is reported before any extension-based choice.
            if (isFile && !File.Exists(attachment.FilePath))
            {
                return ViewerType.Missing;
            }
            // Among files the first true test wins in the order PDF, source code, document, text,
            // video or image, native; so a PDF whose extension is also accepted as a document
            // shows as Pdf.
            if (isFile && isPdf)
            {
                return ViewerType.Pdf;
            }
            if (isFile && isSourceCode)
            {
                return ViewerType.SourceCode;
            }
            if (isFile && isDocument)
            {
                return ViewerType.Document;
            }
            if (isFile && IsTextFile(attachment.FilePath))
            {
                return ViewerType.Text;
            }
            // IsImageFile is checked for every attachment type, though it still needs FilePath to
            // exist; an image on any type yields Browser, while a video file attachment yields
            // Video.
            if ((isFile && IsVideoFile(attachment.FilePath)) || IsImageFile(attachment.FilePath))
            {
                return IsVideoFile(attachment.FilePath) ? ViewerType.Video : ViewerType.Browser;
            }
            if (isFile && isNative)
            {
                return ViewerType.Native;
            }
            return ViewerType.None;
        }

        /// <summary>
        /// Display modes produced by GetViewerType, which can return every member except
        /// Unsupported.
        /// </summary>
        public enum ViewerType {
            None, 
            Browser,
            Text, 
            Pdf,
            OnlineVideo,
            Document,
            SourceCode,
            Native,
            Unsupported,
            Video,
            Missing
        }
        
        /// <summary>
        /// Decoded once during type initialization, like the extension sets below.
        /// </summary>
        public static readonly string VideoEmbedPrefix = Unscramble(@"\YWRgmkmvxrq¡", "\u00155åHYÖR");
        /// <summary>
        /// Uses the default case-sensitive comparer, so lookups depend on the callers lowercasing
        /// extensions first, as the Is...File methods do.
        /// </summary>
        private static readonly HashSet<string> VideoExtensions = new HashSet<string>
        {
            Unscramble("{g}", "«\"àT!ZÏFk¤R^\u009DWA"),
            Unscramble("", "\u008Aâ$Ë¢ó\u0011R½¶Ç")
        };
        /// <summary>
        /// TextExtensions and ImageExtensions share one declaration and both use the default
        /// case-sensitive comparer.
        /// </summary>
        private static readonly HashSet<string> TextExtensions = new HashSet<string>
        {
            Unscramble("=3", "Ì(nìx\u0083\u0014a³"),
            Unscramble("$/*", "\u0097möTS\u0095¼")
        }, 
        ImageExtensions = new HashSet<string>
        {
            Unscramble("ËÞÜ", ""), 
            Unscramble("xcsI", "àîôK\u0093wR¡"), 
            Unscramble("½£»", ""), 
            Unscramble("½°½", "-ª×\u001E\u001AÔ¸G")
        };
    }
}
