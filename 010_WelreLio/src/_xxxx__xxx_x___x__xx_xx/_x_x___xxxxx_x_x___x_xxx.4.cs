/*
 * Gathers tagged child tasks recursively, forwards item updates and loads to
 * _x_x___xx__x__xx___xxxxx, and builds attachment records from a file path or a stream. It also
 * expands paths into a map that covers whole directory trees, and serves attachments from
 * ___x_x_xx__x___x_______x before fetching them on a miss. Item calls pass
 * _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___ as the first argument, while attachment calls
 * pass __xx_xxxx__xxxx_x__xxx_.
 */
using CalsaVia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio.Sys;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
    public abstract partial class _x_x___xxxxx_x_x___x_xxx
    {
        /// <summary>
        /// Walks the children of parentId depth-first and returns every Task child whose own
        /// comma-separated tags contain one of the requested tags, plus the matches found the same
        /// way beneath each match. One visited set is shared by every recursive call, so an item
        /// reached through two parents is only collected once.
        /// </summary>
        private HashSet<___xxxxx_x_xx___xx__xx_> CollectTaggedTasks(Guid parentId, string tags, HashSet<___xxxxx_x_xx___xx__xx_> visited = null, int depth = 1)
        {
            if (visited == null)
            {
                visited = new HashSet<___xxxxx_x_xx___xx__xx_>();
            }

            __xxxxx_xxxxxxx_xx_xxx_ parent = ___xx__xxx____xx_x_x___(parentId, false, false);
            HashSet<___xxxxx_x_xx___xx__xx_> found = new HashSet<___xxxxx_x_xx___xx__xx_>();

            // Tags are split on commas and trimmed, so "a, b," gives "a", "b" and an empty entry;
            // the empty entry is skipped below.
            List<string> tagList = (from tag in tags.Split(',') select tag.Trim()).ToList();

            foreach (string tag in tagList)
            {
                if (tag.Length > 0)
                {
                    foreach (___xxxxx_x_xx___xx__xx_ child in parent.Data._xxxx_x_x__xxxxxx_x__xx)
                    {
                        // The Id check drops an item that lists itself among its own children, and
                        // the found check avoids re-testing a child that an earlier tag already
                        // matched.
                        if (!visited.Contains(child)
                            && !found.Contains(child)
                            && !(child as EntityBase).Id.Equals(parentId) &&
                            child.Kind == __x_xx_____x___xx_x____x.Task)
                        {
                            // Matching is exact after trimming and case-sensitive: a child tagged
                            // "b,c" matches the tag "b" but not "B".
                            if ((from childTag in child._xxx___x_x___x__x_xxxx_x.Split(',') select childTag.Trim()).ToList().Contains(tag))
                            {
                                found.Add(child);
                            }
                        }
                    }
                }
            }

            // All children are marked visited only after the tag loop. Marking them earlier would
            // make the visited check reject every child of this parent. Non-matching children are
            // included, so deeper calls will skip them too.
            foreach (___xxxxx_x_xx___xx__xx_ child in parent.Data._xxxx_x_x__xxxxxx_x__xx)
            {
                visited.Add(child);
            }

            HashSet<___xxxxx_x_xx___xx__xx_> nested = new HashSet<___xxxxx_x_xx___xx__xx_>();

            // Each match becomes the parent of a deeper search. That call sees the enlarged
            // visited set, so it never returns the children already examined here.
            foreach (___xxxxx_x_xx___xx__xx_ item in found)
            {
                nested.UnionWith(CollectTaggedTasks(
                    (item as EntityBase).Id,
                    tags, visited, depth + 1));
            }

            found.UnionWith(nested);
            return found;

        }
        /// <summary>
        /// This and the wrappers below forward their arguments unchanged and add the shared value
        /// as the first argument.
        /// </summary>
        public _xx_xx_______xx___xx_x__ __x____xx_xxx__xxx_____x(string text, Guid itemId)
        {
            return _x_x___xx__x__xx___xxxxx._xxxx___x_xx____x_x_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, text);
        }

        public __x_x_xx_x_x__x_xxxx_x_x _x__xx_xx__xx___xxxx_xx(string text, Guid itemId)
        {

            return _x_x___xx__x__xx___xxxxx._xxxx_xxx__x____xx_xxx_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, text);
        }

        public __x_x_xx_x_x__x_xxxx_x_x _xx_____x_x__xxx_xxx___x(DateTime date, Guid itemId)
        {
            return _x_x___xx__x__xx___xxxxx.__xxx_xxx__x______xxxxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, date);
        }

        public __x_x_xx_x_x__x_xxxx_x_x ___x_x_x_xx_x_________xx(string text, Guid itemId)
        {
            return _x_x___xx__x__xx___xxxxx._xxx_xxxx_x__x_x____x___(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, text);
        }

        public __x_x_xx_x_x__x_xxxx_x_x _x_x_____xx_____xxx___(Guid itemId, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? options, bool flag)
        {
            return _x_x___xx__x__xx___xxxxx.__xxx_xxxx_____x_x_x____(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, options, flag);
        }

        public __xx____x__xxxx_xx_xxxx _x__x_xxxx_xxx___xx__(List<Guid> ids)
        {
            return _x_x___xx__x__xx___xxxxx._xx_x_xx__x_x___x______(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, ids);
        }

        public __xx____x__xxxx_xx_xxxx _x_x____xx__xxx_xx___x__(Guid itemId, List<Guid> ids, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? firstOptions, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? secondOptions)
        {
            // Unlike its neighbours, this call passes no shared context value.
            return _x_x___xx__x__xx___xxxxx._x__x__x______xx__xx_xx_(itemId, ids, firstOptions, secondOptions);
        }
        /// <summary>
        /// For a non-zero loadType the list is first filtered. The filter drops the special id and
        /// any id that either knownItems or pendingItems already reports; for example, [A, B,
        /// special] with A known becomes [B]. With loadType 0 the list is forwarded unchanged. The
        /// filter builds a new list, so the caller's list is not modified.
        /// </summary>
        public __xx____x__xxxx_xx_xxxx ____x_xx__xx_x___x___x_x(List<Guid> ids, int loadType)
        {
            ___x_x_x_xxxx____x__x_x_ knownItems;
            _xx__x_xx___x_x__xx_x_x pendingItems;
            if (loadType != 0)
            {
                knownItems = __x_x_x_xx_xx_xxx__x___x();
                pendingItems = ___xx_x_____xxx_xx_x___();

                ids = ids.Where(id => id != _x_xxx_x__x_x_xxx__x____.__x_x_xx_xxxxxx_xxxx_x__ && !knownItems._x____xx__x_xxx__x___xx(id) && !pendingItems._x____xx__x_xxx__x___xx(id)).ToList();
            }

            __xx____x__xxxx_xx_xxxx result = _x_x___xx__x__xx___xxxxx.__xx_x____xx_x___xxx__xx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, ids, loadType);
            // This runs after the load for both load types, before the result is returned.
            ________xxxx_xx_x__xxxx();
            return result;
        }

        public __x_x_xx_x_x__x_xxxx_x_x _x______xx_xxx__xx_x(__x_xx_____x___xx_x____x kind, Guid itemId)
        {
            return _x_x___xx__x__xx___xxxxx.__x__x___xx_____x___xxxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, kind);
        }

        /// <summary>
        /// Same path-based creation as the public Note variant below, but the kind is Attachment.
        /// </summary>
        private _xx_xx_______xx___xx_x__ AddFileAttachment(string filePath, Guid parentId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType)
        {
            return _x___x___xx_x__x_x_x__x(filePath, parentId, attachmentType,
            __x_xx_xxxx___x_x_____x_.Attachment);
        }

        public _xx_xx_______xx___xx_x__ ___xx___xxxx__x___xxxx(string filePath, Guid parentId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType)
        {
            return _x___x___xx_x__x_x_x__x(filePath, parentId, attachmentType,
            __x_xx_xxxx___x_x_____x_.Note);
        }

        /// <summary>
        /// Creates the attachment record from a stream. The file name without its extension must
        /// parse as a Guid, for example "3f2504e0-4f89-11d3-9a0c-0305e82c3301.pdf". Otherwise
        /// Guid.Parse throws FormatException before anything is sent. The size comes from
        /// stream.Length, which throws NotSupportedException for a non-seekable stream.
        /// </summary>
        protected _xx_xx_______xx___xx_x__ _x___x___xx_x__x_x_x__x(Stream stream, DateTime lastWriteUtc, string fileName, Guid parentId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType, __x_xx_xxxx___x_x_____x_ kind)
        {
            switch (kind)
            {
                case __x_xx_xxxx___x_x_____x_.Attachment:
                case __x_xx_xxxx___x_x_____x_.Note:
                    Guid attachmentId = Guid.Parse(Path.GetFileNameWithoutExtension(fileName));
                    // The full file name fills both name arguments, and the parsed Guid becomes
                    // the record's Id.
                    _x___x___x_xxxx__xxxx__ attachment = new _x___x___x_xxxx__xxxx__(__xx_xxxx__xxxx_x__xxx_, parentId, attachmentType, fileName, fileName, stream.Length, lastWriteUtc, kind, 0d) { Id = attachmentId };
                    // The stream is handed over with the record, whereas the path overload passes
                    // null.
                    return _x_x___xx__x__xx___xxxxx._xx___xxxx_x_x__x__x____(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, attachment, false, ________x__x_x____x_x_x.Attachment, stream, "");
                default:
                    // Any kind other than Attachment or Note throws, with the kind appended to the
                    // message.
                    throw new Exception(__xx__xxx__xxxxx__xx_x_("(ôâúü\u0082ÈÄÃß¦¤¾¿\u008F\u009CÏ\u0082\u0084ui3", "") + kind);

            }
        }

        /// <summary>
        /// Path overload. The stored name keeps the extension, while the Id is parsed from the name
        /// without it. FileInfo supplies the size and the UTC last write time, and its Length
        /// throws FileNotFoundException if the file does not exist.
        /// </summary>
        private _xx_xx_______xx___xx_x__ _x___x___xx_x__x_x_x__x(string filePath, Guid parentId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType, __x_xx_xxxx___x_x_____x_ kind)
        {
            switch (kind)
            {
                case __x_xx_xxxx___x_x_____x_.Attachment:
                case __x_xx_xxxx___x_x_____x_.Note:
                    string fName = Path.GetFileName(filePath);
                    Guid fId = Guid.Parse(Path.GetFileNameWithoutExtension(filePath));
                    FileInfo fInfo = new FileInfo(filePath);
                    _x___x___x_xxxx__xxxx__ attachment = new _x___x___x_xxxx__xxxx__(__xx_xxxx__xxxx_x__xxx_, parentId, attachmentType, fName, fName, fInfo.Length, fInfo.LastWriteTimeUtc, kind, 0d) { Id = fId };
                    return _x_x___xx__x__xx___xxxxx._xx___xxxx_x_x__x__x____(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, attachment, false, ________x__x_x____x_x_x.Attachment, null, "");
                default:
                    throw new Exception(__xx__xxx__xxxxx__xx_x_("", ";,í\u0087¦õ*\u0094") + kind);
            }
        }

        /// <summary>
        /// Breadth-first expansion of the given paths into a map from each path to kind. The
        /// pending list acts as a queue, taking from the front and appending at the back. Every
        /// directory reached, together with all files and subdirectories beneath it, gets an entry.
        /// </summary>
        public static Dictionary<string, ________x__x_x____x_x_x> ___x____x_x_x__x____xxx_(________x__x_x____x_x_x kind, params string[] paths)
        {
            Dictionary<string, ________x__x_x____x_x_x> result = new Dictionary<string, ________x__x_x____x_x_x>();
            List<string> pending = paths.ToList();
            while (pending.Count > 0)
            {
                string path = pending[0];
                pending.RemoveAt(0);
                // When the path has this prefix, the first seven characters are dropped. When the
                // static flag is also set, one leading character is removed and a character
                // replacement is applied before the path is stored.
                if (path.StartsWith(__xx__xxx__xxxxx__xx_x_("ðôÈÎ\u0088\u0096ï", "9H£q7¿\u00ADS"), StringComparison.InvariantCultureIgnoreCase))
                {
                    path = path.Substring(7);
                    if (___x___xx_xx___x______x.__x_xxxx_x_xxx_xx__x___)
                    {
                        if (path.StartsWith(__xx__xxx__xxxxx__xx_x_("ê", "¡Æ\u0010M"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            path = path.Substring(1);
                        }

                        path = path.Replace(__xx__xxx__xxxxx__xx_x_("\u0087", ""), __xx__xxx__xxxxx__xx_x_("\u008C", "\u00870\u000B\u000EXÒn\u001B%ø"));
                    }
                }

                // A duplicate among the input paths makes Add throw ArgumentException. Entries
                // found during the walk are checked against both pending and result before being
                // queued, so they never cause this.
                result.Add(path, kind);
                // A path that is not an existing directory is still added as a key but is not
                // expanded. For a directory, its files are queued before its subdirectories.
                if (Directory.Exists(path))
                {
                    string[] files = Directory.GetFiles(path);
                    string[] directories = Directory.GetDirectories(path);
                    foreach (string file in files)
                    {
                        if (!pending.Contains(file) && !result.ContainsKey(file))
                        {
                            pending.Add(file);
                        }
                    }

                    foreach (string directory in directories)
                    {
                        if (!pending.Contains(directory) && !result.ContainsKey(directory))
                        {
                            pending.Add(directory);
                        }
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Cache-first lookup. On a miss the attachment is fetched, the first returned record is
        /// stored in the cache, and the answer always comes from a second cache lookup rather than
        /// from the fetch result.
        /// </summary>
        public _x___x___x_xxxx__xxxx__ ____x_x_x_x_xxx_xx_x____(Guid attachmentId)
        {
            _x___x___x_xxxx__xxxx__ attachment = null;
            attachment = ___x_x_xx__x___x_______x._x_x_xx_xxxx______x__x_(attachmentId);
            if (attachment != null)
                return attachment;
            _xx_xx_______xx___xx_x__ result = _x_x___xx__x__xx___xxxxx._x_xxx_x___x__xxxxxx___(__xx_xxxx__xxxx_x__xxx_, attachmentId);
            if (result.Succeeded() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                ___x_x_xx__x___x_______x.__xxx_xx_x_x__xx_x__x__x(result.Data.Attachments.FirstOrDefault());
            }
            return ___x_x_xx__x___x_______x._x_x_xx_xxxx______x__x_(attachmentId);
        }

        /// <summary>
        /// The cache is keyed by itemId only; attachmentType is used just when the list has to be
        /// fetched. A null list means a miss, while a cached empty list counts as a hit.
        /// </summary>
        public _x_xxx_x_x__xxx_x_xx____<List<_x___x___x_xxxx__xxxx__>> ___xx__xxxxxxxxxx___x_x_(Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType, bool skipPreparation)
        {
            List<_x___x___x_xxxx__xxxx__> attachments = null;
            ___x_x_xx__x___x_______x.__x_________xx______xxx(itemId, out attachments);

            if (attachments == null)
            {
                _xx_xx_______xx___xx_x__ result = _x_x___xx__x__xx___xxxxx._xx_____xxxx__xx__x__x(__xx_xxxx__xxxx_x__xxx_, itemId, attachmentType);
                if (result.__x_x__x_xxxx__xxxx_____())
                {
                    // The fetch's errors are passed back as an error result, and nothing is stored
                    // in the cache.
                    return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<List<_x___x___x_xxxx__xxxx__>>>.CreateError(result.Errors);
                }
                attachments = result.Data.Attachments;

                ___x_x_xx__x___x_______x._x_xx____x__x__x__x_x_xx(itemId, attachments);
            }
            if (!skipPreparation)
            {
                // The preparation step runs on the list before sorting, unless the caller asks to
                // skip it.
                _x_xx_x_x___x__x____xx_(attachments);
            }
            // Results are ordered by Position, then by Name. OrderBy builds a new list, so the
            // order of the cached list itself is unchanged.
            return _x_xxx_x_x__xxx_x_xx____<List<_x___x___x_xxxx__xxxx__>>._xx_xxx_x_xx_x__x____x_(attachments.OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).ToList());
        }

        /// <summary>
        /// Forwards with __xx_xxxx__xxxx_x__xxx_, the same shared value the attachment lookups use.
        /// </summary>
        public _xx_xx_______xx___xx_x__ _x_xx____x_x__xxxxxxxxx(Guid itemId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType)
        {
            return _x_x___xx__x__xx___xxxxx.__xx___xxxxxxx___x_x__x_(__xx_xxxx__xxxx_x__xxx_, itemId, attachmentType);
        }

        public __xxxxx__xx_x__x_xx_xxx _x___x_x_xxx____x__x____(Guid itemId)
        {
            return _x_x___xx__x__xx___xxxxx.___xxxxx___x_x_x__xx_xxx(__xx_xxxx__xxxx_x__xxx_, itemId);
        }
    }
}
