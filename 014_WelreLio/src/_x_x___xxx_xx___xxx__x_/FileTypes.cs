/*
 * Maps a file-system path or a bare file extension to a type label, with every label decoded at
 * run time by the private Decode helper. GetTypeForPath settles directories, empty paths and
 * missing extension-less paths itself, and hands every other path's lowercased extension to
 * GetTypeForExtension. GetTypeForExtension drops one leading dot and matches the rest against
 * groups of known extensions, falling back to a default label. For example, "Report.DOCX" becomes
 * ".docx", then "docx", and lands in the doc/docx group.
 */
using System.Data.Common;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public static class FileTypes {
    #region Public methods
    /// <summary>
    /// The order of the checks matters: an existing directory wins even if its name has an
    /// extension, and a null or empty path is only tested after that, so it never reaches
    /// Path.GetExtension.
    /// </summary>
    public static string GetTypeForPath(string path) {
      if (System.IO.Directory.Exists(path)) return Decode("GXUZ24$>\u0011F\u0016\u0018\u0012áéá´ÑÆÈ", "V\u009D(\u000E\u000BÉÝê&^");
      if (string.IsNullOrEmpty(path)) return Decode("\"=<\"2\tD\u0016\u001Cææûùè\u008DÚßß", "_g\u0002x\u008Cå÷æ6~u");
      string extension = System.IO.Path.GetExtension(path).ToLower();
      // A path that does not exist and has no extension gets its own label. An existing file
      // without an extension goes on with "" and falls to the default case.
      if (!System.IO.File.Exists(path) && extension == "") return Decode("", "xj¨\u0010aÜéÕJ\u0099");
      return GetTypeForExtension(extension);
    }
    public static string GetTypeForExtension(string extension) {
      // Only one leading dot is removed, so ".pdf" and "pdf" match alike. The match is
      // case-sensitive, so direct callers must pass lowercase text: "PDF" reaches the default
      // case.
      if (extension.Length >= 1 && extension[0] == '.') extension = extension.Substring(1);
      switch (extension) {
        case "folder": return Decode("-.#0(\u001A\u001A\u0014\u000BPàâøÿÇÛ\u009EÇÐ¢", "g¨ÝR");
        case "eml": case "pst": return Decode("", "×îà:\t9\u008F\u001B");
        case "mdb": case "db": case "mdbx": case "odb": return Decode("jbiS\u0008]LO7/<u9\u000F\u0001\u0011VïèþöùÀÞ\u009DÊ¯¯", "");
        case "bat": case "cmd": return Decode("", "");
        case "doc": case "docx": return Decode("ñìÓÓÁØ\u0093§¥²ö¯\u0088\u008A", "Ç(y)AWCòù!ÔÜE\u0085");
        case "pdf": return Decode("", "²£@LWè¹r\u000E\u0083");
        case "ppt": case "pot": case "pptx": case "pps": return Decode("\u0019ôûûùð\u008BÛÂÍî·\u00A0²", "");
        case "xls": case "xlsx": return Decode("\u00A0¿¢¬°\u008BÂ\u008C\u0097p$avx", "ôx_ö:æ0");
        case "exe": case "sh": case "so": return Decode("B_P!?+)\u0005\u0014A\u0014\u000CóæøûþÒÄÛÕï±ý²¦\u0080\u008F\u0086\u008Eck|r0UBT", "ës\u0007È_o®sÛ");
        case "ogg": case "mp3": case "wav": return Decode("\u0098\u0095inf`PB]\u001A]6.87r\u001E@\u0013\u001Eììâþý\u008BÜÝÝ", "");
        case "bmp": case "gif": case "jpg": case "jpeg": case "png": case "psd": case "tif": case "tiff": return Decode("üñòÃÙÍË§ºÿ¾³\u0084\u008B\u0096×z$wrp@^ZYo8!1", "");
        case "jar": case "zip": case "tgz": case "gz": case "sit": case "arc": case "lzh": case "rar": return Decode("\u001E\u0013ìíûïíÁØ\u009DÉ¡¤¥´»\u0086Ç\u0089Õgb`pnJI\u001FHQ!", "");
        case "htm": case "html": case "url": return Decode("\u0094hejbdTNA\u00164\"6!q\u000B\u001E\u001C\u0014Qöãó", "U;í{jÌ");
        case "txt": case "properties": case "textx": case "me": case "log": case "ascii": return Decode("", ",f¡\u0019õó\\\u0091¨");
        case "c": case "cpp": case "h": case "cs": case "java": case "class": case "js": return Decode("", "\u0002'?\u0005");
        case "avi": case "qt": case "mov": case "mp4": case "flv": return Decode("", "wø$ÝUão½\n");
        case "cal": case "ical": return Decode("", "·è\u00AD\u0018A\u0007P¨ã");
        case "wpd": case "ami": case "odt": case "kno": case "pages": return Decode("æûôÅÓ×ÅÙ°å©õ°\u0080\u008B\u009D\u0098f'uw|S@QU6g 99", "");
        case "ai": case "ps": case "eps": case "svg": case "vsd": case "mmp": case "odg": return Decode("\u0095ijkaeSOB\u0017Gk\"2=\u000B\n\u0015Z\u001A÷íäóÏÏ\u0081ÆÓ£", "\u001F%\u00804 î¦²ð");
        case "odp": case "key": case "keynote": return Decode("qJGTLF6('t\u001AD\u001F\u0011\u0018ìïö·ÑÚÊÅØª¿³\u00AD\u0089\u0088\u0080Û\u008Cjl", "\u0085F\u008CÃØ£8æV");
        case "123": case "calc": case "ods": case "xlc": case "odf": case "numbers": return Decode("sLAVN88*%r\u001CF\u001D\u001Fæîíð±ÐÚÃÝÞ¢¾¼¾\u0087\u009DÞ\u0087\u0090a", "");
        default: return Decode("ÔË¶¸¼·Î\u008C\u008A\u0090\u009Cp`g4QFH", "");
      }
    }
    #endregion
    #region Private methods
    /// <summary>
    /// Reverses a per-character XOR. The seed is the sum of the first four key characters, cut to a
    /// 16-bit char, and character i is XORed with (seed + 7 * i) % 255, because % binds tighter
    /// than ^. With a seed of 300, the masks for characters 0 and 1 are 45 and 52. The output has
    /// the same length as text.
    /// </summary>
    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
    #endregion
  }
}
