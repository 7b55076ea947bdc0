/*
 * Writes and reads note content kept as stored blobs tied to an entity. The write path takes note
 * text, prefixes it with a UTF-8 byte order mark, and finds or creates the matching storage
 * record. It then writes the bytes and, depending on whether the text is blank, either flags the
 * record and any markdown companion or saves it and reports the final write result. Each read
 * method checks access and opens a connection. It then runs one query and wraps the rows, or the
 * logged exception text, in a result object. A private XOR routine builds the message strings used
 * in exceptions and logs.
 */
using System.Text;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public partial class _xxx_x__xx__xx_x_x__xxxx
    {
        /// <summary>
        /// Writes noteText for entityId and returns one of three results: permission denied, write
        /// failure, or success.
        /// </summary>
        public WriteNoteDataResult __xx_x__x___xx__x__x_xx_(SessionContext context, Guid entityId, BasementStorage.ContentDisposition disposition, string noteText, NoteType noteType)
        {
            // When this context flag is false, the method returns before any lookup or write takes
            // place.
            if (!context.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
            {
                return WriteNoteDataResult._x_xxxxxx____xx___xxxxx_();
            }

            if (noteType == NoteType.Undefined)
            {
                // Undefined is rejected before any bytes are built, because the type decides both
                // the file name and the storage format.
                throw new Exception(__xx_x_x_x_xx__xxx__xxx_("", "&êA{\u009E{"));
            }

            BlobWriteResult writeResult;
            // Builds data as the three-byte UTF-8 byte order mark followed by the encoded text;
            // for "ab", textBytes has 2 bytes and data has 5.
            var textBytes = Encoding.UTF8.GetBytes(noteText);
            var data = new byte[textBytes.Length + 3];
            data[0] = 239;
            data[1] = 187;
            data[2] = 191;
            for (var i = 0; i < textBytes.Length; i++)
            {
                data[i + 3] = textBytes[i];
            }

            // The first lookup always passes NoteType.Undefined, and isNew records only whether
            // this lookup found nothing.
            var storage = _xxxx___x_x_x__xxx_x_xxx(context.__xxxx___x___x_x_x__xxx_, entityId, NoteType.Undefined);
            var isNew = storage == null;
            var fileName = DetermineContentDispositionResult.From(noteType);
            // Because && binds tighter than ||, a second lookup by noteType runs only when a
            // record exists whose Name differs from fileName and the text is not empty. That
            // lookup can return null, so a new record is then created although isNew is false, and
            // the final report is Success rather than NewNoteCreated.
            if (storage == null || fileName != storage.Name && noteText.Length != 0)
            {
                if (storage != null)
                {
                    storage = _xxxx___x_x_x__xxx_x_xxx(context.__xxxx___x___x_x_x__xxx_, entityId, noteType);
                }
                else
                {
                    storage = null;
                }
            }

            bool created;
            if (storage == null)
            {
                created = true;
                // Only the two rich note types get RichText; every other type is stored as
                // PlainText.
                var format = noteType == NoteType.RichNoteWithParagraphGaps || noteType == NoteType.RichNoteWithNoParagraphGaps ? BasementStorageFormat.RichText : BasementStorageFormat.PlainText;
                // fileName is passed for two of the constructor's arguments, and data.Length
                // includes the three prefix bytes.
                storage = new BasementStorage(context._x_x_xxxx_xx__xxxxxxxxxx, entityId, disposition, fileName, fileName, data.Length, DateTime.UtcNow, format, 0);
                storage.NoteType = noteType;
            }
            else
            {
                // An existing record is reused in place: its type, modification time and length
                // are overwritten before the write.
                created = false;
                storage.NoteType = noteType;
                storage.FileModificationDateTime = DateTime.UtcNow;
                storage.DataLength = data.Length;
            }

            // The stream wraps data and is disposed as soon as the write call returns.
            using (Stream stream = new MemoryStream(data))
            {
                writeResult = __xxxx__xx__xxxx_xxxxx_x._x_xxxx___xx___x___x_(context.__xxxx___x___x_x_x__xxx_, storage, stream, true);
            }

            // If the write fails, the method returns here, so none of the flagging, saving or
            // refresh steps below run.
            if (!writeResult._xxx___x_x__x_x__x_x__x_())
            {
                return WriteNoteDataResult.__x____x__x__xx__xx_xxx_((List<string>?)null);
            }

            // The same call runs on both branches; only its flag changes: false when the text
            // counts as blank, true otherwise.
            if (_x_x_xx_x_x_xx___xxx__x(noteText, noteType))
            {
                _xxx___xx_xx_xxxx_x_x__(context, entityId, false);
            }
            else
            {
                _xxx___xx_xx_xxxx_x_x__(context, entityId, true);
            }

            // Empty text does not save the record. Instead the record is flagged, and a
            // MarkdownText record also flags a second record found by a lookup that takes
            // storage.Id.
            if (noteText.Length == 0)
            {
                __xxx__xxxx_xx__xxx_x__(context, storage.Id, true);
                if (storage.NoteType == NoteType.MarkdownText)
                {
                    var companion = _xxxx___x_x_x__xxx_x_xxx(context.__xxxx___x___x_x_x__xxx_, entityId, NoteType.Undefined, storage.Id);
                    if (companion != null)
                    {
                        __xxx__xxxx_xx__xxx_x__(context, companion.Id, true);
                    }
                }
            }
            else
            {
                // Records built in this call go through one method; reused records go through
                // another with the flags true and false.
                if (created)
                {
                    context._xx_xx__x_xxxxx__xx_x.__xx__xxx_x_x_x_x_x___(storage);
                }
                else
                {
                    context._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_(storage, true, false);
                }

                _xxx__xxxxxx_xx_x___x_x(context, storage, isNew ? FinalNoteWriteResult.NewNoteCreated : FinalNoteWriteResult.Success, null, null);
            }

            // This runs on both the empty and non-empty paths. The entity itself is handled
            // further only for the two dispositions tested below.
            context._x_x_x________xxxx___x__.__x_x___xxx_x____x_x__x_(new Guid[] { storage.Id });
            if (disposition == BasementStorage.ContentDisposition.____xxxxxxx____x____xx_)
            {
                context._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[] { entityId }).___x__xxxxxx_x_xxx_x____(entityId, true);
            }
            else if (disposition == BasementStorage.ContentDisposition._x___x_xxxx_x_x___xx___x)
            {
                context._x_x_x________xxxx___x__._xx_x____xx____x_xx_xx(new Guid[] { entityId }).___x__xxxxxx_x_xxx_x____(entityId, true);
            }

            return WriteNoteDataResult._xxxxx____xxxx_x____x_(null);
        }

        /// <summary>
        /// XORs each character of value with (seed + i * 7) % 255, where seed is the sum of key's
        /// first four characters cast to char. For example, a seed of 300 gives mask 45 at index 0
        /// and 52 at index 1. The % binds before ^, so each mask lies between 0 and 254.
        /// </summary>
        private static string __xx_x_x_x_xx__xxx__xxx_(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Treats null as blank. Any other text is blank when nothing remains after the
        /// type-specific removals and trimming.
        /// </summary>
        public static bool _x_x_xx_x_x_xx___xxx__x(string? text, NoteType noteType)
        {
            if (text == null)
            {
                return true;
            }

            // For rich types, matches of the first pattern are deleted and matches of the second
            // are replaced with a transformed one-character string; the rest is then trimmed.
            if (noteType == NoteType.RichNoteWithNoParagraphGaps || noteType == NoteType.RichNoteWithParagraphGaps)
            {
                text = _xxxxx_xxx_xxx______.Replace(text, string.Empty);
                text = _____xx_x__xxxxx__xxxxx.Replace(text, __xx_x_x_x_xx__xxx__xxx_("ã", ""));
                text = text.Trim();
            }
            else
            {
                // For other types, every occurrence of a transformed one-character string is
                // removed before trimming.
                text = text.Replace(__xx_x_x_x_xx__xxx__xxx_("\u00A0", ""), "");
                text = text.Trim();
            }

            return text.Length == 0;
        }

        /// <summary>
        /// Looks up records by format and file name with no access check. A query error is logged
        /// and returned as a failure that carries the exception text.
        /// </summary>
        public NoteStatusProperties _x_xxx____xx___x_xx__xx(CallerContext context, BasementStorageFormat format, string fileName)
        {
            var storages = new List<BasementStorage>();
            try
            {
                using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
                var found = connection._xx_xx_xxxx__x_x_x_____(format, fileName);
                // The found rows are copied into storages, so an empty query still yields a
                // success holding an empty list.
                if (found.Count > 0)
                {
                    storages.AddRange(found);
                }
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(LogMessage._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("", "\u0015Ãfd\u001AKZ\u001DzB¤^pWÊ") + $"{ex}"));
                return NoteStatusProperties.__x____x__x__xx__xx_xxx_(new List<string>() { ex.ToString() });
            }

            return NoteStatusProperties._x_x___x_x__xxx__xx___x(storages);
        }

        /// <summary>
        /// Returns every record for the entity after the shared access check, and gives the denied
        /// result if that check fails.
        /// </summary>
        public NoteStatusProperties ___x__x_xx__xxx__xxx___(CallerContext context, Guid entityId, BasementStorage.ContentDisposition disposition)
        {
            if (!____xx__xx_x_xx_____xxx(context, entityId, disposition))
            {
                return NoteStatusProperties._x_xxxxxx____xx___xxxxx_();
            }

            try
            {
                using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
                return NoteStatusProperties._x_x___x_x__xxx__xx___x(connection._xx_xx_xxxx__x_x_x_____(entityId));
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(LogMessage._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("^ESzZL\u000F/'=3'\u0019\0\u001AááýòðÑß\u0093ß¹«ª¦©\u008D\u0084\u009CÃ!", "") + $"{ex}"));
                return NoteStatusProperties.__x____x__x__xx__xx_xxx_(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Returns the smallest Position among the entity's records; for positions 3.5 and 1.0 the
        /// result is 1.0.
        /// </summary>
        public StatusPropertiesQueryResult<double> _x_xxx___xxxx_xx__x_xx_x(CallerContext context, Guid entityId, BasementStorage.ContentDisposition disposition)
        {
            if (!____xx__xx_x_xx_____xxx(context, entityId, disposition))
            {
                return StatusPropertiesQueryResult<double>._x_xxxxxx____xx___xxxxx_();
            }

            try
            {
                using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
                var storages = connection._xx_xx_xxxx__x_x_x_____(entityId);
                double position = 0;
                // With no records the result stays 0, which cannot be told apart from a real
                // minimum of 0.
                if (storages.Count > 0)
                {
                    position = storages.Select((storage) =>
                    {
                        return storage.Position;
                    }).Min();
                }

                return StatusPropertiesQueryResult<double>._x_x_xx__x__xx__x_____xx(position);
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(LogMessage._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("XCYyR, =\"3$\u0018\u0007\u001BâàâóóÐûÝÊ©³§º²Ã\u008F\u0089\u009Bewz|sM\u0010\u0011", "Å@¢vÙ.ÃÁÇóI\u001B") + $"{ex}"));
                return StatusPropertiesQueryResult<double>.__x____x__x__xx__xx_xxx_(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Same access check and error handling as the entity query above, but the rows come from a
        /// different connection query.
        /// </summary>
        public NoteStatusProperties ___x___x_xx_x__x_xxx__x(CallerContext context, Guid entityId, BasementStorage.ContentDisposition disposition)
        {
            if (!____xx__xx_x_xx_____xxx(context, entityId, disposition))
            {
                return NoteStatusProperties._x_xxxxxx____xx___xxxxx_();
            }

            try
            {
                using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
                return NoteStatusProperties._x_x___x_x__xxx__xx___x(connection._xx__x_xxx____x_x_x__xx(entityId));
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(LogMessage._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("", "-.L\u0017+") + $"{ex}"));
                return NoteStatusProperties.__x____x__x__xx__xx_xxx_(new[] { ex.ToString() });
            }
        }

        /// <summary>
        /// All work happens synchronously on the caller's thread; Task.FromResult only wraps the
        /// finished result.
        /// </summary>
        public Task<NoteStatusProperties> _____x_x_xx___xxx__xx__x(CallerContext context, Guid entityId, BasementStorage.ContentDisposition disposition, string fileName)
        {
            if (!____xx__xx_x_xx_____xxx(context, entityId, disposition))
            {
                return Task.FromResult(NoteStatusProperties._x_xxxxxx____xx___xxxxx_());
            }

            var storages = new List<BasementStorage>();
            try
            {
                using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
                storages = connection._xx_xx_xxxx__x_x_x_____(entityId, fileName);
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(LogMessage._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("Hsie_FX#/#02\u0017\u00193\u00011çàñ»ÇÑÓÒÎ±¥¼´ÛÈ", "%¡\u001B-n\u0002t¥9") + $"{ex}"));
                return Task.FromResult(NoteStatusProperties.__x____x__x__xx__xx_xxx_(new List<string>() { ex.ToString() }));
            }

            return Task.FromResult(NoteStatusProperties._x_x___x_x__xxx__xx___x(storages));
        }

        /// <summary>
        /// Reads text for the entity at timestamp. Unlike the other readers there is no try/catch,
        /// so a connection or query exception reaches the caller.
        /// </summary>
        public StatusPropertiesQueryResult<string> _xx_xx_x_xx_x__xx____xx(CallerContext context, Guid entityId, DateTime timestamp)
        {
            if (!context.____xxxxxx_x__xxx_xx___)
            {
                return StatusPropertiesQueryResult<string>._x_xxxxxx____xx___xxxxx_();
            }

            using var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context);
            var text = connection._xxx__xxxxx_xx_xx_x_xx__(entityId, timestamp);
            if (text != null)
            {
                return StatusPropertiesQueryResult<string>._x_x_xx__x__xx__x_____xx(text);
            }

            // A null from the query becomes a failure carrying this error code and a transformed
            // message.
            return StatusPropertiesQueryResult<string>.__x____x__x__xx__xx_xxx_(ResultErrorCode.__x_x_x__xx_x_xx___x, __xx_x_x_x_xx__xxx__xxx_("\u001F7+F\u000B\u001B\u000Eìí", "Dpã¸w:èt"));
        }
    }
}
