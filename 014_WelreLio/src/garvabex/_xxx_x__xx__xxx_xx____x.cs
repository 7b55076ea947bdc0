/*
 * Stores a new note in the brain with optional undo entries, reads and saves one record per user,
 * and runs a per-note operation over a note and the notes whose location lies beneath it. The
 * note-storing method checks the location and name lengths and a user flag before it changes
 * anything. Inside a try block it then prepares undo state, writes any content, stores the note,
 * registers undo and redo pairs, and refreshes other brain state chosen by the note's source type.
 * The save method reads the stored record through a separate database context, takes over its Id,
 * and writes only when the record differs. The last method handles the parent note first and then
 * each matching child, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex._xx_xx___x_xxxx_xxxx___x;

namespace WelreLio.garvabex
{

    /// <summary>
    /// File Manager
    /// </summary>
    public partial class _xxx_x__xx__xxx_xx____x
    {
        /// <summary>
        /// Failures are returned as results carrying messages rather than thrown; exceptions are
        /// thrown only while a debugger is attached. On success the result wraps a list that holds
        /// just this note.
        /// </summary>
        public __x_x_x_xxxxxxx_x_xxx_x _xxxxxxx___xxx_x__x(_xx__x_x__x___x_xx_x__xx brain, ____x_______xxx_x_x__xxx note, bool addUndo, Stream fileStream = null,
            bool copyAttachments = true, string attachmentPath = "")
        {
            // A location longer than 1024 characters is rejected at once, so no undo entry,
            // content write or store call has happened yet.
            if (note.Location.Length > 1024)
            {
                return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._xx__x_____x__xxx_____x_(new string[] { _xxx____xxx__x_x_x_x_x_x("{5<.55\t\u000E\u001C\r\u00A0âööùÆÎÔÜ\u009F«¬¬û\u008E\u0086\u0093\u0096\u008Aobz;NL^PJ-b", "¹ëp$åø\u0093\n¡\u001Bùoa9-±") });
            }

            // The name limit applies only to the two types tested here, and a null name skips the
            // check. The message joins the limit value and the note's location.
            if (note.Name != null && note.Name.Length > __x__xx_xxxxxxxx_x____x)
            {
                if (note.Type == ___xx__xxx_x_x_x___xxxxx.__xx_xx_xx____xxxxxxx_ || note.Type == ___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_)
                {
                    return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._xx__x_____x__xxx_____x_(new string[] { string.Concat(_xxx____xxx__x_x_x_x_x_x("ZV]QTV()=.A\r\u0017\u0015\u0018áï÷ý\u0080ÊÏÍ\u009Cª¤¥½\u00AD\u0088\u008C\u0098Ûmk|}?JHZ\\6!p88E", ""), $"{__x__xx_xxxxxxxx_x____x}", _xxx____xxx__x_x_x_x_x_x("¾\u009D\u0094", ""), note.Location) });
                }
            }

            // This check runs outside the try block and returns a failure result with no message
            // text.
            if (!brain.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
            {
                return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._x____x_x_x___x____xx__();
            }

            try
            {
                // Each branch calls the same brain method with a different label. Wallpaper is
                // tested first, then brain icon, so a note with several flags set takes only the
                // first matching branch. Only the flagged-source branch and the final branch also
                // pass the note's SourceId.
                if (addUndo)
                {
                    if (note.IsWallpaper)
                    {
                        brain.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("\u00033\0\u0004\\*åóÙôðÏÚÐÈÚ´", ""), Array.Empty<string>());
                        brain.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_xxx___x____x__xxxxx__();
                    }
                    else if (note.IsBrainIcon)
                    {
                        brain.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("î¬\u00AD¿ù\u008D\u0080\u0098±\u0088c`~^}JB", "i':ðØ§6\u0005\u0094]"), Array.Empty<string>());
                    }
                    else if (note._xxxx_____xx_xxxxxxx)
                    {
                        brain.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("", "ËâW¸Ê\u0089}\u001CªîKL\u0088FK"), Array.Empty<string>());
                        brain.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(__x_x___xx_x___xxxx__x.___x_xx_x___x__xx__x_xx_(note.SourceId));
                    }
                    else if (note.Type == ___xx__xxx_x_x_x___xxxxx.__x_xxxxx___x____xx_xxxx)
                    {
                        brain.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("", "\u00840òß¦k4"), Array.Empty<string>());
                    }
                    else
                    {
                        brain.___x__xx_xxx__x__xx__xxx(_xxx____xxx__x_x_x_x_x_x("Wgtx0dHW{5<.55\t\u000E\u001C\r", "¯#iÅ?\u001B#"), Array.Empty<string>());
                        brain.__xx_xx_______._x__xx_xx____x__x_x_xx__._x_____xx___xxx___x_xx(__x_x___xx_x___xxxx__x.___x_xx_x___x__xx__x_xx_(note.SourceId));
                        brain.__xx_xx_______._x__xx_xx____x__x_x_xx__.____x__x_____xxx_x____();
                    }
                }

                // Name normalization is skipped for these three types, and their names are stored
                // as given.
                if (note.Type != ___xx__xxx_x_x_x___xxxxx._xx_xxx__xx_xxxx_x_xx && note.Type != ___xx__xxx_x_x_x___xxxxx._x____x_x_xxxx_xxx_x_x_ && note.Type != ___xx__xxx_x_x_x___xxxxx._xxx_xxxx___xx_x___xxx_)
                {
                    note.Name = _______xxx__x_x_x__x____._xxxxxxx_x__x___xxxx(note.Name);
                }

                // A supplied stream always takes priority. Without one, only the two listed types
                // get a content call, and every other type stores no content here.
                if (fileStream != null)
                {
                    _xx__x_xx____xxx____._xx_xxx__xxxx_x__x_____(brain.____xx___x_xxxx_xx_xx_x_, note, fileStream, false);
                }
                else if (note.Type == ___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ || note.Type == ___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx)
                {
                    _xx__x_xx____xxx____.__x____x__xx_x___xx_xx_x(brain.____xx___x_xxxx_xx_xx_x_, note);
                }

                // The note is stored before the next call, which gets the note, a value derived
                // from it for the Created kind, and its possibly normalized name.
                brain.____xx_x_xx__xxx___xx_x.___x___xxxxx__x_x_xx___x<____x_______xxx_x_x__xxx>(note);

                __x____x_x__xxx_xx_xx__x(brain, (_x___x__xxx_xx_x____xx__)note, _xxx____xx_x_x_xx_xx_xx(note, _x_x_x_x_x__x___x_xxx__x._xx_xx____x_x___x___x_xx.Created), null, note.Name);

                // Undo entries are registered only after the store has succeeded. An exception
                // earlier in the block therefore leaves no undo or redo pair behind.
                if (addUndo)
                {
                    if (!note.IsWallpaper && !note.IsBrainIcon)
                    {
                        // Attachment undo entries are added only for these four types, and never
                        // for wallpaper or brain icon notes.
                        if (note.Type == ___xx__xxx_x_x_x___xxxxx.__xx_xx_xx____xxxxxxx_ || note.Type == ___xx__xxx_x_x_x___xxxxx.__xxxxxx__xxx_x_________ || note.Type == ___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_
                            || note.Type == ___xx__xxx_x_x_x___xxxxx.__x_xxxxx___x____xx_xxxx)
                        {
                            // Both conditions must hold to use the caller's path. If
                            // copyAttachments is false or the path is null or empty, the trash
                            // route below is used instead.
                            if (copyAttachments && !string.IsNullOrEmpty(attachmentPath))
                            {
                                brain.__xx_xx_______.___x___xxx___x__x______<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.MoveAttachmentToPath, attachmentPath);
                                brain.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.RestoreAttachmentFromPath, attachmentPath);
                            }
                            else
                            {
                                // The same new id is passed to both calls, so the restore entry
                                // points at the exact trash entry that the move entry creates.
                                Guid trashId = Guid.NewGuid();

                                brain.__xx_xx_______.___x___xxx___x__x______<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.MoveAttachmentToTrash, trashId);
                                brain.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.RestoreAttachmentFromTrash, trashId);
                            }
                        }
                    }

                    // The undo side deletes the note and the redo side inserts it again with its
                    // type. These are registered after the attachment pair.
                    brain.__xx_xx_______.___x___xxx___x__x______<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.Delete);
                    brain.__xx_xx_______._xxxxx__xx__xxx_xxxxx___<____x_______xxx_x_x__xxx>(note, ___xxxx_x_____xx_x_x__.Insert, note.Type);

                }

                // Wallpaper and brain icon notes get a single follow-up call. Other notes, except
                // the two excluded types, are handled by source type, and any source type not
                // listed gets nothing.
                if (note.IsWallpaper || note.IsBrainIcon)
                {
                    _x__xx_xxx__xx_____x_xx_(brain);
                }
                else if (note.Type != ___xx__xxx_x_x_x___xxxxx._x____x_x_xxxx_xxx_x_x_ && note.Type != ___xx__xxx_x_x_x___xxxxx._xxx_xxxx___xx_x___xxx_)
                {
                    if (note.SourceType == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.__x_______x_xx__x_xxxx__)
                    {
                        // For this source type the source is handled first, and then the brain is
                        // passed the source id.
                        __xxx_x_xxxxxx__xxxx_x__(brain, note.SourceId, true);

                        brain._xx______xx_xx__xx_x_x.__x_x___xx__x_x_xxx_x_x_(new Guid[] { note.SourceId });
                        // The two calls that also involve the new note's own Id are skipped when
                        // the note carries the flag tested here.
                        if (!note._xxxx_____xx_xxxxxxx)
                        {
                            brain._xx______xx_xx__xx_x_x._x___xx__x_x_xxx_x___x_(note.SourceId, false);
                            brain._xx______xx_xx__xx_x_x._x_x_____xx__xx___x_(new Guid[] { note.Id });
                        }
                    }
                    else if (note.SourceType == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__._xx_x__x____x_xxxx___)
                    {
                        // The call for the source id returns an object, and the next call runs
                        // directly on it; after that the new note's Id is passed as well.
                        brain._xx______xx_xx__xx_x_x._x__xx__x___x__x_xxxx__(new Guid[] { note.SourceId })._x___xx__x_x_xxx_x___x_(note.SourceId, false);
                        brain._xx______xx_xx__xx_x_x._x_x_____xx__xx___x_(new Guid[] { note.Id });
                    }
                    else if (note.SourceType == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.__xxxxxxxx___xxxx__x____)
                    {
                        brain._xx______xx_xx__xx_x_x.___xx____xxxxxxx__x_____();
                    }
                }

                return __x_x_x_xxxxxxx_x_xxx_x._x_____xx_x__xx____xx__(new List<____x_______xxx_x_x__xxx> { note });
            }
            catch (Exception ex)
            {
                // The exception is logged with code 889. Plain throw keeps the original stack
                // trace when a debugger is attached.
                _xxxxx_xx___xxxx__xx.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xxx____xxx__x_x_x_x_x_x("£ï\u009B", "\u0013\\\u000FZßsDëÕ1"), new object[] { ex }), 889);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;

                return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._xx__x_____x__xxx_____x_(new string[] { ex.ToString() });
            }
        }
        

        /// <summary>
        /// The record is looked up by userId in a context built from the given user, and the using
        /// block disposes of it. If the user flag is false, the result is a failure with no
        /// message. If no record exists, the result is a failure with a code and a message.
        /// </summary>
        public __x__x_x__xxxxxxx_xx_xx<___xx___xx_x_xxxx__x_x_> ___x____xxx____xxx___x_x(__xx_xx___xx__x_xxx____x user, Guid userId)
        {
            if (!user._x_xx_xx__x___xxx_xx)
            {
                return ________x______xxx__x__<__x__x_x__xxxxxxx_xx_xx<___xx___xx_x_xxxx__x_x_>>._x____x_x_x___x____xx__();
            }

            using (BrainDatabaseContext db = __x___x_x__x_x__x____x__.__x____xxx____xx__x___xx(user))
            {
                ___xx___xx_x_xxxx__x_x_ record = db._x___xxxxx_xx_xxxx___x_x(userId);

                if (record != null)
                {
                    return __x__x_x__xxxxxxx_xx_xx<___xx___xx_x_xxxx__x_x_>._x__xx_x___x___xx__xx_x(record);
                }

                return ________x______xxx__x__<__x__x_x__xxxxxxx_xx_xx<___xx___xx_x_xxxx__x_x_>>._xx__x_____x__xxx_____x_(____xxx_xxxxxxx___xx_xx_.____xx_x_xx_xxx____x_x, _xxx____xxx__x_x_x_x_x_x("`ZHc,>-1\u0002", ""));
            }
        }

        /// <summary>
        /// Every path that passes the flag check returns the same success value with null, whether
        /// the record was inserted, updated or left unchanged.
        /// </summary>
        public _xxx_xx____xx_x__xxxx___ __x___xx_________x__(_xx__x_x__x___x_xx_x__xx brain, ___xx___xx_x_xxxx__x_x_ record)
        {
            if (!brain.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
            {
                return ________x______xxx__x__<_xxx_xx____xx_x__xxxx___>._x____x_x_x___x____xx__();
            }

            bool isNew;
            __x__x_x__xxxxxxx_xx_xx<___xx___xx_x_xxxx__x_x_> existing = ___x____xxx____xxx___x_x(brain.____xx___x_xxxx_xx_xx_x_, record.UserId);
            if (existing._xx_x_xxxx__x_x_xxx_x__())
            {
                ___xx___xx_x_xxxx__x_x_ stored = existing.Item;
                // The stored Id is copied before Equals runs, so differing Ids alone never count
                // as a change. If everything else matches, nothing is written.
                record.Id = stored.Id;
                if (stored.Equals(record))
                {
                    return _xxx_xx____xx_x__xxxx___._x_xx___xxx__xx___x_x___(null);
                }
                isNew = false;
            }
            else
            {
                isNew = true;
            }

            if (isNew)
            {
                // A new record is inserted; an existing one is updated with both boolean options
                // set to false.
                brain.____xx_x_xx__xxx___xx_x.___x___xxxxx__x_x_xx___x<___xx___xx_x_xxxx__x_x_>(record);
            }
            else
            {
                brain.____xx_x_xx__xxx___xx_x._x____xxxxxx____xxxxx___<___xx___xx_x_xxxx__x_x_>(record, false, false);
            }

            return _xxx_xx____xx_x__xxxx___._x_xx___xxx__xx___x_x___(null);
        }

        /// <summary>
        /// The note is looked up by id, and a missing note returns a failure result with a message.
        /// </summary>
        public __x_x_x_xxxxxxx_x_xxx_x ___xx__xx____xx_x__xx_xx(_xx__x_x__x___x_xx_x__xx brain, Guid noteId, bool addUndo)
        {
            __xx_xx___xx__x_xxx____x user = brain.____xx___x_xxxx_xx_xx_x_;

            if (!user.__x_xx_xx_________x____x)
            {
                return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._x____x_x_x___x____xx__();
            }

            ____x_______xxx_x_x__xxx note = brain.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<____x_______xxx_x_x__xxx>(noteId);

            if (note == null)
            {
                return ________x______xxx__x__<__x_x_x_xxxxxxx_x_xxx_x>._xx__x_____x__xxx_____x_(new string[] { _xxx____xxx__x_x_x_x_x_x("ÄøçûÂÀÂÓÓ°ë¼¶\u0094Ç\u0088\u009A\u0089jo", "6SÓ(.g§U\u0014þÖ\u0081ø") });
            }

            // The parent note is processed with the final argument true. Each child below is
            // processed with false.
            __x_x_x_xxxxxxx_x_xxx_x result = _xx__x_x_x_xxxx_xxxxx_(brain, note, addUndo, true);

            if (result._xxxx__x_x___xx______xx_())
            {
                return result;
            }

            if (note.Type == ___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ || note.Type == ___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx)
            {
                // The location and each child's location are lowercased, so the prefix match
                // ignores case. The appended string stops a child from matching when its location
                // only shares the parent's leading characters.
                string locationPrefix = note.Location.ToLower() + _xxx____xxx__x_x_x_x_x_x("º", "");

                // Children are drawn from the notes tied to the parent's SourceId. ToList takes a
                // snapshot before any child is processed, so changes made during the loop do not
                // disturb the enumeration.
                foreach (____x_______xxx_x_x__xxx child in brain.____xx_x_xx__xxx___xx_x._x_xxxxx_xxx_x_x_xxx__x_(note.SourceId).Where((____x_______xxx_x_x__xxx item) => item.Location.ToLower().StartsWith(locationPrefix))
                    .ToList())
                {
                    result = _xx__x_x_x_xxxx_xxxxx_(brain, child, addUndo, false);
                    if (result._xxxx__x_x___xx______xx_())
                    {
                        return result;
                    }
                }
            }

            // On success the result wraps an empty list, not the notes that were processed.
            return __x_x_x_xxxxxxx_x_xxx_x._x_____xx_x__xx____xx__(new List<____x_______xxx_x_x__xxx>());
        }
    }
}
