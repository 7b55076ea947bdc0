/*
 * Turns path or URI strings into attachment entries and checks each one. AttachmentItem's
 * constructor classifies one location as a folder, file or link. It resolves file URIs to local
 * paths, with two fallbacks, and records each validation failure it finds. AttachmentCollection
 * first handles entries of the caller's state dictionary that are marked ErrorNotFound. It then
 * builds an item for each input path and walks every valid folder breadth-first, adding items for
 * its files and subfolders. All items that come from one input path share one destination from the
 * factory. The collection's validity and failure list are gathered from its items.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using static System.Net.WebUtility;

namespace WelreLio._xx__x_x_x_x__x___x__xxx.____xx_xx_x___x__x_x__xx {
    /// <summary>
    /// One attachment candidate whose kind, name and validity are fixed at construction; only Name,
    /// RelativePath and the flag and metadata properties can change afterwards.
    /// </summary>
    public sealed class AttachmentItem {
        /// <summary>
        /// The item starts valid and becomes invalid only through a recorded failure or a failed
        /// URI parse.
        /// </summary>
        public AttachmentItem(string location, bool shortenName, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___ policy, string displayName = null) {
            IsValid = true;
            Location = location;
            Policy = policy;

            // A string that is not an absolute URI stops here: it is invalid with no recorded
            // failure, no Kind and no Name, and Location keeps the raw input.
            if (!Uri.TryCreate(location, UriKind.Absolute, out var uri)) {
                IsValid = false;
                return;
            }

            if (uri.IsFile) {
                bool isFile = true;
                // Using the local path means the existence checks below and the stored Location
                // work on a file-system path, not on URI text.
                Location = location = uri.LocalPath;
                // When nothing exists at the path, it first tries the path with a fixed suffix
                // appended, then a URL-decoded form. The first candidate that exists replaces the
                // location; otherwise the original stays and reaches the not-found branch.
                if (!Directory.Exists(location) && !File.Exists(location)) {
                    var alternativeLocation = location + Decode("\u001D", "ú\u0090¥\u000C}g\u0087");
                    if (Directory.Exists(alternativeLocation) || File.Exists(alternativeLocation)) {
                        Location = location = alternativeLocation;
                    }
                    else {
                        var decodedLocation = UrlDecode(location);
                        if (Directory.Exists(decodedLocation) || File.Exists(decodedLocation)) {
                            Location = location = decodedLocation;
                        }
                    }
                }


                // Folders use their full name as the title, files use the name without its
                // extension. Size and LastWriteTimeUtc are set only for files.
                if (Directory.Exists(location)) {
                    Kind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Folder;
                    Name = new DirectoryInfo(location).Name;
                    RelativePath = Name;
                    _title = Name;
                    isFile = false;
                }
                else if (File.Exists(location)) {

                    var fileInfo = new FileInfo(location);
                    Kind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.File;
                    Name = Path.GetFileName(location);
                    RelativePath = Name;
                    Size = fileInfo.Length;
                    LastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                    _title = Path.GetFileNameWithoutExtension(location);
                    isFile = true;
                }
                else {
                    // When neither a folder nor a file exists, Name stays null and the item
                    // records a failure.
                    _validationFailures.Add(___xxx____x_x_xxxxx_._xxxxx__x_xx__xx_xxx__);
                    IsValid = false;
                }
                // This check runs even after the not-found branch, so a missing path longer than
                // 1024 characters records two failures.
                if (location.Length > 1024) {
                    _validationFailures.Add(___xxx____x_x_xxxxx_._xxx_x_x_x_xx_xxx_x_x__);
                    IsValid = false;
                }
                // The IsValid guard also ensures that Name is not null here. _title was set before
                // this point, so it keeps the full name after Name is shortened to 150 characters.
                if (IsValid && Name.Length > 150 && shortenName) {
                    Name = WelreLio._xxxxx_xx____x__xx_x_x_._xxx____xxx____x_____._____x__x_xxx_x__x_(Name, 150, isFile);
                    RelativePath = Name;
                }
            }
            else {
                // Any URI that is not a file URI becomes a link. A link longer than 1024
                // characters is cut to 1024 and records a failure, yet IsValid stays true.
                // RelativePath is set only in that case and is otherwise null.
                Kind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Link;
                if (location.Length > 1024) {
                    _validationFailures.Add(___xxx____x_x_xxxxx_._xxx_x_x_x_xx_xxx_x_x__);
                    Location = location.Substring(0, 1024);
                    RelativePath = Location;
                }
                // This uses the possibly cut Location; if no display name is given and the helper
                // returns blank, the location itself becomes the name.
                Name = displayName ?? WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx_x_x_x__xxxxx__x_x__x(Location);
                if (string.IsNullOrWhiteSpace(Name)) {
                    Name = Location;
                }
                _title = Name;
            }
        }

        public string Location { get; private set; }
        public string Name { get; set; }
        /// <summary>
        /// Recomputed from the current Name on each read, so it follows later changes to Name.
        /// </summary>
        public string SafeFileName => WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx____x_____x_xx_xx(Name, false, true);
        public string RelativePath { get; set; }

        /// <summary>
        /// Title handed to the destination check; it is set before any name shortening.
        /// </summary>
        private string _title;


        /// <summary>
        /// Must be set before CheckDestination is called, because that method calls through it; the
        /// collection sets it in the object initializer.
        /// </summary>
        public IAttachmentDestination Destination { get; set; }
        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_ Kind { get; private set; }

        public DateTime LastWriteTimeUtc { get; set; }
        public long Size { get; set; }
        /// <summary>
        /// True for items created while walking a folder, false for items made directly from input
        /// paths.
        /// </summary>
        public bool IsContainedInFolder { get; set; }
        public bool IsProcessed { get; set; }

        private readonly List<___xxx____x_x_xxxxx_> _validationFailures = new List<___xxx____x_x_xxxxx_>();
        /// <summary>
        /// Exposes the live list, so failures added later by MarkPathTooLong show up here too.
        /// </summary>
        public IEnumerable<___xxx____x_x_xxxxx_> ValidationFailures => _validationFailures;
        public bool IsValid { get; private set; }

        /// <summary>
        /// The collection calls this when a nested item's relative path is longer than 150
        /// characters.
        /// </summary>
        internal void MarkPathTooLong() {
            IsValid = false;
            _validationFailures.Add(___xxx____x_x_xxxxx_._xx_xx_xxxx__xxxxxx__xx);
        }

        /// <summary>
        /// Delegates to the destination and passes the stored title, not the current Name.
        /// </summary>
        public bool CheckDestination(_xxxx__xx_xx___x__x_xxx target, bool flag) {
            return Destination._xxx__x_xxxx_xxx____xx(target, _title, flag);
        }

        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___ Policy { get; private set; }

        /// <summary>
        /// The seed is the sum of the first four key characters, cast to char. Each character is
        /// XORed with (seed + 7i) mod 255, because % binds tighter than ^; for example a seed of
        /// 300 at i = 1 gives 307 % 255 = 52. The output has the same length as text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
    /// <summary>
    /// Builds the flat item list for a set of input paths, adding nested items for folders that are
    /// walked.
    /// </summary>
    public sealed class AttachmentCollection {

        /// <summary>
        /// The states dictionary is kept by reference and changed here, so the caller sees the
        /// updated states.
        /// </summary>
        public AttachmentCollection(IEnumerable<string> paths, Dictionary<string, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx> states, _xxxxxxx_x_xx_xx____x__ context, WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x watcher, WelreLio._xxxxx_xx____x__xx_x_x_._xxx____xx____x____xxxxx notifier, Func<IAttachmentDestination> destinationFactory, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___ policy = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___.ErrorNotFound, string displayName = null, bool isAutomatic = false) {
            _items = new List<AttachmentItem>();
            States = states;
            Context = context;
            Policy = policy;
            IsAutomatic = isAutomatic;
            string asciiPath = null;

            // ToList takes a snapshot of the keys so States can be written inside the loop.
            // Entries whose helper call returns Failed are skipped, and the break after the first
            // success means at most one entry is moved to UploadLatestVersion.
            foreach (var path in States
            .Where(_ => _.Value == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx.ErrorNotFound)
            .Select(_ => _.Key).ToList()) {

                if (File.Exists(path)) {
                    // The read-only flag is cleared before the helper call, so it stays cleared
                    // even when that call fails.
                    RemoveReadOnlyAttribute(path);

                    if (WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__x__xxx_xx_xxxxxx__xx_x(path) == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Failed) {
                        continue;
                    }

                    notifier._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "áNs6Ù"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("éÁÈ®ºá\u0095²\u0094\u0082\u0097\u009DHf|bxEO}_\r(808%\u0003\u001D\u001D2çôöþîÆÓÜÛ¡", "1\u009F\nÑÀ7."), 0, false));
                    // Leaving UploadNoChange means the main loop later passes shortenName as true
                    // for this path and may walk it if it is a folder.
                    States[path] = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx.UploadLatestVersion;
                    Log.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(Decode("", "\u009B[Ó\u0082nÓ»v1k¿ÀÐ"), path, Decode("w@!\u0007\u0019\u0019£çðá¿ÄÈ\u0094É§¨´ú±\u008B\u0080\u008AÚm{0~p\u0005Y@_a*6v<\n\u0004\u0006\u0011åõ®ôìÓÆØÛÞ²¤»µ", "")), Array.Empty<object>()), 72);
                    break;
                }
                else if (Directory.Exists(path) && WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__xxxx_x__x___xx__xx__x_(path, ref asciiPath) != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Failed) {
                    notifier._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("$\u001A\u001D\u0019\u000FªÜóëÎÎÀÒèª¾½½", ""), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("Æøã÷í\u0088îÛË«¬´\u009E°\u0096\u0098\u0096\u009BfFvZqSIW|($*\u001B<\u001D\t\u00175ïäåðø", "yÝr¹»}_H"), 0, false));
                    States[path] = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx.UploadLatestVersion;
                    Log.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(Decode("", ""), asciiPath, Decode("]ZÇáãó½ÉÊË\u0099¢¢î§¹\u0082\u008EÜ\u0097nkw5sQ\nXV\u001F3>1{\0\u0010P\u0016\u0010êøûÿÓ\u0088ÎÆÍ¨¢±¸\u0094\u008E\u0081\u009B", "\u00ADîhnHTûèñ")), Array.Empty<object>()), 82);
                    break;
                }
            }

            // Each entry becomes one top-level item, even an invalid one; only valid folders are
            // walked further.
            foreach (var entry in paths) {
                var path = entry;
                // The prefix check ignores case and removes exactly as many characters as the
                // decoded prefix has, since Decode keeps length. Under the flag below, one more
                // leading character is dropped and characters are replaced.
                if (path.StartsWith(Decode("ÎÆÚØþäý", "\u0084\u0085\u00ADð¶"), StringComparison.InvariantCultureIgnoreCase)) {
                    path = path.Substring(7);
                    if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x) {
                        if (path.StartsWith(Decode(">", "ïÛÍw"), StringComparison.InvariantCultureIgnoreCase)) {
                            path = path.Substring(1);
                        }
                        path = path.Replace(Decode("±", "*\u0080º9'\u0018}"), Decode("^", "\u001D×Ý/»+"));
                    }
                }
                // One destination per input path; every nested item of a walked folder reuses it.
                IAttachmentDestination destination = destinationFactory();
                // The States lookup uses the path after prefix handling, so the dictionary must
                // hold that form as a key.
                var attachment = new AttachmentItem(path, States[path] != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx.UploadNoChange, policy, displayName) {
                    Destination = destination
                };
                _items.Add(attachment);
                // Only valid folders whose state is not UploadNoChange are walked.
                if (attachment.IsValid
                    && States[path] != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx.UploadNoChange
                    && attachment.Kind == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Folder) {
                    // Relative paths are measured from the parent, so they begin with the top
                    // folder's name. With path /a/b the parent is /a, which does not end in a
                    // separator, so /a/b/c.txt is cut after 3 characters and gives b/c.txt.
                    var directoryName = new System.IO.DirectoryInfo(path).Parent.FullName;
                    // Breadth-first walk: every item at one depth is added before anything deeper.
                    var folders = new Queue<string>();
                    folders.Enqueue(path);
                    while (folders.Count > 0) {
                        var folder = folders.Dequeue();
                        // A folder that vanished after it was listed is logged and skipped, not
                        // treated as an error.
                        if (!Directory.Exists(folder)) {
                            Log.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(Decode("IbajIII\u0015X*84;+\t\u001F\r[õàüû¾ÇÉ\u0093Éª¡¿¦¸\u0080ÑÒ", "Ì\u0018TÊØsã\u008E»E"), folder), Array.Empty<object>()), 117);
                            continue;
                        }
                        // Add folder contained files
                        foreach (var file in System.IO.Directory.EnumerateFiles(folder)) {
                            if (System.IO.Path.GetFileName(file)[0] == '.') { continue; } // skip hidden files
                            var relativePath = file.Substring(directoryName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? directoryName.Length : directoryName.Length + 1);
                            // On Windows the separators become '/', so relative paths always use
                            // forward slashes.
                            if (System.IO.Path.DirectorySeparatorChar == '\\') { relativePath = relativePath.Replace('\\', '/'); }
                            // Nested items always allow name shortening. The initializer then
                            // replaces the RelativePath the constructor set from the name.
                            var newItem = new AttachmentItem(file, true, policy, displayName) {
                                RelativePath = relativePath,
                                IsContainedInFolder = true,
                                Destination = destination
                            };

                            // The limit covers the whole relative path, top folder name included,
                            // and applies whatever the name shortening did.
                            if (relativePath.Length > 150) {
                                newItem.MarkPathTooLong();
                            }

                            _items.Add(newItem);
                        }
                        // Add folder contained sub folders
                        foreach (var subFolder in System.IO.Directory.EnumerateDirectories(folder)) {
                            if (System.IO.Path.GetFileName(subFolder)[0] == '.') { continue; } // skip hidden directories
                            var relativeFolderPath = subFolder.Substring(directoryName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? directoryName.Length : directoryName.Length + 1);
                            if (System.IO.Path.DirectorySeparatorChar == '\\') { relativeFolderPath = relativeFolderPath.Replace('\\', '/'); }
                            var newItem = new AttachmentItem(subFolder, true, policy, displayName) {
                                RelativePath = relativeFolderPath,
                                IsContainedInFolder = true,
                                Destination = destination,
                            };
                            if (relativeFolderPath.Length > 150) {
                                newItem.MarkPathTooLong();
                            }
                            _items.Add(newItem);
                            // Enqueued after its own item is added, so its contents are listed
                            // only after all folders at this depth.
                            folders.Enqueue(subFolder);
                        }
                    }
                }
            }
        }

        private readonly List<AttachmentItem> _items;
        public IReadOnlyCollection<AttachmentItem> Items => _items.AsReadOnly();
        public Dictionary<string, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx> States { get; private set; }
        public _xxxxxxx_x_xx_xx____x__ Context { get; private set; }

        public bool IsAutomatic { get; private set; }

        /// <summary>
        /// True for an empty collection.
        /// </summary>
        public bool AllValid => _items.Count(item => !item.IsValid) == 0;

        /// <summary>
        /// Failures are listed in item order, so top-level items come before their nested items.
        /// </summary>
        public IEnumerable<___xxx____x_x_xxxxx_> ValidationFailures => _items.SelectMany(item => item.ValidationFailures);

        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___ Policy { get; private set; }

        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Log = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("ÊÍÉñÈ\u00A0¡¡ø\u009E\u008B\u0099\u0097×@|{w~LFWW4\u0004<0=\u0017\u0003\u001E\u00160öèæúÖÀßÙù·£¦ª", "\u001AbÁ`\u00052z½"));

        private static void RemoveReadOnlyAttribute(string path) {
            var attributes = File.GetAttributes(path);

            // Attributes are written only when the read-only flag is actually set.
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                attributes = attributes & ~FileAttributes.ReadOnly;
                File.SetAttributes(path, attributes);
            }
        }
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

}
