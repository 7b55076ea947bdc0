/*
 * Relocates attachments by moving or copying their files, then updates each stored record and
 * records history, undo and redo steps. RelocateAttachments loops over a batch, resolves every
 * target path and calls RelocateAttachment once per item, gathering errors into one result.
 * RelocateAttachment performs the file operation first and only touches the database once that
 * succeeds. Status text and log messages go through DecodeString, and errors are returned as
 * OperationResult failures instead of being thrown, except while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio.Domain.Models;
using WelreLio.Domain.Response;
using WelreLio.Domain.Undo;
using WelreLio.Sys.Logging;

namespace WelreLio.Domain
{
    public partial class AttachmentService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Moves or copies a single attachment to a new location and records the change.
        /// </summary>
        /// <param name="session">Session of welrelio that owns the attachment.</param>
        /// <param name="attachmentId">ID of the attachment being processed.</param>
        /// <param name="oldLocation">Previous location, kept for history and undo.</param>
        /// <param name="newPath">Target path of the attachment.</param>
        /// <param name="operation">Selects whether the attachment is moved or copied.</param>
        public OperationResult RelocateAttachment(BrainSession session, Guid attachmentId, string oldLocation, string newPath, AttachmentOperation operation)
        {
            // A read-only brain is rejected before anything is read or changed.
            if (!session.Brain.IsWritable)
            {
                return ResultFactory<OperationResult>.ReadOnly();
            }

            // Any exception not caught by an inner handler, including one from loading the record,
            // ends here and becomes a failure result.
            try
            {
                var file = session.Database.Get<Attachment>(attachmentId);
                // Only the last path segment is kept, for example "C:\docs\a.pdf" gives "a.pdf".
                // It later becomes the stored location of files made internal and the attachment
                // name.
                var fileName = Path.GetFileName(newPath);

                // Copying an internal file or folder returns right after the copy, with no record
                // update, history or undo steps. Copying an external item falls through to the
                // else branch below, which copies it again through the general path.
                if (operation == AttachmentOperation.Copy)
                {
                    if (file.Type == AttachmentType.InternalFile || file.Type == AttachmentType.InternalFolder)
                    {
                        try
                        {
                            __x_________x____xx_x_x_.CopyAttachment(session.Brain, file, newPath);
                        }
                        catch (IOException exCopy)
                        {
                            __x_xx_x____x__xxxxx_xxx.Warning(LogText.Format(DecodeString("", "7d¯\u001D¢°Ô0Oüºô") + $"{exCopy}", Array.Empty<object>()), 3755);
                            return ResultFactory<OperationResult>.Failure(new[] { Localizer.GetText(DecodeString("1\tðæâ¹ÝÊÜÊü\u00A0¡£³¹¢\u0082\u009E\u009CLivtxhDQR%#", "Å¨ù\u000Cü/\u007F"), 0, false) });
                        }

                        return OperationResult.Success(new List<Attachment> { file });
                    }
                }

                // Move uses MoveAttachment and any other operation uses CopyAttachment. An
                // IOException from either is logged as a warning and returned as a localized
                // failure, so the database is left unchanged.
                if (operation == AttachmentOperation.Move)
                {
                    try
                    {
                        session.ReportStatus(DecodeString("\u00ADnca;QL\\TyK2,73\u000F\u000C\u001E\u00037ëøüÕÔÜÀÐÿ¶ª»·", "B\u000Br9Vo`ùUá"), Array.Empty<string>());
                        __x_________x____xx_x_x_.MoveAttachment(session.Brain, file, newPath);
                    }
                    catch (IOException ex)
                    {
                        __x_xx_x____x__xxxxx_xxx.Warning(LogText.Format(DecodeString("", "") + $"{ex}", Array.Empty<object>()), 3766);
                        return ResultFactory<OperationResult>.Failure(new[] { Localizer.GetText(DecodeString("\u0007;\"8,K!\u001C\u000CäÎîÿñÁÏôÐ¬¢\u0083´¥\u0081\u008F½\u0097clkq", "Îö\roéÔ#¿Fßk"), 0, false) });
                    }
                }
                else
                {
                    try
                    {
                        session.ReportStatus(DecodeString("", "¬ÛH¼°ôE\u009B"), Array.Empty<string>());
                        __x_________x____xx_x_x_.CopyAttachment(session.Brain, file, newPath);
                    }
                    catch (IOException ex)
                    {
                        __x_xx_x____x__xxxxx_xxx.Warning(LogText.Format(DecodeString("", "Q²çì4>ý{") + $"{ex}", Array.Empty<object>()), 3775);
                        return ResultFactory<OperationResult>.Failure(new[] { Localizer.GetText(DecodeString("tJM)?z\u0018\r\u0019\t1\u001FìàöþçÁÃÓð¥²°¼¬\u0088\u008D\u009E\u0099`", "m[\u007Fè&ïÜ!ðð.\u009ED<"), 0, false) });
                    }
                }

                // The undo transaction starts only after the file operation has succeeded. The
                // Update undo step is added before Location, Type or Name are changed.
                session.UndoManager.Transaction.Begin();
                session.UndoManager.Transaction.SetSubject(new EntityReference(attachmentId));
                session.UndoManager.AddUndoStep(file, UndoAction.Update);

                // Relocation flips the attachment between internal and external. An item made
                // internal stores only its file name, while an item made external stores the full
                // new path.
                if (file.Type == AttachmentType.ExternalFile)
                {
                    file.Location = fileName;
                    file.Type = AttachmentType.InternalFile;
                }
                else if (file.Type == AttachmentType.InternalFile)
                {
                    file.Location = newPath;
                    file.Type = AttachmentType.ExternalFile;
                }
                else if (file.Type == AttachmentType.ExternalFolder)
                {
                    file.Location = fileName;
                    file.Type = AttachmentType.InternalFolder;
                }
                else if (file.Type == AttachmentType.InternalFolder)
                {
                    file.Location = newPath;
                    file.Type = AttachmentType.ExternalFolder;
                }

                // The record is saved and the location change logged before the name is compared,
                // so the history entry holds the new location.
                session.Database.Save(file, true, false);

                AddHistoryEntry(session, file, HistoryEntry.ChangeKind.ChangedLocation, oldLocation, file.Location);

                // A differing file name triggers a second save and a separate name-change history
                // entry, so renaming through the target path is captured as its own change.
                if (fileName != file.Name)
                {
                    var oldName = file.Name;
                    file.Name = fileName;
                    session.Database.Save(file, true, false);

                    AddHistoryEntry(session, file, HistoryEntry.ChangeKind.ChangedName, oldName, file.Name);
                }

                // A move stores the old location in both the undo and redo steps. A copy instead
                // gets a fresh Guid shared by its trash undo step and restore redo step, so both
                // refer to the same trash entry.
                if (operation == AttachmentOperation.Move)
                {
                    session.UndoManager.AddUndoStep(file, UndoAction.MoveAttachmentToPath, oldLocation);
                    session.UndoManager.AddRedoStep(file, UndoAction.RestoreAttachmentFromPath, oldLocation);
                }
                else
                {
                    var newId = Guid.NewGuid();
                    session.UndoManager.AddUndoStep(file, UndoAction.MoveAttachmentToTrash, newId);
                    session.UndoManager.AddRedoStep(file, UndoAction.RestoreAttachmentFromTrash, newId);
                }

                // This Update redo step is added after all field changes, pairing with the Update
                // undo step recorded before them.
                session.UndoManager.AddRedoStep(file, UndoAction.Update);

                // The owning thought is touched and notified, and listeners receive the changed
                // attachment ID.
                TouchSource(session, file.SourceId, true);
                session.Events.RaiseThoughtChanged((Guid?)file.SourceId, false);
                session.Events.RaiseAttachmentsChanged(new[] { file.Id });

                return OperationResult.Success(new List<Attachment> { file });
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx.Error(LogText.Format(DecodeString("£ï\u009B", ""), new object[] { ex }), 3824);
                // When a debugger is attached the exception is rethrown rather than turned into a
                // failure result.
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ResultFactory<OperationResult>.Failure(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Moves or copies a set of attachments and raises progress after each item while no error has occurred.
        /// </summary>
        /// <param name="session">Session of welrelio that owns the attachments.</param>
        /// <param name="ids">IDs of the attachments included in the batch.</param>
        /// <param name="targetPaths">Attachment IDs mapped to their target paths or file names.</param>
        /// <param name="oldLocations">Attachment IDs mapped to their previous locations.</param>
        /// <param name="operation">Selects whether the attachments are moved or copied.</param>
        /// <param name="toExternalPaths">Whether the target paths are used as given instead of being placed in the attachment folder of the owning thought.</param>
        /// <param name="progress">Invoked after each counted item with the completed count.</param>
        public OperationResult RelocateAttachments(BrainSession session, List<Guid> ids, Dictionary<Guid, string> targetPaths, Dictionary<Guid, string> oldLocations, AttachmentOperation operation, bool toExternalPaths, Action<int> progress)
        {
            var brain = session.Brain;
            if (!brain.IsWritable)
            {
                return ResultFactory<OperationResult>.ReadOnly();
            }

            // One batch-level status message is reported for moves and for copies into the
            // attachment folder. Copies to external paths report none here.
            if (!(operation == AttachmentOperation.Copy && toExternalPaths))
            {
                if (operation == AttachmentOperation.Move)
                {
                    session.ReportStatus(DecodeString(";\u001B\u0018ì¤Ü÷éÃìÀÏ£ª¸º»\u008B\u0098\u0080³l}\u007FUlDE]", "\u008Bóôù¬1Z\u0015Lôýû\u001D"), Array.Empty<string>());
                }
                else
                {
                    session.ReportStatus(DecodeString("9\u001D\u001Eî¦ÌùíÝêÆÍ¡¤¦¸¹\u008D\u009E\u0082±nsaWnBC_", "\u009A2,sª\u0004£%8"), Array.Empty<string>());
                }
            }

            // Errors from all items are gathered into this single result. One failing item does
            // not stop the loop.
            var response = new OperationResult();
            var completed = 0;

            foreach (var id in ids)
            {
                try
                {
                    var file = session.Database.Get<Attachment>(id);
                    string resolvedFileName;
                    // With external paths the mapped value is used as a full path. Otherwise it is
                    // treated as a name inside the owning thought's attachment folder, which is
                    // created first if missing.
                    if (toExternalPaths)
                    {
                        resolvedFileName = targetPaths[id];
                    }
                    else
                    {
                        var spp = ____x_x____x_xxxxxx_x_.Create(session.Brain);
                        var sourceFolder = spp.GetAttachmentFolder(file.SourceId);
                        Directory.CreateDirectory(sourceFolder);
                        resolvedFileName = Path.Combine(sourceFolder, targetPaths[id]);
                    }
                    // Each item gets its own RelocateAttachment call, so each has its own undo
                    // transaction and history entries.
                    var single = RelocateAttachment(session, id, oldLocations[id], resolvedFileName, operation);
                    if (single.HasErrors())
                    {
                        response.Errors.AddRange(single.Errors);
                    }
                }
                catch (Exception ex)
                {
                    __x_xx_x____x__xxxxx_xxx.Error(LogText.Format(DecodeString("N\u000C>", "æw\u008CJ"), new object[] { ex }), 3869);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    response.Errors.AddRange(ResultFactory<OperationResult>.Failure(new[] { ex.Message }).Errors);
                }

                // Completed only grows while the accumulated result still reports success. Once
                // any item has added an error, later items no longer advance the count or call
                // progress.
                if (response.IsSuccess())
                {
                    completed++;
                    if (progress != null)
                    {
                        progress(completed);
                    }
                }
            }

            return response;
        }
    }
}
