/*
 * Prepares note HTML and keeps a brain's attachments in step with the files that note content
 * links to. Exported HTML has a base URL swapped for an Attachment constant and then passes
 * through two more rewrites. Files referenced under a folder become new attachments with GUID
 * names, and their references are rewritten. ReadNotes uses the newest hidden attachment for the
 * date and location, then fetches the note and converts it by kind. Cleanup subtracts the paths
 * linked in content from the stored files and deletes the attachments left over.
 */
namespace WelreLio.___xxxx____x___x___xx_x_
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Ixlerio;
    using WelreLio;
    using WelreLio._x_xxxx___xx_xx_xx_x_;
    using WelreLio._xxxxxx__x_xxxxx__xxx__;

    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// The three rewrites run in sequence, each on the previous result, so the base URL is
        /// already replaced before the other two passes see the text.
        /// </summary>
        protected static string __x___xxx___xx____xxxx_(string html, string htmlDocumentUrl, bool removeSelfLinks)
        {
            html = html.Replace(GetNotesBaseUrl(htmlDocumentUrl, removeSelfLinks), WelreLio.Core.Model.Attachment.___x___xx___x____xx___xx);
            html = ___x____xxxx_x__x___xx__(html);
            html = WelreLio._x_xxxx___xx_xx_xx_x_.NoteHtmlUtility.ReplaceIframesWithUrls(html);
            return html;
        }
        protected string _xx_x_______xxxx_xxx__x(string html)
        {
            // StringSplitOptions.None keeps empty entries, so blank lines between separators
            // survive as lines of their own.
            string[] lines = html.Split(new string[] { __xxxx___x_x_x_x_x__x_x_("\u0007\u001B", "Zö\u0007±Too¾H\u0099£"), __xxxx___x_x_x_x_x__x_x_("+", "T\u0080øSâ") }, StringSplitOptions.None);

            StringBuilder sbCleanedHtml = new StringBuilder();
            // Counts marker lines seen and not cancelled; an odd value means a marker is still
            // unmatched.
            int pCount = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];

                if (line == __xxxx___x_x_x_x_x__x_x_("éð÷", "Ø\u0018·à\u0098pF"))
                {
                    pCount++;

                    // A marker at an odd count followed directly by the second string drops both
                    // lines and undoes the count. For lines [M, X, text], M raises pCount to 1 and
                    // X matches, so i skips to X and pCount returns to 0; only "text" is written.
                    if (pCount % 2 == 1 && i + 1 < lines.Length && lines[i + 1] == __xxxx___x_x_x_x_x__x_x_("÷þÅ", ""))
                    {
                        i++;
                        pCount--;
                        continue;
                    }
                }

                // AppendLine puts a newline after every kept line, so the split separators become
                // newlines and the result always ends with one.
                sbCleanedHtml.AppendLine(line);

                // This check runs only when the final line is actually appended; if the last two
                // lines are dropped as a pair, the loop ends through continue and the check is
                // skipped.
                if (i == lines.Length - 1)
                {
                    if (pCount % 2 == 1)
                    {
                        sbCleanedHtml = RemoveLastMarker(sbCleanedHtml);
                    }
                }
            }
            return sbCleanedHtml.ToString();
        }
        private StringBuilder RemoveLastMarker(StringBuilder builder)
        {
            // StringBuilder.Remove changes the builder in place and returns it. If the search
            // string is absent, revPos is -1 and the builder is returned unchanged.
            int revPos = builder.ToString().LastIndexOf(__xxxx___x_x_x_x_x__x_x_("ëòù\u00AD\u00AD", ""));

            if (revPos >= 0) builder = builder.Remove(revPos, 5);
            return builder;
        }
        /// <summary>
        /// For each distinct referenced file, the helper supplies the folder to read from and the
        /// exact text to replace. Files that do not exist on disk are skipped, and their references
        /// stay as they were.
        /// </summary>
        protected string __xxxx__xxx_xxxx__x__(Guid brainId, WelreLio.Core.Model.Attachment.SourceKind owner, string content, string folderName)
        {
            HashSet<string> referencedFiles = FindReferencedFiles(content, folderName);

            foreach (string fileName in referencedFiles)
            {
                string extension = Path.GetExtension(fileName);
                string sourceFolder, originalReference;
                _x_xx_xxxx_x_x__x_xxxx__(brainId, fileName, out sourceFolder, out originalReference);
                var sourcePath = Path.Combine(sourceFolder, fileName);

                // The new name keeps only the extension. For "photo.png" it is "<guid>.png", and a
                // file without an extension gets a bare GUID. The cleanup method depends on this,
                // because it parses the name without its extension as the attachment id.
                var newFileName = System.Guid.NewGuid().ToString() + extension;

                if (File.Exists(sourcePath))
                {
                    var fileInfo = new System.IO.FileInfo(sourcePath);

                    using (System.IO.FileStream stream = new System.IO.FileStream(sourcePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // The attachment is created while the stream is open. The source file is
                        // deleted only after the using block has closed the stream, because an
                        // open handle can stop File.Delete.
                        CreateAttachment(stream, fileInfo.LastWriteTimeUtc, newFileName, brainId, owner, WelreLio.Core.Model.AttachmentType.___xxx_x__x___x_);
                    }

                    File.Delete(sourcePath);

                    // string.Replace rewrites every occurrence of the original reference, so
                    // repeated links to one file all point to the single new attachment.
                    content = content.Replace(originalReference, __xxxx___x_x_x_x_x__x_x_("?", "nÙ\u001A´\r\u0090-*üª") + WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._____x__x_x_xx__xxx_x___ + __xxxx___x_x_x_x_x__x_x_("{", "sÖc¦µ\u00127£") + WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._x_x________xxxx__x_x + __xxxx___x_x_x_x_x__x_x_("\u0002", "\u0003þ;ïl\"`qµ\u0094\u0008#Ï") + newFileName);
                }
            }
            return content;
        }
        /// <summary>
        /// Regex.Escape makes characters in folderName match literally. Group 1 of each match is
        /// taken as the file name, and the HashSet removes repeats so each file is moved once.
        /// </summary>
        private HashSet<string> FindReferencedFiles(string content, string folderName)
        {
            HashSet<string> fileNames = new HashSet<string>();
            Regex regex = new Regex(__xxxx___x_x_x_x_x__x_x_("cn", "") + Regex.Escape(folderName) + __xxxx___x_x_x_x_x__x_x_("½ÇÇ\u00ADÍ(5R7gI\u0002P`?s/t;WCL=®ÌðµùûÖ\u0080Æï\u0092àúç¤Áµ\u009B/oMl*X\u0001h\nlq\u000E{\u001B\u0005F\u0014$û³ó¸Ç\u0093\u0087\u0088ù\u0092\u0080¬ù½¿\u0092ÁÅ\u0083Z#<kLNL@['</0\u0011\u000F\u0013\u0005\u000Bã÷õðÆ\u008E\u0087\u009B\u0096\u009Fã", "&\u00908òÕúhb"), RegexOptions.None);
            foreach(var match in regex.Matches(content))
            {
                string fileName = ((Match)match).Groups[1].Value;
                fileNames.Add(fileName);
            }
            return fileNames;
        }

        /// <summary>
        /// Returns null both when GetAttachments fails and when no hidden attachment exists.
        /// Otherwise it returns the hidden attachment with the latest ModificationDateTime.
        /// </summary>
        public WelreLio.Core.Model.Attachment GetLatestHiddenAttachment(Guid brainId, WelreLio.Core.Model.Attachment.SourceKind owner)
        {
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<List<WelreLio.Core.Model.Attachment>> result = GetAttachments(brainId, owner, true);
            if (result.IsSuccess())
            {
                System.Collections.Generic.List<WelreLio.Core.Model.Attachment> attachments = result.Item
                    .FindAll(item => item.IsHidden)
                        .OrderByDescending(item => item.ModificationDateTime)
                    .ToList();
                if (attachments.Count > 0)
                {
                    return attachments[0];
                }
            }
            return null;
        }
        /// <summary>
        /// With no hidden attachment, no note is fetched: the text stays empty, modified stays
        /// DateTime.MinValue and location falls back to the default notes file name.
        /// </summary>
        public string ReadNotes(Guid brainId, WelreLio.Core.Model.Attachment.SourceKind owner, out string location, out DateTime modified, bool flag)
        {
            WelreLio.Core.Model.Attachment attachment = GetLatestHiddenAttachment(brainId, owner);

            var text = "";
            modified = DateTime.MinValue;
            if (attachment != null)
            {
                if (attachment.FileModificationDateTime.HasValue)
                {
                    modified = attachment.FileModificationDateTime.Value;
                }

                WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult note = ___xx___x_xxxx_x__xxx___(brainId, owner, false, false, flag, __xxxx___x_x_x_x_x__x_x_("e]M%4", "¯\u008C¦H"));
                // An empty note leaves text as "", while location and modified are still taken
                // from the attachment.
                if (note.IsSuccess() && note.Notes != "")
                {
                    // One note kind is mapped to another before branching, so both are converted
                    // to Markdown by the same path.
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind noteType = note.NoteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.__xx___xxxx__x_x__x_x_x ? WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.__x__x_xxxx__xx_x__x : note.NoteType;
                    if (noteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._x_xx__x___x_ || noteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.__x__x_xxxx__xx_x__x)
                    {
                        // The second argument is true only for the first of the two
                        // Markdown-converted kinds; the other kind takes the same call with false.
                        text = Ixlerio.Markdown.ReverseMarkdownConverter.ToMarkdown(note.Notes, noteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._x_xx__x___x_, true, false);
                    }
                    else if (noteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._xxx_x__x__x___x_)
                    {
                        text = note.Notes;
                    }
                    else if (noteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._xx_x_xx__x___x__xx__x)
                    {
                        throw new Exception(__xxxx___x_x_x_x_x__x_x_("", "\u0087ã¸\u0084§'"));
                    }
                    else
                    {
                        // Any kind not handled above raises an exception with the kind's name
                        // appended to the message.
                        throw new Exception(__xxxx___x_x_x_x_x__x_x_("aU'1 2=\u0011\t\u0017Zïçûó½ÐÒÂÜúç", ". ?¦ü") + noteType);
                    }
                }
            }

            location = attachment != null ? attachment.Location : WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.GetNotesFileName(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind._xxx_x__x__x___x_);
            return text;
        }

        public void _xxxxxx_x____xx_xx_____x(Guid id, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind state)
        {
            // Any other state value does nothing.
            if (state == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.__xx___xxxx__x_x__x_x_x)
            {
                BrainOperations.__x__xxxxxxx_xxx___x_(Brain.Id, id, false);
            }
        }
        public void _xxxxx__x______xxxx___x_(Guid id, int value)
        {
            BrainOperations._xxx_x_x_xx____xxxx_xxx(Brain.Id, id, value);
        }
        public WelreLio.Core.Model.BrainUser _x_____xx_xxxxx_x_x___(Guid id)
        {
            // A failed lookup returns null rather than raising, so callers must check for null.
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<WelreLio.Core.Model.BrainUser> result = BrainOperations.GetBrainUser(BrainId, id);
            if (!result.IsSuccess())
            {
                return null;
            }

            return result.Item;
        }
        protected void _x___xxxxxxxx___xxxx_xx(WelreLio.Core.Model.BrainUser entity)
        {
            BrainOperations.UpdateBrainUser(entity);
        }

        private static bool ContainsIgnoreMarker(string content)
        {
            // True when content contains either of two marker strings; callers use this to skip
            // attachment cleanup entirely.
            return content.IndexOf(__xxxx___x_x_x_x_x__x_x_("ÌÚÜ·¸ïþ\u0082\u0095\u008F\u009C\u0092){`vCB]FU--v", "\u00ADk\u0084\u0012ºÉ\u000C\\K")) > -1 || content.IndexOf(__xxxx___x_x_x_x_x__x_x_("", "")) > -1;
        }
        private static HashSet<string> ExtractLinkedPaths(string content, string folder)
        {
            HashSet<string> paths = new HashSet<string>();
            // Converting FileProtocol to InternalFileProtocol first lets a single pattern match
            // both forms of link.
            content = content.Replace(FileProtocol, InternalFileProtocol);
            Regex regex = new Regex(__xxxx___x_x_x_x_x__x_x_("", ""), RegexOptions.IgnoreCase);

            foreach (Match match in regex.Matches(content))
            {
                // match.Groups includes group 0, the whole match, so the full match and every
                // capture of four or more characters are each added as a path.
                foreach (Group group in match.Groups)
                {
                    if (group.Length >= 4)
                    {
                        string path = group.Value;
                        path = path.Replace(__xxxx___x_x_x_x_x__x_x_("¯\u0091\u0089ÌÚ", "Ã\u001Dà\u001Bö4_×\u0006>M"), "");
                        path = path.Replace(__xxxx___x_x_x_x_x__x_x_("É³«òñ", "CMGâ\u0093[ÄäÚn"), "");
                        path = path.Replace(__xxxx___x_x_x_x_x__x_x_("T", "<\u0099´èqÐ"), "");
                        path = path.Replace(__xxxx___x_x_x_x_x__x_x_("î", "¬7m{,R\u0008Y"), "");
                        path = path.Replace(InternalFileProtocol, "");
                        // The Attachment constant is replaced with the owner's folder, and the
                        // path is then normalized so it can be compared with stored file names.
                        path = path.Replace(WelreLio.Core.Model.Attachment.___x___xx___x____xx___xx, folder);
                        paths.Add(NormalizePath(path));
                    }
                }
            }
            return paths;
        }
        protected void _x_x____xxxx_xxx___x_x_(Guid ownerId, string content)
        {
            if (ContainsIgnoreMarker(content))
            {
                return;
            }

            HashSet<string> storedFiles = ____xx__xxxxx__xxx_x__(ownerId);
            HashSet<string> linkedFiles = ExtractLinkedPaths(content, ___xx__x_x____x___x_xxxx(ownerId));

            // ExceptWith removes from the stored set every entry that equals a linked path,
            // leaving only files that no linked path matches.
            storedFiles.ExceptWith(linkedFiles);
            foreach (string file in storedFiles)
            {
                Guid attachmentId;
                // Only files whose names parse as a GUID are deleted, as an attachment id; any
                // other name is logged with code 807 and left in place.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out attachmentId))
                {
                    BrainOperations.DeleteAttachment(BrainId, attachmentId);
                }
                else
                {
                    Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("ÉÍÏÉÈÚ¥¹±¿Â\u008F\u0099\u009B\u009B&hzxM\\^C[7)7z\u0008\u0006O2\u0018èîæüõÉÛÆÙ§\u0084¾¬º\u0095¬\u0087\u0088f~PlkGN\\V''$$~\u0012\u0005\u001F\u0016¡êê¶ôÃÅÝË¥£ôõ", "") + file), 807);
                }
            }
        }
        /// <summary>
        /// Turns backslashes into forward slashes and lowercases with the invariant culture, so
        /// "Folder\A.PNG" becomes "folder/a.png".
        /// </summary>
        protected static string NormalizePath(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
