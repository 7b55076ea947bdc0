/*
 * Merges one thought into another within a brain, carrying over its name, markdown note, file,
 * folder and link attachments, and links. The per-thought method combines names, keeps the latest
 * merged markdown per target id in a shared dictionary, and calls the markdown merger. The
 * attachment method copies or re-creates each source attachment under the target and clones each
 * link onto it. The attachment method and the merger both use the target's import temp folder from
 * the path resolver. The attachment method writes the merged note file there, and the merger reads
 * that file back when it is given empty markdown, so text builds up across successive calls for
 * the same target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        /// <summary>
        /// Works only by side effects: nothing is returned, so callers see the result through
        /// targetThought, renamedThoughtNames and markdownByThoughtId.
        /// </summary>
        private void ___xx_x_x__xx__x_____(__xx____xxx___x_x__x_x_ brain, __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x sourceThought, __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x targetThought, string markdown,
           Dictionary<Guid, string> renamedThoughtNames, Dictionary<Guid, string> markdownByThoughtId, Func<Guid, string> getExternalFilePath)
        {
            // Keep a list of (thought id, thought name) pairs so that a thought renamed before keeps its new name.
            if (!string.IsNullOrEmpty(sourceThought.Name))
            {
                // The name to combine starts from an earlier merge result when one is recorded for
                // this target, so merging several sources into one target chains their names
                // instead of restarting from targetThought.Name.
                var mdName = _x_____x_xx_xxx___x_x_x_(renamedThoughtNames.Keys.Contains(targetThought.Id) ? renamedThoughtNames[targetThought.Id] : targetThought.Name, sourceThought.Name);
                targetThought.Name = mdName;

                // Update-or-add keeps one entry per target id; a plain Add would throw
                // ArgumentException on the second merge into the same target.
                if (renamedThoughtNames.Keys.Contains(targetThought.Id))
                {
                    renamedThoughtNames[targetThought.Id] = mdName;
                }
                else
                {
                    renamedThoughtNames.Add(targetThought.Id, mdName);
                }
            }

            // FirstOrDefault yields Guid.Empty when the target has no entry, and the indexer then
            // throws KeyNotFoundException unless that key exists, so the caller must seed
            // markdownByThoughtId with the target before calling; the stored text replaces the
            // markdown argument.
            var parentKey = markdownByThoughtId.Keys.FirstOrDefault(id => id == targetThought.Id);
            markdown = markdownByThoughtId[parentKey];

            // The source's own kind is passed because the merger looks up the source thought's
            // note attachment; the target id only locates an existing note file in the target's
            // import folder.
            markdown = _xx_x_xx__xxxxxx_xxx_(brain, sourceThought.Id, targetThought.Id, sourceThought.______x___xxxxxx____x_x_, markdown, getExternalFilePath);

            // Don't add thoughts with empty Markdown to our list of string values, that we will be checking against when updating any children.
            if (!string.IsNullOrEmpty(markdown))
            {
                // An empty merge result leaves the target's previous entry as it was.
                markdownByThoughtId[targetThought.Id] = markdown;
            }
        }

        /// <summary>
        /// Returns the markdown after any note merges and after old attachment Guids in it are
        /// swapped for new ones; attachmentFolders lists the folders whose files are copied along
        /// with the note.
        /// </summary>
        private string __x__x_x__xxxxx__xxxxxxx(__xx____xxx___x_x__x_x_ brain, Guid sourceThoughtId, Guid targetThoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ sourceKind, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ targetKind,
           List<_x__xx_x_x_x_xxx_x______> sourceAttachments, List<_x__xx_x_x__xx_xxxx> links, List<_x__xx_x_x_x_xxx_x______> addedAttachments, Func<Guid, string> getExternalFilePath, string markdown, List<string> attachmentFolders,
           bool skipMarkdownMerge = false)
        {
            var result = new ___xxx_x__xx__xxxx__x__x.__x_xx__xx_xxx____x___();
            // Resolves source attachment paths and the target's import temp folders inside this
            // brain's folder.
            var thoughtBrainFilePathResolver = __x__x_xxx_x__x_xxx__x__._______xx__x__xxxx_x(brain.___xxxx__xx___xx_____x_x);

            var noteFileName = _x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(_x_x_x___x__x___x__x_xx.MarkdownText);
            // The rich note file is looked up by name so it can be left out when folder contents
            // are copied.
            var richNoteFileName = _x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(_x_x_x___x__x___x__x_xx.RichNoteWithNoParagraphGaps);

            // With a null list, duplicate detection by Location only covers attachments added
            // during this call.
            addedAttachments = addedAttachments ?? new List<_x__xx_x_x_x_xxx_x______>();

            // Receives the merged note file and copied files for the target; the markdown merger
            // reads the note from the same folder.
            var importUniqueTmp = thoughtBrainFilePathResolver.__x__xxxx__xxx__xxxxx__x(targetThoughtId);

            foreach (var sourceAttachment in sourceAttachments)
            {
                var attPath = thoughtBrainFilePathResolver.__xx_xxxxx__xxxx________(sourceAttachment);

                // First branch: the source's note attachment, picked by the same flag the merger
                // uses, and only when its file is present.
                if (File.Exists(attPath) && sourceAttachment._x__xx____x_xx_xxx___x_)
                {
                    // With skipMarkdownMerge the caller's markdown is written with only the Guid
                    // replacements below applied.
                    if (!skipMarkdownMerge)
                    {

                        // The merge runs once for each flagged attachment that reaches this point.
                        markdown = _xx_x_xx__xxxxxx_xxx_(
                            brain,
                            sourceThoughtId,
                            targetThoughtId,
                            sourceKind,
                            markdown,
                            getExternalFilePath);

                    }

                    if (!Directory.Exists(importUniqueTmp))
                    {
                        Directory.CreateDirectory(importUniqueTmp);
                    }

                    // Separate folder for copied files, created only when a folder actually yields
                    // a file to copy.
                    var tempAttFiles = thoughtBrainFilePathResolver.___x__xx_xx_xx__x_xx___x(targetThoughtId);

                    foreach (var dirPath in attachmentFolders)
                    {
                        if (Directory.Exists(dirPath))
                        {
                            // The try wraps a whole folder, so an IOException skips that folder's
                            // remaining files, is logged, and the next folder is processed.
                            try
                            {
                                // We copy all files except the rich note into the import temp folder.
                                var filesInFolder = Directory.EnumerateFiles(dirPath).ToList();
                                // The comparison ignores case, so the rich note is excluded
                                // whatever its capitalisation.
                                filesInFolder = filesInFolder.Except(filesInFolder.Where(file => Path.GetFileName(file).Equals(richNoteFileName, StringComparison.OrdinalIgnoreCase))).ToList();

                                foreach (var filePath in filesInFolder)
                                {
                                    // Create directory if needed
                                    Directory.CreateDirectory(tempAttFiles);

                                    // Need new ID for the attachment's file
                                    var extension = Path.GetExtension(filePath);
                                    var attId = Guid.NewGuid();
                                    // The old id is the first 36 characters of the file name, the
                                    // length of a Guid's default string form; a shorter name makes
                                    // Substring throw ArgumentOutOfRangeException.
                                    var orgId = Path.GetFileName(filePath).Substring(0, attId.ToString().Length);
                                    // Example: a file named with an old Guid plus ".png" is copied
                                    // as the new Guid plus ".png"; any other characters after the
                                    // first 36 are dropped.
                                    var fileName = attId.ToString() + extension;

                                    File.Copy(filePath, Path.Combine(tempAttFiles, fileName));
                                    // Every occurrence of the old id in the markdown is rewritten
                                    // so the note refers to the renamed copy.
                                    markdown = markdown.Replace(orgId, attId.ToString());

                                    // fileName fills two constructor arguments, and DataLength
                                    // comes from the source attachment, not from the copied file.
                                    var attachmentCopy = new _x__xx_x_x_x_xxx_x______(
                                        brain.__xx_x____xxxxx_xxx_x__,
                                        targetThoughtId,
                                        targetKind,
                                        fileName,
                                        fileName,
                                        sourceAttachment.DataLength,
                                        DateTime.UtcNow,
                                        _x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__,
                                        0.0);

                                    // Setting Id to attId makes the record match both the copied
                                    // file's name and the id written into the markdown.
                                    attachmentCopy.Id = attId;
                                    attachmentCopy.ModificationDateTime = DateTime.UtcNow;
                                    // Sync ids start empty instead of being inherited.
                                    attachmentCopy.SyncReceivedId = null;
                                    attachmentCopy.SyncSentId = null;

                                    _x__xx___xxx___x__x_x___(brain, attachmentCopy, true, null, false, "");
                                }
                            }
                            catch (IOException)
                            {
                                // Logs code 2979 with the source attachment and target ids.
                                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("Ìâåñ×\u008CÐÕ¬ª¦¸´\u008A\u008CÒ·n|je=FNFN%\" u", "´\u0008\u0081K;í{´1BãrX®\u00A0") + sourceAttachment.Id + ___x___x____xxx_xxxxx__x("\u0084ÊÜÝà", "") + targetThoughtId, Array.Empty<object>()), 2979);
                            }
                        }
                    }

                    // write md file
                    File.WriteAllText(Path.Combine(importUniqueTmp, noteFileName), markdown);
                }
                else if (sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || sourceAttachment.Type == _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_)
                {
                    // Second branch: two attachment types whose files are copied into the import
                    // folder under a name not yet taken.
                    var isFromTextAtt = sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x;
                    var path = Path.Combine(importUniqueTmp, sourceAttachment.Name);
                    // The search starts where the name begins inside the path, so dots in folder
                    // names are ignored and the first dot of the name is found.
                    var dotIndex = path.IndexOf('.', path.Length - sourceAttachment.Name.Length);
                    // Only the first type is cut at that dot: "notes.v2.txt" gives the base
                    // "notes", and with the extension ".txt" the copy becomes "notes.txt". The
                    // other type keeps the whole path as its base.
                    var attFileNameWithoutDotCopy = isFromTextAtt && dotIndex >= 0 ? path.Remove(dotIndex) : path;
                    var extension = Path.GetExtension(path);
                    var attFileNameWithoutDot = attFileNameWithoutDotCopy;
                    var copyText = "";
                    // copyText feeds the naming rule for one kind pair and stays empty when no
                    // thought data is found.
                    var thoughtData = _x_x_x_x____x__x_xxxxx_(brain.___xxxx__xx___xx_____x_x, sourceThoughtId).Thought;

                    if (thoughtData != null)
                    {
                        copyText = thoughtData._xx___x_xx_xxx__xxx_xx__;
                    }

                    // The candidate changes until no file with it plus the extension exists, so no
                    // existing file is overwritten; i counts attempts for the numbered suffixes.
                    for (var i = 1; File.Exists(attFileNameWithoutDot + extension); i++)
                    {
                        if (sourceKind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___._x__xx___xxx_____xxxx && targetKind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx)
                        {
                            attFileNameWithoutDot = attFileNameWithoutDotCopy + ___x___x____xxx_xxxxx__x("y,\u000E\0\u001E\\«", "ðÄü¦\u00A0¤>\"") + i + ___x___x____xxx_xxxxx__x("4", "Óu£0/H\u0086");
                        }
                        else if (sourceKind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx && targetKind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx)
                        {
                            // For this kind pair the candidate is built from the cleaned copyText
                            // instead of a number.
                            copyText = __x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(copyText, false, true); // remove any invalid chars
                            var newPathName = attFileNameWithoutDotCopy + ___x___x____xxx_xxxxx__x("\u0005\u0010", "") + copyText;
                            var newPProposed = newPathName;

                            // The first collision yields the plain copyText name; if that also
                            // exists, a counter c starting at 1 is appended until a free name is
                            // found, which also ends the outer loop.
                            if (attFileNameWithoutDot == newPProposed)
                            {
                                for (var c = 1; File.Exists(newPProposed + extension); c++)
                                    newPProposed = newPathName + ___x___x____xxx_xxxxx__x("/>", "") + c + ___x___x____xxx_xxxxx__x("\u0016", "");
                            }

                            attFileNameWithoutDot = newPProposed;
                        }
                        else
                        {
                            // Every other kind pair also gets a suffix built from the attempt
                            // number i.
                            attFileNameWithoutDot = attFileNameWithoutDotCopy + ___x___x____xxx_xxxxx__x("\t\u0018", "Òå-CúêkÍ\u009C\u0014TÃr¬!\u008C") + i + ___x___x____xxx_xxxxx__x("ß", ")*ÎÔ/\u0083¬KÊ\u0085<");
                        }
                    }

                    path = attFileNameWithoutDot + extension;
                    try
                    {
                        // Created here too, since the first branch may not have run for this
                        // target.
                        if (!Directory.Exists(importUniqueTmp))
                        {
                            Directory.CreateDirectory(importUniqueTmp);
                        }
                        // File.Copy without overwrite would throw on an existing destination,
                        // which the naming loop rules out.
                        if (isFromTextAtt)
                        {
                            // we can just copy the file
                            File.Copy(attPath, path);
                        }
                        else
                        {
                            _x___xx_x__xxx__xxxxxx.____x_xx___x_xx______xx_(attPath, path, false, false, true);
                        }
                    }
                    catch (IOException ex)
                    {
                        // A failed copy is recorded and the loop moves on to the next attachment.
                        result.Errors.Add(ex.Message);
                    }
                }
                else if (sourceAttachment.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x && File.Exists(attPath) ||
                    (sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx && Directory.Exists(attPath) ||
                    sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx))
                {
                    // Third branch: && binds tighter than ||, so the first type needs an existing
                    // file, the second an existing directory, and the third has no existence
                    // check. A source whose Location already belongs to an added attachment gets
                    // no second copy.
                    var existingAtt = addedAttachments.FirstOrDefault(added => added.Location == sourceAttachment.Location);
                    if (existingAtt == null)
                    {
                        __xx__x__xxx__xxxx_ attachmentKind = sourceAttachment.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x ?
                            __xx__x__xxx__xxxx_._x_x_____x_x____x__xxx :
                            sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx ?
                                __xx__x__xxx__xxxx_._x_xx_x_x______xxxx_xxx_ :
                                __xx__x__xxx__xxxx_.__x__x__xx____xx____x;

                        // The new attachment's data joins addedAttachments so later sources with
                        // the same Location count as duplicates.
                        var attachment = ___xxx__x__x_x_x_xxx_xx_(brain, sourceAttachment.SourceType, targetThoughtId, sourceAttachment.Name, sourceAttachment.Location, attachmentKind, false, ___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_.__x___x__x_x_x__________, true);
                        addedAttachments.Add(attachment.Data._x__xxxxx__x_x_x_x___xxx);
                    }
                    else if (sourceAttachment.Type == _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
                    {
                        // For duplicate folder attachments we keep the longest name.
                        if (existingAtt.Name.Length < sourceAttachment.Name.Length)
                        {
                            // Only the third type merges duplicates, by keeping the longer name;
                            // duplicates of the other two types are dropped.
                            existingAtt.Name = sourceAttachment.Name;
                        }
                    }
                }
            }

            foreach (var link in links)
            {
                // Each link is cloned under a new Guid and re-pointed at the target, leaving the
                // source's link records untouched.
                _x__xx_x_x__xx_xxxx disconnectedLinkWithNewId = _x__xx_x_x__xx_xxxx.___xx_x_xx__xx_xx____x_x(link, Guid.NewGuid());
                disconnectedLinkWithNewId.SourceId = targetThoughtId;
                disconnectedLinkWithNewId.SourceType = targetKind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___._x__xx___xxx_____xxxx ? _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.AttachedTextAttachment : _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Link;
                _x_x___xxx_x___x___xxxxx(brain, disconnectedLinkWithNewId);
                // The link is saved first, then its id is passed to the brain component in a
                // one-element array.
                brain._xx_xxx__xx_x____xx_xxx_._x___x_xx_xx_xxxxx_____(new Guid[] { disconnectedLinkWithNewId.Id });
            }

            #region Send events
            // Runs once after every attachment and link has been handled.
            brain._xx_xxx__xx_x____xx_xxx_._x__x_x__x__xxx__x__x_x(null, false);
            #endregion

            return markdown;
        }

        /// <summary>
        /// Appends the text of the source thought's note attachment to markdown; with no such
        /// attachment, markdown is returned unchanged.
        /// </summary>
        private string _xx_x_xx__xxxxxx_xxx_(__xx____xxx___x_x__x_x_ brain, Guid sourceThoughtId, Guid targetThoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ sourceKind, string markdown, Func<Guid, string> getExternalFilePath)
        {
            var thoughtBrainFilePathResolver = __x__x_xxx_x__x_xxx__x__._______xx__x__xxxx_x(brain.___xxxx__xx___xx_____x_x);
            var noteFileName = _x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(_x_x_x___x__x___x__x_xx.MarkdownText);
            // Only the first flagged attachment is used.
            var att = _xxxx__x__x_xxxx_xx__x_x(brain.___xxxx__xx___xx_____x_x, sourceThoughtId, sourceKind).Data.Attachments.FirstOrDefault(attachment => attachment._x__xx____x_xx_xxx___x_);

            if (att != null)
            {
                var attPath = thoughtBrainFilePathResolver.__xx_xxxxx__xxxx________(att);
                var noteMdPath = Path.Combine(thoughtBrainFilePathResolver.__x__xxxx__xxx__xxxxx__x(targetThoughtId), noteFileName);

                // A non-empty markdown argument is kept as is, and the saved note file is ignored.
                if (string.IsNullOrEmpty(markdown) && File.Exists(noteMdPath))
                {
                    markdown += File.ReadAllText(noteMdPath, Encoding.UTF8);
                }

                string text = "";

                // For this type the text is whatever getExternalFilePath returns for the
                // attachment's SourceId; other types read the attachment file as UTF-8.
                if (att.Type == _x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx)
                {
                    text += getExternalFilePath(att.SourceId);
                }
                else
                {
                    text += File.ReadAllText(attPath, Encoding.UTF8);
                }

                // The separator is added only when both parts have non-whitespace content; a null
                // markdown not filled from the note file makes Trim throw NullReferenceException.
                if (markdown.Trim() != "" && text.Trim() != "")
                {
                    markdown += ___x___x____xxx_xxxxx__x("g~V¯¤\u009A\u009D", "");
                }

                // Example: markdown "A" with text "B" gives "A", the separator, then "B"; empty
                // markdown with text "B" gives "B".
                markdown += text;
            }

            return markdown;
        }
    }
}
