/*
 * Imports a batch of local files, folders and URLs as attachments on a brain's thoughts or links,
 * driven by an ImportRequest that carries the items, a per-path import mode, a conflict policy and
 * the issues already detected. ImportItems first refuses batches the brain's features forbid and
 * files that cannot be opened for reading, then reports excluded, ignored and long-path items and
 * stops if the request cannot proceed. It then walks the items with top-level folders first. URLs
 * and link-mode items go through AddLinkAttachment, and everything else is copied or moved into
 * AttachmentStore after name conflicts are resolved. Moved top-level folders are deleted from disk
 * afterwards, listeners get the change event and ImportCompleted, and the stored attachments are
 * returned. Item fields such as Skip, Name and RelativePath are changed during the walk, so later
 * items see the decisions made for earlier ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Import;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Text;

namespace WelreLio.Client
{
    public partial class BrainClient
    {
        /// <summary>
        /// Forwards a text and key pair to the shared EncodedStringTable; every string-table key
        /// and failure message in this method goes through it.
        /// </summary>
        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a failed result as soon as a check or store step fails. Attachments stored
        /// before that point stay stored, since the method only returns.
        /// </summary>
        private AttachmentsResult ImportItems(ImportRequest request)
        {
            BrainFeatures features = Brain.Features;

            // A brain without multiple file attachments accepts files or folders only as one
            // single item aimed at a thought. For example, two files for one thought, or one file
            // for a link, are refused, while a batch of URLs alone passes.
            if (!features.AllowsMultipleFileAttachments)
            {
                // Single() only runs once Count == 1 has held, because && short-circuits.
                bool singleToThought = request.Items.Count == 1 && request.Items.Single().Target.SourceType == Attachment.SourceKind.Thought;

                if (!singleToThought && request.Items.Count(entry => entry.ItemType == LocalItemType.File || entry.ItemType == LocalItemType.Folder) > 0)
                {
                    UserInterface.ShowMessage(Strings.Get(Decode("", "å·\u0081µâ%õT\u009DY*¯"), 0, false), Strings.Get(Decode("½qot]{OY]T,g\u0016>2\0-\u0007\u000EàëçûøÊßÁý©´¯·°\u0086\u008E", ""), 0, false));
                    return AttachmentsResult.Fail(new string[] { Decode("Æîâð¼ÂÞÅÙÜ®\u00A0±µ\u0096\u009AÐ\u0096\u008Cc-prQHR[[!", "gÂzÛ\u0003OÏ±.") });
                }
            }

            // Make sure no file to import is locked by another process.
            foreach (ImportItem file in request.Items.Where(entry => entry.ItemType == LocalItemType.File))
            {
                // Opening and at once disposing each accessible file is a probe: an IOException
                // means the file cannot be read, and the whole import stops before anything is
                // written. Inaccessible files are not probed; the long-path report below covers
                // them.
                try
                {
                    if (file.IsAccessible)
                    {
                        File.OpenRead(file.FullPath).Dispose();
                    }
                }
                catch (IOException)
                {
                    UserInterface.ShowMessage(Strings.Get(Decode("íÝÄÒ¶å\u0097«\u0092\u0088\u009C´\u009FgnajIIIsU//", "\u001AÔ%\u0094"), 0, false), Strings.Get(Decode("", ""), 1, false), new string[] { Strings.Get(Decode("y7=$80K#8", "7\u0002\u0006ûm©¤S8ý"), 0, false) });
                    // The path is logged as a warning with code 2807 and also appended to the
                    // failure message.
                    Log.Warning(SafeString.Format(Decode("", "") + file.FullPath, Array.Empty<object>()), 2807);
                    return AttachmentsResult.Fail(new string[] { Decode("ûöà\u0082¶¶¹\u0093\u009E\u0098\u0097n'y}uOO\u0011LM?$:<B\u001D\u001FW\u000Càí÷ºÇÚÀÛ\u009D", "¨6(«\u0019û\u007Få") + file.FullPath });
                }
            }

            // Collects every attachment actually stored by either the link branch or the file
            // branch; it becomes the payload of the change event and of the success result.
            List<Attachment> added = new List<Attachment>();

            // The wait cursor covers reporting and importing and is disposed even when an early
            // return or an exception leaves the block.
            using (WaitCursor.Show(null))
            {
                // Excluded items get a blocking message when the request cannot proceed; otherwise
                // only a warning notification is shown and the import goes on.
                if (request.Issues.Contains(ImportIssue.ItemsExcluded))
                {
                    if (!request.CanProceed)
                    {
                        UserInterface.ShowMessage(Strings.Get(Decode("", ""), 0, false), Strings.Get(Decode("Æøã÷í\u0088ëÝ×§\u008C¨´»\u0080\u0088\u0096\u009EOhh[{KKGR", "~#\u001AÇ\u001A"), 0, false));
                    }
                    else
                    {
                        Notification notification = Notification.Create(Strings.Get(Decode("ïÃÊÐ´ã\u0081©\u008E¬\u0088\u0094\u009Bciq\u007FoHH{[++'2", "H}\u000BÙKnÜ="), 0, false), NotificationSource, Notification.Style.Warning, NotificationAction.None);
                        UserInterface.ShowNotification(notification);
                    }
                }

                // Ignored items are reported, but this alone does not stop the import.
                if (request.Issues.Contains(ImportIssue.ItemsIgnored))
                {
                    UserInterface.ShowMessage(Strings.Get(Decode("¡\u0099\u0080\u0096s&JdoKYsZ#\"=&5\r\r7\u0011\u0013ã", "sEù2Õ·"), 0, false), Strings.Get(Decode("", "ÙkØ4-bÎ\u0086"), 1, false));
                }

                if (request.Issues.Contains(ImportIssue.LongPaths))
                {
                    // Gathers the relative path of every inaccessible file or folder, each
                    // followed by a separator from the string table, to append after the message.
                    StringBuilder inaccessible = new StringBuilder();

                    foreach (ImportItem entry in request.Items.Where(candidate => candidate.ItemType == LocalItemType.File || candidate.ItemType == LocalItemType.Folder))
                    {
                        if (!entry.IsAccessible)
                        {
                            inaccessible.Append(entry.RelativePath + Decode("\u0089", "]./Èè"));
                        }
                    }

                    // The number 150 is passed as a format argument to the long-path message.
                    UserInterface.ShowMessage(Strings.Get(Decode("", ""), 0, false), Strings.Get(Decode("", "\u0019øMä\u0097"), 0, new string[] { 150.ToString() }) + Decode("ÂÅ", "\u009AÓ\u001B?¿\u0018Amqþ<") + inaccessible.ToString());
                }

                // CanProceed is checked only after all issue messages have been shown, so the user
                // sees every reason before the failure is returned.
                if (!request.CanProceed)
                {
                    return AttachmentsResult.Fail(new string[] { Decode("nxjd|PB]W\u00075! ,M)\u0010\u0016<éãàòÌÜÕ\u0097É¤¿ó¼\u0080\u0084\u009C\u0093", "D\"Ü½ãã)\u001Eü3³") });
                }

                // Top-level folders go first.
                foreach (ImportItem item in request.Items.OrderByDescending(entry => !entry.IsNested && entry.ItemType == LocalItemType.Folder))
                {
                    // OrderByDescending on a bool sorts true first and is stable, so top-level
                    // folders come first and all other items keep request order. A folder's rename
                    // or skip therefore reaches its nested children before they are visited, and
                    // Skip may already have been set here by a parent folder's decision.
                    if (item.Skip)
                    {
                        continue;
                    }

                    // Every visited item must have a mode keyed by its full path; a missing entry
                    // throws instead of returning a failed result.
                    if (!request.Modes.ContainsKey(item.FullPath))
                    {
                        throw new Exception(Decode("", "_ìËó®Å\u000EæªA_ï\u008C") + item.FullPath);
                    }

                    // URLs always take the link path, as does any item whose mode is Link.
                    if (item.ItemType == LocalItemType.Url || request.Modes[item.FullPath] == ImportMode.Link)
                    {
                        Guid targetId;
                        // Items aimed at a link attach to the link's id; all others attach to the
                        // source id.
                        if (item.Target.IsLink)
                        {
                            targetId = item.Target.LinkId;
                        }
                        else
                        {
                            targetId = item.Target.SourceId;
                        }

                        AttachmentsResult linkResult = AddLinkAttachment(item.Name, item.FullPath, item.Target.SourceType, targetId, item.ItemType, item.Target.IsLink, request.LinkOptions, item.LinkTarget);

                        if (linkResult.IsSuccess())
                        {
                            // The active thought id is read first so that the thought currently
                            // shown is refreshed too, not just the source of the first new
                            // attachment.
                            Guid? activeThoughtId = Thoughts.GetActiveThoughtId();

                            added.AddRange(linkResult.Data.Attachments);

                            // Only the first returned attachment's source is refreshed and
                            // invalidated, so a successful link result must hold at least one
                            // attachment.
                            Thoughts.Refresh(linkResult.Data.Attachments[0].SourceId);
                            AttachmentCache.Invalidate(linkResult.Data.Attachments[0].SourceId);

                            if (activeThoughtId.HasValue)
                            {
                                Thoughts.Refresh(activeThoughtId.Value);
                                AttachmentCache.Invalidate(activeThoughtId.Value);
                            }

                            // Marks the brain as having changes waiting for sync.
                            Sync.SetPending(true);
                        }
                        else
                        {
                            // A failed link only skips this item; the batch continues.
                            item.Skip = true;
                        }
                    }
                    else
                    {
                        // Conflict checks apply only to top-level items aimed at a non-link
                        // source. Nested items follow their folder's decision.
                        if (!item.IsNested && !item.Target.IsLink && request.Modes[item.FullPath] != ImportMode.Link)
                        {
                            // Loads the target's existing attachments; a load error ends the
                            // import.
                            ItemResult<List<AttachmentRecord>> existing = GetAttachments(item.Target.SourceId, item.Target.SourceType, false, false);

                            if (existing.HasErrors())
                            {
                                return AttachmentsResult.Fail(existing.Errors);
                            }

                            // A conflict is an existing internal file or folder whose Location
                            // equals the item's Location, compared case-insensitively through
                            // ToLower. SingleOrDefault throws if two records match.
                            AttachmentRecord conflict = existing.Item.SingleOrDefault(record => (record.Type == AttachmentType.InternalFile || record.Type == AttachmentType.InternalFolder) && record.Location.ToLower() == item.Location.ToLower());

                            if (conflict != null)
                            {
                                ConflictAction action = request.ConflictAction;

                                // Ask is turned into a concrete action by a dialog. Any returned
                                // choice other than replace or rename becomes Skip.
                                if (action == ConflictAction.Ask)
                                {
                                    string title = Strings.Get(Decode("\u0002$57\r\u000E^1\u0017ééÖâÈÛÛõÒª\u00AD¾°\u0083\u0093À¡\u0095pgw", ""), 0, false);
                                    string message = Strings.Get(Decode("ºolxtE\u0007v^R \t+3\u0012\u001C,\u0019\u0013âçûúÔ\u0089úÐÄ·", "TXða|çÙ!\u008Bs\r"), new string[] { item.Name });
                                    string replaceOption = Strings.Get(Decode("", "[Óé\u008CæÝ®UÙ\u0086"), 0, false);
                                    string skipOption = Strings.Get(Decode("", "\u0095d];\\v3"), 0, false);
                                    string renameOption = Strings.Get(Decode("\0\"35\u000F\0@3\u0015ïïÔàöÕÙ÷Ô¬¯¼¾½\u0091Â¸\u009FgyRxjM", "'Òî[\u0083\u0013"), 0, false);

                                    string choice = UserInterface.Choose(title, message, new string[] { skipOption, renameOption, replaceOption });

                                    if (choice == replaceOption)
                                    {
                                        action = ConflictAction.Replace;
                                    }
                                    else if (choice == renameOption)
                                    {
                                        action = ConflictAction.Rename;
                                    }
                                    else
                                    {
                                        action = ConflictAction.Skip;
                                    }
                                }

                                if (action == ConflictAction.Replace)
                                {
                                    // Replace deletes the existing attachment first and then falls
                                    // through to the normal import below; a delete error ends the
                                    // import.
                                    AttachmentsResult deleteResult = DeleteAttachment(conflict.Id, true);

                                    if (deleteResult.HasErrors())
                                    {
                                        return AttachmentsResult.Fail(deleteResult.Errors);
                                    }
                                }
                                else if (action == ConflictAction.Rename)
                                {
                                    // Rename uses only the file-name part of a unique path built
                                    // from the conflicting attachment's file path.
                                    string newName = Path.GetFileName(PathUtil.GetUniquePath(conflict.FilePath));

                                    if (item.ItemType == LocalItemType.Folder)
                                    {
                                        // Nested children of a renamed folder are rebased by
                                        // swapping the old prefix. If item.RelativePath is "Docs"
                                        // and newName is "Docs2", then the child "Docs/a.txt"
                                        // becomes "Docs2" + "/a.txt".
                                        foreach (ImportItem child in request.Items.Where(entry => entry.IsNested && entry.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.RelativePath = newName + child.RelativePath.Substring(item.RelativePath.Length);
                                        }
                                    }

                                    item.RelativePath = newName;
                                    item.Name = newName;
                                }
                                else
                                {
                                    // Skipping a folder also skips its nested children. They come
                                    // later in the ordered walk, so they have not been imported
                                    // yet.
                                    if (item.ItemType == LocalItemType.Folder)
                                    {
                                        foreach (ImportItem child in request.Items.Where(entry => entry.IsNested && entry.RelativePath.StartsWith(item.RelativePath)))
                                        {
                                            child.Skip = true;
                                        }
                                    }

                                    item.Skip = true;

                                    continue;
                                }
                            }
                        }

                        // After conflict handling, CanImport with the default limits gates each
                        // item, and a refusal ends the whole import.
                        if (!item.CanImport(this, ImportLimits.Default))
                        {
                            return AttachmentsResult.Fail(new string[] { Decode("ÏÔÈÄÚ°¬\u0094²\u00AD\u0091\u0085\u009D\u009Bv`\u007Fy>CMZV$,", "s£\u000Ez6\u0010") });
                        }

                        AttachmentType attachmentType;

                        // The attachment type follows from file versus folder and from the nested
                        // flag, giving four cases.
                        if (item.ItemType == LocalItemType.File)
                        {
                            if (item.IsNested)
                            {
                                attachmentType = AttachmentType.InternalFileInFolder;
                            }
                            else
                            {
                                attachmentType = AttachmentType.InternalFile;
                            }
                        }
                        else if (item.IsNested)
                        {
                            attachmentType = AttachmentType.InternalFolderInFolder;
                        }
                        else
                        {
                            attachmentType = AttachmentType.InternalFolder;
                        }

                        // The new attachment gets a position one below the current first position,
                        // so it sorts to the front; a first position of 3.0 gives 2.0.
                        double position = AttachmentStore.GetFirstPosition(Brain.Id, item.Target.SourceId, item.Target.SourceType).Item - 1d;

                        Attachment attachment = new Attachment(Brain.Id, item.Target.SourceId, item.Target.SourceType, item.Location, item.RelativePath, item.Size, item.Modified, attachmentType, position);

                        AttachmentsResult addResult;

                        if (item.ItemType == LocalItemType.File)
                        {
                            // Only files stream content. The stream is closed before the move
                            // cleanup, so the source file is no longer held open when it is
                            // deleted.
                            using (FileStream stream = File.OpenRead(item.FullPath))
                            {
                                addResult = AttachmentStore.AddAttachment(Brain.Id, attachment, true, request.Modes[item.FullPath], stream, item.FullPath);
                            }

                            // For a move, the source's creation, write and access times are copied
                            // onto the stored copy before the source is deleted, while they can
                            // still be read.
                            if (addResult.IsSuccess() && request.Modes[item.FullPath] == ImportMode.Move)
                            {
                                string storedPath = AttachmentFiles.Instance.GetLocalPath(attachment);

                                File.SetCreationTime(storedPath, File.GetCreationTime(item.FullPath));
                                File.SetLastWriteTime(storedPath, File.GetLastWriteTime(item.FullPath));
                                File.SetLastAccessTime(storedPath, File.GetLastAccessTime(item.FullPath));

                                // A failed delete does not fail the import, because the attachment
                                // is already stored. The user is warned only if the file still
                                // exists, and the error is logged with code 3005 and the exception
                                // text.
                                try
                                {
                                    File.Delete(item.FullPath);
                                }
                                catch (Exception ex)
                                {
                                    if (File.Exists(item.FullPath))
                                    {
                                        UserInterface.ShowMessage(Strings.Get(Decode("~0;?%p2\r\u0001\u0014èæèÂôÐÇ×", "\u0085Rzèû_F="), 0, false), Strings.Get(Decode("z4?;)L*\u001F\u0007\u0017àèÚôÒÜÊ×Ù\u008B\u00AD\u009F¶\u0096\u0082\u008A³\u0095hn_xYEKyS !4<", "ÒÔºÜöï\u0012sÅ\u0094c¶è"), 0, false));
                                    }

                                    Log.Error(SafeString.Format(Decode("", "¯§7Ó\u0003¥682") + item.FullPath + Decode(",=", "\u001A\u0085J,Ã':.oµ}") + string.Format("{0}", ex), Array.Empty<object>()), 3005);
                                }

                                // Queues the changed source for file sync. The null checks let a
                                // brain without sync still finish the import.
                                if (Sync != null && Sync.Files != null)
                                {
                                    HashSet<Guid> changedSources = new HashSet<Guid>();

                                    changedSources.Add(attachment.SourceId);

                                    Sync.Files.Enqueue(false, changedSources);
                                }
                            }
                        }
                        else
                        {
                            // Folders pass a null stream; the store gets only the full path.
                            addResult = AttachmentStore.AddAttachment(Brain.Id, attachment, true, request.Modes[item.FullPath], null, item.FullPath);
                        }

                        if (addResult.IsSuccess())
                        {
                            added.AddRange(addResult.Data.Attachments);
                        }
                        else
                        {
                            // A failed store returns its own result directly, ending the import.
                            return addResult;
                        }
                    }
                }

                // Moved folders are removed from disk once their content has been imported.
                foreach (ImportItem folder in request.Items.Where(entry => entry.ItemType == LocalItemType.Folder && !entry.IsNested && !entry.Skip && request.Modes[entry.FullPath] == ImportMode.Move))
                {
                    // Runs only after every item is stored, so nested files were read before the
                    // recursive delete removes the folder and all its contents.
                    Directory.Delete(folder.FullPath, true);
                }
            }

            // The change event is raised whenever the request had items, even if nothing was
            // added.
            if (request.Items.Count > 0)
            {
                // Only the first item's target is checked. When it is a link, each distinct source
                // of the added attachments is reloaded once.
                if (request.Items.First().Target.IsLink)
                {
                    foreach (Guid sourceId in added.Select(entry => entry.SourceId).Distinct())
                    {
                        ReloadSource(sourceId);
                    }
                }

                RaiseAttachmentsChanged(new AttachmentsChangedEventArgs()
                {
                    Kind = AttachmentChangeKind.Added,
                    Attachments = added
                });
            }

            // ImportCompleted fires only on this path; every early return skips it.
            ImportCompleted?.Invoke(this, request);

            return AttachmentsResult.Success(added);
        }
    }
}
