/*
 * Keeps file references inside text content and attachment order in step with a brain's folder,
 * and forwards several entry and attachment calls to another member using the current brain id.
 * The content routine pulls paths out of the text and drops the ones already known. For each file
 * named by a Guid, it records a missing file as Deleted, copies an outside file into the brain
 * folder under a new Guid, or only logs a file already inside. Rewritten references start with a
 * marker, and at the end every marker is swapped for a root path. Reordering computes fractional
 * positions between unmoved neighbours and stores them one at a time. A static check caps relative
 * path and file-name lengths at 150 characters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Entities = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using LogFormat = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx;
using PathTools = WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____;
using Results = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using Texts = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x;

namespace WelreLio.____xx_x_xxxxx_xxxxx___;

public abstract partial class _xxx__xxx__x____x____x__
{
    /// <summary>
    /// Returns true only when content was rewritten for a missing outside file or a copied one. The
    /// marker substitution at the end always runs and does not affect the result.
    /// </summary>
    private bool ___x__x_x_x_x_xx_xxxxx__(Guid brainId, Entities.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x sourceType, ref string content, bool pathFlag, bool convert, string? rootPath)
    {
        bool changed = false;
        string folder = _x_x__x_x__xx_x_x_xxx___(brainId);
        // paths is a set, so a path mentioned twice is handled once.
        HashSet<string> paths = _x_x__xxxx_xx_xxx__xx_x(content, folder);
        HashSet<string> knownPaths = __x_xxxxx___x__x___x_xx(brainId);
        // Removing the known paths leaves only new references to examine.
        paths.ExceptWith(knownPaths);
        // The folder is reformatted after the paths are extracted, so the StartsWith checks below
        // compare against the reformatted value.
        folder = _xx___xx_x__xx_xxxxxxx__(folder);
        foreach (string path in paths)
        {
            // References beginning with either of these two fixed prefixes are skipped without any
            // file check.
            if (path.StartsWith(_xx__x_xxxxx_x_x_____x_x("fahS\u0010", "V7P0Ùb")))
            {
                continue;
            }

            if (path.StartsWith(_xx__x_xxxxx_x_x_____x_x("tgt|\u0014#\u001c\0.\0", "ª\u009BÐÃ\u0088ÓCN[%i")))
            {
                continue;
            }

            bool exists = File.Exists(path);
            string fileName = null!;
            try
            {
                // Paths whose name cannot be taken throw ArgumentException. Such a path is skipped
                // instead of ending the whole loop.
                fileName = Path.GetFileNameWithoutExtension(path);
            }
            catch (ArgumentException)
            {
                continue;
            }

            // Only files whose base name parses as a Guid are processed. Any other name is left
            // untouched.
            if (Guid.TryParse(fileName, out _))
            {
                // The first occurrence in the current content is used. Content may have been
                // rewritten by an earlier iteration, so the index is recomputed each time.
                int nameIndex = content.IndexOf(fileName);
                // start is the nearest preceding occurrence of any of the three markers. For
                // example, markers at 10 and 40 with the name at 55 give start 40 and a
                // 15-character prefix.
                int start = Math.Max(Math.Max(content.LastIndexOf(__x____xx_x_x_xx__xxxxx, nameIndex), content.LastIndexOf(_x_xxx________x____xxxx, nameIndex)), content.LastIndexOf(Entities.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_, nameIndex));
                if (start >= 0)
                {
                    string before = content.Substring(0, start);
                    string after = content.Substring(nameIndex);
                    string prefix = content.Substring(start, nameIndex - start);
                    // A prefix longer than 260 characters, or one containing a line break or
                    // quote, is not treated as a single path. It is logged and left unchanged.
                    if (prefix.Length > 260 || prefix.Contains('\n') || prefix.Contains('"') || prefix.Contains('\''))
                    {
                        _xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("ÎÆÙÅ×Í£\u0080½¨\u0091\u0080\u009E\u0090°iyqhcZCRJ\u00048';\u0002\0\u0002\u0013\u0013ðø²ðÇÉÁÇÕ\u00AD\u00ADñú", "あỻƈきỵỸ\u0014Tỗứ'\u0086\u0282\u0096\u0012わẲ\u008F̘ố\u0090̈́Ậ\u0092ủẟụạ\u008E\u0370Ỗ3\u0004#=@Ù¬ự\u00837<\0@!,ĶÏᝮỪ?}\u00ADÈ&KV>?SET?NE;KY;?DVN") + path + _xx__x_xxxxx_x_x_____x_x("/!+ŰÚẾ", "Dñ¯/$Ãû") + $"{brainId}"), 863);
                        continue;
                    }

                    if (!exists)
                    {
                        // A missing file inside the brain folder is recorded as Deleted, but the
                        // content is not changed.
                        if (path.StartsWith(folder))
                        {
                            _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("", "") + path), 870);
                            ____x_x___x___xx___x____._x_xx_x______xxx_x__x_x(__xx_xx_xxxxx___xx_xxx__, brainId, sourceType, path, new Guid(fileName), Entities.__x___x__xx_x_xx_xx_xxxx.Deleted);
                        }
                        else
                        {
                            _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("wI@N.:*\u001B4\u0017\u0018\u001B\u0017çÉááùÐëÂËÚ²\u008C\u00A0¯\u0083\u008A\u0098\u009A\u009Bhyg;\u0001\u001B\u0010e[68<(\u0008\u0006\u0008V\u001Böäÿ¹ÔÕÏÆÔùê", "*¤òcÅ,ÊF<+\u0089") + path), 874);
                            // The prefix is replaced only when recording succeeded, so a failed
                            // call leaves the text as it was.
                            if (____x_x___x___xx___x____._x_xx_x______xxx_x__x_x(__xx_xx_xxxxx___xx_xxx__, brainId, sourceType, path, new Guid(fileName), Entities.__x___x__xx_x_xx_xx_xxxx.Deleted).Succeeded())
                            {
                                content = before + Entities.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_ + _xx__x_xxxxx_x_x_____x_x("\u0004", "QÇ»VÃ\u009Ap2\u008F\u008A¼8:") + after;
                                changed = true;
                            }
                        }
                    }
                    else if (!path.StartsWith(folder))
                    {
                        _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("\r\u0003\u001E\0\u0014ðìÝþíÖÅÝÝ\u008F§»³®¥\u0098\u0081\u009CuI{b|GC_\\.3=u\u007FPJ2\u0017\u000Fÿäúü\u0082ÏÂØÓÿì", "\u0015\u0097Fl\\»XÊ") + path), 885);
                        Guid newId = Guid.NewGuid();

                        // The copy keeps the extension but takes the new Guid as its name, under
                        // the unformatted brain folder.
                        string targetPath = Path.Combine(_x_x__x_x__xx_x_x_xxx___(brainId), Path.GetFileName(path).Replace(fileName, newId.ToString()));
                        File.Copy(path, targetPath);


                        // The copied file is registered for this brain before the text is updated.
                        __x_xx_xx__xxx___x_____(targetPath, brainId, sourceType);

                        // Replace acts on the whole remainder after the name, so every later
                        // mention of the old Guid is renamed, not only this one.
                        content = before + Entities.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_ + _xx__x_xxxxx_x_x_____x_x("\u00AD", "+\r]ìW,\u007F.\u008AÏA2") + after.Replace(fileName, newId.ToString());
                        changed = true;
                    }
                    else
                    {
                        // An existing file inside the folder needs no change and is only logged.
                        _xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("½\u0093\u008Eqca\u007FlA\\ET*,\u001C6\u0014\u0002\u001D4\u000FðïåÙëÒÌ×Ó¯¬¾£\u00ADÅÏÇÚD`|r>@TZI5;o!4\u0010\u0003\u001D\u000Cô§ïáèÂÉÙÕÚ¨¹ô©\u0087\u008A\u009F\u0085\u009A&74", "उॡञॐमफऍE") + path), 897);
                    }
                }
            }
        }

        // An explicit rootPath takes precedence. Otherwise one is derived from the brain folder
        // and pathFlag.
        string replacement = rootPath ?? _xxxx_xx_x_x__xx___x_x_x(_x_x__x_x__xx_x_x_xxx___(brainId), pathFlag);

        content = ______xx_x_xxxx_______x(content, replacement, pathFlag, convert);

        return changed;
    }

    public bool _xx__x___xxxx__x_x_xxx(Guid brainId, Guid thoughtId)
    {
        // True only when the current brain matches and the current entry has the given id.
        return _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx == brainId && _xx__x___xxxx__x_x_xxx(thoughtId);
    }

    private bool _xx__x___xxxx__x_x_xxx(Guid thoughtId)
    {
        // A null current entry counts as no match.
        return ___xx_xxxxxxxx_xx__x__ != null && ___xx_xxxxxxxx_xx__x__.Id == thoughtId;
    }

    protected Results.___xxx_xx_x__xxx_____x_ ___xx_____xx_____xxx__x_(string name, Guid thoughtId, bool option)
    {
        _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("!&\"*l/417)0,9=", "³Öð²ð]"), name, thoughtId), 915);
        // The scope object is created with null and disposed when the call returns or throws.
        using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
        {
            return ____x_x___x___xx___x____.______x__x_xxx__x__xxxx_(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtId, name, option);
        }
    }

    protected Results.___xxx_xx_x__xxx_____x_ __x_x_x____xx_x__x__xxxx(double position, Guid attachmentId)
    {
        _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("|SId\n&-\u0001\u0004\u0006\u0018\u0019íþ±ÈðÕÄÀÒ\u00AD§ð£±Å\u0097Ã\u0087\"o\u007Fe>DXG[\" \"33\u0010K;=\u00A0ü¿è", "a¦¼j`\u0015¬ò\u000Cù0£"), position, attachmentId), 922);

        Results.___xxx_xx_x__xxx_____x_ result = ____x_x___x___xx___x____._____x______xxx_____(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, attachmentId, position);

        // Only the first returned attachment is passed on, and only for a successful result with a
        // non-empty list.
        if (result.Succeeded() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
        {
            _x_x____xxxx__xx__xxx_x.__xxx__xxx__x_x_x_xx____(result.Data.Attachments.FirstOrDefault());
        }

        return result;
    }

    public void __x__xx_x_xx_xx_xx_x___x(int index, Guid attachmentId)
    {
        Entities.__xx___xxxx__xx__xxxxxx attachment = _x_xxx_xxx_x___x_xx__x_(attachmentId);
        List<Entities.__xx___xxxx__xx__xxxxxx> attachments = new List<Entities.__xx___xxxx__xx__xxxxxx>();
        // Wraps a single attachment so it goes through the same list logic.
        attachments.Add(attachment);
        __x__xx_x_xx_xx_xx_x___x(index, attachments);
    }

    public void __x__xx_x_xx_xx_xx_x___x(int index, List<Entities.__xx___xxxx__xx__xxxxxx> attachments)
    {
        // Only the first attachment's source is read, so the list is expected to be non-empty and
        // to come from one source.
        List<Entities.__xx___xxxx__xx__xxxxxx> existing = _x_xxxx_x____xxxx_____x(attachments[0].SourceId, attachments[0].SourceType, false).Item!;
        List<Guid> existingIds = existing.Select(attachment => attachment.Id).ToList();
        List<Guid> movedIds = attachments.Select(attachment => attachment.Id).ToList();
        int firstIndex = existingIds.IndexOf(attachments[0].Id);
        bool contiguous = true;
        int previousIndex = firstIndex;

        // Checks whether the moved items already sit next to each other, in the given order, in
        // the existing list.
        for (int i = 1; i < attachments.Count; i++)
        {
            int currentIndex = existingIds.IndexOf(attachments[i].Id);
            if (currentIndex != previousIndex + 1)
            {
                contiguous = false;
                break;
            }

            previousIndex = currentIndex;
        }

        // A contiguous block dropped anywhere from its own start to just past its end stays where
        // it is, so nothing is written. For example, items at 3 and 4 with index 3, 4 or 5 return
        // early.
        if (contiguous && index >= firstIndex && index <= firstIndex + attachments.Count)
        {
            return;
        }

        Entities.__xx___xxxx__xx__xxxxxx? before = null;
        Entities.__xx___xxxx__xx__xxxxxx? after = null;

        // index counts positions in the full list, moved items included. before becomes the last
        // unmoved item ahead of index, and after the first unmoved item at or beyond it.
        for (int i = 0; i < existing.Count; i++)
        {
            if (!movedIds.Contains(existing[i].Id))
            {
                if (i >= index)
                {
                    after = existing[i];
                    break;
                }
                else
                {
                    before = existing[i];
                }
            }
        }

        double startPosition;
        double endPosition;

        if (after == null)
        {
            // With no unmoved neighbour there is nothing to position against, so the method stops.
            if (before == null)
            {
                return;
            }

            startPosition = before.Position;
            // At either end of the list, a span of 2 beyond the single neighbour is used.
            endPosition = before.Position + 2d;
        }
        else if (before == null)
        {
            startPosition = after.Position - 2d;
            endPosition = after.Position;
        }
        else
        {
            startPosition = before.Position;
            endPosition = after.Position;
        }

        // The span is split into count+1 equal steps so no new position equals a neighbour's. For
        // example, between 1.0 and 2.0 with three items the step is 0.25, giving 1.25, 1.5 and
        // 1.75.
        double step = (endPosition - startPosition) / (attachments.Count + 1);

        for (int i = 0; i < attachments.Count; i++)
        {
            // Each item is stored by a separate call whose result is not checked.
            __x_x_x____xx_x__x__xxxx(startPosition + (i + 1) * step, attachments[i].Id);
        }
    }

    public Results.__xxxxx___xxx_xxx_xxx_x_ __xxx_xx_x_xxx_x_x_x___(string location, Entities.__x___x__xx_x_xx_xx_xxxx type, Guid thoughtId)
    {
        _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("kZ2m\u0015/\u0016\u0008\u0013\u001F\u0013àâçºíÇÌ×É\u00AD¤¼ù\u0094\u0088Î\u008EÌy+tvR\u0007OAH\")95:\u0008\u0019T2Æ©ë¦ã", "ÅÁ¬¨ËÇ©"), location, thoughtId), 1008);
        using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
        {
            return ____x_x___x___xx___x____.__xx_xx_xx__xx_xx____x(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtId, type, location);
        }
    }

    /// <summary>
    /// Returns false and sets error when a limit is exceeded; otherwise error is null and the
    /// result is true.
    /// </summary>
    protected static bool _x___x___xxxx__x__xxxxx_(Entities.__x___x__xx_x_xx_xx_xxxx type, string path, out string? error)
    {
        if (type == Entities.__x___x__xx_x_xx_xx_xxxx.Folder)
        {
            string folderName = new DirectoryInfo(path).Name;
            // Lengths are measured from the parent directory. For example, C:\data\Photos gives
            // rootLength 8, so C:\data\Photos\a.txt counts as 12.
            int rootLength = path.Length - folderName.Length;

            List<string> pending = new List<string>();
            List<string> tooLong = new List<string>();

            pending.Add(path);

            while (pending.Count > 0)
            {
                // Taking element 0 each time makes the pending list a queue, so the tree is walked
                // breadth first.
                string current = pending.ElementAt(0);
                pending.Remove(current);

                // A directory already over 150 relative characters is reported and its contents
                // are not scanned.
                if (current.Length - rootLength > 150)
                {
                    tooLong.Add(current);
                }
                else
                {
                    foreach (string file in Directory.GetFiles(current))
                    {
                        if (file.Length - rootLength > 150)
                        {
                            tooLong.Add(file);

                            // Scanning stops once more than ten entries are collected, so the
                            // message lists at most eleven.
                            if (tooLong.Count > 10)
                            {
                                break;
                            }
                        }
                    }

                    foreach (string directory in Directory.GetDirectories(current))
                    {
                        pending.Add(directory);
                    }
                }

                if (tooLong.Count > 10)
                {
                    break;
                }
            }

            if (tooLong.Count > 0)
            {
                StringBuilder builder = new StringBuilder();

                foreach (string item in tooLong)
                {
                    // Each entry is shown relative to the parent, starting with the checked
                    // folder's name, and is followed by a fixed separator.
                    builder.Append(item.Substring(rootLength) + _xx__x_xxxxx_x_x_____x_x("ß", "ýè\u0003ë\u001FÀ"));
                }

                // The message text is looked up with 150 as its argument, and the list of paths is
                // appended after it.
                error = Texts.GetText(_xx__x_xxxxx_x_x_____x_x("fXCWMh\u000B=7\u0007/\u001F\u001B\u001AàþÝûÌÍÜóÅ§®·½\u00AD\u0086\u0096", "òQ&¸\u0015ëÂñJ§\u008A"), 0, new[] { 150.ToString() }) + _xx__x_xxxxx_x_x_____x_x("\u0099\u0090", "mòÍeàNw") + builder.ToString();

                return false;
            }
        }
        else
        {
            // For a single file only the name is measured, not its directory.
            string fileName = Path.GetFileName(path);
            if (fileName.Length > 150)
            {
                error = Texts.GetText(_xx__x_xxxxx_x_x_____x_x("ú´¿»©Ì¯\u0099\u009B\u009B@bx\u007FG[~VS ?\u0016\"\u0002\r\n\u00120åó", "䙌ᳮ\0\nI柉\0СṞ̚\x1bÚỿḄ\u0007ɒ"), 0, new[] { 150.ToString() }) + _xx__x_xxxxx_x_x_____x_x("\u008A\u008D", "\u0007`QÇçòJåHòói\u0019VÚC°") + fileName;
                return false;
            }
        }

        error = null;
        return true;
    }

    private static string ______xx_x_xxxx_______x(string text, string replacement, bool pathFlag, bool convert)
    {
        // Every occurrence of the marker is replaced, including any that were in the content
        // before this pass.
        text = text.Replace(Entities.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_, replacement);

        if (convert)
        {
            text = PathTools._x__x_x__x_xxxx_xx__xx__(text);
        }

        return text;
    }

    public void _xx_xxxxx___xxx_xxxx__(Entities.ISearchableEntity entity)
    {
        // For the Thought type, the entity's own id is passed on.
        if (entity.SearchableEntityType == Entities.__xxx_x__x__xx_xxxx_x__x.Thought)
        {
            ___x__x_x__x_x_x_x__x_._x___x__xxxxxx______xx(new[] { entity.Id }, false, true);
        }
        else if (entity.SearchableEntityType == Entities.__xxx_x__x__xx_xxxx_x__x.BelleRen)
        {
            // For the BelleRen type, the link's two thought ids are passed on instead.
            Entities.___xx_xxxx_xxxx___x_ link = _xxxxxx__xxxx___x__x_xx(entity.Id, true).Link;

            if (link != null)
            {
                ___x__x_x__x_x_x_x__x_._x___x__xxxxxx______xx(new[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
            }
            else
            {
                // A BelleRen entity without a link is only logged, and no ids are passed on.
                _xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(LogFormat.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("\u00a0\u00b3\u00b9¡¾\u00b0«£ªÄÏþй\u0085\u00e4È\u0099Ð\u0085Ñ\u0090ÍÌ~j§4ǸÂ\u00ad\u0091Ȕ>Ç³Ȕ\u008d<ò5®oè÷<;>C=94ÁÊÌ¿\u008Fƽ÷ðc¬ì½Ë\u00ad\0A\u00935V½A,>", "]¥¿´") + $"{entity.Id}"), 1094);
            }
        }
    }
}
