/*
 * Keeps a source's attachments folder on disk in step with the attachment records stored for that
 * source in the brain. AddWork keys each request by user and source and passes it to a debouncer
 * that has DoWork as its callback. DoWork crawls the folder breadth-first and loads the stored
 * File, NoteFile, Folder and NoteFolder records. It matches them to disk entries by normalized
 * lower-case full path. It then adds records for unmatched disk entries, refreshes stale file
 * dates and sizes, and deletes unmatched records whose paths were reported through
 * AddDeletedFilePath, all in one transaction. The set of reported deleted paths is shared between
 * AddDeletedFilePath and DoWork and is guarded by one lock object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Response;

using WelreLio.Sys;
using WelreLio.Sys.Logging;

using WelreLio.Graphics;
// Join: the resolver the client's own folder factory (ClientBrainFilePathResolverFactory.cs) hands out, and the note format as Attachment names it.
using BrainFilePathResolver = WelreLio.Core.IO.BrainFilePathResolver;
using NoteType = WelreLio.Core.Model.NoteFormat;

namespace WelreLio.Client
{
    /// <summary>
    /// Verifies the attachments in a thought's source directory, and adds/removes attachments appropriately.
    /// Add new work that has a debounce period of 1 second so we don't process on every key stroke etc.
    /// </summary>
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier
    {
        // Join: the verifier contract the registrations bind it to asks for a source's folder of a brain; the brain is opened
        // with the signed-in account's access (the transaction provider's), the source's kind looked up.
        void IAttachmentSourceDirectoryVerifier.Verify(Guid attachedThoughtId, Attachment.LocationType sourceType, Brain brain) => AddWork(attachedThoughtId, Attachment.SourceKind.Unknown, brainTransactionProvider.GetAccessContext(brain.Id));

        #region construction
        /// <summary>
        /// Stores the collaborators and builds the debouncer, so AddWork can be called as soon as
        /// construction returns.
        /// </summary>
        public AttachmentSourceDirectoryVerifier(
            IBrainDataConnectionManager brainDataConnectionManager,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            BrainTransactionProvider brainTransactionProvider,
            BrainLogic brainLogic,
            ClientLogic clientLogic,
            NotificationManager notificationManager,
            IGraphicsManager graphicsManager)
        {
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.brainTransactionProvider = brainTransactionProvider;
            this.brainLogic = brainLogic;
            this.clientLogic = clientLogic;
            this.notificationManager = notificationManager;
            this.graphicsManager = graphicsManager;

            // The debouncer is given a period of 1000 and DoWork as its callback. Requests for the
            // same user and source use the same key that AddWork builds.
            debouncer = new Debouncer<Tuple<Guid, Attachment.SourceKind, AccessContext>>(1000, DoWork);
        }

        #endregion
        #region public

        /// <summary>
        /// The key is the user id text followed by the source id text. Two users looking at the
        /// same source get separate keys, while repeat requests from one user for one source share
        /// a key. The interface Verify passes SourceKind.Unknown here, so DoWork later looks up the
        /// real kind before adding anything.
        /// </summary>
        public void AddWork(Guid sourceId, Attachment.SourceKind sourceType, AccessContext accessContext)
        {
            var debounceKey = accessContext.UserId.ToString() + sourceId.ToString();
            debouncer.AddWork(debounceKey, new Tuple<Guid, Attachment.SourceKind, AccessContext>(sourceId, sourceType, accessContext));
        }

        #endregion
        #region private

        /// <summary>
        /// Runs one full reconciliation pass for the source in the tuple: crawl the disk, diff it
        /// against the stored records, then apply additions, deletions and refreshes under one
        /// transaction.
        /// </summary>
        private void DoWork(Tuple<Guid, Attachment.SourceKind, AccessContext> tuple)
        {
            var sourceId = tuple.Item1;
            var sourceType = tuple.Item2;
            var accessContext = tuple.Item3;

            // The resolver is created per pass from the access context, so all paths in this pass
            // resolve for that user and brain.
            var brainFilePathResolver = brainFilePathResolverFactory.CreateWithAccessContext(accessContext);
            string attachmentsDirectory;
            // If the attachments directory cannot be resolved, the pass ends at once and nothing
            // is read or changed.
            try { attachmentsDirectory = brainFilePathResolver.ResolveAttachmentsDirectory(sourceId); }
            catch (Exception) { return; }

            // Full paths of candidate files found on disk. Entries matched to an existing record
            // are removed later, and whatever is left becomes a new attachment.
            var directoryFilePaths = new List<string>();
            // Full paths of every subfolder found at any depth. As with files, matched entries are
            // removed and the rest become new folder attachments.
            var attachedDirectoryPaths = new List<string>();

            var notesDirectoryPath = brainFilePathResolver.ResolveNotesDirectory(sourceId).ToLower();
    
            // iterative file crawl through attachments directory
            var directoriesToCrawl = new Queue<string>();
            // seed the queue with the thought's attachments directory, if it exists
            if (Directory.Exists(attachmentsDirectory)) directoriesToCrawl.Enqueue(attachmentsDirectory);

            // Breadth-first walk. If the attachments directory does not exist the queue starts
            // empty, no disk entries are found, and every stored record lands in the maybe-remove
            // list.
            while (directoriesToCrawl.Count > 0)
            {
                var currentDirectory = directoriesToCrawl.Dequeue();
                // Counts the characters beyond the root path. For example, a root of "C:\A" (4
                // characters) and a current directory of "C:\A\sub" (8 characters) give an offset
                // of 4.
                var currentDirectoryOffset = currentDirectory.Length - attachmentsDirectory.Length;

                // Past 150 extra characters this directory is skipped and its contents are not
                // crawled. The rest of the source is still processed.
                if (currentDirectoryOffset > 150)
                {
                    // The directory was queued and recorded as a candidate when its parent was
                    // crawled. Dropping it from the candidate list means no new folder record is
                    // created for it.
                    if (attachedDirectoryPaths.Contains(currentDirectory)) attachedDirectoryPaths.Remove(currentDirectory); //ensure we don't Add or Remove this attachment

                    // LongPathExceptionSourceIds limits the alert to one per source for the life
                    // of this instance, since nothing shown ever clears the set.
                    if (!LongPathExceptionSourceIds.Contains(sourceId))
                    {
                        this.notificationManager.RaiseAlert(Localization.GetText("Message.FailedToAddAttachmentNameTooLong"), Localization.GetText("Error.FileFolderNamesExceedMax", 150.ToString("N0")) + "\n" + currentDirectory);
                        LongPathExceptionSourceIds.Add(sourceId);
                    }
                    continue;
                }

                // add all non-hidden child files
                foreach (var file in Directory.EnumerateFiles(currentDirectory))
                {
                    // filter out hidden, temporary and ignored files since we don't want them
                    var fileName = Path.GetFileName(file);
                    // Keeps a file only when its name is non-empty, does not start with '.', '~'
                    // or '$', and does not end in ".Ignore". For example, "~$report.docx" and
                    // ".DS_Store" are skipped.
                    if (!string.IsNullOrEmpty(fileName) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && fileName.EndsWith(".Ignore") == false)
                        directoryFilePaths.Add(file);
                }

                // add all child directories
                foreach (var childDirectory in Directory.EnumerateDirectories(currentDirectory))
                {
                    // filter out hidden directories since we don't want them
                    if (Path.GetFileName(childDirectory)[0] == '.') continue;
                    // Each child folder is both recorded as a folder candidate and queued, so
                    // every nested level is crawled and can become an attachment.
                    attachedDirectoryPaths.Add(childDirectory);
                    directoriesToCrawl.Enqueue(childDirectory);
                }
            }

            // Filled inside the connection's using block below and read after it closes.
            IEnumerable<Attachment> existingAttachments;
            // Tells whether a NotesNote record already exists, which decides whether the notes
            // markdown file found on disk is adopted as one.
            bool hasNotesAttachment;

            // Determine differences between what we need to use for these thoughts and what is already referenced
            using (var brainDataConnection = this.brainDataConnectionManager.GetConnection(accessContext))
            {
                // Only the four file and folder types take part in the diff. The NotesNote check
                // looks at all records of the source.
                var allAttachments = brainDataConnection.GetAllAttachments(sourceId);
                existingAttachments = allAttachments.Where(a => a.Type == AttachmentType.File || a.Type == AttachmentType.NoteFile || a.Type == AttachmentType.Folder || a.Type == AttachmentType.NoteFolder);
                hasNotesAttachment = allAttachments.Any(a => a.Type == AttachmentType.NotesNote);
            }

            // determine which attachments need to be updated or added
            var attachmentsToAdd = new List<Attachment>();
            // Records with no matching disk entry. They are deleted only if their path was
            // reported deleted or, for folders, if they are under a minute old.
            var attachmentsToMaybeRemove = new List<Attachment>();
            // File records that still exist on disk but whose stored modification date is missing
            // or stale, or whose stored length differs. Their date and size are rewritten from
            // disk later.
            var attachmentsToDeleteChangeDate = new List<Attachment>();
            // Records confirmed for removal under the deleted-paths lock.
            var attachmentsToDelete = new List<Attachment>();

            // Matches each stored record against the disk lists. A match consumes the disk entry,
            // so the same path is not added again as new.
            foreach (var existingAttachment in existingAttachments)
            {
                var resolvedLocation = brainFilePathResolver.ResolveFullAttachmentLocation(existingAttachment);
                // Unicode normalization plus lower-casing lets, for example, "Café" in composed
                // and decomposed form, or "A.TXT" and "a.txt", compare as equal.
                var normalizedResolvedPath = brainFilePathResolver.ResolveFullAttachmentLocation(existingAttachment).Normalize().ToLower();

                // For files, RemoveAll drops every disk path equal to the record's path. A count
                // of zero means the file is no longer in the folder.
                if (existingAttachment.Type == AttachmentType.File ||
                    existingAttachment.Type == AttachmentType.NoteFile)
                {
                    //file
                    if (directoryFilePaths.RemoveAll(p => p.Normalize().ToLower() == normalizedResolvedPath) == 0)
                    {
                        attachmentsToMaybeRemove.Add(existingAttachment);
                        continue;
                    }
                    else
                    {
                        // Staleness is checked only for writable contexts. With read-only access a
                        // matched file is left as it is.
                        if (accessContext.CanWrite)
                        {
                            var modificationDate = existingAttachment.FileModificationDateTime;
                            // A record with no stored modification date is always queued for
                            // refresh.
                            if (!modificationDate.HasValue)
                            {
                                attachmentsToDeleteChangeDate.Add(existingAttachment);
                                continue;
                            }
                            else
                            {
                                var fileInfo = new FileInfo(resolvedLocation);
                                var lastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                                // For example, a stored time of 10:00:00 and a disk time of
                                // 10:00:01.5 give 1.5 seconds, which is over 1, so the record is
                                // refreshed. A difference of one second or less, or a negative
                                // one, counts as unchanged unless the length differs.
                                var change = lastWriteTimeUtc - modificationDate.GetValueOrDefault();
                                if (change.TotalSeconds > 1 || fileInfo.Length != existingAttachment.DataLength)
                                {
                                    attachmentsToDeleteChangeDate.Add(existingAttachment);
                                    continue;
                                }
                            }
                        }
                    }
                }
                else if (existingAttachment.Type == AttachmentType.Folder ||
                         existingAttachment.Type == AttachmentType.NoteFolder)
                {
                    //directory
                    if (attachedDirectoryPaths.RemoveAll(p => p.Normalize().ToLower() == normalizedResolvedPath) == 0)
                    {
                        // An unmatched folder record goes into the same maybe-remove list as
                        // unmatched files.
                        attachmentsToMaybeRemove.Add(existingAttachment);
                        continue;
                    }
                }
            }

            // add new file attachments
            foreach (var filePath in directoryFilePaths)
            {
                // Disk files whose path goes more than 150 characters past the root raise the
                // long-name alert, once per source. The file is still handled by the steps that
                // follow.
                if (filePath.Length - attachmentsDirectory.Length > 150)
                {
                    if (!LongPathExceptionSourceIds.Contains(sourceId))
                    {
                        this.notificationManager.RaiseAlert(Localization.GetText("Message.FailedToAddAttachmentNameTooLong"), Localization.GetText("Error.FileFolderNamesExceedMax", 150.ToString("N0")) + "\n" + filePath);
                        LongPathExceptionSourceIds.Add(sourceId);
                    }
                }

                // Strips the root plus one separator. For example, a root of "C:\A" and a file
                // "C:\A\sub\x.txt" give "sub\x.txt".
                var relativeFilePath = filePath.Substring(attachmentsDirectory.Length + 1);

                var fileInfo = new FileInfo(filePath);
                var resolvedLocation = relativeFilePath;
                var type = AttachmentType.File;

                var name = fileInfo.Name;
                var newName = WelreLio.Core.Utils.FilterIllegalFilenameCharacters(fileInfo.Name);

                // When the file name differs from the relative path, the file lies in a subfolder.
                // It becomes a NoteFile, and its location is stored with '/' separators.
                if (fileInfo.Name != relativeFilePath)
                {
                    // subfile
                    if (Path.DirectorySeparatorChar == '\\') resolvedLocation = resolvedLocation.Replace('\\', '/'); // Consistency across platforms makes moving thoughts between platforms possible.
                    // Any file below the first level is a NoteFile unless the Notes rule below
                    // changes it.
                    type = AttachmentType.NoteFile;

                    // Everything under "Notes/" is skipped, with one exception: the markdown notes
                    // file, when no NotesNote record exists yet. That file becomes a NotesNote
                    // whose location is the bare file name, without the "Notes/" prefix.
                    if (resolvedLocation.StartsWith("Notes/", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // only the notes file itself is added from the notes directory
                        if (!hasNotesAttachment && resolvedLocation.Equals("Notes/" + FileManager.GetNotesFileName(NoteType.MarkdownText), StringComparison.InvariantCultureIgnoreCase))
                        {
                            type = AttachmentType.NotesNote;
                            resolvedLocation = FileManager.GetNotesFileName(NoteType.MarkdownText);
                        }
                        else
                            continue;
                    }
                }
                else if (newName != fileInfo.Name)
                {
                    //rename
                    var newResolvedLocation = resolvedLocation.Replace(fileInfo.Name, newName);
                    // For a top-level file the relative path is just the name, so these two paths
                    // are the current name and the cleaned name, both in the root folder.
                    var currentFullFilePath = Path.Combine(attachmentsDirectory, resolvedLocation);
                    var newFullFilePath = Path.Combine(attachmentsDirectory, newResolvedLocation);
                    logger.Warn(LogMessage.Create("To avoid unsafe characters in filename, WelreLio will attempt to move file '" + currentFullFilePath + "' to '" + newFullFilePath + "'."));
                    try
                    {
                        // The file gets no record this pass whether or not the move works. Only
                        // IOException is caught, and the finally block broadcasts the
                        // unsafe-character notification in both cases.
                        File.Move(currentFullFilePath, newFullFilePath);
                        continue;
                    }
                    catch (IOException)
                    {
                        logger.Error(LogMessage.Create("Failed to move file '" + currentFullFilePath + "' to '" + newFullFilePath + "'."));
                        continue;
                    }
                    finally
                    {
                        notificationManager.BroadcastNotification(Notification.CreateSystemNotification(Localization.GetText("DataIntegrity.AvoidUnsafeCharacters", newName), Notification.DurationType.SoftError));
                    }
                }

                // add missing attachment
                var newAttachment = new Attachment(accessContext.BrainId, sourceId, sourceType, name, resolvedLocation, fileInfo.Length, fileInfo.LastWriteTimeUtc, type);
                // The type was found through the markdown file name, so the new record is tagged
                // Markdown.
                if (type == AttachmentType.NotesNote)
                    newAttachment.NoteType = NoteType.Markdown;

                // The record keeps the file's original name and the relative location worked out
                // above. Its length and date come from the disk.
                attachmentsToAdd.Add(newAttachment);
            }

            // add new folder attachments
            foreach (var directoryPath in attachedDirectoryPaths)
            {
                // Same relative-path rule as for files. "C:\A\docs\img" under root "C:\A" gives
                // "docs\img".
                var relativeDirectoryPath = directoryPath.Substring(attachmentsDirectory.Length + 1);

                if (relativeDirectoryPath.Equals("Notes", StringComparison.InvariantCultureIgnoreCase)) continue;

                var fileInfo = new DirectoryInfo(directoryPath);
                var resolvedLocation = relativeDirectoryPath;

                AttachmentType type;

                // A folder directly under the root becomes a Folder. A deeper one becomes a
                // NoteFolder stored with '/' separators. Folder records are created with length 0
                // and no date.
                if (fileInfo.Name == relativeDirectoryPath)
                {
                    type = AttachmentType.Folder;
                }
                else
                {
                    type = AttachmentType.NoteFolder;
                    if (Path.DirectorySeparatorChar == '\\') resolvedLocation = resolvedLocation.Replace('\\', '/');
                }

                var newAttachment = new Attachment(accessContext.BrainId,
                                                   sourceId, sourceType,
                                                   fileInfo.Name,
                                                   resolvedLocation,
                                                   0L,
                                                   null,
                                                   type);

                attachmentsToAdd.Add(newAttachment);
            }

            //ensure the attachmentsToAdd have the proper SourceType set
            if (attachmentsToAdd.Count > 0 && sourceType == Attachment.SourceKind.Unknown)
            {
                Attachment.SourceKind knownSourceType;
                if (brainLogic.GetThought(accessContext, sourceId).IsSuccess())
                {
                    knownSourceType = Attachment.SourceKind.Thought;
                }
                else if (brainLogic.GetLink(accessContext, sourceId).IsSuccess())
                {
                    knownSourceType = Attachment.SourceKind.Link;
                }
                else
                {
                    //Since we do not know the source type, we stop here
                    logger.Warn(LogMessage.Create("Could not locate a thought or link with id {0}. attachmentsToAdd.Count: {1}. First attachment: {3} @ {2}.", sourceId, attachmentsToAdd.Count, attachmentsToAdd[0].Location, attachmentsToAdd[0].Name));
                    // Returning here ends the pass before the lock and the transaction, so no
                    // deletions or refreshes happen either.
                    return;
                }
                //change all the attachmentsToAdd to the correct source type
                foreach (var attachment in attachmentsToAdd)
                {
                    // Every pending new record gets the kind that was found, overwriting the
                    // Unknown it was created with.
                    attachment.SourceType = knownSourceType;
                }
            }

            // unhandledDeletedFilePaths is also written by AddDeletedFilePath, so both the
            // filtering and the lookups run under the same lock.
            lock (deletedPathsLockObject)
            {
                // filter out the child attachments that are covered by a parent attachment that is being removed
                FilterRedundantAttachmentRemovals(brainFilePathResolver, attachmentsToMaybeRemove);

                foreach (var attachmentToMaybeRemove in attachmentsToMaybeRemove)
                {
                    var resolvedLocation = brainFilePathResolver.ResolveFullAttachmentLocation(attachmentToMaybeRemove).Normalize().ToLower();
                    // Only paths reported through AddDeletedFilePath confirm a removal. Each
                    // report is consumed once, so a later pass will not match it again. An
                    // unmatched file with no report is left in place.
                    if (unhandledDeletedFilePaths.Contains(resolvedLocation))
                    {
                        unhandledDeletedFilePaths.Remove(resolvedLocation);
                        attachmentsToDelete.Add(attachmentToMaybeRemove);
                    }
                    else if(attachmentToMaybeRemove.Type == AttachmentType.Folder || attachmentToMaybeRemove.Type == AttachmentType.NoteFolder)
                    {
                        //folders that we have not explicitly deleted may still need to removed - if they newly added and not present, they may need to be removed.
                        //this happens when the user deletes a folder in the file explorer.
                        var spanSinceCreation = DateTime.UtcNow - attachmentToMaybeRemove.CreationDateTime;
                        // For example, a missing folder record created 30 seconds ago is deleted,
                        // while one created 2 minutes ago is kept unless its path was reported.
                        if(spanSinceCreation.TotalMinutes < 1)attachmentsToDelete.Add(attachmentToMaybeRemove);
                    }
                }
            }

            // All record changes below share this transaction and are committed together at the
            // end. An exception before the commit leaves them uncommitted.
            using (var transaction = brainTransactionProvider.Create(accessContext))
            {
                foreach (var attachment in attachmentsToDelete)
                {
                    //remove the attachment
                    if (brainLogic.RemoveAttachment(transaction, attachment.Id, false).HasUnauthorizedError())
                    {
                        // When removal is refused as unauthorized, the attachment id is saved for
                        // revert under the user and brain, and the user is alerted with the full
                        // path.
                        clientLogic.SaveAttachmentToRevert(accessContext.UserId, accessContext.BrainId, attachment.Id);

                        var unauthAttachmentPath = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                        // alert that attachment has been deleted unintentionally, and wanted to restore
                        notificationManager.RaiseAlert(Localization.GetText("Message.UnauthorizedFileDelete"), Localization.GetText("Message.UnauthorizedFileDelete", 1, unauthAttachmentPath));
                    }
                }

                // if this is a free edition - all added attachments are moved to the desktop
                if (accessContext.AllowPro == false && attachmentsToAdd.Count > 0)
                {
                    // In non-pro contexts no new records are created. Each new file is moved from
                    // the attachments folder to the desktop instead.
                    foreach (var attachment in attachmentsToAdd)
                    {
                        var filePath = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                        if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.NoteFile)
                        {
                            MoveFileToDesktop(filePath);
                        }
                        else if (attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.NoteFolder)
                        {
                            MoveDirectoryToDesktop(filePath);
                        }
                    }
                    notificationManager.RaiseAlert(Localization.GetText("FreeEdition.UpgradeToPro"), Localization.GetText("FreeEdition.FileAttachmentsDisabled") + " " + Localization.GetText("FreeEdition.AddedItemsMovedToDesktop"));
                }
                else
                {
                    // add new attachments
                    foreach (var attachment in attachmentsToAdd)
                    {
                        // Each new record is attached on its own. An unauthorized result is
                        // checked before any other error.
                        var att = brainLogic.AttachInternalFile(transaction, attachment, false, null, true, "");
                        if (att.HasUnauthorizedError())
                        {
                            // not allowed to add this attachment, so move it out to the desktop
                            var resolvedLocation = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                            // The alert goes up first, then the disk entry is moved out to the
                            // desktop, so it will not be picked up again as new.
                            notificationManager.RaiseAlert(Localization.GetText("Message.UnauthorizedFileChange"), Localization.GetText("Message.UnauthorizedFileChange", 1, resolvedLocation));

                            if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.NoteFile)
                            {
                                MoveFileToDesktop(resolvedLocation);
                            }
                            else if (attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.NoteFolder)
                            {
                                MoveDirectoryToDesktop(resolvedLocation);
                            }
                        }
                        else if (att.HasErrors())
                        {
                            var resolvedLocation = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                            //if the name is too long, give the user the option to truncate it
                            if (attachment.Name.Length > 150)
                            {
                                var truncateActions = new[] { Localization.GetText("Button.Truncate"), Localization.GetText("Button.DoNotAttach") };
                                var notificationResult = this.notificationManager.RaiseAlertForResult(Localization.GetText("Message.FailedToAddAttachmentNameTooLong"), Localization.GetText("Message.FailedToAddAttachmentNameTooLong", 1, attachment.Name, 150.ToString("N0")), truncateActions);
                                if (notificationResult == truncateActions[0])
                                {
                                    var extension = Path.GetExtension(resolvedLocation);
                                    var directory = Path.GetDirectoryName(resolvedLocation);
                                    string truncatedFileName;
                                    if(extension != null && extension.Length > 0)
                                    {
                                        // For example, a 160-character name ending in ".txt" keeps
                                        // its first 146 characters, plus ".txt", for 150 in total.
                                        truncatedFileName = attachment.Name.Substring(0, 150 - extension.Length) + extension;
                                    }
                                    else
                                    {
                                        truncatedFileName = attachment.Name.Substring(0, 150);
                                    }
                                    // The entry is renamed within its own folder. No record is
                                    // added in this pass.
                                    var truncatedPath = Path.Combine(directory, truncatedFileName);
                                    if (File.Exists(resolvedLocation))
                                    {
                                        File.Move(resolvedLocation, truncatedPath);
                                    }
                                    else if (Directory.Exists(resolvedLocation))
                                    {
                                        Directory.Move(resolvedLocation, truncatedPath);
                                    }
                                }
                            }
                            else
                            {
                                // Other failures log and show only the first error from the
                                // response.
                                logger.Error(LogMessage.Create("Failed to attach " + resolvedLocation + "\nError: " + att.Errors[0]));
                                notificationManager.RaiseAlert(Localization.GetText("Message.FailedToAddAttachment"), Localization.GetText("Message.FailedToAddAttachment", 1, attachment.Name, att.Errors[0]));
                            }
                        }
                    }
                }

                // update any existing attachments which have been changed since last synced / processed
                foreach (var attachment in attachmentsToDeleteChangeDate)
                {
                    // Reads the current date and length from disk and writes them to the stored
                    // record.
                    var location = brainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                    var fileInfo = new FileInfo(location);

                    var setAttachmentFileInfoResponse = brainLogic.SetAttachmentFileInfo(transaction, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                    // An unauthorized refresh saves the id for revert and moves the changed file
                    // to the desktop. When the move returns a path, the record is marked read-only
                    // external at that desktop path.
                    if (setAttachmentFileInfoResponse.HasUnauthorizedError())
                    {
                        clientLogic.SaveAttachmentToRevert(accessContext.UserId, accessContext.BrainId, attachment.Id);
                        // move this unauthorized file to the desktop
                        string movedDesktopPath = null;
                        if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.NoteFile)
                        {
                            movedDesktopPath = MoveFileToDesktop(location);
                        }
                        else if (attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.NoteFolder)
                        {
                            movedDesktopPath = MoveDirectoryToDesktop(location);
                        }
                        if (movedDesktopPath != null)
                        {
                            brainLogic.SetReadOnlyAttachmentExternal(transaction, attachment.Id, movedDesktopPath);
                        }
                        // alert that attchment has been changed unintentionally, and wanted to restore
                        notificationManager.RaiseAlert(Localization.GetText("Message.UnauthorizedFileChange"), Localization.GetText("Message.UnauthorizedFileChange", 1, location));
                    }
                    else
                    {
                        // The extension is lower-cased before it is checked against the image
                        // extension list.
                        var extension = Path.GetExtension(location).ToLower();

                        if (BrainLogic.IMAGE_FILE_EXTENSIONS.Contains(extension))
                        {
                            // drop cached images of the changed file so it gets reloaded
                            if (attachment.Type == AttachmentType.File ||
                                attachment.Type == AttachmentType.LinkAttachment)
                            {
                                // The image is dropped from the graphics manager's cache and the
                                // shared image manager is told to reload it, so the changed file
                                // is shown fresh.
                                graphicsManager.ImageManager.RemoveImage(location);
                                global::Ixlerio.Model.IxlerioImageManager.Instance.ForceImageReload(location, null);
                            }
                        }
                    }
                }

                // The single commit applies every removal, addition and refresh made in this pass.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Sorts the candidates by normalized path with a separator appended, then lets each folder
        /// absorb the entries that follow it and begin with its path. For example, "c:\a\docs\"
        /// absorbs "c:\a\docs\x.txt\", but not "c:\a\docs2\", because the trailing separator stops
        /// the prefix match.
        /// </summary>
        private void FilterRedundantAttachmentRemovals(BrainFilePathResolver brainFilePathResolver, List<Attachment> attachmentsToMaybeRemove)
        {
            // With zero or one candidate no entry can lie inside another.
            if (attachmentsToMaybeRemove.Count <= 1) return;

            var attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples = new List<Tuple<string, Attachment>>();
            var attachmentsContainedInOthers = new List<Attachment>();

            foreach (var attachmentToMaybeRemove in attachmentsToMaybeRemove)
            {
                var resolvedLocation = brainFilePathResolver.ResolveFullAttachmentLocation(attachmentToMaybeRemove).Normalize().ToLower();

                // Append a separator so that after sorting, the children of a folder directly follow it.
                attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples.Add(
                    new Tuple<string, Attachment>(resolvedLocation + Path.DirectorySeparatorChar, attachmentToMaybeRemove));
            }
            // Sorting places a folder's entries right after it, so they can be found in one
            // forward scan.
            attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            for (int i = 0; i < attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples.Count; i++)
            {
                var resolvedFilePathReversedSeparatorAndAttachmentTuple = attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples[i];
                var attachmentIsDirectory = resolvedFilePathReversedSeparatorAndAttachmentTuple.Item2.Type == AttachmentType.Folder || resolvedFilePathReversedSeparatorAndAttachmentTuple.Item2.Type == AttachmentType.NoteFolder;
                if (attachmentIsDirectory)
                {
                    // Entries are absorbed only while they keep starting with this folder's path.
                    // The first one that does not ends the inner scan.
                    var parentAttachment = attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples[i];
                    var childAttachmentIndex = i + 1;
                    for (; childAttachmentIndex < attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples.Count; childAttachmentIndex++)
                    {
                        var attachmentToMaybeRemoveResolvedFilePathReversedSeparatorAndAttachmentTuple = attachmentResolvedFilePathsReversedSeparatorAndAttachmentTuples[childAttachmentIndex];
                        var parentFullPathReversedSeperator = parentAttachment.Item1;
                        if (attachmentToMaybeRemoveResolvedFilePathReversedSeparatorAndAttachmentTuple.Item1.StartsWith(parentFullPathReversedSeperator))
                        {
                            // this attachment lies inside the parent folder, so it does not need to be removed explicitly
                            attachmentsContainedInOthers.Add(attachmentToMaybeRemoveResolvedFilePathReversedSeparatorAndAttachmentTuple.Item2);
                        }
                        else
                        {
                            // the list is sorted, so no further children follow
                            break;
                        }
                    }
                    // continue with the first entry that is not a child of this folder
                    i = childAttachmentIndex - 1;
                }
            }
            // Drops every absorbed entry, leaving only top-level folders and unrelated files as
            // removal candidates.
            attachmentsToMaybeRemove.RemoveAll(a => attachmentsContainedInOthers.Contains(a));
        }

        /// <summary>
        /// Add a path for a file or directory that has been deleted.
        /// The Attachment Source Directory Verifier will then remove that attachment and any children that it had.
        /// </summary>
        internal void AddDeletedFilePath(string filePath)
        {
            // Shares the lock with DoWork's removal step, so a reported path is never added while
            // that step is reading or consuming the set.
            lock (deletedPathsLockObject)
            {
                // Normalized and lower-cased the same way DoWork builds its lookup keys. A path
                // reported twice is stored once.
                this.unhandledDeletedFilePaths.Add(filePath.Normalize().ToLower());
            }
        }
        #endregion

        /// <summary>
        /// Moves a file to the desktop under the same name, or under the name FileManager returns
        /// when one already exists there. Returns the new path, or null after raising an alert when
        /// the move throws.
        /// </summary>
        private string MoveFileToDesktop(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            var desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

            if (File.Exists(desktopPath))
                desktopPath = FileManager.GetNewPathIfDuplicateNameExists(desktopPath);

            try
            {
                File.Move(filePath, desktopPath);
                return desktopPath;
            }
            catch (Exception e)
            {
                notificationManager.RaiseAlert(Localization.GetText("Error.DesktopWriteError"), e.Message);
            }

            return null;
        }

        private string MoveDirectoryToDesktop(string path)
        {
            return null;
        }

        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly BrainTransactionProvider brainTransactionProvider;
        private readonly BrainLogic brainLogic;
        private readonly ClientLogic clientLogic;
        private readonly NotificationManager notificationManager;
        private readonly IGraphicsManager graphicsManager;
        /// <summary>
        /// Guards unhandledDeletedFilePaths for AddDeletedFilePath and DoWork.
        /// </summary>
        private object deletedPathsLockObject = new object();
        /// <summary>
        /// Normalized lower-case full paths reported as deleted and not yet matched to a record.
        /// DoWork removes each one when it uses it.
        /// </summary>
        private HashSet<string> unhandledDeletedFilePaths = new HashSet<string>();
        /// <summary>
        /// Source ids that have already shown the long-name alert on this instance. Shared by the
        /// crawl and the new-file loop.
        /// </summary>
        private HashSet<Guid> LongPathExceptionSourceIds = new HashSet<Guid>();
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.AttachmentSourceDirectoryVerifier");
        /// <summary>
        /// Created in the constructor and used by AddWork to defer DoWork.
        /// </summary>
        private readonly Debouncer<Tuple<Guid, Attachment.SourceKind, AccessContext>> debouncer;

    }
}
