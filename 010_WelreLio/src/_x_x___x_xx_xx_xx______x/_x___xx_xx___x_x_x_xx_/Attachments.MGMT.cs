/*
 * Builds lists of attachment items from local paths and URLs, checking each one and expanding
 * changed folders into their contents. AttachmentBatch first handles the entries that the caller's
 * status map marks removed. It then turns each incoming path into an AttachmentItem, and gives
 * each top-level path a new destination from the supplied factory, which that folder's contents
 * share. AttachmentItem works out whether a location is a folder, a file or a URL, records errors,
 * and fixes the name that Attach later passes to its destination. The status map must hold every
 * path the batch is given, after that path's prefix is rewritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._x_x___x_xx_xx_xx______x._x___xx_xx___x_x_x_xx_
{
    /// <summary>
    /// A single attachment candidate whose validity and errors are set in the constructor; only
    /// MarkRelativePathTooLong adds more afterwards.
    /// </summary>
    public sealed class AttachmentItem
    {
        /// <summary>
        /// Name handed to the destination by Attach: the folder name, the file name without its
        /// extension, or the URL item's Name. It stays null when the location is not an absolute
        /// URI, and it is not shortened when Name is truncated.
        /// </summary>
        private string _uploadName;

        public IAttachmentDestination Destination { get; set; }

        public ___x_x______x_x__x___x Kind { get; private set; }

        public string Location { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// Computed on each read from Name through a helper; Name is null for items whose location
        /// failed to parse.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return ______xx_xxxxx___x_x____._xx_x_xx____x__xxxx__x_x(this.Name, false, true);
            }
        }

        /// <summary>
        /// Starts equal to Name; for folder contents the batch overwrites it with a slash-separated
        /// path relative to the parent of the top folder.
        /// </summary>
        public string RelativePath { get; set; }

        public DateTime LastModifiedUtc { get; set; }

        public long Size { get; set; }

        /// <summary>
        /// True only for entries the batch creates while walking a folder, never for the paths it
        /// was given.
        /// </summary>
        public bool IsFolderContent { get; set; }

        public bool IsMarked { get; set; }

        public IEnumerable<_x___x___x____x_xx__x__> Errors
        {
            get
            {
                return this._errors;
            }
        }

        /// <summary>
        /// Starts true and is cleared by an unparsable location, a missing file or folder, a local
        /// path over 1024 characters, or a relative path over 150 characters.
        /// </summary>
        public bool IsValid { get; private set; }

        public _x__x_xx___x_xx_____x.___xx_xx_________xxxx__ Algorithm { get; private set; }

        private readonly List<_x___x___x____x_xx__x__> _errors = new List<_x___x___x____x_xx__x__>();

        public AttachmentItem(string location, bool truncateName, _x__x_xx___x_xx_____x.___xx_xx_________xxxx__ algorithm, string name = null)
        {
            this.IsValid = true;
            this.Location = location;
            this.Algorithm = algorithm;
            // A location that is not an absolute URI leaves the item invalid with no error
            // recorded, and Kind, Name and RelativePath keep their defaults; a bare relative path
            // such as "docs/a.txt" stops here.
            Uri uri;
            if (!Uri.TryCreate(location, UriKind.Absolute, out uri))
            {
                this.IsValid = false;
                return;
            }
            if (uri.IsFile)
            {
                bool isFile = true;
                // For file URIs the local path replaces the location, so the later existence
                // checks and Name work on a plain path.
                this.Location = (location = uri.LocalPath);
                // When nothing exists at the path, two alternatives are tried in turn: the path
                // with a fixed suffix appended, then the URL-decoded path. The first that exists
                // becomes the location; otherwise the location is left as it is.
                if (!Directory.Exists(location) && !File.Exists(location))
                {
                    string text = location + AttachmentItem.DecodeString("å", "1Õ\u001a¤>");
                    if (Directory.Exists(text) || File.Exists(text))
                    {
                        this.Location = (location = text);
                    }
                    else
                    {
                        string value = WebUtility.UrlDecode(location);
                        if (Directory.Exists(value) || File.Exists(value))
                        {
                            this.Location = (location = value);
                        }
                    }
                }
                // The folder test runs first; Size and LastModifiedUtc are filled only for files.
                if (Directory.Exists(location))
                {
                    this.Kind = ___x_x______x_x__x___x.folder;
                    this.Name = new DirectoryInfo(location).Name;
                    this.RelativePath = this.Name;
                    this._uploadName = this.Name;
                    isFile = false;
                }
                else if (File.Exists(location))
                {
                    FileInfo fileInfo = new FileInfo(location);
                    this.Kind = ___x_x______x_x__x___x.file;
                    this.Name = Path.GetFileName(location);
                    this.RelativePath = this.Name;
                    this.Size = fileInfo.Length;
                    this.LastModifiedUtc = fileInfo.LastWriteTimeUtc;
                    this._uploadName = Path.GetFileNameWithoutExtension(location);
                    isFile = true;
                }
                else
                {
                    this._errors.Add(_x___x___x____x_xx__x__._xxxxxx__x_______x__x___);
                    this.IsValid = false;
                }
                // The 1024-character limit is checked even when the path was not found, so an item
                // can carry both errors.
                if (location.Length > 1024)
                {
                    this._errors.Add(_x___x___x____x_xx__x__._____xxx_xx_xxx_x__x_xx_);
                    this.IsValid = false;
                }
                // Names over 150 characters are shortened only when the caller asks and the item
                // is valid; the helper gets the limit and whether the item is a file. RelativePath
                // follows the new name, but _uploadName keeps the full one.
                if (this.IsValid && this.Name.Length > 150 && truncateName)
                {
                    this.Name = _x__x__xxx__xxxxx_x____._xxx______xxx_xxxxx__xx_(this.Name, 150, isFile);
                    this.RelativePath = this.Name;
                    return;
                }
            }
            else
            {
                // Anything that parses as an absolute URI but is not a file is treated as a URL.
                this.Kind = ___x_x______x_x__x___x.url;
                // A URL over 1024 characters gets an error and is cut to its first 1024
                // characters; a 1500-character link keeps characters 0 to 1023. IsValid is left
                // unchanged here.
                if (location.Length > 1024)
                {
                    this._errors.Add(_x___x___x____x_xx__x__._____xxx_xx_xxx_x__x_xx_);
                    this.Location = location.Substring(0, 1024);
                    this.RelativePath = this.Location;
                }
                // An explicit name wins; otherwise a name is derived from the location, which may
                // have been cut, and a blank result falls back to the location itself.
                this.Name = name ?? ______xx_xxxxx___x_x____._xxx_x_xxx_xx_x_x_xx_x_(this.Location);
                if (string.IsNullOrWhiteSpace(this.Name))
                {
                    this.Name = this.Location;
                }
                this._uploadName = this.Name;
            }
        }

        /// <summary>
        /// Called by the batch when a folder entry's relative path exceeds 150 characters.
        /// </summary>
        internal void MarkRelativePathTooLong()
        {
            this.IsValid = false;
            this._errors.Add(_x___x___x____x_xx__x__._x_xxxx___xx_x_xx__x_x__);
        }

        /// <summary>
        /// Delegates to Destination with the upload name, so Destination must be assigned first;
        /// the batch assigns it for every item it creates.
        /// </summary>
        public bool Attach(__xxxxx_xxx__x_x_xxx_xxx target, bool force)
        {
            return this.Destination._xxxx_xx____xx___x_x_xx(target, this._uploadName, force);
        }

        /// <summary>
        /// Sums the first four characters of key into one base value, then XORs the character at
        /// index i with (base + 7·i) mod 255, returning a string of the same length.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }

    /// <summary>
    /// Collects AttachmentItems for a set of paths, expands changed folders, and exposes the items'
    /// combined validity and errors.
    /// </summary>
    public sealed class AttachmentBatch
    {
        /// <summary>
        /// Same transform as AttachmentItem.DecodeString.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        public AttachmentBatch(IEnumerable<string> paths, Dictionary<string, _x_xxx_x__x_x___xx__xx_x> statuses, _x_xxxx_x__xx_x__x_xxxx_ context, _xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ provider, _x_xx___x_x_xx__xx__x__ notifier, Func<IAttachmentDestination> destinationFactory, _x__x_xx___x_xx_____x.___xx_xx_________xxxx__ algorithm = _x__x_xx___x_xx_____x.___xx_xx_________xxxx__.standard, string name = null, bool force = false)
        {
            this._items = new List<AttachmentItem>();
            // Statuses is kept by reference, so the status changes made below are visible to the
            // caller.
            this.Statuses = statuses;
            this.Context = context;
            this.Algorithm = algorithm;
            this.Force = force;
            string failedItem = null;
            // Keys marked removed are copied into a list first, because the loop writes back into
            // Statuses while it runs.
            foreach (string path in (from entry in this.Statuses
                                     where entry.Value == _x_xxx_x__x_x___xx__xx_x.removed
                                     select entry.Key).ToList<string>())
            {
                // A file is first made writable and then passed to a helper; on success the loop
                // moves on to the next entry.
                if (File.Exists(path))
                {
                    AttachmentBatch.RemoveReadOnlyAttribute(path);
                    if (__xx___x_x__xxxx__x_xxxx.__xxx__x___x__xxxxx__x(path) == _x__xx_x_xxxx_xx_x__x__x.success)
                    {
                        continue;
                    }
                    // On failure the user is notified, the entry reverts to added, the event is
                    // logged, and the loop stops, so later removed entries are not processed.
                    notifier.__x__xxxxxxx_xxx_xx_x_xx(
                        _x__x__x_xx_x__x_x.GetText(AttachmentBatch.DecodeString("¦\u0098\u0083\u0097r)YtnMC__k/98>", "§\u0012$\u0006°WQQ"), 0, false),
                        _x__x__x_xx_x__x_x.GetText(AttachmentBatch.DecodeString("Û×ÞÜÈï\u008b\u00a0¦´\u0081\u008f»\u0097r|jwykM\u007fV6\"*\u00135\u000f\u000f<\u0019\u0006äèØôÁÂÕÓ", ""), 0, false));
                    this.Statuses[path] = _x_xxx_x__x_x___xx__xx_x.added;
                    AttachmentBatch.Log._xxxx________x_x_xxxxxx_(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(
                        AttachmentBatch.DecodeString("", "\u0095ÞÝíÁÛô\u0094´Iá\n8"),
                        path,
                        AttachmentBatch.DecodeString("åò\u009f\u0089\u008b\u008bÕ\u0091er2{E\u0007\\P]'g>63\u001fM\u001B\t¢àþ·ëÖÉ\u0093Ø¸è®¸²\u0090\u0083\u0097\u008b!i\u007ffqMHSM)( ", "")), Array.Empty<object>()), 73);
                    break;
                }
                // A folder goes through a helper that reports the failing item through failedItem,
                // and that item is written into the log. A failure is then handled the same way as
                // a file failure.
                if (Directory.Exists(path) && __xx___x_x__xxxx__x_xxxx._xx_xx__x_xxx___xxx_xx_x(path, ref failedItem) != _x__xx_x_xxxx_xx_x__x__x.success)
                {
                    notifier.__x__xxxxxxx_xxx_xx_x_xx(
                        _x__x__x_xx_x__x_x.GetText(AttachmentBatch.DecodeString("", "á\u0017ßÒR\u0080¡Hé"), 0, false),
                        _x__x__x_xx_x__x_x.GetText(AttachmentBatch.DecodeString("\u0087»¢¸¬Ë¯\u009c\u008Aklt^pVXV[%\u0007)\u001B2\u0012\u000E\u0016?éëëØýÚÈÔôÐ¥¦±¿", "±\u0007Ð9\u0096à)\u00A0ï"), 0, false));
                    this.Statuses[path] = _x_xxx_x__x_x___xx__xx_x.added;
                    AttachmentBatch.Log._xxxx________x_x_xxxxxx_(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(
                        AttachmentBatch.DecodeString("¦\u0094gq`r}QIW\u001A$0,3-\u0010\u0002\u001D\u0017\u00a0ðæüðÆ\u008aÕÝÓ£¹½µ\u0085É", "wIxºç,"),
                        failedItem,
                        AttachmentBatch.DecodeString("ÃÔ½jft8rGT\u0014Y'i\"2?\u0001A\u001C\u0014íñ¯ùï\u0084ÂÜ\u0099µ´«õ¾\u009aÊ\u0090\u0096osfpn\u0003KAHS/.5/\u000b\u0006\u001E", "å\u0019K£á\u0086")), Array.Empty<object>()), 83);
                    break;
                }
            }
            foreach (string text in paths)
            {
                string text2 = text;
                // A path that starts with a fixed prefix loses its first seven characters. When a
                // flag on another type is set, one leading character may also be dropped and one
                // substring is replaced by another. The rewritten path is the key looked up in
                // Statuses.
                if (text2.StartsWith(AttachmentBatch.DecodeString("", ""), StringComparison.InvariantCultureIgnoreCase))
                {
                    text2 = text2.Substring(7);
                    if (_x_______x________x___._x_x_xx_xxxx___x_x____xx)
                    {
                        if (text2.StartsWith(AttachmentBatch.DecodeString("7", "z²º0í\u0004\u008b7f"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            text2 = text2.Substring(1);
                        }
                        text2 = text2.Replace(AttachmentBatch.DecodeString("ø", "nÑÚ¼DO>2\n÷\u0012Ó"), AttachmentBatch.DecodeString("\u001A", "¡Ydæ\u0080wh\u0092Öî"));
                    }
                }
                // Each given path gets its own destination from the factory, and all of its folder
                // contents reuse that same instance.
                IAttachmentDestination destination = destinationFactory();
                // Names are truncated only for paths whose status is not unchanged.
                AttachmentItem item = new AttachmentItem(text2, this.Statuses[text2] != _x_xxx_x__x_x___xx__xx_x.unchanged, algorithm, name);
                item.Destination = destination;
                this._items.Add(item);
                // Only valid, changed folders are expanded; an unchanged folder appears as a
                // single item.
                if (item.IsValid && this.Statuses[text2] != _x_xxx_x__x_x___xx__xx_x.unchanged && item.Kind == ___x_x______x_x__x___x.folder)
                {
                    // Relative paths are measured from the folder's parent, so they begin with the
                    // folder's own name. With parent "C:\data", the file "C:\data\photos\a.jpg"
                    // gives "photos\a.jpg", which becomes "photos/a.jpg".
                    string parentFolder = new DirectoryInfo(text2).Parent.FullName;
                    // Breadth-first walk: each dequeued directory adds its files, then its
                    // subdirectories, which are also queued, so shallower entries come before
                    // deeper ones in Items.
                    Queue<string> queue = new Queue<string>();
                    queue.Enqueue(text2);
                    while (queue.Count > 0)
                    {
                        string text3 = queue.Dequeue();
                        // A directory that no longer exists when dequeued is logged and skipped
                        // without adding an error.
                        if (!Directory.Exists(text3))
                        {
                            AttachmentBatch.Log._xx_x___xx__xxx____x(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(AttachmentBatch.DecodeString("\u00156\u0015\u001E\u001D\u0015å©ôþìÀÏÇÕ³±ï¡´\u0088\u0087Ò\u009Bd(|}tT[W]zg", ""), text3), Array.Empty<object>()), 118);
                        }
                        else
                        {
                            foreach (string text4 in Directory.EnumerateFiles(text3))
                            {
                                // Entries whose names start with a dot are skipped, and a skipped
                                // directory is not walked.
                                if (Path.GetFileName(text4)[0] != '.')
                                {
                                    // One extra character, the separator, is skipped unless the
                                    // parent already ends with a separator, as a drive root like
                                    // "C:\" does.
                                    string text5 = text4.Substring(parentFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? parentFolder.Length : (parentFolder.Length + 1));
                                    // On systems that use backslashes, separators become forward
                                    // slashes, so RelativePath always uses forward slashes.
                                    if (Path.DirectorySeparatorChar == '\\')
                                    {
                                        text5 = text5.Replace('\\', '/');
                                    }
                                    AttachmentItem fileItem = new AttachmentItem(text4, true, algorithm, name)
                                    {
                                        RelativePath = text5,
                                        IsFolderContent = true,
                                        Destination = destination
                                    };
                                    // The 150-character limit applies to the whole relative path,
                                    // including the top folder's name.
                                    if (text5.Length > 150)
                                    {
                                        fileItem.MarkRelativePathTooLong();
                                    }
                                    this._items.Add(fileItem);
                                }
                            }
                            foreach (string text6 in Directory.EnumerateDirectories(text3))
                            {
                                if (Path.GetFileName(text6)[0] != '.')
                                {
                                    string text5 = text6.Substring(parentFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? parentFolder.Length : (parentFolder.Length + 1));
                                    if (Path.DirectorySeparatorChar == '\\')
                                    {
                                        text5 = text5.Replace('\\', '/');
                                    }
                                    // Subfolders become items too and are then queued so their own
                                    // contents get added.
                                    AttachmentItem folderItem = new AttachmentItem(text6, true, algorithm, name)
                                    {
                                        RelativePath = text5,
                                        IsFolderContent = true,
                                        Destination = destination
                                    };
                                    if (text5.Length > 150)
                                    {
                                        folderItem.MarkRelativePathTooLong();
                                    }
                                    this._items.Add(folderItem);
                                    queue.Enqueue(text6);
                                }
                            }
                        }
                    }
                }
            }
        }

        private readonly List<AttachmentItem> _items;

        /// <summary>
        /// Wraps the internal list without copying; callers can read the items but cannot add or
        /// remove them.
        /// </summary>
        public IReadOnlyCollection<AttachmentItem> Items
        {
            get
            {
                return this._items.AsReadOnly();
            }
        }

        public Dictionary<string, _x_xxx_x__x_x___xx__xx_x> Statuses { get; private set; }

        public _x_xxxx_x__xx_x__x_xxxx_ Context { get; private set; }

        public bool Force { get; private set; }

        /// <summary>
        /// True when no item is invalid, which includes an empty batch.
        /// </summary>
        public bool AllValid
        {
            get
            {
                return this._items.Count((AttachmentItem item) => !item.IsValid) == 0;
            }
        }

        /// <summary>
        /// The errors of all items, flattened in Items order and evaluated again on each
        /// enumeration.
        /// </summary>
        public IEnumerable<_x___x___x____x_xx__x__> Errors
        {
            get
            {
                return this._items.SelectMany((AttachmentItem item) => item.Errors);
            }
        }

        public _x__x_xx___x_xx_____x.___xx_xx_________xxxx__ Algorithm { get; private set; }

        /// <summary>
        /// Logger obtained once for the type under a fixed name.
        /// </summary>
        private static readonly _xx_xxxxxxx__x_x_xx_x_x.ILogger Log = _xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(AttachmentBatch.DecodeString("n)-\r$<\r\u0005\\:ïõë»Ý×ÞÐÛ×«¨º¯¡\u009b\u0095\u0096\u008aobzTRLBVJ,#=\u001D\u0013\u0007\u001A\u0006", ""));

        /// <summary>
        /// Clears only the ReadOnly bit, keeps the other attributes, and writes back only when that
        /// bit was set.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string path)
        {
            FileAttributes fileAttributes = File.GetAttributes(path);
            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                fileAttributes &= ~FileAttributes.ReadOnly;
                File.SetAttributes(path, fileAttributes);
            }
        }
    }

    /// <summary>
    /// Destination identified by a Guid and an entity kind; its attach call ignores its arguments
    /// and returns true, and its boolean property always returns false.
    /// </summary>
    public sealed class GuidAttachmentDestination : IAttachmentDestination
    {
        public Guid _x_x_x__xx_x____x__xx_x_ { get; private set; }

        public GuidAttachmentDestination(Guid id, AttachmentEntity._x__x__xx_x_x___xxxx__ kind)
        {
            this._x_x_x__xx_x____x__xx_x_ = id;
            this.___x_x__xx___xx___x_x_ = kind;
        }

        public bool _xxxx_xx____xx___x_x_xx(__xxxxx_xxx__x_x_xxx_xxx target, string name, bool force)
        {
            return true;
        }

        public AttachmentEntity._x__x__xx_x_x___xxxx__ ___x_x__xx___xx___x_x_ { get; private set; }

        public bool __xxx_____x_x_x_xx_xx___
        {
            get
            {
                return false;
            }
        }
    }
}
