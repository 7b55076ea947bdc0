/*
 * Holds the exchange format version, limits, and the file, folder and id names the exchange code
 * uses. Most names and the root brain id are literals that DecodeString turns into text when the
 * class is first initialized. Static readonly fields are set in textual order, so each decode runs
 * once, before any member is read.
 */
using System;
using System.Text;

namespace WelreLio.Synchronization.DataExchange
{
   public static class DataExchangeConstants
   {
      /// <summary>
      /// EnsureFiles in BrainExchangeInfo only creates missing files for stored versions below 1 or
      /// below 5.
      /// </summary>
      public const int CurrentExchangeFormatVersion = 5;

      public const int MaxLogFiles = 12;

      public const int PageSize = 100;

      public static readonly bool VerboseLogging = false;

      public static readonly string FolderName = DecodeString("", "\u0001kÕ¤");

      public static readonly string ManifestFileName = DecodeString("ºrfg{2GH", "");

      public static readonly string LockFileName = DecodeString("éîæø\u008EÍÝÚÒ", "+üöe{");

      public static readonly string TempFolderName = DecodeString("", "æ§50\u0014³\u008A");

      public static readonly string ArchiveExtension = DecodeString("ÂÜÒ¨¹ÿ²¬\u0089\u0083", "lÝópþK");

      public static readonly string LogFileName = DecodeString("", "\\b¯¬iu[~ ú\u0008<å]§");

      public static readonly string StateFileName = DecodeString("ØÜ×£»»¹³\u0081\u0098Ü\u0093rga", "ßÚÉ(e\u000E$\"\u000B");

      public static readonly string AttachmentsFileName = DecodeString("¢¹¹\u008D\u008D\u009B\u009A`|fysHDUJn-=:2", "");

      public static readonly string LinksFileName = DecodeString("", "");

      public static readonly string ObjectsFileName = DecodeString("<\u0007\u0001\u0011\u0015æèâòèÀÂÇÉï¢¼¹³", "YdF[Ñ`ô");

      public static readonly string BackupFolderName = DecodeString("", "");

      public static readonly string AttachmentsFolderName = DecodeString("BIR]L5c>(\r\u0007", "I¾i±Í³zs7");

      public static readonly string HistoryFileName = DecodeString("</3\u0007\u001B\u001D\u0010îóý»öÐÅß", "fHPPÕK±Æ0ê");

      public static readonly string SyncPointsFileName = DecodeString("ýËÌÜÓÚ\u00A0ªº´\u0088\u009C\u0086\u0099\u0093v\"yiNF", "");

      public static readonly string AttachmentStatesFileName = DecodeString("OYRR!%=)\u0015\t\u0001\u0015\u0018÷¥øêÏÉ", "");

      /// <summary>
      /// Guid.Parse throws FormatException if the decoded text is not a GUID, and that surfaces as
      /// a TypeInitializationException on first use of this class.
      /// </summary>
      public static readonly Guid RootBrainId = Guid.Parse(DecodeString("æíÔÛÂÉ18\"&-\u0014\u001B\u001F\tpw~xlSZAUO¶½¤«\u0092\u0099\u0080\u0087\u008Eõÿ", "\u0094t\\q\u0087ùó»Î"));

      /// <summary>
      /// The replacement fallbacks make encoding and decoding substitute a decoded replacement
      /// string for characters that cannot be mapped, instead of throwing.
      /// </summary>
      public static readonly Encoding FileEncoding = Encoding.GetEncoding(DecodeString("²º³Ñ<", ""), new EncoderReplacementFallback(DecodeString(",", "")), new DecoderReplacementFallback(DecodeString("×", "D°=¶o©l")));

      /// <summary>
      /// Each character is XORed with (e + index * 7) % 255, where e is the sum of the key's first
      /// four characters wrapped to a char. For e = 300 the first two masks are 45 and 52. A mask
      /// never exceeds 254, so only the low eight bits of a character change, and decoding twice
      /// with the same key restores the input. The key needs at least four characters, or indexing
      /// throws.
      /// </summary>
      private static string DecodeString(string encoded, string key)
      {
         char e = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] s = encoded.ToCharArray();
         for (int t = 0; t < s.Length; t++)
         {
            s[t] = (char)(s[t] ^ (e + t * 7) % 255);
         }

         return new string(s);
      }
   }
}
