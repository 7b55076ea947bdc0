/*
 * Moves files referenced from HTML into attachment storage, reads the notes of a target's newest
 * attachment as text, and drops stored files the HTML no longer references. Folder paths in HTML
 * are rewritten to a shared placeholder and back, so stored HTML is not tied to one location. The
 * import path goes from a regex scan of the HTML, to a stream of each file on disk, to the storage
 * call, to deleting the file and rewriting its reference. The cleanup path compares the stored
 * file names with normalized paths found in the HTML. A separate line filter drops paired marker
 * lines and trims a trailing fragment.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixlerio;
using WelreLio._xxx_xx_x_x_x_xxxxx_xx;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.IO;
using static WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
using System.Text.RegularExpressions;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using SkiaSharp;

namespace WelreLio._xx__x_x_x_x__x___x__xxx
{
    public abstract partial class _xxxx__xx_xx___x__x_xxx
    {

        /// <summary>
        /// Picks one of two fixed prefixes and joins it to the path after swapping one character,
        /// so the same folder can be matched in either of its two written forms.
        /// </summary>
        private static string _xxx_x__xx__xxxxx_xx_xx(string filePath, bool alternate)
        {
            if (alternate)
            {
                return __x_xxx___x____xxxxxxxxx + filePath.Replace(_x_x_x_x_xxx__xxxx_xxx__("j", "IS\u0011\u0088ò]jÊÀCæÓ"), _x_x_x_x_xxx__xxxx_xxx__("»", "\u0090kv\"§@ÅS"));
            }
            else
            {
                return _x___xx__x_x___xx_x__x_x + filePath.Replace(_x_x_x_x_xxx__xxxx_xxx__("\u0096", "Qp¶R\u0093Í\t\u0080%"), _x_x_x_x_xxx__xxxx_xxx__("¡", "Vã¹\u009Aþ?8\u001Fà"));
            }
        }

        /// <summary>
        /// The folder's prefixed form becomes the shared placeholder before the two further
        /// transforms run. Only the form chosen by alternate is replaced, so HTML written with the
        /// other prefix keeps its literal path.
        /// </summary>
        protected static string _x_xx______xx_x______x_(string html, string folder, bool alternate)
        {
            html = html.Replace(_xxx_x__xx__xxxxx_xx_xx(folder, alternate), WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x);
            html = _xxxxx_x__x_x___xx__(html);
            html = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x._____xx__x_x___x__(html);
            return html;
        }

        /// <summary>
        /// Splits on two line separators and rebuilds the text line by line. AppendLine adds a
        /// newline after the last line as well.
        /// </summary>
        protected string _x_x___xxxxx_xx__xx_xx__(string text)
        {
            string[] lines = text.Split(new string[] { _x_x_x_x_xxx__xxxx_xxx__("C_", ""), _x_x_x_x_xxx__xxxx_xxx__("É", "j]6ÅÄWH") }, StringSplitOptions.None);

            StringBuilder builder = new StringBuilder();

            int markerCount = 0;

            for (int index = 0; index < lines.Length; index++)
            {
                var line = lines[index];
                // Marker lines are counted so that an odd count means a marker is still open.
                if (line == _x_x_x_x_xxx__xxxx_xxx__("^%,", "ç1÷-²L2#"))
                {
                    markerCount += 1;
                    // An opening marker directly followed by the matching line is dropped together
                    // with that line. The count is undone so that the next marker is again treated
                    // as an opening one.
                    if (markerCount % 2 == 1 && index + 1 < lines.Length && lines[index + 1] == _x_x_x_x_xxx__xxxx_xxx__("\u0014\u001Bâ", "în]¹\t\u008F£W"))
                    {
                        index += 1;
                        markerCount -= 1;
                        continue;
                    }
                }
                builder.AppendLine(line);
                // Trimming only happens if the last line is reached and appended with a marker
                // still open. If that last line was skipped by the branch above, no trim happens.
                if (index == lines.Length - 1 && markerCount % 2 == 1)
                {
                    builder = _xx___x_xxxx_x_______xx_(builder);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Removes five characters at the last place the fixed string occurs. The same builder is
        /// changed in place and returned, and it is left unchanged when the string is absent.
        /// </summary>
        private StringBuilder _xx___x_xxxx_x_______xx_(StringBuilder builder)
        {
            int position = builder.ToString().LastIndexOf(_x_x_x_x_xxx__xxxx_xxx__("ð÷þ¨¦", "Ø\u009AHÔB×kRØ?"));

            if (position >= 0)
            {
                builder = builder.Remove(position, 5);
            }

            return builder;
        }

        /// <summary>
        /// Each distinct file name found under the folder is stored under a new GUID name that
        /// keeps the extension. Names whose file is not on disk are skipped, and their references
        /// stay in the HTML.
        /// </summary>
        protected string __xx_xxx_xx__xxxx__xx_(Guid brainId, ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x target, string html, string folder)
        {
            var fileNames = _xx_xxxx_xxxxxx__x_x(html, folder);

            foreach (var fileName in fileNames)
            {
                var extension = Path.GetExtension(fileName);
                // Resolves both the folder on disk and the exact text of the reference, which is
                // replaced below.
                string directory, reference; _xxxx__xx__xxxxx_xx__x(brainId, fileName, out directory, out reference);
                var filePath = Path.Combine(directory, fileName);
                var newName = Guid.NewGuid().ToString() + extension;

                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // The using block closes the stream before File.Delete runs, because deleting
                    // a file that is still open can fail.
                    using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        _____x__x_x_____xxx__x__(stream, fileInfo.LastWriteTimeUtc, newName, brainId, target, ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.______xx____xxx___x_____);
                    }

                    File.Delete(filePath);
                    // Every occurrence of the old reference is replaced with a composite path
                    // ending in the new name, so the returned HTML points at the stored copy.
                    html = html.Replace(reference, _x_x_x_x_xxx__xxxx_xxx__("_", "Õf.\rtwt{_°\u0005") + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + _x_x_x_x_xxx__xxxx_xxx__("¿", "@2LÑ\u0098´ê") + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + _x_x_x_x_xxx__xxxx_xxx__("\0", "?Ão¼óÂ") + newName);
                }
            }

            return html;
        }

        /// <summary>
        /// Group 1 of each match is the file name. The HashSet keeps one entry per name even when
        /// the HTML links the same file many times.
        /// </summary>
        private HashSet<string> _xx_xxxx_xxxxxx__x_x(string html, string folder)
        {
            HashSet<string> fileNames = new HashSet<string>();

            // The folder is escaped, so characters in it that have meaning in a regex are matched
            // literally.
            Regex regex = new Regex(_x_x_x_x_xxx__xxxx_xxx__("W:", "2²\u001A\u000CÍ\u0010ÍÆbÍÕJ") + Regex.Escape(folder) + _x_x_x_x_xxx__xxxx_xxx__("Y#;A\u0011\u0005\u0016w\u0010\u0002*\u007F?=\u001CV\u0008QØº¼¡Þ\u008BëÕ\u0096¤\u0094«ã£È·Ã×;H=Q\u007F\u0008JnAu5b\rmIR3TÆæ£óÁØ\u009EÌ\u0095äöàí\u009AÏ¯\u0091Ú\u0098[v%)_u\u001E\u001FN++/-\u0004\n\u001F\n\u0017ôìîêÖÀÒÒÕ¥ãøöõºÄ", ""));

            foreach (Match match in regex.Matches(html))
            {
                string fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Lists the target's attachments, keeps those whose flag is set, and returns the one
        /// modified most recently. It returns null on a failed lookup or when no attachment
        /// qualifies.
        /// </summary>
        public ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__ ___x__xxx_x_xxx___xxxx_(Guid brainId, ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x target)
        {
            _x_x_______xx_x___xxx__<List<___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>> result = __x_x__xx_x_xxx_xx_xx(brainId, target, true);

            if (result._x__xxx__x__xxx___xxx__x())
            {
                var candidates = result.Item.FindAll(attachment => attachment._x_______xx_____xx_x__x_).OrderByDescending(attachment => ((___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)attachment).ModificationDateTime).ToList();
                if (candidates.Count > 0)
                {
                    return candidates[0];
                }
            }

            return null;
        }

        /// <summary>
        /// When no attachment is found, the method returns an empty string, modified stays
        /// DateTime.MinValue, and location falls back to a default for the raw note type. Empty
        /// notes also give an empty string.
        /// </summary>
        public string __xx_xxxx_x__xx_xx__x(Guid brainId, ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x target, out string location, out DateTime modified, bool option)
        {
            var attachment = ___x__xxx_x_xxx___xxxx_(brainId, target);
            string text = "";
            modified = DateTime.MinValue;

            if (attachment != null)
            {
                if (attachment.FileModificationDateTime.HasValue)
                {
                    modified = attachment.FileModificationDateTime.Value;
                }
                _xxx__xx_xx_x__x____xx_ notesResult = __xxxxx_x_xx___x_x_x__xx(brainId, target, false, false, option, _x_x_x_x_xxx__xxxx_xxx__("\u000F';3.", "ln»ª\u0014\u009BÅÂÉ"));

                if (notesResult._x__xxx__x__xxx___xxx__x() && notesResult.Notes != "")
                {
                    _xx__xxxxxxxxx___x_xxxx_ noteType = notesResult.NoteType;
                    // This note type is folded into the next one, so the two are converted the
                    // same way.
                    if (noteType == _xx__xxxxxxxxx___x_xxxx_.______xx____xxx___x_____)
                    {
                        noteType = _xx__xxxxxxxxx___x_xxxx_.____xxx_xx_x_xx__xx_x_x_;
                    }
                    if (noteType == _xx__xxxxxxxxx___x_xxxx_.______xxxx___xxx_x___ || noteType == _xx__xxxxxxxxx___x_xxxx_.____xxx_xx_x_xx__xx_x_x_)
                    {
                        // Both convertible types share one converter, and the flag tells it which
                        // of the two it is given.
                        text = Ixlerio.______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__._xx_xx_x_xxx_xxx___xxxxx(notesResult.Notes, noteType == _xx__xxxxxxxxx___x_xxxx_.______xxxx___xxx_x___, true, false);
                    }
                    else if (noteType == _xx__xxxxxxxxx___x_xxxx_.______xxxx_____x___)
                    {
                        text = notesResult.Notes;
                    }
                    else if (noteType == _xx__xxxxxxxxx___x_xxxx_.______xxxxxx_xx___xx__)
                    {
                        throw new Exception(_x_x_x_x_xxx__xxxx_xxx__("ë®¨¹¹ª\u0080\u0094\u0087Úlfdrm\u0005MA_a& \"}\u0017\u001E\u0002\tïõúðø", "\u0016}ÙNl\u0099Fîß>ª"));
                    }
                    else
                    {
                        // Any other type fails with its name appended to the message.
                        throw new Exception(_x_x_x_x_xxx__xxxx_xxx__("«hhlkGJDRZe\"<.\u0004H\u001B\u000F\rá±²", "ûö,ßVëºæ<") + $"{noteType}");
                    }
                }
            }

            location = attachment != null ? attachment.Location :
                WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._____x_x_x___x___x_xxxxx(_xx__xxxxxxxxx___x_xxxx_.______xxxx_____x___);
            return text;
        }

        /// <summary>
        /// Only one change kind triggers the call; every other kind does nothing.
        /// </summary>
        public void __xxx_xx__xxxx_xx_xxx_(Guid attachmentId, ___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x changeKind)
        {
            bool matches = false;

            if (changeKind == ___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x.______xx____xxx___x_____)
            {
                matches = true;
            }

            if (matches)
            {
                _xxx_xxx__xx_____x__xxx.___xx__x___xx___x___x___(_x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_, attachmentId, false);
            }
        }

        public void ____x__x___xxx__x____xx(Guid attachmentId, int value)
        {
            _xxx_xxx__xx_____x__xxx.__xx__x_x____x___x_x_x_(_x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_, attachmentId, value);
        }

        public ___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___ _x___x_xxxxx_x__x____xx(Guid itemId)
        {
            _x_x_______xx_x___xxx__<___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___> result = _xxx_xxx__xx_____x__xxx.__xxxxxx_x_____xxx_x__x(__xxxxx_x___xx_x____x___, itemId);

            if (!result._x__xxx__x__xxx___xxx__x())
            {
                return null;
            }

            return result.Item;
        }

        protected void _x___xxxx__x__xxxx___(___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___ item)
        {
            _xxx_xxx__xx_____x__xxx._x__xx_x___x_xxx___x_x_(item);
        }

        /// <summary>
        /// HTML that contains either fixed string makes the cleanup below return early and leave
        /// all stored files in place.
        /// </summary>
        private static bool _x______xx_xxx_xxx_xx_x_(string html)
        {
            if (html.IndexOf(_x_x_x_x_xxx__xxxx_xxx__("", "}B©#Ç;X\u007Fi\u000Cucp\u0083¢")) > -1) return true;
            if (html.IndexOf(_x_x_x_x_xxx__xxxx_xxx__("", "y\u009F²@[\u008Dêì4")) > -1) return true;
            return false;
        }

        /// <summary>
        /// The second prefix is rewritten to the first before matching, so one case-insensitive
        /// pattern covers both forms.
        /// </summary>
        private static HashSet<string> _x__xx__xx_xx_x_xxxx_xxx(string html, string folder)
        {
            HashSet<string> paths = new HashSet<string>();
            html = html.Replace(_x___xx__x_x___xx_x__x_x, __x_xxx___x____xxxxxxxxx);
            Regex regex = new Regex(_x_x_x_x_xxx__xxxx_xxx__("\u009FÍ·¯îøÉÆÅÉÔ'%o2RZL\u000B\u001AlexfI@G", "\u001AÜKu²k\u0093ÕÕ½"), RegexOptions.IgnoreCase);

            foreach (Match match in regex.Matches(html))
            {
                foreach (Group group in match.Groups)
                {
                    // Groups of length four or more, including the whole match in group 0, are
                    // stripped of fixed fragments and the prefix. The placeholder is then turned
                    // back into the real folder.
                    if (group.Length >= 4)
                    {
                        string path = group.Value;
                        path = path.Replace(_x_x_x_x_xxx__xxxx_xxx__("ïÑÉ\u008C\u009A", ""), "");
                        path = path.Replace(_x_x_x_x_xxx__xxxx_xxx__("ÃÅÝøë", "ã'SRW\u0016+ñ"), "");
                        path = path.Replace(_x_x_x_x_xxx__xxxx_xxx__("F", "øo\u001CÜÅÖ¼JA\u001Aùïï"), "");
                        path = path.Replace(_x_x_x_x_xxx__xxxx_xxx__("i", ""), "");
                        path = path.Replace(__x_xxx___x____xxxxxxxxx, "");
                        path = path.Replace(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x, folder);
                        paths.Add(_x___xxxx__xxx___xxxx_xx(path));
                    }
                }
            }
            return paths;
        }

        /// <summary>
        /// Stored file names not found in the HTML are removed. ExceptWith compares strings
        /// exactly, so a stored name drops out of the set only if it is written in the same
        /// normalized form as the referenced paths.
        /// </summary>
        protected void __x___x_x__xx__x_x_xxx(Guid brainId, string html)
        {

            if (_x______xx_xxx_xxx_xx_x_(html))
            {
                return;
            }
            HashSet<string> storedFiles = _xx___x_x__x___x___xxxx_(brainId);
            HashSet<string> referencedFiles = _x__xx__xx_xx_x_xxxx_xxx(html, __xxx_x_x_x_x___x___x_(brainId));
            storedFiles.ExceptWith(referencedFiles);

            foreach (var fileName in storedFiles)
            {
                // Names whose file name without extension parses as a GUID are handled by
                // attachment id. Other names are only passed to the logging call.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(fileName), out Guid attachmentId))
                {
                    _xxx_xxx__xx_____x__xxx.__x_xxx_x_x_xx_xx__x__xx(__xxxxx_x___xx_x____x___, attachmentId);
                }
                else
                {
                    _xxxxxx_xxx_x____x_xxx.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__("", "") + fileName));
                }
            }
        }

        /// <summary>
        /// Turning backslashes into forward slashes and applying invariant lower case lets paths
        /// such as "A\B.png" and "a/b.png" match in the sets above.
        /// </summary>
        protected static string _x___xxxx__xxx___xxxx_xx(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
