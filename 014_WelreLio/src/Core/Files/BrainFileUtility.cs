/*
 * Core part of the partial BrainFileUtility: it holds the storage and native-utility dependencies
 * used by the instance methods, a shared logger, path length limits and a set of named strings. It
 * also provides delete helpers and a mapping from note format to type name. Every string literal
 * here is run through Decode, a per-character XOR transform, before it is used. The delete helpers
 * log failures and return false instead of throwing.
 */
using System;
using System.IO;

namespace WelreLio.Core.Files
{
  public partial class BrainFileUtility
  {
    public const int MaxPathLength = 260;
    public const int MaxDirectoryLength = 247;

    /// <summary>
    /// Supplies the per-file and per-brain paths used by the instance methods in the other parts of
    /// the class.
    /// </summary>
    private readonly BrainStorage brainStorage;
    private readonly INativeCoreUtilities nativeUtilities;

    private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("3\u0006\u0010>ñëøö±åÂÆÞì\u008F¹»»¶\u0095\u0080\u008Egd>QwII~[/)(3/", ""));

    public static readonly string TypeName01 = Decode("Öbut", "");
    public static readonly string TypeName02 = Decode("K}wGZ", "ø`\u008033£Á\u009D:");
    public static readonly string TypeName03 = Decode("\tJTH\"", "f,/e");
    public static readonly string TypeName04 = Decode("ßÝí®£´»\u0086\u0099", "\n\u0008b>Å;");
    public static readonly string TypeName05 = Decode("", "");
    public static readonly string NoteTypePrefix = Decode("¸\u0092qi`", "ÝK\tÄ}");
    public static readonly string TypeName07 = Decode("µgd|7PII", "Ïí!\u001E");
    public static readonly string TypeName08 = Decode("ÈÜÐ¦ðþ÷", "(\u0004['f0ÄÎöü");
    public static readonly string TypeName09 = Decode("", "S\u0015°Æ0\u0002");
    public static readonly string TypeName10 = Decode("\u0088", "Ññ\u007F\u0081");
    public static readonly string TypeName11 = Decode("", "");
    public static readonly string TypeName12 = Decode("\u0001", "\u0083Õ\u0017â÷");
    public static readonly string TypeName13 = Decode("/", ":úÑ[ò\u0092\u008D");
    public static readonly string TypeName14 = Decode("\u000F", "ß\u0012\u0087Ì\ráÕ|\u00ADÂ\u000B");
    public static readonly string TypeName15 = Decode("!", "");
    public static readonly string TypeName16 = Decode("\u0089gaxkCYUE", "¬¡áÎÐÌ´Ý\u0003²eE°t¢{");
    public static readonly string TypeName17 = Decode("YTP/:0(:\u0014C\u0004\u0015å", "");
    public static readonly string TypeName18 = Decode("\u007FqkM[Dh", "\u008D}#Þ|zí");
    public static readonly string TypeName19 = Decode("amg{\u000FB\\YS", "");
    public static readonly string TypeName20 = Decode("F-\u0004\u001Cíå«ÍÈÂÃÐ", "(aÜ\u0002\u009B¡¾ã÷");
    public static readonly string TypeName21 = Decode("", "");
    public static readonly string TypeName22 = Decode("\u0097\u009Ft`sr0LBUU", "[ën>¥Û v\u0006m0©\u0002\u00ADÅ");

    #region <<< Error Messages Methods... >>>
    /// <summary>
    /// Maps a note format to a type name. Markdown and plain text get NoteTypePrefix in front,
    /// while both rich-note variants return their name directly without the prefix. Any other value
    /// throws, with the format added to the message.
    /// </summary>
    public static String GetNoteTypeName(WelreLio.Core.Model.NoteFormat noteFormat)
    {
      String returnValue = null;
      switch (noteFormat)
      {
        case WelreLio.Core.Model.NoteFormat.MarkdownText:
          returnValue = Decode("\u008DÇÕ", "");
          break;

        case WelreLio.Core.Model.NoteFormat.PlainText:
          returnValue = Decode("1RU@", "ÐÑÆµ\u008B5");
          break;

        case WelreLio.Core.Model.NoteFormat.RichNoteWithParagraphGaps:
        case WelreLio.Core.Model.NoteFormat.RichNoteWithNoParagraphGaps:
          return Decode("~xj@_\u001DR5%#", "¨,8\u0003\u0012é");

        default:
          throw new Exception(Decode("\u007F_SQ)::{,\u0006\u0004\u0012*üüöº", "?H¤ý") + noteFormat.ToString());
      }
      return NoteTypePrefix + returnValue;
    }
    #endregion

    #region <<< CTORs... >>>
    public BrainFileUtility(BrainStorage storage, INativeCoreUtilities utilities)
    {
      brainStorage = storage;
      nativeUtilities = utilities;
    }
    #endregion

    #region <<< File... >>>
    /// <summary>
    /// A missing file in an existing folder raises no error, so true means the file is gone or was
    /// never there. Any exception is logged with the path and returned as false.
    /// </summary>
    public static bool DeleteFile(String filePath)
    {
      try
      {
        File.Delete(filePath);
      }
      catch (Exception exception)
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("^H\rqC!, #7\n\u0002S\ràû¯õüÑÌÚÍà°¦¼°\u0086Ê\u0085\u008Ayn`r<WE\u0011\\Z*( >B\u000F\u0019\u001B\u001B¥×", "\u0001Ë£®\u008D") + filePath + Decode("¡>+", "") + exception.ToString(), Array.Empty<Object>()), 74);
        return false;
      }
      return true;
    }
    #endregion

    #region <<< Direcotry... >>>
    /// <summary>
    /// A missing directory counts as success. On UnauthorizedAccessException, which read-only files
    /// can cause, the read-only flag is cleared on every file underneath and the recursive delete
    /// is retried once. If clearReadOnly is false, the delete is not retried and false is returned.
    /// </summary>
    public static bool DeleteDirectory(String directoryPath, bool clearReadOnly = true)
    {
      if (Directory.Exists(directoryPath))
      {
        try
        {
          Directory.Delete(directoryPath, true);
        }
        catch (UnauthorizedAccessException)
        {
          try
          {
            if (!clearReadOnly)
              throw;

            foreach (String filePath in Directory.EnumerateFiles(directoryPath, Decode("pOB", "¹\u0017ÆÂ°oA\u0084"), SearchOption.AllDirectories))
            {
              FileInfo fileInfo = new FileInfo(filePath);
              fileInfo.IsReadOnly = false;
            }
            Directory.Delete(directoryPath, true);
          }
          catch (Exception exception)
          {
            Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("¦\u0080Õ¹|hwiTNA[\u001C4+\"x<\u0007\u0018\u0013\u0013ö©çÿ÷ÉÉ\u0093Î³±¦¸ºÄ\u009F\u009DÙemcsiA\u000BVP2\"-!3\u0011\u0013Q#", "¤Øî{\ta\u008C÷¯c") + directoryPath + Decode("<RO", "ÓÉXk\u0097") + exception.ToString(), Array.Empty<Object>()), 96);
            return false;
          }
        }
        catch (Exception exception)
        {
          Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("{/h\n.>\u0001\u001B\u0006\u0010ïé®âýÐ\u008AÒÙÊ¡¥\u00A0û\u0095\u0081\u0099\u009B\u009B&yfbKGW\u0017J*l7?\r\r\u001B\u0013]àâàüÃÓÁÇÅã\u0091", "kòßû9¯\u0007£\u007F") + directoryPath + Decode("\u0097ëø", "ÄºÍ}6BaÚµA´") + exception.ToString(), Array.Empty<Object>()), 100);
          return false;
        }
      }
      return true;
    }
    #endregion

    #region <<< PRIVATE HELPERS Methods... >>>
    /// <summary>
    /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the first
    /// four key characters wrapped to 16 bits. Keys shorter than four characters leave the text
    /// unchanged. XOR is its own inverse, so applying the same key twice restores the input. For
    /// example, seed 100 gives masks 100, 107 and 114 for indexes 0 to 2.
    /// </summary>
    private static String Decode(string text, string key)
    {
      if (key.Length < 4) return text;
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int index = 0; index < chars.Length; ++index)
      {
        chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
      }
      return new string(chars);
    }
    #endregion
  }
}
