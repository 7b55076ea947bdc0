/*
 * Turns a list of location strings into item records and checks them before they are handed on.
 * The collection class first goes through every entry of the shared state dictionary that is in
 * one particular state. For files it clears the read-only bit and runs a helper check. For folders
 * it runs a helper that reports the failing path. On the first failure it notifies, rewrites that
 * entry's state, logs, and stops. It then builds one item per location and walks each eligible
 * folder breadth-first, adding every non-dot file and subfolder with a slash-separated relative
 * name. Every item from one location shares one destination, which must be assigned before items
 * are passed to it.
 */
namespace WelreLio.__xxx_x_xxxx_____x_xxx_.___x_xx____xx___xx_xxx_
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using WelreLio._xx__xx___xxxx_x___x____;
    using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
    using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
    using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x;
    using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____x_x_x__xx___xx;

    /// <summary>
    /// One candidate item. The constructor fixes its kind, names, size, timestamp and validity, and
    /// records any problems. The owning collection may later overwrite the relative name, set a
    /// flag or invalidate it.
    /// </summary>
    public sealed class _x__xx____xx___x__xxxx__
    {
        /// <summary>
        /// Name handed to the destination when an item is passed on. It is captured before any
        /// shortening, so it keeps the full folder name, the file name without extension, or the
        /// non-file display name.
        /// </summary>
        private string baseName;

        /// <summary>
        /// Validity starts true and each failed check clears it; nothing sets it back. A location
        /// that is not an absolute URI returns early, so kind, names and problems stay empty.
        /// </summary>
        public _x__xx____xx___x__xxxx__(string location, bool shortenName, ___x_x_x__x_x__xx_x___ mode, string title = null)
        {
            this.___xxx__x___xx_xxxxx_ = true;
            this.___xx_xxxxxx_xx___xx_x_ = location;
            this.___xxx___xxx__x_____x_xx = mode;

            // A relative path such as "docs\a.txt" fails this parse. It leaves the item invalid
            // without recording a problem.
            if(!Uri.TryCreate(location, UriKind.Absolute, out Uri uri))
            {
                this.___xxx__x___xx_xxxxx_ = false;
                return;
            }

            if(uri.IsFile)
            {
                bool isFile = true;

                // LocalPath turns a file URI into an operating-system path, and both the property
                // and the local copy take it.
                this.___xx_xxxxxx_xx___xx_x_ = location = uri.LocalPath;
                if(!Directory.Exists(location) && !File.Exists(location))
                {
                    // Fallbacks apply only when nothing exists at the path. First the path is
                    // tried with a fixed suffix appended, then the URL-decoded original; the first
                    // that exists wins. If neither exists, the path is left unchanged and reaches
                    // the missing branch below.
                    string suffixedPath = location + DecodeString("E", "¥|,\u0017ìºõ\u009D");
                    if(Directory.Exists(suffixedPath) || File.Exists(suffixedPath))
                    {
                        this.___xx_xxxxxx_xx___xx_x_ = location = suffixedPath;
                    }
                    else
                    {
                        // WebUtility.UrlDecode turns escapes back into characters, e.g.
                        // "my%20file.txt" becomes "my file.txt".
                        string decodedPath = WebUtility.UrlDecode(location);
                        if(Directory.Exists(decodedPath) || File.Exists(decodedPath))
                        {
                            this.___xx_xxxxxx_xx___xx_x_ = location = decodedPath;
                        }
                    }
                }

                // The folder test comes first, so a path that is a folder never reaches the file
                // branch; folders get no size or timestamp.
                if(Directory.Exists(location))
                {
                    this._x_xxx_x_xxx__x_xx_ = _xxxxx___x_x_x__xx___xx.______x_x__x_xx_;
                    this._x___x__xxx__x__xxxx___ = new DirectoryInfo(location).Name;
                    this._x_x_x___xxxx_xx__xxxx_ = this._x___x__xxx__x__xxxx___;

                    this.baseName = this._x___x__xxx__x__xxxx___;

                    isFile = false;
                }
                else if(File.Exists(location))
                {
                    FileInfo fileInfo = new FileInfo(location);
                    this._x_xxx_x_xxx__x_xx_ = _xxxxx___x_x_x__xx___xx.__xxx__x_x_x___xxx_xx;
                    this._x___x__xxx__x__xxxx___ = Path.GetFileName(location);
                    this._x_x_x___xxxx_xx__xxxx_ = this._x___x__xxx__x__xxxx___;

                    // Size and last write time (UTC) are filled in only for existing files.
                    this._xx_xxxx_xxx___xx_xx____ = fileInfo.Length;
                    this.___xx_x__x__x___xxxxxxx = fileInfo.LastWriteTimeUtc;

                    this.baseName = Path.GetFileNameWithoutExtension(location);

                    isFile = true;
                }
                else
                {
                    // Neither a folder nor a file: a problem is recorded and the kind keeps its
                    // default value.
                    this.problems.Add(___x___xxx__xxxxx___x__x._x__x_xxxx_xx_____x_xx);

                    this.___xxx__x___xx_xxxxx_ = false;
                }

                // Measured on the resolved path whether or not it exists, so a missing
                // 1025-character path collects two problems.
                if(location.Length > 1024)
                {
                    this.problems.Add(___x___xxx__xxxxx___x__x._xx__x_xxx_xxxx____x_xx);

                    this.___xxx__x___xx_xxxxx_ = false;
                }

                // Shortening needs the item still valid, a name over 150 characters and the
                // caller's consent. Both name properties take the helper's result, while baseName
                // keeps the long form.
                if(this.___xxx__x___xx_xxxxx_ && this._x___x__xxx__x__xxxx___.Length > 150 && shortenName)
                {
                    this._x___x__xxx__x__xxxx___ = __xx_x___x_xx_xxxxx____x._xxx__xx_xxx___x___xx___(this._x___x__xxx__x__xxxx___, 150, isFile);
                    this._x_x_x___xxxx_xx__xxxx_ = this._x___x__xxx__x__xxxx___;
                }
            }
            else
            {
                // For non-file URIs an over-long location is cut to its first 1024 characters, and
                // the item stays valid. The second name is assigned only in that case and is
                // otherwise left unset.
                this._x_xxx_x_xxx__x_xx_ = _xxxxx___x_x_x__xx___xx.__x__xxxx_xx_x_xx___x_;

                if(location.Length > 1024)
                {
                    this.problems.Add(___x___xxx__xxxxx___x__x._xx__x_xxx_xxxx____x_xx);
                    this.___xx_xxxxxx_xx___xx_x_ = location.Substring(0, 1024);

                    this._x_x_x___xxxx_xx__xxxx_ = this.___xx_xxxxxx_xx___xx_x_;
                }

                // A non-null title wins; otherwise a helper derives the name from the possibly
                // truncated location, and a blank result falls back to the location itself.
                this._x___x__xxx__x__xxxx___ = title ?? _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_._x__x__xx_xxx___xx_x__xx(this.___xx_xxxxxx_xx___xx_x_);
                if(string.IsNullOrWhiteSpace(this._x___x__xxx__x__xxxx___))
                {
                    this._x___x__xxx__x__xxxx___ = this.___xx_xxxxxx_xx___xx_x_;
                }

                this.baseName = this._x___x__xxx__x__xxxx___;
            }
        }

        public IAttachmentDestination ___xx___x_xxxxx_x_xxx__x { get; set; }
        public _xxxxx___x_x_x__xx___xx _x_xxx_x_xxx__x_xx_ { get; private set; }
        public string ___xx_xxxxxx_xx___xx_x_ { get; private set; }
        public string _x___x__xxx__x__xxxx___ { get; set; }
        /// <summary>
        /// Recomputed from the current display name on every read, so later renames show through.
        /// </summary>
        public string __xx__xx__xxx_x_x__x__xx => _x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(_x___x__xxx__x__xxxx___, false, true);
        public string _x_x_x___xxxx_xx__xxxx_ { get; set; }

        public DateTime ___xx_x__x__x___xxxxxxx { get; set; }

        public long _xx_xxxx_xxx___xx_xx____ { get; set; }

        public bool _xxx_x_x___xx_xxx__ { get; set; }
        public bool ____x___xx_xxxxx__xxx { get; set; }

        /// <summary>
        /// Exposes the live problem list, so problems added after construction appear here too.
        /// </summary>
        public IEnumerable<___x___xxx__xxxxx___x__x> _x_x_x___x___xx_x_x___x_ => this.problems;

        public bool ___xxx__x___xx_xxxxx_ { get; private set; }
        public ___x_x_x__x_x__xx_x___ ___xxx___xxx__x_____x_xx { get; private set; }
        private readonly List<___x___xxx__xxxxx___x__x> problems = new List<___x___xxx__xxxxx___x__x>();

        /// <summary>
        /// Marks the item invalid and records a problem; the collection calls this when a child's
        /// relative name exceeds 150 characters.
        /// </summary>
        internal void _x_xx_xx_x_x_xxx__x_x_xx()
        {
            this.___xxx__x___xx_xxxxx_ = false;
            this.problems.Add(___x___xxx__xxxxx___x__x._xxx__x_x_xxxx__x__xx_xx);
        }

        /// <summary>
        /// Delegates to the assigned destination with baseName, so the destination property must be
        /// set first or this throws NullReferenceException.
        /// </summary>
        public bool __x_xxx__xx_xx_xx_xxx_x(_x_xx___xxxx__xx__xxxx_ item, bool replace)
        {
            return
                this.___xx___x_xxxxx_x_xxx__x.__x_____xx__x__x______x_(
                    item,
                    this.baseName,
                    replace);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7 * index) % 255. For key "abcd" the seed is 394, giving masks 139, 146, 153 for
        /// indexes 0 to 2. Applying it twice with the same key restores the text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char[] chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for(int index = 0; index < chars.Length; ++index)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }

            return new string(chars);
        }
    }

    /// <summary>
    /// Builds and holds the full item list for a set of locations, including every descendant of
    /// eligible folders.
    /// </summary>
    public sealed class __x_x_x__xxx_xxx_xx____
    {
        /// <summary>
        /// The state dictionary is kept by reference, so state changes made here are visible to the
        /// caller after construction.
        /// </summary>
        public __x_x_x__xxx_xxx_xx____(IEnumerable<string> locations, Dictionary<string, _x_xx_xx_xx_x__xx_xx___x> locationStates, _x_xx_xxxxxxx_x_x_x___ owner, __x_x_______x__x_xxxx___ context, GuiEvents notifier, Func<IAttachmentDestination> destinationFactory, ___x_x_x__x_x__xx_x___ mode = ___x_x_x__x_x__xx_x___._x_xx_x__x_xxx_x__x_xx, string title = null, bool flag = false)
        {
            this.attachments = new List<_x__xx____xx___x__xxxx__>();

            this.__x__x__xxxx__x_x___xxxx = locationStates;
            this.___x_x__xxx_xx____x____ = owner;
            this.______x___xxx_x_x_xx_xx_ = mode;
            this._xx_xxx_x___xxxx_xx__x__ = flag;

            string problemPath = null;
            // ToList snapshots the matching keys first, because the loop writes to the same
            // dictionary and changing a Dictionary during enumeration throws
            // InvalidOperationException.
            foreach(string path in this.__x__x__xxxx__x_x___xxxx
                        .Where(entry => entry.Value == _x_xx_xx_xx_x__xx_xx___x.__xx_xx___x_x__)
                        .Select(entry => entry.Key)
                        .ToList())
            {
                // For a file, the read-only bit is cleared before the check. Success moves to the
                // next entry; failure notifies, changes the entry's state, logs with code 82, and
                // the break skips all remaining entries.
                if(File.Exists(path))
                {
                    RemoveReadOnlyAttribute(path);
                    if(_x_xx_x__x_xxx_x__x_xx.__xx______x_x_xxx______x(path) == _xx__xxx__x__xx_xx_x___x.Success) continue;

                    notifier._x_xx_xxx__x__x_xxxxxxxx(
                        _xxx_xxxx_x____xx_x____.GetText(DecodeString("", "¸«JÎd~îr"), 0, false),
                        _xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false));
                    this.__x__x__xxxx__x_x___xxxx[path] = _x_xx_xx_xx_x__xx_xx___x._x_xx_xxx__x__x_xx_xxxx__x__x;
                    Logger.__xx_xxx_x_xxxxx__xxxx(
                        _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x.
                            _x__x__x____x_xx_xx__x__(DecodeString("\u0017'5/.\0\u000F\u0007\u001Få¨êîþÁÛÆÐ¯©î¢´\u008A\u0086\u0094ØdbbphJDV\u0018", "") + path + DecodeString("R£Ìøôú\u0086ÀÕÂâ«µ÷¬\u0080\u008D\u0097×mg|n>J^\u0013S/h:%8D\t\u000BYáéááôÆØ\u0091ÙÏ¶¡½¸\u0083\u009D\u0099\u0098\u0090", "")),
                        82);
                    break;
                }

                // Folders use a check that reports the offending path through problemPath, which
                // is then logged with code 92. Failure ends the loop just as for files.
                if(Directory.Exists(path) && _x_xx_x__x_xxx_x__x_xx.__xx__xx__x_x_x__x_xx_x(path, ref problemPath) != _xx__xxx__x__xx_xx_x___x.Success)
                {
                    notifier._x_xx_xxx__x__x_xxxxxxxx(
                        _xxx_xxxx_x____xx_x____.GetText(DecodeString("7\u000Bòèü»ËÂØßÑÑ¡\u0099½¯\u008E\u008C", "Á,:Ja/K{"), 0, false),
                        _xxx_xxxx_x____xx_x____.GetText(DecodeString("Ay`vR\tmZL*/5\u00111\u0015\u0019\u0011\u001AæÆöÚñÓÉ×ü¨¤ª\u009B¼\u009D\u0089\u0097µnkdsy", "ü¶!/^\u0090E>."), 0, false));
                    this.__x__x__xxxx__x_x___xxxx[path] = _x_xx_xx_xx_x__xx_xx___x._x_xx_xxx__x__x_xx_xxxx__x__x;
                    Logger.__xx_xxx_x_xxxxx__xxxx(
                        _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x.
                            _x__x__x____x_xx_xx__x__(DecodeString("", "P\u0092\u009A^Þc2Ðms¿T") + problemPath + DecodeString("w@!\u0007\u0019\u0019£çðá¿ÄÈ\u0094É§¨´ú±\u008B\u0080\u008AÚm{0~p\u0005Y@_a*6v<\n\u0004\u0006\u0011åõ®ôìÓÆØÛÞ²¤»µ", "ø\u009DÃþÂ';6")),
                        92);
                    break;
                }
            }

            // Every location yields an item even when it is invalid, so callers can inspect its
            // problems.
            foreach(string rawLocation in locations)
            {
                string location = rawLocation;
                // A case-insensitive prefix is stripped by dropping the first seven characters. On
                // one platform setting, a single leading character is also trimmed and a character
                // replacement is applied.
                if(location.StartsWith(DecodeString("", "v¹_Ô¬"), StringComparison.InvariantCultureIgnoreCase))
                {
                    location = location.Substring(7);

                    if(__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x)
                    {
                        if(location.StartsWith(DecodeString("\\", "ÊËÕ\u0007Íµ¤ÈM\u007Fí{"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            location = location.Substring(1);
                        }

                        location = location.Replace(DecodeString("\u009A", ""), DecodeString("\u0091", "\u008E\u0092M_ì§Mç`AÃ\u009AË"));
                    }
                }

                // The factory is called once per top-level location; every child found under it
                // reuses this same destination.
                IAttachmentDestination destination = destinationFactory();
                // The state lookup uses the stripped location string as key, so each stripped
                // location must already be in the dictionary or KeyNotFoundException is thrown.
                // Shortening is off only for one state.
                _x__xx____xx___x__xxxx__ attachment = new _x__xx____xx___x__xxxx__(location, this.__x__x__xxxx__x_x___xxxx[location] != _x_xx_xx_xx_x__xx_xx___x._x__xx_xxxxxxx__x__xx_x_x, mode, title);
                attachment.___xx___x_xxxxx_x_xxx__x = destination;
                this.attachments.Add(attachment);

                // Only valid folder items whose state is not that one state are walked; files and
                // invalid items add nothing more.
                if(attachment.___xxx__x___xx_xxxxx_ && (this.__x__x__xxxx__x_x___xxxx[location] != _x_xx_xx_xx_x__xx_xx___x._x__xx_xxxxxxx__x__xx_x_x) && (attachment._x_xxx_x_xxx__x_xx_ == _xxxxx___x_x_x__xx___xx.______x_x__x_xx_))
                {
                    // The walk starts from the location string, not the resolved path stored on
                    // the item. Relative names start with the top folder's own name: root parent
                    // C:\data and file C:\data\photos\a.jpg give "photos/a.jpg".
                    string rootParent = new DirectoryInfo(location).Parent.FullName;

                    // A queue gives a breadth-first walk, so deep trees do not deepen the call
                    // stack and each folder's items precede its subfolders' contents.
                    Queue<string> pending = new Queue<string>();
                    pending.Enqueue(location);
                    while(pending.Count > 0)
                    {
                        string folder = pending.Dequeue();
                        // A folder that vanished between listing and visiting is logged with code
                        // 127 and skipped.
                        if(!Directory.Exists(folder))
                        {
                            Logger._xxxx_xx_x_x__x_x(
                                _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x.
                                    _x__x__x____x_xx_xx__x__(DecodeString("ÊçæïÊÄÖ\u0098Û¯¿±¸\u0096\u0086\u0082\u008EÞqdxw\u0002KU\u0017M.%#*\u0004\u000CUV", "\u001EÝ×³DÛT0i/\u0084") + folder),
                                127);

                            continue;
                        }

                        foreach(string file in Directory.EnumerateFiles(folder))
                        {
                            // Names starting with a dot are skipped; for folders this also means
                            // their contents are never visited.
                            if(Path.GetFileName(file)[0] == '.') continue;

                            // If the parent already ends with a separator, as a drive root like
                            // "C:\" does, no extra character is cut; otherwise one more is skipped
                            // to drop the separator.
                            string relativePath =
                                file.Substring(
                                    rootParent.EndsWith(Path.DirectorySeparatorChar.ToString()) ? rootParent.Length : rootParent.Length + 1);
                            // On Windows, backslashes become forward slashes so relative names
                            // always use '/'.
                            if(Path.DirectorySeparatorChar == '\\') relativePath = relativePath.Replace('\\', '/');

                            // The child's own constructor applies all the usual checks. The
                            // relative path then replaces its second name, and the flag marks it
                            // as found by the walk.
                            _x__xx____xx___x__xxxx__ child = new _x__xx____xx___x__xxxx__(file, true, mode, title);
                            child._x_x_x___xxxx_xx__xxxx_ = relativePath;
                            child._xxx_x_x___xx_xxx__ = true;
                            child.___xx___x_xxxxx_x_xxx__x = destination;

                            // A relative name of 151 or more characters invalidates the child even
                            // if its own path checks passed.
                            if(relativePath.Length > 150) child._x_xx_xx_x_x_xxx__x_x_xx();

                            this.attachments.Add(child);
                        }

                        foreach(string subfolder in Directory.EnumerateDirectories(folder))
                        {
                            if(Path.GetFileName(subfolder)[0] == '.') continue;
                            var relativeFolder = subfolder.Substring(
                                    rootParent.EndsWith(Path.DirectorySeparatorChar.ToString()) ? rootParent.Length : rootParent.Length + 1);
                            if(Path.DirectorySeparatorChar == '\\') relativeFolder = relativeFolder.Replace('\\', '/');

                            // Subfolders become items too, before any of their contents, and carry
                            // the same shared destination.
                            _x__xx____xx___x__xxxx__ childFolder = new _x__xx____xx___x__xxxx__(subfolder, true, mode, title);
                            childFolder._x_x_x___xxxx_xx__xxxx_ = relativeFolder;
                            childFolder._xxx_x_x___xx_xxx__ = true;
                            childFolder.___xx___x_xxxxx_x_xxx__x = destination;

                            if(relativeFolder.Length > 150) childFolder._x_xx_xx_x_x_xxx__x_x_xx();

                            this.attachments.Add(childFolder);

                            // Queued so its contents are listed after the current level is
                            // finished.
                            pending.Enqueue(subfolder);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only view over the live list; callers cannot add or remove items.
        /// </summary>
        public IReadOnlyCollection<_x__xx____xx___x__xxxx__> ____x_xx_x__x_x__xx__x__ => attachments.AsReadOnly();

        public Dictionary<string, _x_xx_xx_xx_x__xx_xx___x> __x__x__xxxx__x_x___xxxx { get; private set; }

        private readonly List<_x__xx____xx___x__xxxx__> attachments;

        private static string DecodeString(string text, string key)
        {
            char[] chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for(int index = 0; index < chars.Length; ++index)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }

            return new string(chars);
        }

        public _x_xx_xxxxxxx_x_x_x___ ___x_x__xxx_xx____x____ { get; private set; }
        public bool _xx_xxx_x___xxxx_xx__x__ { get; private set; }

        /// <summary>
        /// True when no item, descendants included, is invalid; an empty list also gives true.
        /// </summary>
        public bool ___xxx___x_xx__x_x_x_ => this.attachments.Count(attachment =>
                !attachment.___xxx__x___xx_xxxxx_) == 0;

        /// <summary>
        /// Flattens every item's problems in list order, so one folder can contribute many entries.
        /// </summary>
        public IEnumerable<___x___xxx__xxxxx___x__x> __xxxx_xxx____xx______xx =>
            this.attachments.SelectMany(attachment => attachment._x_x_x___x___xx_x_x___x_);

        public ___x_x_x__x_x__xx_x___ ______x___xxx_x_x_xx_xx_ { get; private set; }

        /// <summary>
        /// Called only after File.Exists succeeded; every other attribute is written back
        /// unchanged.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string path)
        {
            FileAttributes fileAttributes = File.GetAttributes(path);

            // Check if the file attributes include the ReadOnly attribute
            if((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Remove the ReadOnly attribute by clearing its bit
                fileAttributes &= ~FileAttributes.ReadOnly;
                File.SetAttributes(path, fileAttributes);
            }
        }

        /// <summary>
        /// Created once when the type is first used, and shared by every instance.
        /// </summary>
        private static readonly _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger =
          _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("GrDj]WT*e\u00116\u0012\u0002@4\u0008÷ëòðòÃÃÀø°¬±£·\u008A\u0082¼\u008Ag{qcwJBtH.=?", ""));
    }

    /// <summary>
    /// Destination that accepts every item and does nothing with it; it holds only an id and a
    /// kind.
    /// </summary>
    public sealed class _x_x____x__xx_xxxxx_xx : IAttachmentDestination
    {
        public _x_x____x__xx_xxxxx_xx(Guid id, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x kind)
        {
            this._x____x_xx__x_x_x_xx_ = id;
            this._xxxx__x_xxxxxxx_x_x_x_x = kind;
        }

        public Guid _x____x_xx__x_x_x_xx_ { get; private set; }
        public _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x _xxxx__x_xxxxxxx_x_x_x_x { get; private set; }

        public bool _x__x__xx__x____x_x___x_ => false;

        /// <summary>
        /// Reading this property always throws NotSupportedException.
        /// </summary>
        public Guid _xx__x___xxxx___xx_x_xxx => throw new NotSupportedException();

        /// <summary>
        /// Ignores the item, name and replace flag and reports success every time.
        /// </summary>
        public bool __x_____xx__x__x______x_(_x_xx___xxxx__xx__xxxx_ item, string name, bool replace)
        {
            return true;
        }
    }
}
