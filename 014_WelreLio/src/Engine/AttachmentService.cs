/*
 * Moves or copies attachments between an outside location and a per-source attachment folder. Each
 * relocated attachment switches between its internal and external type, and the change is recorded
 * for undo and redo. RelocateAttachments works through a list of ids, builds each target path,
 * calls RelocateAttachment for each one and gathers all errors into a single result.
 * RelocateAttachment does the file step first and stops there if it fails. After that it records
 * undo data, updates and saves the record, logs the changes and refreshes the views.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio.Diagnostics.Logging;
using WelreLio.Engine.Model;
using WelreLio.Engine.Results;
using WelreLio.Engine.Undo;

namespace WelreLio.Engine;

public partial class AttachmentService
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Returns NotAuthorized before reading anything. An IOException from the file step returns a
    /// localized failure. Any other exception is logged and returned as a failure carrying its
    /// message, unless a debugger is attached, in which case it is rethrown.
    /// </summary>
    public OperationResult RelocateAttachment(UserSession userSession, Guid attachmentId, string previousLocation, string targetPath, CopySource source)
    {
        if (!userSession.Brain.IsAuthorized)
        {
            return ResultFactory<OperationResult>.NotAuthorized();
        }
        try
        {
            var attachment = userSession.Repository.Get<Attachment>(attachmentId);

            // Only the last path segment is kept, so "C:\docs\a.pdf" gives "a.pdf". It becomes the
            // Location when the attachment turns internal, and the Name if it differs from the
            // current one.
            var fileName = Path.GetFileName(targetPath);

            if (source == CopySource.Copy)
            {
                // Copying an internal file or folder only copies it out to targetPath and returns
                // at once. No undo group is opened, the record is not changed and nothing is
                // refreshed.
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    try
                    {
                        ___x_xx_xx_x__x_x___x___.CopyAttachment(userSession.Brain, attachment, targetPath);
                    }
                    catch (IOException e)
                    {
                        _xx_____x__x_x____x_x_.Warning(LogText.Format(Decrypt("ÒúËÅÕÓ\u009E±£ó\u0099\u008E\u0098\u0096Ö\u009Bl`v:DPLSM0\"=7ZG", "5Ô\r}gëÎ") + e, Array.Empty<object>()), 3748);
                        return ResultFactory<OperationResult>.Failed(new[] { Localizer.GetText(Decrypt("ÏãêðÔ\u0083÷Ô²°\u0096¶·\u0089\u0089\u0097¼keuZ\u007F\\NVv.+$39", "C\u0018äJÎr\"*\u009C´"), 0, false) });
                    }

                    return OperationResult.Succeeded(new List<Attachment> { attachment });
                }
            }

            // Move, and any other source, opens an undo group before the file step. This includes
            // a Copy of an external attachment, which falls through from above. A failure in the
            // file step returns before the record or the undo stack is touched.
            if (source == CopySource.Move)
            {
                userSession.BeginUndoGroup(Decrypt(";\u001B\u0018ì¤Ü÷éÃìÀÏ£ª¸º»\u008B\u0098º\u0094vf_bjJJqH !!", ""), Array.Empty<string>());

                try
                {
                    ___x_xx_xx_x__x_x___x___.MoveAttachment(userSession.Brain, attachment, targetPath);
                }
                catch (IOException e)
                {
                    _xx_____x__x_x____x_x_.Warning(LogText.Format(Decrypt("dk\u0005y-*<\u00044^K4H@JFBBOMk%)*(%-+$", "lkîj\u009B\u0084VûP\r4&") + e, Array.Empty<object>()), 3759);
                    return ResultFactory<OperationResult>.Failed(new[] { Localizer.GetText(Decrypt("", "\u0008'Î£¾&q½\u0083"), 0, false) });
                }
            }
            else
            {
                userSession.BeginUndoGroup(Decrypt("", "z§,LBsrI<P5"), Array.Empty<string>());

                try
                {
                    ___x_xx_xx_x__x_x___x___.CopyAttachment(userSession.Brain, attachment, targetPath);
                }
                catch (IOException e)
                {
                    _xx_____x__x_x____x_x_.Warning(LogText.Format(Decrypt("³\u009Dmgw}\0SA\u0015_,:(x9\u000F\u0001\u0011[çñóòîÑÅÜÔûè", "I5Ó£áí×\u0005Ç\u0099") + e, Array.Empty<object>()), 3768);
                    return ResultFactory<OperationResult>.Failed(new[] { Localizer.GetText(Decrypt("y18>*q%\u0002\u0004\u0002ÄèùûûÁêÚÖ¤\u0085®¯¿\u0081§\u009D\u009Ajmk", "\u009B|ô/\u001C\"z\u00A0É"), 0, false) });
                }
            }

            // The Update entry is added before any field changes, so undo can restore the old
            // Location, Type and Name. The matching redo Update is added further down, after the
            // changes.
            userSession.UndoManager.Stack.BeginEntry();
            userSession.UndoManager.Stack.AddTarget(new UndoTarget(attachmentId));
            userSession.UndoManager.AddUndo(attachment, UndoOperation.Update);

            // Each branch flips the type. An attachment that becomes internal stores just the file
            // name. One that becomes external stores the full target path.
            if (attachment.Type == AttachmentType.ExternalFile)
            {
                attachment.Location = fileName;
                attachment.Type = AttachmentType.InternalFile;
            }
            else if (attachment.Type == AttachmentType.InternalFile)
            {
                attachment.Location = targetPath;
                attachment.Type = AttachmentType.ExternalFile;
            }
            else if (attachment.Type == AttachmentType.ExternalFolder)
            {
                attachment.Location = fileName;
                attachment.Type = AttachmentType.InternalFolder;
            }
            else if (attachment.Type == AttachmentType.InternalFolder)
            {
                attachment.Location = targetPath;
                attachment.Type = AttachmentType.ExternalFolder;
            }

            // Saved before logging, so the history entry pairs previousLocation with the Location
            // that was actually stored.
            userSession.Repository.Save(attachment, true, false);
            LogChange(userSession, attachment, ChangeHistory.ChangeType.ChangedLocation, previousLocation, attachment.Location);

            // A rename is saved and logged as a separate change, so one relocation can produce two
            // history entries.
            if (fileName != attachment.Name)
            {
                var previousName = attachment.Name;
                attachment.Name = fileName;
                userSession.Repository.Save(attachment, true, false);
                LogChange(userSession, attachment, ChangeHistory.ChangeType.ChangedName, previousName, attachment.Name);
            }

            // Undoing a move puts the file back at previousLocation. Undoing a copy sends the new
            // copy to a trash slot keyed by a fresh Guid, and redo uses that same Guid to bring it
            // back.
            if (source == CopySource.Move)
            {
                userSession.UndoManager.AddUndo(attachment, UndoOperation.MoveAttachmentToPath, previousLocation);
                userSession.UndoManager.AddRedo(attachment, UndoOperation.RestoreAttachmentFromPath, previousLocation);
            }
            else
            {
                var trashId = Guid.NewGuid();
                userSession.UndoManager.AddUndo(attachment, UndoOperation.MoveAttachmentToTrash, trashId);
                userSession.UndoManager.AddRedo(attachment, UndoOperation.RestoreAttachmentFromTrash, trashId);
            }

            userSession.UndoManager.AddRedo(attachment, UndoOperation.Update);

            // The owning thought, found through SourceId, is marked modified and refreshed
            // together with the attachment, so its views show the new location.
            MarkThoughtModified(userSession, attachment.SourceId, true);
            userSession.Notifier.RefreshThought(attachment.SourceId, false);
            userSession.Notifier.RefreshAttachments(new[] { attachment.Id });

            return OperationResult.Succeeded(new List<Attachment> { attachment });
        }
        catch (Exception e)
        {
            _xx_____x__x_x____x_x_.Error(LogText.Format(Decrypt("þ¼î", "ÆÎ\u000Fà¢"), new object[] { e }), 3817);
            // With a debugger attached the exception is rethrown instead of being turned into a
            // failed result.
            if (Debugger.IsAttached)
            {
                throw;
            }
            return ResultFactory<OperationResult>.Failed(new[] { e.Message });
        }
    }

    /// <summary>
    /// Items are processed in list order. A failing item adds its errors to the combined result but
    /// does not stop the loop.
    /// </summary>
    public OperationResult RelocateAttachments(UserSession userSession, List<Guid> attachmentIds, Dictionary<Guid, string> targetNames, Dictionary<Guid, string> previousLocations, CopySource source, bool undo, Action<int> progress)
    {
        var brain = userSession.Brain;
        if (!brain.IsAuthorized)
        {
            return ResultFactory<OperationResult>.NotAuthorized();
        }

        // When undoing a copy, no batch-level group is opened. Otherwise one group is begun for
        // the batch, and each RelocateAttachment call that reaches its file step begins another.
        if (!(source == CopySource.Copy & undo))
        {
            if (source == CopySource.Move)
            {
                userSession.BeginUndoGroup(Decrypt("ðOR\u0006tXP^", "É\u0005¥=#æ"), Array.Empty<string>());
            }
            else
            {
                userSession.BeginUndoGroup(Decrypt("\u0085¹º\u008AÂ°\u0095rpQcjDO[W$&;%\u0014\n\u001F\u001D;òæçû", "`ÒPMîy[PH"), Array.Empty<string>());
            }
        }

        var result = new OperationResult();

        var count = 0;
        foreach (var recordId in attachmentIds)
        {
            try
            {
                var attachment = userSession.Repository.Get<Attachment>(recordId);

                string targetPath = null;
                // On undo, targetNames already holds full paths. Otherwise it holds file names,
                // which are joined to the source's attachment folder. That folder is created
                // first, and CreateDirectory does nothing if it already exists.
                if (undo)
                {
                    targetPath = targetNames[recordId];
                }
                else
                {
                    var guidName = _x_xxxx___x____x____.Create(userSession.Brain).GetAttachmentFolder(attachment.SourceId);

                    Directory.CreateDirectory(guidName);

                    targetPath = Path.Combine(guidName, targetNames[recordId]);
                }

                // A missing key in targetNames or previousLocations throws KeyNotFoundException.
                // The catch below records it as that item's error.
                var relocation = RelocateAttachment(userSession, recordId, previousLocations[recordId], targetPath, source);
                if (relocation.HasErrors())
                {
                    result.Errors.AddRange(relocation.Errors);
                }
            }
            catch (Exception e)
            {
                _xx_____x__x_x____x_x_.Error(LogText.Format(Decrypt("¾ü®", "¥\u0088p'wÜ"), new object[] { e }), 3862);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                // The exception is wrapped through the same failure factory so its message is
                // stored like any other item error.
                result.Errors.AddRange(ResultFactory<OperationResult>.Failed(new[] { e.Message }).Errors);
            }

            // count rises only while the combined result holds no errors. progress receives the
            // running count, so three clean items report 1, 2 and 3.
            if (result.IsSuccessful())
            {
                count++;

                if (progress != null)
                {
                    progress(count);
                }
            }
        }

        return result;
    }
}//eof
