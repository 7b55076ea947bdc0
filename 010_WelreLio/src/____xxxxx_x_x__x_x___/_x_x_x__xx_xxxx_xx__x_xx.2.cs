/*
 * Finds Hyperlink-kind items that share tags by walking item graphs recursively, and forwards item
 * edits and batch operations to a single backing object, most of them with one shared first
 * argument. It also builds, fetches and removes attachments. Both attachment builders take the
 * attachment id from the file name and accept only the two upsert modes. Attachment reads try a
 * lookup first, then fall back to the backing object and store what comes back before returning.
 * ExpandPaths uses no instance state and turns a set of paths, including everything under any
 * directories, into a map from path to one shared value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using ___x__x__xx__xxxx_x__x = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
    {
        /// <summary>
        /// Returns every Hyperlink item reachable through tag matches, starting from the graph of
        /// itemId. The visited set is shared by reference across all recursive calls, so each level
        /// sees the items that earlier levels have already scanned.
        /// </summary>
        private HashSet<_xx_xxx_x_xxxxxxx__x_x_> CollectTaggedItems(Guid itemId, string tags, HashSet<_xx_xxx_x_xxxxxxx__x_x_> visited = null, int depth = 1)
        {
            if (visited == null)
            {
                visited = new HashSet<_xx_xxx_x_xxxxxxx__x_x_>();
            }

            var graph = _xxx_x_x__xx_xx__x__x(itemId, false, false);
            var found = new HashSet<_xx_xxx_x_xxxxxxx__x_x_>();

            HashSet<_xx_xxx_x_xxxxxxx__x_x_> nested;

            // Both the requested tags and each candidate's own tag field are split on commas and
            // trimmed. For example, "a, ,b" gives "a", "" and "b", and the empty entry is skipped
            // by the length check below.
            foreach (var tag in tags.Split(',').Select(part => part.Trim()).ToList())
            {
                if (tag.Length > 0)
                {
                    foreach (var candidate in graph.Data._x__xxx__x_xxx_x_xx__x_)
                    {
                        // A candidate qualifies only if it was not seen in an earlier graph, is
                        // not already matched, is not the starting item itself, and is a
                        // Hyperlink. It is then kept if any one requested tag equals one of its
                        // tags exactly.
                        if (!visited.Contains(candidate) && !found.Contains(candidate) && candidate.Id != itemId && candidate.Kind == ___x_xxxx_x_xx_xx__x____.Hyperlink)
                        {
                            if (candidate._x__xx_xxxxxx____xxxxx_x.Split(',').Select(part => part.Trim()).ToList().Contains(tag))
                            {
                                found.Add(candidate);
                            }
                        }
                    }
                }

            }

            // Every item of this graph is marked visited before the recursion starts. Deeper calls
            // therefore cannot return any of these items again, and a match found here cannot be
            // collected a second time by a sibling branch.
            foreach (var item in graph.Data._x__xxx__x_xxx_x_xx__x_)
            {
                visited.Add(item);
            }

            // Each match becomes a new starting point with the same tags. The results go into a
            // separate set so that found is not changed while it is being iterated.
            nested = new HashSet<_xx_xxx_x_xxxxxxx__x_x_>();
            foreach (var match in found)
            {
                nested.UnionWith(CollectTaggedItems(match.Id, tags, visited, depth + 1));
            }

            found.UnionWith(nested);


            return found;
        }

        /// <summary>
        /// Most of the setters and batch calls below pass the same first argument along with the
        /// item id and value. They return whatever the backing object returns, without checking it
        /// here.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ SetItemName(string name, Guid itemId)
        {
            return __x____x__xx_xxx__xxxx__._x___x__xx____xx_____xxx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, name);
        }

        public ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx SetItemNote(string note, Guid itemId)
        {
            return __x____x__xx_xxx__xxxx__._xx__x____x_x_x_xx_____x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, note);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ SetItemDate(DateTime date, Guid itemId)
        {
            return __x____x__xx_xxx__xxxx__._xxx_x_xxx_x_x__xxx_xx__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, date);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ SetItemLabel(string label, Guid itemId)
        {
            return __x____x__xx_xxx__xxxx__._xxxx_x_x__xxxx_xx___xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, label);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ SetItemStyle(Guid itemId, _xxx__x___xxxx__xxxxx_x_? style, bool option)
        {
            return __x____x__xx_xxx__xxxx__.__xx___x_x_x_xx_xx_x_x_x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, style, option);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ UpdateItems(List<Guid> itemIds)
        {
            return __x____x__xx_xxx__xxxx__.__xx_xx___x__x_xxxxx__x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemIds);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ UpdateItemsStyle(Guid parentId, List<Guid> itemIds, _xxx__x___xxxx__xxxxx_x_? firstStyle, _xxx__x___xxxx__xxxxx_x_? secondStyle)
        {
            // Unlike the calls around it, this passes parentId and the ids on their own, without
            // the shared first argument.
            return __x____x__xx_xxx__xxxx__.____x_xx__x__xxx___xx_x_(parentId, itemIds, firstStyle, secondStyle);
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ ProcessItems(List<Guid> itemIds, int mode)
        {
            _x_xx_x_xx___x_xx_x__x_.____xxx_xxx_xxx___xxx firstSet = default;
            _x_xx_x_xx___x_xx_x__x_._x__xxxxx__xx_x___x__xx_ secondSet = default;
            // When mode is 0, the ids are passed through unchanged. Any other mode first drops one
            // fixed id and any id that either of the two fetched sets reports through the same
            // check.
            if (mode != 0)
            {
                firstSet = _x_xx_xx_____x_xxx_xx_x();
                secondSet = ____x__x__x_x_xx____xx_();

                itemIds = itemIds.Where(id => id != __x_x_xx_xxxx_____x_xx__.__xx____xx_x_x___x__xxx && !firstSet.____xxxxxx___x_x_xxx_x(id) && !secondSet.____xxxxxx___x_x_xxx_x(id)).ToList();
            }

            var result = __x____x__xx_xxx__xxxx__.__x___x__xx_______x(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemIds, mode);

            // This runs after the batch call whatever result it returned, and before that result
            // is handed back.
            __xx_x_xx_x__x_x_xxx();

            return result;
        }

        public ___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ SetItemKind(___x_xxxx_x_xx_xx__x____ kind, Guid itemId)
        {
            return __x____x__xx_xxx__xxxx__._xxx__x_xx_xx__x___x__xx(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, itemId, kind);
        }

        /// <summary>
        /// The two public-facing entry points differ only in the upsert mode they pass to the
        /// path-based builder.
        /// </summary>
        private ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx AddFileAttachmentPreferExisting(string path, Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType)
        {
            return CreateAttachment(path, sourceId, sourceType, _x__xxxx_xx__xx_xxx_x_x.UpsertPriortizeExisting);
        }

        public ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx AddFileAttachment(string path, Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType)
        {
            return CreateAttachment(path, sourceId, sourceType, _x__xxxx_xx__xx_xxx_x_x.Upsert);
        }


        /// <summary>
        /// The stream's name must be a Guid plus an optional extension, because Guid.Parse throws
        /// FormatException otherwise. The size comes from content.Length, which throws for streams
        /// that do not support seeking. Modes other than the two upsert values throw an exception
        /// whose message ends with the mode.
        /// </summary>
        protected ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx CreateAttachment(Stream content, DateTime modified, string fileName, Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType, _x__xxxx_xx__xx_xxx_x_x mode)
        {
            switch (mode)
            {
                case _x__xxxx_xx__xx_xxx_x_x.UpsertPriortizeExisting:
                case _x__xxxx_xx__xx_xxx_x_x.Upsert:
                    {
                        // For example, "3f2504e0-4f89-11d3-9a0c-0305e82c3301.pdf" gives that Guid
                        // as the attachment id, and the full name is kept as the file name.
                        var attachmentId = Guid.Parse(Path.GetFileNameWithoutExtension(fileName));

                        var attachment = new _x_x__xx____xxxx___x__x(_xxxx____x__xx____x_x_x, sourceId, sourceType, fileName, fileName, content.Length, modified, mode, 0d)
                        {
                            Id = attachmentId,
                        };

                        // The stream itself goes to the backing call along with the attachment.
                        // The path-based builder passes null in this position instead.
                        return __x____x__xx_xxx__xxxx__.______xxx_xx_xx_xxxx_xx_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, attachment, false, _x___x_xx_x___xxxx__x__x.Log, content, "");
                    }

                default:
                    throw new Exception(_x_x_xxxxxx_xxxxxx__xxx_("É×ÃÝÝá©»¢¼\u0087\u0083\u009F\u009Co|/bdTN\u0012", "\u0017^_É½)øè«:\u00AD") + $"{mode}");
            }
        }

        private ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx CreateAttachment(string path, Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType, _x__xxxx_xx__xx_xxx_x_x mode)
        {
            switch (mode)
            {
                case _x__xxxx_xx__xx_xxx_x_x.UpsertPriortizeExisting:
                case _x__xxxx_xx__xx_xxx_x_x.Upsert:
                    {
                        // The path must point to an existing file. FileInfo.Length throws
                        // FileNotFoundException otherwise, and the size and UTC write time come
                        // from the file on disk.
                        var fileName = Path.GetFileName(path);
                        var attachmentId = Guid.Parse(Path.GetFileNameWithoutExtension(path));

                        var fileInfo = new FileInfo(path);

                        var attachment = new _x_x__xx____xxxx___x__x(_xxxx____x__xx____x_x_x, sourceId, sourceType, fileName, fileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, mode, 0d)
                        {
                            Id = attachmentId,
                        };

                        return __x____x__xx_xxx__xxxx__.______xxx_xx_xx_xxxx_xx_(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, attachment, false, _x___x_xx_x___xxxx__x__x.Log, null, "");
                    }

                default:
                    throw new Exception(_x_x_xxxxxx_xxxxxx__xxx_("\u0002.\u000C\u0004\u0016X\u001EòùõøÊÄÕÙÊå¸ªª\u0084È", "") + $"{mode}");
            }
        }

        public static Dictionary<string, _x___x_xx_x___xxxx__x__x> ExpandPaths(_x___x_xx_x___xxxx__x__x value, params string[] paths)
        {
            var expanded = new Dictionary<string, _x___x_xx_x___xxxx__x__x>();

            var pending = paths.ToList();
            // Paths are handled in first-in, first-out order, so a directory's contents are
            // processed after the paths already queued. This makes the walk breadth-first, with
            // files queued before subdirectories.
            while (pending.Count > 0)
            {
                var current = pending[0];
                pending.RemoveAt(0);

                // A path that begins with the matched prefix has its first seven characters
                // removed. On Windows it can also lose one leading character and have one
                // substring replaced, and all of this happens before the path is stored or checked
                // as a directory.
                if (current.StartsWith(_x_x_xxxxxx_xxxxxx__xxx_("§¡£³çËÄ", "R\u009Aki®¿O"), StringComparison.InvariantCultureIgnoreCase))
                {
                    current = current.Substring(7);

                    if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
                    {
                        if (current.StartsWith(_x_x_xxxxxx_xxxxxx__xxx_("/", "~?&\u001C\u0080c\r"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            current = current.Substring(1);
                        }

                        current = current.Replace(_x_x_xxxxxx_xxxxxx__xxx_("Æ", "üµ&\u0011µ"), _x_x_xxxxxx_xxxxxx__xxx_("t", "íM\u009BQ`¸Ý!Þ"));
                    }
                    
                }

                // Dictionary.Add throws ArgumentException if the same key arrives twice. The
                // pending check below only catches duplicates still in the queue, so a path that
                // was already processed and is reached again will throw here.
                expanded.Add(current, value);

                // Directory.Exists is false for files and for paths that do not exist, so those
                // are stored as they are and not expanded.
                if (Directory.Exists(current))
                {
                    var files = Directory.GetFiles(current);
                    var directories = Directory.GetDirectories(current);

                    foreach (var file in files)
                    {
                        if (!pending.Contains(file))
                        {
                            pending.Add(file);
                        }
                    }
                    foreach (var directory in directories)
                    {
                        if (!pending.Contains(directory))
                        {
                            pending.Add(directory);
                        }
                    }
                }

            }

            return expanded;
        }

        public _x_x__xx____xxxx___x__x GetAttachment(Guid attachmentId)
        {
            
            _x_x__xx____xxxx___x__x cached = null;
            // A hit in the lookup returns at once, without touching the backing object.
            cached = _x_x_xx_xx_x__x_____x_x_._x_xx_x_x__xxxx_xxxxx_x_(attachmentId);
            if (cached != null)
            {
                return cached;
            }

            var result = __x____x__xx_xxx__xxxx__._x_xxxx____x_xx_xxxx_(_xxxx____x__xx____x_x_x, attachmentId);
            // Only the first returned attachment is stored, and only when the call succeeded and
            // the list is not empty.
            if (result.___xxx___xxx__xx______x() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                _x_x_xx_xx_x__x_____x_x_.___xx__x__xx__x_xx__x___(result.Data.Attachments.FirstOrDefault());
            }

            // The result is read back through the same lookup instead of from the fetched list. If
            // nothing was stored, the result is whatever the lookup yields for an id it does not
            // hold.
            return _x_x_xx_xx_x__x_____x_x_._x_xx_x_x__xxxx_xxxxx_x_(attachmentId);
        }

        public ___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<List<_x_x__xx____xxxx___x__x>> GetAttachments(Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType, bool skipProcessing)
        {
            List<_x_x__xx____xxxx___x__x> attachments = null;


            // The out parameter stays null when the lookup has no entry for sourceId, and that is
            // what triggers the fetch.
            _x_x_xx_xx_x__x_____x_x_._x_x_xx____xxx__xx_xxx(sourceId, out attachments);

            if (attachments == null)
            {
                var result = __x____x__xx_xxx__xxxx__._____xxxxxx____xx_xxxx(_xxxx____x__xx____x_x_x, sourceId, sourceType);
                // If this check reports true, the fetch's errors are returned as a failure, and
                // nothing is stored or processed.
                if (result.___xxx_x____xxx_xxx__xx_())
                {
                    return ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<List<_x_x__xx____xxxx___x__x>>>._____xx_xxx_xxxxx_xxx_x(result.Errors);
                }


                attachments = result.Data.Attachments;


                // The fetched list is stored under sourceId before the optional processing, so
                // later calls skip the fetch.
                _x_x_xx_xx_x__x_____x_x_._x_______x_x_x_x__xx_x__(sourceId, attachments);
            }

            if (!skipProcessing)
            {
                _xx_x_x__x_xx_x___xx_(attachments);
            }

            // OrderBy builds a new list and leaves the stored list in its original order. For
            // example, positions 1, 1 and 0 with names "b", "a" and "z" come out as z, a, b.
            return ___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<List<_x_x__xx____xxxx___x__x>>._____xxx_xx__x_x_x_x__x_(attachments.OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).ToList());
        }

        public ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx RemoveAttachments(Guid sourceId, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x sourceType)
        {
            // Removal is delegated entirely to the backing object. This class keeps its own lookup
            // of attachments, and nothing here clears that lookup.
            return __x____x__xx_xxx__xxxx__._x_x____xx__xx_x_xx_xx_x(_xxxx____x__xx____x_x_x, sourceId, sourceType);
        }
    }
}
