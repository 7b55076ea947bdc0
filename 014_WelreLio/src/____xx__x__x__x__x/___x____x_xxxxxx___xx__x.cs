/*
 * Stores a thought's note text as an attachment and reads attachment data and note text back for a
 * thought. The save method checks the context, turns the text into UTF-8 bytes with a byte order
 * mark, then finds, reuses or creates the attachment. It writes the bytes through a memory stream
 * and, if that succeeds, updates flags, records and notifications in a fixed order. Each read
 * method checks the context or calls `_welnorax_xxx____x___x` first, opens a disposable executor
 * for that one call and wraps what the executor returns in a result object. Most readers catch
 * exceptions, log them and return a failure result, while the two text/date readers let exceptions
 * propagate. A private XOR routine turns the scrambled string arguments into the text used in
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
namespace WelreLio.____xx__x__x__x__x
{
    public partial class ___x____x_xxxxxx___xx__x
    {
        /// <summary>
        /// Returns the early failure result when the context flag is off, throws for an Undefined
        /// note type, and returns a failed result with a null list if the stream save fails.
        /// Otherwise it returns a success result built from null. The text must not be null,
        /// because Encoding.GetBytes and text.Length are both called on it.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ __x__x__x____x_x_xxx___(_xxxxxxx_x____x__xxx___ context, Guid thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ entryType, string text, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx noteType)
        {
            if (!context._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._x______xxxx______x__xx_();
            }
            // Undefined is rejected here because a concrete note type is needed below to pick the
            // file name and the storage format.
            if (noteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Undefined)
            {
                throw new Exception(_xxxxx___________xxxxx_("", "è\u001EYQÄ¼v\u0002>p"));
            }
            WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__ saveResult;
            // The stored bytes are the three-byte UTF-8 byte order mark followed by the encoded
            // text. For text "ab" that gives 2 text bytes and a 5-byte array, and that length is
            // what DataLength and the constructor receive.
            byte[] textBytes = Encoding.UTF8.GetBytes(text);
            byte[] data = new byte[textBytes.Length + 3];
            data[0] = 0xEF;
            data[1] = 0xBB;
            data[2] = 0xBF;
            for (int index = 0; index < textBytes.Length; index++)
            {
                data[index + 3] = textBytes[index];
            }
            // This first lookup passes Undefined and null, so it is not narrowed to the requested
            // note type. Its result alone decides hadNoNote, which later picks the change kind.
            WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment = _x___x_xxx__xx__xxx__x(context._x_x_____xxx__x_________, thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Undefined, null);
            bool hadNoNote = (attachment == null);
            string fileName = WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.__xxxxx____x_xxxxxxxx__(noteType);
            // If a note exists but has a different file name than the requested type's, and the
            // new text is not empty, the lookup is redone for the requested type. That second
            // lookup may find nothing, which leads to creating a new attachment. When no note was
            // found, the inner else only sets null again.
            if (attachment == null || (fileName != attachment.Name && text.Length > 0))
            {
                if (attachment != null)
                {
                    attachment = _x___x_xxx__xx__xxx__x(context._x_x_____xxx__x_________, thoughtId, noteType, null);
                }
                else
                {
                    attachment = null;
                }
            }
            bool isNew;
            if (attachment == null)
            {
                isNew = true;
                // Only the two rich note types are stored in Rich format; every other type,
                // MarkdownText included, is stored as Plain.
                WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_ format = (noteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.RichNoteWithParagraphGaps || noteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.RichNoteWithNoParagraphGaps) ? WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Rich : WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Plain;
                // Name and file name both take the name derived from the note type. The size is
                // the length including the three marker bytes, and the last argument is 0.
                attachment = new WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity(context._x____x_xx___xxx_x_xx_x, thoughtId, entryType, fileName, fileName, data.Length, DateTime.UtcNow, format, 0);
                attachment.NoteType = noteType;
            }
            else
            {
                // An existing attachment is updated in place: its type, modification time (UTC)
                // and length change, and its identity is kept.
                isNew = false;
                attachment.NoteType = noteType;
                attachment.FileModificationDateTime = DateTime.UtcNow;
                attachment.DataLength = data.Length;
            }
            // The memory stream wraps the prepared array and is disposed right after the save
            // call, so the save must finish reading it before it returns.
            using (Stream stream = new MemoryStream(data))
            {
                saveResult = __x_________x____xx_x_x_.____x__xx_xxx_xx_x____xx(context._x_x_____xxx__x_________, attachment, stream, true);
            }
            if (!saveResult._x_xx_x__xx_xxx__xx_x())
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx((List<string>)null);
            }
            // The third argument is false when the text counts as empty after normalization and
            // true otherwise. This check uses the normalized text, while the branch below tests
            // only the raw length.
            if (_x_x______xx__x_xx__x__(text, noteType))
            {
                __xxx__x_x_xxx_xxxx_xxx(context, thoughtId, false);
            }
            else
            {
                __xxx__x_x_xxx_xxxx_xxx(context, thoughtId, true);
            }
            // Only truly zero-length text takes this path. Text of spaces alone is still saved and
            // recorded here, even though the check above treated it as empty.
            if (text.Length == 0)
            {
                _x_xx__x____x___x_xx(context, attachment.Id, true);
                if (attachment.NoteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.MarkdownText)
                {
                    // For a MarkdownText note, a second lookup passes this attachment's id as the
                    // last argument, and any note it finds gets the same call with true.
                    WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity otherNote = _x___x_xxx__xx__xxx__x(context._x_x_____xxx__x_________, thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Undefined, attachment.Id);
                    if (otherNote != null)
                    {
                        _x_xx__x____x___x_xx(context, otherNote.Id, true);
                    }
                }
            }
            else
            {
                // New attachments go through one context call and existing ones through another
                // with (true, false); isNew was fixed above before the save.
                if (isNew)
                {
                    context.__________xx__xxxxxx___x.___xx_xxx_xx__xxx____xx(attachment);
                }
                else
                {
                    context.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_(attachment, true, false);
                }
                // The change kind is Modified when the first lookup found no note at all, and
                // ModifiedCornerStoneNote when some note already existed, even if another
                // attachment was then used.
                ___x_______x__xxxx_xx(context, (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_x_x____xxx_x__xx__)attachment, hadNoNote ? WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.Modified : WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ModifiedCornerStoneNote, null, null);
            }
            // Every path that reaches this point sends a call for the attachment id. Only the two
            // listed entry types also send a call for the thought, each through a different
            // member.
            context.__xx_x_xxx_x__x_xxxxx_xx._x__x___xx_xxx_xx___xx__(new Guid[] { attachment.Id });
            if (entryType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.____x___x__x_xxx____xx_x)
            {
                context.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(new Guid[] { thoughtId })._xx__x__x_x_xx_xx_____x(thoughtId, true);
            }
            else if (entryType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__x_xx_xx_xxxx_xx___xxx_)
            {
                context.__xx_x_xxx_x__x_xxxxx_xx.____xxx____xx_x_xx_x___x(new Guid[] { thoughtId })._xx__x__x_x_xx_xx_____x(thoughtId, true);
            }
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }
        /// <summary>
        /// Returns true for null. For rich types it applies the two static fields' Replace calls
        /// and trims the result. For other types it removes one decoded string and trims. Plain "
        /// " therefore trims to "" and returns true, while "a" returns false.
        /// </summary>
        public static bool _x_x______xx__x_xx__x__(string text, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx noteType)
        {
            if (text == null)
            {
                return true;
            }
            if (noteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.RichNoteWithNoParagraphGaps || noteType == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.RichNoteWithParagraphGaps)
            {
                // The order matters: the first replacement removes its matches outright before the
                // second replaces its matches with a decoded string, and the final Trim only
                // strips what is left at the ends.
                text = _x_______xx_xx_______x_.Replace(text, String.Empty);
                text = _xx_xxx_______x_x_x_.Replace(text, _xxxxx___________xxxxx_("\u007F", "cªÕ{Bí\u0007Dã"));
                text = text.Trim();
            }
            else
            {
                text = text.Replace(_xxxxx___________xxxxx_("A", "[Ä`Êô"), "");
                text = text.Trim();
            }
            return text.Length == 0;
        }
        /// <summary>
        /// Queries attachments by format and name through a short-lived executor. Results are
        /// copied into a fresh list, so success always returns a list, empty when nothing matched.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx ___x__x___xxxxx_x____xxx(_xx_xxx_xx_xx__xxxxx___ context, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_ format, string name)
        {
            List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> attachments = new List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity>();
            try
            {
                using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
                {
                    List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> found = executor._xx__xxx__x____xx___xx_x(format, name);
                    if (found.Count > 0) attachments.AddRange(found);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from creating the executor or from the query are logged with the full
                // exception text before a failure result is returned.
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "B^¥üï\\\u000EÚøáw") + ex.ToString()));
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new List<string> { ex.Data.ToString() });
            }
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(attachments);
        }
        /// <summary>
        /// The check runs before any executor is opened, and failing it returns the same early
        /// failure kind as the save method. The executor's list for the thought is wrapped as it
        /// is, with no copy.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx __x_xxx___xxx_xx_xxx__(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ entryType)
        {
            if (!_welnorax_xxx____x___x(context, thoughtId, entryType))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_();
            }
            try
            {
                using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
                {
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(executor._xx__xxx__x____xx___xx_x(thoughtId));
                }
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("ËöîõÇßúØ²®¾\u0098\u0094\u0093\u008F\u0096\u0094in|mS\u0007KM_&:%10\u0008WT", "ç4d\u000C\u007F9\u009C×á") + ex.ToString()));
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new String[] { ex.ToString() });
            }
        }
        /// <summary>
        /// Returns the smallest Position among the thought's attachments, or 0 when it has none.
        /// For positions 3.5, 1.0 and 2.0 the result is 1.0. With only positive positions the empty
        /// case still gives 0.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<double> _xxx_x_x__x__xxx_x__x(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ entryType)
        {
            if (!_welnorax_xxx____x___x(context, thoughtId, entryType))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<double>>._x______xxxx______x__xx_();
            }
            try
            {
                using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
                {
                    List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> attachments = executor._xx__xxx__x____xx___xx_x(thoughtId);
                    double minPosition = 0;
                    // The count check is needed because Min on an empty sequence of doubles throws
                    // InvalidOperationException, which would otherwise reach the catch and become
                    // a failure.
                    if (attachments.Count > 0)
                    {
                        minPosition = attachments.Select((attachment) => attachment.Position).Min();
                    }
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<double>.___x_______x__xxx__xxx_x(minPosition);
                }
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u00A0\u008B\u0081±me{tUJoAH\")95:\u0008\u0019$\u0014ñàäþñË\u008CÖÂ¢\u00AD¿¢´\u008B\u0085ÈÙ", "ùZb1ÍÅv\u0086\u008DÖ") + ex.ToString()));
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<double>>._xx_x__x__x__x_x_____xxx(new String[] { ex.ToString() });
            }
        }
        /// <summary>
        /// Builds a seed by adding the first four key characters and wrapping the sum to a char.
        /// Each character is XORed with (seed + index * 7) % 255, so every mask lies from 0 to 254.
        /// The key needs at least four characters or an IndexOutOfRangeException is thrown, and an
        /// empty input returns an empty string.
        /// </summary>
        static string _xxxxx___________xxxxx_(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Follows the same guard, executor and error pattern as the reader above, but calls a
        /// different executor query for the thought.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx _x__xx_xx_xx______x__x_(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ entryType)
        {
            if (!_welnorax_xxx____x___x(context, thoughtId, entryType))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_();
            }
            try
            {
                using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
                {
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(executor._xx__xxx__x_x_x___x(thoughtId));
                }
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0016=+'\u0001\u0018:öýñôöÈÉÝÎ²èª®¾\u0081\u009B\u0086\u0090nf56", "§å\u0088;?\u008A") + ex.ToString()));
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new String[] { ex.ToString() });
            }
        }
        /// <summary>
        /// It returns a Task, but all the work runs at once on the caller's thread, and every
        /// outcome, failure included, is wrapped in an already finished Task.
        /// </summary>
        public Task<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx> __xx_____x___x___xx__xx_(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ entryType, string name)
        {
            if (!_welnorax_xxx____x___x(context, thoughtId, entryType))
            {
                return Task.FromResult(WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_());
            }
            List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> attachments = new List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity>();
            try
            {
                using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
                {
                    attachments = executor._xx__xxx__x____xx___xx_x(thoughtId, name);
                }
            }
            catch (Exception ex)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "\u001B¾á\u0084%(\u008C\t]Ço\u009D½") + ex.ToString()));
                return Task.FromResult(WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new List<string> { ex.Data.ToString() }));
            }
            return Task.FromResult(WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(attachments));
        }
        /// <summary>
        /// Returns the executor's text for the thought and date. A null text becomes a failure
        /// carrying an error code and a message. Exceptions are not caught here, so they reach the
        /// caller.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<string> __x_xx_xxx_____x_x_x_x__(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId, DateTime date)
        {
            if (!context._____xxxx_x__x_x_x__xxx)
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<string>>._x______xxxx______x__xx_();
            }
            using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
            {
                string text = executor._xx_x_x_x_xx_xxx_xxx__(thoughtId, date);
                if (text != null)
                {
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x(text);
                }
                else
                {
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<string>>._xx_x__x__x__x_x_____xxx(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x_x___xx_xxx___x_.___xxxx_x_xx__xx_x______, _xxxxx___________xxxxx_("", "\u0083|1»ð¦:r¡PC¹"));
                }
            }
        }
        /// <summary>
        /// Any value the executor returns, null included, is wrapped as a success, so callers must
        /// check the nullable date. Only the context flag produces a failure.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime?> ___x_xx__xx_x__xx_xxxxx_(_xx_xxx_xx_xx__xxxxx___ context, Guid thoughtId)
        {
            if (!context._____xxxx_x__x_x_x__xxx)
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime?>>._x______xxxx______x__xx_();
            }
            using (__x__xx___x_xx__x_x_x_x executor = __x____xxxxxx__xxx_x_x_.__x_xx__x__xxx_xxxxxx_x_(context))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime?>.___x_______x__xxx__xxx_x(executor.___xx_xx___x_x_xx_xx__(thoughtId));
            }
        }
    }
}
