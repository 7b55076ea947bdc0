/*
 * Two methods manage a thought's file attachments, and both return early with a distinct result
 * when a flag on the brain's settings object is off. The first keeps at most one attachment of one
 * fixed type per thought. It clears that attachment when no path is given, keeps it when the path
 * is unchanged, and otherwise removes it and copies the new file to a location the path resolver
 * derives. The second copies or moves an existing attachment to a target path, swaps its Location
 * and Type between paired values, saves it, and records change entries and paired forward/reverse
 * entries on the brain. Unexpected exceptions in each are logged and turned into a failure result,
 * and are rethrown only when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x____xxxx_x_x____xxxx_x;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x;

public partial class ___xxxx_xxxxxxx_x_xxxx_
{
    public __xx_xx_xxx_xx_xxxxxx_x_ _xxxx_xxx__xx_____xxxxxx(__x_xx_x__x_xx_x__x__xx_ brain, Guid thoughtId, string? filePath)
    {
        if (!brain.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
        {
            return __xx_xx_xxx_xx_xxxxxx_x_._x_x__xxx_xxx_xxx_x__xxx();
        }
        // The thought lookup must succeed before any attachment work starts; a failed lookup
        // returns a failure result at once.
        _x_x___x__x__xxxxx___xxx lookup = __xxxx_x_xx_xx__xxx__xxx(brain, thoughtId);
        if (!lookup._xxx__xx__x____x_x_())
        {
            return __xx_xx_xxx_xx_xxxxxx_x_.___xxxx__x____x_x__xxx(_xx_x__xxx_x_x_xx___x._x_x__x__x________x__x_x, _xx_xx_xxxxxx_xxx___x("", ""));
        }
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought = lookup.Thought;
        // Only the first attachment of this one type is used; FirstOrDefault yields null when the
        // thought has none, which the later null checks rely on.
        __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx? existingAttachment = brain.__x_x_______x_xxxx__x_x._xx_xxx_x_x_xx_xxxxx__x(thoughtId).FirstOrDefault((__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment) => attachment.Type == _xx_x___x_xx_x_x__xx_x._x_xx__x_x_x__xx_x____);
        // A null or empty path means "clear": an existing attachment of this type is removed, and
        // success is returned with a null path even when nothing was removed.
        if (string.IsNullOrEmpty(filePath))
        {
            if (existingAttachment != null)
            {
                _xx_xx_x____xxxxxxx_xxxx(brain, existingAttachment, true, true);
            }
            return __xx_xx_xxx_xx_xxxxxx_x_.______x_xx__x_____x__x(null);
        }
        if (!File.Exists(filePath))
        {
            return __xx_xx_xxx_xx_xxxxxx_x_.___xxxx__x____x_x__xxx(_xx_xx_xxxxxx_xxx___x("³\u0095hn2}OB]\u0015R,>q='\u000F\u001E\0U", "2¹V³ú³"));
        }
        FileInfo fileInfo = new FileInfo(filePath);
        _x_x_x_x_x_xx_xx___x__x._x_________x__________x pathResolver = _x_x____x__x_x_xxx_.__xx_x__x_xx_x___xx____x(brain.___xx__x_xxxx____xx_xx);
        // existingPath is null when there is no existing attachment, which skips both the
        // same-path shortcut and the removal below.
        string? existingPath = existingAttachment != null ? pathResolver._xxx___x_x_xxx__xxxxx_x(existingAttachment) : null;
        if (existingPath != null)
        {
            // Re-selecting the file already stored at the resolved location returns success
            // without copying or creating anything.
            if (existingPath == filePath)
            {
                return __xx_xx_xxx_xx_xxxxxx_x_.______x_xx__x_____x__x(existingPath);
            }
            // The old attachment is removed before the new one is added, so the thought never
            // holds two attachments of this type through this method.
            _xx_xx_x____xxxxxxx_xxxx(brain, existingAttachment!, true, true);
        }
        string extension = Path.GetExtension(filePath);
        // The stored name is a fixed constant plus the source file's extension, so a source
        // "photo.png" is stored under that constant with ".png" appended; name and location both
        // get this value.
        string attachmentName = _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____._x_x___x__x_xx__x_x__x + extension;
        __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx newAttachment = new __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx(brain._xx___xx_____xxxx_xxxx_, thoughtId, __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_._x_xx_x__xxx___xx___x_xx, attachmentName, attachmentName, fileInfo.Length, DateTime.UtcNow, _xx_x___x_xx_x_x__xx_x._x_xx__x_x_x__xx_x____, 0.0);
        // The target path is resolved from the new attachment object itself, so it must be built
        // first.
        string targetPath = pathResolver._xxx___x_x_xxx__xxxxx_x(newAttachment);
        // These file steps run outside the try block, so their exceptions go to the caller rather
        // than to the logging handler. File.Copy without the overwrite flag throws if the target
        // file already exists.
        Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
        File.Copy(filePath, targetPath);
        _____x______xxx____xx_xx(brain, newAttachment, true, null, false, "");
        try
        {
            // Saving the thought and the call with its id happen only after the file is in place
            // and the attachment is registered.
            brain.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>(thought, true, false);
            brain.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(thoughtId);
            return __xx_xx_xxx_xx_xxxxxx_x_.______x_xx__x_____x__x(targetPath);
        }
        catch (Exception ex)
        {
            _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("", "\u0001t\u009EAÄrèD\u0001;þrJ") + thought.Id + _xx_xx_xxxxxx_xxx___x("\u0001\u0016", "") + ex + _xx_xx_xxxxxx_xxx___x("M", "0¿Ü\u0096pJ\nù\u0092")));
            if (Debugger.IsAttached)
            {
                throw;
            }
        }
        // Reached only when the try block threw and no debugger is attached; the failure carries a
        // null message list.
        return __xx_xx_xxx_xx_xxxxxx_x_.___xxxx__x____x_x__xxx((List<string>?)null);
    }

    public __x_xx_x_xxx_x_x_x__xx__ __x__xx_x_____xx_x_x_(__x_xx_x__x_xx_x__x__xx_ brain, Guid attachmentId, string previousLocation, string targetPath, __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x mode)
    {
        if (!brain.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
        {
            return __x_xx_x_xxx_x_x_x__xx__._x_x__xxx_xxx_xxx_x__xxx();
        }
        try
        {
            // Retrieving the attachment sits inside the outer try, so an id that cannot be
            // retrieved ends in the generic failure result with the exception message.
            __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment = brain.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachmentId);
            string fileName = Path.GetFileName(targetPath);
            // Copy mode for these two types only copies the file to targetPath and returns the
            // attachment unchanged, with no metadata update or recorded entries.
            if (mode == __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.Copy && (attachment.Type == _xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x || attachment.Type == _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x))
            {
                try
                {
                    _x___x_xxxxxx____xx__x_x._x_xx__x_xx_x_x_xxxxx__(brain.___xx__x_xxxx____xx_xx, attachment, targetPath);
                }
                catch (IOException ex)
                {
                    _xx____xx________xxxx__._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("", "") + ex));
                    return __x_xx_x_xxx_x_x_x__xx__.___xxxx__x____x_x__xxx(_xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("¸w~|h\u000Fk@FD\u0002*;5\u0005\u0003(\u001C\u0010æÇðáýÃáÛØ©¬´", ""), 0, false));
                }
                return __x_xx_x_xxx_x_x_x__xx__._xx_x_xx_____xx__xx_x_(new List<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx> { attachment });
            }
            // Move mode moves the file; the else branch copies the file for Copy mode on the other
            // types and for any other mode value. An IOException in either branch is logged and
            // returned as a failure before any attachment state changes.
            if (mode == __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.Move)
            {
                try
                {
                    brain._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u001F?<0H \u001B\rçÈäãÿÆÄÞß¯¼\u0086¸©\u008B¤\u0087\u008DnnMd|ME", "\u0019\rJÙì"));
                    _x___x_xxxxxx____xx__x_x._xx__xx_xxxxx_____x__xx(brain.___xx__x_xxxx____xx_xx, attachment, targetPath);
                }
                catch (IOException ex)
                {
                    _xx____xx________xxxx__._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("", "") + ex));
                    return __x_xx_x_xxx_x_x_x__xx__.___xxxx__x____x_x__xxx(_xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("", "\u000Bcz¹\u0003\u0006¯"), 0, false));
                }
            }
            else
            {
                try
                {
                    brain._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("\u0011%66N$\u0001\u0005\u0005ÂþåùüÎÀÑÕ¶\u0080¾£±ª\u0099\u0087\u0095dKbvwK", "hd W\u0095I"));
                    _x___x_xxxxxx____xx__x_x._x_xx__x_xx_x_x_xxxxx__(brain.___xx__x_xxxx____xx_xx, attachment, targetPath);
                }
                catch (IOException ex)
                {
                    _xx____xx________xxxx__._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("4\u0018éëëñ¼×Å\u0091ÛÐ¶´ô½\u008B\u0085\u0095×\u009B~nqkV@_Y\u0004e", "") + ex));
                    return __x_xx_x_xxx_x_x_x__xx__.___xxxx__x____x_x__xxx(_xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("M}drV\u0005qV0>\u000845\u000F\u000F\u0015>\u0016êèÙúÛËÕûÑ¦§¶¾", "ýa?ii42\u00ADCäÛ"), 0, false));
                }
            }
            brain.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx.___xx___xxx__xxx___xxx();
            brain.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx___x___x_x__xxxx____x(new _x___xx___x___x_____(attachmentId));
            // This call takes the Update kind before Location and Type change; the matching call
            // at the end takes the same kind after the changes, following the same pairing as the
            // move and trash entries.
            brain.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.Update);
            // The four types form two pairs that swap in both directions. Moving to one member
            // stores only the file name, and moving to the other stores the full targetPath. For
            // example, a targetPath ending in "a.pdf" stores "a.pdf" in the first case and the
            // whole path in the second. Any other type keeps its Location and Type.
            if (attachment.Type == _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x)
            {
                attachment.Location = fileName;
                attachment.Type = _xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x;
            }
            else if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x)
            {
                attachment.Location = targetPath;
                attachment.Type = _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x;
            }
            else if (attachment.Type == _xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x)
            {
                attachment.Location = fileName;
                attachment.Type = _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x;
            }
            else if (attachment.Type == _xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x)
            {
                attachment.Location = targetPath;
                attachment.Type = _xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x;
            }
            // Saved before the change entry so that the entry's new location is the value just
            // stored, and the caller-supplied previousLocation is recorded as the old one.
            brain.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, true, false);
            _xxxxxxxxx_xx_x_x_x_x_xx(brain, attachment, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedLocation, previousLocation, attachment.Location);
            // A rename is recorded only when the target file name differs from the current name;
            // previousName is captured before the overwrite so the entry gets both values, and the
            // attachment is saved a second time.
            if (fileName != attachment.Name)
            {
                string previousName = attachment.Name;
                attachment.Name = fileName;
                brain.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, true, false);
                _xxxxxxxxx_xx_x_x_x_x_xx(brain, attachment, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedName, previousName, attachment.Name);
            }
            // Move records a path-based forward/reverse pair keyed by previousLocation; every
            // other mode records a trash pair keyed by one shared new Guid.
            if (mode == __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.Move)
            {
                brain.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.MoveAttachmentToPath, previousLocation);
                brain.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.RestoreAttachmentFromPath, previousLocation);
            }
            else
            {
                Guid trashId = Guid.NewGuid();
                brain.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.MoveAttachmentToTrash, trashId);
                brain.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.RestoreAttachmentFromTrash, trashId);
            }
            brain.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(attachment, _xxxx_xx__xxx_x_xxx_xxxx.Update);
            // The calls that follow use the attachment's source id and its own id after all state
            // and entries are stored.
            _xxx___xx__x___x_x_x_x_(brain, attachment.SourceId, true);
            brain.___x___x_x_x____x_xx__x.__xx_x______x_xxxxx_xx_x(attachment.SourceId, false);
            brain.___x___x_x_x____x_xx__x.__x___x_xxx____xxx__x(attachment.Id);
            return __x_xx_x_xxx_x_x_x__xx__._xx_x_xx_____xx__xx_x_(new List<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx> { attachment });
        }
        catch (Exception ex)
        {
            _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0012@\n", "íè<V\u0003&åHø½"), ex));
            if (Debugger.IsAttached)
            {
                throw;
            }
            // Without a debugger attached, the caller gets the exception message as the failure
            // text.
            return __x_xx_x_xxx_x_x_x__xx__.___xxxx__x____x_x__xxx(ex.Message);
        }
    }
}
