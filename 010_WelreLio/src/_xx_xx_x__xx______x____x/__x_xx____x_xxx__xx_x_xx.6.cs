/*
 * Adds methods to the partial class that pass ids, owner ids and attachment records to static
 * methods of another type, each time with the same value as the first argument. One method can
 * filter ids through two exclusion collections before its call, and it runs a follow-up step after
 * the call. Two public wrappers build an attachment record from a file on disk through a shared
 * private helper, each with its own kind. A last method walks a set of paths, and everything under
 * each directory, into a dictionary that maps each path to one given status.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _xxx_x_xx_x_x_x__xxx___(List<System.Guid> thoughtIds, int mode)
        {
            // A mode of zero skips the filtering, so the ids pass through unchanged, including any
            // duplicates.
            if (mode != 0)
            {
                _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxxxx____x_x___x____ firstExclusions = _xx__xxx_xxxx___x_x__xx();
                _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x___x_xx____x__x_xxxx secondExclusions = ___xx_x__xx___x___x_xxxx();
                // The list is rebuilt rather than edited in place, so the caller's list is not
                // changed. An id is kept only if it differs from one fixed id and is found in
                // neither exclusion collection; each collection is cast to the same generic type
                // to run its membership check.
                thoughtIds = thoughtIds.Where(
                    (id) =>
                    {
                        return id != _x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x
                        && !((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)firstExclusions)._xxxx_x_x_x_x_xx_x_xx(id)
                        && !((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)secondExclusions)._xxxx_x_x_x_x_xx_x_xx(id);
                    }
                ).ToList();
            }
            // The result is held so that the next call runs after the request but before the value
            // is returned.
            var result = _xxxx_xx___x_xxxx___x___.___xx_x__x_x_xx___x_xxxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtIds, mode);
            __xx_x_x___x__xxxx___xx();
            return result;
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xxx_____x_x__xx___xx_x_ _x_xxx_____x_x__xxxx_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x attachmentType, System.Guid ownerId)
        {
            return _xxxx_xx___x_xxxx___x___._xx_xxxx_____x__xx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ownerId, attachmentType);
        }

        /// <summary>
        /// This wrapper and the next one differ only in the kind they hand to the helper below.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ _xx_x__xxx___x_xxxxx_x_(string filePath, System.Guid thoughtId, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ location){
            return __xxxx_____xxx_xx_x__xx(filePath, thoughtId, location, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xx__x_xxxxx___x_x);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ _xx_xxx_x_xxxxxxx_xxx__x(string filePath, System.Guid thoughtId, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ location) {
            return __xxxx_____xxx_xx_x__xx(filePath, thoughtId, location, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxxxx);
        }

        private _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ __xxxx_____xxx_xx_x__xx(string filePath, System.Guid thoughtId, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ location, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_ kind) {
            switch (kind)
            {
                case _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xx__x_xxxxx___x_x:
                case _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxxxx:
                    // The file name without its extension must parse as a GUID, such as
                    // 3f2504e0-4f89-11d3-9a0c-0305e82c3301.txt. Otherwise Guid.Parse throws
                    // FormatException before anything is stored.
                    string fileName = System.IO.Path.GetFileName(filePath);
                    System.Guid attachmentId = System.Guid.Parse(System.IO.Path.GetFileNameWithoutExtension(filePath));

                    // FileInfo reads the size and the last write time from disk; reading Length on
                    // a missing file throws FileNotFoundException.
                    var fileInfo = new System.IO.FileInfo(filePath);
                    // The file name fills two of the fields, and the final numeric argument starts
                    // at zero.
                    var attachment = new _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(____x_xxxx_____xxx_xxxx_, thoughtId, location, fileName, fileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, kind, 0d);
                    ((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)attachment).Id = attachmentId;

                    return _xxxx_xx___x_xxxx___x___.___x_x__xxxxxx_xxxxxxx_x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, attachment, false, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Created, null, "");
            }
            // Any other kind ends here with an exception whose message ends with the kind's name.
            throw new Exception(___x__xx_x_x_x_x___x___x("", "") + $"{kind}");
        }

        public Dictionary<string, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___> ___x__x_x__x__xxxx_xx_x(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___ status, params string[] paths)
        {
            Dictionary<string, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___> result = new Dictionary<string, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___>();

            // The queue is a copy of the arguments and is taken from the front, which gives
            // breadth-first order.
            var pending = paths.ToList();
            while (pending.Count > 0)
            {
                var path = pending[0];
                pending.RemoveAt(0);

                // When the path starts with the given prefix, compared without regard to case, its
                // first seven characters are cut off. The further rewrite runs only when the
                // static flag is set.
                if (path.StartsWith(___x__xx_x_x_x_x___x___x("\\($*lrK", "KQ¯íÒ_ìÛ*í\u0096ßF#"), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    path = path.Substring(7);
                    if (_xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx)
                    {
                        if (path.StartsWith(___x__xx_x_x_x_x___x___x("\u0083", "ä¡ÑTKü"), System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            path = path.Substring(1);
                        }
                        path = path.Replace(___x__xx_x_x_x_x___x___x("\u0083", "@VY¼ñÔÜ"), ___x__xx_x_x_x_x___x___x("é", "\u000CkuÈÜÝ=c\\"));
                    }
                }

                // A path reached twice keeps its first entry, for example when it is listed by the
                // caller and also found inside a listed folder. Keys use the dictionary's default
                // case-sensitive comparer.
                if (result.ContainsKey(path))
                {
                    continue;
                }

                // Every path gets the same status, whether or not it exists on disk.
                result.Add(path, status);

                // Only existing directories are expanded; files and missing paths stop here. For
                // example, a single folder d holding file f and subfolder s yields d, then f, then
                // s, then the contents of s.
                if (System.IO.Directory.Exists(path))
                {
                    var files = System.IO.Directory.GetFiles(path);
                    var directories = System.IO.Directory.GetDirectories(path);

                    foreach (var file in files)
                    {
                        // Skipping entries that are already queued keeps repeats out of the queue;
                        // the result check above still catches entries that were already
                        // processed.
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

    }

}
