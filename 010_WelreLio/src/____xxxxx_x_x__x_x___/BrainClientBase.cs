/*
 * Imports files that text content points to into a brain's folder, registers them as attachments
 * and rewrites their paths to a placeholder. It also reorders attachments by giving them
 * fractional positions, checks attachment path lengths, and selects thoughts for search results.
 * ImportReferencedFiles goes through FindReferencedFiles, the attachment calls on
 * __x____x__xx_xxx__xxxx__ and ApplyFolderReference. The content passes by ref, so each rewrite
 * feeds the next loop step. MoveAttachments computes target positions and hands each one to
 * SetAttachmentPosition, which refreshes AttachmentCache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public abstract partial class BrainClientBase
    {
        /// <summary>
        /// Passes both arguments to EncodedStringTable.Decode; every log text and literal fragment
        /// below is built through it.
        /// </summary>
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns true only when the loop rewrote a path in content. The placeholder substitution
        /// at the end runs on every call, so content can still change when the result is false.
        /// </summary>
        private bool ImportReferencedFiles(Guid brainId, LogicalDataFile.FileLocation fileLocation,
            ref string content, bool relativeFolder, bool encrypt, string folderReference)
        {
            var changed = false;
            var brainFolder = _xxxx____x_xx_x___xxxx__(brainId);
            var referencedFiles = FindReferencedFiles(content, brainFolder);
            var knownFiles = _xxxxx__x____xx(brainId);
            // Files already known for this brain are dropped, so a second import of the same
            // content does not register them again.
            referencedFiles.ExceptWith(knownFiles);
            // Normalization happens after FindReferencedFiles has used the raw folder; the
            // StartsWith checks below compare against this normalized form.
            brainFolder = NormalizeFolderPath(brainFolder);

            foreach (var filePath in referencedFiles)
            {
                // Paths beginning with either decoded prefix are left untouched.
                if (filePath.StartsWith(DecodeString("ßÊ±¼é", "")) ||
                    filePath.StartsWith(DecodeString("", "\u0014 ÓdÏ-Ïg>\u0093ª")))
                    continue;

                // Existence is read once here and picks the branch further down.
                var fileExists = File.Exists(filePath);
                string fileName = null;

                try
                {
                    fileName = Path.GetFileNameWithoutExtension(filePath);
                }
                catch (ArgumentException)
                {
                    continue; // Skip paths with invalid file names
                }

                // Only GUID-named files are handled, because that GUID becomes the attachment id
                // or is swapped for a new one.
                if (!Guid.TryParse(fileName, out _))
                    continue;

                // Only the first occurrence of the name is located, so the split below acts on
                // that occurrence.
                var nameIndex = content.IndexOf(fileName);
                // Picks whichever of the three markers lies closest before the name. Example:
                // markers at 10 and 40 with the name at 55 give prefixIndex 40 and a 15-character
                // folderPart.
                var prefixIndex = Math.Max(Math.Max(content.LastIndexOf(__xx_xxx____xx__x__xxx_, nameIndex),
                    content.LastIndexOf(_xx_____xxxxx_x_xxx_x, nameIndex)), content.LastIndexOf(LogicalDataFile.PathPlaceholder, nameIndex));

                // With no marker before the name, the path is not in a form this method can
                // rewrite.
                if (prefixIndex < 0)
                    continue;

                // The content splits into three pieces: before (up to the marker), folderPart
                // (from the marker to the file name) and rest (the file name, its extension and
                // everything after).
                var before =
                    content.Substring(0, prefixIndex);
                var rest =
                    content.Substring(nameIndex); // Includes the file name
                var folderPart =
                    content.Substring(prefixIndex, nameIndex - prefixIndex);

                // A segment longer than 260 characters, or one holding a newline or a quote, is
                // not rewritten; a warning with the brain id is logged and the path is left as it
                // is.
                if (folderPart.Length > 260 || folderPart.Contains('\n') ||
                    folderPart.Contains('"') || folderPart.Contains('\''))
                {
                    _xxx___x_xxx_x__x_x_x_.Warn(LogMessage.Create(DecodeString("ÁÿÒÜÀÄØ\u0089¢¡ª\u0089\u0089\u0089»\u0093pnaXSTKA}7>0;7\u000B\u0008\u001A\u000Fñ©ùððÊÞÚÔ¦èí", "#\u0081¥IÖ\u0094ê ") + filePath + DecodeString("u~\u000C\u0002S\u0014îüêå½ÂÄÀ\u0099", "ºC\u0095Ã") + brainId));
                    continue;
                }

                if (!fileExists)
                {
                    // A missing file already under the brain folder is registered as a Document
                    // attachment under its own GUID. The content is not edited and the call's
                    // result is not checked.
                    if (filePath.StartsWith(brainFolder))
                    {
                        _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("\r\u0003\u001E\0\u0014ðìÝþíÖÅÝÝ\u008F§»³®¥\u0098\u0081\u009CuI{b|GC_\\.3=u\u007FRJ#\u001D\u000CòâæòÌÎ\u0090ÑÌª¡ó®\u0093\u0089\u009C\u009EÇ%", "çó¿Ãít") + filePath));
                        __x____x__xx_xxx__xxxx__.AddFileAttachment(_xxxx____x__xx____x_x_x, brainId, fileLocation, filePath,
                            new Guid(fileName), LogicalDataFileAttachmenSubtype.Document);
                        continue;
                    }

                    _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("e[68<(\u0004%\u0006\u0005\u000Eíåõ×ÏÓËÆý°¹´¬\u009E\u0092\u0099\u0095\u0098kgtvkU\r\u0017\tb\u001B5$*\n\u001E\u001A\u0014æ¨éäòÉ\u008BÆË¡´¦ïü", "") + filePath));
                    // For a missing file outside the folder, the folder segment becomes the
                    // placeholder, but only when the attachment was added successfully.
                    if (__x____x__xx_xxx__xxxx__.AddFileAttachment(_xxxx____x__xx____x_x_x, brainId, fileLocation, filePath,
                        new Guid(fileName), LogicalDataFileAttachmenSubtype.Document).IsSuccess())
                    {
                        // The file name stays in rest, so the rewritten path reads as placeholder,
                        // decoded separator, then the original name.
                        content = before + LogicalDataFile.PathPlaceholder +
                                  DecodeString("å", "gw\u008Aa¥>ã") +
                                  rest;
                        changed = true;
                    }

                    continue;
                }

                // An existing file inside the brain folder that is not yet known only produces a
                // warning; content and attachments stay unchanged.
                if (filePath.StartsWith(brainFolder))
                {
                    _xxx___x_xxx_x__x_x_x_.Warn(LogMessage.Create(DecodeString("", "&Ð.÷Æa#ñ\\< \u001D") + filePath));
                    continue;
                }

                _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("", "$¯t\u0096Òât*`Ñû") + filePath));
                // An existing outside file is copied under a fresh GUID. For example, "{old}.pdf"
                // becomes "{new}.pdf" in the brain folder.
                var newFileId = Guid.NewGuid();
                // The target folder comes fresh from _xxxx____x_xx_x___xxxx__, not from the
                // normalized brainFolder.
                var copyPath =
                    Path.Combine(_xxxx____x_xx_x___xxxx__(brainId),
                        Path.GetFileName(filePath).Replace(fileName,
                            newFileId.ToString()));
                // File.Copy here does not overwrite, and any IO exception propagates out of the
                // whole import.
                File.Copy(filePath, copyPath);
                RegisterCopiedFile(copyPath, brainId, fileLocation);

                // rest.Replace swaps every occurrence of the old GUID in the rest of content, not
                // only the one in this path.
                content = before + LogicalDataFile.PathPlaceholder +
                          DecodeString("µ", "\u000Bu½\\Ñ\u0011²Mn")
                          + rest.Replace(fileName,
                              newFileId.ToString());
                changed = true;
            }

            // An explicit folderReference takes priority; otherwise one is derived from the brain
            // folder and relativeFolder.
            var folderValue = folderReference ??
                              GetFolderReference(_xxxx____x_xx_x___xxxx__(brainId),
                                  relativeFolder);
            content = ApplyFolderReference(content, folderValue,
                relativeFolder, encrypt);
            return changed;
        }

        public bool IsCurrent(Guid brainId, Guid id)
        {
            // True only when the brain id matches and the single-argument overload also matches.
            return __x_x_xx_xxxx_____x_xx__.BrainId == brainId &&
                   IsCurrent(id);
        }

        private bool IsCurrent(Guid id)
        {
            // A null __xxx_x_xxxx_x_____x_x__ counts as not current.
            return __xxx_x_xxxx_x_____x_x__ != null && __xxx_x_xxxx_x_____x_x__.Id == id;
        }

        protected LogicalDataFileResult RenameAttachment(string name, Guid attachmentId, bool updateFile)
        {
            _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("µ\u0088\u0080ÛB~ey|N@QU6i\u001E63\0L\u0007\u0015¡ó¿ë½ÂÄÀ\u0099¡³º´¿\u008B\u0087\u0094\u0096t'GQ<X\u001BL", "Z\u0091Ò(ßeo+©ñ;I"),
                name, attachmentId));
            // The using declaration keeps the suspension active until SetAttachmentName returns.
            using var suspension = _x_xxx_x_x_x_x___xx__x__.Suspend(null);

            return __x____x__xx_xxx__xxxx__.SetAttachmentName(__x_x_xx_xxxx_____x_xx__.BrainId, attachmentId,
                name, updateFile);
        }

        protected LogicalDataFileResult SetAttachmentPosition(double position, Guid attachmentId)
        {
            _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("", ""), position, attachmentId));
            var result = __x____x__xx_xxx__xxxx__.UpdateAttachmentPosition(__x_x_xx_xxxx_____x_xx__.BrainId, attachmentId, position);
            // The cache is updated only after a successful call that returned at least one
            // attachment, and then only with the first one.
            if (result.IsSuccess() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                AttachmentCache.Update(result.Data.Attachments.FirstOrDefault());
            }

            return result;
        }

        public void MoveAttachments(int targetIndex, Guid attachmentId)
        {
            // Wraps one attachment in a list so it goes through the same path as a multi-item
            // move.
            var attachment = GetAttachment(attachmentId);
            List<LogicalDataFile> attachments = new List<LogicalDataFile>();
            attachments.Add(attachment);
            MoveAttachments(targetIndex, attachments);
        }

        /// <summary>
        /// The list must be non-empty, and all attachments are read from the first item's source;
        /// list order becomes the new relative order. Attachments that are not moved keep their
        /// positions.
        /// </summary>
        public void MoveAttachments(int targetIndex, List<LogicalDataFile> movedAttachments)
        {
            var allAttachments = GetAttachments(movedAttachments[0].SourceId, movedAttachments[0].SourceType, false).Item;
            var allIds = allAttachments.Select(p => p.Id).ToList();
            var movedIds = movedAttachments.Select(p => p.Id).ToList();
            int firstIndex = allIds.IndexOf(movedAttachments[0].Id);
            // The loop checks whether the moved ids sit in consecutive slots of the current order.
            bool contiguous = true;

            int previousIndex = firstIndex;
            for (int i = 1; i < movedAttachments.Count; i++)
            {
                var index = allIds.IndexOf(movedAttachments[i].Id);
                if (index != previousIndex + 1)
                {
                    contiguous = false;
                    break;
                }

                previousIndex = index;
            }

            // A contiguous block dropped inside its own span or right after it stays where it is.
            // Example: a block at 3 and 4 with targetIndex from 3 to 5 returns without changes.
            if (contiguous && targetIndex >= firstIndex &&
                targetIndex <= firstIndex + movedAttachments.Count)
            {
                return;
            }

            LogicalDataFile before = null;
            LogicalDataFile after = null;

            // before is the last unmoved attachment with an index below targetIndex, and after is
            // the first unmoved one at or above it. targetIndex counts slots in the full list,
            // moved items included.
            for (int i = 0; i < allAttachments.Count; i++)
            {
                if (!movedIds.Contains(allAttachments[i].Id))
                {
                    if (i >= targetIndex)
                    {
                        after = allAttachments[i];
                        break;
                    }

                    before = allAttachments[i];
                }
            }

            double lowerPosition;
            double upperPosition = default;
            double step;
            if (after == null)
            {
                // With no unmoved neighbour on either side, no position is assigned.
                if (before == null)
                {
                    return;
                }

                // At the end of the list, the upper bound is set 2 units past the last neighbour;
                // at the start, the lower bound is 2 units below the first one.
                lowerPosition = before.Position;
                upperPosition = before.Position + 2;
            }
            else if (before == null)
            {
                lowerPosition = after.Position - 2;
                upperPosition = after.Position;
            }
            else
            {
                lowerPosition = before.Position;
                upperPosition = after.Position;
            }

            // Slots are spaced evenly between the bounds. Example: bounds 1 and 2 with three moved
            // items give step 0.25 and positions 1.25, 1.5 and 1.75.
            step = (upperPosition - lowerPosition) / (movedAttachments.Count + 1);

            for (int i = 0; i < movedAttachments.Count; i++)
            {
                // Each item is stored by its own update call, which also refreshes the cache.
                SetAttachmentPosition(lowerPosition + (i + 1) * step,
                    movedAttachments[i].Id);
            }
        }

        public ThisApplicationDataDirectory CreateAttachment(string path, LogicalDataFileAttachmenSubtype subtype, Guid sourceId)
        {
            _xxx___x_xxx_x__x_x_x_.Info(LogMessage.Create(DecodeString("", ""), path, sourceId));
            // The suspension stays active while AddAttachment runs under the current brain id.
            using var suspension = _x_xxx_x_x_x_x___xx__x__.Suspend(null);

            return __x____x__xx_xxx__xxxx__.AddAttachment(__x_x_xx_xxxx_____x_xx__.BrainId, sourceId, subtype,
                path);
        }

        /// <summary>
        /// The limit is 150 characters. For an image folder, lengths are measured from the folder's
        /// parent. Example: for "D:\pics\Album", baseLength is 13 - 5 = 8, so "D:\pics\Album\a.jpg"
        /// counts as 11.
        /// </summary>
        protected static bool ValidateAttachmentPath(LogicalDataFileAttachmenSubtype subtype,
            string path, out string errorMessage)
        {
            if (subtype == LogicalDataFileAttachmenSubtype.ImageFolder)
            {
                string folderName = new DirectoryInfo(path).Name;
                int baseLength = path.Length - folderName.Length;

                List<string> pendingPaths = new List<string>();
                List<string> tooLongPaths = new List<string>();
                pendingPaths.Add(path);
                while (pendingPaths.Count > 0)
                {
                    // Taking the first entry each round makes the traversal breadth-first.
                    string currentPath = pendingPaths.ElementAt(0);
                    pendingPaths.Remove(currentPath);

                    // A directory that is already too long is recorded and not descended into.
                    if (currentPath.Length - baseLength > 150)
                        tooLongPaths.Add(currentPath);
                    else
                    {
                        foreach (var file in Directory.GetFiles(currentPath))
                        {
                            if (file.Length - baseLength > 150)
                            {
                                tooLongPaths.Add(file);

                                // Collection stops after the eleventh offending path, both in the
                                // file loop and in the outer loop below.
                                if (tooLongPaths.Count > 10)
                                    break;
                            }
                        }

                        foreach (var directory in Directory.GetDirectories(currentPath))
                        {
                            pendingPaths.Add(directory);
                        }
                    }

                    if (tooLongPaths.Count > 10)
                        break;
                }

                if (tooLongPaths.Count > 0)
                {
                    var pathList = new StringBuilder();
                    foreach (var tooLongPath in tooLongPaths)
                    {
                        // Each offending path is listed relative to the base and followed by the
                        // decoded separator.
                        pathList.Append(tooLongPath.Substring(baseLength) +
                                        DecodeString("ÿ", "\u0098ÚÁÀïL\u0084éZ)g¼"));
                    }

                    // The limit 150 is passed as the format argument, and the list of paths is
                    // appended to the message.
                    errorMessage = LocalizedText.Format(DecodeString("¾qx~j1`DX^\u0004&<3;\u0017\"\u0012\u0017äûÊîþÁÎÖô¡¿", "úÔ\"\n\u009F-"), 0,
                        new[] { 150.ToString() }) + DecodeString("\u0081\u0098", "\u001Ce«^C\u00ADd2-`\u00AD") + pathList;
                    return false;
                }
            }
            else
            {
                // Other subtypes check only the file name's length, not the full path, and nothing
                // is read from disk.
                string fileName = Path.GetFileName(path);
                if (fileName.Length > 150)
                {
                    errorMessage = LocalizedText.Format(DecodeString("1\tðæâ¹ØÌÀÖü®¤«³¯ª\u008A\u009F\u009CrMwuxAO\u007FX8", ""), 0,
                        new[] { 150.ToString() }) + DecodeString("#:", "\u0014Ó#\u001ERS ß\u0011Õ\"V9^3") + fileName;
                    return false;
                }
            }

            // On success errorMessage is set to null, so callers can test it alongside the return
            // value.
            errorMessage = null;
            return true;
        }

        private static string ApplyFolderReference(string content, string folderReference,
            bool relativeFolder, bool encrypt)
        {
            // Every placeholder is replaced, including ones that were in content before this call.
            content = content.Replace(LogicalDataFile.PathPlaceholder,
                folderReference);

            if (encrypt)
            {
                // When encrypt is set, the content is encrypted after the placeholders have been
                // resolved.
                content =
                    LogicalDataFileXorEncryption.Encrypt(content);
            }

            return content;
        }

        public void ShowSearchResult(ISearchableEntity entity)
        {
            // A thought is selected directly, and a link is selected through both of its end
            // thoughts; other entity types do nothing.
            if (entity.SearchableEntityType == SearchableEntityType.Thought)
            {
                ThoughtSelection.SelectThoughts(new Guid[] { entity.Id }, false, true);
            }
            else if (entity.SearchableEntityType == SearchableEntityType.Link)
            {
                var link = GetLink(entity.Id, true).Link;

                if (link != null)
                {
                    ThoughtSelection.SelectThoughts(new Guid[] { link.ThoughtIdA, link.ThoughtIdB },
                        false, true);
                }
                else
                {
                    // An unresolved link is logged with its id, and the selection stays unchanged.
                    _xxx___x_xxx_x__x_x_x_.Warn(LogMessage.Create(DecodeString("oAH&'!,6\u0008\nT\u000Fí©ãòòÀÏÇ\u009A\u00AD¡¡½ý\u0090\u0083\u0093\u008D!a|6sQG^\u0003`", "óÈå\u008B:ú") + entity.Id));
                }
            }
        }
    }
}
