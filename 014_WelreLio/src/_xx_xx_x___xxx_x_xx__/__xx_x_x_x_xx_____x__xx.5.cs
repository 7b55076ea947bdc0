/*
 * Implements three attachment commands: an in-place rename, a rename that swaps the attachment for
 * a renamed copy, and a position change. Each public command first tests a flag on the context and
 * returns a distinct failure result when it is false. Otherwise it works inside a try whose catch
 * logs the exception with a numeric code, rethrows under an attached debugger, and returns a
 * failure carrying the message. The rename path normalizes the name and, for most types, may fix
 * the extension or hand off to ReplaceWithRenamedCopy. Otherwise it renames storage by type,
 * updates Location and Name, and brackets the save with before/after change records. It then logs
 * history, re-roots child locations for folder types and sends notifications; the position change
 * reuses the save, history and notification steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.__x_x_x___x_xx___x_x_xxx_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx___xxx_xx_x_xx__x.______x_x.__x__x__x___xxxxx_x_x;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        /// <summary>
        /// Rename an attachment by changing its file name
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="attachmentId">Id of Attachment to rename</param>
        /// <param name="newName">New attachment name</param>
        /// <param name="renameFile">If true and the attachment type is a file, the file will be renamed as well</param>
        /// <returns>Command results</returns>
        public __xx____xx__xxxxx_x___xx ___x_xx__xx_____x___xxxx(__x__xxx_x__xxxx___x___x context, Guid attachmentId, string newName, bool renameFile = false)
        {
            // This check runs before any lookup, so nothing is loaded or changed when the flag is
            // false.
            if (!context._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._xx__xx_xxxx__x_xx_xx_();
            }

            // Every failure after the flag check, including the explicit throws further down, ends
            // in the catch at the bottom.
            try
            {
                var c = context.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______
                    <____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(attachmentId);
                if (c == null)
                {
                    return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { _xxx____x___xxxx___xx_xx("nBI%(:4\u0005\t\u001AU\u0012ìþ±þðÓÃÐ", "á³\u008B") });
                }

                // The name is normalized before the equality check, so two inputs that normalize
                // to the stored name count as unchanged.
                newName = __xxx___x__xx____x_xx___._x____x_xxxxxxxx_xx_x_xx(newName);
                // An unchanged name returns a failure result without touching storage, history or
                // notifications.
                if (newName == c.Name)
                {
                    return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[]
                    {
                        _xxx____x___xxxx___xx_xx("¢\u0092\u0097g)yd>PBPR &(39", "³\u0011KÜ©TZº&\u0007Âv%z")
                    });
                }

                // Extension handling and the optional file rename apply to every type except this
                // one.
                if (c.Type != ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____xxxxxx___x_x_x_xxxx)
                {
                    string ext = Path.GetExtension(c.Name);
                    // The extension is only forced when the new name's length equals this field.
                    // For example, with an old name of "a.pdf" and a new name of "report.txt", the
                    // last four characters are cut and ".pdf" is appended, giving "report.pdf".
                    if (newName.Length == _xx_x____x__xxxx___xx_x)
                    {
                        if (Path.GetExtension(c.Name) != Path.GetExtension(newName))
                        {
                            // The old extension's length is cut from the end of the new name, so
                            // the result keeps the old extension.
                            newName = newName.Substring(0, newName.Length - ext.Length) + ext;
                        }
                    }

                    // With renameFile set, the whole command is delegated and its result returned
                    // as is. The in-place update below, including folder re-rooting, is skipped.
                    if (renameFile)
                    {
                        return ReplaceWithRenamedCopy(context, c, newName);
                    }
                }

                // Only this storage step sits in the inner try, so an IOException here returns a
                // failure before any change is recorded or saved.
                try
                {
                    // Each pair of types maps to one of two storage helpers. A type matching no
                    // branch skips the storage step but is still renamed in the record below.
                    if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._x____x___xx__xx_xxx_xx || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._xx___x_x__x_x____xxx___)
                    {
                        __xxx____xxx___xxx__x_xx.____xxxxx__xxx_x_xxx(context._xx____x__x_xx_x_xx_, c, newName);
                    }

                    else if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____x_xx__xxx_xx_x_xx_xx || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._x__xx_x__xx_xx_xxxxxxx_)
                    {
                        __xxx____xxx___xxx__x_xx._xxxx_x_x_xxxx_xxxx_x__(context._xx____x__x_xx_x_xx_, c, newName);
                    }

                    else if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__x___xx__xxx_____x__x_x)
                    {
                        __xxx____xxx___xxx__x_xx.____xxxxx__xxx_x_xxx(context._xx____x__x_xx_x_xx_, c, newName);
                    }

                    else if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__xx____xx____xx_x___x__)
                    {
                        __xxx____xxx___xxx__x_xx._xxxx_x_x_xxxx_xxxx_x__(context._xx____x__x_xx_x_xx_, c, newName);
                    }
                }

                catch (IOException)
                {
                    return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[]
                    {
                        ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("²·¯\u0087¦ÐÍ", "\u001AþQþ\u001C¥¬P"), 0, false)
                    });
                }

                // This call and the change recording that follows run only after the storage step
                // succeeded.
                context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("¡\u0095ge?KzRl@O#*8:;\u000B\u0018=\u001Bìí", "d\u0084¹RQª:Ç/\u008F"));

                // The collection is cleared first, then given one new entry built from the
                // attachment Id.
                context._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx._xx_x_x_xxx_xx__xxxxxx_x();
                context._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__x_xxxx_x_x____xxxx_xx_(new _xx_xxx___xxxxx_xxxx_xxx(c.Id));
                // This is the before-change record; it is paired with the Update call after the
                // save so both states of the attachment are captured.
                context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                // The old location is kept so that child attachments of folder types can be
                // re-rooted after the rename.
                var oldLocation = c.Location;

                if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._x____x___xx__xx_xxx_xx || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____x_xx__xxx_xx_x_xx_xx)
                {
                    // For these types the location is simply the name, so it is replaced outright.
                    c.Location = newName;
                }

                else if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._xx___x_x__x_x____xxx___ || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._x__xx_x__xx_xx_xxxxxxx_)
                {
                    // When this flag is set these types cannot be renamed here. The throw reaches
                    // the outer catch, which logs and returns a failure.
                    if (__xxx____xxx___xxx__x_xx._xxxxxx_x_x_x____xx___x_)
                    {
                        throw new Exception(_xxx____x___xxxx___xx_xx("¥ðò\u0093à¢×³ÐãÜÈ", "*1PxÝàÍè"));
                    }

                    string currentPath = _xxx_xx__x_xx__x_____x_._x_xxx___xxxxx_____xxxx_(context._xx____x__x_xx_x_xx_)._x_xx_xxx__xxxx__x_x_xx(c);
                    // The new name replaces the file part of the resolved path. For example,
                    // "/store/src/a.png" with "b.png" gives "/store/src/b.png".
                    c.Location = Path.Combine(Path.GetDirectoryName(currentPath), newName);
                }

                else if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__x___xx__xxx_____x__x_x || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__xx____xx____xx_x___x__)
                {
                    // Only the last segment of the stored location changes. For example,
                    // "docs/old" with "new" becomes "docs/new".
                    c.Location = Path.Combine(Path.GetDirectoryName(c.Location), newName);

                    // On Windows, Path.Combine and GetDirectoryName produce backslashes, so they
                    // are turned back into forward slashes; "docs\new" becomes "docs/new".
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        c.Location = c.Location.Replace('\\', '/');
                    }
                }

                // The previous name is kept for the history entry logged after the save.
                var name = c.Name;
                c.Name = newName;
                if (c.Type != ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____xxxxxx___x_x_x_xxxx)
                {
                    string path;

                    // With the flag set, the path is resolved through the same lookup used for the
                    // current path; otherwise the stored Location is used.
                    if (__xxx____xxx___xxx__x_xx._xxxxxx_x_x_x____xx___x_)
                    {
                        path = _xxx_xx__x_xx__x_____x_._x_xxx___xxxxx_____xxxx_(context._xx____x__x_xx_x_xx_)
                                    ._x_xx_xxx__xxxx__x_x_xx(c);
                    }

                    else
                    {
                        path = c.Location;
                    }


                    // Move and restore records carry the same path and are recorded before and
                    // after the save respectively.
                    context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.MoveAttachmentToPath, path);

                    context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.RestoreAttachmentFromPath, path);
                }

                // This is the single save of the renamed attachment; the record changes above all
                // happen before it.
                context.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, true, false);

                //send history log
                __xxxx_xxx____x__x_x__xx(context, (____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)c, ____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedName, name, c.Name);

                // This is the after-change record that matches the Update record taken before the
                // location and name were changed.
                context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);


                // The existing comment's folder handling applies only to these two types. It
                // relies on oldLocation captured before Location was overwritten.
                if (c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____x_xx__xxx_xx_x_xx_xx || c.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__xx____xx____xx_x___x__)
                {
                    //this is a folder, so any attachments in this folder path must reflect the new folder structure
                    var e = ___xxxxxx__x_xx_____x_xx(context._xx____x__x_xx_x_xx_, c.SourceId, c.SourceType);
                    // If the fetched result signals failure, the throw aborts the command after
                    // the attachment itself has already been saved.
                    if (e.__xxxxxxxxx____xx_x__xxx)
                    {
                        throw new Exception(_xxx____x___xxxx___xx_xx("hTU//5x+\tM\u0013\u001Eö©ñãêÄÏÛ×¤¦»¥ý\u0093\u0083\u009B\u0095d(nbiAFBM)))u(\u000CJ\u0004\u0008\u001Bçùñ»ÁÆÞÃß¬¢¶¾Á\u0089\u009B\u0082\u009Cfd~\u007FO\\\\", "ðN\u0086hb["));
                    }

                    // Which attachments are re-rooted is decided by the filter method. Each one
                    // gets its own before record, save and after record.
                    foreach (var att in e.Data.Attachments.Where(_x______xxx__x_x_x___xx))
                    {
                        context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(att, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                        // The part of the child location after the old prefix length is appended
                        // to the new location. For example, old "docs/a", child "docs/a/x.txt" and
                        // new "docs/b" give "docs/b/x.txt".
                        att.Location = c.Location + att.Location.Substring(oldLocation.Length);
                        context.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(att, true, false);
                        context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(att, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                    }

                }

                // This extra refresh of the source runs only for one source type.
                if (c.SourceType == ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__xxx___xxx_x_xx_x__x__)
                {
                    _xxx__x_xxxxx_x_x__x_x_x(context, c.SourceId, true);
                }

                // Notifications go out after all saves, first for the source and then for the
                // attachment Id.
                context.__xx_x_x_x_x_xxx__x__x._xx_xxx_xx___xxx_x_x___x(new Guid?(c.SourceId), false);
                context.__xx_x_x_x_x_xxx__x__x.____x_xx____x_xx___xx(new[] { c.Id });

                // On success the result holds the same attachment instance, now carrying the new
                // name and location.
                return __xx____xx__xxxxx_x___xx._x_xx__________xx______(new List<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>() { c });
            }

            catch (Exception ex)
            {
                // The exception is logged with code 4010 before deciding whether to rethrow.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("ªè¢", "X¤\u0097=gò\u0005"), ex), 4010);
                if (Debugger.IsAttached)
                {
                    // With a debugger attached the exception propagates instead of being turned
                    // into a result.
                    throw;
                }

                // Without a debugger, the exception message becomes the failure result's only
                // message.
                return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Replace an attachment by a copy with the new name and remove the original
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="attachment">Attachment to replace</param>
        /// <param name="newName">New attachment name</param>
        /// <returns>Command results</returns>
        private __xx____xx__xxxxx_x___xx ReplaceWithRenamedCopy(__x__xxx_x__xxxx___x___x context, ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ attachment, string newName)
        {
            try
            {
                // The copy replaces the original instead of renaming it: the new record is added
                // first and the old one removed second.
                context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("", "ÒùlêÚáö\u008Af@"));
                // The collection is cleared before the copy is created, as in the in-place rename.
                context._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx._xx_x_x_xxx_xx__xxxxxx_x();

                // The copy takes the new name for both name arguments and keeps the source, data
                // length, type and position of the original, with the current time as its date.
                var copy = new ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____(context._x_xx_x___x_xx__xx_x_x_x, attachment.SourceId, attachment.SourceType, newName, newName, attachment.DataLength, new DateTime?(DateTime.Now), attachment.Type, attachment.Position);
                // The helper receives both the new copy and the original before the copy is added.
                __xxx____xxx___xxx__x_xx.__xx___xxx_xx__x___x_x(context._xx____x__x_xx_x_xx_, copy, attachment);

                // Adding the copy must succeed before anything is removed, so a failure here
                // leaves the original in place and reaches the catch.
                if (!__xx___x_xx__x__x_x_xx__(context, copy, true, null, true, "").___x__x____x__x_xxx_x___())
                {
                    throw new Exception(_xxx____x___xxxx___xx_xx("", ""));
                }

                // The original is removed only after the copy was added. If removal fails, the
                // catch returns a failure while the copy stays added.
                if (!_xx_x_xxxx_xx__x__x____(context, attachment.Id, true).___x__x____x__x_xxx_x___())
                {
                    throw new Exception(_xxx____x___xxxx___xx_xx("\u0088´µ\u008F\u008F\u0095Øth.gyNEG]\u001F $8>", "d\u000FL\u000F·"));
                }

                // The result holds the copy, not the original, since the original no longer
                // exists.
                return __xx____xx__xxxxx_x___xx._x_xx__________xx______(new List<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>() { copy });
            }

            catch (Exception ex)
            {
                // The exception is logged with code 4040, then handled like the rename's catch.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("Ï\u008B¿", ""), ex), 4040);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { ex.Message });
            }
        }


        /// <summary>
        /// Update an Attachment Position
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="attachmentId">Attachment ID</param>
        /// <param name="position">New position</param>
        /// <returns>Command results</returns>
        public __xx____xx__xxxxx_x___xx __xx___x_xxxx___x_xx_xxx(__x__xxx_x__xxxx___x___x context, Guid attachmentId, double position)
        {
            if (!context._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._xx__xx_xxxx__x_xx_xx_();
            }

            try
            {

                var c = context.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______
                    <____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(attachmentId);
                // The old position is captured as text before being overwritten, for the
                // comparison and the history entry below.
                string oldPosition = c.Position.ToString();
                c.Position = position;

                // The new position is saved in every case; only the follow-up steps depend on the
                // check below.
                context.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, true, false);

                // History, change records and notifications run only when the old position's text
                // differs from this fixed value.
                if (oldPosition != _xxx____x___xxxx___xx_xx("\u0012", ""))
                {
                    // The history entry records the old and new positions as text.
                    __xxxx_xxx____x__x_x__xx(context, (____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)c, ____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedPosition, oldPosition, c.Position.ToString());

                    context._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("Òàñó\u008DùÔÌþ²¹µ¸\u008A\u0084\u0095\u0099\u008AVbgrV@_Y", "\u0015º\u0017\u00A0"));

                    // The collection is cleared, then given one entry built from the attachment
                    // Id, as in the rename path.
                    context._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx._xx_x_x_xxx_xx__xxxxxx_x();
                    context._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__x_xxxx_x_x____xxxx_xx_(new _xx_xxx___xxxxx_xxxx_xxx(c.Id));

                    // Before and after Update records are issued back to back here, after the save
                    // has already happened.
                    context._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                    context._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>(c, ____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                    // Unlike the rename path, this source refresh runs for every source type.
                    _xxx__x_xxxxx_x_x__x_x_x(context, c.SourceId, true);

                    // A source-level notification is sent first, then the same source and
                    // attachment notifications as in the rename.
                    context.__xx_x_x_x_x_xxx__x__x._x______x__x__xx_xxx__(new[] { c.SourceId });
                    context.__xx_x_x_x_x_xxx__x__x._xx_xxx_xx___xxx_x_x___x(new Guid?(c.SourceId), false);
                    context.__xx_x_x_x_x_xxx__x__x.____x_xx____x_xx___xx(new[] { c.Id });
                }

                // The result holds the attachment with its new position, whether or not the
                // follow-up steps ran.
                return __xx____xx__xxxxx_x___xx._x_xx__________xx______(new List<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>() { c });
            }

            catch (Exception ex)
            {
                // The exception is logged with code 4083, then rethrown under a debugger or
                // returned as a failure message.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("\u001C^\u0008", "ãÄ±\r²\u0081\u008A³#"), ex), 4083);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return __x___xx_x_xx___x___x_x_<__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { ex.Message });
            }
        }
    }
}
