/*
 * Scans a brain's local root folder and reconciles what it finds with the brain's stored items,
 * then applies the result through a session. QueueSync builds a key and a tuple and hands them to
 * _syncQueue, and Synchronize is the action that queue was given. Synchronize walks the disk
 * breadth-first, matches each stored item by normalized lower-case path, and sorts items into four
 * lists: missing locally, to delete, new and changed. It then deletes, submits or updates them.
 * RegisterLocalDeletion feeds _locallyDeletedPaths under _syncLock; Synchronize consumes those
 * entries when the matching item is found missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public sealed class LocalFolderSynchronizer
    {
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly ____xxxx__x_x_x___x__xxx _sessionFactory;
        private readonly __x__x_x__x____xxx__xx _brainOperations;
        private readonly __xxxxxxx_xxxxxxxx_xxxxx _syncNotifier;
        private readonly _xxx_x_xxxxx_xx_xx__x__ _messenger;
        private readonly IGraphicsManager _graphicsManager;
        /// <summary>
        /// Built in the constructor with 1000, Synchronize as its action and false; Synchronize is
        /// private and referenced nowhere else, so this queue is its only route in.
        /// </summary>
        private readonly _x__xx__x_xxx__x_xxx<Tuple<Guid, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__, __x_x_xxxxxxxxx_xxx__x_>> _syncQueue;

        public LocalFolderSynchronizer(IBrainDataConnectionManager connectionManager,
            IBrainFilePathResolverFactory pathResolverFactory,
            ____xxxx__x_x_x___x__xxx sessionFactory,
            __x__x_x__x____xxx__xx brainOperations,
            __xxxxxxx_xxxxxxxx_xxxxx syncNotifier,
            _xxx_x_xxxxx_xx_xx__x__ messenger,
            IGraphicsManager graphicsManager)
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _sessionFactory = sessionFactory;
            _brainOperations = brainOperations;
            _syncNotifier = syncNotifier;
            _messenger = messenger;
            _graphicsManager = graphicsManager;
            _syncQueue = new _x__xx__x_xxx__x_xxx<Tuple<Guid, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__, __x_x_xxxxxxxxx_xxx__x_>>(1000,
                new Action<Tuple<Guid, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__, __x_x_xxxxxxxxx_xxx__x_>>(
                    Synchronize), false);
        }

        /// <summary>
        /// Guards _locallyDeletedPaths, which RegisterLocalDeletion writes and Synchronize reads
        /// and clears entries from.
        /// </summary>
        private object _syncLock = new object();
        /// <summary>
        /// Holds normalized, lower-cased paths, so an entry only matches a resolver path formatted
        /// the same way after Normalize().ToLower().
        /// </summary>
        private HashSet<string> _locallyDeletedPaths = new HashSet<string>();
        /// <summary>
        /// Brain ids that have already been warned about over-long paths; this class only adds to
        /// the set, so each brain is warned at most once for the life of the instance.
        /// </summary>
        private HashSet<Guid> _warnedBrainIds = new HashSet<Guid>();

        private static readonly ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("¨lnPkAN@\u001B\u007F/#46+H,\0\u000FãêøúûËØàÕ´º¬³\u0099\u008D\u0099\u0097\u009Aug}oKAY[_)\"<", "2ZY\u0017"));

        public void QueueSync(Guid brainId,
            _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ sourceType,
            __x_x_xxxxxxxxx_xxx__x_ settings)
        {
            // The key joins the settings member's text with the brain id, so two requests with
            // equal values for both produce the same key string.
            var key = settings.__xx___xxx__xx_____xx_.ToString() + brainId.ToString();
            _syncQueue._xxxx_xx____x_xx_____x(key,
                new Tuple<Guid, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__, __x_x_xxxxxxxxx_xxx__x_>
                (brainId, sourceType, settings));
        }

        private void Synchronize(
            Tuple<Guid, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__, __x_x_xxxxxxxxx_xxx__x_> request)
        {
            Guid brainId = request.Item1;
            var sourceType = request.Item2;
            var settings = request.Item3;

            // The resolver is created per request from the settings and is used for every path in
            // this pass: the root, the paths of stored items, and the paths of new items.
            var resolver = _pathResolverFactory._x__xxx__xx_xxxx____xxx_(settings);
            string rootPath;

            try
            {
                // Any exception while resolving the root ends the sync silently, before any disk
                // or brain access.
                rootPath = resolver.__x_x__x_x___xxxx__xx___(brainId);
            }
            catch (Exception)
            {
                return;
            }

            var localFiles = new List<string>();
            var localFolders = new List<string>();
            resolver._xx___x_x___x_x__x__x_(brainId).ToLower();

            // Gets all files and folders within the root paths.
            Queue<string> pendingFolders = new Queue<string>();
            // If the root does not exist, nothing is enqueued and both local lists stay empty.
            // Every stored file and folder then lands in missingLocally, and only registered
            // deletions or very young folders get deleted.
            if (Directory.Exists(rootPath))
                pendingFolders.Enqueue(rootPath);

            while (pendingFolders.Count > 0)
            {
                // Folders are visited breadth-first. The length check below compares the folder's
                // path with the root's. For example, a 40-character root and a 200-character
                // folder differ by 160, which is over 150, so the whole sync returns without
                // submitting anything.
                string currentFolder = pendingFolders.Dequeue();

                // Make sure the path is reasonable.
                if (currentFolder.Length - rootPath.Length > 150)
                {
                    // The folder was added to localFolders when it was enqueued, so it is taken
                    // out again before the early return.
                    if (localFolders.Contains(currentFolder))
                        localFolders.Remove(currentFolder);

                    if (!_warnedBrainIds.Contains(brainId))
                    {
                        _messenger._xx_xx_x_xxx_x__x_xx__x(
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u008C\u00AD¼¥¼\u0083\u008EÜ¿`acsypDs]$\u0006:!=\0\u0002\u001C\u001D\u0011òÃõöÇýßØòª¢´", "vø\u0093¾"), 0, false),
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("}W\u000e?m\u0081&#", "n\u0015-èKpá/\u0003å8"),
                                new string[] { 150.ToString(Unscramble("\u0082ã", "¢×-%µP#·")) }) + Unscramble("e", "") + currentFolder);
                        _warnedBrainIds.Add(brainId);
                    }

                    return;
                }

                foreach (string filePath in Directory.EnumerateFiles(currentFolder))
                {
                    string fileName = Path.GetFileName(filePath);

                    if (string.IsNullOrEmpty(fileName))
                        continue;

                    // Names starting with '.', '~' or '$', or ending with the given suffix, are
                    // never treated as local files, so they can't become new items or match stored
                    // ones.
                    if (fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' ||
                        fileName.EndsWith(Unscramble("\u007f7C\u0002", "]Ê{§Æ\u001E\r¨")))
                    {
                        continue;
                    }

                    localFiles.Add(filePath);
                }

                foreach (string folderPath in Directory.EnumerateDirectories(currentFolder))
                {
                    // Skip any dot folder like .git
                    if (Path.GetFileName(folderPath)[0] == '.')
                        continue;

                    // Each subfolder is both recorded as a candidate new folder and queued so its
                    // own contents are scanned.
                    localFolders.Add(folderPath);
                    pendingFolders.Enqueue(folderPath);
                }
            }

            IEnumerable<_xx____xxx_x___x______x> brainItems;
            bool hasBrainLink;

            // The connection is only used to read the item list. The filter on brainItems is
            // deferred, but it runs over the in-memory allItems list after disposal.
            using (var connection = _connectionManager._x_x_x______xx__________(settings))
            {
                List<_xx____xxx_x___x______x> allItems = connection.
                    __x_xxxx_xxx_x__xx____x_(brainId);

                brainItems = allItems.Where(i =>
                    {
                        return i.Type == ___xx___xx_xxxx__x____x.File ||
                                i.Type == ___xx___xx_xxxx__x____x.Folder ||
                                i.Type == ___xx___xx_xxxx__x____x.Note ||
                                i.Type == ___xx___xx_xxxx__x____x.MassNote;
                    });
                // Recorded before filtering, because BrainLink items are excluded from brainItems
                // but their presence decides later whether a local link file may be imported.
                hasBrainLink = allItems.Any(i => i.Type == ___xx___xx_xxxx__x____x.BrainLink);
            }

            List<_xx____xxx_x___x______x> missingLocally;
            List<_xx____xxx_x___x______x> toDelete;
            List<_xx____xxx_x___x______x> newItems;
            List<_xx____xxx_x___x______x> changedItems;

            missingLocally = new List<_xx____xxx_x___x______x>();
            toDelete = new List<_xx____xxx_x___x______x>();
            newItems = new List<_xx____xxx_x___x______x>();
            changedItems = new List<_xx____xxx_x___x______x>();

            foreach (var item in brainItems)
            {
                var itemPath = resolver._x____x_x_xxx_x______x__(item);
                // Both sides of the match are Unicode-normalized and lower-cased, so paths
                // differing only in case or composition count as the same file.
                var normalizedPath = resolver._x____x_x_xxx_x______x__(item).Normalize().ToLower();

                // Remove it from the list of found local files because it exists in welreLio already
                if (item.Type == ___xx___xx_xxxx__x____x.File ||
                    item.Type == ___xx___xx_xxxx__x____x.Note)
                {
                    // RemoveAll both tests for presence and consumes the match; whatever is left
                    // in localFiles after this loop has no stored counterpart and is treated as
                    // new.
                    if (localFiles.RemoveAll(
                            delegate (string f) { return f.Normalize().ToLower() == normalizedPath; }) == 0)
                    {
                        missingLocally.Add(item);
                    }
                    else if (settings._xxxx_xx_x_x__x_x_x__x_)
                    {
                        // A stored item with no modification time is always counted as changed,
                        // without reading the file's timestamps.
                        if (item.FileModificationDateTime == null)
                        {
                            changedItems.Add(item);
                            continue;
                        }

                        var fileInfo = new FileInfo(itemPath);
                        // The difference is local minus stored. With local 10:00:03 and stored
                        // 10:00:01 it is 2 seconds, so the item is changed; a local file 5 seconds
                        // older gives -5 and counts only if the lengths differ.
                        TimeSpan? difference = fileInfo.LastWriteTimeUtc - item.FileModificationDateTime;

                        // The local file differs from welrelio item.
                        if (difference.Value.TotalSeconds > 1 || fileInfo.Length != item.DataLength)
                        {
                            changedItems.Add(item);
                        }
                    }
                }
                // Remove it from the list of found local folders because it exists in welreLio already
                else if (item.Type == ___xx___xx_xxxx__x____x.Folder ||
                    item.Type == ___xx___xx_xxxx__x____x.MassNote)
                {
                    // Folders and MassNotes are matched against localFolders in the same consuming
                    // way as files, so matched folders are not re-created as new.
                    if (localFolders.RemoveAll(
                            delegate (string f) { return f.Normalize().ToLower() == normalizedPath; }) == 0)
                    {
                        missingLocally.Add(item);
                    }
                }
            }

            // Any new files?
            foreach (var filePath in localFiles)
            {
                // This warning only informs; unlike the folder check during the scan, it does not
                // stop the file from being imported.
                if (filePath.Length - rootPath.Length > 150 && !_warnedBrainIds.Contains(brainId))
                {
                    _messenger._xx_xx_x_xxx_x__x_xx__x(
                        _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\x0089\xffa'\x0088S&MD$\x0080Y\"DE9\x0086f8I_$[^0Drq", "I~P\x02"), 0, false),
                        _x_xxxx____xxx_x__x_x__x.GetText(Unscramble(">ðûÿå°ãÅßß\u0087§£²¸\u0096¥\u0093\u0094d{Jn~ANVt!?", "c5ðñ\u0086Ò;¡õ"),
                            new string[] { 150.ToString(Unscramble("þ\u0087", "_N5H%|oL")) }) + Unscramble("V", "k\u000E£?Ýßµ²") + filePath);
                    _warnedBrainIds.Add(brainId);
                }

                // The root length plus one skips the separator. For example, root "C:\B" and
                // "C:\B\x\y.txt" give "x\y.txt".
                var relativePath = filePath.Substring(rootPath.Length + 1);
                var fileInfo = new FileInfo(filePath);

                var location = relativePath;
                var itemType = ___xx___xx_xxxx__x____x.File;
                var name = fileInfo.Name;
                var safeName = _x_xx_____x_xx_x__xxx_x._xxxxx___xxx_x_xx____(fileInfo.Name, false, true);

                // A relative path longer than the bare name means the file sits in a subfolder, so
                // it becomes a Note with a forward-slash location; a file directly in the root
                // stays a File.
                if (fileInfo.Name != relativePath)
                {
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');

                    itemType = ___xx___xx_xxxx__x____x.Note;
                    // Under the prefix built from the constant, only the one path equal to that
                    // prefix joined with the Folder-typed name is imported, and only while the
                    // brain has no BrainLink item. Every other file under the prefix is skipped.
                    if (location.StartsWith(_xx___x_xx_x_x_xx_xxxx_._xxxx_x_xxxx_xx_____x__ + Unscramble("s", "ñ>;ðª2Ø\u0007éòO"),
                                                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (hasBrainLink || !location.Equals(
                                _xx___x_xx_x_x_xx_xxxx_._xxxx_x_xxxx_xx_____x__ + Unscramble("Ö", "\u001f99\\c?") +
                                _xx___x_xx_x_x_xx_xxxx_.__x_x_xx_xx_xxx_xxx____x(__xx__xx_x_x_xxxx__x_x_.Folder),
                                StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        itemType = ___xx___xx_xxxx__x____x.BrainLink;
                        location = _xx___x_xx_x_x_xx_xxxx_.__x_x_xx_xx_xxx_xxx____x(__xx__xx_x_x_xxxx__x_x_.Folder);
                    }
                }
                else if (safeName != fileInfo.Name)
                {
                    // This branch is reached only when the name equals the relative path, so
                    // location is exactly the name and safeLocation becomes safeName.
                    var safeLocation = location.Replace(fileInfo.Name, safeName);
                    var sourcePath = Path.Combine(rootPath, location);
                    var targetPath = Path.Combine(rootPath, safeLocation);

                    Log.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("cl`\x000b^\u001fA\u0001yF\x0005F_Op\u0005\x00>", "") + sourcePath + Unscramble("\u0081\u008DÀÔâî", "änbð\u0014\u0088ÓÍ»Â@\u008BZ") + targetPath + Unscramble("\u00A0\u00A0", "!ª|?\u007F¾"), new object[0]), 222);

                    // After a rename attempt no item is created in this pass, whether or not it
                    // succeeded. A renamed file is picked up under its new name only when the
                    // folder is scanned again. Exceptions other than IOException propagate.
                    try
                    {
                        File.Move(sourcePath, targetPath);
                        continue;
                    }
                    catch (IOException)
                    {
                        Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("\u0018\u0004\u0005\u001F\u001Få¨ûù½ÉÄÄÜà¡§¹¹ÃÍ", "´Ïàøî\u0008b°") + sourcePath + Unscramble("¸\u0086ÙÛ\u009Bå", "KÐ\u0091ñ^m\u008C") + targetPath + Unscramble("[\u00AD", "\u001f+\u0011\u001egF"), new object[0]), 226);
                        continue;
                    }
                    finally
                    {
                        // Runs after both the successful move and the IOException, so the message
                        // naming safeName is sent either way.
                        _messenger._xx_xx_xx_____xxxxx_x___(_x__xx_x_xx_x__xx_x__xx.__xx_x_xxxx___xx_x____(
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble(">ƓO\u05c8", "Lh-É;\u009A"), new string[] { safeName }),
                            _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Error, _xxxx__xxx__x__xxxx_xxxx.None));
                    }
                }

                // Stored with the settings member, brain id, requested source type, the original
                // name, the slash-converted location, and the file's length and UTC write time.
                var newItem = new _xx____xxx_x___x______x(
                    settings.__xx___xx_____x_____x__, brainId, sourceType, name, location,
                    fileInfo.Length, fileInfo.LastWriteTimeUtc, itemType);
                if (itemType == ___xx___xx_xxxx__x____x.BrainLink)
                {
                    newItem.NoteType = __xx__xx_x_x_xxxx__x_x_.Link;
                }
                newItems.Add(newItem);
            }

            // Find any new folders.
            foreach (var folderPath in localFolders)
            {
                // Same root-relative trimming as for files.
                var relativePath = folderPath.Substring(rootPath.Length + 1);
                // Skip the root brain folder.
                if (relativePath.Equals(_xx___x_xx_x_x_xx_xxxx_._xxxx_x_xxxx_xx_____x__, StringComparison.InvariantCultureIgnoreCase))
                    continue;

                var folderInfo = new DirectoryInfo(folderPath);

                var location = relativePath;
                ___xx___xx_xxxx__x____x itemType;
                // Mirrors the file rule: a top-level directory becomes a Folder, and a nested one
                // becomes a MassNote with forward slashes. Folders carry length 0 and no
                // modification time.
                if (folderInfo.Name == relativePath)
                {
                    itemType = ___xx___xx_xxxx__x____x.Folder;
                }
                else
                {
                    itemType = ___xx___xx_xxxx__x____x.MassNote;
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');
                }

                newItems.Add(new _xx____xxx_x___x______x(
                    settings.__xx___xx_____x_____x__, brainId, sourceType, folderInfo.Name,
                    location, 0, null, itemType));
            }

            // A Null source type is resolved only when there is something new to submit. The first
            // check that passes picks Folder, then Cloud.
            if (newItems.Count > 0 && sourceType == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Null)
            {
                _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ resolvedSourceType;
                if (_brainOperations.__x___xx___x_x_____x__x_(settings, brainId)._x__xxxx___x_xxx__xxx__())
                {
                    resolvedSourceType = _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Folder;
                }
                else if (_brainOperations._x__x_x_x_x_x___x___x(settings, brainId)._x__xxxx___x_xxx__xxx__())
                {
                    resolvedSourceType = _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Cloud;
                }
                else
                {
                    // When neither check passes, the log records the brain id, the count and the
                    // first new item, and the method returns. Deletions and changes found in this
                    // pass are then skipped as well.
                    Log.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("K`cq@\u000B\\V4g\":?\u0002\u001E\u0014X\u001E¦ùüô×ÎØÃ\u009Eª¾ó¶\u0088\u0086\u0084Ö\u008Alx{:HL\u000FM\r9er8\u0014\u0013\u000F\u0016\u0014îïÿììòÂõß¦ç\u0093¸«\u008B\u0098ÉÚy8m9>cEAI5h.\")\u0005\u0008\u001A\u0014åéú¯¼Ø\u0099Ì\u0098ÿæ¶æ¦Ì", "w\u0083ß-øßþMQ"),
                                                   new object[] { brainId, newItems.Count, newItems[0].Location, newItems[0].Name }), 291);
                    return;
                }

                foreach (var item in newItems)
                {
                    item.SourceType = resolvedSourceType;
                }
            }

            // The lock covers reading and clearing _locallyDeletedPaths, so a
            // RegisterLocalDeletion call can't interleave with this check.
            lock (_syncLock)
            {
                // Pruning first means a missing folder and its missing contents lead to one delete
                // for the topmost item instead of one per descendant.
                RemoveNestedItems(resolver, missingLocally);

                foreach (var item in missingLocally)
                {
                    var normalizedPath = resolver._x____x_x_xxx_x______x__(item).Normalize().ToLower();

                    // A registered deletion is consumed once matched, so the same path must be
                    // registered again to trigger another delete.
                    if (_locallyDeletedPaths.Contains(normalizedPath))
                    {
                        _locallyDeletedPaths.Remove(normalizedPath);
                        toDelete.Add(item);
                    }
                    else if (item.Type == ___xx___xx_xxxx__x____x.Folder ||
                        item.Type == ___xx___xx_xxxx__x____x.MassNote)
                    {
                        // A missing folder or MassNote created under a minute ago is also deleted.
                        // For example, an age of 0.5 minutes qualifies and 2 minutes does not.
                        // Missing files without a registration are left alone.
                        var age = DateTime.UtcNow - item.CreationDateTime;
                        if (age.TotalMinutes < 1)
                        {
                            toDelete.Add(item);
                        }
                    }
                }
            }

            // Submit any new found files and folders or changes.
            using (var session = _sessionFactory._xx___x_x___xxx___xx_xxx(settings))
            {
                // The notifier and message are only used when the delete result reports success; a
                // failed delete passes silently.
                foreach (var item in toDelete)
                {
                    if (_brainOperations.___x__xx_xxx___x_xx_xx__(session, item.Id, false).____x___xxxxx__x_xx_x_x_())
                    {
                        _syncNotifier._xxx_x_x___x__x___x__xxx(settings.__xx___xxx__xx_____xx_, settings.__xx___xx_____x_____x__, item.Id);
                        var itemPath = resolver._x____x_x_xxx_x______x__(item);
                        _messenger._xx_xx_x_xxx_x__x_xx__x(
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("쫓\x1cྜྷᝊĎ\x0084ť-PY\u240e\u2428dN,2=", "8ñ]Ë9.M\u0003?"), 0, false),
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u00AD\u0082\u009D\u0086\u009Dcn<LNF[AT,88\":\u0002+\u001D\u0017çÍõûûÑÉ", "zLËNé\u008E"), 1, new string[] { itemPath }));
                    }
                }

                // When the settings flag is false, new items are never submitted. Their local
                // files and folders are passed straight to MoveToDesktop or RelocateFolder,
                // followed by one summary message. The else branch also runs when there are no new
                // items, and its loop is then empty.
                if (!settings.___x_xxxx_x___x_xx_xxx && newItems.Count > 0)
                {
                    foreach (var item in newItems)
                    {
                        var itemPath = resolver._x____x_x_xxx_x______x__(item);
                        if (item.Type == ___xx___xx_xxxx__x____x.File ||
                            item.Type == ___xx___xx_xxxx__x____x.Note)
                        {
                            MoveToDesktop(itemPath);
                        }
                        else if (item.Type == ___xx___xx_xxxx__x____x.Folder ||
                                item.Type == ___xx___xx_xxxx__x____x.MassNote)
                        {
                            RelocateFolder(itemPath);
                        }
                    }

                    _messenger._xx_xx_x_xxx_x__x_xx__x(
                        _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("WjzChPR6 ?9p0\u001C\u0014\u0008àìêÂòôÙÝ", "Ujݕ̰"), 0, false),
                        _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ﻱ\ud92c⭘橒", "᙭縏炌"), 0, false) + Unscramble("U", "Ӈ\u09e2ᦸꖶ䠊") +
                        _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("UhDMjRT0\"=7N&\n\u0011\u0019çÃåýòÕàÛÍ§\u00AD\u0084¸\u009A\u0080\u009F\u0098\u008Emy", "ØÑD$åe0\u0002\t"), 0, false));
                }
                else
                {
                    foreach (var item in newItems)
                    {
                        // Each item is submitted with no stream. Success triggers a message and
                        // then the same move-away step as above.
                        var result = _brainOperations.___xxx____x__xx___x_____(session, item, false, (Stream)null, true, "");

                        if (result.____x___xxxxx__x_xx_x_x_())
                        {
                            var itemPath = resolver._x____x_x_xxx_x______x__(item);

                            _messenger._xx_xx_x_xxx_x__x_xx__x(
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("2ãþçúÅÌ\u009EâÐ¤¹§²\u008E\u009A\u0086\u008C\u0098aJzvDkGWS#.", "kX\u00A0\u001B;k<\u001C,}"), 0, false),
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("Ϧϩ൴⓸\u283d\ua337蹰艵讓꨷偳Ł", "峄｟嫓㩅땇௷⫲⣍"), 1, new string[] { itemPath }));

                            if (item.Type == ___xx___xx_xxxx__x____x.File ||
                                item.Type == ___xx___xx_xxxx__x____x.Note)
                            {
                                MoveToDesktop(itemPath);
                            }
                            else if (item.Type == ___xx___xx_xxxx__x____x.Folder ||
                                    item.Type == ___xx___xx_xxxx__x____x.MassNote)
                            {
                                RelocateFolder(itemPath);
                            }
                        }
                        else if (result.__x__xx_x_xxx___xx____xx())
                        {
                            // The second result check covers a failure the code answers by
                            // offering to shorten names longer than 150 characters. Other failures
                            // are logged with the first error and reported.
                            var itemPath = resolver._x____x_x_xxx_x______x__(item);

                            // If the file is to big to handle after something changes in the path we have to rename it.
                            if (item.Name.Length > 150)
                            {
                                var options = new string[]
                                {
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("qO5< 8s0\u0019\u0007\u0017ãæúð", "\u0019÷8é"), 0, false),
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\x0088篾嫦ᵈ䫅ⱟ␸₷䉃䟿⛍\u1802፞་ٚڴؕ", "¬\u009C\u009BÃcg"), 0, false)
                                };

                                var choice = _messenger.__xxxx_x___x__x___xx_xxx(
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("Hi`i@OJ\u0018{%\"><\u00043\u00014\u0018çËåìþÅÅÙÞ¬½\u009E¶³\u0080¸\u009C\u0095Nf~p", "ÛÕ3 ºé¨"), 0, false),
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("CpoPKV]\u0011\0,=7\u0007\r$\u0018?áèÒîÕÉÌÞÐ¡¥¦\u0097\u0081\u008A\u008B¡\u0093kG}wG", "\u001F¬TíÜúb/\u008FX"), 1,
                                        new string[] { item.Name, 150.ToString(Unscramble("$A", "vwæ\u0095\tápÀ\u000C")) }),
                                    options);

                                if (choice == options[0])
                                {
                                    var localExtension = Path.GetExtension(itemPath);
                                    var directory = Path.GetDirectoryName(itemPath);
                                    string newName;

                                    if (localExtension != null && localExtension.Length > 0)
                                    {
                                        // The name is cut so the result, with the disk extension
                                        // re-added, is exactly 150 characters. For a 160-character
                                        // name and ".txt", 146 characters plus ".txt" gives 150.
                                        newName = item.Name.Substring(0, 150 - localExtension.Length) + localExtension;
                                    }
                                    else
                                    {
                                        newName = item.Name.Substring(0, 150);
                                    }

                                    var combiner = Path.Combine(directory, newName);
                                    // Only the local entry is renamed; whichever of file or
                                    // directory exists at the item's path is moved, and nothing
                                    // happens if neither exists.
                                    if (File.Exists(itemPath))
                                        File.Move(itemPath, combiner);
                                    else if (Directory.Exists(itemPath))
                                        Directory.Move(itemPath, combiner);
                                }
                            }
                            else
                            {
                                Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("镗䰴㕈᝞\uef0d", "^Ë6xðZ¸\u0085e=\u0004:") +
                                                                                        itemPath + Unscramble("È\u008C¢¥±\u0097ÖÓ", "Ûeù\u0087oS\u000F") + result.Errors[0],
                                                                                        new object[0]), 394);

                                _messenger._xx_xx_x_xxx_x__x_xx__x(
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("¨\u0089\u0080\u0089cnu9XDE__%\u001C \u00179\0*\u0006\ráäæøùÍÞ", "o\u008BÁ)<\u001CN"), 0, false),
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("㵱㵪㵷䵵䵾㵲䵬", "愔勾\u2ed9㤆╄μ́Ͱϯ"), 1, new string[] { item.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Changed items come only from stored Files and Notes, and the update sends the
                // file's current UTC write time and length.
                foreach (var item in changedItems)
                {
                    var itemPath = resolver._x____x_x_xxx_x______x__(item);
                    var fileInfo = new FileInfo(itemPath);

                    if (_brainOperations._xx___x_xx__x___xxx__xx(session, item.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).____x___xxxxx__x_xx_x_x_())
                    {
                        _syncNotifier._xxx_x_x___x__x___x__xxx(settings.__xx___xxx__xx_____xx_, settings.__xx___xx_____x_____x__, item.Id);

                        // movedPath stays null when no branch runs or MoveToDesktop fails, and the
                        // follow-up call with the new path is then skipped.
                        String movedPath = null;
                        if (item.Type == ___xx___xx_xxxx__x____x.File ||
                            item.Type == ___xx___xx_xxxx__x____x.Note)
                        {
                            movedPath = MoveToDesktop(itemPath);
                        }
                        else if (item.Type == ___xx___xx_xxxx__x____x.Folder ||
                                item.Type == ___xx___xx_xxxx__x____x.MassNote)
                        {
                            movedPath = RelocateFolder(itemPath);
                        }

                        if (movedPath != null)
                            _brainOperations._xx_x____x__xx_x__x_xxx(session, item.Id, movedPath);

                        _messenger._xx_xx_x_xxx_x__x_xx__x(
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("οΌΕπŮΏℤ", "YV\u0016V¥\u0015\rß"), 0, false),
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("r#>':\u0005\u000C^\"\u0010äùçòÎÚÆÌØ\u00A0\u008D»µ\u0085¤\u0086\u0094\u0092cn", "Ae³ä\u0013ìÔp"), 1, new string[] { itemPath }));
                    }
                    else
                    {
                        // When the update fails, the lower-cased extension is checked against the
                        // static set. Only File or Image items with a listed extension get the two
                        // further calls, both taking the item's path.
                        var extension = Path.GetExtension(itemPath).
                                                        ToLower();
                        if (__x__x_x__x____xxx__xx.__xx_xxx_x_x___x_xx__x_x.Contains(extension))
                        {
                            if (item.Type == ___xx___xx_xxxx__x____x.File ||
                                item.Type == ___xx___xx_xxxx__x____x.Image)
                            {
                                _graphicsManager._____x_xx_xx_xx___x_x_x_.__xxx__x__x__x_xx__xx_x(itemPath);
                                ______xx____x____x__x_x_._xxx___xxx_xx__x____x_x_._xx_x__xxxxxx__xxx__xxx(itemPath, (string)null);
                            }
                        }
                    }
                }

                // Called once, after all deletes, submissions and updates, still inside the using
                // block; an exception earlier in the block skips it.
                session.___x_x_____xx_xx_x_xxx();
            }
        }

        /// <summary>
        /// Keeps only the topmost entries of items, in place. A folder-typed entry absorbs every
        /// later sorted entry whose path starts with its own.
        /// </summary>
        private void RemoveNestedItems(
          __xxx_x__x_____x_x___x resolver,
          List<_xx____xxx_x___x______x> items)
        {
            // With no entries or a single entry nothing can be nested.
            if (items.Count <= 1)
                return;

            var sortedPaths = new List<Tuple<string, _xx____xxx_x___x______x>>();

            var nestedItems = new List<_xx____xxx_x___x______x>();

            foreach (var item in items)
            {
                string normalizedPath = resolver.
                            _x____x_x_xxx_x______x__(item).Normalize().ToLower();
                // A trailing separator is appended so a folder only prefixes its real descendants.
                // For example, "...\docs\" prefixes "...\docs\a.txt\" but not "...\docsx\".
                sortedPaths.Add(new Tuple<string, _xx____xxx_x___x______x>(normalizedPath + Path.DirectorySeparatorChar.ToString(), item));
            }

            // Sorting brings each folder's descendants right after it, so one forward scan from
            // the folder can collect them.
            sortedPaths.Sort(delegate (Tuple<string, _xx____xxx_x___x______x> first, Tuple<string, _xx____xxx_x___x______x> second) { return first.Item1.CompareTo(second.Item1); });

            for (int i = 0; i < sortedPaths.Count; i++)
            {
                // Only Folder and MassNote entries are treated as parents; entries below a file
                // entry are not absorbed.
                if (sortedPaths[i].Item2.Type == ___xx___xx_xxxx__x____x.Folder ||
                    sortedPaths[i].Item2.Type == ___xx___xx_xxxx__x____x.MassNote)
                {
                    var parent = sortedPaths[i];
                    var next = i + 1;

                    while (next < sortedPaths.Count)
                    {
                        if (!sortedPaths[next].Item1.StartsWith(parent.Item1))
                            break;

                        nestedItems.Add(sortedPaths[next].Item2);
                        next++;
                    }

                    // Jumps past the absorbed run, so nested entries are not examined as parents
                    // themselves, and the loop's increment lands on the first entry outside the
                    // folder.
                    i = next - 1;
                }
            }

            // Remove every nested item so only the topmost items are left.
            items.RemoveAll(nestedItems.Contains);
        }

        /// <summary>
        /// Records a path whose stored item should be deleted the next time it is found missing.
        /// The path is normalized and lower-cased here to match the comparison in Synchronize.
        /// </summary>
        internal void RegisterLocalDeletion(String path)
        {
            lock (_syncLock)
            {
                _locallyDeletedPaths.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) % 0xFF. Only the low eight bits change, and
        /// applying it twice with the same key restores the text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum of the first four key characters is truncated to a char. For example, "ABCD"
            // gives 65+66+67+68 = 266, so i = 0 uses 266 % 255 = 11 and i = 1 uses 273 % 255 = 18.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 0xFF));

            return new string(chars);
        }

        /// <summary>
        /// Moves the file to the user's desktop under its own name and returns the new path, or
        /// null after reporting any failure.
        /// </summary>
        private string MoveToDesktop(string path)
        {
            var fileName = Path.GetFileName(path);
            var targetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

            // An existing desktop file is not overwritten; the target is replaced by the helper's
            // result for that path first.
            if (File.Exists(targetPath))
            {
                targetPath = _xx___x_xx_x_x_xx_xxxx_.
                        _xxxxxxxxxxxx____x__xx(targetPath);
            }

            try
            {
                File.Move(path,
                          targetPath);

                return targetPath;
            }
            catch (Exception ex)
            {
                // Every exception from the move is caught and shown with its message text, so
                // callers only see a null result.
                _messenger._xx_xx_x_xxx_x__x_xx__x(
                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ñÉ°¦¢ù\u009A\u0080\u009F\u0098\u008EmyGewQIvH3'=", "¢t\u0004\u0099"), 0, false),
                    ex.Message);

                return null;
            }
        }

        private string RelocateFolder(string folderPath)
        {
            return null;
        }
    }
}
