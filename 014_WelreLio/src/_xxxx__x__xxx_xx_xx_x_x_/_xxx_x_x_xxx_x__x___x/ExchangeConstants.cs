/*
 * Holds the shared version numbers and text settings used by package code in this namespace. Each
 * class fills its string fields at type initialization through a private XOR routine shared with
 * the error-report classes. PackageInfo.EnsureLegacyFiles uses the LegacyFileName and
 * Version5FileName names here to create empty placeholder files for older format versions.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    using System;
    using System.Text;

    public static class ExchangeStrings
    {
        /// <summary>
        /// Reads only the first four key characters, so every key passed to it needs at least that
        /// many.
        /// </summary>
        private static string Decode(
                string text,
                string key)
        {
            var seed = (char)(key[0] + key[1]
                            + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        public static readonly string Text1 = Decode("", "");

        public static readonly string Text2 = Decode("", "7\u001C/YÞË\u008F");
    }

    public static class ExchangeConstants
    {
        /// <summary>
        /// PackageInfo.EnsureLegacyFiles tests ExchangeFormatVersion against the literals 1 and 5,
        /// not against these constants.
        /// </summary>
        public const int LegacyFormatVersion = 5;

        public const int CurrentFormatVersion = 12;

        public const int MaxCommentLength = 100;

        private static string Decode(
                string text,
                string key)
        {
            var seed = (char)(key[0] + key[1]
                            + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// A static readonly false, fixed once at type initialization.
        /// </summary>
        public static readonly bool Enabled = false;

        /// <summary>
        /// Static fields initialize in textual order on first access to the class. If any
        /// initializer throws, the failure surfaces as TypeInitializationException and the class
        /// stays unusable.
        /// </summary>
        public static readonly string Text1 = Decode("", "");

        public static readonly string Text2 = Decode("\n=74\nE\u0016\u001B", "");

        public static readonly string Text3 = Decode(":;\u0011\r]\u0010òçá", "fsõ\u0087");

        public static readonly string Text4 = Decode("", "\u0013Ê\u0091O^æÊ½");

        public static readonly string Text5 = Decode("HB\\R3i$&3\r", "");

        public static readonly string Text6 = Decode("]7>0;7\u000B\u0008\u001A\u000Fñ§úäñË", "");

        public static readonly string Text7 = Decode("", "êp\u0098ñ\u000EÇåÒ");

        public static readonly string LegacyFileName3 = Decode("\u0098\u0093`btpCFZ\\S-&>?,H\u0007\u0007\u0014ì", "\u00AD¡z,R\u000C\u009B/(ñC");

        public static readonly string LegacyFileName2 = Decode("*=74\n\u001E\u0001\u001Còô\u00A0ÿïÌÄ", "ðû\u0082Ø\u0019÷ñÒ");

        public static readonly string LegacyFileName1 = Decode("", "L\u0099÷àNx");

        public static readonly string Text8 = Decode("", "");

        public static readonly string Text9 = Decode("ÁÄÍÐÏ°ä»«°\u0088", "");

        public static readonly string Text10 = Decode("", "}öÀ\u009E\n{P");

        public static readonly string Version5FileName1 = Decode("", "þ¡\u008FªÇË");

        public static readonly string Version5FileName2 = Decode("", "\tÊd/\u0003ä");

        /// <summary>
        /// Guid.Parse throws FormatException if the decoded text is not a GUID, which fails type
        /// initialization.
        /// </summary>
        public static readonly Guid DefaultId = Guid.Parse(Decode("", ""));

        /// <summary>
        /// Looks up the encoding by its decoded name. Characters it cannot encode are swapped for
        /// the encoder fallback text, and invalid bytes for the decoder fallback text, so neither
        /// case throws.
        /// </summary>
        public static readonly Encoding TextEncoding = Encoding.GetEncoding(
                Decode("\u000F5.BN", ""),
                new EncoderReplacementFallback(Decode("Ð", "WF^ó5")),
                new DecoderReplacementFallback(Decode(" ", "")));
    }
}
