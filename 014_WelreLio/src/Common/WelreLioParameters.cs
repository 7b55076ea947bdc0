/*
 * Central constants for the exchange format version, item grouping and batch limits, folder and
 * file names, a system user Id and a legacy text encoding. The names, Guid and encoding are
 * produced once during static initialization by the private transform and stay fixed for the life
 * of the process. An exception thrown while computing any of them surfaces as a type
 * initialization error on first use of the class.
 */
using System;
using System.Text;


namespace WelreLio.Common
{
    public static class WelreLioParameters
    {
        /// <summary>
        /// Equals the highest threshold that BrainFileSynchronization.ApplyTo checks, so a record
        /// at this version needs no files created.
        /// </summary>
        public const int CurrentExchangeFormatVersion = 5;

        public const int MaxItemsPerGroup = 12;

        public const int BatchSize = 100;


        private static string Unscramble(string text, string key)
        {
            // Unlike the same transform in the other classes, a key shorter than four characters
            // returns the text unchanged instead of indexing past its end.
            if (key.Length < 4) return text;
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                // The % binds tighter than ^, so the mask is (seed + 7 * index) % 255 and stays in
                // 0..254. Because 7 and 255 share no factor, the mask cycles with period 255.
                // Example: seed 300 gives masks 45, 52, 59.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }


        public static readonly bool IsDebugMode = false;

        public static readonly string WorkFolderName = Unscramble("o2-=x9\u0006", "");

        public static readonly string BackupFolderName = Unscramble("kBVW+b78", "´ICç\u001A");

        public static readonly string TempFolderName = Unscramble("ÀÑÏ£çº¤±\u008B", "\u009FYZZÌÄ\u0013");

        public static readonly string IndexFileName = Unscramble("\u0082\u0095jytrU[\u0001\\N+%", "x«7\u009Bñ`");

        public static readonly string StateFileName = Unscramble("ÍÁÁÝÎê¡¡¶\u008E", "ðÒ\u000BÒ±lQ");

        public static readonly string ManifestFileName = Unscramble("", "");

        public static readonly string SynchronizationFileName = Unscramble("\u0019\u001B\u0016àúäøðÀß\u009DÐ²§¡", "ÊáÁþöJ^");

        public static readonly string BrainArchiveFileName = Unscramble("#:8\n\u000C\u0018\u001B\u001EòäûõÎÆ×Ä\u0090¯¿¼´", "\u0005©b=k¸4Å.");

        public static readonly string AttachmentDataArchiveFileName = Unscramble("", "ñ\u0015vè\u0002");

        public static readonly string BrainDataFileName = Unscramble("FM__/,.$8\u0012\u000E\u001C\ró©äæóÍ", "üÎI\u0010bôÍé5U");

        public static readonly string AttachmentDataFileName = Unscramble("ùôìëÏÃÓÈì££¸°", "\u0014¢\u001F´EÔ");

        public static readonly string SettingsFileName = Unscramble("p{|C^G\u0015(:?9", "ì¡°ÑÏJk\u0005b");

        public static readonly string LogFileName = Unscramble("edJHBV)):&r\t\u0019\u001E\u0016", ".\u009B\u000F=°`");

        public static readonly string BrainPayloadFileName = Unscramble("ÒÒ§¥´³»\u0083\u0085\u009D\u0093v`\u007Fym\u000BF@U/", "Ån7IÎZ{\u0082ÊNR_Õ");

        public static readonly string AttachmentPayloadFileName = Unscramble("", "");

        /// <summary>
        /// Guid.Parse throws if the computed text is not a valid Guid, and that would fail the
        /// whole static initialization.
        /// </summary>
        public static readonly Guid SystemUserId = Guid.Parse(Unscramble("ÖÝÄË3:!(2\u0016\u001D\u0004\u000Boy`gnH\\CJ±¥¿¦\u00AD\u0094\u009B\u0082\u0089ð÷þåï", "M>Â\u0098\t6Þ"));

        /// <summary>
        /// Characters the encoding cannot map are replaced by the given fallback strings, in both
        /// encoding and decoding, instead of throwing.
        /// </summary>
        public static readonly Encoding LegacyEncoding = Encoding.GetEncoding(Unscramble("\u0003\t\"FJ", "\u00936Ï¼é\u0096©Ëw"), new EncoderReplacementFallback(Unscramble("¡", "UÕ×\u009B[gI3")), new DecoderReplacementFallback(Unscramble("n", "6\n[µ\u0004È.Ô")));
    }
}
