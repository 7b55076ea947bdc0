/*
 * Manages stored note content for thoughts and links. It scans note files and puts a fixed byte
 * prefix in front of any file whose first byte differs, then records the file's new size and write
 * time. It loads the most recently saved note record and node for an id, optionally running a
 * change check that can rewrite and store the notes, and renders them to HTML. The HTML path runs
 * from ___xx__x___xxxx_____xx_ through _x_____x_xx_xxxxxx_x_ to ___xxxx_xxx_x_x____x____ and
 * __xx__x____xxxxx__x___. Name lookups and counts go through ___x_xxx___x_xxxx___x__x.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio._____xxxxx_xxx_x__xx_xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {
        /// <summary>
        /// Reports how many note files were listed and how many of them got the prefix written in
        /// front of their existing bytes.
        /// </summary>
        public void ___xxxx_xx_xx_xx______xx(out int fileCount, out int repairedCount)
        {
            // Both outputs start at zero, so a failed listing reports 0 and 0.
            fileCount = 0;
            repairedCount = 0;
            var noteFiles = ___xxx__x__xx___xxx_xx_();
            if (noteFiles.Succeeded())
            {
                fileCount = noteFiles.Item.Count;
                foreach (var noteFile in noteFiles.Item)
                {
                    var filePath = noteFile.__xxxxx__xxxxxxxxxxx__x_;
                    // A listed path that no longer exists is skipped silently but still counts in
                    // fileCount.
                    if (System.IO.File.Exists(filePath))
                    {
                        try
                        {
                            int firstByte = 0;
                            using (var reader = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                            {
                                // ReadByte returns -1 for an empty file, and -1 never equals a
                                // byte value, so empty files always get the prefix.
                                firstByte = reader.ReadByte();
                            }

                            if (firstByte != _____xxxx_xx_x_x_xxx_x__[0])
                            {
                                // The whole content is read before the file is reopened for
                                // writing, because the writer overwrites it from offset 0.
                                var content = System.IO.File.ReadAllBytes(filePath);
                                // FileMode.Open does not truncate, but prefix plus old content is
                                // longer than the old content, so every old byte is overwritten.
                                // For example, a 10-byte file with a 4-byte prefix becomes 14
                                // bytes.
                                using (var writer = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                                {
                                    writer.Write(_____xxxx_xx_x_x_xxx_x__, 0, _____xxxx_xx_x_x_xxx_x__.Length);
                                    writer.Write(content, 0, content.Length);
                                }

                                // The count rises before the record update, so a file is counted
                                // even if that update throws.
                                repairedCount = repairedCount + 1;
                                // FileInfo is read after the writer is disposed, so it reflects
                                // the new length and write time.
                                var fileInfo = new System.IO.FileInfo(filePath);
                                _xxxx_xx___x_xxxx___x___._xx__xxxx___x_xxx_xxxx_x(
                                    ____x_xxxx_____xxx_xxxx_,
                                    noteFile._x_xxxx____xx_x__xx_x___,
                                    fileInfo.LastWriteTimeUtc,
                                    fileInfo.Length);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are handled per file: the path and exception message are
                            // logged and the loop goes on to the next file.
                            ____xxxxx_x_xx_xxxxxxx_._____xx___xx_x_x_xx_x_x_(
                                ____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                                    ___x__xx_x_x_x_x___x___x(
                                        "\u0088´µ\u008F\u008F\u0095Øth.txG\nswrf9;{\u0004\0\u001C\u0012^äø³", "\u0093=Õ(tÝÈÂÆÆkÔ") +
                                    filePath +
                                    ___x__xx_x_x_x_x___x___x(
                                        "0sk@\u000CGUa", "\u008C®rbFÃ{V") + ex.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a request from the InternalFile kind and the value ____xx_______x__xx_xx__ gives
        /// for Html, and returns what _xx_xx_x____xxx_x___x__ yields; the repair method above uses
        /// its Item list.
        /// </summary>
        public LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>> ___xxx__x__xx___xxx_xx_()
        {
            var request = _xxxx_xx___x_xxxx___x___._xxx___x_x_xx_x_x____x_x(
                ____x_xxxx_____xxx_xxxx_,
                _x_xx__x___x_x_x_x____x_.InternalFile,
                _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(
                    _x_x_x___x__x___x__x_xx.Html));
            return _xx_xx_x____xxx_x___x__(request);
        }

        public _x__xx_x_x_x_xxx_x______ ___xxxx_xxx_x_x____x____(
            Guid thoughtId,
            _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind)
        {
            var result = _x__xx_xx_x_xx__xxxxx_(thoughtId, kind, true, false);
            //order by most recently saved
            if (result.Succeeded())
            {
                // Keeps only items whose _x_x__x_x_x__x__x_x___xx flag is set, newest
                // ModificationDateTime first. The direct cast throws if an item holds another
                // type, and equal times keep their original order.
                var sorted = result.Item.FindAll(x => x._x_x__x_x_x__x__x_x___xx)
                    .OrderByDescending(x => ((__x_x_x_xx___x__xxx_xx)x._xx__xxxx_x__x_x_x_x__x).ModificationDateTime)
                    .ToList();
                if (sorted.Count > 0)
                {
                    return sorted[0]._xx__xxxx_x__x_x_x_x__x;
                }
            }

            // Null means either the underlying call failed or no item passed the filter.
            return null;
        }

        public _x__x_x__xxx_x_xxxxx__x_ __xx__x____xxxxx__x___(
            Guid thoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind,
            bool persist, bool allowUpdate, bool checkForChanges,
            string label)
        {
            // Guid.Empty means the id is taken from __xxxx___xx_xxx____x__x, with the kind forced
            // to Thought.
            if (thoughtId == default)
            {
                if (_x_xxx_xx__x__x_x___xxx_ == null || __xxxx___xx_xxx____x__x == null)
                {
                    // Without both fields there is no id to fall back to, so an error response is
                    // returned instead.
                    return LogicResponse<_x__x_x__xxx_x_xxxxx__x_>.CreateErrorResponse(
                        ___x__xx_x_x_x_x___x___x("ËÎÂÁÜª½ð¹±\u0091Ì\u0081\u009Fcmi", ""));
                }

                thoughtId = ((__xxx__xx_xxxxxxxxx_____)__xxxx___xx_xxx____x__x).Id;
                kind = _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought;
            }

            var node = _xxxx_xx___x_xxxx___x___._______xxx_xxxx__x_x_xx(
                _x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtId, kind);
            if (node.Succeeded())
            {
                if (node.NoteType == _x_x_x___x__x___x__x_xx.Note ||
                    node.NoteType == _x_x_x___x__x___x__x_xx.Code)
                {
                    // Only Note and Code nodes have their notes passed through
                    // __x_xxx_x____xx_xx_; other node types are returned untouched.
                    var notes = _x_xxx___xxx___x_x_xx_x_.__x_xxx_x____xx_xx_(node.Notes);
                    // The change check runs only when the caller asks for it and
                    // ___x_x___xxx_x_xx_____x_ is false.
                    if (checkForChanges && !_x_x___xx__x__x__xxx__x.___x_x___xxx_x_xx_____x_)
                    {
                        // Updating stays allowed only if the caller allowed it and
                        // _x_xxx___xx__xxx___ is false.
                        allowUpdate = !_______xxxx__xx____x_x__._x_xxx___xx__xxx___ & allowUpdate;

                        // The check may replace notes through ref; a true result causes the notes
                        // to be passed on with persist and the node's type.
                        if (_x_xxx_xx_____xxxx___x__(
                            thoughtId, kind, ref notes,
                            persist, allowUpdate, label))
                        {
                            _x__x__xxx____x_xxxx__(
                                thoughtId, kind, notes, persist,
                                node.NoteType);
                        }
                    }

                    // The transformed notes are written back to the node whether or not the check
                    // ran.
                    node.___x_xx_x_xxxxx_____x_x_(notes);
                }
            }

            // The node is returned even when the fetch failed, so callers must test Succeeded.
            return node;
        }

        public string _x_____x_xx_xxxxxx_x_(
            Guid thoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind,
            out string location, out DateTime modified,
            bool checkForChanges)
        {
            var noteRecord = ___xxxx_xxx_x_x____x____(thoughtId, kind);
            var html = "";
            // DateTime.MinValue marks that no file modification time is known.
            modified = DateTime.MinValue;
            if (noteRecord != null)
            {
                if (noteRecord.FileModificationDateTime.HasValue)
                {
                    modified = noteRecord.FileModificationDateTime.Value;
                }

                // Loads the node without persisting or allowing updates; only checkForChanges
                // comes from the caller.
                var node = __xx__x____xxxxx__x___(thoughtId, kind, false, false, checkForChanges,
                    ___x__xx_x_x_x_x___x___x("G\u007Fc{V", "$Í$òàú"));
                // An empty or failed node leaves html as the empty string.
                if (node.Succeeded() && node.Notes != "")
                {
                    var noteType = node.NoteType;
                    // A None type is rendered the same way as Code.
                    if (noteType == _x_x_x___x__x___x__x_xx.None)
                    {
                        noteType = _x_x_x___x__x___x__x_xx.Code;
                    }

                    if (noteType == _x_x_x___x__x___x__x_xx.Note ||
                        noteType == _x_x_x___x__x___x__x_xx.Code)
                    {
                        // The first flag is true only for Note, so Code text is converted with it
                        // off.
                        html = _xxxxx_____xx__xx______.__xx_x_x_xxxxxxx__x__x__(
                            node.Notes,
                            noteType == _x_x_x___x__x___x__x_xx.Note, true,
                            false);
                    }
                    else if (noteType == _x_x_x___x__x___x__x_xx.Html)
                    {
                        html = node.Notes;
                    }
                    else if (noteType == _x_x_x___x__x___x__x_xx.Missing)
                    {
                        // Missing and any unlisted type throw rather than returning partial
                        // output.
                        throw new Exception(
                            ___x__xx_x_x_x_x___x___x(
                                "\u008E\u0089\u008D\u009A\u0094vlhc>KCG_2h.$8D\u0005\u001D\r\u00A0ôûåìÌØÅÝÛ",
                                "\u0095\u0086 ¢tÇ]ÁÎ\u00A0Õ"));
                    }
                    else
                    {
                        throw new Exception(
                            ___x__xx_x_x_x_x___x___x("ËËÉËÊ¤«»³¹Ä\u0085\u009D\u008Dd({omA\u0011\u0012", "\u000CÖ[`\u007Fd") +
                            string.Format("{0}", noteType));
                    }
                }
            }

            // Without a record, location falls back to the same Html-derived value the file
            // listing uses.
            location = noteRecord == null
                ? _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(
                    _x_x_x___x__x___x__x_xx.Html)
                : noteRecord.Location;

            return html;
        }

        /// <summary>
        /// Decides the kind by trying a Thought lookup, then a Link lookup, then throwing. The HTML
        /// is loaded with the change check on.
        /// </summary>
        public string ___xx__x___xxxx_____xx_(Guid thoughtId)
        {
            string html = "";
            string location;
            DateTime modified;
            if (_x______x__xx__x_x_xxxxx(thoughtId).Thought != null)
            {
                html = _x_____x_xx_xxxxxx_x_(
                    thoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought,
                    out location, out modified, true);
            }
            else if (_x_xxxxxxx_xx_xx__xx__(thoughtId).Link != null)
            {
                html = _x_____x_xx_xxxxxx_x_(
                    thoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link,
                    out location, out modified, true);
            }
            else
            {
                throw new Exception(
                    ___x__xx_x_x_x_x___x___x("Unexpected node type: ", "") +
                    string.Format("{0}", thoughtId) +
                    ___x__xx_x_x_x_x___x___x("i", "ý\u0090Rf\u0002"));
            }

            // ToList takes the whole file listing before any replacement. Directory.EnumerateFiles
            // throws if the thought's directory does not exist.
            foreach (var filePath in Directory.EnumerateFiles(
                             _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_._xxxxxx__xx_xx____xx____(thoughtId))
                         .ToList())
            {
                // For each file, every occurrence of a fixed text plus the file name is replaced
                // with a path built from two constants and the same name; Replace is ordinal and
                // case-sensitive.
                html = html.Replace(
                    ___x__xx_x_x_x_x___x___x("W9VpRHG\u0014", "\u0088×{.whE\u007F") +
                    Path.GetFileName(filePath),
                    ___x__xx_x_x_x_x___x___x("\u0001K", "µKÞ|\u008Bl\u0085\u0002ò\u0005û)<À³ Êô") +
                    _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx +
                    ___x__xx_x_x_x_x___x___x("\u0090", "Kä;Ta×ÙNê\u0090") +
                    _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._xx_xxx___xx_xxxxx_ +
                    ___x__xx_x_x_x_x___x___x("æ", "") +
                    Path.GetFileName(filePath));
            }

            return html;
        }

        /// <summary>
        /// Returns the first Thought result whose name equals the argument exactly, or null.
        /// </summary>
        public __xx_xxxxxxxxx_xxxx_xxxx _x_xxx_xx____x_x_x___xxx(string name)
        {
            foreach (var result in ___x_xxx___x_xxxx___x__x(name, _x_xxxx__x__xxx_xx_xx_x._x________xx___xxx__x_x))
            {
                if (result.___x_x__xx_x____xx_xx___ == __xx___x_x_x__x__xx__x_x.Thought &&
                    result.___x___xx_x__xx__xx_xxx_ != null &&
                    result.___x___xx_x__xx__xx_xxx_ is __xx_xxxxxxxxx_xxxx_xxxx)
                {
                    var thought = result.___x___xx_x__xx__xx_xxx_ as __xx_xxxxxxxxx_xxxx_xxxx;
                    if (thought._xx___x_xx_xxx__xxx_xx__ == name)
                    {
                        return thought;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the lookup above, this compares names case-insensitively, so it can count matches
        /// the lookup would not return.
        /// </summary>
        public int __x__x__x__xxxx_x_xx____(string name)
        {
            var count = 0;
            foreach (var result in ___x_xxx___x_xxxx___x__x(name, _x_xxxx__x__xxx_xx_xx_x._x________xx___xxx__x_x))
            {
                if (result.___x_x__xx_x____xx_xx___ == __xx___x_x_x__x__xx__x_x.Thought &&
                    result.___x___xx_x__xx__xx_xxx_ != null &&
                    result.___x___xx_x__xx__xx_xxx_ is __xx_xxxxxxxxx_xxxx_xxxx &&
                    (result.___x___xx_x__xx__xx_xxx_ as __xx_xxxxxxxxx_xxxx_xxxx)
                        ._xx___x_xx_xxx__xxx_xx__.ToLower() == name.ToLower())
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// The first two kinds filter the cached collections in memory by case-insensitive
        /// substring, so empty text matches every item. Any other kind queries the store and passes
        /// both flags as true only for _x________xx___xxx__x_x.
        /// </summary>
        public List<_xx___xxxx_xxx_x___xx_x> ___x_xxx___x_xxxx___x__x(string text, _x_xxxx__x__xxx_xx_xx_x searchKind)
        {
            List<_xx___xxxx_xxx_x___xx_x> results;

            if (searchKind == _x_xxxx__x__xxx_xx_xx_x._x____x__xxxx__x_x_x_xx_)
            {
                var matches = ((_xxxxxx___x_x__xxx__x_<__xx_xxxxxxxxx_xxxx_xxxx>)_xx__xxx_xxxx___x_x__xx())
                    ._x__xx_xx_xxxxx_xxx_xxx()
                    .FindAll(x => x._xx___x_xx_xxx__xxx_xx__.ToLower().Contains(text.ToLower()));
                results = ______x___xx____xx(text, matches);
            }
            else if (searchKind == _x_xxxx__x__xxx_xx_xx_x._x___xxx_x_x_x___xx_xx)
            {
                var matches = ((_xxxxxx___x_x__xxx__x_<__xx_xxxxxxxxx_xxxx_xxxx>)___xx_x__xx___x___x_xxxx())
                    ._x__xx_xx_xxxxx_xxx_xxx()
                    .FindAll(x => x._xx___x_xx_xxx__xxx_xx__.ToLower().Contains(text.ToLower()));
                results = ______x___xx____xx(text, matches);
            }
            else
            {
                var response = _xxxx_xx___x_xxxx___x___._xxxx__x_xxxx__x__x_xx__(
                    ____x_xxxx_____xxx_xxxx_,
                    text, true,
                    _x_x___xx__x_xxx____x_x_,
                    __x__xx__x__x_____xx_xx_,
                    searchKind == _x_xxxx__x__xxx_xx_xx_x._x________xx___xxx__x_x,
                    searchKind == _x_xxxx__x__xxx_xx_xx_x._x________xx___xxx__x_x);
                results = ____xxxx__x___xxxxxx(text, response.SearchableEntities);
            }

            // Every branch's results go through ___xx_x_xx__x__x_x__xx before being returned.
            ___xx_x_xx__x__x_x__xx(results);
            return results;
        }

        /// <summary>
        /// Returns the thought for the given id string, or null when the lookup fails.
        /// </summary>
        public __xx_xxxxxxxxx_xxxx_xxxx _x_x___xx_x_x__x_xxxx___(string id)
        {
            var response = _xxxx_xx___x_xxxx___x___._x_xx_xx__x_____x______x(
                ____x_xxxx_____xxx_xxxx_, id,
                _x_x___xx__x_xxx____x_x_, __x__xx__x__x_____xx_xx_);
            if (response.Succeeded())
            {
                return response.Thought;
            }

            return null;
        }
    }
}
