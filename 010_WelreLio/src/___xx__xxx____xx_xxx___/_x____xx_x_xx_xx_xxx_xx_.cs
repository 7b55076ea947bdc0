/*
 * The class moves files linked from note text into managed storage, reads an item's note text, and
 * keeps stored files in step with the links found in that text, with each item identified by a
 * Guid. _xxxx___x_x___x_xxxxxx_ finds linked file names under a folder, hands each existing file
 * to _xxx_x___x____x_xx_x_x under a new Guid-based name, deletes the original and rewrites its
 * reference. ____x_xxx_x_x_x_x_x___ picks the newest qualifying file, fetches its notes and
 * converts them by note type. _x____xxxxxx_xxx___x compares stored file names with references
 * pulled from the text, and both sides use the _xx_____xxxx__x______xxx path form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Model = WelreLio.garvabex._x____x___x__x__xx_xx__;
using Locations = WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x;
using TextTools = WelreLio._x__x____xx___x__x_xx_x_.___xx___xx_xxx_x__xxx__;
using LogMessages = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx;
using NoteConverter = Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxx___xxxxxx_xxxxx_x;

namespace WelreLio.___xx__xxx____xx_xxx___
{
    public abstract partial class _x____xx_x_xx_xx_xxx_xx_
    {
        /// <summary>
        /// Decodes a literal with its key through EncodedStringTable.Decode; the class's encoded
        /// literals all pass through this helper.
        /// </summary>
        private static string _xx__x___x_xxx_x_x_xxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        private static string ApplyReferencePattern(string text) { return TextTools._x_x_x__xxxx_xx__x____xx(___xx__xx__x_xx_x_x__x, text, _xx__x___x_xxx_x_x_xxx("Öù\u001A½ÌÔ±n", "î\u009A£¸HN\u0010ÌÊ"), _xx__x___x_xxx_x_x_xxx("{", "§t\u008C¦\u008Eî»tÈtûÉ")); }

        /// <summary>
        /// The flag chooses which of the two prefix fields goes in front of the location, after one
        /// character in the location is replaced. The result is the exact substring that
        /// __x_x__x______x__xxxxx_x looks for.
        /// </summary>
        private static string BuildReference(string location, bool useSecondPrefix) => useSecondPrefix ? __x____x__x_xxxx_x_x_x_x + location.Replace(_xx__x___x_xxx_x_x_xxx("\u008C", "\u00A0Ê\n[7\u00049"), _xx__x___x_xxx_x_x_xxx("¢", "!î\u0095çîÈ\u008A")) : _____x_xxxxxx_xxxx_x__ + location.Replace(_xx__x___x_xxx_x_x_xxx("·", "H\u0015V8_.\u0093ÁÀ"), _xx__x___x_xxx_x_x_xxx("\u0012", "\rf¦#\u0090÷\u00ADJJ("));

        /// <summary>
        /// The prefixed location is swapped for the placeholder first, and only then are the
        /// pattern pass and the final TextTools pass applied. string.Replace is ordinal and
        /// case-sensitive, so a location that differs in case or separators is left as it is.
        /// </summary>
        protected static string __x_x__x______x__xxxxx_x(string text, string location, bool useSecondPrefix)
        {
            text = text.Replace(BuildReference(location, useSecondPrefix), Model.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_);
            text = ApplyReferencePattern(text);
            text = TextTools._x__x__x_xx_x__xx___x__x(text);
            return text;
        }

        /// <summary>
        /// Files that do not exist at the resolved path are skipped, and their references stay in
        /// the text unchanged.
        /// </summary>
        protected string _xxxx___x_x___x_xxxxxx_(Guid thoughtId, Model.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ access, string text, string folder)
        {
            foreach (var fileName in FindLinkedFileNames(text, folder))
            {
            string extension = Path.GetExtension(fileName);
            string directory; string reference;
            // The unshown helper supplies both the directory that holds the file and the literal
            // reference text that is replaced later.
            _____x___x_x_x_xxxx__xx(thoughtId, fileName, out directory, out reference);
            string filePath = Path.Combine(directory, fileName);
            // Only the extension is kept from the old name, so "img.png" becomes "<new guid>.png".
            string newFileName = Guid.NewGuid().ToString() + extension;

            if (File.Exists(filePath))
            {
                var fileInfo = new FileInfo(filePath);
                // The using block closes the stream before File.Delete runs, because deleting a
                // file that is still open fails where open files are locked, for example on
                // Windows.
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
                    _xxx_x___x____x_xx_x_x(stream, fileInfo.LastWriteTimeUtc, newFileName, thoughtId, access, Model.___xx__xxx_x_x_x___xxxxx.___x_xx_xxx_x__xx_x______);
                }
                File.Delete(filePath);
                // Replace rewrites every occurrence of the reference, so a file linked several
                // times is stored once and all of its links are updated together.
                text = text.Replace(reference, _xx__x___x_xxx_x_x_xxx("Ò", "p`cÆäÏ\u001B8Ñ") + Locations._xxx___xx___xxxxx______ + _xx__x___x_xxx_x_x_xxx("\u009D", "°£Ê6ÓÎ\u0010W©&ô\u001C6\u009Eº$¨ÒöOÜLÖæýÂù") + Locations.____x_x_x___x_x____x_xxx + _xx__x___x_xxx_x_x_xxx("þ", "\u008A^½+#l®ÜÅxD¡pÌ") + newFileName);
            }
            }
            return text;
        }

        /// <summary>
        /// Regex.Escape makes any metacharacters in folder match literally. Group 1 holds the file
        /// name, and the HashSet drops repeats, so the result is an empty set when nothing matches.
        /// </summary>
        private HashSet<string> FindLinkedFileNames(string text, string folder)
        {
            var fileNames = new HashSet<string>();
            var regex = new Regex(_xx__x___x_xxx_x_x_xxx("È³", "ÚÇòÞ¦ÍÍýûÈösqùù\u001A¶«þå\u0081iÎIÙë\u008FðêÜ\u0089ÙdÚr") + Regex.Escape(folder) + _xx__x___x_xxx_x_x_xxx("«\u001Aý×ÓÍÇ»4.¥(Þ®ãïØ°À§§", "Å/(\u008C\u0002ÓÇ¡d©íæÚ"), RegexOptions.None);
            var matches = regex.Matches(text);
            foreach (Match match in matches)
            {
                string fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }
            return fileNames;
        }

        #region High level
        /// <summary>
        /// Passing true as the third argument fetches the item's files. The method keeps those
        /// whose ___x_x___x_xxxxxx__x_x is true and returns the one with the latest
        /// ModificationDateTime. It returns null if the lookup fails or no file qualifies, and
        /// because OrderByDescending is stable, ties go to the earliest file in list order.
        /// </summary>
        public Model.____x_______xxx_x_x__xxx _x_xx_xxx_x____xxx_x_x__(Guid thoughtId, Model.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ access)
        {
            var result = _xxx__x_xx_xxxxxxx_____(thoughtId, access, true);
            if (result._xx_x_xxxx__x_x_xxx_x__())
            {
                var files = result.Item.FindAll(file => file.___x_x___x_xxxxxx__x_x).OrderByDescending(file => file.ModificationDateTime).ToList();
                if (files.Count > 0) return files[0];
            }

            return null;
        }

        /// <summary>
        /// With no file, or with empty notes, the method returns "" and modified stays
        /// DateTime.MinValue.
        /// </summary>
        public string ____x_xxx_x_x_x_x_x___(Guid thoughtId, Model.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ access, out string location, out DateTime modified, bool includeAll)
        {
            var file = _x_xx_xxx_x____xxx_x_x__(thoughtId, access);
            string text = "";
            modified = DateTime.MinValue;
            if (file != null)
            {
                // modified is set only when the file carries a modification time, so a file
                // without one still reports DateTime.MinValue.
                if (file.FileModificationDateTime.HasValue)
                {
                    modified = file.FileModificationDateTime.Value;
                }
                var notes = _x_x__x_xx_____x_x_x_xx_(thoughtId, access, false, false, includeAll, _xx__x___x_xxx_x_x_xxx("2ìþôë", "¾\u0086¿wHDØe"));
                if (notes._xx_x_xxxx__x_x_xxx_x__() && notes.Notes != "")
                {
                    var noteType = notes.NoteType;
                    // A note with type None is handled as Markdown.
                    if (noteType == Model._xxxx___x_x_xxxxxxxx_xx.None)
                    {
                        noteType = Model._xxxx___x_x_xxxxxxxx_xx.Markdown;
                    }
                    if (noteType == Model._xxxx___x_x_xxxxxxxx_xx.Html || noteType == Model._xxxx___x_x_xxxxxxxx_xx.Markdown)
                    {
                        // The second argument tells the converter whether the input is HTML rather
                        // than Markdown.
                        text = NoteConverter._xxx____x_x_x_xxxxx____x(notes.Notes, noteType == Model._xxxx___x_x_xxxxxxxx_xx.Html, true, false);
                    }
                    else if (noteType == Model._xxxx___x_x_xxxxxxxx_xx.Text)
                    {
                        text = notes.Notes;
                    }
                    else
                    {
                        // Rtf and every other type not handled above raise an exception, and for
                        // the other types the message includes the type value.
                        if (noteType == Model._xxxx___x_x_xxxxxxxx_xx.Rtf)
                        {
                            throw new Exception(_xx__x___x_xxx_x_x_xxx("", "ÔÊô\u0014"));
                        }
                        throw new Exception(_xx__x___x_xxx_x_x_xxx("\u0015)+-,\u0006\t\u0005\u001D\u001B¦ãûïÇ\u0089ÄÎÎ\u00A0öó", "£GK\n5'ût¶\nL«\u0092") + noteType);
                    }
                }
            }
            // Without a file, the location falls back to the Locations default for the Text note
            // type.
            location = file != null ? file.Location : Locations._x_xx____x___xxxxxx_____(Model._xxxx___x_x_xxxxxxxx_xx.Text);
            return text;
        }

        public void ___xx__xx_x_x__x_____x(Guid thoughtId, Model._x__x_____x_x_x____xx_x changeType)
        {
            // Only the Deleted change type does anything; all other change types are ignored.
            if (changeType == Model._x__x_____x_x_x____xx_x.Deleted)
            {
                __x__xxxxx__x___x_xx_x_x._xx___x__x__xxx_x__x_x_(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, thoughtId, false);
            }
        }

        protected void _xx___xxx__x_____x_xx__(Model.___xx___xx_x_xxxx__x_x_ item) => __x__xxxxx__x___x_xx_x_x._xxx___x__x_x__xxx___xxx(item);

        /// <summary>
        /// Returns true if the text contains either of two encoded markers, and
        /// _x____xxxxxx_xxx___x uses this to skip syncing.
        /// </summary>
        private static bool ContainsProtectedMarker(string text) => text.IndexOf(_xx__x___x_xxx_x_x_xxx("O_[2;rq?\u0016\n\u001B\u0017\u00AD÷üúÿÆÙÂÑÑ¡ê", "\u001Fû{z]¥\u0082[tDAD¬æ×éûßæç¦£¿á")) > -1 || text.IndexOf(_xx__x___x_xxx_x_x_xxx("Y-)<%`F\t\0\u0018éé£åîÌÉÔËÌ¯£³ù", "\u0086w>ýÔ\n\u0014")) > -1;

        private static HashSet<string> FindReferencedFiles(string text, string baseLocation)
        {
            var referencedFiles = new HashSet<string>();

            // Rewriting the first prefix into the second lets one regex and one cleanup cover both
            // reference forms.
            text = text.Replace(_____x_xxxxxx_xxxx_x__, __x____x__x_xxxx_x_x_x_x);
            var regex = new Regex(_xx__x___x_xxx_x_x_xxx("ñ\u0093\u0095\u008DÈÞ,%8&\t\u0005\u0007I\u0014082exNC^D«®¹", "¯øÖ¨é¿ÈÔìÎë\u0084¤Ùç²èú¿÷Yfx5hV\u007FZØÜÄÙ<ÕéýáÆ"), RegexOptions.IgnoreCase);
            var matches = regex.Matches(text);
            foreach (Match match in matches)
            {
            // match.Groups also includes group 0, the whole match, so each group at least four
            // characters long is cleaned and added. The HashSet then collapses groups that reduce
            // to the same path.
            foreach (Group group in match.Groups)
            {
                if (group.Length >= 4)
                {
                    string reference = group.Value;
                reference = reference.Replace(_xx__x___x_xxx_x_x_xxx("ÐØÒ\u0085\u009D", "RÜi\u000B\u007Fö\u0018"), "");
                reference = reference.Replace(_xx__x___x_xxx_x_x_xxx("¼¤¾ÙÌ", "çi<Bk[/dã;©"), "");
                reference = reference.Replace(_xx__x___x_xxx_x_x_xxx("µ", "gç`âJ"), "");
                reference = reference.Replace(_xx__x___x_xxx_x_x_xxx("¸", "SÁ\u007F\u0006á,"), "");
                reference = reference.Replace(__x____x__x_xxxx_x_x_x_x, "");
                // The placeholder is swapped back for the item's base location, and the path is
                // normalised so that it compares equal to the stored names.
                reference = reference.Replace(Model.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_, baseLocation);
                referencedFiles.Add(_xx_____xxxx__x______xxx(reference));
                }
            }
            }
            return referencedFiles;
        }
        #endregion
        #region Sync

        // synchronise downloaded files versus files referenced in a note/comment via markdown links 
        // - delete obsolete referenced files to save space
        protected void _x____xxxxxx_xxx___x(Guid thoughtId, string text)
        {
            // When a marker is present, no stored file is touched.
            if (ContainsProtectedMarker(text)) return;

            var storedFiles = _xxx__x___x_x___xxx_x_x_(thoughtId);

            HashSet<string> referencedFiles = FindReferencedFiles(text, _xx_xx_xxx____xx__xx_xxx(thoughtId));

            // remove items from storedFiles (already stored on disk) which are still linked to the note/comment text and therefore are still valid
            storedFiles.ExceptWith(referencedFiles);
 
            foreach (var fileName in storedFiles)
            {
                Guid fileId;
                // Names whose base is a Guid, such as those made by _xxxx___x_x___x_xxxxxx_, are
                // passed on by id. Any other unreferenced name is only logged, with code 761.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(fileName), out fileId))
                {
                    __x__xxxxx__x___x_xx_x_x._xx__x_xxxxx_xx_x__x_xx(_______x__xxx__xx_x_x__, fileId);
                    continue;
                }

                _x___x__xxx_x___xx_xx_.
                    _x_x__xxx_x___x_x______x(LogMessages.
                            _xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx(
"/ïí÷æøÇß×Ýà¡§¹¹Ã\u008F\u009F\u009Bor`ayQOU\u0018V(m\u0010>\u000E\u000C\u0004\u0012+ëùàÿÅæÀÂØ·\u008A¡ª\u0085\u0093¯\u0081\u0088ehztEIZF\u001C4#=4\u007F\u0004\u0008T\u0012åçÿåûÁ\u0096\u0093",
"Ê~à³±ºô¾¬¶©ªí¿µó¡þ\u0082ìëäéÞÝö¸¥ÔÁÕ¥É°÷¨¯êð ×ê¤ð¬ø¦ä¢æ±Ô²²½ì×¥ýÿë¬Ðæ¼ ùü¶É¨\u009Dû¢¨SzDm@XS\u0007[VIPKL<2=\u0000)*0$\"\u0007í\u0098\u00822܉°\u0094xÖ¾u¾®¯Í²ãåñÇÊÐÒ°ÎãæÈ³·Ó÷") + fileName, Array.Empty<object>()), 761);
            }
        }

        public void ___x_x_x_xxx__xx_x_xx_x(Guid thoughtId, int value)
            => __x__xxxxx__x___x_xx_x_x._x________x_x__x__x_____(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, thoughtId, value);
        #endregion

        /// <summary>
        /// Returns null whenever the lookup result fails its check, and returns the item otherwise.
        /// </summary>
        public Model.___xx___xx_x_xxxx__x_x_ _xxxx_____x_xxxx_xxxx_xx(Guid id)
        {
            var result = __x__xxxxx__x___x_xx_x_x._xxxxx__xx_x_x__xxxx_xx_(_______x__xxx__xx_x_x__, id);
            if (!result._xx_x_xxxx__x_x_xxx_x__()) return null;

            return result.Item;
        }

        #region Helper
        /// <summary>
        /// For example, "Dir\\A.PNG" becomes "dir/a.png", so path comparisons ignore case and
        /// separator style.
        /// </summary>
        protected static string _xx_____xxxx__x______xxx(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
        #endregion
    }

}
