/*
 * Handles notes text and attachment files for an owner identified by a Guid, with every string
 * literal passed through EncodedStringTable.Decode with its own key. ImportAttachments finds file
 * references under a folder in HTML, stores each existing file through another member, deletes the
 * local copy and rewrites the reference to a new Guid-based name. GetNotesText takes the newest
 * qualifying attachment and turns the notes into text according to their note type.
 * RemoveUnusedResources compares the owner's stored resources with the files linked from the notes
 * and removes each resource that is no longer linked. CleanNotes and NormalizeTaggedLines
 * transform notes text line by line and marker by marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
    public abstract partial class _x_x___xxxxx_x_x___x_xxx
    {
        /// <summary>
        /// Every literal in the class goes through here with a key, so the text compared, split on
        /// or inserted is whatever Decode returns for that pair.
        /// </summary>
        private static string __xx__xxx__xxxxx__xx_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The closed flag picks both the static prefix and the Replace applied to value, so an
        /// open marker and a closed marker for the same value come out as different strings.
        /// </summary>
        private static string BuildMarker(string value, bool closed)
        {
            if (closed)
            {
                return ___xx_xx__x__xx_xx_x___x + value
                    .Replace(__xx__xxx__xxxxx__xx_x_("4", "\u0004ª±\u0008½\u00A0(ð0"), __xx__xxx__xxxxx__xx_x_("=", ""));
            }
            else
            {
                return ___x_x_x___xxxxxx_x_x__x + value.Replace(__xx__xxx__xxxxx__xx_x_("e", "óÍM*h»Ái"),
                    __xx__xxx__xxxxx__xx_x_("\u0097", ""));
            }
        }

        /// <summary>
        /// Only exact matches of BuildMarker(name, closed) are replaced by the constant, so a
        /// closed flag that differs from the marker's form leaves the marker in the text. The two
        /// later passes then run over the whole result in this order.
        /// </summary>
        protected static string CleanNotes(string notes, string name,
            bool closed)
        {
            notes = notes.Replace(BuildMarker(name, closed),
                _x_xxx__xx_xxx___
                ._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._x_xxxxxxxxxxx__xxxx_xx_);
            notes = ______x____xxx__xx__xxx(notes);
            notes = _x_x_xxx__xx__x_xxx_x___._xxxx_xxx_x_x_x_xx___xx_.___xxxxxxxx____xx_x_xxxx(notes);
            return notes;
        }

        /// <summary>
        /// Splits on either of two separators and rebuilds the text with AppendLine, so every kept
        /// line, the last included, ends with Environment.NewLine. Lines equal to the first decoded
        /// string count as tags. Example with lines [T, F], where T is a tag and F is the follow
        /// line: tagCount becomes 1, which is odd, and the next line is F, so i moves past F, the
        /// count drops back to 0 and nothing is appended.
        /// </summary>
        protected string NormalizeTaggedLines(string text)
        {
            var lines =
                text.Split(new string[] { __xx__xxx__xxxxx__xx_x_("+'", "1\u0088\u0095ÖCé\u0097p.yuúøX"), __xx__xxx__xxxxx__xx_x_("\u000B", "") },
                    StringSplitOptions.None);
            var builder = new StringBuilder();
            var tagCount = 0;
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                if (line == __xx__xxx__xxxxx__xx_x_("àçî", "\tMû.ê"))
                {
                    tagCount++;

                    // Only a tag at an odd count can swallow the line after it. The bounds check
                    // keeps lines[i + 1] inside the array when the tag is the last line.
                    if (tagCount % 2 == 1 && i + 1 < lines.Length && lines[i + 1] == __xx__xxx__xxxxx__xx_x_("öýÄ", "k¢U3ÕC"))
                    {
                        i++;
                        // Undoing the increment keeps the skipped pair from shifting the parity
                        // seen by later tags.
                        tagCount--;
                        continue;
                    }
                }

                builder.AppendLine(line);
                // Runs after the final line is appended, so the removal can reach into that line.
                // When the final line is consumed by the skip branch, continue bypasses this
                // check.
                if (
                    i == lines.Length - 1 &&
                    tagCount % 2 == 1
                )
                {
                    builder = RemoveLastTagStart(builder);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Removes exactly 5 characters, starting where the last occurrence of the decoded string
        /// begins, whatever that string's length. When it is not found, the builder comes back
        /// unchanged. Remove returns the same builder instance.
        /// </summary>
        private StringBuilder RemoveLastTagStart(StringBuilder builder)
        {
            var tagIndex = builder.ToString().LastIndexOf(__xx__xxx__xxxxx__xx_x_("", "mÍ\u001E\u001B¸[q"));
            if (tagIndex >= 0)
            {
                builder = builder.Remove(tagIndex, 5);
            }

            return builder;
        }

        /// <summary>
        /// For each distinct referenced name, another member supplies through out parameters the
        /// directory to read from and the exact text to replace in html. A name whose file does not
        /// exist leaves html untouched for that name.
        /// </summary>
        protected string ImportAttachments(Guid ownerId, _x_xxx__xx_xxx___.
            _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType,
            string html, string folder)
        {
            foreach (var fileName in
                FindReferencedFiles(html, folder))
            {
                var extension = Path.GetExtension(fileName);
                _x_x__x___xxx___x___x_xx(ownerId, fileName, out var directory, out var reference);
                var filePath = Path.Combine(directory, fileName);
                // Path.GetExtension keeps the leading dot, so "a.png" becomes a new Guid followed
                // by ".png". An extensionless name gets a bare Guid.
                var newName = Guid.NewGuid().ToString() + extension;
                if (File.Exists(filePath))
                {
                    var fileInfo = new FileInfo(filePath);
                    using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // Passes the file's last write time in UTC, the new name and two flag
                        // values combined with a bitwise OR.
                        _x___x___xx_x__x_x_x__x(stream, fileInfo.LastWriteTimeUtc,
                            newName,
                            ownerId,
                            attachmentType,
                            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xx_xx__xx__x__x__xx_x_ |
                            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___x__x_x___xx_xx___x);
                    }

                    // Runs only after the using block has closed the read stream. Deleting while
                    // the handle is still open would fail on Windows.
                    File.Delete(filePath);
                    // Replace rewrites every occurrence of reference, not only the first, into
                    // decoded pieces, two constants and the new name.
                    html = html.Replace(reference,
                        __xx__xxx__xxxxx__xx_x_("¤", "\u009FæÊ;1¼") +
                        _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x +
                        __xx__xxx__xxxxx__xx_x_("»", "#æ.\\\u0085ÊEÜC(\u000Fþ-¢ø§\u0086") +
                        _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_ +
                        __xx__xxx__xxxxx__xx_x_("^", "\u008EýÊ\u001AçÌ6") + newName);
                }
            }
            return html;
        }

        private HashSet<string> FindReferencedFiles(string html,
            string folder)
        {
            var fileNames = new HashSet<string>();
            // Regex.Escape makes each character of folder match literally between the decoded
            // prefix and suffix. With RegexOptions.None, matching is case-sensitive.
            var pattern = new Regex(__xx__xxx__xxxxx__xx_x_("p\u001B", "èÀi\u0019") +
                                    Regex.Escape(folder) + __xx__xxx__xxxxx__xx_x_(":B\\ ²¤©Ö³ãÍ\u009EÜ\u009C³÷«ð¿ÛßÀ@%Iw0BvI\r=j\u0015eqZ+\\>\u001E«ëÉà\u0096Ô\u009Dì\u008Eèõ\u0092÷§\u0089Â\u0090\u00A0~8n7z\u0018\u0002\u000F|i\r3t\u0006:\u0015DNþÖ¿°ïÈÊÈÌ§«\u00A0«´\u0095\u008B\u008F\u0089tnlpwC\u0005\u001A\u0014k\u0014f", ""),
                RegexOptions.None);
            foreach (Match match in pattern.Matches(html))
            {
                // Group 1 holds the file name. The HashSet drops repeats, so a file referenced
                // several times is imported once.
                var fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ GetLatestAttachment(
            Guid ownerId, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType)
        {
            // Passes true as the third argument. The result is used only when Succeeded() reports
            // success.
            var attachments = ___xx__xxxxxxxxxx___x_x_(ownerId, attachmentType, true);

            if (attachments.Succeeded())
            {
                // Keeps the attachments whose flag property is set and sorts them newest first by
                // ModificationDateTime. The sort is stable, so equal dates keep the list's order.
                var candidates = attachments.Item.FindAll(attachment => attachment.__x__xxx_______x_____xx_)
                    .OrderByDescending(attachment => attachment.ModificationDateTime)
                    .ToList();
                if (candidates.Count > 0)
                    return candidates[0];
            }

            return null;
        }

        /// <summary>
        /// Returns "" when there is no attachment, when the notes call fails or when its Notes are
        /// empty. The notes come from a separate call, not from the attachment object.
        /// </summary>
        public string GetNotesText(Guid ownerId, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
            _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType, out string location,
            out DateTime modified, bool includeAll)
        {
            var attachment = GetLatestAttachment(ownerId, attachmentType);
            var text = "";
            // modified stays DateTime.MinValue when there is no attachment or its
            // FileModificationDateTime is null.
            modified = DateTime.MinValue;
            if (attachment != null)
            {
                if (attachment.FileModificationDateTime != null)
                    modified = attachment.FileModificationDateTime.Value;

                var notesResult = _xx_xxx_x_xxxx__x_x_x_(ownerId, attachmentType,
                    false, false, includeAll, __xx__xxx__xxxxx__xx_x_("&\0\u0002\u0018÷", "ôÄÀí"));
                if (notesResult.Succeeded() && notesResult.Notes != "")
                {
                    var noteType = notesResult.NoteType;
                    // This type is mapped onto another one before dispatch, so both take the
                    // conversion branch below.
                    if (noteType == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__xx____x_x_x_xxx_x_xx)
                        noteType = _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x__xx___x___xx_xx_xx__;
                    // Both types use the same conversion call, and the second argument tells it
                    // which of the two it received. One further type passes through unchanged, and
                    // any other type throws, with the type appended to the message in the final
                    // branch.
                    if (noteType ==
                        _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x__x_xxxx_xxx___xx_x ||
                        noteType ==
                        _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x__xx___x___xx_xx_xx__
                    )
                        text = Ixlerio._xxx__xxxx__x_x_xx____.____x_x_____xx_xx_x___x._xxxx____xxxx_xxxx____x_(
                            notesResult.Notes,
                            noteType ==
                            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x__x_xxxx_xxx___xx_x,
                            true, false);
                    else if (noteType ==
                             _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x_x__x__xx__x_xxx__)
                        text = notesResult.Notes;
                    else if (noteType ==
                             _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.__x_xxx_xx_xx______x_xx_)
                        throw new Exception(__xx__xxx__xxxxx__xx_x_("¼\u009F\u009BkgdrfQ\u000C]U5-<v<\u0016\u000ER\u0017ïó®æéÓÚÞÊË£©", ""));
                    else
                        throw new Exception(__xx__xxx__xxxxx__xx_x_("ScqcRLSC[!l=5\u0015\rO\u0002\u0004ôî¨¹", "\u0084aà?-«\u0017\u000C¤!/") +
                                            noteType);
                }
            }

            // Falls back to a location computed from a note-type constant when no attachment was
            // found.
            location =
                attachment != null
                    ? attachment.Location
                    : _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
                        .__xxx_____xxx_xxx_x_x___.__x_x__x__xx__x_xxx__);
            return text;
        }

        public void ApplyNotesMode(Guid itemId,
            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x mode)
        {
            // Acts only for this one mode value. Every other mode does nothing.
            if (mode ==
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.__x___xxxx___xx__x_xx)
                _x_x___xx__x__xx___xxxxx.__xx___x___x__x__xxxxxx_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                    itemId, false);
        }

        public void SetItemValue(Guid itemId, int value)
        {
            _x_x___xx__x__xx___xxxxx._____x_x__xx_x_xx_x___xx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId,
                value);
        }

        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_____x__x___x_xx_x
            GetRecord(Guid recordId)
        {
            // A failed lookup gives null rather than throwing.
            var recordResult = _x_x___xx__x__xx___xxxxx.__xxxxxx__xx_xxx_x_x__x_(__xx_xxxx__xxxx_x__xxx_,
                recordId);

            if (!recordResult.Succeeded())
                return null;

            return recordResult.Item;
        }

        protected void SaveRecord(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_____x__x___x_xx_x record)
        {
            _x_x___xx__x__xx___xxxxx._x_x_x_x_xxxx__x_xxx(record);
        }

        private static bool ContainsSkipMarker(string notes)
        {
            // string.IndexOf(string) compares with the current culture. A hit on either decoded
            // string counts as present.
            return notes.IndexOf(__xx__xxx__xxxxx__xx_x_("\u009Ami|e \u0003I@X))c%.\u000C\t\u0014\u000B\u000Cïãó¼", "FëÉýkJ\u0088\t")) > -1 ||
                   notes.IndexOf(__xx__xxx__xxxxx__xx_x_("", "¢UÐ\u0014o\\Áä\u007F;UË\u001A7")) > -1;
        }

        private static HashSet<string> FindLinkedFiles(string notes,
            string folder)
        {
            var fileNames = new HashSet<string>();
            // Rewrites the first prefix into the second, so a single pattern matches both marker
            // forms.
            notes = notes.Replace(___x_x_x___xxxxxx_x_x__x,
                ___xx_xx__x__xx_xx_x___x);
            var pattern = new Regex(
                __xx__xxx__xxxxx__xx_x_("\u0095·¹±äÂÏÀßÃ-);e\u0008T\\V\u0001db\u007Fr`OJ]", ""),
                RegexOptions.IgnoreCase);
            foreach (Match match in pattern.Matches(notes))
            foreach (Group group in match.Groups)
            {
                if (group.Length >= 4)
                {
                    var fileName = group.Value;

                    fileName = fileName.Replace(__xx__xxx__xxxxx__xx_x_("ÑÛÓ\u008A\u009C", "íí\u000F·å"), "");
                    fileName = fileName.Replace(__xx__xxx__xxxxx__xx_x_("\u0002\n\u001C»ª", ""), "");
                    fileName = fileName.Replace(__xx__xxx__xxxxx__xx_x_("\u0008", "Øî\u00AD¹6D@*wy\u0091"), "");
                    fileName = fileName.Replace(__xx__xxx__xxxxx__xx_x_("Y", "±aôs`{on"), "");
                    fileName = fileName.Replace(___xx_xx__x__xx_xx_x___x, "");
                    // The constant that CleanNotes puts in place of a marker is turned back into
                    // the folder here.
                    fileName = fileName.Replace(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._x_xxxxxxxxxxx__xxxx_xx_, folder);

                    fileNames.Add(NormalizePath(fileName));
                }
            }

            return fileNames;
        }

        protected void RemoveUnusedResources(Guid ownerId, string notes)
        {
            // When a skip marker is present, no resource is removed.
            if (ContainsSkipMarker(notes))
                return;

            var resources = _xxx_xxxx_x_x_x_xx_xx(ownerId); //resources
            var attachments =
                FindLinkedFiles(notes, _xx_x___x___x____x_xx_xx(ownerId)); //attachments

            // After ExceptWith, only resources not linked from the notes remain. Membership is
            // decided by the resources set's comparer, and the linked names are in NormalizePath
            // form (forward slashes, lowercase).
            resources.ExceptWith(attachments);
            foreach (var resource in resources)
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(resource), out var resourceId))
                    _x_x___xx__x__xx___xxxxx._xxx_x___xx__x__xx_xxx(__xx_xxxx__xxxx_x__xxx_,
                        resourceId);
                else
                    __xxx___xxx_xxx_xx_____x.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___
                            .__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("", "") +
                                                                                           resource,
                                                                                       Array.Empty<object>()), 807);
        }

        /// <summary>
        /// Example: "Files\A.PNG" becomes "files/a.png". ToLowerInvariant gives the same result
        /// under any current culture.
        /// </summary>
        protected static string NormalizePath(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
