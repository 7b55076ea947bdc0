/*
 * Copies the name, note, attachments and source items of one brain item onto another.
 * CopyThoughtNote folds the source name into the target's name and records it in a name map. It
 * then takes the target's note text from a note map and runs it through MergeNoteText, which
 * appends the source's note, read from its file or from the getWebNote callback. CopyAttachments
 * walks the source attachments: it rebuilds the note from import folders and writes it as the
 * target's markdown note file, copies local files and folders into the target thought folder under
 * a name that does not clash, and re-creates external files, folders and URLs unless the target
 * already has one with the same location. It then clones every source item onto the target, marks
 * each one changed, saves one revision and returns the merged note text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using WelreLio.Shared;
using WelreLio.Shared.Logging;

// Summary: This file contains the code for copying a Brain file to another Brain file.
// The code copies thoughts, attachements and links.

namespace WelreLio.Core
{
    /// <summary>
    /// Worker process to handle the copying of thoughts, attachements and links from one Brain file to another.
    /// </summary>
    public partial class BrainWorkerQueue
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        #region Queue processing

        private void CopyThoughtNote(BrainContext context,
                                     BrainItem source,
                                     BrainItem target,
                                     string noteText,
                                     Dictionary<Guid, string> names,
                                     Dictionary<Guid, string> notes,
                                     Func<Guid, string> getWebNote)
        {
            if (!string.IsNullOrEmpty(source.Name))
            {
                // The names map holds the latest combined name for each target id, so repeated
                // merges into the same target build on the previous result instead of the stored
                // target.Name.
                string name = CombineNames(names.Keys.Contains(target.Id) ?
                                           names[target.Id] :
                                           target.Name, source.Name);
                target.Name = name;

                if (names.Keys.Contains(target.Id))
                    names[target.Id] = name;
                else
                    names.Add(target.Id, name);
            }

            var id = notes.Keys.FirstOrDefault(key => key == target.Id);
            // The incoming noteText argument is replaced by the note map's entry for the target
            // before merging.
            noteText = notes[id];

            noteText = MergeNoteText(context,
                                     source.Id,
                                     target.Id,
                                     source.Kind,
                                     noteText,
                                     getWebNote);

            // An empty merge result leaves the target's existing map entry untouched.
            if (!string.IsNullOrEmpty(noteText))
                notes[target.Id] = noteText;
        }

        private string CopyAttachments(BrainContext context, Guid sourceThoughtId, Guid targetThoughtId, Attachment.SourceKind sourceKind, Attachment.SourceKind targetKind, List<Attachment> sourceAttachments, List<SourceItem> sourceItems, List<Attachment> targetAttachments, Func<Guid, string> getWebNote, string noteText, List<string> importFolders, bool skipNoteMerge = false)
        {
            //Create new attachments
            CopyResult result = new();
            BrainFilePathResolver resolver = ____xxxxxx_xx_xx_x___x_.GetResolver(context.BrainId);
            string noteFileName = BrainFiles.GetNoteFileName(NoteFormat.MarkdownText);
            string richNoteFileName = BrainFiles.GetNoteFileName(NoteFormat.RichNoteWithNoParagraphGaps);
            // Defaulted because the external branch below both searches and appends to this list.
            targetAttachments ??= new();
            string thoughtFolder = resolver.GetThoughtFolder(targetThoughtId);
            foreach (Attachment sourceAttachment in sourceAttachments)
            {
                string sourcePath = resolver.GetAttachmentPath(sourceAttachment);
                // A note attachment takes this branch only when its file exists; a note with a
                // missing file falls through to the Type checks below.
                if (File.Exists(sourcePath) && sourceAttachment.IsNote)
                {
                    // With skipNoteMerge set, the caller's noteText is used as is, and the source
                    // note is not appended again.
                    if (!skipNoteMerge)
                        noteText = MergeNoteText(context, sourceThoughtId, targetThoughtId, sourceKind, noteText, getWebNote);
                    if (!Directory.Exists(thoughtFolder))
                        Directory.CreateDirectory(thoughtFolder);

                    string attachmentsFolder = resolver.GetAttachmentsFolder(targetThoughtId);
                    //Copy Attachment File to Target Folder
                    foreach (string target in importFolders)
                    {
                        // Import folders that do not exist are skipped without any log entry.
                        if (Directory.Exists(target))
                        {
                            try
                            {
                                List<string> source = Directory.EnumerateFiles(target).ToList();
                                // The rich-note file is excluded by a case-insensitive name match,
                                // so only the markdown note written below carries the note text.
                                source = source.Except(source.Where(file => Path.GetFileName(file).Equals(richNoteFileName, StringComparison.OrdinalIgnoreCase))).ToList();

                                foreach (string s in source)
                                {
                                    // CreateDirectory does nothing when the folder already exists,
                                    // so calling it on every file is harmless.
                                    Directory.CreateDirectory(attachmentsFolder);

                                    //Rename imported file to new Attachemnet.id
                                    string extension = Path.GetExtension(s);
                                    Guid newId = Guid.NewGuid();
                                    // The first characters of the file name, as many as a Guid
                                    // string has, are taken as the old id; for example a file
                                    // named by a Guid plus ".png" is copied as a fresh Guid plus
                                    // ".png".
                                    string oldId = Path.GetFileName(s).Substring(0, newId.ToString().Length);
                                    string newIdFilename = newId + extension;
                                    File.Copy(s, Path.Combine(attachmentsFolder, newIdFilename));

                                    // Every occurrence of the old id in the note is swapped for
                                    // the new one, so references in the note follow the renamed
                                    // copy.
                                    noteText = noteText.Replace(oldId, newId.ToString());

                                    // The new record reuses the source's DataLength, is typed
                                    // InternalFile, and has its sync ids cleared.
                                    Attachment newAttachment = new(context.OwnerId, targetThoughtId, targetKind, newIdFilename, newIdFilename, sourceAttachment.DataLength, DateTime.UtcNow, AttachmentType.InternalFile, 0d)
                                    {
                                        Id = newId,
                                        ModificationDateTime = DateTime.UtcNow,
                                        SyncReceivedId = null,
                                        SyncSentId = null
                                    };
                                    //Save new Attachment to Database
                                    SaveAttachment(context, newAttachment, true, null, false, "");
                                }
                            }
                            catch (IOException)
                            {
                                // On an IOException the source attachment id and target thought id
                                // are logged with code 2997; files copied before the failure stay,
                                // and the next import folder is still processed.
                                __xx_x_xxx_xxx___xx_x__x.LogError
                                (LogText.Format
                                (string.Concat
                                (DecryptString("ΑrfΤ", "»Árf´"), $"{sourceAttachment.Id}",
                                DecryptString("\u0097ß«¨ó", "ñ!ÂáîÈ\u008DBu&ÐÇ"), $"{targetThoughtId}")), 2997);
                            }
                        }
                    }
                    //Save current thought to folder
                    File.WriteAllText(Path.Combine(thoughtFolder, noteFileName), noteText);
                }
                else if (sourceAttachment.Type == AttachmentType.LocalFile || sourceAttachment.Type == AttachmentType.LocalFolder)
                {
                    bool isFile = sourceAttachment.Type == AttachmentType.LocalFile;
                    string targetPath = Path.Combine(thoughtFolder, sourceAttachment.Name);
                    // For a file such as "report.pdf" the base becomes the thought folder path
                    // plus "report" and the extension ".pdf"; a folder keeps its full path as the
                    // base.
                    string basePath = isFile ? targetPath.Remove(targetPath.IndexOf('.')) : targetPath;
                    string extension = Path.GetExtension(targetPath);
                    string candidate = basePath;
                    string thoughtName = "";
                    // The source thought's name is only used by the thought-to-thought naming
                    // branch; if no thought is found it stays empty.
                    Thought thought = GetThought(context.BrainId, sourceThoughtId).Thought;
                    if (thought != null)
                    {
                        thoughtName = thought.Name;
                    }
                    // The loop keeps building new candidates until no file with the candidate name
                    // and extension exists; numberOfDuplicates counts the attempts for the
                    // numbered suffixes.
                    for (int numberOfDuplicates = 1; File.Exists(candidate + extension); numberOfDuplicates++)
                    {
                        if (sourceKind == Attachment.SourceKind.Link && targetKind == Attachment.SourceKind.Thought)
                        {
                            candidate = String.Concat(basePath, DecryptString("", ""), $"{numberOfDuplicates}",
                            DecryptString("m", "\u001F%×(¶\u0081\u000BcÈª"));
                        }
                        else if (sourceKind == Attachment.SourceKind.Thought && targetKind == Attachment.SourceKind.Thought)
                        {
                            thoughtName = FileNameHelper.MakeSafeFileName(thoughtName, false, true);
                            // Trace: on the first pass the candidate is still the bare base, so it
                            // becomes base plus a decoded string plus the thought name; if that
                            // also exists, the next pass finds candidate equal to it and the inner
                            // loop appends a number j until the name is free.
                            string withName = basePath + DecryptString("\u00A0³", "ýb~\u00AD×\u0086im¯¶§D") + thoughtName;
                            string candidateWithName = withName;
                            if (candidate == candidateWithName)
                            {
                                for (int j = 1; File.Exists(candidateWithName + extension); j++)
                                    candidateWithName = String.Concat(withName, DecryptString("ut", "§\u001DµÚÃ"), $"{j}", DecryptString("Ú", "ÀwKp\u008AíÛ"));
                            }
                            // The inner loop only ends on a free name, so the outer check then
                            // stops the loop.
                            candidate = candidateWithName;
                        }
                        else
                        {
                            // Every other pairing of source and target kinds gets a plain numbered
                            // suffix on the base.
                            candidate = String.Concat(basePath, DecryptString("\u001Dl", "fü¿\u001Aa¨I3\u0082«Ò"), $"{numberOfDuplicates}",
                            DecryptString("ú", "Τ//"));
                        }
                    }
                    targetPath = candidate + extension;
                    try
                    {
                        if (!Directory.Exists(thoughtFolder))
                            Directory.CreateDirectory(thoughtFolder);

                        if (isFile)
                            File.Copy(sourcePath, targetPath);
                        else
                        {
                            BrainFiles.CopyDirectory(sourcePath, targetPath, false, false, true);
                        }
                    }
                    catch (IOException copyException)
                    {
                        // A failed copy is recorded in result.Errors and the loop moves on to the
                        // next attachment.
                        result.Errors.Add(copyException.Message);
                    }
                }
                else if ((sourceAttachment.Type == AttachmentType.ExternalFile && File.Exists(sourcePath)) ||
                         (sourceAttachment.Type == AttachmentType.ExternalFolder && Directory.Exists(sourcePath)) ||
                         (sourceAttachment.Type == AttachmentType.Url))
                {
                    // External items are deduplicated by Location, not by name or id.
                    Attachment existingAttachment = targetAttachments.FirstOrDefault(attachment => attachment.Location == sourceAttachment.Location);
                    if (existingAttachment == null)
                    {
                        ExternalAttachmentKind kind;
                        if (sourceAttachment.Type == AttachmentType.ExternalFile)
                            kind = ExternalAttachmentKind.File;
                        else if (sourceAttachment.Type == AttachmentType.ExternalFolder)
                            kind = ExternalAttachmentKind.Folder;
                        else
                            kind = ExternalAttachmentKind.Url;
                        AttachmentResult created = CreateAttachment(context, sourceAttachment.SourceType, targetThoughtId, sourceAttachment.Name, sourceAttachment.Location, kind, false, AttachmentOptions.DuplicateMode.Keep, true);
                        // Adding the created attachment means later source entries with the same
                        // location in this call are treated as existing.
                        targetAttachments.Add(created.Data.Attachment);
                    }
                    else if (sourceAttachment.Type == AttachmentType.Url &&
                        existingAttachment.Name.Length < sourceAttachment.Name.Length)
                        //Link duplicate, use most descriptive short
                        existingAttachment.Name = sourceAttachment.Name;
                }
            }
            //Save all attachment items to database
            foreach (SourceItem sourceItem in sourceItems)
            {
                // Each source item gets a new id and is re-owned by the target, as a Link owner
                // when the target kind is Link and as a Thought otherwise.
                SourceItem copy = SourceItem.CloneWithId(sourceItem, Guid.NewGuid());
                copy.SourceId = targetThoughtId;
                copy.SourceType = targetKind == Attachment.SourceKind.Link ? SourceItem.OwnerType.Link : SourceItem.OwnerType.Thought;
                SaveSourceItem(context, copy);
                // Each copy is marked changed on its own, and the single SaveRevision call after
                // the loop commits them together.
                context.Revisions.MarkChanged(new[] { copy.Id });
            }
            //Save revision so client knows to sync
            context.Revisions.SaveRevision(null, false);

            // The returned text includes the note merges and any id replacements made in the note
            // branch.
            return noteText;
        }

        private string MergeNoteText(BrainContext context,
            Guid sourceId,
            Guid targetId,
            Attachment.SourceKind sourceKind,
            string noteText,
            Func<Guid, string> getWebNote)
        {
            BrainFilePathResolver resolver = ____xxxxxx_xx_xx_x___x_.GetResolver(context.BrainId);
            string noteFileName = BrainFiles.GetNoteFileName(NoteFormat.MarkdownText);
            // Only the first note attachment of the source owner is used; when there is none,
            // noteText is returned unchanged.
            Attachment note = GetAttachmentOwner(context.BrainId, sourceId, sourceKind).Data.Attachments.FirstOrDefault(attachment => attachment.IsNote);
            if (note != null)
            {
                string notePath = resolver.GetAttachmentPath(note);
                string targetNotePath = System.IO.Path.Combine(resolver.GetThoughtFolder(targetId), noteFileName);
                // The target's existing note file is read only when the caller passes no text, so
                // the target's note becomes the start of the merge.
                if (string.IsNullOrEmpty(noteText) && System.IO.File.Exists(targetNotePath))
                {
                    noteText += System.IO.File.ReadAllText(targetNotePath, Encoding.UTF8);
                }
                string content = "";
                // Web notes are fetched through the caller's callback by their SourceId; any other
                // note is read from its file as UTF-8.
                if (note.Type == AttachmentType.WebNote)
                {
                    content += getWebNote(note.SourceId);
                }
                else
                {
                    content += System.IO.File.ReadAllText(notePath, Encoding.UTF8);
                }
                // The decoded string is inserted only when both the existing text and the new
                // content have non-blank text, so nothing is added next to an empty side.
                if (noteText.Trim() != "" && content.Trim() != "")
                {
                    noteText += DecryptString("äÿÑ)&\u0018\u0013", "\u0007×\u001Có+bü?J¼¡");
                }
                noteText += content;
            }
            return noteText;
        }

        #endregion
    }
}
