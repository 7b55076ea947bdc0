/*
 * Copies or moves an attachment's file to a new path and then updates the stored record, either
 * for one attachment or for a list of them. The batch method works out each target path and passes
 * each item to the single-item method, which does the work. The target path is either taken as
 * given or joined onto a folder derived from the attachment's SourceId. The single-item method
 * does the file step first and leaves the record alone if that step throws an IOException.
 * Otherwise it flips the attachment between paired Type values, rewrites Location and Name,
 * records change entries and registers paired Move/Restore entries. Both methods return early when
 * the context flag checked at their start is false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
    using static WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx;

    public partial class _xxx_x__xx__xx_x_x__xxxx
    {
        /// <summary>
        /// Does the file step for one attachment, then updates its record, and returns a result
        /// holding the updated attachment or the errors.
        /// </summary>
        public _x_xx_xxxxxxx__x__xx_xxx _xxxxx_x___xxxxxx___xxx(__xx_____x_xxx_xxxx_x___ context, Guid attachmentId, string originalLocation, string newPath, __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_ operation)
        {
            // When this flag is false, the method returns at once and touches neither the file nor
            // the record.
            if (!context.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
            {
                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>._x_xxxxxx____xx___xxxxx_();
            }

            try
            {
                // Any exception from fetching or using the attachment falls to the outer catch and
                // comes back as a failed result.
                __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment = context._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachmentId);


                // This is the last segment of newPath, so "D:\out\r.doc" gives "r.doc". It becomes
                // Location for some Types and can become Name below.
                var fileName = Path.GetFileName(newPath);

                if (operation == __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_.Copy)
                {
                    // A Copy for these two Types copies the file and returns straight away, so
                    // none of the record updates, Type flips or change entries below run for them.
                    if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.______xxxxx____x_x_____ || attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___)
                    {
                        try
                        {
                            __xxxx__xx__xxxx_xxxxx_x._x_xxxxxx_x__xx__x_x____(context.__xxxx___x___x_x_x__xxx_, attachment, newPath);
                        }
                        catch (IOException ex)
                        {
                            // An IOException from the file step is logged with the exception text
                            // and turned into a failed result with a text from GetText. Other
                            // exception types go to the outer catch instead.
                            _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(_x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("Êø\u0084\u0097\u009B\u0099õ¹±X}Ã¿¾£\u008DÁ\u0086¥¢\u00ADW|Â¾¿Ö\u001C$'psr\\u001PYço¯¯§Ðcn~\u007F¡Qå üýïÂx}ê:!<ÿÌÒÌ\u0082oûþòÛ¤FØÎ²Ë¯\u008C", "ÙX:ï") + $"{ex}"), 3748);
                            return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new[] { _xxxxx__xxxxxxx_xx____xx.GetText(__xx_x_x_x_xx__xxx__xxx_("\u0087\u0080\u0089©ê;^syzzC@9<tu´ú¥´\u0080", "é°ô§ïìºÖå7\""), 0, false) });
                        }

                        return _x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(new List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> { attachment });
                    }
                }

                // Move calls the context method with a fixed string and then moves the file. The
                // else branch covers Copy for the remaining Types and any other operation value,
                // using the same copy call as the early Copy branch.
                if (operation == __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_.Move)
                {
                    try
                    {
                        context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("\u0097§´¸ð¨\u0083\u0085\u009FC}dv}MAVT5\u0001!\"2+\u001E\u0006\u0016æÅüôõÍ", "¨°c\u0006"));

                        __xxxx__xx__xxxx_xxxxx_x.____x_xx__x_x__x__x(context.__xxxx___x___x_x_x__xxx_, attachment, newPath);
                    }
                    catch (IOException ex)
                    {
                        _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(_x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("ÚÂÃÝÝÛæ¹»û\u008F\u0086\u0086\u0092Þ`dx~\u0002LHT[58:5\u000FRO", "D¡\u007F7¦xa}¥Ä") + $"{ex}"), 3759);
                        return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new[] { _xxxxx__xxxxxxx_xx____xx.GetText(__xx_x_x_x_xx__xxx__xxx_("©\u0081\u0088m{>ZqSIu[($*2\u001B\r\u0007\u00174áþìðÐÌÉÚÝÛ", "?j|Æ\n"), 0, false) });
                    }
                }
                else
                {
                    try
                    {
                        context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("\\~sq\u000Bo\\J8\t;\"<\u0007\u0003\u001F\u001CîóÇûèÌåÄÌÐ\u00A0\u008F¦º\u008B\u0087", ""));

                        __xxxx__xx__xxxx_xxxxx_x._x_xxxxxx_x__xx__x_x____(context.__xxxx___x___x_x_x__xxx_, attachment, newPath);
                    }
                    catch (IOException ex)
                    {
                        _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(_x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("èü×òÉ¿Ì\u0084ã«¯Ýç½ê¡éß¯", "ªÍ°Øº§\u0099é¡") + $"{ex}"), 3768);
                        return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new[] { _xxxxx__xxxxxxx_xx____xx.GetText(__xx_x_x_x_xx__xxx__xxx_("ÞïÎÉÇÙÊÛÕüäÏÔ¿Ô¤Í­", "EIÜÎ®\n"), 0, false) });
                    }
                }

                // This runs only after the file step succeeded. It makes two calls on the same
                // member, the second with an object built from attachmentId, and then registers
                // Update for the attachment before any field changes.
                context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x__x_xxx_x_x_x__xx_x_x();

                context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x__xx_xxxxx_xx__x__xx_(new _xxxx_xxxx_xx___xx_xx_xx._xxxxxx____xxxxx_x_xxxx_(attachmentId));

                context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);


                // Types are flipped in pairs, and every other Type keeps its Type and Location.
                // Moving into ______xxxxx____x_x_____ or __x___x_xxxx_xxxx_x___ keeps only
                // fileName in Location. Moving the other way keeps the full newPath. For example,
                // newPath "D:\out\r.doc" on a _xx_x__xx_x_xxx_xx attachment gives Location
                // "r.doc".
                if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx_x__xx_x_xxx_xx)
                {
                    attachment.Location = fileName;
                    attachment.Type = __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.______xxxxx____x_x_____;
                }
                else if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.______xxxxx____x_x_____)
                {
                    attachment.Location = newPath;
                    attachment.Type = __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx_x__xx_x_xxx_xx;
                }
                else if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._x_xxxxx_x_xx_x__xxx_xx)
                {
                    attachment.Location = fileName;
                    attachment.Type = __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___;
                }
                else if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___)
                {
                    attachment.Location = newPath;
                    attachment.Type = __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._x_xxxxx_x_xx_x__xxx_xx;
                }

                // After the save, a ChangedLocation entry records originalLocation as the old
                // value and the current Location as the new one. For Types that were not flipped,
                // Location is unchanged.
                context._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, true, false);

                _xxx__xxxxxx_xx_x___x_x(context, (__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____)attachment, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.ChangedLocation, originalLocation, attachment.Location);

                // The record is renamed only when the target file name differs. Copying "a.pdf" to
                // "b.pdf" sets Name to "b.pdf", saves again and records ChangedName from "a.pdf".
                if (fileName != attachment.Name)
                {
                    string oldName = attachment.Name;

                    attachment.Name = fileName;
                    context._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, true, false);

                    _xxx__xxxxxx_xx_x___x_x(context, (__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____)attachment, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.ChangedName, oldName, attachment.Name);
                }

                // Move registers its two path entries with originalLocation. Any other operation
                // creates one fresh trashId and passes it to both trash entries, so the pair
                // shares the same key.
                if (operation == __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_.Move)
                {
                    context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.MoveAttachmentToPath, originalLocation);
                    context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.RestoreAttachmentFromPath, originalLocation);
                }
                else
                {
                    Guid trashId = Guid.NewGuid();

                    context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.MoveAttachmentToTrash, trashId);
                    context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.RestoreAttachmentFromTrash, trashId);

                }

                // These closing calls run in a fixed order: Update for the attachment, then two
                // calls keyed by SourceId, then one given the attachment's Id.
                context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                _xxx_xxxxxx__xx__xxxx_xx(context, attachment.SourceId, true);
                context._x_x_x________xxxx___x__.___x__xxxxxx_x_xxx_x____(attachment.SourceId, false);

                context._x_x_x________xxxx___x__.__x_x___xxx_x____x_x__x_(new[] { attachment.Id });

                return _x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(new List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> { attachment });
            }
            catch (Exception ex)
            {
                // The error is always logged. With a debugger attached it is rethrown with its
                // stack intact; otherwise it becomes a failed result carrying only ex.Message.
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(_x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("¿û¯", "¡Òiæ\u008B\u00ADZ"), ex), 3817);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Runs the single-item method for each id in order and gathers all item errors into one
        /// result, so one failing id does not stop the rest.
        /// </summary>
        public _x_xx_xxxxxxx__x__xx_xxx _____xx__x____xx_____x(__xx_____x_xxx_xxxx_x___ context, List<Guid> attachmentIds, Dictionary<Guid, string> targetPaths, Dictionary<Guid, string> originalLocations, __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_ operation, bool useFullPaths, Action<int> progress)
        {
            __x__x_xxxxxx_x__xx____ brain = context.__xxxx___x___x_x_x__xxx_;
            if (!brain.__x______xx_x___xx_xx__)
            {
                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>._x_xxxxxx____xx___xxxxx_();
            }

            // The context string call is skipped only for Copy with full paths. Move and the other
            // operations pass different fixed strings.
            if (!(operation == __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_.Copy && useFullPaths))
            {
                if (operation == __xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_.Move)
                {
                    context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("\u009E¼½\u008FÉ£\u009A\u008AaJfmADFXY->\"\u00111\u0012\u00026\tãàþ", "·©¼¾®²\u001F"));
                }
                else
                {
                    context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("\u008B\u008B\u0088\u009CÔAf`n_QXRY)%*8)\u0017\"\u001C\rïÅüôõÍ", "·©¼¾®²\u001F"));
                }
            }

            // Starts empty; each failed item adds its errors here.
            var result = new _x_xx_xxxxxxx__x__xx_xxx();

            int processedCount = 0;

            foreach (var attachmentId in attachmentIds)
            {
                try
                {
                    var attachment = context._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachmentId);

                    string targetPath = null;

                    // With useFullPaths the targetPaths value is used as given. Otherwise it is a
                    // name joined onto the folder derived from the attachment's SourceId.
                    if (useFullPaths)
                    {
                        // A missing key throws KeyNotFoundException, which the catch below turns
                        // into an error for this id before the loop moves on.
                        targetPath = targetPaths[attachmentId];
                    }
                    else
                    {
                        var folder = _xx___xxxxx_xxxx_xx_xxxx._xx_x_x_x_xx_x___x_x_x(context.__xxxx___x___x_x_x__xxx_).__xxx_x______xxxx______x(attachment.SourceId);

                        // CreateDirectory creates any missing folders and does nothing if the
                        // folder already exists, so the later file step has a directory to write
                        // into.
                        Directory.CreateDirectory(folder);

                        // For example, folder "D:\att\src1" and value "r.doc" give
                        // "D:\att\src1\r.doc".
                        targetPath = Path.Combine(folder, targetPaths[attachmentId]);
                    }

                    // originalLocations also needs an entry for every id; a missing one fails this
                    // item the same way.
                    var itemResult = _xxxxx_x___xxxxxx___xxx(context, attachmentId, originalLocations[attachmentId], targetPath, operation);

                    if (itemResult.__xxx______x_x__xxx_x())
                    {
                        result.Errors.AddRange(itemResult.Errors);
                    }
                }
                catch (Exception ex)
                {
                    _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(_x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("»÷³", "é¸ï£"), ex), 3862);

                    // With a debugger attached, the first exception ends the whole batch;
                    // otherwise it is logged and added to result.Errors.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    result.Errors.AddRange(_xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new[] { ex.Message }).Errors);
                }

                // This checks the accumulated result, not itemResult. processedCount counts only
                // the ids for which the check passes, and progress receives that running total. A
                // null progress is skipped.
                if (result._xxx___x_x__x_x__x_x__x_())
                {
                    processedCount++;

                    progress?.Invoke(processedCount);
                }
            }

            return result;
        }
    }
}
