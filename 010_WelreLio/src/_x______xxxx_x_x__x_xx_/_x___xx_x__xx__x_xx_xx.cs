/*
 * Keeps a thought's files in step with its content. It deletes attachment and note files whose
 * names no longer appear in the content, imports files that the notes link to, creates and adds
 * attachments, and reorders attachments by position. Cleanup and import both compare two sets of
 * paths with ExceptWith. A file name that parses as a Guid is used as the attachment id in calls
 * on `_xxx__xxx___xxx__xxxxx_`. ImportReferencedFiles rewrites the caller's notes through its ref
 * parameter. Reordering works out fractional positions between neighbouring siblings and writes
 * each one through SetAttachmentPosition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public partial class _x___xx_x__xx__x_xx_xx
    {
        /// <summary>
        /// A path counts as used when its file name without extension occurs anywhere in the
        /// content after `_xx__x_x__x_xx__x_x__xxx` has transformed it. Because this is a plain
        /// substring test, a name that happens to appear inside other text still keeps the file.
        /// </summary>
        private void RemoveUnusedAttachments(Guid thoughtId, string content)
        {
            HashSet<string> attachmentFiles = this._xxxx_x____x_xxxx____xx_(thoughtId);
            HashSet<string> usedFiles = new HashSet<string>();
            content = this._xx__x_x__x_xx__x_x__xxx(content);
            foreach (string path in attachmentFiles)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
                if (content.Contains(fileNameWithoutExtension))
                    usedFiles.Add(path);
            }
            // After ExceptWith only unused paths remain. Removal happens in a second loop, so the
            // set is never changed while the first loop enumerates it.
            attachmentFiles.ExceptWith(usedFiles);
            foreach (string path in attachmentFiles)
            {
                Guid attachmentId;
                // Only Guid-named files can be removed through `_x_x__x_xxx__xxx_xxx__x_`. Any
                // other name is passed to `_x___x_x_xxx_xxx_xxx_x` with 903 and the file stays.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out attachmentId))
                    this._xxx__xxx___xxx__xxxxx_._x_x__x_xxx__xxx_xxx__x_(this.____xxxx_x_xx_x__x____, attachmentId);
                else
                    _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "") + path, Array.Empty<object>()), 903);
            }
        }

        /// <summary>
        /// When `____xx_xxx___x_xxx_xx___` holds for the notes, this returns before any file is
        /// touched. Otherwise it deletes the thought's note files that are missing from the set
        /// `__xxx_x_x_x____xx_x_xx` builds from the notes and the thought folder.
        /// </summary>
        private void RemoveUnreferencedNoteFiles(Guid thoughtId, string notes)
        {
            if (this.____xx_xxx___x_xxx_xx___(notes))
                return;
            HashSet<string> noteFiles = this._x_x____x__x_x_xx_xx____(thoughtId);
            HashSet<string> referencedFiles = this.__xxx_x_x_x____xx_x_xx(notes, this.GetThoughtFolder(thoughtId));
            noteFiles.ExceptWith(referencedFiles);
            foreach (string path in noteFiles)
            {
                Guid attachmentId;
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out attachmentId))
                    this._xxx__xxx___xxx__xxxxx_._x_x__x_xxx__xxx_xxx__x_(this.____xxxx_x_xx_x__x____, attachmentId);
                else
                    _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("ÔæêîíÁÈÆÜ¤ç¨¼°\u0086Ê\u0094\u0096ch{{hFXT\\\u001F/#t\u001F\u0007\u0005\u0015\u0003\u001BÐâæéÄÌáÙÉ¡¸\u0093ª\u0093\u0082\u009A´\u0088pjqqMB@AOc=843F\u000F\u0011[ëîþøìÀÈ\u0089\u009A", "?ã\u009E¿\u0089ûel\"ñ") + path, Array.Empty<object>()), 929);
            }
        }

        public string GetThoughtFolder(Guid thoughtId) => this.___x_x_x_x__xxxxx_xx___x.__xx___xx__x___xx_x__xx._x__xx__xx___xxxx_x____(thoughtId);

        /// <summary>
        /// Returns true only when a link in the notes was rewritten. The notes are always
        /// reassigned at the end by `____x__xx_x_xx_x_xxxxx`, even when the method returns false.
        /// </summary>
        public bool ImportReferencedFiles(
          Guid thoughtId,
          __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ attachmentSource,
          ref string notes,
          bool isHtml,
          bool rewriteLinks,
          string notesFileName)
        {
            bool changed = false;
            string folder = this.GetThoughtFolder(thoughtId);
            HashSet<string> referencedFiles = this.__xxx_x_x_x____xx_x_xx(notes, folder);
            HashSet<string> noteFiles = this._x_x____x__x_x_xx_xx____(thoughtId);
            // What remains is the paths the notes reference that are not yet among the thought's
            // note files. Only these are considered for import.
            referencedFiles.ExceptWith(noteFiles);
            // The untransformed folder was used above to find references. The transformed form is
            // used only for the StartsWith checks inside the loop.
            folder = this._xx__x_x__x_xx__x_x__xxx(folder);
            foreach (string filePath in referencedFiles)
            {
                // Paths starting with either of two fixed prefixes are skipped completely.
                if (!filePath.StartsWith(_xx___xx__xx__xx_x_x_xxx("J]DG\u0004", "l\u0093DÝ)ã\u0012")) && !filePath.StartsWith(_xx___xx__xx__xx_x_x_xxx("ÍØÇÊ²ò", "\u0098\u0086`&ªÖ")))
                {
                    bool fileExists = File.Exists(filePath);
                    string fileId = null;
                    try
                    {
                        // A path that makes GetFileNameWithoutExtension throw ArgumentException is
                        // skipped, so one bad path does not abort the whole import.
                        fileId = Path.GetFileNameWithoutExtension(filePath);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    Guid parsedId;
                    if (Guid.TryParse(fileId, out parsedId))
                    {
                        // IndexOf finds only the first occurrence of the id. If the id appears
                        // more than once, the link around the first occurrence is the one examined
                        // and rewritten.
                        int idIndex = notes.IndexOf(fileId);
                        // LastIndexOf returns -1 for a missing marker, so Math.Max picks the
                        // nearest of the three markers before the id. For example, markers at 10
                        // and 40 with the id at 50 give linkStart 40. If no marker is found,
                        // linkStart is -1 and nothing happens.
                        int linkStart = Math.Max(Math.Max(notes.LastIndexOf(__xx____xxxx___x___x____, idIndex), notes.LastIndexOf(_x_xxxx_xx______x___x__, idIndex)), notes.LastIndexOf(__xx__xxx_xx___xxxxx___x._xx_xxxx__xx_xx__x___x_, idIndex));
                        if (linkStart >= 0)
                        {
                            string beforeLink = notes.Substring(0, linkStart);
                            string fromId = notes.Substring(idIndex);
                            // The prefix is the text from the marker up to the id. Longer than 260
                            // characters, or containing a newline or a quote, it is not treated as
                            // one link and is only reported with 985.
                            string linkPrefix = notes.Substring(linkStart, idIndex - linkStart);
                            if (linkPrefix.Length > 260 || WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.Contains(linkPrefix, '\n') || WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.Contains(linkPrefix, '"') || WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.Contains(linkPrefix, '\''))
                            {
                                _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("é§º¤¸¬\u0080¡\u009A\u0089q`~pPJXVI\0;<3)%\u001F\u0006\u0018ãïãðò×Ù\u0091ÑØ¨¢¦²\u008C\u008EÐÕ", "") + filePath + _xx___xx__xx__xx_x_x_xxx("", "") + string.Format("{0}", thoughtId), Array.Empty<object>()), 985);
                            }
                            else if (!fileExists)
                            {
                                // The file is missing but its path lies inside the thought folder.
                                // It is registered through `_____x___xxxxx_xxxxxx_x` as
                                // InternalFile, and the notes stay as they are.
                                if (filePath.StartsWith(folder))
                                {
                                    _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("5\u000B\u0006\u0008ìøôÕöÕÞÝÕ¥\u0087¿£»\u0096\u00AD\u0080\u0089g}QcjDO[W$&;%}GZR+åôúúîÊÄÖ\u0098Ù´¢¹û\u0096\u009B\u0091\u0084\u0096<-", "b×Âj\u009Bf") + filePath, Array.Empty<object>()), 992);
                                    this._xxx__xxx___xxx__xxxxx_._____x___xxxxx_xxxxxx_x(this.____xxxx_x_xx_x__x____, thoughtId, attachmentSource, filePath, new Guid(fileId), _xx_xx__xxxxx_x_xxxxx_x.InternalFile);
                                }
                                else
                                {
                                    _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "") + filePath, Array.Empty<object>()), 996);
                                    // This branch handles a missing file outside the folder. Only
                                    // a call whose result satisfies `_x_x__xx_____x__x__x_x__()`
                                    // rewrites the link: the old prefix between marker and id is
                                    // replaced by `_xx_xxxx__xx_xx__x___x_` plus a fixed piece,
                                    // and the text from the id onward is kept.
                                    if (this._xxx__xxx___xxx__xxxxx_._____x___xxxxx_xxxxxx_x(this.____xxxx_x_xx_x__x____, thoughtId, attachmentSource, filePath, new Guid(fileId), _xx_xx__xxxxx_x_xxxxx_x.InternalFile)._x_x__xx_____x__x__x_x__())
                                    {
                                        notes = beforeLink + __xx__xxx_xx___xxxxx___x._xx_xxxx__xx_xx__x___x_ + _xx___xx__xx__xx_x_x_xxx("{", "9Æô_¨\u009DFª\u001DT") + fromId;
                                        changed = true;
                                    }
                                }
                            }
                            else if (!filePath.StartsWith(folder))
                            {
                                // This branch handles an existing file outside the thought folder.
                                // The file is copied into the folder under a fresh Guid and
                                // registered through `_xx____xxx__x_x___x_x__`. Replace swaps
                                // every occurrence of the old id in the whole rest of the notes,
                                // not just in this link. An existing file already inside the
                                // folder is only reported, with 1019.
                                _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "\u0084bñÌ)|F\\ª×Q®*G") + filePath, Array.Empty<object>()), 1007);
                                Guid newId = Guid.NewGuid();
                                string copyPath = Path.Combine(this.GetThoughtFolder(thoughtId), Path.GetFileName(filePath).Replace(fileId, newId.ToString()));
                                // File.Copy without overwrite throws if copyPath exists. Because
                                // the target name carries a new Guid, it does not clash with the
                                // source name.
                                File.Copy(filePath, copyPath);
                                this._xx____xxx__x_x___x_x__(copyPath, thoughtId, attachmentSource);
                                notes = beforeLink + __xx__xxx_xx___xxxxx___x._xx_xxxx__xx_xx__x___x_ + _xx___xx__xx__xx_x_x_xxx("\u008B", "A\u0081ix") + fromId.Replace(fileId, newId.ToString());
                                changed = true;
                            }
                            else
                                _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("[udjJ^Vw(;<?3\u0003%\u001D\råôÏæïÆÞðÌË§®¼¶\u0087\u0087\u0084\u0084Þ%94]KEU\u0017[=% .\u0012H\u0018\u001F\tìäçí\u0080ÆÚÁÝ\u00A0¢¼½±\u0092Í\u0086\u009E`ec|?\u001C\r", "") + filePath, Array.Empty<object>()), 1019);
                        }
                    }
                }
            }
            // With no notesFileName given, the name is derived from the thought folder and isHtml.
            string fileName = notesFileName == null ? this.___________x__x_xx__x(this.GetThoughtFolder(thoughtId), isHtml) : notesFileName;
            notes = this.____x__xx_x_xx_x_xxxxx(notes, fileName, isHtml, rewriteLinks);
            return changed;
        }

        /// <summary>
        /// True only when `_x__xxxxxx__xxxx_x__` equals brainId and the single-argument overload
        /// also matches.
        /// </summary>
        public bool IsCurrentThought(Guid brainId, Guid thoughtId) => this._xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__ == brainId && this.IsCurrentThought(thoughtId);

        /// <summary>
        /// False whenever `_x____x_x_xxxx____x__xxx` is null, so no current thought never matches
        /// any id.
        /// </summary>
        public bool IsCurrentThought(Guid thoughtId) => this._x____x_x_xxxx____x__xxx != null && this._x____x_x_xxxx____x__xxx.Id == thoughtId;

        public _x_xx______x_xx_xx_x_x__ CreateAttachment(
          string name,
          Guid thoughtId)
        {
            _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", ")\u0085Dð¡"), new object[2]
            {
        name,
        thoughtId
            }), 1037);
            // The creation call runs inside the scope returned by `_xxx_xx_x_x_xx_xx_x(null)`.
            // That scope is disposed after the result has been obtained.
            using (___x____xx__xxx__xx__x._xxx_xx_x_x_xx_xx_x(null))
                return this._xxx__xxx___xxx__xxxxx_.__x_xx___x_x_xx(this._xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__, thoughtId, name);
        }

        public void MoveAttachments(int index, Guid attachmentId)
        {
            // The attachment looked up by id is wrapped in a one-item list, so single moves follow
            // the same path as block moves.
            ___xxxxxxxxxxx_xxxxx attachment = this.___x_xx_x_xxx_x_____x(attachmentId);
            List<___xxxxxxxxxxx_xxxxx> attachments = new List<___xxxxxxxxxxx_xxxxx>();
            attachments.Add(attachment);
            this.MoveAttachments(index, attachments);
        }

        public void MoveAttachments(
          int index,
          List<___xxxxxxxxxxx_xxxxx> movedAttachments)
        {
            // Siblings are fetched from the fields of the first moved attachment only. The list
            // must therefore be non-empty, and all moved items are assumed to share those
            // siblings.
            List<___xxxxxxxxxxx_xxxxx> siblings = this._xxx_xxx___xx_x_x_x_x__(movedAttachments[0]._x____x_x________xx____x, movedAttachments[0].___xx_x_xxxxxx__x_x_xx_x, false, false).Item;
            List<Guid> siblingIds = siblings.Select(attachment => attachment._xxxx_x_xxx_x_x____xx__x).ToList();
            List<Guid> movedIds = movedAttachments.Select(attachment => attachment._xxxx_x_xxx_x_x____xx__x).ToList();
            int startIndex = siblingIds.IndexOf(movedAttachments[0]._xxxx_x_xxx_x_x____xx__x);
            bool isContiguous = true;
            int previousIndex = startIndex;
            // The loop checks that the moved items sit at consecutive sibling indexes, in the
            // list's own order. It stops at the first gap.
            for (int i = 1; i < movedAttachments.Count; ++i)
            {
                int currentIndex = siblingIds.IndexOf(movedAttachments[i]._xxxx_x_xxx_x_x____xx__x);
                if (currentIndex != previousIndex + 1)
                {
                    isContiguous = false;
                    break;
                }
                previousIndex = currentIndex;
            }
            // A contiguous block dropped anywhere on or next to itself changes nothing. For
            // siblings A B C D, moving B C (start 1, count 2) to index 1, 2 or 3 returns here.
            if (isContiguous && index >= startIndex && index <= startIndex + movedAttachments.Count)
                return;
            ___xxxxxxxxxxx_xxxxx before = null;
            ___xxxxxxxxxxx_xxxxx after = null;
            // before becomes the last non-moved sibling below index, and after becomes the first
            // non-moved sibling at or above it. For A B C D, moving D to index 1 gives before A
            // and after B.
            for (int i = 0; i < siblings.Count; ++i)
            {
                if (!movedIds.Contains(siblings[i]._xxxx_x_xxx_x_x____xx__x))
                {
                    if (i >= index)
                    {
                        after = siblings[i];
                        break;
                    }
                    before = siblings[i];
                }
            }
            double lowerPosition;
            double upperPosition;
            // At the end of the list the moved items go between before and before plus 2. At the
            // start they go between after minus 2 and after. With no non-moved siblings at all,
            // nothing is written.
            if (after == null)
            {
                if (before == null)
                    return;
                lowerPosition = before._xxx__x_x__xx_x_x__x_x__;
                upperPosition = before._xxx__x_x__xx_x_x__x_x__ + 2.0;
            }
            else if (before == null)
            {
                lowerPosition = after._xxx__x_x__xx_x_x__x_x__ - 2.0;
                upperPosition = after._xxx__x_x__xx_x_x__x_x__;
            }
            else
            {
                lowerPosition = before._xxx__x_x__xx_x_x__x_x__;
                upperPosition = after._xxx__x_x__xx_x_x__x_x__;
            }
            // The gap is split into Count+1 equal steps so each moved item lands strictly between
            // the two bounds. For bounds 1.0 and 2.0 with two items, the step is 1/3 and the
            // positions are about 1.333 and 1.667, in list order.
            double step = (upperPosition - lowerPosition) / (movedAttachments.Count + 1);
            for (int i = 0; i < movedAttachments.Count; ++i)
                this.SetAttachmentPosition(lowerPosition + (i + 1) * step, movedAttachments[i]._x_____xxx__xxxxx_x__x_.Id);
        }

        public _x_xx______x_xx_xx_x_x__ SetAttachmentPosition(
          double position,
          Guid attachmentId)
        {
            _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "µ9Í×,\u001Dâ"), new object[2]
            {
        position,
        attachmentId
            }), 1120);
            // The result is returned whatever happens. Only a result that satisfies
            // `_x_x__xx_____x__x__x_x__()` and carries at least one attachment makes its first
            // attachment go to `__xx_xx_xxxx____xxxx_x`.
            _x_xx______x_xx_xx_x_x__ result = this._xxx__xxx___xxx__xxxxx_.__x_x__xxx___x__x__x__x_(this._xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__, attachmentId, position);
            if (result._x_x__xx_____x__x__x_x__() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
                this.___x_x_x_x__xxxxx_xx___x.__xx_xx_xxxx____xxxx_x(result.Data.Attachments.FirstOrDefault<__xx__xxx_xx___xxxxx___x>());
            return result;
        }

        public ___xx_xx___x_x__xx____x AddAttachment(
          string location,
          _xx_xx__xxxxx_x_xxxxx_x attachmentType,
          Guid thoughtId)
        {
            _x___xx_x__xx__x_xx_xx._x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", ""), new object[2]
            {
        location,
        thoughtId
            }), 1130);
            // As in CreateAttachment, the add call runs inside the scope from
            // `_xxx_xx_x_x_xx_xx_x(null)`, and the call's result is returned unchanged.
            using (___x____xx__xxx__xx__x._xxx_xx_x_x_xx_xx_x(null))
                return this._xxx__xxx___xxx__xxxxx_.__x_x_xx__x____x___x__x(this._xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__, thoughtId, attachmentType, location);
        }
    }
}
