/*
 * Keeps the files attached to a thought in line with the thought's text, and also reorders,
 * renames and looks up thoughts through the static class ___x_____xxx__x_x______. Two cleanup
 * routines build the set of files known for a thought, remove from it every file the content still
 * refers to, and pass each leftover file whose name parses as a Guid to one call on that class
 * with the Guid; any other leftover is logged. _xxx_x__xxxxxx_xx_x_x_x_ works the other way round:
 * it takes paths that the content refers to but that are not yet known files, registers them or
 * copies them into the thought's folder, and rewrites the references in place. The ordering
 * methods place moved links between their neighbours by giving them evenly spaced fractional order
 * values. Several methods log their arguments with a numeric code before they call out, passing
 * the id held in _xxx___x__x___xxxxxxxx_x.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        /// <summary>
        /// A file counts as used when its file name without extension, usually a Guid string,
        /// appears anywhere in the normalized content as a plain substring. Each unused file with a
        /// Guid name is handed to _x___xxxxxxxxx__x____xxx with that Guid, and any other unused
        /// file is only logged with code 905 and its path.
        /// </summary>
        private void __x___x_xxx_x__xxx_xx__x(Guid thoughtId, string content)
        {
            HashSet<string> files = __x_x__x__x_x__x____xxx_(thoughtId);
            HashSet<string> usedFiles = new HashSet<string>();
            // The content is normalized with the same helper that _xxx_x__xxxxxx_xx_x_x_x_ uses on
            // the folder path, so the names being searched for and the text are in the same form.
            content = _x_____x___xx_x__xx__xx(content);
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (content.Contains(name))
                {
                    usedFiles.Add(file);
                }
            }
            // Removing the used files only after the loop avoids changing the set while it is
            // being enumerated.
            files.ExceptWith(usedFiles);

            foreach (string file in files)
            {
                Guid attachmentId;
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out attachmentId))
                {
                    ___x_____xxx__x_x______._x___xxxxxxxxx__x____xxx(_x_xx______xx_x_x_xxxx_, attachmentId);
                }
                else
                {
                    _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("ÀòÆÒÁÝÜ²¨°û\u0084\u0080\u009C\u0092ÞccwtWGDRL (s3\u000FH+\u0013\u0011áÿ÷ÌÎÒÝÐØ\u008E«£³»\u0089\u009A\u009Aµl~tkVKLS^1\u0008$#?\u0006\u0004\u001E\u001Fïüü¶êÍÇÞ\u0099¢¢î¼»\u008D\u0085\u0083\u009Dd=.", "") + file, Array.Empty<object>()), 905);
                }
            }
        }
        /// <summary>
        /// This variant matches on whole paths instead of bare names: the referenced set comes from
        /// parsing the content against the thought's folder. When the predicate on the content
        /// returns true, the method returns early and nothing is passed on.
        /// </summary>
        private void _xxx_x_____xx______x_(Guid thoughtId, string content)
        {
            if (_xxx____xx_xxxxxxx___xxx(content))
            {
                return;
            }
            HashSet<string> files = ___xx_xxx_xxx______x__(thoughtId);
            HashSet<string> referencedFiles = __x____x__x_xxx_x_xx___x(content, ___x__x_xx_____x_x___x_x(thoughtId));
            // What remains is every known file that the content does not reference. Each one is
            // handled the same way as in the name-based routine, except that the log uses code
            // 931.
            files.ExceptWith(referencedFiles);
            foreach (string file in files)
            {
                Guid attachmentId;
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out attachmentId))
                {
                    ___x_____xxx__x_x______._x___xxxxxxxxx__x____xxx(_x_xx______xx_x_x_xxxx_, attachmentId);
                }
                else
                {
                    _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("èª®ª©\u0085\u0084\u009A\u0090\u0098$m{uE\u0007K[_,??,:\u0014\u0008\u0010[ëç°ÓûÉÉÇß\u0094¦º¥¸\u0080¥\u009D\u008Dd{NenA_sM4&-=1\u0006\u0004\u0005\u000B_ñäø÷\u0082ËÕ\u0097×¢¢¼¨\u0084\u008CÕÖ", "") + file, Array.Empty<object>()), 931);
                }
            }
        }
        /// <summary>
        /// Returns the folder path for the thought. The sync routine uses it as the base for
        /// resolving references and as the target directory when it copies files in.
        /// </summary>
        public string ___x__x_xx_____x_x___x_x(Guid thoughtId)
        {
            return _x_x_xx_x_xx____________.___x___x______xx_x_x.___xxxxxx____xxxx_xxx_x(thoughtId);
        }
        /// <summary>
        /// Resolves the paths that the content references but that are not yet known files, using
        /// the thought's folder as the base. It returns true only if the content text was
        /// rewritten. Because content is passed by ref, it is always passed through
        /// ___xx_xx__x__x__x_x___x at the end, even when nothing changed.
        /// </summary>
        public bool _xxx_x__xxxxxx_xx_x_x_x_(Guid thoughtId, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ kind, ref string content, bool firstOption, bool secondOption, string basePath)
        {
            bool changed = false;
            string folder = ___x__x_xx_____x_x___x_x(thoughtId);
            HashSet<string> paths = __x____x__x_xxx_x_xx___x(content, folder);
            HashSet<string> existing = ___xx_xxx_xxx______x__(thoughtId);
            // Only new references matter here. Any path already in the thought's known file set is
            // dropped before the loop.
            paths.ExceptWith(existing);
            // The folder is normalized only after it has been used for parsing, so the later
            // StartsWith checks compare it in the same form as the paths.
            folder = _x_____x___xx_x__xx__xx(folder);
            string prefix;
            foreach (string path in paths)
            {
                // Paths that start with either of two fixed prefixes are skipped entirely.
                if (!path.StartsWith(_xx__xxxx_x_xxx_x_x_("êýäç¤", "\u0092Þ_±ÆüÕ©,²ü")) && !path.StartsWith(_xx__xxxx_x_xxx_x_x_("mxgjR\u0012", "×\u001E î")))
                {
                    bool exists = File.Exists(path);
                    string name = null;
                    try
                    {
                        name = Path.GetFileNameWithoutExtension(path);
                    }
                    catch (ArgumentException)
                    {
                        // Path.GetFileNameWithoutExtension can throw ArgumentException on
                        // malformed path text; such a path is skipped instead of stopping the
                        // loop.
                        continue;
                    }
                    Guid parsedId;
                    if (Guid.TryParse(name, out parsedId))
                    {
                        // The reference is located by the first occurrence of the Guid name. The
                        // start of its path prefix is the nearest of three marker strings before
                        // that point, whichever comes latest. For example, if the markers sit at
                        // 10 and 40 and the name starts at 50, start is 40 and pathText covers
                        // characters 40 to 49.
                        int nameIndex = content.IndexOf(name);
                        int start = Math.Max(Math.Max(content.LastIndexOf(___x____xxxxxx_xx_xx___x, nameIndex), content.LastIndexOf(_x_xxx_xxxxxx__x__xxx_xx, nameIndex)), content.LastIndexOf(_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x, nameIndex));
                        if (start >= 0)
                        {
                            string before = content.Substring(0, start);
                            string after = content.Substring(nameIndex);
                            string pathText = content.Substring(start, nameIndex - start);
                            // Candidate path text that is longer than 260 characters, or that
                            // contains a newline or a quote, is not treated as a real path. It is
                            // logged with the thought id and left unchanged.
                            if (pathText.Length > 260 || _x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(pathText, '\n') || _x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(pathText, '"') || _x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(pathText, '\''))
                            {
                                _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("÷ÉÀÎ®ºª\u009B´\u0097\u0098\u009B\u0097fF`bxWjAJ%3\u000F!(\u0002\t\u0019\u0015\u001Aèùç»ËÎÞØÌ¬¢´úÃ", "") + path + _xx__xxxx_x_xxx_x_x_("Ú n`5rL^TK\u001F \"&{", "Í\u0007QÒ§\u0019U") + string.Format("{0}", thoughtId), Array.Empty<object>()), 987);
                            }
                            else if (!exists)
                            {
                                // The file is missing but lies under the thought's folder. The
                                // reference is logged with code 994 and registered with the parsed
                                // Guid, and the content is left as it is.
                                if (path.StartsWith(folder))
                                {
                                    _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("\u0083½¬\u0092\u0082\u0086\u009ENcbkvHJzT6,#\u0016-\u0016\t\u0007;õüîõõÉÎÜÍ³çíäü±\u008F\u0082\u008Coug{{\u0003LCWRf9&:\u0011\u0001JW", "ùÐ5Ñ\u00932]¥\u009D") + path, Array.Empty<object>()), 994);
                                    ___x_____xxx__x_x______._x____x__xx__xx__x__x_xx(_x_xx______xx_x_x_xxxx_, thoughtId, kind, path, new Guid(name), _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._x__xxx_x___x__x___xx);
                                }
                                else
                                {
                                    _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("-ãþàôÐÌýÞÍ¶¥½½¯\u0087\u009B\u0093\u008ED\u007F`\u007FUi[B\\'#?<\u000E\u0013\u001DU_±ªÃýìÒÂÆÒ¬®ð±¬\u008A\u0081Ó\u008Ephc\u007F$\u0005", "·ä\u0018Ê%Ïâ¶") + path, Array.Empty<object>()), 998);
                                    // The file is missing and lies outside the folder. The content
                                    // is rewritten to the marker form only when the registration
                                    // call reports success, so a failed registration keeps the
                                    // original text.
                                    if (___x_____xxx__x_x______._x____x__xx__xx__x__x_xx(_x_xx______xx_x_x_xxxx_, thoughtId, kind, path, new Guid(name), _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._x__xxx_x___x__x___xx)._x_x___xxxxx__xxxx___x__())
                                    {
                                        content = before + _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x + _xx__xxxx_x_xxx_x_x_("?", "Áºq\"È\u0085wö¹ë") + after;
                                        changed = true;
                                    }
                                }
                            }
                            else if (!path.StartsWith(folder))
                            {
                                // The file exists outside the thought's folder. It is copied in
                                // under a fresh Guid, and the name in the text after the marker is
                                // swapped for that new Guid, so the reference points at the copy.
                                _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("", "M(hsí<å\u0082\u00ADd\u0008") + path, Array.Empty<object>()), 1009);
                                Guid newId = Guid.NewGuid();
                                // Only the Guid part of the file name is replaced. For example,
                                // "<old-guid>.png" becomes "<new-guid>.png" inside the thought's
                                // folder, and the extension is kept.
                                string newPath = Path.Combine(___x__x_xx_____x_x___x_x(thoughtId), Path.GetFileName(path).Replace(name, newId.ToString()));
                                File.Copy(path, newPath);
                                _xx____xxx__xx_xx_x_xx(newPath, thoughtId, kind);
                                content = before + _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x + _xx__xxxx_x_xxx_x_x_("t", "bMáÉé»X") + after.Replace(name, newId.ToString());
                                changed = true;
                            }
                            else
                            {
                                // The file exists and already lies inside the folder, but it is
                                // not a known file. That case is only logged with code 1021.
                                _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("\u009E¶©\u0095\u0087\u009D\u0093°l\u007F`sOOaYI!8\u0013*\u0013\u0002\u001A4\u0008÷ëòðòÃÃÀÈâêä÷\u0098\u008C\u0080\u0096ÚgqydjV\u000CDS5  #)D\n\u0006\ráäæøùÍÞ\u0091ÊÚ¥¢¦¿ÂÓÐ", "") + path, Array.Empty<object>()), 1021);
                            }
                        }
                    }
                }
            }
            // An explicit basePath wins; when it is null, the prefix is derived from the thought's
            // folder and firstOption.
            prefix = basePath == null ? _x__x____x___x__xx_xx_x_(___x__x_xx_____x_x___x_x(thoughtId), firstOption) : basePath;
            content = ___xx_xx__x__x__x_x___x(content, prefix, firstOption, secondOption);
            return changed;
        }
        /// <summary>
        /// True only when the stored id equals brainId and the thought also matches the current
        /// item.
        /// </summary>
        public bool _xx_xxx___x_xx____x_xx(Guid brainId, Guid thoughtId)
        {
            return _xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_ == brainId && _xx_xxx___x_xx____x_xx(thoughtId);
        }
        public bool _xx_xxx___x_xx____x_xx(Guid thoughtId)
        {
            // A null current item gives false. Otherwise the item's Id is compared with thoughtId.
            return (object)_x_x_x_xx_x__xxx__xx__x != null && ((_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)_x_x_x_xx_x__xxx__xx__x).Id == thoughtId;
        }
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ _x_xx_x_xxxxx__x_x__xx__(string name, Guid thoughtId)
        {
            // The name and thought id are logged with code 1039 before the lookup.
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("A|T\u0007oAH\")95:\u0008\u0019T5ãäõ·êÊ\u008CÈ\u008A¼è©¹¯Ä\u008A\u0086\u008D`kg{xJ_\u0012p\u0004g5d!", ""), new object[] { name, thoughtId }), 1039);
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
            {
                return ___x_____xxx__x_x______.____x__x___xx_x___xx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, name);
            }
        }
        /// <summary>
        /// Convenience overload that moves a single link by resolving it from linkId and passing a
        /// one-item list to the list version.
        /// </summary>
        public void _x___xx___xx__xx_x__xx(int index, Guid linkId)
        {
            _x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x item = ____x____x__xxxx_x___xx_(linkId);
            List<_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x> items = new List<_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x>();
            items.Add(item);
            _x___xx___xx__xx_x__xx(index, items);
        }
        /// <summary>
        /// Every item must share the parent and kind values of items[0], because only that first
        /// item is used to fetch the siblings. The index is a position in the full sibling list,
        /// with the moved items still counted in it.
        /// </summary>
        public void _x___xx___xx__xx_x__xx(int index, List<_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x> items)
        {
            List<_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x> siblings = __x_x_____xxxxx_x__xx_x(items[0].__x__xxxxxx__x____xxxxx, items[0].__x_x__x__x_x__xx__x_, false, false).Item;
            List<Guid> siblingIds = siblings.Select(sibling => sibling._xxxx_____x__x__x__x___).ToList();
            List<Guid> movedIds = items.Select(moved => moved._xxxx_____x__x__x__x___).ToList();
            int firstIndex = siblingIds.IndexOf(items[0]._xxxx_____x__x__x__x___);
            bool contiguous = true;
            int lastIndex = firstIndex;
            _x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x previous, next;
            double low, high, step;
            // Checks whether the items already sit next to each other in the siblings, in list
            // order. A gap or a different order marks them as not contiguous.
            for (int i = 1; i < items.Count; i++)
            {
                int position = siblingIds.IndexOf(items[i]._xxxx_____x__x__x__x___);
                if (position != lastIndex + 1)
                {
                    contiguous = false;
                    break;
                }
                lastIndex = position;
            }
            // When the block is contiguous and the target lies inside it or directly after it, for
            // example index 3 to 5 for two items starting at 3, the move would change nothing and
            // is skipped.
            if (contiguous && index >= firstIndex && index <= firstIndex + items.Count)
            {
                return;
            }
            previous = null;
            next = null;
            // previous ends up as the last sibling that is not being moved before index, and next
            // as the first one at or after it. Moved siblings are ignored, so items never anchor
            // to themselves.
            for (int i = 0; i < siblings.Count; i++)
            {
                if (!movedIds.Contains(siblings[i]._xxxx_____x__x__x__x___))
                {
                    if (i >= index)
                    {
                        next = siblings[i];
                        break;
                    }
                    previous = siblings[i];
                }
            }
            // With no unmoved sibling at all, there is nothing to order against, so the method
            // returns.
            if ((object)next == null)
            {
                if ((object)previous == null)
                {
                    return;
                }
                low = previous.__x_xxx_x_x__xx_xx____;
                // Moving past the end spans a width of 2 above the last sibling. For example,
                // previous order 5 with one item gives low 5, high 7 and step 1, so the new order
                // is 6.
                high = previous.__x_xxx_x_x__xx_xx____ + 2;
            }
            else if ((object)previous == null)
            {
                // Moving before the first sibling spans a width of 2 below it.
                low = next.__x_xxx_x_x__xx_xx____ - 2;
                high = next.__x_xxx_x_x__xx_xx____;
            }
            else
            {
                low = previous.__x_xxx_x_x__xx_xx____;
                high = next.__x_xxx_x_x__xx_xx____;
            }
            // The range is split into Count + 1 equal gaps so that the new values fall strictly
            // between the bounds. For example, bounds 3 and 4 with two items give step 1/3 and the
            // orders 3.333 and 3.667.
            step = (high - low) / (items.Count + 1);
            for (int i = 0; i < items.Count; i++)
            {
                // Each moved item is written individually, in list order, through the single-order
                // setter using its thought's Id.
                __x_____xxxxxx_x_xx__x_(low + (i + 1) * step, ((_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)items[i].__x___x____xxx_x__x_x_).Id);
            }
        }
        /// <summary>
        /// Logs the order and thought id with code 1122, then writes the new order value through
        /// the static class.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ __x_____xxxxxx_x_xx__x_(double order, Guid thoughtId)
        {
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("Qld7_QXRY)%*8)D;\u001D\néóçúò\u0083ÞÞ\u0098Äö°ô½\u008D\u009BÐ\u0096\u008ArlwsOL^C\u001E\u000C\u0008s!P\u0015", "°\u00AD\u0082!¬=Kä^_¤"), new object[] { order, thoughtId }), 1122);
            _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ result = ___x_____xxx__x_x______.___x_x_x___xxxxx___xxx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, order);
            // After a successful call that returns attachments, only the first attachment is
            // passed on to _x__x_x__x_xxx_____xxx_x.
            if (result._x_x___xxxxx__xxxx___x__() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                _x_x_xx_x_xx____________._x__x_x__x_xxx_____xxx_x(result.Data.Attachments.FirstOrDefault());
            }
            return result;
        }
        public _x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _xx_x___xx_xxx_x____x_x_(string location, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx kind, Guid thoughtId)
        {
            // Logs the location and thought id with code 1132, then makes the call inside the same
            // using scope that _x_xx_x_xxxxx__x_x__xx__ uses.
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("", "a[ñ.4"), new object[] { location, thoughtId }), 1132);
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
            {
                return ___x_____xxx__x_x______.____x_x__xx_x_xx____xxxx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, kind, location);
            }
        }
    }
}
