/*
 * Merges one thought's note content, name, attachments and links into another thought inside the
 * same Welrelio. MergeNote combines the names, then calls AppendAttachmentNote to add the source's
 * note text to the target's merged note. Both keep their results in caller-owned dictionaries
 * keyed by thought id. CopyAttachments walks the source attachments in turn: note attachments have
 * their text appended, their image files copied under fresh Guid names and the markdown note
 * rewritten; file and folder attachments are copied under unique names; other kinds are recreated
 * as attachment records. It then clones every source link onto the target and returns the updated
 * note.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Takes all the source's note information and insert it in the target's note
        /// </summary>
        /// <param name="brain">Welrelio that holds both thoughts</param>
        /// <param name="source">The source thought</param>
        /// <param name="target">The target thought</param>
        /// <param name="note">The target note</param>
        /// <param name="names">The merged names by thought id</param>
        /// <param name="notes">The merged notes by thought id</param>
        /// <param name="getRichNote">Delegate to get the source RTF note</param>
        private void MergeNote(___xxxxx__xxx___x_x___xx brain,
            _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ source,
            _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ target,
            string note,
            Dictionary<Guid, string> names,
            Dictionary<Guid, string> notes,
            Func<Guid, string> getRichNote)
        {
            // An empty source name leaves both the target name and the names dictionary untouched.
            if (!string.IsNullOrEmpty(source.Name))
            {
                // The helper combines the name already merged for the target (from earlier merges,
                // if any) with the source name, so repeated merges into one target build on each
                // other.
                var newName = _x__x_xx___xx_xx__xxx_x_(
                    (names.Keys.Contains(target.Id) ? names[target.Id] : target.Name),
                    source.Name);
                target.Name = newName;

                // Keeps the names dictionary in step with the object's Name, so later merges see
                // the combined value.
                if (names.Keys.Contains(target.Id))
                    names[target.Id] = newName;
                else
                    names.Add(target.Id, newName);
            }

            // The note passed in is replaced by the merged note stored for the target id; sourceId
            // here is simply the target id found among the keys.
            var sourceId = notes.Keys.FirstOrDefault(id => id == target.Id);
            note = notes[sourceId];
            // The source member passed as the owner type tells AppendAttachmentNote where to look
            // up the source's note attachment.
            note = AppendAttachmentNote(
                brain,
                source.Id,
                target.Id,
                source.__xx___x______x_xxx___x,
                note,
                getRichNote);

            // An empty result leaves the stored note unchanged, so an existing entry is never
            // blanked.
            if (string.IsNullOrEmpty(note) == false)
                notes[target.Id] = note;
        }

        /// <summary>
        /// Copies the source attachments and links to the target thought and returns the target note
        /// </summary>
        /// <param name="brain">Welrelio that holds both thoughts</param>
        /// <param name="sourceId">The source thought id</param>
        /// <param name="targetId">The target thought id</param>
        /// <param name="sourceType">The owner type of the source</param>
        /// <param name="targetType">The owner type of the target</param>
        /// <param name="sourceAttachments">The source note attachments</param>
        /// <param name="links">The source links</param>
        /// <param name="targetAttachments">The target attachments</param>
        /// <param name="getRichNote">Delegate to get the source RTF note</param>
        /// <param name="note">The target note</param>
        /// <param name="imageFolders">The folders that might contain images of the source note. A folder that no longer exists is skipped</param>
        /// <param name="attachmentsAlreadyCopied">If true the source note is not appended to the target note again. Default value false</param>
        /// <returns>The target note</returns>
        private string CopyAttachments(___xxxxx__xxx___x_x___xx brain,
            Guid sourceId,
            Guid targetId,
            _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ sourceType,
            _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ targetType,
            List<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx> sourceAttachments,
            List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x> links,
            List<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx> targetAttachments,
            Func<Guid, string> getRichNote,
            string note,
            List<string> imageFolders,
            bool attachmentsAlreadyCopied = false)
        {
            // Collects copy error messages raised while copying file and folder attachments.
            _____xxxxx____x_x_____x_.__xx_x__x__x__xx__x___
                result = new _____xxxxx____x_x_____x_.__xx_x__x__x__xx__x___();
            // Resolves folder and file paths for attachments and notes from the brain's storage
            // member.
            __xx__xxx_xx_x_xxxxx___x._xx__xxxx__x__x_x___x_xx resolver = ___xxx_xx_x__x___xx__xx.____xx___xx___xxx_xxxx__(brain._xx___xxx_x_x__xxx__x_x_);
            // Name of the markdown note file inside a note folder; the markdown note is written
            // under this name.
            var markdownNoteFileName = __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(_xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.MarkdownText);
            // Name of the rich note file; it is excluded when image files are copied.
            var richNoteFileName = __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(_xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.RichNoteWithNoParagraphGaps);
            // A null target list is replaced by a local one, so attachments created below are not
            // seen by the caller in that case.
            targetAttachments = targetAttachments ?? new List<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx>();
            // Folder that holds the target's note files; file and folder copies are placed here as
            // well.
            string noteFolder = resolver._x__xxxxx__x__xx__x____(targetId);

            foreach (_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx sourceAttachment in sourceAttachments)
            {
                string sourceAttachmentPath = resolver._xxxx__x_x__x_x_x____x_x(sourceAttachment);
                // Only an attachment flagged as a note whose file exists takes this path; every
                // other attachment goes to the type checks below.
                if (File.Exists(sourceAttachmentPath) == true && sourceAttachment.___xxx_xx__x__xx__x_xxxx)
                {
                    // When the caller has already copied the attachments, the source note text is
                    // not appended a second time.
                    if (attachmentsAlreadyCopied == false)
                        note = AppendAttachmentNote(brain,
                            sourceId,
                            targetId,
                            sourceType,
                            note,
                            getRichNote);

                    if (Directory.Exists(noteFolder) == false)
                        Directory.CreateDirectory(noteFolder);

                    // Folder that receives the copied image files of the target's note.
                    var attachmentsFolder = resolver.__x_xx_xx_xx_xxx_xxxx_xx(targetId);
                    // A folder that does not exist is skipped; each existing folder is copied in
                    // turn into the same attachments folder.
                    foreach (string imageFolder in imageFolders)
                    {
                        if (Directory.Exists(imageFolder))
                        {
                            try
                            {
                                // Only top-level files are taken; subfolders are not walked.
                                List<string> files = Directory.EnumerateFiles(imageFolder).ToList();
                                // Drops the rich note file (case-insensitive match) so that only
                                // image files are copied.
                                files = files.Except(files.Where(path => Path.GetFileName(path).Equals(richNoteFileName, StringComparison.OrdinalIgnoreCase))).ToList();

                                foreach (string file in files)
                                {
                                    // Creating an existing directory does nothing, so repeating
                                    // this for each file is harmless.
                                    Directory.CreateDirectory(attachmentsFolder);
                                    string extension = Path.GetExtension(file);
                                    Guid newId = Guid.NewGuid();
                                    // File names are expected to start with a Guid string (36
                                    // characters). For example, an "<old guid>.png" file gives
                                    // that old guid as oldId.
                                    string oldId = Path.GetFileName(file).Substring(0, newId.ToString().Length);

                                    // The new name keeps the extension, so "<old guid>.png"
                                    // becomes "<new guid>.png".
                                    string newFileName = newId.ToString() + extension;
                                    File.Copy(file, Path.Combine(attachmentsFolder, newFileName));

                                    // Rewrites every reference to the old image id in the note, so
                                    // the markdown points at the copied file.
                                    note = note.Replace(oldId, newId.ToString());
                                    // The recorded data length comes from the source note
                                    // attachment, not from the copied image file.
                                    _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx newAttachment = new _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx(brain.___xxxx__xxx___xx_xx_x, targetId, targetType, newFileName, newFileName, sourceAttachment.DataLength,DateTime.UtcNow, _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x___x__xxxxx_____);
                                    // The record id matches the file name's Guid, tying the record
                                    // to the file on disk.
                                    newAttachment.Id = newId;
                                    newAttachment.ModificationDateTime = DateTime.UtcNow;
                                    // Both sync ids are cleared, so the copy carries no sync
                                    // identity of the source attachment.
                                    newAttachment.SyncReceivedId = null;
                                    newAttachment.SyncSentId = null;
                                    __xx_xx__x_xx_xx___x__(brain, newAttachment);
                                }
                            }
                            catch (IOException)
                            {
                                // An IO failure stops copying from this folder only and is logged
                                // with the source attachment id and the target id. Later folders
                                // are still processed.
                                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "\t²£ê\u0017") + string.Format("{0}", sourceAttachment.Id) + __x_xxxx___x_xxxxx_xx__x("", "¢í\u008AÀR2y\u0002ÄèXâ") + string.Format("{0}", targetId)), 2979);
                            }
                        }
                    }

                    // Writes the note, with its image ids rewritten, to the target's markdown note
                    // file. This runs after each note attachment, so the last write holds all
                    // appended text.
                    File.WriteAllText(Path.Combine(noteFolder, markdownNoteFileName), note);
                }
                else
                {
                    // Only these two types are copied physically into the note folder; the first
                    // is a single file and the second a folder.
                    if (sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_ || sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x)
                    {
                        bool isFile = sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_;
                        string targetPath = Path.Combine(noteFolder, sourceAttachment.Name);
                        // For files the base name is cut at the first '.' and the extension is the
                        // last one, so "photo.jpg" gives "<noteFolder>/photo" plus ".jpg". Folders
                        // keep the whole path as base name.
                        string baseName = isFile ? targetPath.Remove(targetPath.IndexOf('.')) : targetPath;
                        string extension = Path.GetExtension(targetPath);
                        string candidate = baseName;
                        string thoughtName = "";
                        // The source thought's name is used only in the second naming branch. It
                        // stays empty when the thought is not found.
                        _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = _______x_xx________x_xx_(brain._xx___xxx_x_x__xxx__x_x_, sourceId).Thought;
                        if (thought != null)
                            thoughtName = thought.__x_x_xxx___x_x___x__x__;

                        // Adds an incremental number to the name until a free one is found
                        int counter = 1;
                        while (File.Exists(candidate + extension) == true)
                        {
                            // The naming pattern depends on the pair of source and target owner
                            // types, and counter only grows while the candidate name is taken.
                            if (sourceType == _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xxxx____xxx___xx_xx && targetType == _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx)
                            {
                                candidate = baseName + __x_xxxx___x_xxxxx_xx__x("\0kG[Wcb", "\u0013aÊà|\t¸£") + counter + __x_xxxx___x_xxxxx_xx__x("*", "Ã°l\"\u0091UíÕx}ß");
                            }
                            else if (sourceType == _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx && targetType == _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx)
                            {
                                // The first clash appends the thought name to the base. If that
                                // name is also taken, the next pass finds candidate equal to it
                                // and tries numbered variants until a free one is found.
                                string nameWithThought = baseName + __x_xxxx___x_xxxxx_xx__x("V¡", "×\"¶É:¸¨¿]¼¤v") + thoughtName;
                                string nextName = nameWithThought;
                                if (candidate == nextName)
                                {
                                    int suffix = 1;
                                    while (File.Exists(nextName + extension) == true)
                                    {
                                        nextName = nameWithThought + __x_xxxx___x_xxxxx_xx__x("RQ", "") + suffix + __x_xxxx___x_xxxxx_xx__x("\u0090", "êü\u009E3JD\u009CH4");
                                        suffix++;
                                    }
                                }
                                // The outer loop checks this name again on its next pass.
                                candidate = nextName;
                            }
                            else
                            {
                                candidate = baseName + __x_xxxx___x_xxxxx_xx__x("ñð", "\u0003à\u000Cá¹µï") + counter + __x_xxxx___x_xxxxx_xx__x("]", "öX¨|\u0015\n»ì¡Ã\u0005");
                            }
                            // Counter starts at 1, so the first numbered candidate carries 1.
                            counter++;
                        }

                        targetPath = candidate + extension;
                        try
                        {
                            if (Directory.Exists(noteFolder) == false)
                                Directory.CreateDirectory(noteFolder);

                            // Files use File.Copy, which does not overwrite an existing file;
                            // folders use the path helper's folder copy.
                            if (isFile == true)
                                File.Copy(sourceAttachmentPath, targetPath);
                            else
                                __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xxx__xxx_x_xxxxxx__x_(sourceAttachmentPath, targetPath, false, false, true);
                        }
                        catch (IOException e)
                        {
                            // A failed copy is recorded in the result and the loop continues with
                            // the next attachment.
                            result.Errors.Add(e.Message);
                        }
                    }
                    else if ((sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx___xxxx_xxxx_x_xx___ && File.Exists(sourceAttachmentPath)) || (sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x___x__x__xxxxxxx__xxx && Directory.Exists(sourceAttachmentPath)) || sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx_xx_xxx__x_xx_x_xx)
                    {
                        // Matching is by Location, so a source attachment whose location the
                        // target already has is not created twice.
                        var existingAttachment = targetAttachments.FirstOrDefault(item => item.Location == sourceAttachment.Location);

                        // If the attachment is not in the list
                        if (existingAttachment == null)
                        {
                            // Picks the kind of the new attachment from the source attachment type
                            _xx_xxxx___xx_x____xxx_.____xx_x_x__x___x____xx_ attachmentKind;
                            // Maps the source attachment type to the kind of the new attachment;
                            // the third type falls to the last kind.
                            if (sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx___xxxx_xxxx_x_xx___)
                                attachmentKind = _xx_xxxx___xx_x____xxx_.____xx_x_x__x___x____xx_.___xx_xxx_xx_xx_xx____xx;
                            else if (sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x___x__x__xxxxxxx__xxx)
                                attachmentKind = _xx_xxxx___xx_x____xxx_.____xx_x_x__x___x____xx_._xxx____x__x___x;
                            else
                                attachmentKind = _xx_xxxx___xx_x____xxx_.____xx_x_x__x___x____xx_._____x__xxxxx_xx___x_x_x;

                            // Creates and registers the attachment on the target with the source's
                            // name and location.
                            _____xxxxx____x_x_____x_._x_xxxx__xx_xx__xx_xx created = ___x_xx_xx_xx___x_xx__(
                                brain,
                                sourceAttachment.SourceType,
                                targetId,
                                sourceAttachment.Name,
                                sourceAttachment.Location,
                                attachmentKind,
                                false,
                                _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_xxxxx____xxxx_xxx.__x__xxxx_x_x__xxxx_x,
                                true
                            );

                            // Adding the new record makes later source attachments with the same
                            // location match it within this call.
                            targetAttachments.Add(created.Data._x__xxxx___xx_____);
                        }
                        else if (sourceAttachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx_xx_xxx__x_xx_x_xx)
                        {

                            // Some existing attachment haven't the Thought Url as Name. Replace the Name of the existing attachment by sourceAttachment.Name to get the Thought's url and facilitate the migration of notes.
                            if (existingAttachment.Name.Length < sourceAttachment.Name.Length)
                                existingAttachment.Name = sourceAttachment.Name;
                        }
                    }
                }
            }

            // Copies the links to the target
            foreach (_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x link in links)
            {

                // Each link is cloned with a fresh id, so the source's links stay as they are.
                _xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x x = _xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x.__x____xxx__xxx_xx_xx(link, Guid.NewGuid());
                // Moves the clone's origin to the target and maps the target owner type to the
                // link's own source type enum.
                x.SourceId = targetId;
                x.SourceType = targetType == _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xxxx____xxx___xx_xx
                    ? _xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x._x_xxx_xxx_x_xxxx_x_x_.___xxxx____xxx___xx_xx
                    : _xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x._x_xxx_xxx_x_xxxx_x_x_.__x_xx_x____xxxxx__x__xx;
                // Saves the cloned link, then passes its id to a brain member.
                ___xxxxxxxx__xxx_____x_(brain, x);
                brain.__xx____x___xx__xx_x___._x_xxxxxxx_x_xx____x___x(new []{ x.Id });
            }
            // Called once on the same brain member after all links have been handled.
            brain.__xx____x___xx__xx_x___._x__xx___xx_x__xx_xx_x();

            // Returns the note with any appended source text and rewritten image ids.
            return note;
        }

        /// <summary>
        /// Appends the note held by the source's note attachment to the given note
        /// </summary>
        /// <param name="brain">Welrelio that holds both thoughts</param>
        /// <param name="sourceId">The source thought id</param>
        /// <param name="targetId">The target thought id</param>
        /// <param name="sourceType">The owner type of the source</param>
        /// <param name="note">The note text</param>
        /// <param name="getRichNote">Delegate to get the source RTF note</param>
        /// <returns>The note completed with the source thought note</returns>
        private string AppendAttachmentNote(___xxxxx__xxx___x_x___xx brain,
            Guid sourceId,
            Guid targetId,
            _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ sourceType,
            string note,
            Func<Guid, string> getRichNote)
        {
            // Resolves the source note attachment's file and the target's note folder.
            __xx__xxx_xx_x_xxxxx___x._xx__xxxx__x__x_x___x_xx resolver = ___xxx_xx_x__x___xx__xx.____xx___xx___xxx_xxxx__(brain._xx___xxx_x_x__xxx__x_x_);

            // gets the file name of the markdown note
            var markdownNoteFileName = __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(_xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.MarkdownText);

            // searches the source attachment that holds a note
            _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx attachment = __x___xxx______xx___xxx(brain._xx___xxx_x_x__xxx__x_x_, sourceId, sourceType).Data.Attachments.FirstOrDefault(item => item.___xxx_xx__x__xx__x_xxxx);

            if (attachment != null)
            {
                string attachmentPath = resolver._xxxx__x_x__x_x_x____x_x(attachment);
                string markdownNotePath = Path.Combine(resolver._x__xxxxx__x__xx__x____(targetId), markdownNoteFileName);
                // An empty note is first filled from the target's existing markdown file, so
                // source text is appended after the target's saved note.
                if (string.IsNullOrEmpty(note) && File.Exists(markdownNotePath))
                    note += File.ReadAllText(markdownNotePath, Encoding.UTF8);

                string attachmentNote = "";
                // This attachment type takes its text from the rich note delegate, keyed by the
                // attachment's SourceId; other types are read from the attachment file as UTF-8.
                if (attachment.Type == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_)
                    attachmentNote += getRichNote(attachment.SourceId);
                else
                    attachmentNote += File.ReadAllText(attachmentPath, Encoding.UTF8);


                // The separator goes in only when both sides have non-blank text, so an empty side
                // never leaves a stray separator.
                if (note.Trim() != "" && attachmentNote.Trim() != "")
                    note += __x_xxxx___x_xxxxx_xx__x("/&\u001E\u0017lBE", "`\u0015Áí½Ç");

                // The attachment text is appended even when it is blank, which changes nothing.
                note += attachmentNote;
            }
            return note;
        }
    }
}
