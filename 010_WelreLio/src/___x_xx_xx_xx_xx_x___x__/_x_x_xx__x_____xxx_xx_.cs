/*
 * Manages the text of notes and the files attached to them. It rewrites folder paths in the text
 * into a placeholder, drops paired marker lines, and turns linked files into stored attachments.
 * It also loads the newest attachment with its notes converted to text and removes stored files
 * that the text no longer references. Store, load, delete and save calls go through one shared
 * data-access field. The cleanup step compares the stored file list with references taken from the
 * text, and both sides are normalized with the path helper at the end.
 */
namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    using Microsoft.EntityFrameworkCore;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using WelreLio;
    using Ixlerio;

    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        /// <summary>
        /// Chooses one of two prefix fields by the flag and appends the given value after one
        /// substring in it is swapped for another. The result is the literal text that the caller
        /// searches for in the note.
        /// </summary>
        private static string _x_x_x___x_x_x_x__xxx_(string ___x_xx_x_____xx_x_, bool _x__xxxxxxx_x_x_xxx__)
        {
            if (_x__xxxxxxx_x_x_xxx__)
            {
                return __xx_xx____xxxx_xxx___x_ + ___x_xx_x_____xx_x_.Replace(___xx_x_xxx_xx__xx______("Ç", "\u0016Ýìºb.á\u0011xÂô\u001Dâ"), ___xx_x_xxx_xx__xx______("ò", "f\n,A§\u008DÉ\u0006"));
            }
            return __x__xxx_xxxxx___x___xx + ___x_xx_x_____xx_x_.Replace(___xx_x_xxx_xx__xx______("\u000E", "`ZÖÀ\u009Fè"), ___xx_x_xxx_xx__xx______("Ç", "\u001B\u00197}("));
        }

        /// <summary>
        /// Replaces every occurrence of the prefixed path built for the given value with the
        /// attachment placeholder constant. The text then goes through two more transforms in
        /// order, and each one works on the output of the step before.
        /// </summary>
        protected static string _xxxx__xx_xx_x___xxxx_x_(string __xxxx___xxx_x______x_x, string ____x_xxxx___x_x___x__x_, bool _x___xx___xx_xx_x_xx__x_)
        {
            __xxxx___xxx_x______x_x = __xxxx___xxx_x______x_x.Replace(_x_x_x___x_x_x_x__xxx_(____x_xxxx___x_x___x__x_, _x___xx___xx_xx_x_xx__x_), _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_);
            __xxxx___xxx_x______x_x = _xxxx_xxxxxxxxx______xxx(__xxxx___xxx_x______x_x);
            __xxxx___xxx_x______x_x = WelreLio.__x___x___xx__x_x_xxxxx.___x__x_x_x__x___xxx____._xx_x__xxx_x__x_xxx_x(__xxxx___xxx_x______x_x);
            return __xxxx___xxx_x______x_x;
        }

        /// <summary>
        /// Splits the text into lines on two separators and counts lines equal to the marker. Each
        /// odd-numbered marker opens a pair. If it is directly followed by the specific second
        /// line, both lines are dropped and the count is stepped back, so the skipped marker does
        /// not change the pairing. For example, lines [marker, that line, "a"] produce only "a".
        /// AppendLine adds a line break after every kept line, including the last.
        /// </summary>
        protected string __xxxx_xx_x_xxx_xxxxxx(string _xxxx__xxxxx__xxxxxx)
        {
            string[] lines = _xxxx__xxxxx__xxxxxx.Split(new string[] { ___xx_x_xxx_xx__xx______("\u000B\u0007", "'¥½{Ûý)ë\u0090"), ___xx_x_xxx_xx__xx______("?", "") }, StringSplitOptions.None);
            StringBuilder builder = new StringBuilder();
            int markerCount = 0;
            for (int index = 0; index < lines.Length; ++index)
            {
                string current = lines[index];
                if (current == ___xx_x_xxx_xx__xx______("", "FÁ\nÛa\u0017)/TÁÅË\u0096"))
                {
                    ++markerCount;
                    if (((markerCount % 2) == 1) && (((index + 1) < lines.Length) && (lines[index + 1] == ___xx_x_xxx_xx__xx______("¥¬³", "·M°\u0010 -tïá?"))))
                    {
                        ++index;
                        --markerCount;
                        continue;
                    }
                }
                builder.AppendLine(current);
                // The count is still odd at the last line only when an opening marker has no
                // closing one, so the trailing-token cleanup runs. If the last line was consumed
                // by the skip above, this check is never reached.
                if ((index == (lines.Length - 1)) && ((markerCount % 2) == 1))
                {
                    builder = _x__xx_xxxxxx__xxxx_xx(builder);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Looks for the last occurrence of the search string in the whole built text and removes
        /// five characters starting there. If the string is absent, the builder is returned
        /// unchanged.
        /// </summary>
        private StringBuilder _x__xx_xxxxxx__xxxx_xx(StringBuilder ___x__x_x__xxx___x_____x)
        {
            int index = ___x__x_x__xxx___x_____x.ToString().LastIndexOf(___xx_x_xxx_xx__xx______("úÁÈ¢¼", "\u0013)Ð\u008D®Í§èk6\u0016rÙ="));
            if (index >= 0)
            {
                ___x__x_x__xxx___x_____x = ___x__x_x__xxx___x_____x.Remove(index, 5);
            }
            return ___x__x_x__xxx___x_____x;
        }

        /// <summary>
        /// Scans the text for linked file names and handles each distinct name once. For each name
        /// it resolves the folder and the exact link text, then gives the file a fresh GUID-based
        /// name that keeps the original extension. Files that do not exist on disk are skipped, and
        /// their links stay as they are.
        /// </summary>
        protected string _xx_xxx_x_xx_x__x_x__x_(Guid __x__x_x_x_x__xxx__x_x, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _____x_xxxx_xx___x_xx__, string __x___xx_xx__xxxx_xxx_x, string __xx___x_xxxxx_xx____x_)
        {
            foreach (string fileName in this._xx_xxx______xx_xxx_x(__x___xx_xx__xxxx_xxx_x, __xx___x_xxxxx_xx____x_))
            {
                string extension = Path.GetExtension(fileName);
                string folder;
                string link;
                __xxxxx__xxxxxx_xx_xx_(__x__x_x_x_x__xxx__x_x, fileName, out folder, out link);
                string filePath = Path.Combine(folder, fileName);
                string newFileName = Guid.NewGuid().ToString() + extension;
                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // Stores the file content under the new name as a NotesAttachment, keeping
                        // the file's last write time in UTC.
                        ___x__x___xx_x_x__x_x_xx(fileStream, fileInfo.LastWriteTimeUtc, newFileName, __x__x_x_x_x__xxx__x_x, _____x_xxxx_xx___x_xx__, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.NotesAttachment);
                    }
                    // Deletion follows the using block, so the read stream is already closed when
                    // the file is removed.
                    File.Delete(filePath);
                    // Every occurrence of the original link is replaced by a reference built from
                    // constants and the new file name. The returned text therefore points at the
                    // stored copy.
                    __x___xx_xx__xxxx_xxx_x = __x___xx_xx__xxxx_xxx_x.Replace(link, ___xx_x_xxx_xx__xx______("e", "µQ& J") + _xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x + ___xx_x_xxx_xx__xx______("E", "J×Ük{¾!>\u0010\u008D") + _xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ + ___xx_x_xxx_xx__xx______("\u0082", "MûÝ\u0086\u000F¾ô4") + newFileName);
                }
            }
            return __x___xx_xx__xxxx_xxx_x;
        }

        /// <summary>
        /// Builds the pattern from a fixed start, the escaped input and a fixed tail, so characters
        /// in the input match literally. Capture group 1 of each match is the file name. The
        /// HashSet drops repeated names, so a file linked twice is only processed once.
        /// </summary>
        private HashSet<string> _xx_xxx______xx_xxx_x(string ____xxx_xxxx_xx_x__x___, string _xxx_xx__x_xxx____xx_x__)
        {
            HashSet<string> fileNames = new HashSet<string>();
            Regex regex = new Regex(___xx_x_xxx_xx__xx______("\u0007J", "Á\u0080¨p") + Regex.Escape(_xxx_xx__x_xxx____xx_x__) + ___xx_x_xxx_xx__xx______("=GG-M©²Ó´æÆ\u0083Óá¸ò¬õ\u0084ÖÀÍº.Lp5y{V\0Fo\u0012`zg$A5\u001B¬îÒí©Ù\u0086é\u0089íþ\u008Fø\u009A\u0082Ç\u0097¥{3s8G\u0013\u0007\u0008y\u0012\0,y=?\u0012AE\u0003Ù¢»êÏÏÓÁØ¦»®³\u0090\u0080\u0092\u0086\u008AcwupF\u000E\u0007\u001B\u0016\u001Fc", ""), RegexOptions.None);
            foreach (Match match in regex.Matches(____xxx_xxxx_xx_x__x___))
            {
                string value = match.Groups[1].Value;
                fileNames.Add(value);
            }
            return fileNames;
        }

        /// <summary>
        /// Loads the attachments for the id and kind, then keeps only those whose boolean flag is
        /// set. It returns the one with the latest ModificationDateTime. OrderByDescending is
        /// stable, so among equal times the first in the loaded list wins. It returns null if the
        /// load fails or nothing matches.
        /// </summary>
        public _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x _x_x____xx__xxx_xxx_xx_x(Guid _x_x_xxx_x____xx___xx_x, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _x____x__xx__xx_____xx__)
        {
            _xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<List<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>> result = this._____xxx__x__xx__x___x_(_x_x_xxx_x____xx___xx_x, _x____x__xx__xx_____xx__, true);
            if (((_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<List<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>>)result)._xxx___x_x__x_x__x_x__x_())
            {
                List<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> attachments = (result.Item.FindAll(delegate (_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x x)
                {
                    return x._x_x_x_x_xxx__xx__xx_;
                })).OrderByDescending(delegate (_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x x)
                {
                    return x.ModificationDateTime;
                }).ToList<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>();
                if (attachments.Count > 0)
                {
                    return attachments[0];
                }
            }
            return null;
        }

        /// <summary>
        /// The out time defaults to DateTime.MinValue and the text defaults to empty. Both keep
        /// these values when there is no attachment, no file time, a failed notes load or empty
        /// notes.
        /// </summary>
        public string _x_x_xxx______xxx_x_x__x(Guid _x__xxx___x__x__xxx__xx, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _x_____xxx_x__x_x_x__x__, out string __x____x__x_x__x_xx_, out DateTime __xxx_xxxx_xx_xx_xx_xxxx, bool _xxx______x_xx_xx_______)
        {
            _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment = this._x_x____xx__xxx_xxx_xx_x(_x__xxx___x__x__xxx__xx, _x_____xxx_x__x_x_x__x__);
            string notesText = "";
            __xxx_xxxx_xx_xx_xx_xxxx = DateTime.MinValue;
            if (attachment != null)
            {
                if (attachment.FileModificationDateTime.HasValue)
                {
                    __xxx_xxxx_xx_xx_xx_xxxx = attachment.FileModificationDateTime.Value;
                }
                _xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xx____x_xxxx_xxx__xx_x notesResult = this._x___x_x_xx_x____x_____x(_x__xxx___x__x__xxx__xx, _x_____xxx_x__x_x_x__x__, false, false, _xxx______x_xx_xx_______, ___xx_x_xxx_xx__xx______("b\\N$;", "ú\u009C&n\u000E"));
                if (((_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xx____x_xxxx_xxx__xx_x>)notesResult)._xxx___x_x__x_x__x_x__x_() && notesResult.Notes != "")
                {
                    _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__ noteType = notesResult.NoteType;
                    // An Unknown note type is handled as Html.
                    if (noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Unknown)
                    {
                        noteType = _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Html;
                    }
                    if (noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Xaml || noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Html)
                    {
                        // Xaml and Html both go through the same converter, and its second
                        // argument tells it which format the input is in. Markdown is returned as
                        // is.
                        notesText = Ixlerio._xxxxxxxxxx__x_x_xx_xx__._xx_xx_xx_xxx___xx_x__._x_xxx_x_xx__x________(notesResult.Notes, noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Xaml, true, false);
                    }
                    else if (noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Markdown)
                    {
                        notesText = notesResult.Notes;
                    }
                    else
                    {
                        // Rtf gets its own exception message. Any other type throws an exception
                        // that names the type.
                        if (noteType == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Rtf)
                        {
                            throw new Exception(___xx_x_xxx_xx__xx______("²\u0085\u0091\u009E\u0090rhlo\u0002G_C[6l2(\u0004H\u0001\u0019\t¤øçéÐÈÜÁÙ§", "¿á\u0095«nô@ÚS\u008DÒeþä}Ð"));
                        }
                        throw new Exception(___xx_x_xxx_xx__xx______("", "") + noteType);
                    }
                }
            }
            // The location comes from the attachment when there is one. Otherwise a default
            // location for the Markdown type is used, even though the text is then empty.
            __x____x__x_x__x_xx_ = (attachment != null) ? attachment.Location : _xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xx_x__x_xxxx_x__xxxx__(_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Markdown);
            return notesText;
        }

        /// <summary>
        /// Acts only on the Deleted state and passes the id with false to the data-access call.
        /// Every other state does nothing.
        /// </summary>
        public void _x_xx_x_x_x_x_x_xxx__x(Guid _xxxxx_x_x_x___x_xxxx___, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x ___x__xxx____xx____xxxxx)
        {
            if (___x__xxx____xx____xxxxx == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x.Deleted)
            {
                this.__xxxxxxx____x___xxx._x_x_xx__xxxx_x___xxx___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, _xxxxx_x_x_x___x_xxxx___, false);
            }
        }

        /// <summary>
        /// Forwards the id and number to the data-access call under the same constant that the
        /// delete method uses.
        /// </summary>
        public void _x_x_x_x___x_x___xxxx(Guid _x_x_x__x___xxx_xx_x_xxx, int _x_x_xx_xx____x_xx__x_xx)
        {
            this.__xxxxxxx____x___xxx._xx__xx___x__x_x__xx_x_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, _x_x_x__x___xxx_xx_x_xxx, _x_x_xx_xx____x_xx__x_xx);
        }

        /// <summary>
        /// Loads the record for the id and returns null when the load is not successful.
        /// </summary>
        public _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ __xxx__x_x_xx_xxx_xxxx__(Guid ___xx_x_____xx___x__xxx_)
        {
            _xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____> result = this.__xxxxxxx____x___xxx._xx__xx__x________x_x__x(this.__x_xxx__xxx_xx_x__x___, ___xx_x_____xx___x__xxx_);
            if (!((_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<_xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>>)result)._xxx___x_x__x_x__x_x__x_())
            {
                return null;
            }
            return result.Item;
        }

        protected void _xx_xxxxxx__x___xx__x(_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ ___xxx_x_xxxx___xxx_xxx)
        {
            this.__xxxxxxx____x___xxx.__x____xxx_x_x_xxx_x_x_(___xxx_x_xxxx___xxx_xxx);
        }

        /// <summary>
        /// Returns true when the text contains either of two substrings. The cleanup method uses
        /// this to skip deleting anything.
        /// </summary>
        private static bool _xxxxx_xxx____xx____xxx_(string _x____x___x__xxxxxxxxxx_)
        {
            return (_x____x___x__xxxxxxxxxx_.IndexOf(___xx_x_xxx_xx__xx______("", "·×[\u0099ÑÈ")) > -1 || _x____x___x__xxxxxxxxxx_.IndexOf(___xx_x_xxx_xx__xx______("", "")) > -1);
        }

        /// <summary>
        /// First converts the other prefix into this one so that both path styles match the same
        /// pattern. The pattern ignores case.
        /// </summary>
        private static HashSet<string> __xx__xxxxxxx___xx_x_xx(string ___x_x___x__x__x__x_xx_x, string _xx___xx__xxxx__x)
        {
            HashSet<string> references = new HashSet<string>();
            ___x_x___x__x__x__x_xx_x = ___x_x___x__x__x__x_xx_x.Replace(__x__xxx_xxxxx___x___xx, __xx_xx____xxxx_xxx___x_);
            Regex regex = new Regex(___xx_x_xxx_xx__xx______("", "âl((rí2F\"\u0019\u0088½\u0016"), RegexOptions.IgnoreCase);
            foreach (Match match in regex.Matches(___x_x___x__x__x__x_xx_x))
            {
                // match.Groups includes group 0, which is the whole match. So both the full match
                // and each captured group of four or more characters can be added as references.
                foreach (Group group in match.Groups)
                {
                    if (group.Length >= 4)
                    {
                        string value = group.Value;
                        value = value.Replace(___xx_x_xxx_xx__xx______("·¹±äÂ", ""), "");
                        value = value.Replace(___xx_x_xxx_xx__xx______("¢ª¼ÛÊ", "i\u000C{à"), "");
                        value = value.Replace(___xx_x_xxx_xx__xx______("n", ""), "");
                        value = value.Replace(___xx_x_xxx_xx__xx______("b", "\u008BW\u008FÍyj"), "");
                        value = value.Replace(__xx_xx____xxxx_xxx___x_, "");
                        // After the fixed substrings and the prefix are stripped, the placeholder
                        // is turned back into the given folder. The value is then normalized, so
                        // the references compare against stored names.
                        value = value.Replace(_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_, _xx___xx__xxxx__x);
                        references.Add(_xxx__xxxxx___xxxx___x__(value));
                    }
                }
            }
            return references;
        }

        /// <summary>
        /// Deletes the stored files for the id that the text no longer references. If the text
        /// contains either skip substring, nothing is deleted.
        /// </summary>
        protected void _xx____x____xx_xx__x_xx_(Guid ___x_xx__xxx_xxxx_x__x__, string _xx__xxx_x_xx__x__xxx_x)
        {
            if (_xxxxx_xxx____xx____xxx_(_xx__xxx_x_xx__x__xxx_x))
            {
                return;
            }
            HashSet<string> existingFiles = this._xx_x_x_xx__xx_______xx(___x_xx__xxx_xxxx_x__x__);
            HashSet<string> referencedFiles = __xx__xxxxxxx___xx_x_xx(_xx__xxx_x_xx__x__xxx_x, this.____xxxx___x___x___x___x(___x_xx__xxx_xxxx_x__x__));
            // A HashSet of strings compares ordinally and is case-sensitive. A stored name
            // therefore counts as referenced only if it is exactly equal to a normalized
            // reference, with forward slashes and lower case.
            existingFiles.ExceptWith(referencedFiles);
            foreach (string current in existingFiles)
            {
                Guid guid;
                // Only names whose base part parses as a GUID are deleted through the data-access
                // call. Any other leftover name is logged with its value under code 816 and left
                // in place.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(current), out guid))
                {
                    this.__xxxxxxx____x___xxx.___xx_x__xxxxxxxx_xxx_(this.__x_xxx__xxx_xx_x__x___, guid);
                }
                else
                {
                    _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("ÙýÿÙØÊÕÉ¡¯ò¿\u0089\u008B\u008BÕ\u0099jh}lNSKGY'j86\u007F\"\u0008\u0018\u001EöìÅùëÖÉ×ô®¼ª¥\u009C\u0097\u0098\u0097\u008D@|{w~LFWW44n\"5\u000F\u0006Q\u001A\u001A¦äóõÍÛÕÓ\u0084å", "øÑuLØ\u009ED\u0088·C²") + current), 816);
                }
            }
        }

        /// <summary>
        /// Puts paths into one form before comparison, for example "Img\\A.PNG" becomes
        /// "img/a.png".
        /// </summary>
        protected static string _xxx__xxxxx___xxxx___x__(string _xx_xx__x__xx__xxxxxxxx)
        {
            _xx_xx__x__xx__xxxxxxxx = _xx_xx__x__xx__xxxxxxxx.Replace('\\', '/');
            return _xx_xx__x__xx__xxxxxxxx.ToLowerInvariant();
        }
    }

}
