namespace WelreLio.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using WelreLio.Core.Actions;
    using WelreLio.Core.Files;
    using WelreLio.Core.Model;
    using WelreLio.Sys;
    using WelreLio.Sys.Logging;

    /// <summary>
    /// This class provides methods for merging a modified item into its original counterpart
    /// </summary>
    public partial class ItemMerger
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// This method compares a modified item with its original counterpart, updates the original's name and merges the modified item's note into it
        /// </summary>
        /// <param name="connection">The data connection</param>
        /// <param name="modifiedItem">The modified item</param>
        /// <param name="originalItem">The original item</param>
        /// <param name="noteText">The note text of the original item</param>
        /// <param name="itemNames">The merged names of the items by their IDs</param>
        /// <param name="itemNotes">The merged note texts of the items by their IDs</param>
        /// <param name="getNoteTextById">A function to get the note text of an item by its ID</param>
        private void MergeNameAndNote(
            DataConnection connection,
            MergeItem modifiedItem,
            MergeItem originalItem,
            string noteText,
            Dictionary<Guid, string> itemNames,
            Dictionary<Guid, string> itemNotes,
            Func<Guid, string> getNoteTextById)
        {
            if (!string.IsNullOrEmpty(modifiedItem.Name))
            {
                string mergedName = MergeNames(itemNames.Keys.Contains(originalItem.Id) ? itemNames[originalItem.Id] : originalItem.Name, modifiedItem.Name);
                originalItem.Name = mergedName;
                if (itemNames.Keys.Contains(originalItem.Id))
                {
                    itemNames[originalItem.Id] = mergedName;
                }
                else
                {
                    itemNames.Add(originalItem.Id, mergedName);
                }
            }
            Guid noteKey = itemNotes.Keys.FirstOrDefault(key => key == originalItem.Id);
            noteText = itemNotes[noteKey];
            noteText = this.MergeNoteText(connection, modifiedItem.Id, originalItem.Id, modifiedItem.ItemSourceType, noteText, getNoteTextById);
            if (!string.IsNullOrEmpty(noteText))
            {
                itemNotes[originalItem.Id] = noteText;
            }
        }

        /// <summary>
        /// This method copies the attachments of a source into a target, handling the note's assets and returning the merged markdown note
        /// </summary>
        /// <param name="connection">The data connection</param>
        /// <param name="sourceId">The ID of the source</param>
        /// <param name="targetId">The ID of the target</param>
        /// <param name="sourceType">The source type of the source</param>
        /// <param name="targetType">The source type of the target</param>
        /// <param name="sourceAttachments">The attachments of the source</param>
        /// <param name="newEntries">The entries to copy to the target</param>
        /// <param name="targetAttachments">The attachments of the target</param>
        /// <param name="getNoteTextById">A function to get the note text of an item by its ID</param>
        /// <param name="noteText">The note text of the target</param>
        /// <param name="assetFolderPaths">The folders whose files are copied into the target's note assets</param>
        /// <param name="skipNoteMerge">Whether or not to leave the note text as it is</param>
        /// <returns>The markdown note</returns>
        private string MergeAttachments(
            DataConnection connection,
            Guid sourceId,
            Guid targetId,
            Attachment.AttachmentSourceType sourceType,
            Attachment.AttachmentSourceType targetType,
            List<Attachment> sourceAttachments,
            List<SourceEntry> newEntries,
            List<Attachment> targetAttachments,
            Func<Guid, string> getNoteTextById,
            string noteText,
            List<string> assetFolderPaths,
            bool skipNoteMerge = false)
        {
            ActionResult result = new ActionResult();
            BrainFilePathResolver pathResolver = this.___xx__xx_x___x_x_x_x_xx.Create(connection.BasePath);
            string noteFileName = FileUtility.GetFileName(NoteFileKind.MarkdownText);
            string richNoteFileName = FileUtility.GetFileName(NoteFileKind.RichNoteWithNoParagraphGaps);
            targetAttachments = targetAttachments ?? new List<Attachment>();
            string targetFolderPath = pathResolver.GetSourceFolderPath(targetId);
            foreach (Attachment sourceAttachment in sourceAttachments)
            {
                string attachmentPath = pathResolver.GetAttachmentPath(sourceAttachment);
                if (File.Exists(attachmentPath) && sourceAttachment.IsNote)
                {
                    if (!skipNoteMerge)
                    {
                        noteText = this.MergeNoteText(connection, sourceId, targetId, sourceType, noteText, getNoteTextById);
                    }
                    if (!Directory.Exists(targetFolderPath))
                    {
                        Directory.CreateDirectory(targetFolderPath);
                    }
                    string assetsFolderPath = pathResolver.GetNoteAssetsFolderPath(targetId);
                    foreach (string assetFolderPath in assetFolderPaths)
                    {
                        if (Directory.Exists(assetFolderPath))
                        {
                            try
                            {
                                List<string> assetFiles = Directory.EnumerateFiles(assetFolderPath).ToList();
                                assetFiles = assetFiles.Except(assetFiles.Where(filePath => Path.GetFileName(filePath).Equals(richNoteFileName, StringComparison.OrdinalIgnoreCase))).ToList();
                                foreach (string assetFile in assetFiles)
                                {
                                    Directory.CreateDirectory(assetsFolderPath);
                                    string assetExtension = Path.GetExtension(assetFile);
                                    Guid assetId = Guid.NewGuid();
                                    string oldAssetName = Path.GetFileName(assetFile).Substring(0, assetId.ToString().Length);
                                    string newAssetName = assetId.ToString() + assetExtension;
                                    File.Copy(assetFile, Path.Combine(assetsFolderPath, newAssetName));
                                    noteText = noteText.Replace(oldAssetName, assetId.ToString());
                                    Attachment asset = new Attachment(connection.BrainId, targetId, targetType, newAssetName, newAssetName, sourceAttachment.DataLength, DateTime.UtcNow, AttachmentType.NotesAsset, 0)
                                    {
                                        Id = assetId,
                                        ModificationDateTime = DateTime.UtcNow,
                                        SyncReceivedId = null,
                                        SyncSentId = null
                                    };
                                    this.AddAttachment(connection, asset, true, null, false, "");
                                }
                            }
                            catch (IOException)
                            {
                                __xx_x_xx____x___x___x.LogError(LogText.Format(DecodeString("WkRH\\\u0015_,'311\u000F\u0003\u0013[Ìæäòí\u0085ÎÖÎ¶\u00ADª¸ý", "à\u0007XÑ\u001Då") + string.Format("{0}", sourceAttachment.Id) + DecodeString("ø¾\u0088\u0089Ô", "\u0094ÇÉ²of\u008A") + string.Format("{0}", targetId)), 2979);
                            }
                        }
                    }
                    // After searching all folders
                    File.WriteAllText(Path.Combine(targetFolderPath, noteFileName), noteText);
                }
                else
                {
                    if (sourceAttachment.Type == AttachmentType.InternalFile || sourceAttachment.Type == AttachmentType.InternalDirectory)
                    {
                        bool isFile = sourceAttachment.Type == AttachmentType.InternalFile;
                        string targetPath = Path.Combine(targetFolderPath, sourceAttachment.Name);
                        string nameWithoutExtension = isFile ? Path.ChangeExtension(targetPath, null) : targetPath;
                        string fileExtension = Path.GetExtension(targetPath);
                        string uniquePath = nameWithoutExtension;
                        string thoughtName = "";
                        Thought thought = this.LoadThought(connection.BasePath, sourceId).Thought;
                        if (thought != null)
                        {
                            thoughtName = thought.DisplayName;
                        }
                        int counter = 1;
                        while (File.Exists(uniquePath + fileExtension))
                        {
                            if (sourceType == Attachment.AttachmentSourceType.Link && targetType == Attachment.AttachmentSourceType.Thought)
                            {
                                uniquePath = nameWithoutExtension + DecodeString("", "¥\u00081rÜä&>¾éO") + string.Format("{0}", counter) + DecodeString("C", "\u001AØû{Ð6Ã\u0095~R");
                            }
                            else if (sourceType == Attachment.AttachmentSourceType.Thought && targetType == Attachment.AttachmentSourceType.Thought)
                            {
                                thoughtName = TextUtility.ToFileName(thoughtName, false, true);
                                string namedPath = nameWithoutExtension + DecodeString("KN", "") + thoughtName;
                                string candidatePath = namedPath;
                                if (uniquePath == candidatePath)
                                {
                                    int duplicateCounter = 1;
                                    while (File.Exists(candidatePath + fileExtension))
                                    {
                                        candidatePath = namedPath + DecodeString("]¬", "") + string.Format("{0}", duplicateCounter) + DecodeString("f", "");
                                        duplicateCounter++;
                                    }
                                }
                                uniquePath = candidatePath;
                            }
                            else
                            {
                                uniquePath = nameWithoutExtension + DecodeString("\u001Fn", "\u0095\u000Bãºä¡\u000Fúy") + string.Format("{0}", counter) + DecodeString("Û", "B*Ó²\nËg<");
                            }
                            counter++;
                        }
                        targetPath = uniquePath + fileExtension;
                        try
                        {
                            // Make sure the directory exists
                            if (!Directory.Exists(targetFolderPath))
                            {
                                Directory.CreateDirectory(targetFolderPath);
                            }
                            // Copy the attachment
                            if (isFile)
                            {
                                File.Copy(attachmentPath, targetPath);
                            }
                            else
                            {
                                FileUtility.CopyDirectory(attachmentPath, targetPath, false, false, true);
                            }
                        }
                        catch (IOException exception)
                        {
                            result.Errors.Add(exception.Message);
                        }
                    }
                    else if (sourceAttachment.Type == AttachmentType.ExternalFile && File.Exists(attachmentPath) || sourceAttachment.Type == AttachmentType.ExternalDirectory && Directory.Exists(attachmentPath) || sourceAttachment.Type == AttachmentType.WebLink)
                    {
                        Attachment existingAttachment = targetAttachments.FirstOrDefault(attachment => attachment.Location == sourceAttachment.Location);
                        if (existingAttachment == null)
                        {
                            LocationType locationType;
                            if (sourceAttachment.Type == AttachmentType.ExternalFile)
                            {
                                locationType = LocationType.File;
                            }
                            else if (sourceAttachment.Type == AttachmentType.ExternalDirectory)
                            {
                                locationType = LocationType.Directory;
                            }
                            else
                            {
                                locationType = LocationType.Url;
                            }
                            AttachmentResult created = this.CreateAttachment(connection, sourceAttachment.SourceType, targetId, sourceAttachment.Name, sourceAttachment.Location, locationType, false, ImportSettings.NamingMode.Original, true);
                            targetAttachments.Add(created.Data.Attachment);
                        }
                        else
                        {
                            if (sourceAttachment.Type == AttachmentType.WebLink && existingAttachment.Name.Length < sourceAttachment.Name.Length)
                            {
                                existingAttachment.Name = sourceAttachment.Name;
                            }
                        }
                    }
                }
            }
            // Add copies of the new entries to the target
            foreach (SourceEntry newEntry in newEntries)
            {
                SourceEntry entryCopy = SourceEntry.CopyWithId(newEntry, Guid.NewGuid());
                entryCopy.SourceId = targetId;
                entryCopy.SourceType = targetType == Attachment.AttachmentSourceType.Link ? SourceEntry.EntrySourceType.Link : SourceEntry.EntrySourceType.Thought;
                this.InsertEntry(connection, entryCopy);
                connection.PendingChanges.Register(new Guid[] { entryCopy.Id });
            }
            connection.PendingChanges.Process(null, false);
            return noteText;
        }

        /// <summary>
        /// Appends the note of the source to the given note text, reading the target's note first if the given text is empty
        /// </summary>
        /// <param name="connection">The data connection</param>
        /// <param name="sourceId">The ID of the source whose note is appended</param>
        /// <param name="targetId">The ID of the target</param>
        /// <param name="sourceType">The source type of the source</param>
        /// <param name="noteText">The note text to append to</param>
        /// <param name="getNoteTextById">A function to get the note text of an item by its ID</param>
        /// <returns>The merged note text</returns>
        private string MergeNoteText(
            DataConnection connection,
            Guid sourceId,
            Guid targetId,
            Attachment.AttachmentSourceType sourceType,
            string noteText,
            Func<Guid, string> getNoteTextById)
        {
            BrainFilePathResolver pathResolver = this.___xx__xx_x___x_x_x_x_xx.Create(connection.BasePath);
            string noteFileName = FileUtility.GetFileName(NoteFileKind.MarkdownText);
            Attachment sourceNote = this.LoadItem(connection.BasePath, sourceId, sourceType).Data.Attachments.FirstOrDefault(attachment => attachment.IsNote);
            if (sourceNote != null)
            {
                string sourceNotePath = pathResolver.GetAttachmentPath(sourceNote);
                string targetNotePath = Path.Combine(pathResolver.GetSourceFolderPath(targetId), noteFileName);
                if (string.IsNullOrEmpty(noteText) && File.Exists(targetNotePath))
                {
                    noteText += File.ReadAllText(targetNotePath, Encoding.UTF8);
                }
                string sourceNoteText = "";
                if (sourceNote.Type == AttachmentType.VirtualNote)
                {
                    sourceNoteText += getNoteTextById(sourceNote.SourceId);
                }
                else
                {
                    sourceNoteText += File.ReadAllText(sourceNotePath, Encoding.UTF8);
                }
                if (noteText.Trim() != "" && sourceNoteText.Trim() != "")
                {
                    noteText += DecodeString("êíÃØÑ\u000E\u0001", "n¦Ñù\u0098");
                }
                noteText += sourceNoteText;
            }
            return noteText;
        }
    }
}
