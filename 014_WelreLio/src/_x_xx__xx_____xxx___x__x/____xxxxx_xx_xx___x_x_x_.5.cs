/*
 * Imports disk files into the attachment store, either one attachment at a time or as a batch over
 * many ids. The batch method works out a target path for each id and passes it, with the file's
 * current location, to the single-item import. The single import runs a move or copy helper and
 * swaps the attachment's type and location. It then saves the attachment, records location and
 * name changes, and adds paired move and restore entries to a context member. Failures are
 * collected as error results instead of thrown, except when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace WelreLio._x_xx__xx_____xxx___x__x {
    public partial class ____xxxxx_xx_xx___x_x_x_ {

        /// <summary>
        /// Import a disk file into the store for the given attachment.
        /// </summary>
        /// <param name="attachmentId">The id of the attachment.</param>
        /// <param name="newLocation">The new location of the file (passed in because of retry).</param>
        /// <param name="originalLocation">The original location of the file.</param>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ _____x___xxx_x__xxxx_x_x(
            __xxxxx__x_xxxx_____x___ context,
            Guid attachmentId, string newLocation, string originalLocation,
            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x action
        )
        {
            // When this configuration flag on the context is off, the static factory's result is
            // returned before the attachment is even loaded.
            if (!context.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._xxx_xx__xxxxxx_x_x___xx();

            // The outer try turns any exception that the inner IOException catches do not handle,
            // including a failed lookup, into a logged error result.
            try
            {

                // The attachment is loaded by id; this same object is changed, saved and returned
                // below.
                var attachment = context._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(attachmentId);

                // Only the name part of originalLocation is kept, for renaming and for the types
                // that store a bare name; for example "dir/a.txt" gives "a.txt".
                var fileName = Path.GetFileName(originalLocation);

                // A Copy of either of the two types below only runs the copy helper and returns
                // success. The type, location, name and paired entries that follow are left
                // unchanged.
                if (action == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Copy)
                {
                    if (attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x ||
                        attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._____xxx________xx__x_x)
                    {
                        try
                        {
                            _xxxxxxxxxx_xx___xx__x_._x_xxx_xx__x_xx__x__xx_x(context.__xxx_xx_xxxxxx_xx_x__x_,
                                attachment, originalLocation);
                        }
                        catch (IOException ex) // Maybe file already exists. This can happen because the attachment account was not updated when an attachment was added.
                        {
                            // The logged text is a looked-up prefix plus the exception. Returning
                            // an error here stops the import before any record is touched.
                            _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("ÆæçùùÇ\u008AÅ×\u009F\u0085¢¤¢Â\u008F\u0099\u009B\u009B&hlxGYD^Q+vs", "¶`õs§Ï\u0080Ç") + ex.ToString(), Array.Empty<object>()), 3755);
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new[] { ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("", "¥\r³Mô)#L"), 0, false) });
                        }

                        // Success carries a one-element list holding the attachment as loaded.
                        return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_.__xx_x_x_x___xx__x_____x(new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>
                        {
                            attachment
                        });
                    }
                }

                // Every action other than Cut falls into default, including a Copy of the
                // remaining types, and uses the same copy helper as the early branch.
                switch (action)
                {
                    //cut and paste through save screen (overwrite options)
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Cut:
                        try
                        {
                            // This context call runs before the file operation. A batch also makes
                            // a similar call once before its loop unless it is a renamed copy, so
                            // in a batch it can run both there and for each item.
                            context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("\u0010\"75O%\0\0\u0018ÅÿæøÃÏÃÐÒ·\u0083¿¬°©\u0098\u0080\u0094eHcyvH", "\u0098Ò\u0002×Æ\u0010Da4Já×\u00AD"),
                                Array.Empty<string>());

                            // Cut uses a different helper from the copy path but passes the same
                            // configuration, attachment and originalLocation.
                            _xxxxxxxxxx_xx___xx__x_._x__xxx____x__xx__xx_x__(context.__xxx_xx_xxxxxx_xx_x__x_,
                                attachment, originalLocation);
                        }
                        catch (IOException ex) // Maybe file already exists. This can happen because the attachment account was not updated when an attachment was added.
                        {
                            // Unlike the other branches, the logged text here is just a newline
                            // followed by the exception.
                            _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Environment.NewLine + ex.ToString(), Array.Empty<object>()), 3766);
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new[] { ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("WkRH\\\u001Bq,<4\u001E>\u000F\u0001\u0011\u001FÄàüòÓÄÕÑß\u008D§¬½¸\u0080", ""), 0, false) });
                        }
                        break;

                    //copy and paste through save screen (overwrite options)
                    default:
                        try
                        {
                            context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("èª¯½÷£\u0088\u009E\u008C½p\u007FszHJK[H\n$%7\u0010\u0013\u0019\u001B\u001DÀûñþð", "7aáCD±üöÌ\u0004C\u0003"),
                                Array.Empty<string>());

                            _xxxxxxxxxx_xx___xx__x_._x_xxx_xx__x_xx__x__xx_x(context.__xxx_xx_xxxxxx_xx_x__x_,
                                attachment, originalLocation);
                        }
                        catch (IOException ex) // File already exists
                        {
                            // A failed copy is logged and ends this import with an error whose
                            // message comes from GetText, before any record is changed.
                            _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("Nn\u007FqAO\u0012M/g-:,\u001AJ\u0017\u0011\u0013ã\u00ADñãÁÌÀÃ×ª¢éú", "F\u0006fU\u0098ÂüI") + ex.ToString(), Array.Empty<object>()), 3775);
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new[] { ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("", ""), 0, false) });
                        }
                        break;
                }

                // These two calls on the same context member run before any paired entry is added;
                // the second one gets a new object built from the attachment id.
                context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xx_x____xxxx_xxxxx();
                context._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.___xx___x___xxxxx_____(new WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(attachmentId));

                // Entries go in pairs: this Update goes to one method, and its counterpart Update
                // near the end goes to the other, with the move and restore entries placed between
                // them.
                context._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(
                    attachment, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);

                // The type is swapped within two pairs. Moving to the second type of a pair stores
                // only fileName, and moving back to the first stores the full originalLocation.
                // For example, with "dir/a.txt" the first type becomes the second with Location
                // "a.txt". A type that matches none of the four keeps its type and location.
                if (attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.__x________xxx_____x_xxx)
                {
                    attachment.Location = fileName;
                    attachment.Type = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x;
                }
                else if (attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._xx_xx_xxxxxxx_x_x)
                {
                    attachment.Location = originalLocation;
                    attachment.Type = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.__x________xxx_____x_xxx;
                }
                else if (attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.__xxxxxx_xxxxx___x_)
                {
                    attachment.Location = fileName;
                    attachment.Type = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._____xxx________xx__x_x;
                }
                else if (attachment.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_._____xxx________xx__x_x)
                {
                    attachment.Location = originalLocation;
                    attachment.Type = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.__xxxxxx_xxxxx___x_;
                }

                // The attachment is saved with its new type and location before the change is
                // recorded, so the recorded new value is the stored Location.
                context._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_(attachment, true, false);
                // The change is recorded from newLocation to the updated Location; in a batch,
                // newLocation is the file's entry in the locations map.
                _x_xx____xxxx________xx_(context, attachment,
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedLocation, newLocation,
                    attachment.Location);

                // A rename happens only when the file name differs. It triggers a second save and
                // a separate ChangedName record that keeps the previous name.
                if (attachment.Name != fileName)
                {
                    var oldName = attachment.Name;
                    attachment.Name = fileName;

                    context._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_(attachment, true, false);
                    _x_xx____xxxx________xx_(context, attachment,
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedName, oldName, attachment.Name);
                }

                // Cut pairs a move to newLocation with a restore from it. Any other action instead
                // uses one fresh Guid for both its move and its restore entry.
                if (action == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Cut)
                {
                    context._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(
                        attachment,
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.MoveAttachmentToPath, (object)newLocation);
                    context._x___xx___x__xx_x___xx_x.___xx____xx_xx________<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(
                        attachment,
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_
                                 .RestoreAttachmentFromPath, (object)newLocation);
                }
                else
                {
                    // move to a trash location on the service
                    var trashId = Guid.NewGuid();
                    context._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(
                        attachment,
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.MoveAttachmentToTrash, (object)trashId);

                    context._x___xx___x__xx_x___xx_x.___xx____xx_xx________<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(attachment,
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_
                                 .RestoreAttachmentFromTrash, (object)trashId);
                }

                // This is the counterpart of the Update added just after the two context calls
                // above, closing the set of paired entries.
                context._x___xx___x__xx_x___xx_x.___xx____xx_xx________<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(attachment,
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_
                             .Update);
                // After the entries are added, the attachment's source is passed to this class's
                // helper with true, and the context members are told about that source and this
                // attachment's id.
                __xxx_x___xxx__x__x_xx__(context, attachment.SourceId, true);
                context._xxxxx___xx_x__x__xx___._x__x_x_xxxxx__x_x______(attachment.SourceId, false);
                context._xxxxx___xx_x__x__xx___._xxx___xxxxxx_x__xx___x_(new[] { attachment.Id });
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_.__xx_x_x_x___xx__x_____x(new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>
                {
                    attachment
                });
            }
            catch (Exception ex)
            {
                // The exception is logged as a format argument. The caller gets an error result
                // that holds only ex.Message.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("øºì", ">åª´¢§ bÔb"), new object[] { ex }), 3824);
                // With a debugger attached the exception propagates instead of becoming an error
                // result.
                if (Debugger.IsAttached) throw;
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Import disk files into the store.
        /// </summary>
        /// <param name="context">The entry where the attachment comes from (usually the parent) for
        /// a possible title/description match.</param>
        /// <param name="attachmentIds">The ids of the attachments to import.</param>
        /// <param name="names">A dictionary of the id and name (if modified by the user before saving)</param>
        /// <param name="locations">A dictionary of the id and file location</param>
        /// <param name="source">Holds the source of the save (Add, Paste, Copy, Cut).</param>
        /// <param name="isRenamedCopy">Whether or not this is a copy and paste with new filename.</param>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_
        ___xxxx_xxxxxx__x___xx_x(__xxxxx__x_xxxx_____x___ context,
            List<Guid> attachmentIds, Dictionary<Guid, string> names,
            Dictionary<Guid, string> locations, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x source, bool isRenamedCopy, Action<int> progress)
        {
            // The configuration is read once here for the flag check.
            ________x__xxx_x____x_ cfg = context.__xxx_xx_xxxxxx_xx_x__x_;

            // When the flag is off, the whole batch returns at once and no id is looked at.
            if (!cfg.___xxx___x___x_xxxxx_xx)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._xxx_xx__xxxxxx_x_x___xx();

            // Unless this is a renamed Copy, one context call is made before the loop, with a
            // different string for Cut than for every other source.
            if (!(source == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Copy && isRenamedCopy))
            {
                if (source == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Cut)
                {
                    context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", "7\u00A0«Ä^X"), Array.Empty<string>());
                }
                else
                {
                    context.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("\u001C>31K/\u001C\nøÉûâüÇÃßÜ®³½\u009C²\u0097\u0085³\u008Aan`", "+#v\u0084"), Array.Empty<string>());
                }
            }

            // Only errors are gathered here; the attachment lists from successful single imports
            // are not merged into it.
            var result = new WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_();

            var importedCount = 0;

            // Each id is handled on its own: a failure is caught, logged and added to result, and
            // the loop goes on with the next id.
            foreach (var id in attachmentIds)
            {
                try
                {
                    // Here the attachment is used only for its SourceId, which selects the target
                    // folder.
                    var attachment = context._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>(id);

                    string targetPath = null;
                    // For a renamed copy the names entry is used as the whole target path, with no
                    // folder added.
                    if (isRenamedCopy)
                    {
                        targetPath = names[id];
                    }
                    else
                    {
                        // Otherwise the target is the folder for the attachment's source.
                        // CreateDirectory does nothing if the folder already exists, and the name
                        // is joined onto it.
                        var folder = _xxx_x__xx_xxx_xxxx_xx_x.__x___x____x_xx_x__xx__x(context.__xxx_xx_xxxxxx_xx_x__x_)._x_xx_x___xx_x_x_xxxxxx_(attachment.SourceId);
                        Directory.CreateDirectory(folder);
                        // A missing key in names or locations throws KeyNotFoundException, which
                        // the catch below turns into an error for this id.
                        targetPath = Path.Combine(folder, names[id]);
                    }

                    // The target path is passed as originalLocation and the current location as
                    // newLocation, so the single import takes its file name and new Location from
                    // the target.
                    var importResult = _____x___xxx_x__xxxx_x_x(context, id, locations[id], targetPath, source);

                    // When this check on the single result returns true, its errors are copied
                    // into the batch result.
                    if (importResult.___x__xx______x_xxx___())
                    {
                        result.Errors.AddRange(importResult.Errors);
                    }
                }

                catch (Exception ex)
                {
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("\u0019Y\r", ""), new object[] { ex }), 3869);
                    if (Debugger.IsAttached) throw;
                    result.Errors.AddRange(WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new[] { ex.Message }).Errors);
                }

                // The check is made on the accumulated result, not on this item's importResult, so
                // the count depends on everything gathered so far.
                if (result.___xxx_xxxxx___x_xxx_xxx())
                {
                    importedCount++;
                    // progress is optional and receives the running count, not the id.
                    if (progress != null)
                    {
                        progress(importedCount);
                    }
                }

            }

            // The caller receives only the gathered errors; successful items show up only through
            // the progress callback.
            return result;
        }
    }
}
