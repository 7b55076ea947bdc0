/*
 * Adds, looks up, saves and recycles attachments and records for a user's brain, and mostly
 * reports failures through response objects. Adding checks the location and name, then checks a
 * flag on the brain. It can make a labelled call on the user and record undo and redo steps, then
 * stores the data and persists the attachment. Last, it updates state according to the attachment
 * kind and source type. Saving calls the lookup method first to choose between insert and update,
 * and recycling handles the attachment itself before any matching references.
 */
namespace WelreLio._xxxxx_xxxx__x_xx____x;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Attachment class, handles attachment processing, storage, and retrieval for various file types.
/// </summary>
public partial class __xx_x___x_x___xx_x__xx
{
    /// <summary>
    /// Adds an attachment, stores its data and records the matching undo steps.
    /// </summary>
    /// <param name="user">The user adding the attachment.</param>
    /// <param name="attachment">The attachment to be added.</param>
    /// <param name="addUndo">Whether to record undo and redo steps.</param>
    /// <param name="data">The stream containing the attachment data.</param>
    /// <param name="moveToPath">Whether the undo step moves the attachment to the given path instead of the trash.</param>
    /// <param name="path">The path used by the undo step.</param>
    /// <returns>A response object indicating the result of the operation.</returns>
    public _x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ ___xx_xx_xx____xxxx_x_(__x_xx___x____xxx_x_x user, __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x attachment, bool addUndo, Stream data = null, bool moveToPath = true, string path = "")
    {
        // Locations longer than 1024 characters are rejected before any other check or storage; a
        // location of exactly 1024 characters passes.
        if (attachment.Location.Length > 1024)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(
                    new string[]
                    {
                        __x_x___x_______x____("ÛÕÜÎÕÕ©®¼\u00ADÀ\u0082\u0096\u0096\u0099aow}\0JOM\u001C/%29+\u000F\u0002\u001A[îìþðêÍ\u0082", "")
                    });
        }
        // The name limit applies only to the two types tested below, so a null name or any other
        // type skips it. The error text combines the limit value and the attachment's location.
        if (attachment.Name != null && attachment.Name.Length > ___xx__x_xxxxxx__x___x_x)
        {
            if (attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.__x_x_x_xx__xxx__x____ || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x___x____xxx__xxx__x_xx)
            {
                return _x_xxxxxxxxxx__xxxx__xx
                    ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(
                        new string[]
                        {
                            $"{__x_x___x_______x____("ÓíÔÆÍÝÑ¦¤¥øº\u009E\u008E\u0091\u009Egou8rGU\u0014R,=5%0\u0004\0S\u0014àåê¶ñÁÅÕÍ¨ç¡³ü", "OðïbzöK£MeßÚ")}{___xx__x_xxxxxx__x___x_x}{__x_x___x_______x____("\u0092ÉÀ", "÷\u008E\n,åÜ\u0019m")}{attachment.Location}"
                        });
            }
        }
        // This flag check comes after both input checks, so an overlong location is reported even
        // when the flag is false.
        if (!user._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>.___xx_x_xxxx_x__x_x__x__();
        }
        try
        {
            // Before anything is stored, one labelled call is made on the user for each attachment
            // kind. The branches are tested in order, so an attachment that is both wallpaper and
            // brain icon takes only the wallpaper branch.
            if (addUndo)
            {
                if (attachment.IsWallpaper)
                {
                    user._xx__x___x__x___x_x___x(__x_x___x_______x____("¼\u009E\u0093\u0091(^qouH\\[N$<6(", "Ï:«4b«"));
                    user._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx.___x_xxxx_x__xx________x();
                }
                else if (attachment.IsBrainIcon)
                {
                    user._xx__x___x__x___x_x___x(__x_x___x_______x____("\u0080²\u0087\u0085ß«esLg}JDx[P(", ""));
                }
                else if (attachment._______xxx___xxx_xx_xx)
                {
                    user._xx__x___x__x___x_x___x(__x_x___x_______x____("®mn~6LCY}X-'", "R\u0015U?\u0089ÇèÇ"));
                    // This branch and the final one pass the SourceId through a static conversion
                    // to a call on the same member object; the final branch also makes a second
                    // call on it.
                    user._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x_xxxx_______xxxxxx_xx_(___x_xx__xx__xxxx__x_._x____xxxxx_x_xx___x___x._xx_xx_xx_____xx______x(attachment.SourceId));
                }
                else if (attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xxx_xx_x_xx____x_____x)
                {
                    user._xx__x___x__x___x_x___x(__x_x___x_______x____("", "\u00A0wmÎÞÒù\u0002"));
                }
                else
                {
                    user._xx__x___x__x___x_x___x(__x_x___x_______x____("¬ol`8\\@OsM4&-=1\u0006\u0004\u0005", ""));
                    user._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x_xxxx_______xxxxxx_xx_(___x_xx__xx__xxxx__x_._x____xxxxx_x_xx___x___x._xx_xx_xx_____xx______x(attachment.SourceId));
                    user._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx.___xxx__xxx___x__xxxx_x_();
                }
            }
            // Three types keep their name unchanged. Every other type has its name rewritten by
            // ImportHelpers, so the name persisted below and passed with the Created value is the
            // rewritten one.
            if (attachment.Type != __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xx___x__x_x___x_ && attachment.Type != __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xxx_x_xxxxxx__xxxxxxx_x && attachment.Type != __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x_x__x_x_xx_xxx_x_xx_x_)
            {
                attachment.Name = ImportHelpers._xxx______xxxx_x______(attachment.Name);
            }
            // A supplied stream takes precedence. Without one, only the two types checked here get
            // the alternate helper call, and other types store no data at this step.
            if (data != null)
            {
                _x_xxxxx_x______xx____x.___xxxx_xx_x_xxx__xx_x_x(user._x_x__xxxx_x__x___xxx_xx, attachment, data, false);
            }
            else if (attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x___x____xxx__xxx__x_xx || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x__x__x_x__x__x_____)
            {
                _x_xxxxx_x______xx____x._xx_________x_x___x____(user._x_x__xxxx_x__x___xxx_xx, attachment);
            }
            // The attachment is persisted only after its data is handled and its name is
            // rewritten, so the stored item carries the final name.
            user._xxxxxx___x___x___x___._x_xx__x_x_x__x__xx__x__<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment);
            // Passes the attachment cast to its base type, together with the Created value, a null
            // string and the name.
            __xxx_x_x__xx__x_x_xx_(user, (__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)attachment, _xx_x_x____x__x_xx(attachment, __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.Created), (string)null, attachment.Name);
            // Undo steps are recorded only after storage succeeded, so an exception above leaves
            // no undo entry, although the labelled call made before storing has already run.
            if (addUndo)
            {
                if (!attachment.IsWallpaper && !attachment.IsBrainIcon)
                {
                    if (attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.__x_x_x_xx__xxx__x____ || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.__x_____x_x__xx____xx___ || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x___x____xxx__xxx__x_xx || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xxx_xx_x_xx____x_____x)
                    {
                        // The path is used only when moveToPath is true and the path is non-empty,
                        // so the default empty path falls through to the trash pair even when
                        // moveToPath keeps its default of true.
                        if (moveToPath && !string.IsNullOrEmpty(path))
                        {
                            user._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.MoveAttachmentToPath, (object)path);
                            user._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.RestoreAttachmentFromPath, (object)path);
                        }
                        else
                        {
                            // One new Guid is shared by the move step and the restore step, so
                            // both refer to the same trash entry.
                            Guid trashId = Guid.NewGuid();
                            user._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.MoveAttachmentToTrash, (object)trashId);
                            user._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.RestoreAttachmentFromTrash, (object)trashId);
                        }
                    }
                }
                // Every attachment added with addUndo gets a Delete step and an Insert step
                // carrying its type, including wallpapers and brain icons. These are recorded
                // after any move and restore pair.
                user._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Delete);
                user._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachment, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Insert, (object)attachment.Type);
            }
            // Wallpapers and brain icons trigger only the call on the user. Other kinds, except
            // two types, update state by source type, and source types outside the three listed do
            // nothing here.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
            {
                __xxxx_x__xx__xxx__x(user);
            }
            else if (attachment.Type != __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xxx_x_xxxxxx__xxxxxxx_x && attachment.Type != __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x_x__x_x_xx_xxx_x_xx_x_)
            {
                if (attachment.SourceType == __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______._xx__x_x____x____xx__xx)
                {
                    // For this source type, the source is handled with true and then refreshed.
                    // The two further calls, on the source and on the new attachment's Id, run
                    // only when the flag tested below is false.
                    _x__xx______x__xx__x__(user, attachment.SourceId, true);
                    user.__xx__xxx_____xxxxx_._x____xx___xx____xxx__xx(attachment.SourceId);
                    if (!attachment._______xxx___xxx_xx_xx)
                    {
                        user.__xx__xxx_____xxxxx_.___x_x____x__x___xxx(attachment.SourceId, false);
                        user.__xx__xxx_____xxxxx_.__xx___xxx__x_______x__x(attachment.Id);
                    }
                }
                else if (attachment.SourceType == __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x_x_xxxx_____x_x___xx_)
                {
                    user.__xx__xxx_____xxxxx_._______x___xx_____x__xx(attachment.SourceId).___x_x____x__x___xxx(attachment.SourceId, false);
                    user.__xx__xxx_____xxxxx_.__xx___xxx__x_______x__x(attachment.Id);
                }
                else if (attachment.SourceType == __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x__x_xx__x_x_xxxxxx__x)
                {
                    user.__xx__xxx_____xxxxx_._xxx_x_xxxxx_xxxx__xxxx();
                }
            }
            // Success carries a one-element list holding the attachment, whose Name may have been
            // rewritten above.
            return _x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__._xxxx__x_x____xxxx_x(new List<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x> { attachment });
        }
        catch (Exception exception)
        {
            // The exception is logged through a formatted message with code 889 before the method
            // decides whether to rethrow.
            ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("\u0015E\u0001", "\u0014o%ÅÔx\u009D_"), new object[] { exception }), 889);
            // With a debugger attached, the original exception propagates with its stack intact.
            // Otherwise the caller receives an error response containing the full exception text.
            if (Debugger.IsAttached)
            {
                throw;
            }
            return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(
                new string[]
                {
                    exception.ToString()
                });
        }
    }

    /// <summary>
    /// Retrieves a record by its ID.
    /// </summary>
    /// <param name="brain">Welrelio to read from.</param>
    /// <param name="id">The ID of the record.</param>
    /// <returns>An optional response containing the record.</returns>
    public _x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx> _xx_xx__x___x_x__xx_xx(______x_x___xx______xx brain, Guid id)
    {
        // This lookup checks a different brain flag than the add, save and recycle methods do.
        if (!brain.___xxx__xxx_xxxx_x__x__x)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>>.___xx_x_xxxx_x__x_x__x__();
        }
        // The context is disposed when the using block ends, including on the early return for a
        // found item.
        using (____x_xx__x____xx___x_x.BrainContext connection = ____xxx___x___xx_xx__._x__xxx_xxxxx__xxxxx__x(brain))
        {
            __x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx item = connection._xxxxx_x___xxxxx_xx_x(id);
            // A missing id is reported as an error response with a fixed code rather than as null.
            if (item != null) {
                return _x_xxxxxxxxxx__xxxx__xx
                    .___x_xx_____x_____x____<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>._x_xx_x__x___xxx__xx___(item);
            }
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>>._xxx_______x____x_x_xxxx(__x__xx__x_xxxxxx_xx__x._x__xxx_x_____xx_xx__xx.___x_xx_x_xxx_xx___x_x_x, __x_x___x_______x____("", "âTÄE\u0096Ë^"));
        }
    }

    /// <summary>
    /// Saves a record, inserting it when it is new and updating it when it has changed.
    /// </summary>
    /// <param name="user">The user saving the record.</param>
    /// <param name="record">The record to be saved.</param>
    /// <returns>A response object indicating the result of the operation.</returns>
    public _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ ____xx_xx_xx__x_xxx__xxx(__x_xx___x____xxx_x_x user, __x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx record)
    {
        if (!user._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>.___xx_x_xxxx_x__x_x__x__();
        }
        bool isNew;
        // The lookup key is record.UserId, not record.Id, and whatever it finds is treated as the
        // existing record for this save.
        _x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx> existing = _xx_xx__x___x_x__xx_xx(user._x_x__xxxx_x__x___xxx_xx, record.UserId);
        if (existing._x___xxx_x_x__x_x_x__x_())
        {
            __x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx current = existing.Item;
            // The existing Id is copied onto the incoming record before comparing, so Equals does
            // not see a differing Id, and the update below targets the stored item.
            record.Id = current.Id;
            if (current.Equals(record))
            {
                // An unchanged record returns the same success response as a write, so callers
                // cannot tell from the result whether anything was written.
                return _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__.__xx__xx__x__xx_x_xx_x__(null);
            }

            isNew = false;
        }
        else
        {
            // Any lookup result that fails the check above leads to an insert, including the error
            // returned when the id is not found.
            isNew = true;
        }
        if (isNew)
        {
            user._xxxxxx___x___x___x___._x_xx__x_x_x__x__xx__x__<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>(record);
        }
        else
        {
            // The update passes false for both of its extra flags.
            user._xxxxxx___x___x___x___.__x____x__xxxxx_x______<__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx>(record, false, false);
        }
        return _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__.__xx__xx__x__xx_x_xx_x__(null);
    }

    /// <summary>
    /// Recycles an attachment.
    /// </summary>
    /// <param name="user">The user recycling the attachment.</param>
    /// <param name="attachmentId">The ID of the attachment.</param>
    /// <param name="recycleReferences">Whether to recycle references.</param>
    /// <returns>A response object indicating the result of the operation.</returns>
    public _x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ __xx_x__xxx_x__x__x_xx_x(__x_xx___x____xxx_x_x user, Guid attachmentId, bool recycleReferences)
    {
        ______x_x___xx______xx brain = user._x_x__xxxx_x__x___xxx_xx;
        if (!brain.____xx_x___xx_x__x_x____)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>.___xx_x_xxxx_x__x_x__x__();
        }
        // The attachment is loaded by id from the user's storage, and a null result becomes an
        // error response.
        __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x attachment = user._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>(attachmentId);
        if (attachment == null)
        {
            return _x_xxxxxxxxxx__xxxx__xx
                ._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(
                    new string[]
                    {
                        __x_x___x_______x____("", ";¦\u001BÃ\u0090«BøìC")
                    });
        }
        // The attachment itself is recycled first with the final argument true; references found
        // later are recycled with false.
        _x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ result = _x__x__xxx_xxx__xxx_x_x_(user, attachment, recycleReferences, true);
        // When this check on the result passes, that result is returned at once and no references
        // are touched.
        if (result.___xxxxx___x___xx__xx_x())
        {
            return result;
        }
        // Only the two types tested here look for references. Other types return right after the
        // attachment itself is recycled.
        if (attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x___x____xxx__xxx__x_xx || attachment.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._x__x__x_x__x__x_____)
        {
            ar filter = new ();
            // The filter field is set to the lower-cased location followed by a fixed suffix.
            filter._xx_x_x_x_x_x_xx_x___x__ = attachment.Location.ToLower() + __x_x___x_______x____("á", "d\u0019O\u0002?");
            // Candidates are all items stored under the attachment's SourceId, narrowed by
            // filter.tk. ToList fixes this set before any of them is recycled.
            foreach (__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x reference in Enumerable.Where(user._xxxxxx___x___x___x___._xx_xxxxx__xxxx___x_x(attachment.SourceId), filter.tk).ToList<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>())
            {
                // Each reference is recycled in turn. The first result that passes the check stops
                // the loop, leaving later references unrecycled.
                result = _x__x__xxx_xxx__xxx_x_x_(user, reference, recycleReferences, false);
                if (result.___xxxxx___x___xx__xx_x())
                {
                    return result;
                }
            }
        }
        // Success returns an empty list, unlike the add method, which returns the attachment.
        return _x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__._xxxx__x_x____xxxx_x(new List<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>());
    }
}
