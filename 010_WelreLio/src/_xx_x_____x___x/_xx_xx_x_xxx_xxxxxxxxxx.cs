using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._x__xx________xx___x___x;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;

// ReSharper disable InconsistentNaming

namespace WelreLio._xx_x_____x___x
{
    /// <summary>
    /// The B client.
    /// </summary>
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        /// <summary>
        /// Synchronize with the server
        /// </summary>
        /// <param name="items">Items to synchronize</param>
        /// <param name="progress">Callback with percentage done</param>
        public void _xxxx______x_x__xx_x_x(List<__x_x____x_xx_x_____x_x_> items, Action<int> progress)
        {
            _x_x___xxxx_xxxx_xx___._xxx_x_x_x___x__x_xx___(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, items, progress);
        }

        /// <summary>
        /// Recursively fetch all nodes with the given tags
        /// </summary>
        /// <param name="nodeId">The node whose neighbourhood is searched</param>
        /// <param name="tags">Comma separated list of tags</param>
        /// <param name="visited">Nodes already seen</param>
        /// <param name="depth">Current recursion depth</param>
        /// <returns>The matching nodes</returns>
        private HashSet<_xx_xxxx_x___x__x_x_xx__> ___xx_x__xx_x__x____x_(Guid nodeId, string tags, HashSet<_xx_xxxx_x___x__x_x_xx__> visited = null, int depth = 1)
        {
            if (visited == null)
                visited = new HashSet<_xx_xxxx_x___x__x_x_xx__>();

            var neighbourhood = ____x_xx_xx__xx_x_xx___(nodeId, false, false);

            var matches = new HashSet<_xx_xxxx_x___x__x_x_xx__>();

            foreach (var tag in tags.Split(',').Select(part => part.Trim()).ToList())
                if (tag.Length > 0)
                    foreach (var node in neighbourhood.Data.__x_xxxxx____xx_x_x_x___)
                        if (!visited.Contains(node) && !matches.Contains(node) && !(node.Id == nodeId) && node.Kind == __xxx_xx_x______x____x__.Normal)
                            if (node._xx__xxxxxx__x______xx.Split(',').Select(part => part.Trim()).ToList().Contains(tag))
                                matches.Add(node);

            foreach (var node in neighbourhood.Data.__x_xxxxx____xx_x_x_x___)
                visited.Add(node);

            var descendants = new HashSet<_xx_xxxx_x___x__x_x_xx__>();
            
            foreach (var match in matches)
                descendants.UnionWith(___xx_x__xx_x__x____x_(match.Id, tags, visited, depth + 1));

            matches.UnionWith(descendants);

            return matches;
        }

        /// <summary>
        /// Fetch the given file from the server and write it to the given location.
        /// </summary>
        /// <param name="path">Target location</param>
        /// <param name="fileId">Id of the file</param>
        /// <returns>The server response</returns>
        public _x__x___x_x_x___xx_x__x _xx___xx___x_xxx_xx___x_(string path, Guid fileId)
        {
            return _x_x___xxxx_xxxx_xx___._xx__xxx_xx__x__x_x__xxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, fileId, path);
        }

        /// <summary>
        /// Fetch the given version of welrelio from the server.
        /// </summary>
        /// <param name="time">Point in time of the version</param>
        /// <param name="id">Id of the entry</param>
        /// <returns>The server response</returns>
        public _x__x___x_x_x___xx_x__x _xxxx_x_x__xxx__xx___x(DateTime time, Guid id)
        {
            return _x_x___xxxx_xxxx_xx___.____x__xxx_x_xxx_xxx_x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, time);
        }

        /// <summary>
        /// Download the files associated with the given file obj and write it to disk
        /// </summary>
        /// <param name="path">Target location</param>
        /// <param name="fileObjectId">Id of the file object</param>
        /// <returns>The server response</returns>
        public _x__x___x_x_x___xx_x__x _xx_xx__xxx___xxxx__x__(string path, Guid fileObjectId)
        {
            return _x_x___xxxx_xxxx_xx___.____x_x_x___xxxx__xx___x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, fileObjectId, path);
        }

        /// <summary>
        /// Add a new version of a node OBJECT with the given ID to the DB:
        /// </summary>
        /// <param name="id">Id of the node</param>
        /// <param name="kind">Optional kind</param>
        /// <param name="flag">Option passed on to the server</param>
        /// <returns>The server response</returns>
        public _x__x___x_x_x___xx_x__x ___xxx_x__x__x_xx__x___x(Guid id, _xx__xxx__x_x______x_? kind, bool flag)
        {
            return _x_x___xxxx_xxxx_xx___.____xxxxxxxxxx__xxxx_x__(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, id, kind, flag);
        }

        /// <summary>
        /// Deletes objects. WARNING: THIS IS PERMANENT
        /// </summary>
        /// <param name="ids">Ids of the objects</param>
        /// <returns>The server response</returns>
        public ___xxx_xxxxx_x__xx__x_xx _xxx_x_xxxx_xx_xx_x__x_x(List<Guid> ids)
        {
            return _x_x___xxxx_xxxx_xx___.__x___x_x__xx_x____x_x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, ids);
        }

        /// <summary>
        /// Add a link between Id1 and Id2
        /// </summary>
        /// <param name="sourceId">Id the links start from</param>
        /// <param name="targetIds">Ids the links lead to</param>
        /// <param name="firstKind">Optional first kind</param>
        /// <param name="secondKind">Optional second kind</param>
        /// <returns>The server response</returns>
        public ___xxx_xxxxx_x__xx__x_xx _xxxx_x________x_xxx_xx_(Guid sourceId, List<Guid> targetIds, _xx__xxx__x_x______x_? firstKind, _xx__xxx__x_x______x_? secondKind)
        {
            return _x_x___xxxx_xxxx_xx___.__xx_xxxx_____x_xx_xx__x(sourceId, targetIds, firstKind, secondKind);
        }

        /// <summary>
        /// Fetch the nodes linked to the given ids.
        /// With a depth other than zero, ids already held locally are skipped.
        /// </summary>
        /// <param name="ids">Ids of the nodes</param>
        /// <param name="depth">Depth of the fetch</param>
        /// <returns>The server response</returns>
        public ___xxx_xxxxx_x__xx__x_xx __xxxxxxx___xxx_x__x_xx_(List<Guid> ids, int depth)
        {
            ____x_xxxx_x___x___xxxx_ nodeCache;
            _x_xxx____x____x_xx_xx secondaryCache;
            if (depth != 0)
            {
                nodeCache = __x_xxxx_x___xxx_____x__();
                secondaryCache = _xxxx_x_x_xx____x_x();
                ids = ids.Where(id => id != _xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x && !nodeCache._xxx____xxxx_____x_x_x_x(id) && !secondaryCache._xxx____xxxx_____x_x_x_x(id)).ToList();
            }

            var result = _x_x___xxxx_xxxx_xx___._____xx_xx_x__xxx_xxx_x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, ids, depth);

            ___xx_xx_x__xx_xxxx_();
            return result;
            
        }

        /// <summary>
        /// Gets the given most recent version of the given file obj id HASH
        /// </summary>
        /// <param name="fileType">Type of the file</param>
        /// <param name="fileObjectId">Id of the file object</param>
        /// <returns>The server response</returns>
        public _x__x___x_x_x___xx_x__x _xx__x_xxx____xxx_x_(__xxx_xx_x______x____x__ fileType, Guid fileObjectId)
        {
            return _x_x___xxxx_xxxx_xx___._xxxx_x_x_x_x__x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, fileObjectId, fileType);
        }

        // Upload a file with the given obj id HASH.
        public ___xx__x_xx___x__x_xx___ _xxx___xxxxx_x_x___xxx_x(string path, Guid objectId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ location)
        {
            return __x___xx__xxx_xx_xx___x_(path, objectId, location, _xxxx_x_x__xxx___xx___.File);
        }

        // Upload a thumbnail for the file with the given id HASH.
        public ___xx__x_xx___x__x_xx___ ___x_x___xx_x_xx__x_xx(string path, Guid objectId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ location)
        {
            return __x___xx__xxx_xx_xx___x_(path, objectId, location, _xxxx_x_x__xxx___xx___.Thumbnail);
        }

        private ___xx__x_xx___x__x_xx___ __x___xx__xxx_xx_xx___x_(string path, Guid objectId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ location, _xxxx_x_x__xxx___xx___ fileType)
        {
            switch (fileType)
            {
                case _xxxx_x_x__xxx___xx___.File:
                case _xxxx_x_x__xxx___xx___.Thumbnail:
                    var fileName = Path.GetFileName(path);
                    var fileId = Guid.Parse(Path.GetFileNameWithoutExtension(path));
                    var fileInfo = new FileInfo(path);
                    var entry = new ___x_____xxx__x_x_______(___x__x_xxxx__x__xxx__x_, objectId, location, fileName, fileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, fileType, 0)
                    { Id = fileId };
                    return _x_x___xxxx_xxxx_xx___._x_xxxx_xx__xxx_x__xxxxx(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, entry, false, _x__x__x__x____x__xx__.Added, null, "");
                default:
                    throw new Exception(___xxx_xxx____xxxxx____("", "") + $"{fileType}");
            }
        }

        /// <summary>
        /// Recursively fetch all files from the given paths
        /// </summary>
        /// <param name="state">Value stored for every path found</param>
        /// <param name="paths">Paths to start from</param>
        /// <returns>Every path found with the given value</returns>
        public Dictionary<string, _x__x__x__x____x__xx__> __x__xx_xxxxxx_xx___x(_x__x__x__x____x__xx__ state, params string[] paths)
        {
            var result = new Dictionary<string, _x__x__x__x____x__xx__>();

            var pending = paths.ToList();

            while (pending.Count > 0)
            {
                var path = pending[0];

                pending.RemoveAt(0);

                if (path.StartsWith(___xxx_xxx____xxxxx____("^V*(ntM", "\u009Baû?8ûP4"), StringComparison.InvariantCultureIgnoreCase))
                {
                    path = path.Substring(7);
                    if (____x__xxxxxxx__xxxx_.IsWindows)
                    {
                        if (path.StartsWith(___xxx_xxx____xxxxx____("\u000C", "\u00916kï\u001AÒF\u000Cý\u00A0³×\u0080"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            path = path.Substring(1);
                        }
                        path = path.Replace(___xxx_xxx____xxxxx____("O", "×©@\u009EËùºô"), ___xxx_xxx____xxxxx____("|", ""));
                    }
                }

                result.Add(path, state);

                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path);
                    var directories = Directory.GetDirectories(path);
                    foreach (var file in files)
                        if (!pending.Contains(file))
                            pending.Add(file);

                    foreach (var directory in directories)
                        if (!pending.Contains(directory))
                            pending.Add(directory);
                }
            }

            return result;
        }
    }
}
