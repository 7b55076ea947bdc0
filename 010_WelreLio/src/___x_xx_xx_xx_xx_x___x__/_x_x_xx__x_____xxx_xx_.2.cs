/*
 * Rewrites file references inside text content, reorders sibling items by giving them fractional
 * positions, checks path lengths and passes thought ids from searchable entities to a refresh
 * call. The reference rewrite gathers paths from content and drops those already listed for the
 * source. It copies the files it can into the source's folder and, last of all, swaps a constant
 * token in the content for a media root. Reordering finds the nearest unmoved neighbours of the
 * target slot, spaces the moved items evenly between their positions and saves each one through
 * the single-item position method. Several public and protected methods log first, then make their
 * backend call inside a using scope opened with null.
 */
using System.Text;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__x_x_xxxxxxxxxxx__xxx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;
using File = System.IO.File;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__;

public abstract partial class _x_x_xx__x_____xxx_xx_
{
    /// <summary>
    /// Returns true only when a copy changed the content; content is passed by ref and is rewritten
    /// in place, including the final token replacement.
    /// </summary>
    private bool _xxx_x_xxx_x___xxx_xx___(Guid sourceId, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x sourceType, ref string content,
        bool isRelative, bool normalize, string mediaRoot)
    {
        bool result = false;
            
        string syncPath = ____xxxx___x___x___x___x(sourceId);
        HashSet<string> imageReferences =
            __xx__xxxxxxx___xx_x_xx(content, syncPath);
        HashSet<string> attachmentsInDatabase = _xx_x_x_xx__xx_______xx(sourceId);
        // Removes every path already returned for this source, so only references not yet recorded
        // are processed below.
        imageReferences.ExceptWith(attachmentsInDatabase);
        syncPath = _xxx__xxxxx___xxxx___x__(syncPath);

        foreach (string oldImagePath in imageReferences)
        {
            // Paths beginning with either of two fixed prefixes are skipped untouched.
            if (oldImagePath.StartsWith(___xx_x_xxx_xx__xx______("Òµ¼¿ì", "áw\tXòøkU\u008D5\u009F"))) continue;
            if (oldImagePath.StartsWith(___xx_x_xxx_xx__xx______(")<;&.^", "Glk\"ù×%lí"))) continue;

            bool exists = File.Exists(oldImagePath);
            string imageName = null;
            try
            {
                // A path that GetFileNameWithoutExtension rejects with ArgumentException is
                // skipped, not allowed to end the loop.
                imageName = Path.GetFileNameWithoutExtension(oldImagePath);
            }
            catch (ArgumentException)
            {
                continue;
            }

            // Only file names that are a Guid are handled; for
            // "3f2504e0-4f89-11d3-9a0c-0305e82c3301.png" the name parses and imageId gets that
            // value.
            if (Guid.TryParse(imageName, out var imageId) == false) continue;
                
            int keyPos = content.IndexOf(imageName);
            // openPos is the nearest of three opening markers before the file name, so the link
            // runs from the latest marker up to the name.
            int openPos = Math.Max(Math.Max(
                    content.LastIndexOf(__xx_xx____xxxx_xxx___x_, keyPos),
                    content.LastIndexOf(__x__xxx_xxxxx___x___xx, keyPos)),
                content.LastIndexOf(___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_, keyPos));
            if (openPos < 0) continue;
                
            string before = content.Substring(0, openPos);
            string after = content.Substring(keyPos);
            string link = content.Substring(openPos, keyPos - openPos);
            // Links longer than 260 characters or holding a newline or quote are logged with the
            // source id and left as they are.
            if (link.Length > 260 || link.Contains('\n') || link.Contains('"') || link.Contains('\''))
            {
                _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("\u0098´««\u0089\u009F\u0091¶jybqqAc[O':\u0011$-\0\u00182\u000EõéìþðÁÅÆÊà®©»³\u0091\u0083\u009F\u009F %", "9¨\u009FIª#\u0091p") + oldImagePath + ___xx_x_xxx_xx__xx______("+0~p\u0005B\\N$;o02\u0016K", "") + $"{sourceId}"), 872);
                continue;
            }
                
            if (exists == false)
            {
                // Missing file already under the source's folder: the copy call runs, its result
                // is not checked, and content is not changed.
                if (oldImagePath.StartsWith(syncPath))
                {
                    _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("\u000C\0\u001F\u0007\u0015óíÂÿî×ÂÜÞ\u008E¨º°¯¢\u0099\u0082\u009DtFza}@B\\]Q2>txSI\"\u0012\rñãáóÏÏ\u008FÐÏ«¦ò\u00AD\u0092\u0086\u009D\u009DÆ$", "") + oldImagePath), 879);
                    // the image doesn't exist but is in our media folder from a different thought. we should copy it.
                    __xxxxxxx____x___xxx._x__x_xx__x_xxx_x_x__xx_(__x_xxx__xxx_xx_x__x___, sourceId, sourceType, oldImagePath, new Guid(imageName), ____x_x_xx_xx_xxx___x__x.EASImageAttachment);
                }
                else
                {
                    _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("ZjeiKYWt)4=<2\u0004$\u001E\u000C\u001AõÌçèÇÝñÃÊ¤¯»·\u0084\u0086\u009B\u0085Ý&>3HD[[YO-%5y\u0006\u0015\u0001\u0018\\÷øðë÷\u009C\u008D", "") + oldImagePath), 883);
                    // Missing file elsewhere: when this copy succeeds, the text from the marker up
                    // to the name becomes the token plus a fixed string, and the rest of the
                    // content, starting at the name, is kept.
                    var copyResult = __xxxxxxx____x___xxx._x__x_xx__x_xxx_x_x__xx_(
                        __x_xxx__xxx_xx_x__x___, sourceId, sourceType, oldImagePath,
                        new Guid(imageName), ____x_x_xx_xx_xxx___x__x.EASImageAttachment);
                    if (copyResult._xxx___x_x__x_x__x_x__x_())
                    {
                        content = before + ___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_ + ___xx_x_xxx_xx__xx______("é", "\u0090:À;Â") + after;
                        result = true;
                    }
                        
                }
                    
                // Stops here for missing files, so the branches below only see files that exist.
                continue;
            }

            // Existing file outside the source's folder: it is copied into that folder under a
            // fresh Guid name.
            if (oldImagePath.StartsWith(syncPath) == false)
            {
                // the image does exist, but is outside of our media folder. copy it. copy it!
                _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "Bõkü\u000BÒ\u00ADÐÅnÍ$") + oldImagePath), 894);
                Guid newId = Guid.NewGuid();
                // Keeps the extension and swaps only the Guid part, so "<old-guid>.png" becomes
                // "<new-guid>.png" inside the folder for sourceId.
                string newImagePath = Path.Combine(____xxxx___x___x___x___x(sourceId),
                    Path.GetFileName(oldImagePath).Replace(imageName, newId.ToString()));
                // File.Copy without overwrite throws if the target exists, and nothing here
                // catches it, so the exception leaves the method.
                File.Copy(oldImagePath, newImagePath);
                __x____xxxxxx_x__x__x_(newImagePath, sourceId, sourceType);

                // The Replace on the remaining text swaps every later occurrence of the old name
                // for the new Guid, not only the one in this link.
                content = before + ___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_ + ___xx_x_xxx_xx__xx______("_", "úS|¥U") + after.Replace(imageName, newId.ToString());
                result = true;
            }
            else
            {
                // An existing file already inside the folder needs no copy and is only logged.
                _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("\u0008\u0004\u001B\u001B\u0019\u000FáÆûêÓÎÀÒò¬¾´«\u009E\u0095\u009E\u0091\u008FB~ey|N@QU6:ptjE*\u001A\u0016ä¨êîô×ßÁ\u0099·®º½³\u0096\u009EÑ\u0099tsovtNO_L\u001F4(74\u0010\rPM^", "B\u00A0ù}\";ÍI") + oldImagePath), 906);
            }
        }

        // With no media root given, one is derived from the source's folder and isRelative.
        if (mediaRoot == null)
        {
            mediaRoot = _x_x_x___x_x_x_x__xxx_(____xxxx___x___x___x___x(sourceId),
                isRelative);    
        }
            
        // Runs whether or not any copy happened, so content can change even when false is
        // returned.
        content = _x_xx___xxx_x__x__x__x_(content, mediaRoot, isRelative, normalize);
        return result;
    }

    /// <summary>
    /// True only when brainId matches the stored brain id and thoughtId matches the current
    /// thought.
    /// </summary>
    public bool ____xxx__xxxxxx___xx___(
        Guid brainId,
        Guid thoughtId)
    {
        return __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx == brainId &&
               ____xxx__xxxxxx___xx___(thoughtId);
    }
    
    /// <summary>
    /// False when no current item is set, so a null current item never matches.
    /// </summary>
    private bool ____xxx__xxxxxx___xx___(
        Guid thoughtId)
    {
        return _x_xxx__xx_x_xx__xx__x__ != null &&
               _x_xxx__xx_x_xx__xx__x__.Id == thoughtId;
    }

    protected _x_xx_xxxxxxx__x__xx_xxx __x_xx_xxxx__x__x___xx__(string name, Guid sourceId, bool option)
    {
        _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("^qo\u0002hDC_&$>?\u000F\u001CO8\u001Céî²íÏ\u0087Õ\u0085Áã¬¾ªÿ\u0087\u0099\u0080\u009A`b|}qR\r}\u007Fb2a*", "!ïx\u0083ã*"), name, sourceId), 924);
        
        // The backend call runs inside the scope, which is disposed even if the call throws.
        using (_______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
        {
            return __xxxxxxx____x___xxx._x___x___xxx__xx__x_xx(
                __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx,
                sourceId,
                name,
                option);
        }
    }

    /// <summary>
    /// Saves the new position for id; on success with at least one attachment, the first attachment
    /// is passed on.
    /// </summary>
    protected _x_xx_xxxxxxx__x__xx_xxx _xx__xx_xx_xx_xxxx__(double position, Guid id)
    {
        _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "æî@S¾ë)\u0010jö^"), position, id), 931);
        
        _x_xx_xxxxxxx__x__xx_xxx dataObject = __xxxxxxx____x___xxx._x___xx_x____xx_____xx__(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, id, position);
        // The null and Count checks keep FirstOrDefault from ever getting a null list.
        if (dataObject._xxx___x_x__x_x__x_x__x_() && dataObject.Data.Attachments != null && dataObject.Data.Attachments.Count > 0)
        {
            _x_x_xxx__xx__xx__x_xxx_.______x_xx__xxx__x_xx_x_(dataObject.Data.Attachments.FirstOrDefault());
        }
            
        return dataObject;
    }

    public void _x__x_xxxx_x_x___xx__xx_(int newPosition, Guid id)
    {
        // Wraps the single item in a one-element list so the list overload does all the work.
        _x__x_xxxx_x_x___xx__xx_(newPosition, new List<___x_xx__x_x__xxx_x__x_x>()
        {
            __xxx_x___xx_x__x_x___(id)
        });
    }

    public void _x__x_xxxx_x_x___xx__xx_(int newPosition, List<___x_xx__x_x__xxx_x__x_x> movedItems)
    {
        // movedItems must be non-empty; its siblings are read from the first item's source, so
        // every moved item is assumed to share that source.
        List<___x_xx__x_x__xxx_x__x_x> oldSiblings = _____xxx__x__xx__x___x_(movedItems[0].SourceId, movedItems[0].SourceType, false).Item;
        
        var oldSiblingIds = oldSiblings.Select(sibling =>
        {
            return sibling.Id;
        }).ToList();
        var newSiblingIds = movedItems.Select(sibling =>
        {
            return sibling.Id;
        }).ToList();
        
        int idSplatterPosition = oldSiblingIds.IndexOf(movedItems[0].Id);
        bool idsAreInOrder = true;
        int fakepos = idSplatterPosition;
        // Checks that the moved items sit in consecutive old slots in the given order; any gap or
        // reversal clears idsAreInOrder.
        for (int _ = 1; _ < movedItems.Count; _++)
        {
            int fake2 = oldSiblingIds.IndexOf(movedItems[_].Id);
            if (fake2 != fakepos + 1)
            {
                idsAreInOrder = false;
                break;
            }
            fakepos = fake2;
        }

        // Example: moved items at old indexes 3 and 4 with newPosition from 3 to 5 would land
        // where they already are, so nothing is saved.
        if (idsAreInOrder && newPosition >= idSplatterPosition && newPosition <= idSplatterPosition + movedItems.Count)
        {
            //no need to update
            return;
        }
        
        Guid? beforeId = null;
        Guid? afterId = null;
        
        // Walks unmoved siblings by their old index: the last one before newPosition becomes
        // beforeId and the first one at or after it becomes afterId.
        for (int _ = 0; _ < oldSiblings.Count; _++)
        {
            if (newSiblingIds.Contains(oldSiblings[_].Id)) continue;
            if (_ >= newPosition)
            {
                afterId = oldSiblings[_].Id;
                break;
            }
            beforeId = oldSiblings[_].Id;
        }

        double beforePosition = 0;
        double afterPosition = 0;

        // With only a neighbour before, items go into a span of 2 above it; with only one after,
        // into a span of 2 below it; with neither, because every sibling moved or the list is
        // empty, nothing changes.
        if (afterId is null)
        {
            if (beforeId is null)
            {
                return;
            }
            beforePosition = oldSiblings.First(sibling => sibling.Id == beforeId).Position;
            afterPosition = beforePosition + 2;
        }
        else if (beforeId is null)
        {
            afterPosition = oldSiblings.First(sibling => sibling.Id == afterId).Position;
            beforePosition = afterPosition - 2;
        }
        else
        {
            beforePosition = oldSiblings.First(sibling => sibling.Id == beforeId)!.Position;
            afterPosition = oldSiblings.First(sibling => sibling.Id == afterId)!.Position;
        }
        
        // Example: before 1.0, after 2.0 and three items give an increment of 0.25, so positions
        // 1.25, 1.5 and 1.75; a single item after position 5 with no neighbour after gets 6.
        double increment = (afterPosition - beforePosition) / (movedItems.Count + 1);
        for (int _ = 0; _ < movedItems.Count; _++)
        {
            _xx__xx_xx_xx_xxxx__(beforePosition + (_ + 1) * increment, movedItems[_].Id);
        }
    }

    /// <summary>
    /// Logs the name and source, then runs the backend call inside the same null-opened scope as
    /// the other delegating methods.
    /// </summary>
    public _x_x______x___xx_xxx__xx __xx_xxx___xxx__x_xxx(
        string name,
        ____x_x_xx_xx_xxx___x__x type,
        Guid sourceId)
    {
        _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "óµa\u0008Ï[v¢ò\n"), name, sourceId), 1017);
        using (_______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
        {
            return __xxxxxxx____x___xxx._____xxx_x___xxxx_xxx_xx(
                __x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx,
                sourceId,
                type,
                name);
        }
    }
        
    /// <summary>
    /// Returns false with a message when names are too long; for folders, lengths are measured from
    /// the folder's own name onward.
    /// </summary>
    protected static bool _x_____xx______x__x_x(
        ____x_x_xx_xx_xxx___x__x type,
        string path,
        out string error)
    {
        if (type == ____x_x_xx_xx_xxx___x__x.Folder)
        {
            var folderName = new DirectoryInfo(path).Name;
            // Example: path "C:\data\Proj" gives offset 8, so "C:\data\Proj\a.txt" counts as 10
            // characters.
            var offset = path.Length - folderName.Length;
            var folders = new List<string>();
            var longDirs = new List<string>();
            folders.Add(path);
            // Breadth-first walk using the list as a queue; a directory that is too long is
            // recorded and not entered.
            while (folders.Count > 0)
            {
                var current = folders.ElementAt(0);
                folders.Remove(current);
                if (current.Length - offset > 150)
                {
                    longDirs.Add(current);
                }
                else
                {
                    foreach (var file in Directory.GetFiles(current))
                    {
                        if (file.Length - offset > 150)
                        {
                            longDirs.Add(file);
                            // Collection stops once more than ten entries are gathered, so at most
                            // eleven are reported.
                            if (longDirs.Count > 10) break;
                        }
                    }
                    foreach (var folder in Directory.GetDirectories(current))
                    {
                        folders.Add(folder);
                    }
                }
                if (longDirs.Count > 10) break;
            }

            if (longDirs.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (var longPath in longDirs)
                {
                    // Each entry is listed relative to the parent folder, followed by a fixed
                    // separator.
                    sb.Append(longPath.Substring(offset) + ___xx_x_xxx_xx__xx______("à", "Ø[\u00851{Ìwue`¼]\u001E"));
                }

                // Localized message text is filled with "150" as its argument, then the listed
                // paths are added.
                error = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("ÚÔßÛÉì\u008F¹»»£\u0083\u009F\u009Eg{^vs@_vB\"-*2\u0010\u0005\u0013", "Î$\n¢\u00886\\\t"),
                    0, "150") + ___xx_x_xxx_xx__xx______("Ü×", "") + sb.ToString();
                return false;
            }
        }
        else
        {
            // For non-folders only the file name is measured, not the full path.
            var fileName = Path.GetFileName(path);

            if (fileName.Length > 150)
            {
                error = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "¦\u007FeS8W\u0008"),
                    0, "150") + ___xx_x_xxx_xx__xx______("\u009E\u0091", "±É×A\tÈxÔ]") + fileName;
                return false;
            }
        }

        // Callers get a null error whenever true is returned.
        error = null;
        return true;
    }

    private static string _x_xx___xxx_x__x__x__x_(string text, string mediaRoot,
        bool isRelative, bool normalize)
    {
        // Every occurrence of the token is replaced, including ones written by the rewrite above.
        text = text.Replace(___x_xx__x_x__xxx_x__x_x._xx_x_xx_xx__xx__xx_, mediaRoot);

        if (normalize)
        {
            text = WelreLio.__x___x___xx__x_x_xxxxx.___x__x_x_x__x___xxx____._x_x__xx__x_xx_xx__x___x(text);
        }
        return text;
    }

    public void __xxxxxxx___xxx____x_xx_(ISearchableEntity entity)
    {
        // A thought passes its own id; a link passes both end ids; any other entity type does
        // nothing.
        if (entity.SearchableEntityType == _xx_x__x___x__x_x__x__x.Thought)
        {
            _xx_x_x___x_xxxx__xxx__._________xxxxxxxx_xxx___(new[] { entity.Id }, false, true);
        }
        else if (entity.SearchableEntityType == _xx_x__x___x__x_x__x__x.Link)
        {
            // A missing link is only logged with the entity id, and no ids are passed on.
            _xx___xx___xx___x__x__xx link = ___x____xxxxx_x__x_xxxxx(entity.Id, true).Link;
            if (link != null)
            {
                _xx_x_x___x_xxxx__xxx__._________xxxxxxxx_xxx___(new[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
            }
            else
            {
                _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("ÿ±¸¶·\u0091\u009C\u0086\u0098\u009A%x|:RMCS^0k>0\u000E\u000CN\u0001\u0014âþ±ñì\u0086ÃÁ×®óð", "\u009E\"\u008Br=DX&«ý ¯é}5") + $"{entity.Id}"), 1103);
            }
        }
    }
}
