/*
 * Reads and writes the attachments of a thought, opening a connection from the brain for each
 * lookup and disposing it before the method returns. SaveNote is the only writer: it prefixes the
 * note text with a UTF-8 byte order mark, reuses an attachment found through GetLatestAttachment
 * or builds a new one, and writes the bytes. After the write it reports emptiness through
 * IsNoteEmpty, then either marks the attachment for empty text or inserts or updates it and
 * records the change. The read methods share one shape: an optional check through
 * ____x___xx__xxxxxx___, a single query on the connection, and a catch that logs the exception and
 * returns its text as a failure result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Returns the newest attachment of the thought by FileModificationDateTime, or null when
        /// none qualifies. An Undefined noteType matches every note type, and excludedAttachmentId,
        /// when given, drops that one attachment so a caller can ask for the next one.
        /// </summary>
        private __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ GetLatestAttachment(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__ noteType = __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined, Guid? excludedAttachmentId = null)
        {
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
            {
                // Only attachments whose _x_xxx_x_xx__x__xxx__x is true are considered, and
                // sorting descending puts the most recently modified first. Ties keep no defined
                // preference between equal timestamps.
                List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> attachments = Enumerable.ToList(Enumerable.OrderByDescending(Enumerable.Where(connection.___x_xx__xx____xxx_x___x(thoughtId), (__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment._x_xxx_x_xx__x__xxx__x && (noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined || attachment.NoteType == noteType) && (!excludedAttachmentId.HasValue || attachment.Id != excludedAttachmentId.Value)), (__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.FileModificationDateTime));
                if (attachments.Count > 0)
                {
                    return attachments[0];
                }
            }
            return null;
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx SaveNote(_xx_xx_xxxxxx_x_x_x_x_x context, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ attachmentType, string text, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__ noteType)
        {
            // When this check fails, nothing is read or written and the result comes from
            // __xxx_xxx___x______xx_.
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }
            // Runs after the check above, so an Undefined note type is only rejected by an
            // exception once that check has passed.
            if (noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined)
            {
                throw new Exception(_x____xx_x__xx_xx__xxx_("Og{sI][W\u0019#& ;3\u0017J\u0013\u001D_¶", "=Ó¥J"));
            }
            // The stored bytes are the UTF-8 text preceded by the three-byte UTF-8 byte order
            // mark. For example, "ab" gives 2 bytes, so data holds 5: 239, 187, 191, then the two
            // letters.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] data = new byte[bytes.Length + 3];
            data[0] = 239;
            data[1] = 187;
            data[2] = 191;
            for (int i = 0; i < bytes.Length; i++)
            {
                data[i + 3] = bytes[i];
            }
            // First looks for the newest attachment of any note type. That lookup decides both
            // noteWasMissing and whether the note type must be searched again.
            __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment = this.GetLatestAttachment(context._xx_xx___x_x_x_x_x___x_x, thoughtId, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined, null);
            // True only when the thought has no qualifying attachment of any type. This differs
            // from isNewAttachment, which is set later.
            bool noteWasMissing = attachment == null;
            string name = ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(noteType);
            // The newest attachment is kept when its Name matches the name for noteType or when
            // the text is empty. Otherwise the search is narrowed to noteType. For example, if the
            // newest is a text note, rich text is being saved and the text is not empty, the
            // newest rich note is reused, or a new one is created when none exists.
            if (attachment == null || (name != attachment.Name && text.Length != 0))
            {
                if (attachment != null)
                {
                    attachment = this.GetLatestAttachment(context._xx_xx___x_x_x_x_x___x_x, thoughtId, noteType, null);
                }
                else
                {
                    attachment = null;
                }
            }
            bool isNewAttachment;
            if (attachment == null)
            {
                isNewAttachment = true;
                // Both rich note types are stored with the RTF format. Every other note type is
                // stored as Text.
                __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___ format = (noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.RichNoteWithParagraphGaps || noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.RichNoteWithNoParagraphGaps) ? __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.RTF : __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.Text;
                // The recorded length is data.Length, which includes the three byte order mark
                // bytes. A new attachment starts at position 0.0 and uses the same name for both
                // name arguments.
                attachment = new __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______(context.___x__x_x_xxxxxxx_x_x__, thoughtId, attachmentType, name, name, (long)data.Length, DateTime.UtcNow, format, 0.0);
                attachment.NoteType = noteType;
            }
            else
            {
                // A reused attachment keeps its Id and name. Its note type, modification time and
                // length are overwritten to match the new content.
                isNewAttachment = false;
                attachment.NoteType = noteType;
                attachment.FileModificationDateTime = DateTime.UtcNow;
                attachment.DataLength = data.Length;
            }
            _xxxxxxxxxxx__x__x_x_x_._xxx_xxx_x_x__x_xx_x_x_ writeResult;
            // The content is written before the attachment is inserted or updated through the
            // context, and the memory stream is disposed as soon as the write call returns.
            using (Stream stream = new MemoryStream(data))
            {
                writeResult = this._____xx__xxxxxx_x_x__xx._xxx__xxxxx_x_xx_x___x_x(context._xx_xx___x_x_x_x_x___x_x, attachment, stream, true);
            }
            // On a failed write, the method returns a failure with no messages. The emptiness call
            // and the insert or update below do not run.
            if (!writeResult.IsSuccess())
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
            }
            // _____x___x__________x__ receives true when the note has content after IsNoteEmpty's
            // stripping and false when it does not. Text with only whitespace therefore passes
            // false here.
            if (IsNoteEmpty(text, noteType))
            {
                this._____x___x__________x__(context, thoughtId, false);
            }
            else
            {
                this._____x___x__________x__(context, thoughtId, true);
            }
            // This tests the raw length, not IsNoteEmpty. Whitespace-only text reaches the insert
            // or update branch even though false was passed above.
            if (text.Length == 0)
            {
                this.__x__xxxxxxxxxx____xx_x_(context, attachment.Id, true);
                // For a Markdown note, the newest other attachment of the thought gets the same
                // call. It is found by excluding this attachment's Id.
                if (attachment.NoteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.MarkdownText)
                {
                    __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ otherAttachment = this.GetLatestAttachment(context._xx_xx___x_x_x_x_x___x_x, thoughtId, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined, attachment.Id);
                    if (otherAttachment != null)
                    {
                        this.__x__xxxxxxxxxx____xx_x_(context, otherAttachment.Id, true);
                    }
                }
            }
            else
            {
                // New attachments are inserted, and existing ones are updated through the context.
                if (isNewAttachment)
                {
                    context._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(attachment);
                }
                else
                {
                    context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(attachment, true, true, false);
                }
                // Chosen by noteWasMissing, not isNewAttachment. When a text note exists and a
                // first rich note is created, isNewAttachment is true but the second value is
                // passed, because an attachment of some type already existed.
                this._xx____x_xxxxx__x_____x_(context, attachment, noteWasMissing ? __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx._x_x__x___xx_xx____x_x : __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx._____xx_xx___xx_x_x___, null, null);
            }
            // Only these two attachment types trigger a further call for the thought. Other types
            // end the method here.
            if (attachmentType == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x)
            {
                context._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[]
                {
                    thoughtId
                }).___x__x_xxxxxx____x___xx(thoughtId, true);
            }
            else if (attachmentType == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_)
            {
                context._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new Guid[]
                {
                    thoughtId
                }).___x__x_xxxxxx____x___xx(thoughtId, true);
            }
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        /// <summary>
        /// Decides whether a note has no meaningful content. Null is empty. Otherwise the text is
        /// reduced according to the note type, trimmed of whitespace, and checked for zero length.
        /// </summary>
        public static bool IsNoteEmpty(string text, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__ noteType)
        {
            if (text == null)
            {
                return true;
            }
            // For either rich type, the two patterns held in the fields are applied in order
            // before trimming, so the result depends on that order.
            if (noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.RichNoteWithNoParagraphGaps || noteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.RichNoteWithParagraphGaps)
            {
                text = _x_xx_x____x___x___x___.Replace(text, string.Empty);
                text = _xx_____xx__xx__xxxxxxx.Replace(text, _x____xx_x__xx_xx__xxx_("\u0016", "Ym*E\u001B?Yð\nö\u0019\u0084\u001Fá"));
                text = text.Trim();
            }
            else
            {
                // Non-rich notes have every occurrence of one string removed before trimming. For
                // example, a plain note of "   " trims to length 0 and counts as empty.
                text = text.Replace(_x____xx_x__xx_xx__xxx_("\u0011", "Å\u000CØp\u0095\u007FT§"), "");
                text = text.Trim();
            }
            return text.Length == 0;
        }

        /// <summary>
        /// Looks up attachments across the brain by format and name, with no thought or permission
        /// check. An empty match gives a successful empty list.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ FindAttachments(__x___x_x__x_x_xx_x_x_ brain, __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___ format, string name)
        {
            List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> list = new List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> found = connection.___xxx_xx_x__xxxxxxxxxx_(format, name);
                    if (found.Count > 0)
                    {
                        list.AddRange(found);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the exception text and returned as a failure
                // carrying ex.ToString(), so callers never see the exception itself.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "\u000E\u007FÃ`K\"") + string.Format("{0}", ex), new object[0]), 479);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxxx_xx_xxxxx_xx_x__(new List<string>
                {
                    ex.ToString()
                });
            }
            return _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___._x_x__xxx_______xxx___xx(list);
        }

        /// <summary>
        /// Returns the thought's attachments through the single-argument ___xxx_xx_x__xxxxxxxxxx_
        /// query, after the check on brain, thought and type. Exceptions become a failure result
        /// holding their text.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ GetAttachments(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ attachmentType)
        {
            if (!this.____x___xx__xxxxxx___(brain, thoughtId, attachmentType))
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxx_xxx___x______xx_();
            }
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    return _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___._x_x__xxx_______xxx___xx(connection.___xxx_xx_x__xxxxxxxxxx_(thoughtId));
                }
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("1\u0018ðßýéìÂØÐÐ\u0082¾¥¹¼\u008E\u0080\u0091\u0095wy1}gEHDO+&>m~", "") + string.Format("{0}", ex), new object[0]), 499);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxxx_xx_xxxxx_xx_x__(new string[]
                {
                    ex.ToString()
                });
            }
        }

        /// <summary>
        /// Gives the smallest Position among the thought's attachments, wrapped in a result, after
        /// the same check as the other readers.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<double> GetMinimumAttachmentPosition(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ attachmentType)
        {
            if (!this.____x___xx__xxxxxx___(brain, thoughtId, attachmentType))
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<double>>.__xxx_xxx___x______xx_();
            }
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> attachments = connection.___xxx_xx_x__xxxxxxxxxx_(thoughtId);
                    double position = 0.0;
                    // With no attachments the value stays 0.0. Otherwise it is the true minimum,
                    // so positions 2.5, -1 and 4 give -1, and positions 3 and 5 give 3, not 0.
                    if (attachments.Count > 0)
                    {
                        position = Enumerable.Min(Enumerable.Select(attachments, (__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment) => attachment.Position));
                    }
                    return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<double>.__xxxxxxx____xx___x____x(position);
                }
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "[Ðf³±À±\u0098>\u0008Ê÷\u000F") + string.Format("{0}", ex), new object[0]), 521);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<double>>.__xxxx_xx_xxxxx_xx_x__(new string[]
                {
                    ex.ToString()
                });
            }
        }

        /// <summary>
        /// Unlike GetAttachments, this calls ___x_xx__xx____xxx_x___x, the query
        /// GetLatestAttachment filters. Here its results are returned unfiltered and unsorted.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ GetThoughtAttachments(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ attachmentType)
        {
            if (!this.____x___xx__xxxxxx___(brain, thoughtId, attachmentType))
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxx_xxx___x______xx_();
            }
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    return _xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___._x_x__xxx_______xxx___xx(connection.___x_xx__xx____xxx_x___x(thoughtId));
                }
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("ÏêâÜÈÇóÍ´¦\u00AD½±\u0086\u0084\u0085\u008B bvvyS^XWQ|m", "1\u008Cj`vJÉNL") + string.Format("{0}", ex), new object[0]), 539);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxxx_xx_xxxxx_xx_x__(new string[]
                {
                    ex.ToString()
                });
            }
        }

        /// <summary>
        /// All work runs synchronously on the calling thread, and each outcome is wrapped in a
        /// completed task with Task.FromResult. No exception escapes as a faulted task.
        /// </summary>
        public Task<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___> FindThoughtAttachmentsAsync(__x___x_x__x_x_xx_x_x_ brain, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ attachmentType, string name)
        {
            if (!this.____x___xx__xxxxxx___(brain, thoughtId, attachmentType))
            {
                return Task.FromResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>(_xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxx_xxx___x______xx_());
            }
            List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> list = new List<__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = this._xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    // The query result replaces the empty list, so a failed or skipped query never
                    // leaves list null for the success path.
                    list = connection.___xxx_xx_x__xxxxxxxxxx_(thoughtId, name);
                }
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("7\u0012\nÄøçûÂÀÂÓÓ°¸\u0090\u00A0®\u0086\u0083\u0090Üasq|PSGZRyj", "") + string.Format("{0}", ex), new object[0]), 558);
                return Task.FromResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>(_xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>.__xxxx_xx_xxxxx_xx_x__(new List<string>
                {
                    ex.ToString()
                }));
            }
            // Reached only when the query finished without an exception, with whatever list it
            // returned.
            return Task.FromResult<_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>(_xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___._x_x__xxx_______xxx___xx(list));
        }
    }
}
