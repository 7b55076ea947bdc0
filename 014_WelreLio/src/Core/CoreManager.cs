/*
 * Adds attachments to a brain with undo, redo and change tracking, reads and saves per-user
 * preferences, and checks whether an attachment can be moved. AddAttachment first validates the
 * location length, the name length and the write right. It then opens an undo action when asked,
 * writes content or a folder through _x___x_xxxxxx____xx__x_x, inserts the record into
 * session.Repository, records the change, adds undo and redo entries, and marks changed items in
 * session.ChangeTracker. SaveUserPreferences reuses GetUserPreferences to choose between insert
 * and update, and CanMoveAttachment runs CheckAttachmentMovable on an attachment and, for folders
 * and packages, on the attachments under its location.
 */
#region

using System;
using System.IO;
using WelreLio.Core.Sessions;
using WelreLio.Core.Utilities;
using WelreLio.Core.Services;
using WelreLio.Core.Model;
using WelreLio.Core.Data;
using WelreLio.Core.Results;
using WelreLio.Core.History;
using WelreLio.Shared.Logging;

#endregion

namespace WelreLio.Core {
    public partial class CoreManager {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Length errors and access denied are returned before any state changes. On success the
        /// result carries a one-item list holding the attachment. A non-null content stream is
        /// saved as the attachment data. usePath and targetPath only decide which undo pair is
        /// recorded for internal items.
        /// </summary>
        public ActionResult AddAttachment(BrainSession session,
                                          Attachment attachment,
                                          bool recordUndo,
                                          Stream content = null,
                                          bool usePath = true,
                                          string targetPath = "") {
            // Locations longer than 1024 characters are rejected, so exactly 1024 passes. This
            // check sits outside the try block, so a null Location throws here and is neither
            // logged nor turned into an error result.
            if (attachment.Location.Length > 1024) {
                return
                    ResultFactory<ActionResult>.Error(new[] {
                        Decrypt("ÞÒÙÕØª¤µ¹ªÅ\u0089\u008B\u0099gltrz\u0005ARBa$ 5<\u0010\u0002\u001D\u0017\u00A0ëëûû×Â\u009F",
                                "$×âÀÉH\u0082c\u0099\nï")
                    });
            }

            // The name limit applies only to internal files and internal folders; a null name or
            // any other type skips it. The error text appends the limit and then the location.
            if (attachment.Name != null && attachment.Name.Length > _______xx_xx___xx_xxxxxx)
            {
#pragma warning disable CA1861
                if ((attachment.Type == AttachmentType.InternalFile
                     ||
                     attachment.Type == AttachmentType.InternalFolder))
#pragma warning restore CA1861
                {
                    return
                        ResultFactory<ActionResult>.Error(new[] {
                            Decrypt(" \u001C\u001B\u0017\u001Eìæ÷÷Ô\u0087ËÍß¦¯µ½»Æ\u0080\u0095\u0083#c\u007FlzTCUWb'1:;E\0\u0016\u0014æüç¶òÂ\u008B",
                                    "yó¯D\u000F»ó%") +
                            _______xx_xx___xx_xxxxxx +
                            Decrypt("íÀÛ", "") + attachment.Location
                        });
                }
            }

            // Because the length checks run first, a read-only brain given an over-long location
            // gets the length error rather than access denied.
            if (!session.Brain.CanWrite)
            {
                return ResultFactory<ActionResult>.AccessDenied();
            }

            try {
                // Only one undo action is started, picked in this order: wallpaper, brain icon,
                // embedded, internal notes, then everything else. Only the wallpaper branch marks
                // the brain changed on the step. The embedded branch and the fallback branch
                // register the source item as affected, and only the fallback also marks
                // attachments changed.
                if (recordUndo)
                {
                    if (attachment.IsWallpaper) {
                        session.StartAction(Decrypt("¸\u009A\u009Fl$B}kqLXW2( 2,", "\u001BÊc¤ÉÀº\u0002k"));

                        session.UndoManager.CurrentStep.MarkBrainChanged();

                    } else if (attachment.IsBrainIcon) {
                        session.StartAction(Decrypt("Óãðô\u008CúÕÃü·\u00ADº´¨\u008B\u0080\u0098", "Zºó}*CY\u00826»"));

                    } else if (attachment.IsEmbedded) {
                        session
                            .StartAction(Decrypt("Ðâ÷õ\u008FûÊÂô§¤¼", ""));

                        session.UndoManager.CurrentStep
                            .AddAffectedItem(
                                 HistoryItem.FromId(
                                      attachment.SourceId));
                    } else if (attachment.Type == AttachmentType.InternalNotes) {
                        session
                            .StartAction(Decrypt("©jo}7sFXPn&:>*+", "+½l§ê¢\u001Es\u0094ä\"S8O"));

                    } else {
                        session
                            .StartAction(Decrypt("\u0081µ\u0086\u0086Þ¶\u009AbL`oCJXZ[+8", "íÆv©é¸%f\u0016Jùø\u0082Ô"));

                        session.UndoManager.CurrentStep
                            .AddAffectedItem(
                                 HistoryItem.FromId(
                                      attachment.SourceId));

                        session.UndoManager.CurrentStep
                            .MarkAttachmentsChanged();
                    }
                }

                // Only types stored inside the brain get their names turned into valid file names;
                // URL, external file and external folder names are kept as given. This runs after
                // the length check, so the stored name may differ from the name that was checked.
                if (
                    attachment.Type != AttachmentType.Url &&
                    attachment.Type != AttachmentType.ExternalFile &&
                    attachment.Type != AttachmentType.ExternalFolder)
                {
                    attachment.Name =
                        FileNameHelper.MakeValidName(attachment.Name);
                }

                // A stream takes precedence, so an internal folder or package passed with content
                // has that content saved and no folder created. Without a stream, only folders and
                // packages create anything here; other types are only recorded.
                if (content != null)
                {
                    _x___x_xxxxxx____xx__x_x.SaveAttachment(
                                                            session.Brain,
                                                            attachment,
                                                            content, false);
                }
                else if (attachment.Type == AttachmentType.InternalFolder ||

                         attachment.Type == AttachmentType.InternalPackage)
                {
                    _x___x_xxxxxx____xx__x_x.CreateAttachmentFolder(session.Brain,
                                                                    attachment);
                }

                // The repository insert follows the file step, and RecordChange then logs the
                // cleaned name as the new value with no old value.
                session.Repository.Insert<Attachment>(
                                                      attachment);

                RecordChange(session,
                             (BrainEntity) attachment,
                             GetChangeKind(attachment, ModificationRecord.ModificationType.Created),
                             (string) null, attachment.Name);

                // Internal files, documents, folders and notes that are neither wallpaper nor icon
                // first get a file-level undo pair. With usePath set and a non-empty targetPath
                // they move to and restore from that path; if usePath is false or targetPath is
                // empty, they use the trash instead. Every recorded addition then gets a Delete
                // undo and an Insert redo that carries the type.
                if (recordUndo) {
                    if (!attachment.IsWallpaper && !attachment.IsBrainIcon) {
#pragma warning disable CA1861
                        if (attachment.Type == AttachmentType.InternalFile ||

                            attachment.Type == AttachmentType.InternalDocument ||

                            attachment.Type == AttachmentType.InternalFolder ||

                            attachment.Type == AttachmentType.InternalNotes)
#pragma warning restore CA1861
                        {
                            if (usePath && !string.IsNullOrEmpty(targetPath)) {
                                session.UndoManager.AddUndo<Attachment>(
                                    attachment,
                                    UndoActionType.MoveAttachmentToPath, targetPath);

                                session.UndoManager.AddRedo<Attachment>(
                                    attachment,
                                    UndoActionType.RestoreAttachmentFromPath, targetPath);
                            } else {
                                // The same fresh id goes into both the undo and the redo entry,
                                // which ties the trash move to its restore.
                                var id = Guid.NewGuid();

                                session.UndoManager.AddUndo<Attachment>(
                                    attachment,
                                    UndoActionType.MoveAttachmentToTrash, id);

                                session.UndoManager.AddRedo<Attachment>(
                                    attachment,
                                    UndoActionType.RestoreAttachmentFromTrash, id);
                            }
                        }
                    }

                    session.UndoManager.AddUndo<Attachment>(
                                                            attachment,
                                                            UndoActionType
                                                               .Delete);

                    session.UndoManager.AddRedo<Attachment>(
                                                            attachment,
                                                            UndoActionType
                                                               .Insert,
                                                            attachment
                                                               .Type);

                }

                // Wallpaper and icon only raise the appearance event, and external files and
                // folders mark nothing. A thought source has its modified state updated and is
                // marked in the thought list. A link source marks the link, the same id as a
                // thought, and the attachment. A brain source marks the brain.
                if (attachment.IsWallpaper || attachment.IsBrainIcon)
                {
                    OnBrainAppearanceChanged(session);
                }
                else if (attachment.Type != AttachmentType.ExternalFile &&
                         attachment.Type != AttachmentType.ExternalFolder)
                {
                    if (attachment.SourceType == Attachment.SourceTypes.Thought)
                    {
                        UpdateThoughtModified(session,
                                              attachment.SourceId, true);

                        session.ChangeTracker.MarkThoughtsChanged(
                                                                  new[] {
                                                                      attachment
                                                                          .SourceId
                                                                  });

                        // Embedded attachments skip the single-thought mark and the attachment
                        // mark, so for them only the thought list is flagged.
                        if (!attachment.IsEmbedded) {
                            session.ChangeTracker.MarkThoughtChanged(new Guid?
                                 (attachment.SourceId), false);

                            session.ChangeTracker.MarkAttachmentsChanged(
                                                                         new[] {
                                                                             attachment
                                                                                 .Id
                                                                         });
                        }

                    } else if (attachment.SourceType == Attachment.SourceTypes.Link) {
                        // MarkLinksChanged returns the tracker, which lets the chained call also
                        // mark the link's id as a changed thought.
                        session.ChangeTracker.MarkLinksChanged(
                                                               new[] {
                                                                   attachment
                                                                       .SourceId
                                                               })

                                             .MarkThoughtChanged(
                                                  new Guid?
                                                      (attachment
                                                          .SourceId), false);

                        session.ChangeTracker.MarkAttachmentsChanged(
                                                                     new[] {
                                                                         attachment
                                                                             .Id
                                                                     });

                    } else if (attachment.SourceType == Attachment.SourceTypes.Brain) {
                        session.ChangeTracker.MarkBrainChanged();
                    }
                }

                #region == send results ==

                var results =
                    new System.Collections.Generic.List<Attachment>();

                results.Add(attachment);

                return ActionResult.WithAttachments(results);

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception inside the try block is logged with code 889. With a debugger
                // attached it is rethrown with its original stack. Otherwise the full exception
                // text comes back as the error message.
                _xx____xx________xxxx__.Error(LogMessage.Format(
                    Decrypt("|>h", ""), new object[] { ex }), 889);

                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }

                return ResultFactory<ActionResult>.Error(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Requires the read right. The store opened by __x_xx__x_x_xx____x__xxx.Open is disposed
        /// when the method returns, on both the success and the error path. A null lookup becomes a
        /// NotFound error instead of a success with no item.
        /// </summary>
        public ItemResult<UserPreferences> GetUserPreferences(BrainInfo brain,
                                                              System.Guid userId) {
            if (!brain.CanRead)
            {
                return
                    ResultFactory<ItemResult<UserPreferences>>
                       .AccessDenied();
            }

            using (var e = __x_xx__x_x_xx____x__xxx.Open(brain))
            {
                var preferences = e.GetUserPreferences(userId);

                if (preferences != null) {
                    return ItemResult<UserPreferences>
                          .Success(preferences);
                }

                return
                    ResultFactory<ItemResult<UserPreferences>>
                       .Error(
                            ErrorCode.NotFound,
                            Decrypt("TN\\\u000FPR1%6", ""));
            }
        }

        /// <summary>
        /// Without the write right nothing is read or written. Otherwise the stored record for the
        /// same user id is looked up. Equal preferences return success without a write; new ones
        /// are inserted and changed ones updated. Every path except access denied returns the same
        /// empty-message success.
        /// </summary>
        public OperationResult SaveUserPreferences(BrainSession session,
            UserPreferences preferences) {
            if (!session.Brain.CanWrite)
            {
                return ResultFactory<OperationResult>.AccessDenied();
            }

            bool isNew;

            var existing = GetUserPreferences(
                session.Brain, preferences.UserId);

            // When existing holds no item, whether the record is missing or the lookup failed, the
            // preferences are treated as new and inserted.
            if (existing.HasItem())
            {
                var stored = existing.Item;
                // The incoming object takes the stored Id before the comparison, and it keeps that
                // Id even when the method returns without writing.
                preferences.Id = stored.Id;

                if (stored.Equals(preferences))
                {
                    return OperationResult.FromMessage(null);
                }

                isNew = false;
            } else {
                isNew = true;
            }

            if (isNew) {
                session.Repository.Insert<UserPreferences>(
                    preferences);

            } else {
                session.Repository.Update<UserPreferences>(
                    preferences, false, false);
            }

            return OperationResult.FromMessage(null);
        }

        /// <summary>
        /// Only checks and moves nothing. An unknown id returns an error. Otherwise the first
        /// failing check, on the attachment or on one of its children, is returned. When every
        /// check passes, the result holds an empty attachment list.
        /// </summary>
        public ActionResult CanMoveAttachment(BrainSession session, Guid attachmentId, bool strictCheck) {
            var brain = session.Brain;

            if (!brain.CanWrite) {
                return
                    ResultFactory<ActionResult>
                       .AccessDenied();
            }

            var attachment = session.Repository.GetById<Attachment>(
                attachmentId);

            if (attachment == null) {
                return
                    ResultFactory<ActionResult>
                       .Error(new[] {
                            Decrypt("áÓÚÔß«§´¶«Æ\u0083\u009B\u008F#l~mqB", "\u0017~ÂHÝ")
                        });
            }

            #region == check if can be moved ==

            {
                // The last argument is true only for the attachment itself and false for each
                // child.
                var result =
                    CheckAttachmentMovable(session, attachment,
                                           strictCheck, true);

                if (result.Failed())
                {
                    return result;
                }
            }

            if (attachment.Type == AttachmentType.InternalFolder ||

                attachment.Type == AttachmentType.InternalPackage) {
                var filter = new LocationFilter();
                // Children are attachments of the same source that filter.Matches accepts, with
                // the prefix built from the lower-cased folder location followed by the string
                // from Decrypt.
                filter.Prefix = attachment.Location.ToLower() + Decrypt("Å", "");

                // ToList gathers every match before any child is checked, so the repository query
                // finishes first, and the loop stops at the first child that fails.
                foreach (var child in
                         System.Linq.Enumerable.ToList(
                            System.Linq.Enumerable.Where<Attachment>(
                                session.Repository.GetAttachmentsForSource(attachment.SourceId),
                                filter.Matches))) {
                    var childResult = CheckAttachmentMovable(session,
                        child, strictCheck, false);

                    if (childResult.Failed())
                    {
                        return childResult;
                    }
                }
            }


            #endregion

            #region == prepare results ==

            var results = new System.Collections.Generic.List<Attachment>();

            #endregion

            return ActionResult.WithAttachments(results);
        }
    }
}
