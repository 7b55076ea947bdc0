/*
 * Sorts attachment files and URLs into processing actions by extension, URL host, name pattern and
 * HTTP content type. Classify is the entry point: it derives a lowercase extension once, handles
 * external URLs through IsExtractable, IsSpecialFile and IsMatchedName, and handles local items
 * through the existence-gated lookups IsKnownFile, IsBundleFile and IsCompanionFile. Unscramble
 * produces every fixed string in the class, including the extension sets, either at type
 * initialization or at call time. BuildDescription and GetSeason build a text from a parsed video
 * id and a season number. IsMediaUrl fetches a response and accepts it when GetExtensionForMime
 * maps its content type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using System.IO;

namespace WelreLio.___xx_xxx_________xx_x__ {
    public static class MediaFileClassifier {
        public static readonly string DefaultText = Unscramble("\u0094kxvhOIC\u000C\u0012k%=-\u0005\u0014A\u001C\u0011âíôë°ÕÝÝÕ¬¬¢ù¹\u008C\u008A", "");

        /// <summary>
        /// Lowercase extensions without the leading dot, matched against a path extension after it
        /// has been normalized the same way.
        /// </summary>
        private static readonly HashSet<string> BundleExtensions = new HashSet<string>() {
            Unscramble("q}{", "éü\r\u00151 "),
            Unscramble("¾¨\u008D\u0087", "Må?bª¨K>QaU"),
        };

        private static readonly HashSet<string> CompanionExtensions = new HashSet<string>() {
            Unscramble("\u001B\u0019", "\u000B£g`û`UÕÑ'\u0016È"),
            Unscramble("äïê", ""),
        };

        private static readonly HashSet<string> KnownExtensions = new HashSet<string>() {
            Unscramble("Òµ¥", "\u0097J®*\u0013\u000B¯i"),
            Unscramble("\u0012õåã", ""),
            Unscramble("ZFP", "ðýPé&\u0084ðÞå"),
            Unscramble("tot", "O4^\"9ÑU\u0017D\u000EÓ"),
        };

        /// <summary>
        /// Returns true only when the file exists and its extension is in KnownExtensions.
        /// Path.GetExtension includes the dot, so the length check rejects both no extension and a
        /// lone dot; for example "Photo.ABC" gives ".ABC", then "abc" is looked up.
        /// </summary>
        public static bool IsKnownFile(string path) {
            if(!File.Exists(path)) {
                return false;
            }
            string file_ext = Path.GetExtension(path);
            if(file_ext.Length > 1) {
                file_ext = file_ext.Substring(1).ToLower();
                return KnownExtensions.Contains(file_ext);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Same existence check and normalization as IsKnownFile, tested against BundleExtensions;
        /// Classify calls this twice inside its bundle branch.
        /// </summary>
        public static bool IsBundleFile(string path) {
            if(!File.Exists(path)) {
                return false;
            }
            string file_ext = Path.GetExtension(path);
            if(file_ext.Length > 1) {
                file_ext = file_ext.Substring(1).ToLower();
                return BundleExtensions.Contains(file_ext);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Same steps as IsKnownFile, tested against CompanionExtensions.
        /// </summary>
        public static bool IsCompanionFile(string path) {
            if(!File.Exists(path)) {
                return false;
            }
            string file_ext = Path.GetExtension(path);
            if(file_ext.Length > 1) {
                file_ext = file_ext.Substring(1).ToLower();
                return CompanionExtensions.Contains(file_ext);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive suffix test on the raw string with no file-system access, so Classify
        /// can apply it to a URL location.
        /// </summary>
        public static bool IsExtractable(string path) {
            return path.EndsWith(Unscramble("X\ràí", "ñÌÑå\u008D\n³tàB\\O"), StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Takes the URL host (held in file_ext) and requires an exact, case-sensitive match with
        /// one of three fixed hosts; Classify only reaches this off Windows.
        /// </summary>
        public static bool IsSpecialFile(string path) {
            string file_ext = WelreLio.Utilities.UrlHelper.GetHost(path);
            return file_ext == Unscramble("uc|}p\u0008N[V", "") || file_ext == Unscramble("\u0083\u008Ct$hwjRXV^l*?:", "æwø\u009D\u0086á-¯") || file_ext == Unscramble("juT\\Z\u0018_!", "");
        }

        /// <summary>
        /// Lowercases with the current culture, then accepts the name if it ends with any of six
        /// fixed suffixes.
        /// </summary>
        public static bool HasMatchingSuffix(string name) {
            string lower = name.ToLower();
            if(lower.EndsWith(Unscramble("¨ïùë", "")) || lower.EndsWith(Unscramble("z<\u000B\u000F", "GJZhù\u0005Á\u0015X\t")) || lower.EndsWith(Unscramble("I\u001E\u001B\u001B", "OC}W\u001E6\u001BM")) || lower.EndsWith(Unscramble("Óo|v}", "v{\u0093xø")) || lower.EndsWith(Unscramble("\u0080ßÌ¤", "føUù\u0082^Áâ0*")) || lower.EndsWith(Unscramble("", "x|è\u0005ôU\u0081\u00A0:³Ì/"))) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// The five tests run in sequence without else, so when several substrings match, the last
        /// match decides the returned extension; null means no match, which IsMediaUrl treats as
        /// not media.
        /// </summary>
        public static string GetExtensionForMime(string mime) {
            string response = null;
            if(mime.Contains(Unscramble("ñòÇÊÑ\u0094¨¹µ°", ""))) {
                response = Unscramble("\u0007ZGY", "á9Ï>\u0089õÛL");
            }
            if(mime.Contains(Unscramble("", "\"iýæ\u0006`_"))) {
                response = Unscramble("\t^[[", "ÀØ\u0018u£ch°þÎ");
            }
            if(mime.Contains(Unscramble("äùúÅÌ\u009FÐ×£", ""))) {
                response = Unscramble("\u001C^)!", ":\u00A0}Ùn\u0082\n_'Z\u0084,\u0096");
            }
            if(mime.Contains(Unscramble("èåîñø\u008BÉßÉ", "\u0019aO·áÈ:_§<\u009Ei"))) {
                response = Unscramble("\u0095\u00A0¤\u00A0", "h0\u00ADu\u0016'");
            }
            if(mime.Contains(Unscramble("\u001C\u0011âíô·ìÐÊ\u009FÃ¯¥", "¼Ø\u0094Kkb"))) {
                response = Unscramble("¢àìÆ", "äXtÚÍ¡");
            }
            return response;
        }

        /// <summary>
        /// The first four key characters are summed into a seed, and character i is XORed with
        /// (seed + 7*i) % 255, so the output has the input's length. Example: seed 10 gives masks
        /// 10, 17 and 24 for the first three characters.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c_sum = (Char)(key[0] + key[1] + key[2] + key[3]);
            char[] cArray = text.ToCharArray();
            for(int counter = 0;counter < cArray.Length;counter++) {
                cArray[counter] = (Char)((int)cArray[counter] ^ (int)((c_sum + counter*7)%255));
            }
            string plainText = new String(cArray);
            return plainText;
        }

        /// <summary>
        /// Returns null unless ParseVideoId finds an id and reports one of the three patterns
        /// tested below; the first two branches embed the id and the season number, the third only
        /// the id.
        /// </summary>
        public static string BuildDescription(string name) {
            string text = null;

            string mt;
            string vt = WelreLio.Utilities.WebHelper.ParseVideoId(name, out mt);

            // Computed even for the branch that does not use it; 0 when no season marker is found.
            int seaw =GetSeason(name);

            if(vt != null) {
                if(mt == Unscramble("ïòÑßÇ\u0097¢¢", "")) {
                    text = Unscramble("\u0016X^M' 1{\u0015\0\u0014\u0003\u0016¸«¢ª\u0091\u008D\u0088\u0096Õ¡¢µ±\u0094ÚÉÄÌ4.59SUM\u0008\u001B+>%(,\\B[\u000Cõþ¾îñÐØÆØ¤æ¬¹°Ë\u008E\u009F\u009Bdl ", "£³A\u0091^Åo") + vt + Unscramble("\u001CYEYM2p", "WB½ËµX") + seaw.ToString() + Unscramble("TZçúîûøÆÄÀÝ¥µóòìÄÔÍ×ia|tqF\u0014", "");
                }
                else if(mt == ".*.*") {
                    text = Unscramble("®ðÆÕÏØÙã½¸¼«\u008EÐÓÊ3:4??NH]\\*=mpoU\\V]¡ûýõ\u00A0\u0083ÃÆÍ°´ôúó\u0094\u009D\u0086Öyh{aiAO\u001F[P+b16\0\u000C\u0014X", "×vÊyL:j\u0089ÔÞ\u0094Ó") + vt + Unscramble("\u0092ÇÏ£»¤ê", "Uû\u008DÎ\u0008SÒ&]") + seaw.ToString() + Unscramble("´ºÇÚÎÛØ¦¤\u00A0½\u0085\u0095ÓÒÌ#5.6IA\\TQ&t", "\u0005®ze×ë©3çi4");
                }
                else if(mt == ".*[R]E[a-zA-Z0-9]{3}ACK.*") {
                    text = Unscramble("\u0084Ö\u00A0¿µ¶\u0087É\u0083\u0085\u009D;*|oVYC\r\u0011j<?;\u0018\r\u001DX\u000Bíæ÷ö\u008EÄÁØ\u0093µ£µ½°É", "\u000B´\u001CÜ\u0081Ü") + vt + Unscramble("þ¼¦¢±\u0081ÖÂß`e\u007F-\u007F]G[W%z~s=\u000E\u001AJ\u0008\u0010ôùæúËÝ\u008D\u0087\u0099å»º¾\u0095\u0080ÒÑÌ5<6=\u0001@J_Z,?o~QW^P[£ìãùòÃÏÛÉ¦¬¢êùÕËÍÆ-`ve\u007FHI\r", "\u000CCªÇÒÓ");
                }

            }
            return text;
        }

        /// <summary>
        /// Finds the first case-insensitive occurrence of a two-character marker and parses
        /// everything after it. TryParse needs the whole remainder to be numeric, so the marker
        /// followed by "12" gives 12, while "12 final" gives 0; a missing marker also gives 0.
        /// </summary>
        private static int GetSeason(string name) {
            int answer = 0;
            int start = name.IndexOf(Unscramble("ì¢", "LâW\u0012q@m\u0085/"), StringComparison.InvariantCultureIgnoreCase);
            if(start == -1) {
                return answer;
            }
            start+=2;
            Int32.TryParse(name.Substring(start), out answer);
            return answer;
        }

        /// <summary>
        /// A null response from WebHelper counts as not media. The response is closed before
        /// classifying because only its ContentType string is needed afterward.
        /// </summary>
        public static bool IsMediaUrl(string url, int timeout) {
            var response = WelreLio.Utilities.WebHelper.GetResponse(url, timeout);
            if(response == null) {
                return false;
            }

            string mime = response.ContentType;
            response.Close();
            if(GetExtensionForMime(mime) != null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Result of Classify, telling the caller which handling path an attachment takes.
        /// </summary>
        public enum FileAction
        {
            None,
            Unrecognized,
            Companion,
            Extract,
            Special,
            Video,
            Audio,
            Subtitle,
            Reserved,
            Bundle,
            Missing,
        }

        /// <summary>
        /// External URLs are judged by item.Location and return before any file checks; file and
        /// folder types are judged by item.FilePath and must exist. The two delegates let the
        /// caller supply video and audio extension tests; they receive the lowercase extension
        /// without its dot and are never called with an empty one.
        /// </summary>
        public static FileAction Classify(WelreLio.Core.AttachmentItem item, bool autoScan, bool extractArchives, Func<string, bool> isVideoExtension, Func<string, bool> isAudioExtension) {
            // Example: "Clip.XYZ" becomes ".xyz" and then "xyz"; with no extension, ext stays
            // empty and the video and audio tests are false.
            string ext = Path.GetExtension(item.FilePath).ToLowerInvariant();
            if(ext.Length > 1) {
                ext = ext.Substring(1);
            }

            bool goExtract = ext == Unscramble("4/4", "\u0093Þ:\u0097J^kÂ");
            bool goVideo = ext.Length > 0 && isVideoExtension(ext);
            bool goAudio = ext.Length > 0 && isAudioExtension(ext);
            bool goSubs = ext == WelreLio.Utilities.FileConstants.NativeExtension.Substring(1);
            // URL items need both the ExternalUrl type and a string that IsUrl accepts, and with
            // autoScan off they are left as None. Audio wins over video when both callbacks accept
            // the extension; the Special host check is skipped on Windows, while IsMatchedName can
            // only succeed on Windows.
            if(item.Type == WelreLio.Core.Model.AttachmentType.ExternalUrl && WelreLio.Utilities.UrlHelper.IsUrl(item.Location)) {
                if(autoScan) {

                    if(goAudio) {
                        return FileAction.Audio;
                    }
                    else if(goVideo) {
                        return FileAction.Video;
                    }
                    else if(IsExtractable(item.Location)) {
                        return FileAction.Extract;
                    }
                    else if(!_xxx_x__xxx________xxx_x.IsWindows && IsSpecialFile(item.Location)) {
                        return FileAction.Special;
                    }
                    else if(IsMatchedName(item.Location)) {
                        return FileAction.None;
                    }
                    else {
                        return FileAction.Unrecognized;
                    }
                }
                else {
                    return FileAction.None;
                }
            }

            // Types backed by a file or folder path; only these get the existence check and the
            // extension-based results below.
            bool dFileBotScan = item.Type == WelreLio.Core.Model.AttachmentType.InternalFile || item.Type == WelreLio.Core.Model.AttachmentType.ExternalFile || item.Type == WelreLio.Core.Model.AttachmentType.InternalFolder || item.Type == WelreLio.Core.Model.AttachmentType.ExternalFolder || item.Type == WelreLio.Core.Model.AttachmentType.NotesFile || item.Type == WelreLio.Core.Model.AttachmentType.ImportedFile;
            // Missing takes priority, so a deleted file never reaches the extension tests.
            if(dFileBotScan && !File.Exists(item.FilePath)) {
                return FileAction.Missing;
            }
            else if(dFileBotScan & goExtract) {
                if(!extractArchives) {
                    return FileAction.None;
                }
                else {
                    return FileAction.Extract;
                }
            }
            else if(dFileBotScan & goAudio) {
                return FileAction.Audio;
            }
            else if(dFileBotScan & goVideo) {
                return FileAction.Video;
            }
            else if(dFileBotScan && IsCompanionFile(item.FilePath)) {
                return FileAction.Companion;
            }
            else if(dFileBotScan && IsBundleFile(item.FilePath) || IsKnownFile(item.FilePath)) {
                if(IsBundleFile(item.FilePath)) {
                    return FileAction.Bundle;
                }
                else {
                    return FileAction.Unrecognized;
                }
            }
            else if(dFileBotScan & goSubs) {
                return FileAction.Subtitle;
            }
            return FileAction.None;
        }

        /// <summary>
        /// True only on Windows when ParseVideoId recognizes the path; Classify maps a match to
        /// None rather than Unrecognized.
        /// </summary>
        public static bool IsMatchedName(string path) {
            string mt;
            return _xxx_x__xxx________xxx_x.IsWindows && WelreLio.Utilities.WebHelper.ParseVideoId(path, out mt) != null;
        }
    }
}
