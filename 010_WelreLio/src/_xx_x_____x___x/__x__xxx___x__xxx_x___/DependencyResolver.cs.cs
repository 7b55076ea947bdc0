/*
 * Applies per-record steps to records of several types. An abstract base declares one
 * Handle(context, record) method, and a generic layer acts only on records whose Id is Guid.Empty.
 * Three sealed handlers each run that base step first and then do their own work. Two pass the
 * record's Id to an injected blob store, and one runs an injected validator and logs any failure.
 * Every step works through the shared context, which receives records and collects messages.
 */
using System;

using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___
{
    /// <summary>
    /// Contract for a step on one record of type T, where T is limited to the common record base
    /// type.
    /// </summary>
    internal abstract class RecordHandler<T> where T : ___x__x_x_xxx___xx___x_x
    {
        public abstract void Handle(_x_xx_xxx_xxxxxxx_xx_xx_ context, T record);
    }
}

namespace WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___.RecordHandlers
{
    internal abstract class EmptyIdRecordHandler<T> : RecordHandler<T> where T : ___x__x_x_xxx___xx___x_x, new()
    {
        public override void Handle(_x_xx_xxx_xxxxxxx_xx_xx_ context, T record)
        {
            // Only records with no identifier are acted on, and a record with a non-empty Id
            // passes this step untouched.
            if (record.Id == Guid.Empty)
            {
                context._x_x_xxxx____x_x___x_x__.__x_x_xxx_____x_x__x_x__<T>(record);

                // Each empty-Id record adds one string to the context's message list, so the list
                // grows by one per such record.
                context._xxx_x_xx___x_x_xx__x_x.Add(__xx__x___x__x__x_x____x.GetText(DecodeString("", "ªçéåyëÊÛ\u0016"), 0, false));
            }
        }

        /// <summary>
        /// Applies a position-keyed XOR. The seed is the sum of the key's first four characters cut
        /// to 16 bits, and character i is XORed with (seed + 7i) % 255. With seed 10, position 2
        /// uses (10 + 14) % 255 = 24. Running it twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    internal sealed class BlobRecordHandler : EmptyIdRecordHandler<_xx_xxxx_x___x__x_x_xx__>
    {
        private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore _blobStore;

        public BlobRecordHandler(WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore blobStore) => _blobStore = blobStore;

        public override void Handle(_x_xx_xxx_xxxxxxx_xx_xx_ context, _xx_xxxx_x___x__x_x_xx__ record)
        {
            // The base step runs first, so its context call and message happen before the blob
            // store is reached.
            base.Handle(context, record);

            if (record.Id == Guid.Empty)
            {
                // Reached only when Id is still Guid.Empty after the base step. The record's Id is
                // passed with the context's member.
                _blobStore._xx_xxxx_xx_x____xxx_(context._xxx___x_x_xx_xxx_____, record.Id);
            }
        }
    }

    internal sealed class BlobItemRecordHandler : EmptyIdRecordHandler<ThoughtLink>
    {
        private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore _blobStore;

        public BlobItemRecordHandler(WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.ICoreBlobStore blobStore) => _blobStore = blobStore;

        public override void Handle(_x_xx_xxx_xxxxxxx_xx_xx_ context, ThoughtLink record)
        {
            base.Handle(context, record);

            if (record.Id == Guid.Empty)
            {
                _blobStore._xx_xxxx_xx_x____xxx_(context._xxx___x_x_xx_xxx_____, record.Id);
            }
        }
    }

    internal sealed class SourceRecordHandler : EmptyIdRecordHandler<___x_____xxx__x_x_______>
    {
        private readonly WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_ _validator;

        public SourceRecordHandler(WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_ validator) => _validator = validator;

        public override void Handle(_x_xx_xxx_xxxxxxx_xx_xx_ context, ___x_____xxx__x_x_______ record)
        {
            base.Handle(context, record);

            // Unlike the blob handlers, this step tests SourceId. The validator is then given the
            // record's Id, with true as the third argument.
            if (record.SourceId == Guid.Empty)
            {
                var result = _validator.__x__xxxxxxxxxx____xx_x_(context._xx___x___x__x_xxx_xxx_, record.Id, true);
                // A failed result is only logged, with the record Id and all errors joined, and
                // the record stays in place.
                if (!result.IsSuccess())
                {
                    Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("\n*Ý5#\u0005\u007F", "¨>Ô%\u0005Öj\u000E") + string.Format("{0}", record.Id) + DecodeString("QÂRðãÖ¼", "O0\n½\u0001") + string.Join(DecodeString("{\u001EI", "çäd*\\aÅ\u0095"), result.Errors)));
                }
            }
        }

        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// One logger shared by every instance, created when the class is first initialized.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("ÃöÀîÁÛ¨¦á\u0095²\u0096\u008EÜ½`|n_sPNUK)37{\u0008\u0002\u0019\u001A\u000BQÃàäïÛèÄÃß¦¤¾¿\u008F\u009C¦\u0092¹dxrSO\\JQO-?+\r\u0001\u0014\u0005", ""));
    }
}
