/*
 * Relocates stored attachments between the internal store and outside paths, either one at a time
 * or in a batch, and records each change for undo and audit. OpenOrCreateAttachment loads the
 * record for update and copies or moves its blob to the destination. It then flips the record
 * between internal and external, saves it, renames it to match the destination file name, writes
 * paired log and audit entries, and clears caches. MoveAttachments resolves a destination for each
 * id, calls OpenOrCreateAttachment, and gathers any errors into one response while reporting
 * progress through a callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio.Common.Logging;
using WelreLio.Core.Changes;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
namespace WelreLio.Core
{
    public partial class AttachmentService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns Unauthorized before touching any data. Every IOException from the blob transfer
        /// returns an Error before the record, history or caches change. Any other exception is
        /// logged and returned as an Error holding its message, or rethrown when a debugger is
        /// attached. destinationPath supplies both the blob target and, through its file name, the
        /// new Location or Name.
        /// </summary>
        public AttachmentResponse OpenOrCreateAttachment(IxviTixContext context, Guid attachmentId, string originalPath, string destinationPath, AttachmentStoreType targetStoreType)
        {
            if (!context.Brain.IsAuthorized)
            {
                return ResponseFactory<AttachmentResponse>.Unauthorized();
            }
            try
            {
                Thutex thutex = context.EntityStore.LoadForUpdate<Thutex>(attachmentId);
                string fileName = Path.GetFileName(destinationPath);
                // Copying an internal file or folder out exports its blob and returns at once. The
                // record stays internal, and no pending change, history entry or cache clear is
                // made.
                if (targetStoreType == AttachmentStoreType.Copy && (thutex.Type == AttachmentType.InternalFile || thutex.Type == AttachmentType.InternalFolder))
                {
                    try
                    {
                        _xxx_xxxx__x___.CopyBlobHavingName(context.Brain, thutex, destinationPath);
                    }
                    catch (IOException ex)
                    {
                        __xx_x_xx____x___x___x.LogWarning(LogFormat.Format(DecryptString("vVW))7z\u0015\u0007O5\u0012ôò²ÿÉËË\u0095Ù»©´¨«\u008F\u0082\u009AÁ#", "") + $"{ex}", Array.Empty<object>()), 3737);
                        return ResponseFactory<AttachmentResponse>.Error(new string[]
                        {
                            Localizer.GetText(DecryptString("-\u001D\u0004\u0012ö¥ÑöÐÞèÔÕ¯¯µ\u009E¶\u008A\u0088¹\u009AzhtTpEFQ_", "¹\u008Fv¨PÂD\u009E\u000CÜ;"), 0, false)
                        });
                    }
                    return AttachmentResponse.Success(new List<Thutex> { thutex });
                }
                // Move notifies one event and moves the blob. Any other store type, including Copy
                // of an external attachment, notifies a different event and copies the blob.
                if (targetStoreType == AttachmentStoreType.Move)
                {
                    try
                    {
                        context.NotifyEvent(DecryptString("\u0084¶»\u0089Ã¹\u0094uoPlkGN\\V''$\u001E0\u0011\u0003<\u000FõçéÔïÅÂÜ", "cÀLa½ÚV\u0004Ï¹"), new string[0]);
                        _xxx_xxxx__x___.MoveBlobHavingName(context.Brain, thutex, destinationPath);
                    }
                    catch (IOException ex)
                    {
                        __xx_x_xx____x___x___x.LogWarning(LogFormat.Format(DecryptString("´\u0098hdjr=PD\u0012T/1+u:\n\u0006\u0014X\u001AþîñëÖÀßÙ\u0084å", "s,áq2í\u008ADs\u0008\u0096ÉP\n\u00A0zJ") + $"{ex}", Array.Empty<object>()), 3748);
                        return ResponseFactory<AttachmentResponse>.Error(new string[]
                        {
                            Localizer.GetText(DecryptString("\u00019 6\u0012I#\u001A\næÌðñóÃÉòÒ®¬\u009D¶§\u0087\u0089¿\u0095abus", "qv*2Û"), 0, false)
                        });
                    }
                }
                else
                {
                    try
                    {
                        context.NotifyEvent(DecryptString("\u009F¿¼°È®\u009B\u008BzKel~EEY^,=\u00199*\n#\u0006\u000EîîÍäüÍÅ", ""), new string[0]);
                        _xxx_xxxx__x___.CopyBlobHavingName(context.Brain, thutex, destinationPath);
                    }
                    catch (IOException ex)
                    {
                        __xx_x_xx____x___x___x.LogWarning(LogFormat.Format(DecryptString("", "\u00AD²R\u000C¾") + $"{ex}", Array.Empty<object>()), 3757);
                        return ResponseFactory<AttachmentResponse>.Error(new string[]
                        {
                            Localizer.GetText(DecryptString("ÂüçóÑ\u0084ò×Ï¿\u008Bµ²\u008E\u008C\u0094±\u0097jhYz[KU{Q&'6>", "ï\u008A\u0099s0C-"), 0, false)
                        });
                    }
                }
                // The pending change and the update log entry are recorded before the record is
                // changed.
                context.History.Pending.EnsureExists();
                context.History.Pending.Insert(new PendingChange(attachmentId));
                context.History.LogTrackChange(thutex, ChangeAction.Update);
                // Each type turns into its opposite. Internal records keep only the file name, and
                // external records keep the full path. For destinationPath "C:\out\a.txt", an
                // external file becomes internal with Location "a.txt", and an internal file
                // becomes external with Location "C:\out\a.txt". A type outside these four keeps
                // its Location and Type but is still saved and tracked.
                if (thutex.Type == AttachmentType.ExternalFile)
                {
                    thutex.Location = fileName;
                    thutex.Type = AttachmentType.InternalFile;
                }
                else if (thutex.Type == AttachmentType.InternalFile)
                {
                    thutex.Location = destinationPath;
                    thutex.Type = AttachmentType.ExternalFile;
                }
                else if (thutex.Type == AttachmentType.ExternalFolder)
                {
                    thutex.Location = fileName;
                    thutex.Type = AttachmentType.InternalFolder;
                }
                else if (thutex.Type == AttachmentType.InternalFolder)
                {
                    thutex.Location = destinationPath;
                    thutex.Type = AttachmentType.ExternalFolder;
                }
                context.EntityStore.UpdateWithConcurrency(thutex, true, true, false);
                // The location change is tracked from the caller's originalPath, not from the
                // Location the record held before this call.
                TrackChange(context, thutex, ThutexChangeLog.Kind.ChangedLocation, originalPath, thutex.Location);
                // A second concurrency-checked save runs only when the destination file name
                // differs from the current Name, so that the name change gets its own tracked
                // entry.
                if (fileName != thutex.Name)
                {
                    string oldValue2 = thutex.Name;
                    thutex.Name = fileName;
                    context.EntityStore.UpdateWithConcurrency(thutex, true, true, false);
                    TrackChange(context, thutex, ThutexChangeLog.Kind.ChangedName, oldValue2, thutex.Name);
                }
                // Each log entry is paired with the audit action that reverses it. A move is keyed
                // by originalPath. Any other type is keyed by a new Guid created per call, which
                // links the trash entry in the log to its restore entry in the audit.
                if (targetStoreType == AttachmentStoreType.Move)
                {
                    context.History.LogTrackChange(thutex, ChangeAction.MoveAttachmentToPath, originalPath);
                    context.History.AuditTrackChange(thutex, ChangeAction.RestoreAttachmentFromPath, originalPath);
                }
                else
                {
                    Guid guid = Guid.NewGuid();
                    context.History.LogTrackChange(thutex, ChangeAction.MoveAttachmentToTrash, guid);
                    context.History.AuditTrackChange(thutex, ChangeAction.RestoreAttachmentFromTrash, guid);
                }
                context.History.AuditTrackChange(thutex, ChangeAction.Update);
                // The source is touched and its artifact cache and this record's thought cache are
                // cleared, so that readers see the new location.
                TouchSourceAndTarget(context, thutex.SourceId, true);
                context.CacheProvider.ClearArtifactCache(new Guid?(thutex.SourceId), false);
                context.CacheProvider.ClearThoughtCaches(new Guid[]
                {
                    thutex.Id
                });
                return AttachmentResponse.Success(new List<Thutex> { thutex });
            }
            catch (Exception ex2)
            {
                __xx_x_xx____x___x___x.LogError(LogFormat.Format(DecryptString("\tIý", ""), new object[] { ex2 }), 3806);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ResponseFactory<AttachmentResponse>.Error(new string[]
                {
                    ex2.Message
                });
            }
        }
        /// <summary>
        /// For usePath, paths holds full destination paths. Otherwise it holds names that are
        /// placed in the directory resolved for each record's SourceId. pathsByName supplies the
        /// originalPath given to OpenOrCreateAttachment. A missing key in either dictionary throws
        /// inside the loop and is recorded as that item's error.
        /// </summary>
        public AttachmentResponse MoveAttachments(IxviTixContext context, List<Guid> thutexIds, Dictionary<Guid, string> paths, Dictionary<Guid, string> pathsByName, AttachmentStoreType targetStoreType, bool usePath, Action<int> iHaveMovedTh)
        {
            BrainInfo brain = context.Brain;
            if (!brain.IsAuthorized)
            {
                return ResponseFactory<AttachmentResponse>.Unauthorized();
            }
            // One batch-level event is sent before the loop unless the batch is a Copy to explicit
            // paths. OpenOrCreateAttachment may still notify its own event for each item.
            if (!(targetStoreType == AttachmentStoreType.Copy && usePath))
            {
                if (targetStoreType == AttachmentStoreType.Move)
                {
                    context.NotifyEvent(DecryptString("¼\u009E\u0093\u0091(@{mGhDC_&$>?\u000F\u001C\u001C?\u0013ðäÐëÁÎÀ", "ßL.\u008FÁÖG¨"), new string[0]);
                }
                else
                {
                    context.NotifyEvent(DecryptString("{[X,d\u00127/\u001F,\0\u000FãêøúûËØÀó¯¼\u00A0\u0094¯\u0085\u0082\u009C", "Y¾y\u009C_"), new string[0]);
                }
            }
            // The response collects the errors from all items, and the loop goes on after a
            // failure.
            AttachmentResponse attachmentResponse = new AttachmentResponse();
            int cnt = 0;
            foreach (Guid thutexId in thutexIds)
            {
                try
                {
                    Thutex thutex = context.EntityStore.LoadForUpdate<Thutex>(thutexId);
                    string path;
                    if (usePath)
                    {
                        path = paths[thutexId];
                    }
                    else
                    {
                        string path2 = ___xx__xx_x___x_x_x_x_xx.GetBrdbFilePathResolverFor(context.Brain).ResolveBrcbFilePath(thutex.SourceId);
                        // Creating the source directory first lets the blob transfer write into
                        // it. An existing directory is left as it is.
                        Directory.CreateDirectory(path2);
                        path = Path.Combine(path2, paths[thutexId]);
                    }
                    AttachmentResponse attachmentResponse2 = OpenOrCreateAttachment(context, thutexId, pathsByName[thutexId], path, targetStoreType);
                    if (attachmentResponse2.IsError())
                    {
                        attachmentResponse.Errors.AddRange(attachmentResponse2.Errors);
                    }
                }
                catch (Exception ex)
                {
                    __xx_x_xx____x___x___x.LogError(LogFormat.Format(DecryptString("'S\u0017", "p$ñÕ}¯E,"), new object[] { ex }), 3851);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    // The exception message goes through the same Error factory as other failures,
                    // and only its Errors list is kept.
                    attachmentResponse.Errors.AddRange(ResponseFactory<AttachmentResponse>.Error(new string[]
                    {
                        ex.Message
                    }).Errors);
                }
                // The counter and callback advance only while the combined response is still OK.
                // For three items that all succeed, iHaveMovedTh receives 1, 2 and 3.
                if (attachmentResponse.IsOk())
                {
                    cnt++;
                    iHaveMovedTh?.Invoke(cnt);
                }
            }
            return attachmentResponse;
        }
    }
}
