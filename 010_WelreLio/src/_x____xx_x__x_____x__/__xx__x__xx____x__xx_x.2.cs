/*
 * Rewrites stored note content and moves the files that notes refer to into thought attachments.
 * Content is rewritten by swapping a prefixed path for a placeholder constant and then running two
 * further transforms. When notes refer to files in a folder, each file is streamed into storage
 * under a new GUID name, the source file is deleted, and the reference in the notes is rewritten.
 * Lookup returns a thought's newest flagged attachment, and note text is produced from that
 * attachment. Cleanup compares stored files with the paths an HTML body refers to and removes
 * those no longer referenced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Picks one of two static prefixes by the flag and appends relativePath after one
        /// substring replacement; each branch uses its own pair of replacement strings.
        /// </summary>
        private static string BuildPrefixedPath(string relativePath, bool useSecondaryPrefix)
        {
            if (useSecondaryPrefix)
            {
                return ___xx_______xx___xxxxx__ + relativePath.Replace(__x_xxxx____xxxxxx____x_("Ã", "³\u0087gü@\u007F"), __x_xxxx____xxxxxx____x_("Ã", ""));
            }
            return _x_xxx____x__xxx______ + relativePath.Replace(__x_xxxx____xxxxxx____x_("\u0010", "àã\u0091õ2\u0087×e"), __x_xxxx____xxxxxx____x_("b", "Îiß5ß\u0095î|SÈZk"));
        }

        /// <summary>
        /// The prefixed path is replaced with the placeholder first, so the two later transforms
        /// see the placeholder and not the prefixed path; every occurrence is replaced.
        /// </summary>
        protected static string _x_xxx_x__xxxx_xx__x__xx(string content, string relativePath, bool useSecondaryPrefix)
        {
            content = content.Replace(BuildPrefixedPath(relativePath, useSecondaryPrefix), __x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x);
            content = _x_xxxx_x_xx____xxxx___(content);
            content = _xx_xx__xx__xxxxx_x_xx__._x_xx_xxx_xx_x__x__x___x.___xxxxxx_x_xx_______x_x(content);
            return content;
        }

        protected string _x_xxx_x_xx___xx_(string text)
        {
            // Split always yields at least one part, and each part is written back with
            // AppendLine, so every separator becomes a line break and the result ends with one.
            string[] parts = text.Split(new string[]{__x_xxxx____xxxxxx____x_("\u008D\u008D", ""), __x_xxxx____xxxxxx____x_("5", "")}, StringSplitOptions.None);
            StringBuilder builder = new StringBuilder();
            int markerCount = 0;
            for (int index = 0; index < parts.Length; index++)
            {
                string part = parts[index];
                if (part == __x_xxxx____xxxxxx____x_("PW^", ""))
                {
                    markerCount++;
                    // An odd-numbered marker followed directly by the second fixed value is
                    // dropped together with that value, and the count is lowered again; for parts
                    // [A, M, X, B] the output is A and B with the count back at 0.
                    if (markerCount % 2 == 1 && index + 1 < parts.Length && parts[index + 1] == __x_xxxx____xxxxxx____x_("", ""))
                    {
                        index++;
                        markerCount--;
                        continue;
                    }
                }
                builder.AppendLine(part);
                // On the last part an odd count means a marker was left unmatched; for parts [M,
                // C] the count ends at 1, so the last marker text is stripped from the output.
                if (index == parts.Length - 1 && markerCount % 2 == 1)
                {
                    builder = RemoveLastMarker(builder);
                }
            }
            return builder.ToString();
        }

        private StringBuilder RemoveLastMarker(StringBuilder builder)
        {
            int position = builder.ToString().LastIndexOf(__x_xxxx____xxxxxx____x_("Û¢©ÝÝ", "äI6W6"));
            if (position >= 0)
            {
                // Exactly five characters are removed at the last occurrence of the searched
                // string; nothing changes when it is absent.
                builder = builder.Remove(position, 5);
            }
            return builder;
        }

        /// <summary>
        /// Files that do not exist are skipped and their reference stays in the returned notes
        /// unchanged.
        /// </summary>
        protected string ___xxx_xx____xx______xx_(Guid thoughtId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ attachmentKind, string notes, 
            string folderName)
        {
            foreach (string fileName in FindReferencedFileNames(notes, folderName))
            {
                string extension = Path.GetExtension(fileName);
                string directory;
                string reference;
                // The helper fills both the directory the file is read from and the exact
                // reference text that is replaced in notes afterwards.
                __xxx_x__xxxxxx_xxxxxxxx(thoughtId, fileName, out directory, out reference);
                string sourcePath = Path.Combine(directory, fileName);
                // Only the extension is kept, so "photo.png" becomes "<new guid>.png".
                string newFileName = Guid.NewGuid().ToString() + extension;
                if (File.Exists(sourcePath))
                {
                    FileInfo fileInfo = new FileInfo(sourcePath);
                    using (FileStream stream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
                    {
                        // The stream is closed by the using block before File.Delete runs, so the
                        // file is no longer held open when it is deleted. The file's last write
                        // time in UTC is passed along with the new name.
                        _x__xx_x__x_x_x__x__xxx_(stream, fileInfo.LastWriteTimeUtc, newFileName, thoughtId, attachmentKind, 
                            __xxx_xx_x_x_xx_x____x_x.NotesImage);
                    }
                    File.Delete(sourcePath);
                    // String.Replace rewrites every occurrence of the reference; the new reference
                    // ends with the generated file name.
                    notes = notes.Replace(reference, __x_xxxx____xxxxxx____x_("7", "") + _xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x._xx____x_x_x_xxxx___x_x_ + __x_xxxx____xxxxxx____x_("a", "þ8ÎHC\t_\u001A") + _xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x.__xx____xx___x__xxxxx_ + __x_xxxx____xxxxxx____x_("V", "a\u009B}þ9Ïðv") + newFileName);
                }
            }
            return notes;
        }

        private HashSet<string> FindReferencedFileNames(string notes, string folderName)
        {
            HashSet<string> fileNames = new HashSet<string>();
            // Regex.Escape makes any special characters in folderName match literally between the
            // fixed prefix and suffix patterns.
            Regex regex = new Regex(__x_xxxx____xxxxxx____x_("=@", "") + Regex.Escape(folderName) + __x_xxxx____xxxxxx____x_("µßß¥6 -Z\u000FoQ\u001AX\u00187k'L3_[DÅ¦Ôø\u008DÁóÎ\u0088¾ç\u008Aèòß¬Ù½b'wEd\u0012P\u0019`rdi\u0016s#\r^\u001CÜó»ë°ÿ\u009B\u009F\u0080\u0081ê\u0088´ñ\u0085·\u008AÉ2zR;4SDVDH#/$'\u0008\u0019\u0017\u000B\róëïýÈÎ\u0086\u009F\u0093î\u0097û", "ä\u001F\u001CÉ£µú"));
            foreach (object item in regex.Matches(notes))
            {
                string fileName = ((Match)item).Groups[1].Value;
                // The HashSet collapses repeated references, so each file is moved only once even
                // if the notes mention it several times.
                fileNames.Add(fileName);
            }
            return fileNames;
        }

        protected static string _xx_x__xxx__xxxx_xxx____(string path)
        {
            // Backslashes become forward slashes and the result is lower-cased, so "Files\\A.PNG"
            // becomes "files/a.png".
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }

        public __x__xx___xx_xx_x_x_____ _x_x_x_____xx___x_xx____(Guid thoughtId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ attachmentKind)
        {
            // The final argument is passed as true; a failed result yields null below.
            _xx__x_x__x___x____x<List<__x__xx___xx_xx_x_x_____>> result = __xxx_xx_x__x___xxx__(thoughtId, attachmentKind, true);
            if (((__x___xx_x_xx___x___x_x_<_xx__x_x__x___x____x<List<__x__xx___xx_xx_x_x_____>>>)result).___x__x____x__x_xxx_x___())
            {
                // Only attachments whose flag is true are kept, newest ModificationDateTime first;
                // OrderByDescending is stable, so on a tie the earlier list entry wins.
                List<__x__xx___xx_xx_x_x_____> attachments = result.Item.FindAll((__x__xx___xx_xx_x_x_____ attachment) =>
                {
                    return attachment.__x__x__x_xx_xx__xxx_xx_;
                }
                ).OrderByDescending(attachment => ((_x____xxxx_x__x__xxx_x__)attachment).ModificationDateTime).ToList();
                if (attachments.Count > 0)
                {
                    return attachments[0];
                }
            }
            return null;
        }

        public string ___x_xxx_xxx_xxxx_xx__x_(Guid thoughtId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ attachmentKind, 
            out string location, out DateTime modified, 
            bool refresh)
        {
            __x__xx___xx_xx_x_x_____ attachment = _x_x_x_____xx___x_xx____(thoughtId, attachmentKind);
            string text = "";
            // MinValue stays as the date when there is no attachment or it has no file
            // modification time.
            modified = DateTime.MinValue;
            if (attachment is not null)
            {
                if (attachment.FileModificationDateTime.HasValue)
                {
                    modified = attachment.FileModificationDateTime.Value;
                }
                _x__xx__x_xxx___x_x_xx__ content = ____xx____xxxxxxxx___xx_(thoughtId, 
                    attachmentKind, false, false, refresh, __x_xxxx____xxxxxx____x_("\n$&<\u0013", "äsüî\u001F8Ë¥\u009C"));
                // Text stays "" when loading fails or Notes is empty.
                if (((__x___xx_x_xx___x___x_x_<_x__xx__x_xxx___x_x_xx__>)content).___x__x____x__x_xxx_x___() && content.Notes != "")
                {
                    _xxx_x_____xxx___x_____x noteType = content.NoteType;
                    if (noteType == _xxx_x_____xxx___x_____x.Undefined)
                    {
                        // An undefined note type is handled as HTML.
                        noteType = _xxx_x_____xxx___x_____x.HTML;
                    }
                    if (noteType == _xxx_x_____xxx___x_____x.RTF || noteType == _xxx_x_____xxx___x_____x.HTML)
                    {
                        // RTF and HTML share one converter; the second argument tells it whether
                        // the input is RTF.
                        text = Ixlerio.___xx__xxxx_x_xxx__x.__x___x___x__xxx_x_x_.___xx__x_xx__xx___x__x_(content.Notes, noteType == _xxx_x_____xxx___x_____x.RTF, true, false);
                    }
                    else if (noteType == _xxx_x_____xxx___x_____x.Text)
                    {
                        text = content.Notes;
                    }
                    else if (noteType == _xxx_x_____xxx___x_____x.Link)
                    {
                        // Link notes and any other unhandled type throw rather than return text.
                        throw new Exception(__x_xxxx____xxxxxx____x_("dW# >#;\u001D\u0018S\u0014îüêå½ÅÙ×\u0099®¨ºõ¯\u0096\u009A\u0081\u0097rskq", "9#\rÊ\u001F*"));
                    }
                    else
                    {
                        throw new Exception(__x_xxxx____xxxxxx____x_("", "Å°A¾\u0085\r\u0017aà") + noteType);
                    }
                }
            }

            // Location is set even when loading the content failed; with no attachment it falls
            // back to the default location for the Text type.
            if (attachment is not null)
            {
                location = attachment.Location;
            }
            else
            {
                location = _xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x._xxxxxx_x_xx_x_x_xxxx_xx(_xxx_x_____xxx___x_____x.Text);
            }
            return text;
        }

        public void __xxxxxxxxx__xx___x__x_x(Guid thoughtId, _x__x_____x_x_xx___xxx_x kind)
        {
            // Every kind except Misc is ignored.
            if (kind == _x__x_____x_x_xx___xxx_x.Misc)
            {
                __x__x_x____x__x__x_xx_x._x__xxx__xxx____x_x____(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, false);
            }
        }

        public void __x___xxxx__xx_xxxx____x(Guid attachmentId, int value)
        {
            __x__x_x____x__x__x_xx_x.__x__xxx__x__x___x__x_x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachmentId, value);
        }

        public _x__x_xx______x______xxx _xxxxx__x_x__x__xxxx_xxx(Guid definitionId)
        {
            _xx__x_x__x___x____x<_x__x_xx______x______xxx> result = __x__x_x____x__x__x_xx_x.__x__x_x___x___x__xx_(_x_x_xxxxx_xx___x_x_____, definitionId);

            // A failed lookup returns null instead of throwing.
            if (!((__x___xx_x_xx___x___x_x_<_xx__x_x__x___x____x<_x__x_xx______x______xxx>>)result).___x__x____x__x_xxx_x___())
            {
                return null;
            }
            return result.Item;
        }


        protected void _xxx_x___xxxxx_xx_x_x_xx(_x__x_xx______x______xxx definition)
        {
            __x__x_x____x__x__x_xx_x._x_x__xx____xx_xxxxxx_xx(definition);
        }


        private static bool ContainsSkipMarker(string html)
        {
            // True when either of two fixed markers appears anywhere in the HTML; cleanup then
            // leaves all files alone.
            return html.IndexOf(__x_xxxx____xxxxxx____x_("", "\u0090~×(\u0084õj")) > -1 || html.IndexOf(__x_xxxx____xxxxxx____x_("", "aùJ±\u0013Í²")) > -1;
        }

        private static HashSet<string> GetReferencedPaths(string html, string folderPath)
        {
            HashSet<string> paths = new HashSet<string>();
            // The first prefix is switched to the second before matching, so the strip of the
            // second prefix below covers both forms.
            html = html.Replace(_x_xxx____x__xxx______, ___xx_______xx___xxxxx__);
            Regex regex = new Regex(__x_xxxx____xxxxxx____x_("", ""), RegexOptions.IgnoreCase);
            foreach (object match in regex.Matches(html))
            {
                foreach (Group group in ((Match)match).Groups)
                {
                    // Groups includes group 0, the whole match, so it is processed along with the
                    // captures; groups shorter than four characters are skipped.
                    if (group.Length >= 4)
                    {
                        string path = group.Value;
                        path = path.Replace(__x_xxxx____xxxxxx____x_("\u0019\u0003\u001BB¤", "ú%r×bþA"), "");
                        path = path.Replace(__x_xxxx____xxxxxx____x_("", "\u0006ñÑB¥\u0014e{\u000BZ"), "");
                        path = path.Replace(__x_xxxx____xxxxxx____x_("\u0093", "+\u0016\u0094ÞU"), "");
                        path = path.Replace(__x_xxxx____xxxxxx____x_("Ï", "8ö\u00859Á"), "");
                        path = path.Replace(___xx_______xx___xxxxx__, "");
                        // The placeholder is expanded to the thought's folder path, and the path
                        // is then normalized the same way as in _xx_x__xxx__xxxx_xxx____.
                        path = path.Replace(__x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x, folderPath);
                        paths.Add(_xx_x__xxx__xxxx_xxx____(path));
                    }
                }
            }

            return paths;
        }

        protected void _x____x_x_xx_x_x____xxx(Guid thoughtId, string html)
        {
            if (ContainsSkipMarker(html))
            {
                return;
            }
            HashSet<string> storedFiles = ____xxxx_xxxx____x__x__(thoughtId);
            HashSet<string> referencedFiles = GetReferencedPaths(html, ___x_xx__x___xxxxxxxx(thoughtId));
            // After ExceptWith, only stored files that the HTML does not refer to are left.
            storedFiles.ExceptWith(referencedFiles);
            foreach (string file in storedFiles)
            {
                // A file name without extension that parses as a GUID is deleted by that id;
                // "logo.png" would instead be logged with code 807.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out Guid fileId))
                {
                    __x__x_x____x__x__x_xx_x._x______x___x_xx_x_x_(_x_x_xxxxx_xx___x_x_____, fileId);
                }
                else
                {
                    ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("@rFRA]\\2(0{\u0004\0\u001C\u0012^àâðõÔÆÛÓÏ¡¯ò°\u008EÇª\u0090\u0090a\u007FwLNR]PX\r%%=,'\u001E\u0007\u001EöÈäãÿÆÄÞß¯¼¼öª\u008D\u0087\u009EÙcm/\u007FzJD@\\$}n", "\u00AD?ÔS¦÷|\u0084") + file), 807);
                }
            }
        }
    }
}
