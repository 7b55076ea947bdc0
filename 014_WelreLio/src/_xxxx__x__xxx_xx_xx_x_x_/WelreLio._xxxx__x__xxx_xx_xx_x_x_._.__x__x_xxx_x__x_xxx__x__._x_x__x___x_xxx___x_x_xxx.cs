/*
 * Two attachment operations on a brain, each returning an empty success without doing anything
 * while a flag on the brain's settings object is false. The first gives a thought a single
 * attachment of one fixed type from a file on disk. It removes any earlier such attachment, copies
 * the file into the media folder under a generated name, registers the attachment, then saves the
 * thought and calls the brain's change method with its id. The second copies, moves or otherwise
 * relocates the file behind an existing attachment, flips its type and location, saves it, and
 * records entries on the brain. Failures are logged and returned as error responses, and are
 * rethrown only when a debugger is attached.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___ {
        /// <summary>
        /// Returns the absolute path of the thought's attachment after the change, or null when
        /// filePath is empty and the attachment was cleared.
        /// </summary>
        public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx _xx__xxx__x____xx_x__x_x(__xx____xxx___x_x__x_x_ brain, System.Guid thoughtId, string filePath) {
            // With the flag off, no file is read or copied and the response carries no value.
            if (!brain.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
            {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx>.CreateSuccessResponse();
            }

            // The thought must resolve before any attachment is touched; if it doesn't, the
            // existing attachment stays as it is.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xxx_____x_x__xx___xx_x_ thoughtResult = _xxxxx__x_x_xx__x_x_x_x(brain, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx>.CreateErrorResponse(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx_x__xx___x_x_x_xx_.__xxx____xx_x_xx_x_x___, ___x___x____xxx_xxxxx__x("", "GÔ{XñËjâ¹"));
            }

            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = thoughtResult.Thought;
            // Only the first attachment of this type is taken, so any further attachments of the
            // same type on the thought are left alone.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ existingAttachment = brain.__x_x_xx__xxxxx_____xx_x._xxx___x_xx_xxx____x_x_x(thoughtId).FirstOrDefault(att => att.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__);

            // An empty or null path means clear: any existing attachment of this type is removed,
            // and success is returned with a null path. With no existing one, nothing changes.
            if (string.IsNullOrEmpty(filePath))
            {
                if (existingAttachment != null)
                {
                    _x_xxxx__x___x_x__xx_xx(brain, existingAttachment, true, true);
                }

                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx._xx_xxxx_xxx_x___xxx_xx_(null);
            }
            // This check comes before any removal, so a wrong path leaves the current attachment
            // in place.
            if (!System.IO.File.Exists(filePath))
            {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx>.CreateErrorResponse(new string[]{___x___x____xxx_xxxxx__x("H|pF\nUWZ5m:4\u0016I\u0015\u000F\u0017öø½", "")});
            }
            System.IO.FileInfo file = new System.IO.FileInfo(filePath);
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.___x__xx_x_x___x__x__xx mediaPathResolver = __x__x_xxx_x__x_xxx__x__._______xx__x__xxxx_x(brain.___xxxx__xx___xx_____x_x);

            string thisAttachmentAbsolutePath = (existingAttachment != null) ? mediaPathResolver.__xx_xxxxx__xxxx________(existingAttachment) : null;
            if (thisAttachmentAbsolutePath != null)
            {
                // The == comparison is an exact ordinal string match. The same file given with
                // different casing or as a relative path counts as a new file, so the old
                // attachment is removed and the file is copied again.
                if (thisAttachmentAbsolutePath == filePath)
                {
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx._xx_xxxx_xxx_x___xxx_xx_(thisAttachmentAbsolutePath);
                }

                // The old attachment is removed before the new copy is made, so from here on it is
                // gone whatever happens next.
                _x_xxxx__x___x_x__xx_xx(brain, existingAttachment, true, true);
            }

            string ext = System.IO.Path.GetExtension(filePath);
            // The stored name is a fixed prefix plus the source's extension. "photo.JPG" gives
            // prefix + ".JPG"; a source with no extension gives the bare prefix, because
            // GetExtension returns "" for it.
            string fileName = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x___xx__x_x____x_xxxxx + ext;
            // The generated name serves as both name and location, the size is the source length
            // in bytes, and the timestamp is UTC.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ attachment = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______(brain.__xx_x____xxxxx_xxx_x__, thoughtId, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx, fileName, fileName, file.Length, System.DateTime.UtcNow, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__, 0.0);
            string absolutePath = mediaPathResolver.__xx_xxxxx__xxxx________(attachment);
            // The target folder may not exist yet. CreateDirectory does nothing when it already
            // does.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(absolutePath));

            // The two-argument File.Copy does not overwrite: it throws IOException if the
            // destination exists. Being outside the try, that exception leaves this method.
            System.IO.File.Copy(filePath, absolutePath);
            // The attachment is registered before the thought is saved, so the save and the notice
            // below see it.
            _x__xx___xxx___x__x_x___(brain, attachment, true, null, false, "");

            try
            {
                // The thought is saved first, then the brain is called with its id. The copied
                // file's absolute path is returned only if both succeed.
                brain.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(thought, true, true, false);
                brain._xx_xxx__xx_x____xx_xxx_._xx_x_xx___x___xx____xx(new System.Guid[]{thoughtId});

                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx._xx_xxxx_xxx_x___xxx_xx_(absolutePath);
            } catch (Exception e) {
                // The log text joins the thought id and the full exception under code 3713.
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("ÍýäòÖ\u008BÝÚ£²¼§¹\u0087Ê\u0086\u0090ikk5}W^TUO2$:<B\u001D\u001FW\ràø³þØÆÎÛÔ§ë¥¸\u008C\u008B\u009E\u0094\u008Cay2\u007FOU\u000EaT,?60+\\M", "Ú&ó\u0093\u00834pYêË«+¶") + string.Format("{0}", (object)thought.Id) + ___x___x____xxx_xxxxx__x("úû", "%\u0005èÁlÏb") + string.Format("{0}", (object)e) + ___x___x____xxx_xxxxx__x("W", ""), Array.Empty<object>()), 3713);
                // Without a debugger, execution falls through to the error response below.
                if (Debugger.IsAttached) throw;
            }

            // This error carries no message list.
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x__xxx___x_xxxx__x_xxx>.CreateErrorResponse((System.Collections.Generic.List<string>)null);
        }

        /// <summary>
        /// operation selects the file action. previousLocation is the caller's earlier location and
        /// is used in the recorded entries; newPath is where the file ends up.
        /// </summary>
        public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ __xx___xxxxx____xx__x__(__xx____xxx___x_x__x_x_ brain, System.Guid attachmentId, string previousLocation, string newPath, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x operation) {
            // The flag gate works as in the method above.
            if (!brain.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_) {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__>.CreateSuccessResponse();
            }
            try {
                // If this lookup yields null, the first access to Type throws, and the outer catch
                // turns that into an error response with its message.
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ attachment = brain.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachmentId);
                // This holds the file-name part of newPath, for example "D:\docs\report.pdf" gives
                // "report.pdf". It becomes the location for some types and the attachment's name
                // below.
                string oldFilename = System.IO.Path.GetFileName(newPath);
                if (operation == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x.Copy)
                {
                    // A Copy of these two types only copies the file and returns the unchanged
                    // attachment, with no saves or records. A Copy of any other type is not Move,
                    // so it reaches the else branch.
                    if (attachment.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || attachment.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_) {
                        try {
                            __xxxxxx___x___xxx__._xx__x_xxx__x_x__xx__xx(brain.___xxxx__xx___xx_____x_x, attachment, newPath);
                        }
                        catch (System.IO.IOException ioe) {
                            // The IOException is logged under code 3737 and returned as a
                            // looked-up error text.
                            _xx__x_x_xx__xxx_xxxx___.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("", "P$Á§@\u00899Ô/\u001FrH÷M") + string.Format("{0}", (object)ioe), Array.Empty<object>()), 3737);
                            return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]{_x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("", ""), 0, false)});
                        }
                        return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__._____xxxxxxxxxxx___x____(new System.Collections.Generic.List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>() { attachment });
                    }
                }
                // For a Move, the brain is called with a label and no arguments before the file is
                // moved.
                if (operation == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x.Move)
                {
                    try {
                        brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("", "JB\u008F\u000CÆ\u0017¸cdß"), Array.Empty<string>());
                        __xxxxxx___x___xxx__._x_xxx__xxx_xxxx__x____x(brain.___xxxx__xx___xx_____x_x, attachment, newPath);
                    } catch (System.IO.IOException e) {
                        _xx__x_x_xx__xxx_xxxx___.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("", "¬Ê\u0099Ô") + string.Format("{0}", (object)e), Array.Empty<object>()), 3748);
                        return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]{_x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("", "<ZvGF^F\u001B\u007F\u0084"), 0, false)});
                    }
                }
                else
                {
                    // Every non-Move operation that reaches here uses the same file helper as the
                    // Copy branch above.
                    try {
                        brain._xx__x_xxx__xxx__x___x_x(___x___x____xxx_xxxxx__x("\u0016$57q%\u0002\u0004\u0002ÃýäöýÍÁÖÔµ\u0081¡¢²«\u009E\u0086\u0096gJ}wtJ", ""), Array.Empty<string>());
                        __xxxxxx___x___xxx__._xx__x_xxx__x_x__xx__xx(brain.___xxxx__xx___xx_____x_x, attachment, newPath);
                    } catch (System.IO.IOException e) {
                        _xx__x_x_xx__xxx_xxxx___.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("", "") + string.Format("{0}", (object)e), Array.Empty<object>()), 3757);
                        return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]{_x___xx__x_____x__xxxxxx.GetText(___x___x____xxx_xxxxx__x("", "5Ò{\u00A0pú"), 0, false)});
                    }
                }
                // The brain's sub-object is called with no arguments, then handed an object built
                // from attachmentId, before any record is added.
                brain._x_____xx_xx__x_.__xx___x___x_x_x_x._xxxx__x_x__xx__x__xx_xx();
                brain._x_____xx_xx__x_.__xx___x___x_x_x_x._xxx__x____xx___xx_xxxx(new WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xx______xx_xxxxxxxx._x_____xxxx____x_xxx_(attachmentId));
                // An Update record is added here, before type and location change. The matching
                // Update at the end is added after all changes, so the two bracket them.
                brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                // The type toggles within two pairs. Moving into the first member of a pair stores
                // just the file name ("report.pdf"); moving into the second stores the full
                // newPath. Types outside these four keep their type and location.
                switch (attachment.Type)
                {
                    case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x:
                        attachment.Location = oldFilename;
                        attachment.Type = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x;
                        break;
                    case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x:
                        attachment.Location = newPath;
                        attachment.Type = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x;
                        break;
                    case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx:
                        attachment.Location = oldFilename;
                        attachment.Type = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_;
                        break;
                    case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_:
                        attachment.Location = newPath;
                        attachment.Type = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx;
                        break;
                }
                // The location and type change is saved before the name change, so each save holds
                // one consistent step.
                brain.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, true, true, false);
                // The recorded old value is the caller's previousLocation, not the location the
                // attachment held before the switch.
                __xxxxx______xx_x_(brain, attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedLocation, previousLocation, attachment.Location);
                // The rename happens only when the file name differs. For example, the name
                // "a.pdf" with newPath ending "b.pdf" saves again and records a ChangedName entry
                // from "a.pdf" to "b.pdf".
                if (oldFilename != attachment.Name) {
                    string oldName = attachment.Name;
                    attachment.Name = oldFilename;
                    brain.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, true, true, false);
                    __xxxxx______xx_x_(brain, attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedName, oldName, attachment.Name);
                }
                // A Move pairs its two records with previousLocation. Any other operation pairs
                // them with one fresh Guid, so both trash records share the same id.
                switch (operation)
                {
                    case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x.Move:
                        brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.MoveAttachmentToPath, previousLocation);
                        brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.RestoreAttachmentFromPath, previousLocation);
                        break;
                    default:
                        System.Guid id = System.Guid.NewGuid();
                        brain._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.MoveAttachmentToTrash, id);
                        brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.RestoreAttachmentFromTrash, id);
                        break;
                }
                brain._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                // The attachment's source is processed, then the brain's change methods are called
                // with the source id and the attachment id.
                ___xxx_xx_x_x_x___xxx_x(brain, attachment.SourceId, true);
                brain._xx_xxx__xx_x____xx_xxx_._x__x_x__x__xxx__x__x_x(attachment.SourceId, false);
                brain._xx_xxx__xx_x____xx_xxx_.__xxxxx__xx_xx_x__x__x_x(new System.Guid[]{attachment.Id});

                // On success, the result is the updated attachment in a one-item list.
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__._____xxxxxxxxxxx___x____(new System.Collections.Generic.List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>{attachment});
            } catch (Exception e) {
                // Any exception not handled by the inner IOException catches is logged here under
                // code 3806, with the exception passed as a format argument.
                _xx__x_x_xx__xxx_xxxx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("Ó\u009FË", "ð\u008A1ûÂs\u0007l·"), new object[] { e }), 3806);
                if (Debugger.IsAttached) throw;
                // The error response carries the exception's message.
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[]{e.Message});
            }
        }
    }
}
