/*
 * Reconciles a brain's stored attachment records for one thought or link with the files and
 * folders actually present in that source's attachment directory on disk. Callers queue a request
 * through VerifyAttachmentSourceDirectory, and the work queue later runs
 * ProcessQueuedVerification, which walks the directory breadth first, matches what it finds
 * against the database rows, and sorts the results into missing, changed and new attachments.
 * Missing records are deleted only when RegisterDeletedPath has announced their path, or when they
 * are directories created under a minute ago, so the shared deletedPaths set is guarded by
 * syncLock. All database writes for one request go through a single transaction that is committed
 * at the end, and permission failures trigger restores, relocation to the desktop and user
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Graphics;

namespace WelreLio.Client {
    public sealed class AttachmentSourceDirectoryVerifier : IAttachmentSourceDirectoryVerifier {
        private readonly IBrainDataConnectionManager dataConnectionManager;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;
        private readonly BrainTransactionFactory transactionFactory;
        private readonly AttachmentService attachmentService;
        private readonly IClientLogic clientLogic;
        private readonly UserInteraction userInteraction;
        private readonly IGraphicsManager graphicsManager;
        /// <summary>
        /// Holds pending verification requests, each carrying the source id, its kind and the brain
        /// it belongs to.
        /// </summary>
        private readonly DelayedWorkQueue<Tuple<Guid, Attachment.SourceKind, Brain>> verificationQueue;
        /// <summary>
        /// Guards deletedPaths, which RegisterDeletedPath can fill while a verification reads and
        /// empties it.
        /// </summary>
        private object syncLock = new object();
        /// <summary>
        /// Normalized, lower-cased paths announced through RegisterDeletedPath; each entry is
        /// consumed by the first verification that finds the matching attachment missing.
        /// </summary>
        private HashSet<string> deletedPaths = new HashSet<string>();
        /// <summary>
        /// Sources that have already produced a long-path notification, so each source is reported
        /// at most once for the lifetime of this instance.
        /// </summary>
        private HashSet<Guid> reportedLongPathSources = new HashSet<Guid>();

        public AttachmentSourceDirectoryVerifier(
            IBrainDataConnectionManager dataConnectionManager,
            IBrainFilePathResolverFactory filePathResolverFactory,
            BrainTransactionFactory transactionFactory,
            AttachmentService attachmentService,
            IClientLogic clientLogic,
            UserInteraction userInteraction,
            IGraphicsManager graphicsManager) {
            this.dataConnectionManager = dataConnectionManager;
            this.filePathResolverFactory = filePathResolverFactory;
            this.transactionFactory = transactionFactory;
            this.attachmentService = attachmentService;
            this.clientLogic = clientLogic;
            this.userInteraction = userInteraction;
            this.graphicsManager = graphicsManager;
            // ProcessQueuedVerification is the handler that the queue calls for each request it
            // runs.
            verificationQueue = new DelayedWorkQueue<Tuple<Guid, Attachment.SourceKind, Brain>>(1000, ProcessQueuedVerification, false);
        }

        public void VerifyAttachmentSourceDirectory(Guid sourceId, Attachment.SourceKind sourceType, Brain brain) {
            // The key joins the brain's local id and the source id, so requests for the same
            // source in the same brain share a key.
            var key = brain.LocalId.ToString() + sourceId.ToString();
            verificationQueue.Enqueue(key, new Tuple<Guid, Attachment.SourceKind, Brain>(sourceId, sourceType, brain));
        }

        private static string Decode(string value, string key) {
            // The seed is the sum of the key's first four characters, and each character of the
            // value is XORed with (seed + 7 * index) % 255. Applying the same key twice gives back
            // the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Catches and logs every exception from the verification so that a failing request never
        /// propagates out of the queue callback.
        /// </summary>
        private void ProcessQueuedVerification(Tuple<Guid, Attachment.SourceKind, Brain> request) {
            try {
                VerifyDirectory(request);
            } catch (Exception exception) {
                Logger.Info(
                    LogEntry.Format(
                        Decode("[¢ýúªðÅ\u0094¡", "hv\u00A6¢½î\u0086ð") + exception, Array.Empty<object>()), 84);
            }
        }

        private void VerifyDirectory(Tuple<Guid, Attachment.SourceKind, Brain> request) {
            var sourceId = request.Item1;
            var sourceType = request.Item2;
            var brain = request.Item3;
            var resolver = filePathResolverFactory.CreateResolver(brain);
            string sourceDirectory;
            try {
                // If the resolver cannot produce a directory for this source, the request is
                // dropped without logging or any database change.
                sourceDirectory = resolver.GetAttachmentDirectory(sourceId);
            } catch (Exception) {
                return;
            }
            var files = new List<string>();
            var directories = new List<string>();
            var attachmentSourceDirectory = resolver.GetAttachmentDirectoryName(sourceId).ToLower();
            Queue<string> queue = new Queue<string>();
            // When the directory does not exist nothing is scanned, so every stored file and
            // directory attachment of the source ends up in the missing list below.
            if (Directory.Exists(sourceDirectory))
                queue.Enqueue(sourceDirectory);
            while (queue.Count > 0) {
                var directory = queue.Dequeue();
                // Measures only the part below the source directory. For example, with a
                // 40-character source path, a 200-character subdirectory gives 160, which exceeds
                // 150, so that subdirectory is neither listed nor scanned.
                if (directory.Length - sourceDirectory.Length > 150) {
                    // Dropping the directory here means neither it nor anything under it is
                    // matched, so stored attachments inside it count as missing.
                    if (directories.Contains(directory))
                        directories.Remove(directory);

                    if (!reportedLongPathSources.Contains(sourceId)) {
                        userInteraction.ShowNotification(
                            Localization.GetString(Decode("", ""), 0, false),
                            Localization.GetString(Decode("rL7#!t'\u0001\u0003\u0013;ëçöüÒéÏØÙ°\u008F©»º\u0083\u0089¹\u009A{", "\u0019R<\u008F&¦"),
                                new[] { 150.ToString(Decode("Æ¿", "ªk|õ®\u0084Æ\u0090I$\u0011èÝ")) })
                            + Decode("T", "\u000C\u00A0«\u0006\to1") + directory);
                        reportedLongPathSources.Add(sourceId);
                    }

                    continue;
                }

                foreach (var file in Directory.EnumerateFiles(directory)) {
                    var filename = Path.GetFileName(file);
                    // Skips hidden or temporary-looking names, meaning those starting with '.',
                    // '~' or '$', and names ending with one decoded suffix.
                    if (string.IsNullOrEmpty(filename) || filename[0] == '.' || filename[0] == '~' || filename[0] == '$')
                        continue;
                    if (filename.EndsWith(Decode("±±", "\u000C\u0095±\u000FHÒ")))
                        continue;
                    files.Add(file);
                }

                foreach (var subdirectory in Directory.EnumerateDirectories(directory)) {
                    // Subdirectories whose names start with '.' are neither recorded nor descended
                    // into.
                    if (Path.GetFileName(subdirectory)[0] == '.')
                        continue;
                    directories.Add(subdirectory);
                    queue.Enqueue(subdirectory);
                }
            }

            // New attachments are placed one below the smallest existing position. For example,
            // existing positions 3 and 5 give 2, and a source with no attachments starts at 0 and
            // ends at -1.
            double position = 0;
            IEnumerable<Attachment> storedAttachments;
            bool hasNotesAttachment;
            using (BrainDataConnection dbConnection = dataConnectionManager.OpenConnection(brain)) {
                List<Attachment> sourceAttachments = dbConnection.GetAttachmentsForSource(sourceId);
                if (sourceAttachments.Count > 0)
                    position = sourceAttachments.Select(attachment => attachment.Position).Min();
                // The Where is deferred, but it runs over the list that was already loaded, so
                // enumerating it after the connection is disposed only touches memory.
                storedAttachments = sourceAttachments.Where(attachment =>
                    attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory ||
                    attachment.Type == AttachmentType.InternalNestedFile || attachment.Type == AttachmentType.InternalNestedDirectory);
                // Remembers whether a notes attachment already exists, which decides whether a
                // notes file found in the notes folder is imported.
                hasNotesAttachment = sourceAttachments.Any(attachment => attachment.Type == AttachmentType.InternalNotes);
            }
            position--;

            var missingAttachments = new List<Attachment>();
            var attachmentsToRemove = new List<Attachment>();
            var attachmentsToAdd = new List<Attachment>();
            var changedAttachments = new List<Attachment>();

            // Each stored record is matched against the scanned lists. Matched entries are
            // removed, so whatever remains in files and directories afterwards has no record and
            // becomes a new attachment.
            foreach (var attachment in storedAttachments) {
                var attachmentPath = resolver.GetAttachmentPath(attachment);
                // Both sides of the comparison use Unicode normalization plus lower-casing, so
                // paths that differ only in case or composed/decomposed characters still match.
                var normalizedPath = resolver.GetAttachmentPath(attachment).Normalize().ToLower();
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalNestedFile) {
                    // RemoveAll removes every equal entry, and a count of zero means the file for
                    // this record is no longer on disk.
                    if (files.RemoveAll(file => file.Normalize().ToLower() == normalizedPath) == 0) {
                        missingAttachments.Add(attachment);
                    } else if (brain.TrackAttachmentChanges) {
                        // A record without a stored modification time always counts as changed,
                        // which fills in its file info during the update step.
                        if (!attachment.FileModificationDateTime.HasValue) {
                            changedAttachments.Add(attachment);
                        } else {
                            var fileInfo = new FileInfo(attachmentPath);
                            var difference = fileInfo.LastWriteTimeUtc - attachment.FileModificationDateTime.Value;
                            // Only a write time more than one second newer than the stored one
                            // counts, so an older file with the same length is not flagged. For
                            // example, a file written 0.5 s later with an unchanged size is left
                            // alone, while 2 s later or a size change flags it.
                            if (difference.TotalSeconds > 1 || fileInfo.Length != attachment.DataLength)
                                changedAttachments.Add(attachment);
                        }
                    }
                } else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.InternalNestedDirectory) {
                    if (directories.RemoveAll(directory => directory.Normalize().ToLower() == normalizedPath) == 0)
                        missingAttachments.Add(attachment);
                }
            }

            foreach (var file in files) {
                // This notification is shown at most once per source, but the long file is still
                // imported below.
                if (file.Length - sourceDirectory.Length > 150 && !reportedLongPathSources.Contains(sourceId)) {
                    userInteraction.ShowNotification(
                        Localization.GetString(Decode("\u008C\u00AD¼¥¼\u0083\u008EÜ¿`acsypDs]$\u0006:!=\0\u0002\u001C\u001D\u0011òÃõöÇýßØòª¢´", ""), 0, false),
                        Localization.GetString(Decode("§\u009B\u0082\u0098\u008C(K}wGo_[Z >\u001D;\u000C\r\u001C3\u0005çî÷ýíÆÖ", "µ\"ã'\u008DF_K¤"),
                            new[] { 150.ToString(Decode("k\u001C", "")) })
                        + Decode("¸", "Ãó\u0093gÊVlv") + file);
                    reportedLongPathSources.Add(sourceId);
                }

                // The +1 strips the separator that follows the source directory, leaving a path
                // relative to it.
                var relativePath = file.Substring(sourceDirectory.Length + 1);
                var fileInfo = new FileInfo(file);
                var location = relativePath;
                var type = AttachmentType.InternalFile;
                var name = fileInfo.Name;
                var sanitizedName = FileUtilities.SanitizeFileName(fileInfo.Name, false, true);
                // A file name that differs from its relative path means the file lies in a
                // subdirectory. It becomes a nested file whose location uses '/' separators even
                // on Windows.
                if (fileInfo.Name != relativePath) {
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');
                    type = AttachmentType.InternalNestedFile;
                    // Inside the notes folder, only the HTML note file is imported, and only when
                    // the source has no notes attachment yet. It is stored as a notes attachment
                    // with the bare note file name as its location, and every other file there is
                    // skipped.
                    if (location.StartsWith(AttachmentFileNames.NotesFolderName + Decode("Þ", "lò;W9\u0090N(Ñ7"), StringComparison.InvariantCultureIgnoreCase)) {
                        if (hasNotesAttachment || !location.Equals(
                                AttachmentFileNames.NotesFolderName + Decode("÷", "`|I²Ý_\r") + AttachmentFileNames.GetNoteFileName(NoteType.Html),
                                StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        type = AttachmentType.InternalNotes;
                        location = AttachmentFileNames.GetNoteFileName(NoteType.Html);
                    }
                } else if (sanitizedName != fileInfo.Name) {
                    var sanitizedLocation = location.Replace(fileInfo.Name, sanitizedName);
                    var currentPath = Path.Combine(sourceDirectory, location);
                    var sanitizedPath = Path.Combine(sourceDirectory, sanitizedLocation);
                    Logger.Info(LogEntry.Format(
                        Decode("&\u0016\u00A0æøúõÇ\u008AÄÖÌ§«±û\u0081\u0081\u0091\u0085\u009FeyqiQ\tYY\u001E#%??\u000F\t\u0002\u0013Q¤ßúüâÕÏÜÒã½¸´³Æ\u008C\u0080\u008Ffgal?RB\u0014V-?5w8\u000C\0\u0016Z¦", "\u00993'~´\u008F")
                        + currentPath + Decode("\u0096\u0098Ë©íó", "^wÏ\u000CY&Z\u00A0à¡@") + sanitizedPath + Decode("¥§", ""),
                        Array.Empty<object>()), 261);
                    try {
                        File.Move(currentPath, sanitizedPath);
                        // The finally block still runs before this continue, so the user message
                        // about the sanitized name is added whether the move succeeded or threw.
                        continue;
                    } catch (IOException) {
                        Logger.Warn(LogEntry.Format(
                            Decode("ú¢£½½»Æ\u0099\u009BÛneg}?@DX^bn", "¦¦ê\u0084Ö:¡õt\u0003")
                            + currentPath + Decode("\\¢ýÿ·¹", ">0ÉCrï\t¯¿:B") + sanitizedPath + Decode("¶¶", "H~\u0019±èõ"),
                            Array.Empty<object>()), 265);
                        continue;
                    } finally {
                        userInteraction.AddMessage(UserMessage.Create(
                            Localization.GetString(Decode("", "pY!Ô\u0019©:5\u008B"), new[] { sanitizedName }),
                            UserMessage.MessageCategory.Attachments, MessageSeverity.Information));
                    }
                }

                // A new record takes the file's current size and UTC write time, which later
                // change detection compares against.
                var newAttachment = new Attachment(brain.Id, sourceId, sourceType, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, type, position);
                if (type == AttachmentType.InternalNotes)
                    newAttachment.NoteType = NoteType.Text;
                attachmentsToAdd.Add(newAttachment);
            }

            foreach (var directory in directories) {
                var relativePath = directory.Substring(sourceDirectory.Length + 1);
                // The notes folder itself never becomes a directory attachment, because its
                // content is handled as a notes attachment above.
                if (relativePath.Equals(AttachmentFileNames.NotesFolderName, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                var directoryInfo = new DirectoryInfo(directory);
                var location = relativePath;
                AttachmentType type;
                if (directoryInfo.Name == relativePath) {
                    type = AttachmentType.InternalDirectory;
                } else {
                    type = AttachmentType.InternalNestedDirectory;
                    if (Path.DirectorySeparatorChar == '\\')
                        location = location.Replace('\\', '/');
                }
                // Directory records have a length of zero and no modification time.
                attachmentsToAdd.Add(new Attachment(brain.Id, sourceId, sourceType, directoryInfo.Name, location, 0L, null, type, position));
            }

            // When the source kind is unknown, it is taken from whichever lookup finds the id,
            // thought first, then link. If neither finds it, the request ends here with no
            // removals, additions or updates at all.
            if (attachmentsToAdd.Count > 0 && sourceType == Attachment.SourceKind.Unknown) {
                Attachment.SourceKind resolvedSourceType;
                if (attachmentService.GetThought(brain, sourceId).Found()) {
                    resolvedSourceType = Attachment.SourceKind.Thought;
                } else if (attachmentService.GetLink(brain, sourceId).Found()) {
                    resolvedSourceType = Attachment.SourceKind.Link;
                } else {
                    Logger.Info(LogEntry.Format(
                        Decode("Âçúúù\u0084ÅÝÍà«¡¶½\u0097\u008FÑ\u0099 sfziDBE\u0018P4m82\u000C\u0002P\0\u0017ñä³óÅ\u0088Ô\u0086Àêë³\u00AD\u0094\u0086\u008D\u009D\u0091aefjtHoQXm\t>-1\u0012WT\0³ô¾·ØÌÞÀÎá©»¢¼\u0087\u0083\u009F\u009Co|56f\u0017V\u0012y`<|(r", "Ãßêò\u008F\u0003"),
                        new object[] { sourceId, attachmentsToAdd.Count, attachmentsToAdd[0].Location, attachmentsToAdd[0].Name }), 330);
                    return;
                }
                foreach (var attachment in attachmentsToAdd)
                    attachment.SourceType = resolvedSourceType;
            }

            // The deletedPaths check and its removal happen under the same lock that
            // RegisterDeletedPath takes.
            lock (syncLock) {
                RemoveContentsOfMissingDirectories(resolver, missingAttachments);
                foreach (var attachment in missingAttachments) {
                    var normalizedPath = resolver.GetAttachmentPath(attachment).Normalize().ToLower();
                    // A missing attachment is deleted only if its path was announced as deleted,
                    // and that announcement is used up here. Any other missing file record stays
                    // in the database.
                    if (deletedPaths.Contains(normalizedPath)) {
                        deletedPaths.Remove(normalizedPath);
                        attachmentsToRemove.Add(attachment);
                    } else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.InternalNestedDirectory) {
                        // A missing directory record created under a minute ago is also deleted;
                        // older ones without an announcement are kept.
                        if ((DateTime.UtcNow - attachment.CreationDateTime).TotalMinutes < 1)
                            attachmentsToRemove.Add(attachment);
                    }
                }
            }

            // Nothing to write, so no transaction is opened.
            if (attachmentsToRemove.Count == 0 && attachmentsToAdd.Count == 0 && changedAttachments.Count == 0)
                return;

            using (BrainTransaction transaction = transactionFactory.BeginTransaction(brain)) {
                foreach (var attachment in attachmentsToRemove) {
                    // When the service refuses the delete for lack of permission, the attachment
                    // is restored through the client logic and the user is told its path.
                    if (attachmentService.DeleteAttachment(transaction, attachment.Id, false).IsPermissionDenied()) {
                        clientLogic.RestoreAttachment(brain.LocalId, brain.Id, attachment.Id);
                        var attachmentPath = resolver.GetAttachmentPath(attachment);
                        userInteraction.ShowNotification(
                            Localization.GetString(Decode("\u00074+,\u0007\n\u0011U×çñâêÍÃÁÓ»\u00AD«\u0090´\u0088\u008E¶\u009Cmm{s", "}\u008AÛfT"), 0, false),
                            Localization.GetString(Decode("$\u0015\u0004\räëö´ôÆÎÃÉ¬¤\u00A0°\u009A\u0082\u008A³\u0095hnV|LBZP", "9\u00866s?6Á"), 1, new[] { attachmentPath }));
                    }
                }

                // In a brain that is not editable, found items are not recorded. Files are moved
                // out to the desktop instead, and a single warning is shown after the loop.
                if (!brain.IsEditable && attachmentsToAdd.Count > 0) {
                    foreach (var attachment in attachmentsToAdd) {
                        var attachmentPath = resolver.GetAttachmentPath(attachment);
                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalNestedFile)
                        {
                            MoveFileToDesktop(attachmentPath);
                        }
                        else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.InternalNestedDirectory)
                        {
                            RelocateDirectory(attachmentPath);
                        }
                    }
                    userInteraction.ShowWarning(UserWarning.AttachmentsMovedToDesktop);
                } else {
                    foreach (var attachment in attachmentsToAdd) {
                        var result = attachmentService.AddAttachment(transaction, attachment, false, null, true, "");
                        // A permission refusal leaves the new item unrecorded, so it is moved out
                        // of the attachment directory after the user is notified.
                        if (result.IsPermissionDenied()) {
                            var attachmentPath = resolver.GetAttachmentPath(attachment);
                            userInteraction.ShowNotification(
                                Localization.GetString(Decode("ÞÿÒÛÎÑØê\u009E¼¸\u0095\u0093\u0086\u009A\u008Emqw}fNBP\u007F++??:", "_g6\u0096vf±-"), 0, false),
                                Localization.GetString(Decode("\u00A1\u008F\u0081\u008C\u00A6¬Ã\u00B9\u0086±¿½§·¶Ïº\u0081¸", "/3\u0097±\u008F."), 1, new[] { attachmentPath }));
                            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalNestedFile)
                            {
                                MoveFileToDesktop(attachmentPath);
                            }
                            else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.InternalNestedDirectory)
                            {
                                RelocateDirectory(attachmentPath);
                            }
                        } else if (result.HasFailed()) {
                            var attachmentPath = resolver.GetAttachmentPath(attachment);
                            // Add failures for names longer than 150 characters offer a rename,
                            // and any other failure is logged and reported with the first error.
                            if (attachment.Name.Length > 150) {
                                var options = new[] {
                                    Localization.GetString(Decode("ÃýûâòÊ\u0085æËµ©\u00AD´¨\u0086", ""), 0, false),
                                    Localization.GetString(Decode("╛­²³§", ""), 0, false),
                                };
                                var title = Localization.GetString(Decode("PAXAX'\"`\u0013=\n\u0006\u0014\u001C+éÌðÿãÝÄÖÝ\u00AD¡¶´\u0095¦\u008E\u009B\u0098Qc|VNFH", "&Ì·rÒ."), 0, false);
                                var question = Localization.GetString(
                                    Decode("êËÆÏ¢\u00AD´ö\u0099\u0087\u0084\u0098\u009Eg^~Y{Bl@O#*8:;\u000B\u0018=\u001BìíÛùòèÄÜÞ", "·¹\u00015²\u0005"),
                                    1, new[] { attachment.Name, 150.ToString(Decode("Ï¸", "")) });
                                // Only the first option renames. The name is cut to 150 characters
                                // with the extension kept, so a 160-character name ending in
                                // ".txt" becomes its first 146 characters plus ".txt". The renamed
                                // item is not recorded in this pass.
                                if (userInteraction.AskQuestion(title, question, options) == options[0]) {
                                    var extension = Path.GetExtension(attachmentPath);
                                    var directoryName = Path.GetDirectoryName(attachmentPath);
                                    string shortenedName;
                                    if (extension != null && extension.Length > 0)
                                        shortenedName = attachment.Name.Substring(0, 150 - extension.Length) + extension;
                                    else
                                        shortenedName = attachment.Name.Substring(0, 150);
                                    var shortenedPath = Path.Combine(directoryName, shortenedName);
                                    // The entry may be a file or a directory, so both are checked
                                    // before moving.
                                    if (File.Exists(attachmentPath))
                                        File.Move(attachmentPath, shortenedPath);
                                    else if (Directory.Exists(attachmentPath))
                                        Directory.Move(attachmentPath, shortenedPath);
                                }
                            } else {
                                Logger.Warn(LogEntry.Format(
                                    Decode("-\u0013\u0010ìâêµèÌ\u008AÐÌË§®¼û", "") + attachmentPath + Decode(")oCJP4wt", "Ð\u00A0\t¨") + result.Errors[0],
                                    Array.Empty<object>()), 437);
                                userInteraction.ShowNotification(
                                    Localization.GetString(Decode("ÕúÕÞÕÜ§ç\u0096¶·\u0089\u0089\u0097®mHts_QXRY)%*8)", ""), 0, false),
                                    Localization.GetString(Decode("", "ÕÊ]Ó8çí´yVr"), 1, new[] { attachment.Name, result.Errors[0] }));
                            }
                        }
                    }
                }

                // Changed files get their stored write time and length refreshed from the disk.
                foreach (var attachment in changedAttachments) {
                    var attachmentPath = resolver.GetAttachmentPath(attachment);
                    var fileInfo = new FileInfo(attachmentPath);
                    // If permission is denied, the record is restored, the file is moved out, and
                    // the new location is recorded only when a move actually returned a path.
                    if (attachmentService.UpdateAttachmentFileInfo(transaction, attachment.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length).IsPermissionDenied()) {
                        clientLogic.RestoreAttachment(brain.LocalId, brain.Id, attachment.Id);

                        string relocatedPath = null;
                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalNestedFile)
                        {
                            relocatedPath = MoveFileToDesktop(attachmentPath);
                        }
                        else if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.InternalNestedDirectory)
                        {
                            relocatedPath = RelocateDirectory(attachmentPath);
                        }

                        if (relocatedPath != null) {
                            attachmentService.RecordRelocatedAttachmentFile(transaction, attachment.Id, relocatedPath);
                        }

                        userInteraction.ShowNotification(
                            Localization.GetString(Decode("#\u0010\u000Fðëöý±óÃÕÎ¶¡¿¥·\u009F\u0089\u0097¼keuTvDBT_", "êBÔlW*tü"), 0, false),
                            Localization.GetString(Decode("ÆÒÇÖ×Êâð·õù\u0082Ç¿Ñ×ÍÜÌÚ\u00A8±¾­¶³²ÀÃÄÅÑúò", "\u0010&?À(\u000Cþ\u000CìÈ"), 1, new[] { attachmentPath }));
                    } else {
                        var fileExtension = Path.GetExtension(attachmentPath).ToLower();
                        // After a successful update of an image, its cached image and thumbnail
                        // are dropped so the new content is loaded next time; this applies only to
                        // the two file types listed.
                        if (AttachmentService.ImageExtensions.Contains(fileExtension)) {
                            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.ExternalFile) {
                                graphicsManager.ImageCache.Remove(attachmentPath);
                                Ixlerio.Imaging.ThumbnailCache.Instance.Invalidate(attachmentPath, null);
                            }
                        }
                    }
                }

                // Every removal, addition and update of this request is committed together here.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Drops from the missing list every attachment that lies inside a missing directory
        /// attachment, so only the outermost missing directory is handled by the caller. With zero
        /// or one entries there is nothing to drop.
        /// </summary>
        private void RemoveContentsOfMissingDirectories(
            IBrainFilePathResolver resolver, List<Attachment> missingAttachments) {
            if (missingAttachments.Count <= 1)
                return;
            var sortedPaths = new List<Tuple<string, Attachment>>();
            var containedAttachments = new List<Attachment>();
            foreach (var attachment in missingAttachments) {
                var path = resolver.GetAttachmentPath(attachment).Normalize().ToLower();
                // The trailing separator makes the prefix test match only true descendants. For
                // example, "a\dir\" is not a prefix of "a\dir2\x\".
                sortedPaths.Add(new Tuple<string, Attachment>(path + Path.DirectorySeparatorChar, attachment));
            }

            sortedPaths.Sort((first, second) => first.Item1.CompareTo(second.Item1));

            // Remove contents of attachment source directories that were in the list. Leave the directories themselves.
            for (var index = 0; index < sortedPaths.Count; ++index) {
                if (sortedPaths[index].Item2.Type == AttachmentType.InternalDirectory || sortedPaths[index].Item2.Type == AttachmentType.InternalNestedDirectory) {
                    var directoryEntry = sortedPaths[index];

                    int nextIndex;
                    for (nextIndex = index + 1; nextIndex < sortedPaths.Count; ++nextIndex) {
                        // The inner scan takes the consecutive entries after the directory that
                        // start with its path and stops at the first that does not.
                        if (!sortedPaths[nextIndex].Item1.StartsWith(directoryEntry.Item1))
                            break;

                        containedAttachments.Add(sortedPaths[nextIndex].Item2);
                    }

                    // The index skips past the entries just collected, so directories nested
                    // inside a missing directory are not scanned again.
                    index = nextIndex - 1;
                }
            }

            // Remove attachments that reside within a missing attachment directory.
            missingAttachments.RemoveAll(attachment => containedAttachments.Contains(attachment));
        }

        /// <summary>
        /// Paths are normalized and lower-cased the same way as in the verification lookup, so a
        /// registered path matches the missing attachment's path regardless of case.
        /// </summary>
        internal void RegisterDeletedPath(string path) {
            lock (syncLock) {
                deletedPaths.Add(path.Normalize().ToLower());
            }
        }

        /// <summary>
        /// Moves the file to the user's desktop under its own name, or under a unique variant when
        /// that name is taken, and returns the new path. On any exception it notifies the user with
        /// the exception message and returns null.
        /// </summary>
        private string MoveFileToDesktop(string filePath) {
            var fileName = Path.GetFileName(filePath);
            var desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            if (File.Exists(desktopPath))
                desktopPath = FileUtilities.GetUniqueFilePath(desktopPath);

            try {
                System.IO.File.Move(filePath, desktopPath);
                return desktopPath;
            } catch (System.Exception exception) {
                userInteraction.ShowNotification(Localization.GetString(Decode("9ñøþê±âÈÇÐ¶¦\u00A0\u0080¬\u008C\u0098\u0096¿p{\u007Fe", ""), 0, false), exception.Message);
                return null;
            }
        }

        private string RelocateDirectory(string directoryPath) {
            return null;
        }

        /// <summary>
        /// The logger is created once per type, from a decoded name.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(Decode("°×óôøôÿ¥¿»Ñ<;>:009þº©ÁÆ¿žÇÓ<£ÉÚ:ÈÚÙ¨¼đ»ß", "P]Ã¶¬È.a"));
    }
}
