/*
 * Renames, copies and repositions attachments that belong to a thread. Each operation returns
 * either a success result wrapping the affected entity or a failure result carrying a message. A
 * rename loads the entity, normalizes the requested name and may restore the old extension. It
 * then either hands off to CopyAttachmentAsNew or renames the stored file through one of two
 * helpers chosen by attachment type, after which it records Update entries, rewrites Location and
 * Name, persists the entity and logs the change. For two types it also rewrites the locations of
 * related attachments by prefix. Both public methods first check the same thread flag, and each
 * method catches every exception, logs it with its own numeric code, rethrows only while a
 * debugger is attached and otherwise returns the message as a failure.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.___xxx_x___xxx_x__x_x_;

namespace WelreLio.____xx__x__x__x__x
{
    public partial class ___x____x_xxxxxx___xx__x
    {
        #region copy attachment

        /// <summary>
        /// Returns a failure result early when the thread flag is cleared, the entity is missing,
        /// the name is unchanged, or the file step raises an IOException. When copyFile is set and
        /// the type differs from the one checked below, it returns CopyAttachmentAsNew's result
        /// instead of renaming in place.
        /// </summary>
        public __x___x_xx_x_xxx_xx_xxx __x_____x__x__xxxxx_xx_x(_xxxxxxx_x____x__xxx___ thread, Guid attachmentId, string newName, bool copyFile = false)
        {
            // Nothing is loaded or changed while this flag is false; the caller gets the dedicated
            // failure result rather than a message.
            if (!thread._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_();
            }

            try
            {
                #region prepare

                var state = new l();

                // Loading by id can yield null for an unknown id, which is turned into a failure
                // result below rather than an exception.
                state._x__xxx____xx__xxx_xx_x = thread.__________xx__xxxxxx___x._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.AttachmentEntity>(attachmentId);

                if (state._x__xxx____xx__xxx_xx_x == null)
                {
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx("¸\u008D\u0080°¹÷Ù\a1¦ÛÚç®f");
                }

                // From here on, the helper's output is what gets compared, stored and used for
                // file paths, not the raw argument.
                newName = _x__x__xxx__xxxxx_x____._xx_x___x____xx__x___x_x(newName);

                // String equality is ordinal and case-sensitive, so a case-only change such as
                // a.txt to A.txt passes this check and proceeds as a real rename.
                if (newName == state._x__xxx____xx__xxx_xx_x.Name)
                {
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx("¹¥·°±Ùó.\\«Ä½ª§Ýñ");
                }

                // The extension fix-up and the copy option apply to every type except this one;
                // for this type copyFile is ignored and the method always renames in place.
                if (state._x__xxx____xx__xxx_xx_x.Type != __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__xx__x__xx__x_x__x__x__)
                {
                    var extension = Path.GetExtension(state._x__xxx____xx__xxx_xx_x.Name);

                    // The replacement happens only when the new name's length equals this constant
                    // and the two extensions differ; a name that already ends in the old extension
                    // is left alone.
                    if (newName.Length == ___x_xxxx__xxxx_____x_x
                        && Path.GetExtension(state._x__xxx____xx__xxx_xx_x.Name)
                            != Path.GetExtension(newName))
                    {
                        // Keeps the new name's stem and forces the old extension by cutting off as
                        // many trailing characters as the old extension has. Example: old
                        // report.pdf (.pdf, 4 chars) and new notes.txt give notes + .pdf =
                        // notes.pdf. A new name shorter than the old extension makes Substring
                        // throw into the outer catch.
                        newName
                            = newName.Substring(0, newName.Length - extension.Length) + extension;
                    }

                    if (copyFile)
                    {
                        // The copy path returns here, before any file rename or entity update, so
                        // none of the later steps run for a copy.
                        return CopyAttachmentAsNew(thread, state._x__xxx____xx__xxx_xx_x, newName);
                    }
                }
                #endregion
                #region move file

                // This inner try turns only an IOException from the file step into a plain failure
                // result; any other exception from the helpers reaches the outer catch and its
                // logging.
                try
                {
                    // Six types are split over four branches and two helpers. A type outside these
                    // six skips the file step but still has its Name changed below.
                    if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.___x_x_x__x__xx_x__x__xx
                        || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x______x__x_xx_)
                    {
                        __x_________x____xx_x_x_.___x_xx_x___x___xxx_xx_x(thread._x_x_____xxx__x_________, state._x__xxx____xx__xxx_xx_x, newName);
                    }
                    else if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx
                        || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x__x____x__x_)
                    {
                        __x_________x____xx_x_x_.__x____xxx_x_x__x_____(thread._x_x_____xxx__x_________, state._x__xxx____xx__xxx_xx_x, newName);
                    }
                    else if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.___xx_x_xx______xx_____x)
                    {
                        __x_________x____xx_x_x_.___x_xx_x___x___xxx_xx_x(thread._x_x_____xxx__x_________, state._x__xxx____xx__xxx_xx_x, newName);
                    }
                    else if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._x_xx_xx__xxx_x_xxx_____)
                    {
                        __x_________x____xx_x_x_.__x____xxx_x_x__x_____(thread._x_x_____xxx__x_________, state._x__xxx____xx__xxx_xx_x, newName);
                    }

                }
                catch (IOException)
                {
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(_x__x__x_xx_x__x_x.GetText("ó¢\u0096Ã\u0019æðÏ", 0, false));
                }

                #endregion
                #region update

                // notify
                thread.__x_xx__x__xxx_x____xx__("²¦Î²å\u008CÕôúÙÚæà×Þãá\u0099àÑÌÑÓèìì", System.Array.Empty<string>());
                thread.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx.__xxxxx_x__xx___x__x____();
                thread.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._____x_xx___x___x_x_x__(new ___xx_x_x__xx_xx_xxx____(state._x__xxx____xx__xxx_xx_x.Id));

                // save new location
                thread.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx<__x_xxxxxx_xxxx___x___.AttachmentEntity>(state._x__xxx____xx__xxx_xx_x, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

                // The old Location is kept before it is overwritten, because the reference loop
                // uses its length to cut the old prefix off each related attachment's location.
                state.___x___xxxx_x__x_xx_x__x = state._x__xxx____xx__xxx_xx_x.Location;

                // previousPath stays null for the type excluded at the top, so no move or restore
                // entries are recorded for that type.
                string previousPath = null;

                if (state._x__xxx____xx__xxx_xx_x.Type != __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__xx__x__xx__x_x__x__x__)
                {
                    // With this flag set, the path comes from the helper computed for the entity;
                    // otherwise the stored Location is used as is.
                    if (__x_________x____xx_x_x_._xxxxx_xx___x__x_xx_x_x)
                    {
                        previousPath = ____x_x____x_xxxxxx_x_.__x__xxxx_xx_x_xxxxx_x__(thread._x_x_____xxx__x_________)._x____xxxx__x__xxxx_xx(state._x__xxx____xx__xxx_xx_x);
                    }
                    else
                    {
                        previousPath = state._x__xxx____xx__xxx_xx_x.Location;
                    }
                }

                // Location is rebuilt per type pair. The first pair stores the bare new name, the
                // second places it in the directory of the computed path, and the third keeps the
                // current Location's directory.
                if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.___x_x_x__x__xx_x__x__xx
                    || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx)
                {
                    state._x__xxx____xx__xxx_xx_x.Location = newName;
                }
                else if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x______x__x_xx_
                    || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x__x____x__x_)
                {
                    // The second pair derives its directory only through the flagged helper, so
                    // without the flag it throws into the outer catch.
                    if (!__x_________x____xx_x_x_._xxxxx_xx___x__x_xx_x_x)
                    {
                        throw new Exception("çøþ÷ùßàÓ\u0011\u00AE¥³¯¨÷Å\u009A\u0099\u0083À\u008A\u0096ã_w}\u0002trs?F\u0019G+!7=54$#\u0018\n3");
                    }

                    string targetPath = ____x_x____x_xxxxxx_x_.__x__xxxx_xx_x_xxxxx_x__(thread._x_x_____xxx__x_________)._x____xxxx__x__xxxx_xx(state._x__xxx____xx__xxx_xx_x);

                    state._x__xxx____xx__xxx_xx_x.Location = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(targetPath), newName);
                }
                else if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.___xx_x_xx______xx_____x
                    || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._x_xx_xx__xxx_x_xxx_____)
                {
                    state._x__xxx____xx__xxx_xx_x.Location = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(state._x__xxx____xx__xxx_xx_x.Location), newName);

                    // On Windows, Path.Combine joins with a backslash, so separators are turned
                    // into forward slashes. Example: docs/a.txt renamed to b.txt gives directory
                    // docs, Combine gives docs\b.txt, and the stored value becomes docs/b.txt.
                    if (System.IO.Path.DirectorySeparatorChar == '\\')
                    {
                        state._x__xxx____xx__xxx_xx_x.Location = state._x__xxx____xx__xxx_xx_x.Location.Replace('\\', '/');
                    }
                }

                // The old name is captured before the assignment so the name-change log below
                // receives both the old and the new value.
                string oldName = state._x__xxx____xx__xxx_xx_x.Name;

                state._x__xxx____xx__xxx_xx_x.Name = newName;

                // Both entries carry the path the entity had before the rename, though they are
                // recorded after Location and Name were changed.
                if (previousPath != null)
                {
                    thread.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx<__x_xxxxxx_xxxx___x___.AttachmentEntity>(state._x__xxx____xx__xxx_xx_x, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.MoveAttachmentToPath, previousPath);
                    thread.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_<__x_xxxxxx_xxxx___x___.AttachmentEntity>(state._x__xxx____xx__xxx_xx_x, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.RestoreAttachmentFromPath, previousPath);
                }

                // Persists the renamed entity; it must follow the Location and Name assignments,
                // or the old values would be stored.
                thread.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_<__x_xxxxxx_xxxx___x___.AttachmentEntity>(state._x__xxx____xx__xxx_xx_x, true, false);
                ___x_______x__xxxx_xx(thread, (__x_xxxxxx_xxxx___x___.__x_x_x____xxx_x__xx__)state._x__xxx____xx__xxx_xx_x, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedName, oldName, state._x__xxx____xx__xxx_xx_x.Name);

                // This second Update record comes after persistence and the change log, while the
                // first was made before any field changed.
                thread.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_<__x_xxxxxx_xxxx___x___.AttachmentEntity>(state._x__xxx____xx__xxx_xx_x, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);
                #endregion
                #region update reference

                // Only these two types have related attachments whose locations are rewritten from
                // the old location to the new one.
                if (state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx
                    || state._x__xxx____xx__xxx_xx_x.Type == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._x_xx_xx__xxx_x_xxx_____)
                {
                    // The source is looked up from the entity's SourceId and SourceType; a set
                    // flag on it aborts the rest with an exception.
                    var source = _x__xx_xx_xx______x__x_(thread._x_x_____xxx__x_________, state._x__xxx____xx__xxx_xx_x.SourceId, state._x__xxx____xx__xxx_xx_x.SourceType);

                    if (source.__x____x_xx_______x)
                    {
                        throw new Exception("å\t5´Ú\u00A08\"5>Gg²»ÛØÁÇÑ\u0088³ÛlaÓÔÈÂÊÐað\u0007Ú3?NU]gs\u0090\u0087\u0081Å»ÕÐÒÐÑ Óà[SCCDz\u0092£5&/uRè\u001A2ßÏʯ\u0086{");
                    }

                    foreach (var i in source.Data.Attachments.Where(state.rj))
                    {
                        // Each related attachment goes through the same sequence as the main
                        // entity: an Update record, the change, persistence, then a second Update
                        // record.
                        thread.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx(i, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);
                        // Replaces the first N characters, N being the old location's length, with
                        // the new location. Example: old img/old, new img/new and related
                        // img/old/p1.png give img/new + /p1.png = img/new/p1.png. A related
                        // location shorter than the old one makes Substring throw into the outer
                        // catch.
                        i.Location = state._x__xxx____xx__xxx_xx_x.Location + i.Location.Substring(state.___x___xxxx_x__x_xx_x__x.Length);

                        thread.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_(i, true, false);
                        thread.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_(i, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);
                    }
                }
                #endregion
                #region complete and sync

                // Only for this source type does the helper run on the source before the two
                // calls, on the source id and the entity id, that close every successful rename.
                if (state._x__xxx____xx__xxx_xx_x.SourceType == __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.____x___x__x_xxx____xx_x)
                {
                    _xx_x_x_xxxxx_x______xx_(thread, state._x__xxx____xx__xxx_xx_x.SourceId, true);
                }

                thread.__xx_x_xxx_x__x_xxxxx_xx._xx__x__x_x_xx_xx_____x(state._x__xxx____xx__xxx_xx_x.SourceId, false);
                thread.__xx_x_xxx_x__x_xxxxx_xx._x__x___xx_xxx_xx___xx__(state._x__xxx____xx__xxx_xx_x.Id);
                #endregion
                // The success result wraps only the renamed entity; related attachments changed in
                // the loop are not included.
                return __x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(new List<__x_xxxxxx_xxxx___x___.AttachmentEntity>() { state._x__xxx____xx__xxx_xx_x });
            }
            catch (Exception ex)
            {
                // Logged with code 4015, while the other two methods use 4045 and 4088, so the
                // three catch sites stay distinguishable.
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(" ô¦»óú¿éøüûëß - ", ex), 4015);

                // With a debugger attached, the exception is rethrown with its stack intact
                // instead of being turned into a result.
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(ex.Message);
            }
        }

        /// <summary>
        /// Builds a new entity that reuses the original's source, type, data length and position,
        /// stamped with the local time and the new name. It copies the file content from the
        /// original, then runs two follow-up calls; a failed result from either one throws and
        /// becomes a failure result.
        /// </summary>
        private __x___x_xx_x_xxx_xx_xxx CopyAttachmentAsNew(_xxxxxxx_x____x__xxx___ thread, __x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string newName)
        {
            try
            {
                thread.__x_xx__x__xxx_x____xx__("¯×ç¼½ÐÑºÃÎ¿¸¬Á©§¼ÖèÌIìMæÏ¤¯¯§", System.Array.Empty<string>());
                thread.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx.__xxxxx_x__xx___x__x____();

                // newName is passed for both name arguments, and DateTime.Now is local time, not
                // UTC.
                var copy = new __x_xxxxxx_xxxx___x___.AttachmentEntity(thread._x____x_xx___xxx_x_xx_x, attachment.SourceId, attachment.SourceType, newName, newName, attachment.DataLength, DateTime.Now, attachment.Type, attachment.Position);

                // The file step takes the new entity first and the original second, and it runs
                // before either follow-up call.
                __x_________x____xx_x_x_.__xxxx_x___x_x_xxxx__x_x(thread._x_x_____xxx__x_________, copy, attachment);

                if (!_x_________x________x(thread, copy, true, null, true, "")._x_xx_x__xx_xxx__xx_x())
                {
                    throw new Exception("åæù\u0081£“Þê¤Ù½¯ÄÆ©°ÈÕ\u0085\u0082\u008C6Ó<\"#0<í  j)e.pa?\\rt\u007F@~/7-$ú)+óû\u0096\u008C\u0097ÏÅ¯É?q");
                }

                // This call works on the original's Id and runs only after the call on the copy
                // has succeeded.
                if (!_x_xx__x____x___x_xx(thread, attachment.Id, true)._x_xx_x__xx_xxx__xx_x())
                {
                    throw new Exception("\\@ACSYd?=y\u0012\u0002\u0003\u001A\næª÷ñóÃ");
                }

                return __x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(new List<__x_xxxxxx_xxxx___x___.AttachmentEntity>() { copy });
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__("º¦ï´×Ø", ex), 4045);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(ex.Message);
            }
        }
        #endregion

        #region move attachment

        /// <summary>
        /// Sets a new Position, persists it, logs the change with old and new positions as strings,
        /// then records Update entries and makes source-level calls in the same way as a rename.
        /// </summary>
        public __x___x_xx_x_xxx_xx_xxx _x_xxxxx__x__xx_x_x__xx(_xxxxxxx_x____x__xxx___ thread, Guid attachmentId, double position)
        {
            if (!thread._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_();
            }

            try
            {
                var attachment = thread.__________xx__xxxxxx___x._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.AttachmentEntity>(attachmentId);
                // The old position is captured as a string before it is overwritten, because the
                // change log takes strings.
                string oldPosition = attachment.Position.ToString();

                // Any double is accepted; nothing checks its range or its order against sibling
                // attachments.
                attachment.Position = position;
                thread.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_(attachment, true, false);

                if (oldPosition != "")
                {
                    ___x_______x__xxxx_xx(thread, (__x_xxxxxx_xxxx___x___.__x_x_x____xxx_x__xx__)attachment, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedPosition, oldPosition, attachment.Position.ToString());

                    // update files
                    thread.__x_xx__x__xxx_x____xx__("¢ÓÄòÏÇ\u0082êüÏ°Ô\u0093ÛìÎêàèÉÝÿ¡¿ñ¢ÕÇô¥ÌÏÒËÇÉÄÏ\t¼æ¾å", System.Array.Empty<string>());
                    thread.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx.__xxxxx_x__xx___x__x____();
                    thread.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._____x_xx___x___x_x_x__(new ___xx_x_x__xx_xx_xxx____(attachment.Id));

                    thread.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx<__x_xxxxxx_xxxx___x___.AttachmentEntity>(attachment, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);
                    // Unlike the rename, both Update records here are made after the Position
                    // change was persisted.
                    thread.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_<__x_xxxxxx_xxxx___x___.AttachmentEntity>(attachment, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

                    // The source helper runs here for every source type, and an extra call on the
                    // source id comes before the two calls the rename also ends with.
                    _xx_x_x_xxxxx_x______xx_(thread, attachment.SourceId, true);
                    thread.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(attachment.SourceId);
                    thread.__xx_x_xxx_x__x_xxxxx_xx._xx__x__x_x_xx_xx_____x(attachment.SourceId, false);
                    thread.__xx_x_xxx_x__x_xxxxx_xx._x__x___xx_xxx_xx___xx__(attachment.Id);
                }

                return __x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(new List<__x_xxxxxx_xxxx___x___.AttachmentEntity>() { attachment });
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__("/\u007F}üýþà", ex), 4088);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(ex.Message);
            }
        }
        #endregion
    }
}
