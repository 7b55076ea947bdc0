/*
 * Reconciles a thought's folder on disk with the attachment records stored for that thought.
 * VerifyDirectory posts a request to a KeyedDebouncer, whose callback OnVerificationDue runs
 * VerifyThoughtDirectory and logs any exception it throws. That method walks the folder
 * breadth-first and matches what it finds against the stored internal and nested attachments. It
 * sorts the results into missing, deleted, new and modified lists, then applies them in one
 * session that is saved at the end. RegisterExpectedDeletion and the verification share the
 * expectedDeletions set under syncRoot, so a path registered before a verification runs lets its
 * missing attachment be deleted from the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Data;
using WelreLio.Data.Commands;
using WelreLio.Data.Connections;
using WelreLio.Data.FilePaths;
using WelreLio.Data.Model;
using WelreLio.Graphics;

namespace WelreLio.Client.Attachments;

/// <summary>
/// Verifies one thought or link folder per request; the collaborators are only held, and all work
/// happens when the debouncer calls back.
/// </summary>
public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
{
    /// <summary>
    /// Limit in characters on a path measured relative to the thought folder, taken as full length
    /// minus folder length, so the separator after the folder counts. Example: folder length 6 and
    /// entry length 160 gives 154, which is over the limit. The same number also caps attachment
    /// names when the user is offered a shorter name.
    /// </summary>
    private const int MaxRelativePathLength = 150;

    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("ÈËÏóÊÞ¯£ú\u0098\u008E\u0080\u0095\u0099\u008A(L`oCJXZ[+8\05\u0014\u001A\u000C\u00139íù÷úÔÈÜÌê¦¸¸¾¶\u0083\u009F", ""));

    private readonly IBrainDataConnectionManager dataConnectionManager;
    private readonly IBrainFilePathResolverFactory filePathResolverFactory;
    private readonly IBrainSessionFactory sessionFactory;
    private readonly BrainCommands brainCommands;
    private readonly IClientLogic clientLogic;
    private readonly IUserInteraction userInteraction;
    private readonly IGraphicsManager graphicsManager;
    private readonly KeyedDebouncer<Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>> verificationQueue;

    /// <summary>
    /// Guards expectedDeletions, which is filled by RegisterExpectedDeletion and read and emptied
    /// during verification.
    /// </summary>
    private object syncRoot = new object();
    /// <summary>
    /// Holds paths in the same normalized, lowercased form that verification computes for missing
    /// attachments, so the two can match.
    /// </summary>
    private HashSet<string> expectedDeletions = new HashSet<string>();
    /// <summary>
    /// Thoughts that have already been shown the long-path message. Nothing in this class removes
    /// entries, so each thought is warned at most once for the life of this instance.
    /// </summary>
    private HashSet<Guid> longPathWarnings = new HashSet<Guid>();

    public AttachmentSourceDirectoryVerifier(
        IBrainDataConnectionManager dataConnectionManager,
        IBrainFilePathResolverFactory filePathResolverFactory,
        IBrainSessionFactory sessionFactory,
        BrainCommands brainCommands,
        IClientLogic clientLogic,
        IUserInteraction userInteraction,
        IGraphicsManager graphicsManager)
    {
        this.dataConnectionManager = dataConnectionManager;
        this.filePathResolverFactory = filePathResolverFactory;
        this.sessionFactory = sessionFactory;
        this.brainCommands = brainCommands;
        this.clientLogic = clientLogic;
        this.userInteraction = userInteraction;
        this.graphicsManager = graphicsManager;
        // OnVerificationDue is the callback that receives each posted request tuple.
        verificationQueue = new KeyedDebouncer<Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>>(1000, OnVerificationDue, false);
    }

    public void VerifyDirectory(Guid thoughtId, Attachment.AttachmentSourceType sourceType, BrainInfo brain)
    {
        // The key joins the connection id and thought id, so repeated requests for the same
        // thought in the same brain share one key.
        var key = brain.ConnectionId.ToString() + thoughtId.ToString();
        verificationQueue.Post(key, new Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo>(thoughtId, sourceType, brain));
    }

    internal void RegisterExpectedDeletion(string path)
    {
        lock (syncRoot)
        {
            // Unicode normalization plus lowercasing makes later lookups ignore case and composed
            // or decomposed forms. Adding a path twice keeps a single entry, which one
            // verification then consumes.
            expectedDeletions.Add(path.Normalize().ToLower());
        }
    }

    private void OnVerificationDue(Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo> request)
    {
        // Every exception is caught here, so a failure during verification is only logged and does
        // not escape into the debouncer.
        try
        {
            VerifyThoughtDirectory(request);
        }
        catch (Exception ex)
        {
            Log.Write(LogMessage.Format(string.Concat(Unscramble("", ""), $"{ex}"), Array.Empty<object>()), 74);
        }
    }

    private void VerifyThoughtDirectory(Tuple<Guid, Attachment.AttachmentSourceType, BrainInfo> request)
    {
        var thoughtId = request.Item1;
        var sourceType = request.Item2;
        var brain = request.Item3;
        var resolver = filePathResolverFactory.Create(brain);

        string thoughtDirectory;
        try
        {
            // If the resolver cannot produce a folder, the request is dropped without logging or
            // any change.
            thoughtDirectory = resolver.GetThoughtDirectory(thoughtId);
        }
        catch (Exception)
        {
            return;
        }

        var files = new List<string>();
        var directories = new List<string>();
        var pending = new Queue<string>();

        // When the folder does not exist, nothing is enqueued and both disk lists stay empty.
        // Every stored local attachment then counts as missing.
        if (Directory.Exists(thoughtDirectory))
        {
            pending.Enqueue(thoughtDirectory);
        }

        // Breadth-first walk. Each subfolder that is kept is recorded in directories and also
        // queued, so its own contents are scanned later.
        while (pending.Count > 0)
        {
            var directory = pending.Dequeue();

            // A folder over the relative-length limit is dropped from directories, so it never
            // becomes a new attachment, and its files and subfolders are never scanned. Stored
            // attachments inside it will therefore show up as missing.
            if (directory.Length - thoughtDirectory.Length > MaxRelativePathLength)
            {
                // Only a subfolder reached through the walk can be in directories; the thought
                // folder itself never is.
                if (directories.Contains(directory))
                {
                    directories.Remove(directory);
                }

                if (!longPathWarnings.Contains(thoughtId))
                {
                    var title = Localizer.Get(Unscramble("", "\n®@MCürù}.ÏN§\u008EJ"), 0, false);
                    var text = Unscramble("", "Ò\u0092dÏKq6");
                    var arguments = new[] { MaxRelativePathLength.ToString(Unscramble("~\u0007", "½¢·\u0018åýê\u009FÛ»")) };
                    userInteraction.ShowMessage(title, Localizer.Get(text, arguments) + Unscramble("É", "") + directory);
                    longPathWarnings.Add(thoughtId);
                }

                continue;
            }

            foreach (var file in Directory.EnumerateFiles(directory))
            {
                var fileName = Path.GetFileName(file);
                // Files whose names start with '.', '~' or '$', or end with the suffix produced by
                // Unscramble, are left out and so never become attachments.
                if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith(Unscramble("´èÏÁÙÏ¡", "")))
                {
                    files.Add(file);
                }
            }

            foreach (var subdirectory in Directory.EnumerateDirectories(directory))
            {
                // Subfolders whose names start with '.' are neither recorded nor walked, so their
                // whole subtree is ignored.
                if (Path.GetFileName(subdirectory)[0] != '.')
                {
                    directories.Add(subdirectory);
                    pending.Enqueue(subdirectory);
                }
            }
        }

        // New attachments get a position one below the smallest existing position, so they sort
        // first. Example: existing positions 2.5 and 4 give 1.5. With no attachments the value is
        // 0 - 1 = -1.
        var position = 0d;
        IEnumerable<Attachment> localAttachments;
        bool hasNote;

        using (var connection = dataConnectionManager.OpenConnection(brain))
        {
            var attachments = connection.GetAttachments(thoughtId);
            if (attachments.Count > 0)
            {
                position = attachments.Min(x => x.Position);
            }

            // The filter is lazy but runs over a collection that was already loaded and counted,
            // so enumerating it after the connection is disposed is fine. Only attachments stored
            // inside the thought folder are compared against the disk.
            localAttachments = attachments.Where(x =>
                x.Type == AttachmentType.InternalFile ||
                x.Type == AttachmentType.InternalDirectory ||
                x.Type == AttachmentType.NestedFile ||
                x.Type == AttachmentType.NestedDirectory);

            // Recorded so that a markdown file in the notes folder becomes a Note only when the
            // thought has no note yet.
            hasNote = attachments.Any(x => x.Type == AttachmentType.Note);
        }

        position--;

        var missingAttachments = new List<Attachment>();
        var deletedAttachments = new List<Attachment>();
        var newAttachments = new List<Attachment>();
        var modifiedAttachments = new List<Attachment>();

        // Each stored attachment that is found on disk is removed from the files or directories
        // list. Whatever is left afterwards is treated as new.
        foreach (var attachment in localAttachments)
        {
            var path = resolver.GetAttachmentPath(attachment);
            var normalizedPath = resolver.GetAttachmentPath(attachment).Normalize().ToLower();

            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.NestedFile)
            {
                // RemoveAll compares the same normalized lowercase form as the stored path and
                // removes every match. A count of zero means the file is not on disk.
                if (files.RemoveAll(x => x.Normalize().ToLower() == normalizedPath) == 0)
                {
                    missingAttachments.Add(attachment);
                }
                else if (brain.TrackFileModifications)
                {
                    // With no stored modification time, the file is always queued so that its
                    // current time and size get recorded.
                    if (!attachment.FileModificationDateTime.HasValue)
                    {
                        modifiedAttachments.Add(attachment);
                    }
                    else
                    {
                        var fileInfo = new FileInfo(path);
                        var difference = fileInfo.LastWriteTimeUtc - attachment.FileModificationDateTime.Value;
                        // Only a disk time more than one second after the stored time counts, or
                        // any change in size. Example: stored 10:00:00 and disk 10:00:01.5 gives
                        // 1.5 s, so the file is modified; disk 09:59:00 gives -60 s, so it is
                        // flagged only if its length changed.
                        if (difference.TotalSeconds > 1d || fileInfo.Length != attachment.DataLength)
                        {
                            modifiedAttachments.Add(attachment);
                        }
                    }
                }
            }
            else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NestedDirectory)
            {
                if (directories.RemoveAll(x => x.Normalize().ToLower() == normalizedPath) == 0)
                {
                    missingAttachments.Add(attachment);
                }
            }
        }

        // Every file that no stored attachment claimed is a candidate new attachment.
        foreach (var file in files)
        {
            // A file can pass the folder check yet still go over the limit with its own name. It
            // is warned about, at most once per thought, but still processed.
            if (file.Length - thoughtDirectory.Length > MaxRelativePathLength && !longPathWarnings.Contains(thoughtId))
            {
                var title = Localizer.Get(Unscramble("\u0089®¡ª\u0081\u0080\u008BÛºeb~|DsAtX'\u000B%,>\u0005\u0005\u0019\u001EìýÞöóÀøÜÕ\u008D§¡±", "GLîB>Ü´¨ä*UÒt"), 0, false);
                var text = Unscramble("aY@V2i\u0008<0\u0006,\u001E\u0014\u001BãÿÚúÏÌÃòÆ¦©¶¾¬\u0089\u0097", "m»O«®\u0004\u009E");
                var arguments = new[] { MaxRelativePathLength.ToString(Unscramble("¶0", "Åø\u000C.z\u001E1<h\u0094")) };
                userInteraction.ShowMessage(title, Localizer.Get(text, arguments) + Unscramble("_", "Q®päf\t¼") + file);
                longPathWarnings.Add(thoughtId);
            }

            // The + 1 skips the separator after the folder. Example: folder "C:\B\T" and file
            // "C:\B\T\a\b.txt" give "a\b.txt".
            var relativePath = file.Substring(thoughtDirectory.Length + 1);
            var fileInfo = new FileInfo(file);
            var location = relativePath;
            var type = AttachmentType.InternalFile;
            var name = fileInfo.Name;
            var validName = FileNameHelper.MakeValidFileName(fileInfo.Name, false, true);

            // A relative path that differs from the bare name means the file sits in a subfolder,
            // so it becomes a nested file. On Windows its location is stored with '/' separators.
            if (fileInfo.Name != relativePath)
            {
                if (Path.DirectorySeparatorChar == '\\')
                {
                    location = location.Replace('\\', '/');
                }

                type = AttachmentType.NestedFile;

                // Inside the notes folder, only the markdown note file is kept, and only when the
                // thought has no note; every other file there is skipped. The kept file becomes a
                // Note whose location is just the note file name.
                if (location.StartsWith(BrainPaths.NotesFolderName + Unscramble("\n", "u£\u0015öÖ-j\u0005"), StringComparison.InvariantCultureIgnoreCase))
                {
                    if (hasNote || !location.Equals(BrainPaths.NotesFolderName + Unscramble("}", "`j(_y§ä") + BrainPaths.GetNoteFileName(NoteType.Markdown), StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    type = AttachmentType.Note;
                    location = BrainPaths.GetNoteFileName(NoteType.Markdown);
                }
            }
            else if (validName != fileInfo.Name)
            {
                // This branch handles only a file directly in the thought folder, where location
                // equals the name, so the replacement yields exactly validName.
                var renamedLocation = location.Replace(fileInfo.Name, validName);
                var sourcePath = Path.Combine(thoughtDirectory, location);
                var targetPath = Path.Combine(thoughtDirectory, renamedLocation);

                Log.Write(LogMessage.Format(Unscramble("", "èã×\tQó¸á\u0019D") + sourcePath + Unscramble("R\\÷å±¿", "]õÒOß\u0082Jsg°") + targetPath + Unscramble("èø", "=\u0013û\u0083dø"), Array.Empty<object>()), 251);

                // After a rename, or a failed rename with an IOException, the file is not recorded
                // in this pass. The finally block shows the notification either way. Any other
                // exception still runs the finally block and then reaches the log in
                // OnVerificationDue.
                try
                {
                    File.Move(sourcePath, targetPath);
                    continue;
                }
                catch (IOException)
                {
                    Log.Error(LogMessage.Format(Unscramble("\u0013=\n\u0006\u0014\u001C_òâ´öÍßÕ\u0097Ø¬\u00A0¶úÆ", ";½\u0005W's3") + sourcePath + Unscramble("¹\u0085ØÜ\u009Aæ", "\u0010\u0006+]ø\u000BM") + targetPath + Unscramble("Zª", "YôcËJÉ\r1Ív"), Array.Empty<object>()), 255);
                    continue;
                }
                finally
                {
                    userInteraction.ShowNotification(Notification.Create(Localizer.Get(Unscramble("", "\u0006AÑ0÷;` "), new[] { validName }), NotificationKind.Information, NotificationPriority.Normal));
                }
            }

            // The new record takes its size and UTC write time from disk and uses the shared
            // position computed above.
            var newAttachment = new Attachment(brain.BrainId, thoughtId, sourceType, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, position);
            if (type == AttachmentType.Note)
            {
                // A note found on disk is recorded with the Standard note type, even though its
                // file was matched by the markdown note name.
                newAttachment.NoteType = NoteType.Standard;
            }

            newAttachments.Add(newAttachment);
        }

        // Leftover folders become attachments with length 0 and no modification time.
        foreach (var directory in directories)
        {
            var relativePath = directory.Substring(thoughtDirectory.Length + 1);
            // The notes folder itself is never turned into a folder attachment.
            if (relativePath.Equals(BrainPaths.NotesFolderName, StringComparison.InvariantCultureIgnoreCase))
            {
                continue;
            }

            var directoryInfo = new DirectoryInfo(directory);
            var location = relativePath;
            AttachmentType type;

            // The same test as for files: a bare name means a top-level internal folder; otherwise
            // it is a nested folder with '/' separators.
            if (directoryInfo.Name == relativePath)
            {
                type = AttachmentType.InternalDirectory;
            }
            else
            {
                type = AttachmentType.NestedDirectory;
                if (Path.DirectorySeparatorChar == '\\')
                {
                    location = location.Replace('\\', '/');
                }
            }

            newAttachments.Add(new Attachment(brain.BrainId, thoughtId, sourceType, directoryInfo.Name, location, 0L, null, type, position));
        }

        // An Unknown source type is resolved by looking the id up first as a thought, then as a
        // link. If neither lookup succeeds, the whole verification stops, and no deletions or
        // modifications are applied either.
        if (newAttachments.Count > 0 && sourceType == Attachment.AttachmentSourceType.Unknown)
        {
            Attachment.AttachmentSourceType resolvedSourceType;

            if (brainCommands.GetThought(brain, thoughtId).Succeeded())
            {
                resolvedSourceType = Attachment.AttachmentSourceType.Thought;
            }
            else if (brainCommands.GetLink(brain, thoughtId).Succeeded())
            {
                resolvedSourceType = Attachment.AttachmentSourceType.Link;
            }
            else
            {
                Log.Write(LogMessage.Format(Unscramble("çÄÇÕ¤ç\u00A0º¨Ã\u0086\u009E\u009Bask5}\u0003^YWJ!% {\r\u001BP\u001B\u0017ëç³íÈÜÇ\u0096Ô\u00A0ë©é\u009DÉÎ\u0094\u0088pjqqMB@AO\u0017%\u0010<;H.\u001B\u000Eìýª·å\u0094Ñ\u009D\u009A\u0087¡½¥©Ä\u008A\u0086\u008D`kg{xJ_\u0008\u0019;t3u\u001CC\u0011C\u0005Q", "\u000Ba0\u0008,üs=-\u001BÄ\u00ADÕ\u0019@Ï"), new object[] { thoughtId, newAttachments.Count, newAttachments[0].Location, newAttachments[0].Name }), 320);
                return;
            }

            foreach (var attachment in newAttachments)
            {
                attachment.SourceType = resolvedSourceType;
            }
        }

        lock (syncRoot)
        {
            // Drops missing entries that lie inside a missing folder, so only the outermost folder
            // is considered.
            RemoveNestedAttachments(resolver, missingAttachments);

            foreach (var attachment in missingAttachments)
            {
                var normalizedPath = resolver.GetAttachmentPath(attachment).Normalize().ToLower();
                // An expected deletion is used up by one match. Missing files not registered here
                // stay in the database.
                if (expectedDeletions.Contains(normalizedPath))
                {
                    expectedDeletions.Remove(normalizedPath);
                    deletedAttachments.Add(attachment);
                }
                else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NestedDirectory)
                {
                    // A missing folder attachment created less than a minute ago is deleted even
                    // without registration. Older unregistered folders stay in the database.
                    var age = DateTime.UtcNow - attachment.CreationDateTime;
                    if (age.TotalMinutes < 1d)
                    {
                        deletedAttachments.Add(attachment);
                    }
                }
            }
        }

        // No session is opened when there is nothing to delete, create or update.
        if (deletedAttachments.Count == 0 && newAttachments.Count == 0 && modifiedAttachments.Count == 0)
        {
            return;
        }

        // All deletions, creations and updates share this session and are saved together at the
        // end.
        using (var session = sessionFactory.OpenSession(brain))
        {
            foreach (var attachment in deletedAttachments)
            {
                if (brainCommands.DeleteAttachment(session, attachment.Id, false).IsSuccess())
                {
                    clientLogic.NotifyAttachmentChanged(brain.ConnectionId, brain.BrainId, attachment.Id);
                    var path = resolver.GetAttachmentPath(attachment);
                    userInteraction.ShowMessage(
                        Localizer.Get(Unscramble("", ""), 0, false),
                        Localizer.Get(Unscramble("fWJ3&)0r6\u0004\u0010\r\u000BîâæòØÌÔñ×©©\u0097¿\u008D\u008D\u009B\u0093", "Åó\u008Dã/\u009Dt\"j"), 1, new[] { path }));
                }
            }

            // In a read-only brain no new records are created. The found files are moved to the
            // desktop, and the read-only status is shown instead.
            if (!brain.IsWritable && newAttachments.Count > 0)
            {
                foreach (var attachment in newAttachments)
                {
                    var path = resolver.GetAttachmentPath(attachment);
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.NestedFile)
                    {
                        MoveFileToDesktop(path);
                    }
                    else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NestedDirectory)
                    {
                        MoveDirectoryToDesktop(path);
                    }
                }

                userInteraction.ShowBrainStatus(BrainStatus.ReadOnly);
            }
            else
            {
                foreach (var attachment in newAttachments)
                {
                    var result = brainCommands.CreateAttachment(session, attachment, false, null, true, "");

                    if (result.IsSuccess())
                    {
                        var path = resolver.GetAttachmentPath(attachment);
                        userInteraction.ShowMessage(
                            Localizer.Get(Unscramble("µet}t{F\u0004dV^39<4\u0010\0\n\u0012\u001AÃåÿÿâÀÎØÚ¡", "ûçAÓ@ï\u0083\u0004"), 0, false),
                            Localizer.Get(Unscramble("-\u0002\u001D\u0006\u001Däï¿ÍñÇØÀÓ\u00AD»¹\u00AD»\u0081ª\u009A\u0096gJxvpBI", "¸ÁÙ\u000C¾SÀ\u0003"), 1, new[] { path }));

                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.NestedFile)
                        {
                            MoveFileToDesktop(path);
                        }
                        else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NestedDirectory)
                        {
                            MoveDirectoryToDesktop(path);
                        }
                    }
                    else if (result.IsFailure())
                    {
                        var path = resolver.GetAttachmentPath(attachment);

                        // A failure is treated as a name-length problem only when the name is over
                        // the limit. The user may then accept a shorter name, and the item on disk
                        // is renamed in place.
                        if (attachment.Name.Length > MaxRelativePathLength)
                        {
                            var options = new[]
                            {
                                Localizer.Get(Unscramble("³\u008Dtsa{2wXDV\\'91", "°*ê,´"), 0, false),
                                Localizer.Get(Unscramble("\u0005;!(\u000C\u0004_<\u0010ÈâàÚÖÝÑÔÖ", ""), 0, false)
                            };
                            var title = Localizer.Get(Unscramble("S@_@[&-a\u0010<\r\u0007\u0017\u001DÔèÏñøâÞÅÙÜ®\u00A0±µ\u0096§\u0091\u009A\u009BRb{WMGW", "H2ÈÚäæ\u0005'õÍ¿É"), 0, false);
                            var text = Unscramble("ÞÿÒÛÎÑØê\u008D³°\u008C\u0082\u008A¡\u0093EovXTSOVT./?,\u0011\u0007\0\u0011/íæÜøðÂ", "z^\u0011©Q÷±\u001A÷Õ^");
                            var arguments = new[] { attachment.Name, MaxRelativePathLength.ToString(Unscramble("Û¬", "XQR\u0099H")) };

                            if (userInteraction.Ask(title, Localizer.Get(text, 1, arguments), options) == options[0])
                            {
                                var extension = Path.GetExtension(path);
                                var parentDirectory = Path.GetDirectoryName(path);
                                string shortenedName;

                                if (extension != null && extension.Length > 0)
                                {
                                    // The name is cut so that, with its extension, it is exactly
                                    // the limit. Example: a 160-character name ending ".txt" keeps
                                    // 146 characters plus ".txt" for 150. Path.GetExtension gives
                                    // an empty string when there is no extension, which is why the
                                    // length is checked.
                                    shortenedName = attachment.Name.Substring(0, MaxRelativePathLength - extension.Length) + extension;
                                }
                                else
                                {
                                    shortenedName = attachment.Name.Substring(0, MaxRelativePathLength);
                                }

                                var targetPath = Path.Combine(parentDirectory, shortenedName);

                                // The same rename is used for files and folders, depending on
                                // which one exists at the path.
                                if (File.Exists(path))
                                {
                                    File.Move(path, targetPath);
                                }
                                else if (Directory.Exists(path))
                                {
                                    Directory.Move(path, targetPath);
                                }
                            }
                        }
                        else
                        {
                            // Other failures are logged and shown with only the first error.
                            Log.Error(LogMessage.Format(Unscramble("èÔÕ¯¯µø«\u0089Í\u0095\u008Fwkrp?", "C\u001Dí`") + path + Unscramble("", "aIÀp»+^\u0093çgH03") + result.Errors[0], Array.Empty<object>()), 427);
                            userInteraction.ShowMessage(
                                Localizer.Get(Unscramble("`QH1(72p#\r\u001A\u0016äìÛùÜÀÏóÍ´¦\u00AD½±\u0086\u0084\u0085", "×Þù|\u0099°fè\u000Càï"), 0, false),
                                Localizer.Get(Unscramble("0áøáøÇÂ\u0080óÝª¦´¼\u008B\u0089¬\u0090\u009FB~ey|N@QU6", "ÏÙ;\u0098N2ïZ®\u009DNïE\u0083P;"), 1, new[] { attachment.Name, result.Errors[0] }));
                        }
                    }
                }
            }

            foreach (var attachment in modifiedAttachments)
            {
                var path = resolver.GetAttachmentPath(attachment);
                var fileInfo = new FileInfo(path);

                // Stores the current disk write time and size on the record. Success notifies
                // listeners of the change.
                if (brainCommands.UpdateAttachmentFileInfo(session, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).IsSuccess())
                {
                    clientLogic.NotifyAttachmentChanged(brain.ConnectionId, brain.BrainId, attachment.Id);

                    string newLocation = null;
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.NestedFile)
                    {
                        newLocation = MoveFileToDesktop(path);
                    }
                    else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NestedDirectory)
                    {
                        newLocation = MoveDirectoryToDesktop(path);
                    }

                    // A null result means no move happened, so the stored location is left
                    // unchanged.
                    if (newLocation != null)
                    {
                        brainCommands.SetAttachmentLocation(session, attachment.Id, newLocation);
                    }

                    userInteraction.ShowMessage(
                        Localizer.Get(Unscramble("äÕÄÍ¤«¶ô´\u0086\u008E\u0083\u0089mcas[MKpT(.\u00111\u0001\t\t\u0010", "xKÏ\u0016\u0015"), 0, false),
                        Localizer.Get(Unscramble("", "ïñK®ý*"), 1, new[] { path }));
                }
                else
                {
                    // When the update fails for an image extension, the cached image for that path
                    // is evicted from both caches.
                    var extension = Path.GetExtension(path).ToLower();
                    if (BrainCommands.ImageExtensions.Contains(extension))
                    {
                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.ExternalFile)
                        {
                            graphicsManager.ImageCache.Remove(path);
                            Ixlerio.Imaging.ImageFileCache.Default.Invalidate(path, null);
                        }
                    }
                }
            }

            // Nothing written in this session is persisted until this call, so an exception
            // earlier in the block loses every change.
            session.SaveChanges();
        }
    }

    /// <summary>
    /// Removes from the list any attachment that lies inside a listed folder attachment. Each path
    /// is normalized, lowercased and given a trailing separator, then the entries are sorted, so a
    /// folder's contents follow it directly. The trailing separator stops "t\docs" from claiming
    /// "t\docsold": the prefix "t\docs\" does not match "t\docsold\". Lists with zero or one entry
    /// are returned unchanged.
    /// </summary>
    private void RemoveNestedAttachments(IBrainFilePathResolver resolver, List<Attachment> attachments)
    {
        if (attachments.Count <= 1)
        {
            return;
        }

        var entries = new List<Tuple<string, Attachment>>();
        var nestedAttachments = new List<Attachment>();

        foreach (var attachment in attachments)
        {
            var path = resolver.GetAttachmentPath(attachment).Normalize().ToLower();
            entries.Add(new Tuple<string, Attachment>(string.Concat(path, Path.DirectorySeparatorChar.ToString()), attachment));
        }

        entries.Sort((x, y) => x.Item1.CompareTo(y.Item1));

        for (var i = 0; i < entries.Count; i++)
        {
            if (entries[i].Item2.Type == AttachmentType.InternalDirectory || entries[i].Item2.Type == AttachmentType.NestedDirectory)
            {
                var parent = entries[i];
                var j = i + 1;
                for (; j < entries.Count; j++)
                {
                    if (!entries[j].Item1.StartsWith(parent.Item1))
                    {
                        break;
                    }

                    nestedAttachments.Add(entries[j].Item2);
                }

                // Jumps past the children just collected, so a child folder is not scanned again
                // as a parent.
                i = j - 1;
            }
        }

        // Removal matches the attachment objects collected above, which come from the same list.
        attachments.RemoveAll(x => nestedAttachments.Contains(x));
    }

    /// <summary>
    /// Moves a file to the user's desktop and returns the new path. An existing file of the same
    /// name gets a unique path instead. On failure the exception message is shown and null is
    /// returned, so callers must allow for a null result.
    /// </summary>
    private string MoveFileToDesktop(string path)
    {
        var fileName = Path.GetFileName(path);
        var targetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

        if (File.Exists(targetPath))
        {
            targetPath = FileNameHelper.GetUniquePath(targetPath);
        }

        try
        {
            File.Move(path, targetPath);
            return targetPath;
        }
        catch (Exception ex)
        {
            userInteraction.ShowMessage(Localizer.Get(Unscramble("", "Ê\u009A\u0082rÃÄ¾"), 0, false), ex.Message);
            return null;
        }
    }

    private string MoveDirectoryToDesktop(string path)
    {
        return null;
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the key's
    /// first four characters truncated to a char. The key must therefore have at least four
    /// characters, and the output has the same length as value.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var characters = value.ToCharArray();

        for (var i = 0; i < characters.Length; i++)
        {
            characters[i] = (char)(characters[i] ^ ((seed + i * 7) % 255));
        }

        return new string(characters);
    }
}
