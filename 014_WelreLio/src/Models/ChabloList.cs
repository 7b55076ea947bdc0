/*
 * Static holders of text values produced at type initialization by private Unscramble helpers like
 * those in the exchange-format classes. They sit beside a few integer constants and a debug flag.
 * Header also derives a Guid and an Encoding from unscrambled text, and its PreV1 and PreV5 file
 * names are used by SyncParameterMetadata.EnsureLegacyFiles. Since these are static initializers,
 * an exception in any of them surfaces as a TypeInitializationException on first access to the
 * class.
 */
using System;
using System.Text;

namespace WelreLio.Models;

public static class EncodedStrings
{
    /// <summary>
    /// Same XOR scheme as the other Unscramble copies, so text scrambled for one copy unscrambles
    /// with any copy and the same key.
    /// </summary>
    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    public static readonly string Value1 = Unscramble("r/9?%*\"\u0019\u001A\u001EÌéÿÂõËÞÕÑ´´à¡¤\u0097", "568\u0097'ûZ");
    public static readonly string Value2 = Unscramble("\u008A§¡·\u00AD\u0092ª\u0081\u0092gGphSOC_Hl=(#", "Âñ\u0002\rðsù");
}

public static class Header
{
    public const int COLUMN_LIMIT = 5;

    public const int COLUMN_COUNT_DENOMINATOR = 12;

    public const int TERMINATION_MARK = 100;

    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    #region k
    /// <summary>
    /// Readonly and initialized to false, so it stays false for the life of the process.
    /// </summary>
    public static readonly bool b_IsDebugBuild = false;

    public static readonly string k_Text1 = Unscramble("LSB\\\u001BX!", "S\u0083\u001D%y");
    public static readonly string k_Text2 = Unscramble("wN\"#?v;\u0004", "xÄªM*");
    public static readonly string k_Text3 = Unscramble("=2*\u0004B\u0019\tîæ", "J®\u001B<IOº*á\u0086");
    public static readonly string k_Text4 = Unscramble("\u0015\0\0\u0003\u001Aìÿá·ÊÔÁÛ", "");
    public static readonly string k_Text5 = Unscramble("", ",\u00838IS\u000C¦ÙÎæ");
    public static readonly string k_Text6 = Unscramble("\t\u001B\u0002\u001CçãÿüÎÓÝ\u009BÖ°¥¿", "®%\u0081\u0013(²L");
    public static readonly string k_Text7 = Unscramble("", "«?\u008A{.¶X\u0019`ô");
    /// <summary>
    /// These three names are the placeholder files created for exchange format versions below 1.
    /// </summary>
    public static readonly string k_PreV1File3 = Unscramble("oedm`hinIDG@V]_]_afdrq}{pt6/.)-)", "\b:7D\0\x0f&\\aS\x10r");
    public static readonly string k_PreV1File2 = Unscramble("#:.?3\u0011\u0018\u0017\u000Bó©äæóÍ", "\x1dh");
    public static readonly string k_PreV1File1 = Unscramble("æíÿÿÏÌÎÄØ²®¼\u00AD\u0093É\u0084\u0086\u0093j", "Y3W¡íë,Söªèo");
    public static readonly string k_Text8 = Unscramble("4+!(\n\u0004\u0016\u000BQìþûõ", "\u0013¸K0çæ");
    public static readonly string k_Text9 = Unscramble("", "Á\u0096\u001C\\\u00A01n/¡\r");
    public static readonly string k_Text10 = Unscramble("áàÎÄÞÚÕ\u00AD¾¢öµ\u0095\u0082\u009A", "");
    /// <summary>
    /// These two names are the placeholder files created for exchange format versions below 5.
    /// </summary>
    public static readonly string k_PreV5File1 = Unscramble("ïùòòÁÈÖÜ¨¦¦¢´\u008B\u0085\u0081×k{`x", "ã\n#xTbüë$XÔÇ");
    public static readonly string k_PreV5File2 = Unscramble("[\niii`~oo|;", "\u0087¯DSªNÀ²\u0088");

    /// <summary>
    /// Guid.Parse throws FormatException if the unscrambled text is not a valid GUID, which would
    /// fail initialization of the whole class.
    /// </summary>
    public static readonly Guid k_Guid = Guid.Parse(Unscramble("NZ \x16[|v }R{}\x7f{\x0c~hfd%)''ERQD!5>z)\x18+'&&", "I^ïÍâè."));

    /// <summary>
    /// Given replacement fallbacks, the encoding substitutes a replacement string for unencodable
    /// characters and undecodable bytes instead of throwing.
    /// </summary>
    public static readonly Encoding enc = Encoding.GetEncoding(
        Unscramble("Lta\u0003\r", ""),
        new EncoderReplacementFallback(Unscramble("E", "^uù¬e³ÂGwk")),
        new DecoderReplacementFallback(Unscramble("ø", "ìïÑ\u0019D\u0007¡\u0006gQ©mì")));
    #endregion
}
