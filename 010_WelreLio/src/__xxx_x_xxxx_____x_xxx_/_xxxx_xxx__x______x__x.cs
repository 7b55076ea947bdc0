/*
 * Reconciles a watched directory on disk with the items stored for a watch point. Change
 * notifications go onto a keyed queue, and each dequeued change walks the directory breadth-first
 * and matches what it finds against the persisted file, folder and note records. The differences
 * are sorted into missing, new and modified items. A missing item becomes a removal only when its
 * path was registered beforehand, or when it is a folder under a minute old. New items are added
 * through the device logic or, when the event's flag is off, moved straight to the desktop, and
 * modified files are updated. Registered paths are shared state guarded by a lock, and all writes
 * happen in one session opened after scanning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;


namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    public sealed class _xxxx_xxx__x______x__x : IAttachmentSourceDirectoryVerifier
    {
        /// <summary>
        /// Opens the read-only session used to load the persisted items before any comparison is
        /// made.
        /// </summary>
        private readonly IBrainDataConnectionManager _dataConnectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Opens the writable session used for removals, additions and modification updates; it is
        /// opened only when there is something to apply.
        /// </summary>
        private readonly _x___xxxx_x_xx_x_xx_x___ _sessionFactory;
        private readonly _x_x_x_x___xx_____xxxxx _deviceLogic;
        private readonly IClientLogic _clientLogic;
        private readonly GuiEvents _userInterface;
        private readonly __x__xxxxx_x_xx__x______.IGraphicsManager _graphicsManager;
        /// <summary>
        /// Holds pending changes as (watch point id, source type, change event) tuples and hands
        /// each one to OnQueuedChange.
        /// </summary>
        private readonly _xx_x_x____xxx_x_x__xx_<Tuple<Guid, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x, _x_xxxx_x_x_xxxxx___x__x>> _changeQueue;

        /// <summary>
        /// Guards _expectedPaths, which is written by the registration method and read and pruned
        /// while missing items are classified.
        /// </summary>
        private object _syncRoot = new object();
        /// <summary>
        /// Normalized, lower-cased paths that may disappear from disk and should then be removed
        /// from storage; each entry is consumed the first time it matches.
        /// </summary>
        private HashSet<string> _expectedPaths = new();
        /// <summary>
        /// Watch points already warned about over-long paths; nothing in this class ever removes
        /// entries, so the warning shows at most once per watch point for this instance.
        /// </summary>
        private HashSet<Guid> _reportedWatchPoints = new();

        private static readonly ILogger Logger = ____x_xxx__xx_x___xxx_x.GetLogger(Decode("ReqYPHYY\u0010\u0006 :?\u000F\u001CA7\tðêññÍÂÀÁï¬¿£»º¢\u0084\u0086\u009E`~~jfpHFR$ 5%", "\u000F¯\u0086ÀÏ7øY{\u001Eèc~"));

        public _xxxx_xxx__x______x__x(
            IBrainDataConnectionManager dataConnectionManager,
            IBrainFilePathResolverFactory filePathResolverFactory
            , _x___xxxx_x_xx_x_xx_x___ sessionFactory,
            _x_x_x_x___xx_____xxxxx deviceLogic,
            IClientLogic clientLogic
            , GuiEvents userInterface,
            __x__xxxxx_x_xx__x______.IGraphicsManager graphicsManager
            )
        {
            _dataConnectionManager = dataConnectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _sessionFactory = sessionFactory;

            _userInterface = userInterface;
            _deviceLogic = deviceLogic;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            // The queue is built with a capacity argument of 1000 and OnQueuedChange as its
            // handler.
            _changeQueue = new _xx_x_x____xxx_x_x__xx_<Tuple<Guid, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x, _x_xxxx_x_x_xxxxx___x__x>>(1000, OnQueuedChange, false);
        }

        public void ___xx_xxx___xx_x_x_xxx__(Guid watchPointId, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x sourceType, _x_xxxx_x_x_xxxxx___x__x changeEvent)
        {
            // The key joins a property of the event with the watch point id, so two changes for
            // the same pair produce the same key string.
            string key = changeEvent._x__x___xx_x_x__x__xx__.ToString() + watchPointId.ToString();

            _changeQueue.__xx____xxx__xxx_xxxxxx(key, Tuple.Create(
                watchPointId,
                sourceType,
                changeEvent
            ));
        }

        /// <summary>
        /// Queue callback; any exception from ProcessChange is logged here so that one failing
        /// change does not escape into the queue.
        /// </summary>
        private void OnQueuedChange(Tuple<Guid, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x,
        _x_xxxx_x_x_xxxxx___x__x> change)
        {
            try
            {
                ProcessChange(change);

            }
            catch (Exception ex)
            {
                Logger._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x
                .___x__x__x____x_xx_xx__x__Placeholder(ex));

            }
        }

        /// <summary>
        /// Performs the scan, comparison and update for one queued change; the path resolver for
        /// the event is used throughout to map items to full paths.
        /// </summary>
        private void ProcessChange(Tuple<Guid, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x,
            _x_xxxx_x_x_xxxxx___x__x> change)
        {
            var watchPointId = change.Item1;
            var sourceType = change.Item2;
            var event_ = change.Item3;

            var dsc = _filePathResolverFactory._x_xx___x__xx_x___xx_x__(event_);
            string path;
            try
            {
                // If the resolver cannot produce a root path for the watch point, the change is
                // dropped silently.
                path = dsc._xx__x_xxxx_xxxx__x_x___(watchPointId);
            }
            catch (Exception)
            {
                return;
            }

            // Discovered files and folders; matched persisted entries are removed from these
            // lists, so whatever remains afterwards is new on disk.
            var existingFileListRemove = new List<string>();
            var existingDirectoryListRemove = new List<string>();

            var shortPath = dsc.___xxxx_x___xxx_xxxxx_(watchPointId).ToLower();

            // Breadth-first walk from the root; nothing is enqueued if the root does not exist,
            // leaving both lists empty.
            var files = new Queue<string>();
            if (Directory.Exists(path))
                files.Enqueue(path);
            while (files.Count > 0)
            {
                string currentPath = files.Dequeue();
                // Skips any directory whose path is more than 150 characters longer than the root.
                // For example, with a root of length 4, a directory path of length 160 gives 156
                // and is skipped along with all of its contents.
                if ((currentPath.Length - path.Length) > 150)
                {
                    // The over-deep directory was already listed when its parent was enumerated,
                    // so it is taken out again to keep it from being treated as a new folder.
                    if (existingDirectoryListRemove.Contains(currentPath))
                        existingDirectoryListRemove.Remove(currentPath);

                    if (!_reportedWatchPoints.Contains(watchPointId))
                    {
                        _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                            _xxx_xxxx_x____xx_x____.GetText(Decode("ÕúÕÞÕÜ§ç\u0096¶·\u0089\u0089\u0097®mHts_QXRY)%*8)*\n\u001F\u001CÔèáÙóÍÍ", "dL\u0004ã\u000B*\u000C"), 0, false),
                            _xxx_xxxx_x____xx_x____.GetText(Decode("", "æÑLS\u0082\u00956\u0088dL¼û©Ô"), new[]{
                                150.ToString(Decode("\u0001f", "pi;:µñ\u008E«Ôá"))}) + Decode("á", "\u0080\u0083-º1Q®") + currentPath);

                        _reportedWatchPoints.Add(watchPointId);
                    }

                    continue;
                }

                foreach (string file in Directory.EnumerateFiles(currentPath))
                {
                    var name = Path.GetFileName(file);
                    // Hidden, temporary and system-style names starting with '.', '~' or '$' are
                    // ignored, as are names ending with the decoded suffix.
                    if (string.IsNullOrEmpty(name) || name[0] == '.' || name[0] == '~' || name[0] == '$' || name.EndsWith(Decode("", "\u0082ô¢-1Æ-Ø\u009B\u0005ÂþÍ")))
                        continue;

                    existingFileListRemove.Add(file);
                }
                foreach (string folder in Directory.EnumerateDirectories(currentPath))
                {
                    // Dot-prefixed folders are neither recorded nor descended into.
                    if (Path.GetFileName(folder)[0] == '.')
                        continue;

                    existingDirectoryListRemove.Add(folder);

                    files.Enqueue(folder);
                }
            }


            double minPosition = 0;
            IEnumerable<_____xx_xx_xxx___xx_x> anyPersisted;
            bool anyPersistedIsNote;
            using (var databaseInterop = _dataConnectionManager._xxxxxx_x___xx_x__x_x(event_))
            {
                var persisted = databaseInterop._xx_____x__x___x_x__x(watchPointId);

                // New items get a position one below the smallest stored position. Positions 3 and
                // 5 give 2; with nothing stored, 0 becomes -1.
                if (persisted.Count > 0)
                    minPosition = persisted.Min(item => item.Position);

                // Only file, folder and note-free item types take part in the disk comparison; the
                // note check is kept separately for the note-folder rule below.
                anyPersisted = persisted.Where(item => item.Type == _xx___xxx____xxxxxxxxxxx.File || item.Type == _xx___xxx____xxxxxxxxxxx.Folder || item.Type == _xx___xxx____xxxxxxxxxxx.NonParentFile || item.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder);
                anyPersistedIsNote = persisted.Any(item => item.Type == _xx___xxx____xxxxxxxxxxx.Note);
            }
            minPosition--;

            var missing = new List<_____xx_xx_xxx___xx_x>();
            var removals = new List<_____xx_xx_xxx___xx_x>();
            var deviceChanges = new List<_____xx_xx_xxx___xx_x>();
            var modifications = new List<_____xx_xx_xxx___xx_x>();
            foreach (var persistedItem in anyPersisted)
            {
                string fullPath = dsc.__xx_xx_xx___x_x__x_xx_(persistedItem);
                // Comparison uses Unicode-normalized, lower-cased paths on both sides, so case and
                // composition differences still count as a match.
                string processPath = dsc.__xx_xx_xx___x_x__x_xx_(persistedItem).Normalize().ToLower();

                if (persistedItem.Type == _xx___xxx____xxxxxxxxxxx.File || persistedItem.Type == _xx___xxx____xxxxxxxxxxx.NonParentFile)
                {
                    // RemoveAll returning 0 means no file on disk matched this record, so it is
                    // missing; a match also consumes the disk entry.
                    if (existingFileListRemove.RemoveAll(existing => existing.Normalize().ToLower() == processPath) == 0)
                    {
                        missing.Add(persistedItem);
                    }
                    else if (event_.____xxxxx__x___x_______x)
                    {
                        DateTime? lastChange = persistedItem.FileModificationDateTime;
                        if (lastChange == null)
                        {
                            modifications.Add(persistedItem);
                        }
                        else
                        {
                            var fi = new FileInfo(fullPath);
                            DateTime fwt = fi.LastWriteTimeUtc;

                            // The stored time is non-null on this branch, so Value is safe. Only a
                            // write time more than one second later than the stored one, or a
                            // different length, counts as a change; an earlier write time alone
                            // does not.
                            TimeSpan? diff = fwt - persistedItem.FileModificationDateTime;
                            TimeSpan t = diff.Value;

                            if (t.TotalSeconds > 1
                                || fi.Length != persistedItem.DataLength)
                            {
                                modifications.Add(persistedItem);
                            }
                        }
                    }
                }
                else if (persistedItem.Type == _xx___xxx____xxxxxxxxxxx.Folder || persistedItem.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                {
                    if (existingDirectoryListRemove.RemoveAll(existing => existing.Normalize().ToLower() == processPath)
                        == 0)
                    {
                        missing.Add(persistedItem);
                    }
                }
            }

            // Every file still in the list has no stored record and becomes a candidate addition.
            foreach (var file in existingFileListRemove)
            {
                // Same 150-character rule as the walk, measured on the file path, and again
                // reported only once per watch point.
                if (file.Length - path.Length > 150 && !_reportedWatchPoints.Contains(watchPointId))
                {
                    _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                        _xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false),
                        _xxx_xxxx_x____xx_x____.GetText(Decode("'\u001B\u0002\u0018\u000C«ÊúöÄîÀÚÙ¡¹\u009C¸\u008D\u0082\u009D°\u0084gnw}mFV", "\u0086\u0090øRúã"), new[]{
                            150.ToString(Decode("ÿ\u0088", "\u0011ê@uG:\u0002ê"))}) + Decode("ú", "\u008C\u009AÒöaëG") + file);

                    _reportedWatchPoints.Add(watchPointId);
                }

                // Relative path below the root. A root of C:\w and a file C:\w\sub\a.txt give
                // sub\a.txt; because that differs from the bare name a.txt, the file is nested.
                var rs = file.Substring(path.Length + 1);

                var fi = new FileInfo(file);

                string leanPath = rs;

                var processType = _xx___xxx____xxxxxxxxxxx.File;

                string originalFilename = fi.Name;
                string correctName = __xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(fi.Name, false, true);

                if (fi.Name != rs)
                {
                    if (Path.DirectorySeparatorChar == '\\') // windows
                    {
                        // Nested paths are stored with forward slashes, so Windows separators are
                        // converted.
                        leanPath = leanPath.Replace('\\', '/');
                    }

                    processType = _xx___xxx____xxxxxxxxxxx.NonParentFile;

                    // Files under the special folder are skipped unless they are exactly its HTML
                    // note file and no note is stored yet; that one file becomes a Note with the
                    // folder prefix stripped.
                    if (leanPath.StartsWith(_x___xx_xxxx__x____xxx__.___x_x_xxx_x__xxx_xx_x + Decode("Ø", "\u001AÁ$÷\u0007I·¢C~²\u0090ù"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (anyPersistedIsNote || !leanPath.Equals(_x___xx_xxxx__x____xxx__.___x_x_xxx_x__xxx_xx_x + Decode("î", "´A\u007FL&.") + _x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.Html), StringComparison.InvariantCultureIgnoreCase))
                            continue;

                        processType = _xx___xxx____xxxxxxxxxxx.Note;
                        leanPath = _x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.Html);
                    }
                }
                else if (correctName != fi.Name)
                {
                    string renamedPath = leanPath.Replace(fi.Name, correctName);
                    string cur = System.IO.Path.Combine(path, leanPath);
                    string new_ = System.IO.Path.Combine(path, renamedPath);

                    Logger._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("*ê¬òìÎÁË\u0096Èª¸³¿\u0085Ç\u008D\u009D\u009DvjqmEU]\u0015U-j713\u0003\u0003\u0015\u0016ç¥°ÃöÀîÁÛ¨¦ï¡´\u0088\u0087Ò\u0098u|j{mP\u000BFV`*!#9C\u000C\u0018\u0014\u001A¦ª", "\u0085\u0094gük,N¯¨") + cur + Decode("HV\të«µ", "û\u0097Ú\u0001ò") + new_ + Decode(";\r", "")));

                    try
                    {
                        File.Move(cur, new_);
                        continue;
                    }
                    catch (IOException)
                    {
                        Logger.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "") + cur + Decode("ûÃ\u009E\u009EØ'", "\u0015ø¨&T") + new_ + Decode("\u008F\u0081", "XgÜ\u000Cqu¢\u001F\u0003`H2n")));
                        continue;
                    }
                    finally
                    {
                        // Runs after both the successful move and the IOException path, so the
                        // warning naming the corrected file appears either way.
                        _userInterface.____xxx__x_x____x_x_xxxx(_x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______(_xxx_xxxx_x____xx_x____.GetText(Decode("ÖøÔÆçÛÈ¦\u00AD£±«\u009FÃµ\u008DlcuMqULR^\u0001!1%?\u0006\u0018\u0016\u0008ò", "Æïûß4¨T"), new string[] { correctName }), _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Warning, ___x__xxx__xx___x_x_x.None));
                    }
                }

                // New item records carry the event's identifier, the watch point, the source type,
                // the original name, the slash-separated relative path, size, UTC write time, type
                // and the computed position.
                var deviceChange = new _____xx_xx_xxx___xx_x(
                    event_._____x____x_x_xx__x__xx,
                    watchPointId,
                    sourceType,
                    originalFilename,
                    leanPath,
                    fi.Length,
                    fi.LastWriteTimeUtc,
                    processType,
                    minPosition);

                if (processType == _xx___xxx____xxxxxxxxxxx.Note)
                {
                    deviceChange.NoteType = __xx___xxxx__xx_x___xx__.External;
                }

                deviceChanges.Add(deviceChange);
            }

            // Remaining directories become folder additions, except the special folder itself;
            // folders carry a zero length and no write time.
            foreach (var directory in existingDirectoryListRemove)
            {
                var rs = directory.Substring(path.Length + 1);
                if (!rs.Equals(_x___xx_xxxx__x____xxx__.___x_x_xxx_x__xxx_xx_x, StringComparison.InvariantCultureIgnoreCase))
                {
                    var di = new DirectoryInfo(directory);

                    var processName = rs;

                    _xx___xxx____xxxxxxxxxxx processType;


                    // A name equal to the relative path means a direct child of the root; anything
                    // deeper is a NonParentFolder with slash separators.
                    if (di.Name == rs)
                    {
                        processType = _xx___xxx____xxxxxxxxxxx.Folder;
                    }
                    else
                    {
                        processType = _xx___xxx____xxxxxxxxxxx.NonParentFolder;

                        if (Path.DirectorySeparatorChar == '\\') // windows
                        {
                            processName = processName.Replace('\\', '/');
                        }
                    }

                    deviceChanges.Add(new _____xx_xx_xxx___xx_x(
                            event_._____x____x_x_xx__x__xx,
                            watchPointId,
                            sourceType,
                            di.Name,
                            processName,
                            0,
                            null,
                            processType,
                            minPosition));
                }
            }

            // An unknown source type is resolved before anything is written: the first successful
            // device-logic check gives Baseline, the second FromDriveIdentifier.
            if (deviceChanges.Count > 0 && sourceType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Unknown)
            {
                _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x scanResult;
                if (_deviceLogic.____xxxxx_xx_xxx_x_xxx__(event_, watchPointId)._x_x_xxxxx______xxxx____())
                {
                    scanResult = _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Baseline;
                }
                else if (_deviceLogic.___x__x___xx__x_x__xxx_(event_, watchPointId)._x_x_xxxxx______xxxx____())
                {
                    scanResult = _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.FromDriveIdentifier;
                }
                else
                {
                    // When neither check succeeds, the whole change is abandoned after logging the
                    // count and the first item, so removals and modifications found in this pass
                    // are also dropped.
                    Logger._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        Decode("ºn}cr=JDF\u0019,(-4(\u0006J\u0010X\u000BîâáüÊÝ\u0090ØÌå\u00A0º´\u008AÈ\u0098\u009F\u0089m,z~\u0001S\u001FK\u0013d*&-\u0001\u0004\u0006\u0018\u0019íþâÌðçÉÐ\u0095\u0081¦¥¹ªßÌ\u0088Ë\u007F'0QwW_G\u001A <;7>\u000C\u0006\u0017\u0017ô½®î¯Þ\u008Añ\u0098Äô°ú", ""),
                        watchPointId,
                        deviceChanges.Count,
                        deviceChanges[0].Location,
                        deviceChanges[0].Name));

                    return;
                }

                foreach (var t in deviceChanges)
                {
                    t.SourceType = scanResult;
                }
            }

            lock (_syncRoot)
            {
                // Drops missing entries that sit inside a missing folder, so only the outermost
                // folder is handled.
                RemoveNestedChanges(dsc, missing);

                foreach (var deviceChange in missing)
                {
                    var knownPath = dsc.__xx_xx_xx___x_x__x_xx_(deviceChange).Normalize().ToLower();
                    // A missing item whose path was registered in advance becomes a removal, and
                    // its registration is used up.
                    if (_expectedPaths.Contains(knownPath))
                    {
                        _expectedPaths.Remove(knownPath);

                        removals.Add(deviceChange);
                    }
                    else if (deviceChange.Type == _xx___xxx____xxxxxxxxxxx.Folder || deviceChange.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                    {
                        // Unregistered missing folders are removed only if created within the last
                        // minute; other unregistered missing items are left as they are.
                        var zz = DateTime.UtcNow - deviceChange.CreationDateTime;
                        if (zz.TotalMinutes < 1)
                        {
                            removals.Add(deviceChange);
                        }
                    }
                }
            }

            // Nothing to apply, so the writable session is never opened.
            if (removals.Count == 0 && deviceChanges.Count == 0 && modifications.Count == 0)
            {
                return;
            }

            using (var databaseInterop = _sessionFactory._x____x_x_x_xxxx__x__xx(event_))
            {
                foreach (var removal in removals)
                {
                    // Removals whose deletion does not succeed are skipped without notifying the
                    // client or the user.
                    if (!_deviceLogic._x_x__xx__xxx____x___xxx(databaseInterop, removal.Id, false).____xxxx_x___xxx_x__xxxx())
                        continue;

                    _clientLogic.__xxxxx____xx_x___xx_xx_(event_._x__x___xx_x_x__x__xx__, event_._____x____x_x_xx__x__xx, removal.Id);

                    var knownPath = dsc.__xx_xx_xx___x_x__x_xx_(removal);

                    _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                        _xxx_xxxx_x____xx_x____.GetText(Decode("kHGH#.5y\u000B\u000B\r\u0006\u000EéçýÿçÁÏôÐ¬¢\u008A°°\u0086\u009E\u0094", "'ì\u0099x[£"), 0, false),
                        _xxx_xxxx_x____xx_x____.GetText(Decode("^\u007FR[NQXj\u001E<8\u0015\u0013\u0006\u001A\u000EêðôüÙÏÁÑÿ§¥µ£»", "g/]\u001FZ¯ÑÈiÉ\u0001"), 1, new string[] { knownPath }));
                }

                // With the event flag off, new files are not stored: each is moved to the desktop
                // and the UI is signalled once afterwards.
                if (!event_.___x_xxxx__x_xxx_xx__xx_ && deviceChanges.Count > 0)
                {
                    foreach (var deviceChange in deviceChanges)
                    {
                        var knownPath = dsc.__xx_xx_xx___x_x__x_xx_(deviceChange);
                        if (deviceChange.Type == _xx___xxx____xxxxxxxxxxx.File || deviceChange.Type == _xx___xxx____xxxxxxxxxxx.NonParentFile)
                        {
                            MoveFileToDesktop(knownPath);
                        }
                        else if (deviceChange.Type == _xx___xxx____xxxxxxxxxxx.Folder || deviceChange.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                        {
                            MoveDirectoryToDesktop(knownPath);
                        }
                    }

                    _userInterface._x_x__xxxxx____x___x___x(_x_xx___x_xxxx___x__x__x.AttachmentTrackLoad);
                }
                else
                {
                    foreach (var deviceChange in deviceChanges)
                    {
                        // Each new item is stored individually; success shows a message and then
                        // moves the on-disk item to the desktop.
                        var result = _deviceLogic._x_xxxx__xxxxx_xx_x__x_(databaseInterop, deviceChange, false, null, true, "");
                        if (result.____xxxx_x___xxx_x__xxxx())
                        {
                            var knownPath = dsc.__xx_xx_xx___x_x__x_xx_(deviceChange);

                            _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                                _xxx_xxxx_x____xx_x____.GetText(Decode("aVI2)(3s1\u0005\u0013\u000CôïáçõÙÏÕþÖª¨\u0097³\u0083\u0087\u0097\u0092", ""), 0, false),
                                _xxx_xxxx_x____xx_x____.GetText(Decode("kHGH#.5y\u000B\u000B\r\u0006\u000EéçýÿçÁÏôÐ¬¢\u008D½½\u008D\u008D\u0094", "N¸RÌ\u0014MX\u0085Þ0"), 1, new string[] { knownPath }));

                            if (deviceChange.Type == _xx___xxx____xxxxxxxxxxx.File || deviceChange.Type == _xx___xxx____xxxxxxxxxxx.NonParentFile)
                            {
                                MoveFileToDesktop(knownPath);
                            }
                            else if (deviceChange.Type == _xx___xxx____xxxxxxxxxxx.Folder || deviceChange.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                            {
                                MoveDirectoryToDesktop(knownPath);
                            }
                        }
                        else if (result.__x_xxx_xx_xxx__xxxx__x_())
                        {
                            var knownShortPath = dsc.__xx_xx_xx___x_x__x_xx_(deviceChange);
                            // For the second kind of failed result, a name longer than 150
                            // characters prompts the user, and choosing the first option truncates
                            // it.
                            if (deviceChange.Name.Length > 150)
                            {
                                string[] errors = new string[]
                                {
                                    _xxx_xxxx_x____xx_x____.GetText(Decode("", "0$*&p1a\u0010ý¡^\u0084"), 0, false),
                                    _xxx_xxxx_x____xx_x____.GetText(Decode("", "ýÆKz\u0008¬jGg[pÛ"), 0, false)
                                };
                                string title = _xxx_xxxx_x____xx_x____.GetText(Decode("ÑÆÙÂÙØ£ã\u0092º\u008B\u0085\u0095\u0093ªiLp\u007Fc]DV]-!64\u0015&\u000E\u001B\u0018ÐäýÕÏÉÉ", ""), 0, false);
                                string message = _xxx_xxxx_x____xx_x____.GetText(
                                    Decode("nOBK^!(z\u001D\u0003\0\u001C\u0012\u001AÑãÒþÅéÛÂÜ§£¿¼\u008E\u0093\u00A0\u0094\u0091a_}vlH@R", "|\u0092ÏDöç"),
                                    1,
                                    new string[] { deviceChange.Name, 150.ToString(Decode("n\u0017", "")) });
                                if (_userInterface.__xxx_xx_x___x_xx__xx(title, message, errors) == errors[0])
                                {
                                    var extension = System.IO.Path.GetExtension(knownShortPath);
                                    var dir = System.IO.Path.GetDirectoryName(knownShortPath);
                                    string finalName;
                                    // Truncation keeps the extension. A 160-character name ending
                                    // in ".txt" keeps its first 146 characters plus ".txt", giving
                                    // exactly 150.
                                    if (extension != null && extension.Length > 0)
                                        finalName = deviceChange.Name.Substring(0, 150 - extension.Length) + extension;
                                    else
                                        finalName = deviceChange.Name.Substring(0, 150);
                                    var fn = System.IO.Path.Combine(dir, finalName);
                                    if (File.Exists(knownShortPath))
                                        File.Move(knownShortPath, fn);
                                    else if (Directory.Exists(knownShortPath))
                                        Directory.Move(knownShortPath, fn);
                                }
                            }
                            else
                            {
                                // Other failures are logged and shown with the first error from
                                // the result.
                                Logger.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "§dÜñÞk%=¨y¦") + knownShortPath + Decode("l(\u0006\tíûª·", "\u0012óV\n±\u0087") + result.Errors[0]));
                                _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                                    _xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false),
                                    _xxx_xxxx_x____xx_x____.GetText(Decode("eJEN%,7w&\u0006\u0007\u0019\u0019çÞþÙûÂìÀÏ£ª¸º»\u008B\u0098", "Úú\u008BÆ®<×"), 1, new string[] { deviceChange.Name, result.Errors[0] }));
                            }
                        }
                    }

                }

                foreach (var modification in modifications)
                {
                    var knownPath = dsc.__xx_xx_xx___x_x__x_xx_(modification);
                    var fi = new FileInfo(knownPath);

                    // A successful update notifies the client and moves the file to the desktop; a
                    // non-null new location is then written back to the record.
                    if (_deviceLogic.____x_xx_xxxxxx_x__xxxx_(databaseInterop, modification.Id, fi.LastWriteTimeUtc, fi.Length).____xxxx_x___xxx_x__xxxx())
                    {
                        _clientLogic.__xxxxx____xx_x___xx_xx_(event_._x__x___xx_x_x__x__xx__, event_._____x____x_x_xx__x__xx, modification.Id);

                        string movedPath = null;
                        if (modification.Type == _xx___xxx____xxxxxxxxxxx.File || modification.Type == _xx___xxx____xxxxxxxxxxx.NonParentFile)
                        {
                            movedPath = MoveFileToDesktop(knownPath);
                        }
                        else if (modification.Type == _xx___xxx____xxxxxxxxxxx.Folder || modification.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                        {
                            movedPath = MoveDirectoryToDesktop(knownPath);
                        }

                        if (movedPath != null)
                        {
                            _deviceLogic.____xxx_x_____x_xx_x_xxx(databaseInterop, modification.Id, movedPath);
                        }

                        _userInterface._x_xx_xxx__x__x_xxxxxxxx(
                            _xxx_xxxx_x____xx_x____.GetText(Decode("¼\u009Dstory\r\u007F_YJ2%;)\u000B\u0013\u0015\u00138ìàöÙÉÉÁÑØ", ""), 0, false),
                            _xxx_xxxx_x____xx_x____.GetText(Decode("", "³WVx²Ã\\Û"), 1, new string[] { knownPath }));
                    }
                    else
                    {
                        // When the update does not succeed, files with an extension in the device
                        // logic's static set are passed to the graphics manager and then to the
                        // static handler.
                        var ext = System.IO.Path.GetExtension(knownPath).ToLower();
                        if (_x_x_x_x___xx_____xxxxx._______x________x__x__x_.Contains(ext))
                        {
                            if (modification.Type == _xx___xxx____xxxxxxxxxxx.File || modification.Type == _xx___xxx____xxxxxxxxxxx.AttachmentFile)
                            {
                                _graphicsManager._x_____xxx____xxx___x_x_._xxx__xx___x_x__xxxx_x(knownPath);

                                Ixlerio.___xxx________xx_xxx___.____x_x___xx_x_x____xxx_.__xx_xxx_xx_xx_x_xx_x.___xxx__x__xxxxxxx__x__x(knownPath, null);
                            }
                        }
                    }
                }
                // Final call on the writable session after all removals, additions and updates,
                // made before the session is disposed.
                databaseInterop._xxxx_xxxxx_xx_x__xx__();
            }
        }

        /// <summary>
        /// Removes from changes every entry whose path lies inside a folder entry in the same list;
        /// with zero or one entry there is nothing to nest.
        /// </summary>
        private void RemoveNestedChanges(_xxxx_x_x_xxx__x__xxxx__ resolver, List<_____xx_xx_xxx___xx_x> changes)
        {
            if (changes.Count <= 1)
            {
                return;
            }

            var validated = new List<Tuple<string, _____xx_xx_xxx___xx_x>>();

            var removeExisting = new List<_____xx_xx_xxx___xx_x>();
            foreach (var change in changes)
            {
                var lowerPath = resolver.__xx_xx_xx___x_x__x_xx_(change).Normalize().ToLower();
                // A trailing separator is appended so that a folder prefix only matches whole path
                // segments. Folder c:\a\ covers c:\a\b.txt\ but not c:\ab\.
                validated.Add(new Tuple<string, _____xx_xx_xxx___xx_x>(lowerPath + Path.DirectorySeparatorChar, change));
            }

            // After sorting, the contents of a folder follow it directly, so one forward scan
            // finds them all.
            validated.Sort((left, right) => left.Item1.CompareTo(right.Item1));
            for (int i = 0; i < validated.Count; i++)
            {
                if (validated[i].Item2.Type == _xx___xxx____xxxxxxxxxxx.Folder || validated[i].Item2.Type == _xx___xxx____xxxxxxxxxxx.NonParentFolder)
                {
                    var parent = validated[i];
                    int j = i + 1;
                    for (; j < validated.Count; j++)
                    {
                        if (!validated[j].Item1.StartsWith(parent.Item1))
                            break;

                        removeExisting.Add(validated[j].Item2);
                    }

                    // Resumes the outer loop at the first entry outside the folder, so nested
                    // entries are never checked as parents themselves.
                    i = j - 1;
                }
            }

            changes.RemoveAll(change => removeExisting.Contains(change));

        }

        /// <summary>
        /// Each character is XORed with a value derived from the first four key characters plus
        /// seven times its index, taken modulo 255. If those four characters sum to 300, index 0
        /// uses 45 and index 1 uses 52. Applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char s = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] d = text.ToCharArray();
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (char) (d[i] ^ (s + (i * 7))%255);
            }
            return new string(d);
        }

        /// <summary>
        /// Registers a path expected to disappear, so that its later absence from disk is treated
        /// as a removal rather than ignored; the path is stored in the same normalized, lower-case
        /// form used for comparison.
        /// </summary>
        internal void _xx_x_xx_x_xx___xx__xxx_(string path)
        {
            lock (_syncRoot)
            {
                _expectedPaths.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Moves a file into the user's desktop folder and returns the new path. An existing file
        /// with that name triggers the name helper first. If the move fails, the error is shown and
        /// null is returned, so the caller skips recording a new location.
        /// </summary>
        private string MoveFileToDesktop(string sourcePath)
        {
            var name = System.IO.Path.GetFileName(sourcePath);
            var fn = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), name);
            if (System.IO.File.Exists(fn))
            {
                fn = __xx___xxxx__xx____xx_.__x___xxxx_x_x_x____x__x(fn);
            }

            try
            {
                File.Move(sourcePath, fn);
                return fn;
            }
            catch (Exception ex)
            {
                _userInterface._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(Decode("pN1%#v\u001B\u0003\u001E\u001F\u000FíùÇå÷ÑÉöÈ³§½", ">&\u000EÂ49_\u008CÁ]'×"), 0, false), ex.Message);
                return null;
            }
        }

        private string MoveDirectoryToDesktop(string sourcePath)
        {
            return null;
        }
    }
}
