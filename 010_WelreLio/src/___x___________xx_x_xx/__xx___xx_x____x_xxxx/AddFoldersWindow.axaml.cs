/*
 * Turns dropped or pasted locations into items to attach to a target. The first class classifies
 * one location as a folder, file or URL by trying it as an absolute URI and checking the local
 * path, records its names, size and write time, and marks itself invalid with error codes when the
 * path is missing or too long. The second class first handles dictionary entries whose action is
 * Remove, then builds an item for each input path; a folder whose action is not None is walked
 * breadth-first, adding an item for each file and subfolder whose name does not start with a dot,
 * each with a forward-slash relative path. Every item from one input path shares the destination
 * the factory made for that path. The third class is a destination whose check returns true for
 * any input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// ReSharper disable RedundantToStringCall

namespace WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx;

/// <summary>
/// One location to attach: the constructor fills the properties from the location,
/// _____xx___xxx___xx___x_ tells whether the item can be used, and the reasons it cannot are
/// gathered in _errors.
/// </summary>
public sealed class _x___x__xx____x__x_x_xxx
{
    /// <summary>
    /// Folder name for folders, file name without extension for files, and the display name for
    /// URLs; this is the name _______x_x_x_x__x_xx__x_ hands to the destination.
    /// </summary>
    private string _baseName;

    public _x___x__xx____x__x_x_xxx(string location, bool shortenLongName,
        _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx transferMode,
        string title = null)
    {
        // Validity starts true and each failing check below clears it; the raw location is stored
        // first so even a string that is not a URI keeps it.
        _____xx___xxx___xx___x_ = true;
        _____xx_x_xxx___xx_x_x_x = location;
        _xxxx___x___x__xxx___xxx = transferMode;
        // A string that is not an absolute URI, such as the relative path "docs/a.txt", yields an
        // invalid item with no kind, name or error code set.
        if (!Uri.TryCreate(location, UriKind.Absolute, out var uri))
        {
            _____xx___xxx___xx___x_ = false;
            return;
        }

        if (uri.IsFile)
        {
            // possible file drop
            var isFile = true;
            // For file URIs the stored location becomes the local path, so later checks and
            // callers see a filesystem path rather than the URI text.
            _____xx_x_xxx___xx_x_x_x = location = uri.LocalPath;
            if (Directory.Exists(location) == false && File.Exists(location) == false)
            {
                var tmpstr = location + "\r".Replace("\r", "");
                if (Directory.Exists(tmpstr) || File.Exists(tmpstr))
                {
                    _____xx_x_xxx___xx_x_x_x = location = tmpstr;
                }
                else
                {
                    // If the path is not found as given, a URL-decoded form (for example with
                    // "%20" turned into a space) is tried and kept only when it exists.
                    var newTmpstr = System.Net.WebUtility.UrlDecode(location);
                    if (Directory.Exists(newTmpstr) || File.Exists(newTmpstr))
                    {
                        _____xx_x_xxx___xx_x_x_x = location = newTmpstr;
                    }

                }
            }
            // Folders get no size or write time; the folder name also serves as the relative path
            // and the base name.
            if (Directory.Exists(location))
            {
                _xx_xxxxxxxx_x_xxx_xx_ = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.Folder;
                _xx_xx__xxx_xx_xxx_xxxx = new DirectoryInfo(location).Name;
                ___x_xx__xx_xxxx______x = _xx_xx__xxx_xx_xxx_xxxx;
                _baseName = _xx_xx__xxx_xx_xxx_xxxx;
                isFile = false;
            }
            else if (File.Exists(location))
            {
                // For a file named "report.pdf" the display name and relative path are
                // "report.pdf" while the base name is "report"; length and last write time are
                // taken in UTC.
                var fi = new FileInfo(location);
                _xx_xxxxxxxx_x_xxx_xx_ = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File;
                _xx_xx__xxx_xx_xxx_xxxx = Path.GetFileName(location);
                ___x_xx__xx_xxxx______x = _xx_xx__xxx_xx_xxx_xxxx;
                _xx_x_x____x__xx___x_xx_ = fi.Length;
                ______xx_x__x__x_____ = fi.LastWriteTimeUtc;
                _baseName = Path.GetFileNameWithoutExtension(location);
                isFile = true;
            }
            else
            {
                // A path that exists as neither a folder nor a file leaves the name null, which is
                // why the shortening step below tests validity first.
                _errors.Add(_x__x___x_x_____x_.__x_x_xxx____x_x_xx__x);
                _____xx___xxx___xx___x_ = false;
            }

            // The 1024-character limit applies to the resolved path and makes even an existing
            // file or folder invalid.
            if (location.Length > 1024)
            {
                _errors.Add(_x__x___x_x_____x_._xx_____x_xxxx_x_x_xx);
                _____xx___xxx___xx___x_ = false;
            }

            // Names over 150 characters are shortened by the helper only when the caller allows
            // it; the file flag is passed along, and the relative path is reset to the shortened
            // name.
            if (_____xx___xxx___xx___x_ && _xx_xx__xxx_xx_xxx_xxxx.Length > 150 && shortenLongName)
            {
                _xx_xx__xxx_xx_xxx_xxxx =
                    _xx__x_x__xx_x___x_xx_._x__x__xxxxxxx__xxx___xx.___xx_x__xx____xxx___x__(_xx_xx__xxx_xx_xxx_xxxx, 150, isFile);
                ___x_xx__xx_xxxx______x = _xx_xx__xxx_xx_xxx_xxxx;
            }
        } // ok
        else
        {
            // Any absolute URI that is not a file URI counts as a URL; unlike a local path, a URL
            // over 1024 characters is cut to 1024 and stays valid, and only then is the relative
            // path set.
            _xx_xxxxxxxx_x_xxx_xx_ = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.Url;
            if (location.Length > 1024)
            {
                _errors.Add(_x__x___x_x_____x_._xx_____x_xxxx_x_x_xx);
                _____xx_x_xxx___xx_x_x_x = location.Substring(0, 1024);
                ___x_xx__xx_xxxx______x = _____xx_x_xxx___xx_x_x_x;
            }

            // A title supplied by the caller wins; otherwise the name comes from the helper
            // applied to the location, and a blank result falls back to the location text itself.
            _xx_xx__xxx_xx_xxx_xxxx = title ??
                                      _x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.__x_xx_x_x_xxx__x___xxx_(_____xx_x_xxx___xx_x_x_x);
            if (string.IsNullOrWhiteSpace(_xx_xx__xxx_xx_xxx_xxxx)) _xx_xx__xxx_xx_xxx_xxxx = _____xx_x_xxx___xx_x_x_x;
            _baseName = _xx_xx__xxx_xx_xxx_xxxx;
        } // maybe a URL
    }

    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx _xxxx___x___x__xxx___xxx { get; private set; }

    public IAttachmentDestination __xxx__x_x__x__x_xxxxxx { get; set; }

    // ReSharper disable once InconsistentNaming
    private readonly List<_x__x___x_x_____x_> _errors = new List<_x__x___x_x_____x_>();

    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx _xx_xxxxxxxx_x_xxx_xx_ { get; private set; }

    public string _____xx_x_xxx___xx_x_x_x { get; private set; }

    public string _xx_xx__xxx_xx_xxx_xxxx { get; set; }

    public string __xxx_x_x________x__xx__ => _x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.___xx_xxxxx_xxxxx_xx_x(_xx_xx__xxx_xx_xxx_xxxx, false, true);

    public string ___x_xx__xx_xxxx______x { get; set; }

    public DateTime ______xx_x__x__x_____ { get; set; }

    public long _xx_x_x____x__xx___x_xx_ { get; set; }

    public bool _xxxxx__x_xx__xxxxxx___ { get; set; }

    public bool ____x_x_x_xx__x___xx_x__ { get; set; }

    public IEnumerable<_x__x___x_x_____x_> __xxxxx__x_xx_xxxx_xx_ => _errors;

    public bool _____xx___xxx___xx___x_ { get; private set; }

    /// <summary>
    /// Marks the item unusable with its own error code; the collection calls it for tree entries
    /// whose relative path exceeds 150 characters.
    /// </summary>
    internal void __x____x_x__x___xxx_____()
    {
        _____xx___xxx___xx___x_ = false;
        _errors.Add(_x__x___x_x_____x_.__xxx__x________x__x);
    }

    /// <summary>
    /// Asks the destination about the base name; the destination must be assigned before this call,
    /// or reading it throws a NullReferenceException.
    /// </summary>
    public bool _______x_x_x_x__x_xx__x_(_x____x_xx_____xx_xx_x_ context, bool flag)
    {
        return __xxx__x_x__x__x_xxxxxx.___x_____xxxxxx_xxx_____(context, _baseName,
            flag);
    }
}

public sealed class __x__x_xxx____x_x_x_
{
    private static readonly _x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger =
        _x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(
            DecodeString("ÛþøæÙÓÐ®é\u008Dº®\u0086Ä°\u008Ctfm}qFDE{M#, 2\r\u0007?\u0007\u001B÷íçóÎÆèÄÒ±»", "Ì=Ì¸*«\u0082ø!Ç"));

    private readonly List<_x___x__xx____x__x_x_xxx> _items;

    public IReadOnlyCollection<_x___x__xx____x__x_x_xxx> __x_____x__x___x__x___ => _items.AsReadOnly();

    public Dictionary<string, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx> _x__________xx_____x__x { get; private set; }

    public ________x_xx_x_x_x__x__x _xxxx_____x___x__xxx_xx_ { get; private set; }

    public bool ____x_x___x_xxx__xxxx__ { get; private set; }

    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx _xx__x__xx_______x_x____ { get; private set; }

    /// <summary>
    /// True when no item is invalid, including when the list is empty.
    /// </summary>
    public bool _x__x_x_x__x_x_xx__xx => _items.Count(item => !item._____xx___xxx___xx___x_) == 0;

    /// <summary>
    /// Errors of all items, flattened in item order.
    /// </summary>
    public IEnumerable<_x__x___x_x_____x_> ______xx__x_x_xx_x_xx_ { get { return _items.SelectMany(item => item.__xxxxx__x_xx_xxxx_xx_); } }

    public __x__x_xxx____x_x_x_(IEnumerable<string> paths, Dictionary<string, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx> pathActions,
        ________x_xx_x_x_x__x__x target,
        _xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxxxx__xx_x_xxx_xx___ settings,
        _xx__x_x__xx_x___x_xx_._x_xxxxxx_x__xx_x__x___x dialogs, Func<IAttachmentDestination> destinationFactory,
        _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx transferMode = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx.Move, string title = null,
        bool flag = false)
    {
        _items = new List<_x___x__xx____x__x_x_xxx>();
        _x__________xx_____x__x = pathActions;
        _xxxx_____x___x__xxx_xx_ = target;
        _xx__x__xx_______x_x____ = transferMode;
        ____x_x___x_xxx__xxxx__ = flag;
        string syncFile = null;
        // ToList takes a copy of the Remove keys, so assigning to the dictionary inside the loop
        // does not break the enumeration; on the first failure the entry is downgraded to Update,
        // a dialog is shown, the failure is logged and the remaining Remove entries are not
        // processed. Keys that exist as neither a file nor a folder are skipped.
        foreach (var file in pathActions.Where(pair => pair.Value == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Remove).Select(pair => pair.Key).ToList())
            if (File.Exists(file))
            {
                // Only the ReadOnly attribute is cleared before the helper call on the file.
                RemoveReadOnlyAttribute(file);
                if (_xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_.___xxx________x___xx__xx(file) != _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx___xx____x__xx_x_.Success)
                {
                    dialogs.___xx_x_xxx_____xxx____x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("aY@V2i\u00194.\r\u0003\u001F\u001F+ïùøþ", "7iç\u009BÃXqóê\u0013@ÁïáV"), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¢\u009C\u0087\u0093v%QvPNKQu-9%=>\u0002\"\u00126íÿõóØÌÀÖ÷\u00A0±\u00AD³\u0091\u008B\u0088\u0099\u009Ce", "ì(2\u00A0ÃÊ»\n\u0019ÉÛÅ&Ü\u0002"), 0, false));
                    _x__________xx_____x__x[file] = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Update;
                    Logger._____x___x___xx_xx_xx_x_(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(DecodeString("·´‚Õ…‡‚◊", "∞°∏©ù’Â≠º≥ÒÚ∏‡ÓÅ"), file, "ÍÌàÌë∏˝")));
                    break;
                }

                continue;
            }
            else if (Directory.Exists(file))
            {
                // The folder helper may set syncFile through ref; on failure that value goes into
                // the log message before the entry is downgraded and the loop stops.
                if (_xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_._x__x__xxx_x_xxxxxxxxxxx(file, ref syncFile) == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx___xx____x__xx_x_.Success) continue;
                dialogs.___xx_x_xxx_____xxx____x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("B|gsQ\u0004fYM($:<6\0\u0004\u001B\u001B", "\u0096\u0017¦²"), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ú´¿»©Ìª\u009F\u0087\u0097ci]uQ]UVZ\n*\u001E5\u0017\r\u000B0\u0014èîßøÙÅËùÓ\u00A0¡´¼", "h\u0091Nw¶?óþÐ¬"), 0, false));
                _x__________xx_____x__x[file] = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Update;
                Logger._____x___x___xx_xx_xx_x_(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(DecodeString(" åŸ§ÖÅÂ˚", "{Z=O\u0094´\u0018O"), syncFile, DecodeString("mj\u001713\u0003M\u0019\u001Aû©òò¾×ÉÒÞì§¡º¤Ä\u0084\u0080Ùhf/cnA\u000BP@`& :(\u000B\u000F\u0003X\u001EöýøòÁÈÄÞÑ«", ")r{v_4<?=><0.3B+#!U"))));
                break;
            }

        foreach (var path in paths)
        {
            var location = path;
            // A matching seven-character prefix, compared case-insensitively, is dropped; on
            // Windows one more leading character may be dropped and one character replaced by
            // another.
            if (location.StartsWith(DecodeString("xL@V\0ng", "C_\u00A0ÚÔp"), StringComparison.InvariantCultureIgnoreCase))
            {
                location = location.Substring(7);
                if (WelreLio.Core.ClientInfo.IsWindows)
                {
                    if (location.StartsWith(DecodeString("à", "ˆ≠Ø«"), StringComparison.InvariantCultureIgnoreCase)) location = location.Substring(1);
                    location = location.Replace(DecodeString("¢", "Uð»\u008B,ã9f\u009F9q"), DecodeString("ç", "J9vÁÎ%ë"));
                }
            }
            var destination = destinationFactory();
            // The dictionary is looked up with the adjusted location, so it must hold that form as
            // a key or the lookup throws KeyNotFoundException; name shortening is on whenever the
            // action is not None.
            var item = new _x___x__xx____x__x_x_xxx(location, pathActions[location] != _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.None, transferMode, title);
            item.__xxx__x_x__x__x_xxxxxx = destination;
            _items.Add(item);
            // Only valid folders whose action is not None are expanded into their contents.
            if (item._____xx___xxx___xx___x_ && pathActions[location] != _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.None && item._xx_xxxxxxxx_x_xxx_xx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.Folder)
            {
                // Relative paths are measured from the parent so they start with the folder's own
                // name: for location /home/u/Photos the file /home/u/Photos/a/b.jpg becomes
                // "Photos/a/b.jpg".
                var startPath = new DirectoryInfo(location).Parent.FullName;
                var queue = new Queue<string>();
                queue.Enqueue(location);
                // Breadth-first: each folder's files are added before its subfolders, and
                // subfolders are queued, so items appear level by level.
                while (queue.Count > 0)
                {
                    var qPath = queue.Dequeue();
                    // A folder that has disappeared between being queued and being visited is
                    // logged and skipped.
                    if (!Directory.Exists(qPath))
                    {
                        Logger.___x_____xx_x__x____xx__(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(DecodeString("¡\u009A\u0089q`~p>AEA_\"< $$D\u001C\u001B\u0015ì§ìð¼ÐÁØÈÏ£©îû", "\u0099]\u008Egëå"), qPath)));
                        continue;
                    }

                    foreach (var f in Directory.EnumerateFiles(qPath))
                    {
                        // A file whose name starts with a dot is left out; for folders the same
                        // test also keeps the subfolder out of the queue, excluding its whole
                        // subtree.
                        if (Path.GetFileName(f)[0] == '.') continue;
                        // The extra character skips the separator: with startPath "/home/u"
                        // (length 7) the relative path starts at index 8; a root like "C:\"
                        // already ends with the separator.
                        var relativePath = f.Substring(startPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? startPath.Length : startPath.Length + 1);
                        // On Windows backslashes become '/', so relative paths use forward slashes
                        // on every platform.
                        if (Path.DirectorySeparatorChar == '\\') relativePath = relativePath.Replace('\\', '/');
                        // The initializer runs after the constructor, so the relative path here
                        // replaces the name the constructor put there; every child shares the top
                        // folder's destination.
                        var fileItem = new _x___x__xx____x__x_x_xxx(f, true, transferMode, title)
                        {
                            ___x_xx__xx_xxxx______x = relativePath,
                            _xxxxx__x_xx__xxxxxx___ = true,
                            __xxx__x_x__x__x_xxxxxx = destination
                        };
                        // An overlong relative path makes the item invalid instead of shortening
                        // it; the constructor's shortening only touches the display name.
                        if (relativePath.Length > 150) fileItem.__x____x_x__x___xxx_____();
                        _items.Add(fileItem);
                    }
                    foreach (var d in Directory.EnumerateDirectories(qPath))
                    {
                        if (Path.GetFileName(d)[0] == '.') continue;
                        var relativePath = d.Substring(startPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? startPath.Length : startPath.Length + 1);
                        if (Path.DirectorySeparatorChar == '\\') relativePath = relativePath.Replace('\\', '/');
                        var folderItem = new _x___x__xx____x__x_x_xxx(d, true, transferMode, title)
                        {
                            ___x_xx__xx_xxxx______x = relativePath,
                            _xxxxx__x_xx__xxxxxx___ = true,
                            __xxx__x_x__x__x_xxxxxx = destination
                        };
                        // An invalid folder is still queued, so its contents are listed and
                        // checked too.
                        if (relativePath.Length > 150)
                            folderItem.__x____x_x__x___xxx_____();
                        _items.Add(folderItem);
                        queue.Enqueue(d);
                    }
                }
            }
        }
    }

    private static void RemoveReadOnlyAttribute(string path)
    {
        var fileAttributes = File.GetAttributes(path);
        if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
        {
            // Make the file RW
            fileAttributes = fileAttributes & ~FileAttributes.ReadOnly;
            File.SetAttributes(path, fileAttributes);
        }
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, truncated to a char, so the key needs
    /// at least four characters; character i is XORed with (seed + 7i) % 255, since % binds tighter
    /// than ^; with seed 100, index 2 uses (100 + 14) % 255 = 114.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

}

/// <summary>
/// Destination bound to an id and a node, both fixed at construction.
/// </summary>
public sealed class __xxx__xx_x_____x__ : IAttachmentDestination
{
    public Guid _____xxx__xx__xxx__x___ { get; private set; }

    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ ___x___xx___xxxxx_x___ { get; private set; }

    public bool ___x__xxxx___xx___x___x => false;

    public __xxx__xx_x_____x__(Guid id,
        _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ node)
    {
        _____xxx__xx__xxx__x___ = id;
        ___x___xx___xxxxx_x___ = node;
    }


    /// <summary>
    /// Accepts every name, ignoring the context and the flag.
    /// </summary>
    public bool ___x_____xxxxxx_xxx_____(_x____x_xx_____xx_xx_x_ context, string name, bool flag)
    {
        return true;
    }
}
