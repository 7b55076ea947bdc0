/*
 * Attaches a batch of attachments to target paths and renames a single attachment, both through
 * the shared core object. Both public methods return early with a generic result when the session
 * flag on the core is false. The batch method resolves each target path, either as given or under
 * a folder per SourceId, and hands the work to a per-item helper, collecting errors without
 * stopping the loop. The rename method normalises the new name and renames the stored file or
 * folder by attachment type. It then rewrites Location and Name, persists the attachment, raises a
 * name-change notification and rebases the Location of linked attachments onto the new path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        public __x_xx_x_xxx_x_x_x__xx__ _xxx_xxx__x_x____x__x_(__x_xx_x__x_xx_x__x__xx_ core, List<Guid> attachmentIds, Dictionary<Guid, string> targetPaths, Dictionary<Guid, string> sourceLocations, _x__x_xxx_xx__x__xxxxx_x attachMode, bool absoluteTargetPaths, Action<int> onProgress)
        {
            // When the session flag is false nothing is attached and the generic result from the
            // helper type is returned as is.
            _xxx____xx_____xx___x_ session = core.___xx__x_xxxx____xx_xx;
            if (!session.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>._x_x__xxx_xxx_xxx_x__xxx();
            }

            // A message is sent to the core in every case except Copy mode with absolute target
            // paths; the default mode value chooses one message and any other mode chooses the
            // other.
            if (!(attachMode == _x__x_xxx_xx__x__xxxxx_x.Copy & absoluteTargetPaths))
            {
                if (attachMode == default(_x__x_xxx_xx__x__xxxxx_x))
                {
                    core._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("!\u0015ææ¾ÚñÓÉòÎµ©¬¾°\u0081\u0085\u0086\u008AHf{y_VJ[W", "\u0086W¹Ü\u0019®Õ×í²ðÂ¶"), Array.Empty<string>());
                }
                else
                {
                    core._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("þÜÝ¯é\u008Dº¬\u009A«\u0085\u008CadfxyM^BqQ2\"\u0016)\u0003\0\u001E", ""), Array.Empty<string>());
                }
            }

            // Errors from every item are gathered into this one result, so a failing attachment
            // does not stop the rest of the batch.
            __x_xx_x_xxx_x_x_x__xx__ result = new __x_xx_x_xxx_x_x_x__xx__();
            int attachedCount = 0;

            foreach (Guid attachmentId in attachmentIds)
            {
                try
                {
                    _x_x_xxx_xxx___x____xxxx attachment = core.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_x_x_xxx_xxx___x____xxxx>(attachmentId);

                    string targetPath;
                    if (absoluteTargetPaths)
                    {
                        // The dictionary indexers throw KeyNotFoundException when an id is missing
                        // from targetPaths or sourceLocations; the catch below records that as an
                        // error for this id.
                        targetPath = targetPaths[attachmentId];
                    }
                    else
                    {
                        // A relative target is placed inside a folder derived from the
                        // attachment's SourceId, and the folder is created first so the per-item
                        // helper has a directory to write into.
                        string folder = _x_x____x__x_x_xxx_.__xx_x__x_xx_x___xx____x(core.___xx__x_xxxx____xx_xx)._xxx________x_xxx_x(attachment.SourceId);
                        Directory.CreateDirectory(folder);
                        targetPath = Path.Combine(folder, targetPaths[attachmentId]);
                    }

                    // The per-item helper does the actual attach; only its errors are copied into
                    // the batch result when its check passes.
                    __x_xx_x_xxx_x_x_x__xx__ attachResult = __x__xx_x_____xx_x_x_(core, attachmentId, sourceLocations[attachmentId], targetPath, attachMode);
                    if (attachResult.__x_xx_x___xxx_xxx_xxxx())
                    {
                        result.Errors.AddRange(attachResult.Errors);
                    }
                }

                catch (Exception ex)
                {
                    // The exception is logged with code 3862 and rethrown only while a debugger is
                    // attached; otherwise its message becomes an error entry and the loop moves to
                    // the next id.
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0093ß\u008B", "8öOjÚ\u008Dá\"+"), new object[] { ex }), 3862);
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    result.Errors.AddRange(_xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[] { ex.Message }).Errors);
                }

                // When the check on the accumulated result passes, the counter rises and
                // onProgress receives the running count; a null callback is skipped.
                if (result._xxx__xx__x____x_x_())
                {
                    attachedCount++;
                    if (onProgress != null) onProgress(attachedCount);
                }
            }

            return result;
        }
        
        public __x_xx_x_xxx_x_x_x__xx__ _x__xx_x_x_xxxx_xx_x_xx_(__x_xx_x__x_xx_x__x__xx_ core, Guid attachmentId, string newName, bool renameOnly = false)
        {
            // With the session flag off the rename is refused with the same generic result the
            // batch method uses.
            if (!core.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>._x_x__xxx_xxx_xxx_x__xxx();
            }

            try
            {
                _x_x_xxx_xxx___x____xxxx attachment = core.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_x_x_xxx_xxx___x____xxxx>(attachmentId);

                if (attachment == null)
                {
                    return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("\0<;7>\u000C\u0006\u0017\u0017ô§àúè\u0083ÌÞÍÑ¢", "*\u0007°_^mm\u0010G9\nsx\u0006R") });
                }

                // The name is normalised before the comparison below, so a name that differs only
                // in what the normaliser changes counts as the old name; the comparison itself is
                // ordinal and case-sensitive.
                newName = _____x_xx___x_xx__xxx_xx._x__xxxx_____x__x____xx_(newName);

                if (newName == attachment.Name)
                {
                    return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[] { Info_NewNameSameAsOld });
                }

                // Extension handling and the renameOnly shortcut apply to every type except this
                // one, so renameOnly is ignored for that type.
                if (attachment.Type != _xx_x___x_xx_x_x__xx_x.___xx_x_x____x__xx___xx)
                {
                    string extension = Path.GetExtension(attachment.Name);
                    // When the new name has the length given by the class constant and its
                    // extension differs, the old extension is put back: with an old extension
                    // ".txt", the last four characters of newName are replaced by ".txt".
                    if (newName.Length == ___xxxx_xxxxxxx_x_xxxx_._______xx_xx___xx_xxxxxx &&
                        Path.GetExtension(attachment.Name) != Path.GetExtension(newName))
                    {
                        newName = newName.Substring(0,
                                newName.Length - extension.Length)
                            + extension;
                    }

                    if (renameOnly)
                    {
                        return _xxxx_x_xxx___x__xxx_x_x(core, attachment, newName);
                    }
                }

                // The file-system rename is chosen by attachment type; an IOException here returns
                // a rename error before any attachment field or record has been touched.
                try
                {
                    if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x ||
                        attachment.Type == _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x)
                    {
                        _x___x_xxxxxx____xx__x_x.__x___xx__xx_xxx_xxxxxxx(core.___xx__x_xxxx____xx_xx, attachment, newName);
                    }
                    else if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x ||
                             attachment.Type ==
                             _xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x)
                    {
                        _x___x_xxxxxx____xx__x_x._x__x___xx_______xxx(core.___xx__x_xxxx____xx_xx, attachment, newName);
                    }
                    else if (attachment.Type ==
                             _xx_x___x_xx_x_x__xx_x._xxxx___xx____xxx__x___x)
                    {
                        _x___x_xxxxxx____xx__x_x.__x___xx__xx_xxx_xxxxxxx(core.___xx__x_xxxx____xx_xx, attachment, newName);
                    }
                    else if (attachment.Type ==
                             _xx_x___x_xx_x_x__xx_x._xxx____xx_x_xxxx__xxx_x)
                    {
                        _x___x_xxxxxx____xx__x_x._x__x___xx_______xxx(core.___xx__x_xxxx____xx_xx, attachment, newName);
                    }
                }
                catch (IOException)
                {
                    return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[] { _xxx__x__x__x_x_xx_x_x__.GetText(Error_FailedToRename, 0, false) });
                }

                core._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("pBWUo\u001B*\"\u001C\u0010\u001F\u0013\u001AèêëûèíËÜÝ", "\u00A0*\u0001Y\u0012ÊÛ]^ræ"), Array.Empty<string>());

                // The paired call with Update is made before Location and Name change and its
                // counterpart further down after they change, so both sides see the attachment
                // state around the edit.
                core.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.___xx___xxx__xxx___xxx();
                core.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx___x___x_x__xxxx____x(new _x____xxxx_x_x____xxxx_x._x___xx___x___x_____(attachment.Id));
                core.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<_x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                // The old Location is kept so that linked attachments whose paths start with it
                // can be rebased after the rename.
                string oldLocation = attachment.Location;

                if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x ||
                    attachment.Type == _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x)
                {
                    attachment.Location = newName;
                }
                else if (attachment.Type == _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x ||
                         attachment.Type == _xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x)
                {
                    // For these two types a set static flag raises an exception here, which the
                    // outer catch turns into an error result; the file rename above has already
                    // run by then.
                    if (_x___x_xxxxxx____xx__x_x.__xx___xx_x_xx_______x_)
                    {
                        throw new Exception(_xx_xx_xxxxxx_xxx___x("\u009C¨Ã\u0083\u0082Ønhz5lLYBQ]*(t/\rI\u0002\u0012\u0010äáöºÀÆ\u008FÓÅ°®\u00A0·\u0081\u008BÎ\u0094\u0088pjqqMB@AOc=8,7F\u0019\u001C\u001E¢ëüøü\u0085ßÇÕ³\u00ADá", "@8\u009CÀªg\u0097)ì"));
                    }

                    // The new Location is the directory of the path computed for the attachment,
                    // joined with the new name.
                    string parentPath = _x_x____x__x_x_xxx_.__xx_x__x_xx_x___xx____x(core.___xx__x_xxxx____xx_xx)
                        ._xxx___x_x_xxx__xxxxx_x(attachment);
                    attachment.Location = Path.Combine(Path.GetDirectoryName(parentPath), newName);
                }
                else if (attachment.Type ==
                         _xx_x___x_xx_x_x__xx_x._xxxx___xx____xxx__x___x ||
                         attachment.Type ==
                         _xx_x___x_xx_x_x__xx_x._xxx____xx_x_xxxx__xxx_x)
                {
                    attachment.Location = Path.Combine(
                        Path.GetDirectoryName(attachment.Location), newName);
                    // Path.Combine uses backslashes on Windows, so they are turned into forward
                    // slashes to keep these Locations in one separator style.
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        attachment.Location = attachment.Location.Replace('\\', '/');
                    }
                }

                string oldName = attachment.Name;
                attachment.Name = newName;

                // The storage path passed with the move and restore values comes from the computed
                // path when the static flag is set and from Location otherwise.
                if (attachment.Type != _xx_x___x_xx_x_x__xx_x.___xx_x_x____x__xx___xx)
                {
                    string storagePath;
                    if (_x___x_xxxxxx____xx__x_x.__xx___xx_x_xx_______x_)
                    {
                        storagePath = _x_x____x__x_x_xxx_.__xx_x__x_xx_x___xx____x(core.___xx__x_xxxx____xx_xx)
                            ._xxx___x_x_xxx__xxxxx_x(attachment);
                    }
                    else
                    {
                        storagePath = attachment.Location;
                    }

                    core.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<_x_x_xxx_xxx___x____xxxx>
                        (attachment, _xxxx_xx__xxx_x_xxx_xxxx.MoveAttachmentToPath, storagePath);
                    core.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<_x_x_xxx_xxx___x____xxxx>
                        (attachment, _xxxx_xx__xxx_x_xxx_xxxx.RestoreAttachmentFromPath, storagePath);
                }

                // The renamed attachment is saved before the notification and the closing Update
                // call.
                core.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<_x_x_xxx_xxx___x____xxxx>(attachment, true, false);

                // The notification carries both the old and the new name so listeners can tell
                // what changed.
                _xxxxxxxxx_xx_x_x_x_x_xx(core, 
                    (__xx_xx_______x___xxx___)attachment,
                    _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedName, 
                    oldName, 
                    attachment.Name);

                core.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<_x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x ||
                    attachment.Type ==
                    _xx_x___x_xx_x_x__xx_x._xxx____xx_x_xxxx__xxx_x)
                {
                    // For these two types the attachments of the same source are loaded; when the
                    // flag on that result is set, an exception is thrown and caught by the outer
                    // handler.
                    __x_xx_x_xxx_x_x_x__xx__ sourceResult = _x_____x__x_x____xxxxxx_(core.___xx__x_xxxx____xx_xx,
                        attachment.SourceId, attachment.SourceType);

                    if (sourceResult._x__x_xx__x__xxxx__xxxxx)
                    {
                        throw new Exception(_xx_xx_xxxxxx_xxx___x("òÚ«¥µ³þ\u0091\u0083Ó\u009Dg}0vjQMPR,-!\".D\u001C\u001A\u0010ìâ®ôè×ÏÜÈË¯£³û\u0096\u0086Ð\u0082\u008Ebl`~\u0002J_YJ$%=?\u0005H\u000E\u0002\tåèúôÅÉÚÆ", "PÓ§èl\u0015N\u0084"));
                    }

                    // Linked attachments are picked by comparing the transformed value of their
                    // property chain with the transformed new Name; the null-conditional keeps
                    // attachments without that property from throwing.
                    foreach (_x_x_xxx_xxx___x____xxxx linked in sourceResult.Data.Attachments.Where(a =>
                        a.__x___xxx_x____x_xx___xx?.__x_xx__x_x_____x__x_xx.__x_x_x__xx_xx_xx__xx() ==
                        attachment.Name.__x_x_x__xx_xx_xx__xx()))
                    {
                        core.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<_x_x_xxx_xxx___x____xxxx>(linked, _xxxx_xx__xxx_x_xxx_xxxx.Update);

                        // The linked Location keeps its tail after the old prefix: old "docs/a",
                        // new "docs/b" and linked "docs/a/img.png" give "docs/b/img.png".
                        linked.Location = attachment.Location +
                                                   linked.Location.Substring(oldLocation.Length);
                        
                        core.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<_x_x_xxx_xxx___x____xxxx>(linked, true, false);

                        core.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<_x_x_xxx_xxx___x____xxxx>(linked, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    }
                }

                // Only attachments whose SourceType equals this value trigger the extra call on
                // their source.
                if (attachment.SourceType == _x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_._x_xx_x__xxx___xx___x_xx)
                {
                    _xxx___xx__x___x_x_x_x_(core, attachment.SourceId, true);
                }

                core.___x___x_x_x____x_xx__x.__xx_x______x_xxxxx_xx_x(attachment.SourceId, false);
                core.___x___x_x_x____x_xx__x.__x___x_xxx____xxx__x(new Guid[] { attachment.Id });

                // Success returns a result wrapping a list that holds only the renamed attachment.
                return __x_xx_x_xxx_x_x_x__xx__._xx_x_xx_____xx__xx_x_(new List<_x_x_xxx_xxx___x____xxxx>() { attachment });
            }
            catch (Exception ex)
            {
                // Same handling as the batch loop, with log code 4003: rethrow under a debugger,
                // otherwise the exception message becomes the returned error.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0006´ö", ""), new object[] { ex }), 4003);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return _xxx__xxx___xxxxxx__x__<__x_xx_x_xxx_x_x_x__xx__>.___xxxx__x____x_x__xxx(new string[] { ex.Message });
            }
        }
    }
}
