/*
 * Adds to the partial class a set of thought, topic and attachment operations. Most of them
 * forward to ____x_x___x___xx___x____, passing either
 * _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx or __xx_xx_xxxxx___xx_xxx__ as the first
 * argument. New attachments go through two _x________x___xx_xxx_x_ overloads: one builds the
 * record from a stream and a file name, the other from a file on disk, and both take the
 * attachment id from the file name. Attachment reads check _x_x____xxxx__xx__xxx_x first and fill
 * it from the service on a miss. A recursive alias search and a static path expander do their work
 * locally and then return a collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public abstract partial class _xxx__xxx__x____x____x__
    {
        /// <summary>
        /// Recursively collects Topic-kind items reachable from thoughtId whose own comma-separated
        /// alias list shares at least one exact, trimmed entry with aliases. The visited set is
        /// shared by every level of the recursion, so no item is matched twice and cycles end.
        /// Example: with aliases "a, b" and a linked topic whose list is "x,b", the topic matches
        /// on "b". The search then continues from that topic with the same aliases, and its results
        /// are merged in. The caller's visited set, if one is passed, is mutated.
        /// </summary>
        private HashSet<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> _xx_x__xxxxxx____x__x__(

            Guid thoughtId,
            string aliases,

            HashSet<
                    _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> visited = null,
            int depth = 1)
        {
            // Top-level callers omit visited, so the first call creates the set that all recursive
            // calls then share.
            if (visited == null)
            {
                visited = new HashSet<
                    _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();
            }

            // The _x__xxx_xxxx_x_xxxx_xxx collection of this response supplies both the match
            // candidates and the items that are later marked visited.
            var response =
                ___xx___xx_x_x__xxx__x(
                    thoughtId, false, false);

            var matches =
                new HashSet<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();

            // Empty entries, for example from "a,,b" or from an empty aliases string, are skipped
            // by the length check, so an empty string yields no matches.
            foreach (var alias
                    in
                    aliases.Split(',').Select(part => part.Trim()).ToList())
            {
                if (alias.Length > 0)
                {
                    foreach (var topic in response.Data._x__xxx_xxxx_x_xxxx_xxx)
                    {
                        // An item is excluded if an earlier level already saw it, if it is already
                        // matched at this level, if it is the starting thought itself, or if it is
                        // not a Topic.
                        if (!visited.Contains(topic)
                            &&
                            !matches.Contains(topic)
                            &&
                            !(topic.Id == thoughtId) && topic.Kind == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Topic)
                        {
                            // The comparison is List.Contains on the trimmed parts, so it is exact
                            // and case-sensitive: "B" does not match "b".
                            if (topic.___x__xx____xxxxx_xxxx.Split(',').Select(part => part.Trim()).ToList().Contains(alias))
                            {
                                matches.Add(topic);
                            }
                        }
                    }
                }
            }

            // Every item of this response is marked visited, including the new matches, and this
            // happens before recursing, so deeper levels cannot return them again.
            foreach (var topic in response.Data._x__xxx_xxxx_x_xxxx_xxx)
            {
                visited.Add(topic);
            }

            var nested = new HashSet<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();

            // depth is only incremented and passed on; recursion stops when a level finds no new
            // unvisited matches.
            foreach (var match in matches)
            {
                nested.UnionWith(

                    _xx_x__xxxxxx____x__x__(match.Id,
                    aliases,
                    visited,
                    depth
                        +
                        1));
            }

            // The result is the direct matches plus everything found beneath them.
            matches.UnionWith(nested);

            return matches;
        }

        public _x_x____x__xxxxx_xx___x_ _x_x_x_____xx___x_x_x_(

            string value,
            Guid thoughtId)
        {
            // This wrapper and the four after it only forward to ____x_x___x___xx___x____ with
            // _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx in front of their own arguments.
            // The argument order differs from the parameter order.
            return ____x_x___x___xx___x____
                ._x_x__x__xx_xx_xx_x_____(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    value);
        }

        public ___xxx_xx_x__xxx_____x_ _xx_x__x__x_x_xxxx_x__xx(

            string text,
            Guid thoughtId)
        {
            return ____x_x___x___xx___x____
                .___x_xxxx_x_xxx____xx__(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    text);
        }

        public _x_x____x__xxxxx_xx___x_ __xxx___xxxx__xx______x_(

            DateTime date,
            Guid thoughtId)
        {
            return ____x_x___x___xx___x____
                .______xxx_x__x_xx__xx__x(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    date);
        }

        public _x_x____x__xxxxx_xx___x_ ___x___x__x_xx__xxxx_xxx(

            string text,
            Guid thoughtId)
        {
            return ____x_x___x___xx___x____
                ._xxx_xxxx_x___x_xx___x_x(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    text);
        }

        public _x_x____x__xxxxx_xx___x_ _xxxx_xxxx___xx__x___x__(

            Guid thoughtId,
            _xxx__x__x_x_xxx.___x_x____x_______x_x__? value,
            bool enabled)
        {
            return ____x_x___x___xx___x____
                .____xx__x__x_x__x___(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    value,
                    enabled);
        }

        public __xxxxx___xxx_xxx_xxx_x_ _xx__xx__xx____xx_x_xx_(

            List<Guid> thoughtIds)
        {
            return ____x_x___x___xx___x____
                ._____xxx___xxx__x_xx_x_x(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtIds);
        }

        /// <summary>
        /// Unlike its neighbours, this forwards the caller's ownerId instead of
        /// _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx.
        /// </summary>
        public __xxxxx___xxx_xxx_xxx_x_ __xx_x__xxxx__xxx__x____(

            Guid ownerId,
            List<Guid> thoughtIds,
            _xxx__x__x_x_xxx.___x_x____x_______x_x__? firstValue,
            _xxx__x__x_x_xxx.___x_x____x_______x_x__? secondValue)
        {
            return ____x_x___x___xx___x____
                ._x_xxx_xx____x__x_xx____(
                    ownerId,
                    thoughtIds,
                    firstValue,
                    secondValue);
        }

        /// <summary>
        /// When kind is nonzero, the ids are filtered before they are forwarded. After the call,
        /// _xx_xxx_xxx____xxx___xxx runs whatever the result was.
        /// </summary>
        public __xxxxx___xxx_xxx_xxx_x_ ___x_x__xxx_x___x__xxxx_(

            List<Guid> thoughtIds,
            int kind)
        {
            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.___x___xxxx____x_xx___x firstFilter;
            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.______xx_xxx___xx_xx_x secondFilter;

            // With kind 0 the list is forwarded unchanged.
            if (kind != 0)
            {
                firstFilter = __xxxxx_x_xx__x__xx_xx();
                secondFilter = _____xx___x____xx____();

                // Drops _xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx and every id that either
                // filter reports through __x_xxxxx______x_xxxx_xx. ToList makes a new list, so the
                // caller's list is left untouched.
                thoughtIds = thoughtIds
                    .Where(id => id != _xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx
                                 && !firstFilter.__x_xxxxx______x_xxxx_xx(id)
                                 &&
                                 !secondFilter.__x_xxxxx______x_xxxx_xx(id)
                                 ).ToList();
            }

            var result =
                ____x_x___x___xx___x____
                .__xx_x____x_____x_xx__x_(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtIds,
                    kind);

            // Runs after the forwarded call, so it sees whatever state that call left behind.
            _xx_xxx_xxx____xxx___xxx();
            return result;
        }

        public _x_x____x__xxxxx_xx___x_ ______xx_xx_xx__xxx___xx(

            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_
             kind,
            Guid thoughtId)
        {
            return ____x_x___x___xx___x____
                ._xxx_____xxx___xx_x__x_(
                    _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                    thoughtId,
                    kind);
        }

        /// <summary>
        /// Path-based entry points: this one fixes the type to __xxxxx___xxxx and the next to
        /// __x_xxxxxxxx__xxx, and both use the private path overload below.
        /// </summary>
        private ___xxx_xx_x__xxx_____x_ __x_xx_xx__xxx___x_____(

            string path,
            Guid thoughtId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location)
        {
            return _x________x___xx_xxx_x_(
                path,
                thoughtId,
                location,
                __x___x__xx_x_xx_xx_xxxx.__xxxxx___xxxx);
        }

        public ___xxx_xx_x__xxx_____x_ __x_xxxxxxxx__xxx__x__xx(

            string path,
            Guid thoughtId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location)
        {
            return _x________x___xx_xxx_x_(
                path,
                thoughtId,
                location,
                __x___x__xx_x_xx_xx_xxxx.__x_xxxxxxxx__xxx);
        }

        /// <summary>
        /// Builds an attachment record from an already open stream. The id comes from fileName
        /// without its extension, so a name such as "3f2504e0-4f89-11d3-9a0c-0305e82c3301.png"
        /// gives that Guid. A name that is not a Guid makes Guid.Parse throw FormatException.
        /// </summary>
        protected ___xxx_xx_x__xxx_____x_ _x________x___xx_xxx_x_(

            Stream stream,
            DateTime modified,
            string fileName,
            Guid thoughtId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location,
            __x___x__xx_x_xx_xx_xxxx attachmentType)
        {
            switch (attachmentType)
            {
                case __x___x__xx_x_xx_xx_xxxx.__xxxxx___xxxx:
                case __x___x__xx_x_xx_xx_xxxx.__x_xxxxxxxx__xxx:

                    var attachmentId
                        =

                            Guid.Parse(
                                System.IO.Path.GetFileNameWithoutExtension(
                                    fileName));
                    // fileName fills both name arguments. The size comes from stream.Length, which
                    // throws NotSupportedException for a non-seekable stream, and the timestamp is
                    // the caller's modified value.
                    var attachment
                        =
                            new __xx___xxxx__xx__xxxxxx
                                ( __xx_xx_xxxxx___xx_xxx__,
                                thoughtId,
                                location,
                                fileName,
                                fileName,
                                stream.Length,
                                modified,
                                attachmentType,
                                0d)
                                {
                                    Id = attachmentId
                                };
                    // The stream is handed over together with the record.
                    return
                        ____x_x___x___xx___x____.______x__xxxxx_xx_x____x(
                            _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                            attachment,
                            false,
                            ____xxxxxx____x___x__x_.Default,
                            stream,
                            "");
            }

            // Any type other than the two handled cases ends here, with the type value appended to
            // the message.
            throw new Exception(_xx__x_xxxxx_x_x_____x_x("",
                                    "")
                                +
                                attachmentType);
        }

        /// <summary>
        /// Same as the stream overload, except that the data is described by a file on disk. The
        /// file name, id, length and last UTC write time all come from path, and null is forwarded
        /// in place of a stream.
        /// </summary>
        private ___xxx_xx_x__xxx_____x_ _x________x___xx_xxx_x_(

            string path,
            Guid thoughtId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location,
            __x___x__xx_x_xx_xx_xxxx attachmentType)
        {
            switch (attachmentType)
            {
                case __x___x__xx_x_xx_xx_xxxx.__xxxxx___xxxx:
                case __x___x__xx_x_xx_xx_xxxx.__x_xxxxxxxx__xxx:

                    // For "dir/3f2504e0-4f89-11d3-9a0c-0305e82c3301.png" the name is the full file
                    // name, and the id is the part before ".png".
                    var fileName =
                        System.IO.Path.GetFileName(path);
                    var attachmentId
                        =
                        Guid.Parse(
                            System.IO.Path.GetFileNameWithoutExtension(
                                path));
                    // FileInfo.Length throws FileNotFoundException if no file exists at path.
                    var fileInfo
                        =
                        
                        new System.IO.FileInfo(path);

                    var attachment
                        =
                        new __xx___xxxx__xx__xxxxxx
                                ( __xx_xx_xxxxx___xx_xxx__,
                                thoughtId,
                                location,
                            fileName,
                            fileName,
                                fileInfo.Length,
                                fileInfo.LastWriteTimeUtc,
                                attachmentType,
                                0d)
                                {
                                    Id = attachmentId
                                };
                    return
                        ____x_x___x___xx___x____.______x__xxxxx_xx_x____x(
                            _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx,
                            attachment,
                            false,
                            ____xxxxxx____x___x__x_.Default,
                            null,
                            "");
            }

            throw new Exception(_xx__x_xxxxx_x_x_____x_x("",
                                    "Î;/\u00A0{±g4")
                                +
                                attachmentType);
        }

        /// <summary>
        /// Expands the given paths into a dictionary that maps every path, and everything beneath
        /// any directory among them, to the same mode. The traversal is breadth-first: files at
        /// each level are queued before subdirectories.
        /// </summary>
        public static Dictionary<string, ____xxxxxx____x___x__x_> __x__xx_____x__x_x__(
            ____xxxxxx____x___x__x_ mode,
            params string[] paths)
        {
            var result = new Dictionary<string, ____xxxxxx____x___x__x_>();

            // pending works as a FIFO queue: items are taken from index 0 and appended at the end.
            var pending = paths.ToList();
            while (pending.Count > 0)
            {
                var path = pending[0];
                pending.RemoveAt(0);

                // When the path carries this prefix, its first seven characters are removed before
                // any further handling.
                if (path.StartsWith(_xx__x_xxxxx_x_x_____x_x("",
                                    "\u0082èÔµõ¹\u0017<4¦¤"),
                                    StringComparison.InvariantCultureIgnoreCase)
                                )
                {
                    path
                        =
                        
                        path.Substring(7);


                    // Only when this ClientInfo flag is set is one leading character stripped and
                    // the replacement applied.
                    if (_xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
                    {
                        if (path.StartsWith(_xx__x_xxxxx_x_x_____x_x("\u001F",
                                    "\\"),
                                    StringComparison.InvariantCultureIgnoreCase)
                                )
                        {
                            path
                                =
                                path.Substring(1);
                        }
                        path
                            =
                            path
                            .Replace(
                                _xx__x_xxxxx_x_x_____x_x("Î",
                                    "4\u008D·hÍØØ"),
                                _xx__x_xxxxx_x_x_____x_x("ä",
                                    ""));
                    }
                }

                // Dictionary.Add throws ArgumentException when a path is already a key, for
                // example when the same path is passed twice. The pending check below only
                // compares against queued items, not processed ones.
                result.Add(
                    path,
                    mode);
                // Paths that are not existing directories, including files and missing paths, are
                // recorded without being expanded.
                if (System.IO.Directory.Exists(path))
                {
                    var files = System.IO.Directory.GetFiles(path);
                    var directories = System.IO.Directory.GetDirectories(path);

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

            return result;
        }

        /// <summary>
        /// Returns the cached attachment when there is one. Otherwise it fetches the attachment,
        /// caches the first returned item on success, and then reads the cache again.
        /// </summary>
        public __xx___xxxx__xx__xxxxxx _x_xxx_xxx_x___x_xx__x_(Guid attachmentId)
        {
            __xx___xxxx__xx__xxxxxx attachment = null;

            // On a cache hit, no request is made.
            attachment = _x_x____xxxx__xx__xxx_x.___x_xxx_xxx_xxxx_x_____(attachmentId);
            if(attachment != null)
            {
                return attachment;
            }

            var response =
                    ____x_x___x___xx___x____.
                    ___xx__xxx____x_____xx_x(
                            __xx_xx_xxxxx___xx_xxx__, attachmentId);

            // A failed or empty response leaves the cache unchanged, so the lookup below returns
            // null.
            if (response.Succeeded() && response.Data.Attachments != null && response.Data.Attachments.Count > 0){
                _x_x____xxxx__xx__xxx_x.__xxx__xxx__x_x_x_xx____(response.Data.Attachments.FirstOrDefault());
            }
            
            // The result always comes from the cache rather than straight from the response.
            return _x_x____xxxx__xx__xxx_x.___x_xxx_xxx_xxxx_x_____(attachmentId);
        }

         /// <summary>
         /// Returns the attachments of a thought, sorted by Position and then Name. The cache is
         /// keyed by thoughtId alone, so location only affects the fetch made on a miss.
         /// </summary>
         public _____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>> _x_xxxx_x____xxxx_____x(Guid thoughtId, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location, bool skipLoading) {
            List<__xx___xxxx__xx__xxxxxx> attachments = null;
            // A null out value means a cache miss and triggers the fetch.
            _x_x____xxxx__xx__xxx_x.__x_x__x_xxx_x__xx_x(thoughtId, out attachments);
            if (attachments == null) {
                var response = ____x_x___x___xx___x____._xxxx______x___x_x_xxxxx(__xx_xx_xxxxx___xx_xxx__, thoughtId, location);
                if (response.Failed()) {
                    // A failed fetch returns its errors and caches nothing.
                    return ResponseBase<_____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>>>.CreateError(response.Errors);
                }

                attachments = response.Data.Attachments;
                _x_x____xxxx__xx__xxx_x.___x_xxx_x_x_x_xxxxxxxxx(thoughtId, attachments);
            }
            // skipLoading only skips the __xx__xx_xxxxxxxxxx_x_ step; cached and fetched lists are
            // returned either way.
            if (!skipLoading) {
                __xx__xx_xxxxxxxxxx_x_(attachments);
            }
            // OrderBy and ToList build a new list, so the cached list keeps its original order.
            return _____xx_xxx__x__x_xx_x<List<__xx___xxxx__xx__xxxxxx>>._xx__x__x_____xx_xx__xx_(attachments.OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).ToList());
        }

          /// <summary>
          /// This and the last method forward to ____x_x___x___xx___x____ with
          /// __xx_xx_xxxxx___xx_xxx__ as the first argument, as the attachment calls above do.
          /// </summary>
          public ___xxx_xx_x__xxx_____x_ __x_x______x____x__xx__x(

            Guid thoughtId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x location)
        {
            return ____x_x___x___xx___x____
                .__xx__x_xx_x__xx__xx_(
                    __xx_xx_xxxxx___xx_xxx__,
                    thoughtId,
                    location);
        }

        public ___x_x___xx__x___xxxx_ __x____x_xx_x_x___xxx__(Guid id)
        {
            return ____x_x___x___xx___x____
                ._xxx__xx_xxxx___xxx___(
                    __xx_xx_xxxxx___xx_xxx__,
                    id);
        }
    }
}
