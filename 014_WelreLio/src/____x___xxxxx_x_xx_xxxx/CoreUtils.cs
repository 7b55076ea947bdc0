/*
 * Turns raw values into display text and parses internal links. File sizes become decimal or
 * binary unit strings, and dates become relative or formatted labels. Link strings are split into
 * special link kinds or brain and thought ids. It also trims HTML down to its body, builds system
 * and normal type records for a brain, reports whether files or folder trees are locked, and
 * toggles a word between singular and plural. Literal strings are stored scrambled and passed
 * through Decrypt before use, and failures are logged rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.____x___xxxxx_x_xx_xxxx {
  /// <summary>
  /// Stateless helpers, apart from the static logger, link table and pluralizer, which are set once
  /// in field order when the class is first used.
  /// </summary>
  public static class CoreUtils {
    #region File Size


    /// <returns>
    /// Returns the human-readable file size for an arbitrary, 64-bit file size
    /// GB = Gigabytes
    /// MB = Megabytes
    /// KB = Kilobytes
    /// B  = Bytes
    /// </returns>
    public static string GetReadableFileSize(long size) {
      // Uses decimal thresholds of 1000, 1,000,000 and 1,000,000,000. For example, 1,500,000 fails
      // the first two tests and is formatted as 1.5 with the third unit. Negative sizes fall into
      // the first branch.
      return size < 1000 ? string.Format(Decrypt("X\u001AL\u0018", "æ÷\u009D¦Ü\u0092o") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("", ""), 0, false), size)
          : (size < 0x000F4240L
                ? string.Format(Decrypt("¾üé\u0094\u009CÈ", "ð/&\u007F\u001A") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("\u00ADtnbf2p^CQQ!c\u001F\u0019", ""), 0, false), size / 1000d)
                : (size < 0x3B9ACA00L ? string.Format(Decrypt("v$!l\u0018M\u0017", "¿r¬.\u0086ç1È´") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("#\tíçá·óÓÜÜÒ¤ä\u009C\u009A", ""), 0, false), size / 1e6)
                      : string.Format(Decrypt("\u000CN¿Â¡ç\u0081", "¼êUzæ\u0014É'\u0017ØxÁÞ¬úg") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("\u009C¤¾²\u0096Â\u00A0\u008Ep`~p0bn", "£\u0008ê3î\r¾ª"), 0, false), size / 1e9)));
    }




    /// <summary>
    /// Same layout as GetReadableFileSize, but with powers of 1024. For example, 3,145,728 is below
    /// 0x40000000 and is shown as 3 from 3145728 / 1048576.
    /// </summary>
    public static string GetReadableFileSizeBinary(long size) {

      return size < 1024
          ? string.Format(Decrypt("\u0096Ä\u0086#", "") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("", "KhÜó>°\u0083Ý"), 0, false), size)
          : (size < 0x100000
                ? string.Format(Decrypt("ñ¡¢ÑÛ\u008D", "\u0094wW'1") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("", "j§\u0006\u0001ÖL"), 0, false), size / 1024d)
                : (size < 0x40000000L ? string.Format(Decrypt("Ý\u009D\u008Eõó´ð", "Ñ\u0004¤,¾\u00AD") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("", "Ê1%õ)qÛÆ¥"), 0, false), size / 1048576d)
                      : string.Format(Decrypt("s?,S\u0016V\u0012", ")\u0092\u007FÌRÐ¼") + _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("¡\u008Fjfb6LR_]U%g\u0017>\u001C", ""), 0, false), size / 1073741824d)));
    }


    /// <summary>
    /// XORs each char with (seed + index*7) % 255. The seed is the sum of the key's first four
    /// chars, truncated to a char. For example, a seed of 300 at index 2 gives 314 % 255 = 59.
    /// Applying the same key a second time restores the input.
    /// </summary>
    private static string Decrypt(string value, string key) {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int index = 0; index < chars.Length; index++) {
        chars[index] = (char) (chars[index] ^ (seed + (index*7))%255);
      }
      return new string(chars);
    }







    /// <summary>
    /// Returns the most recognizable string for this dateTime
    /// </summary>
    public static string ToRecognizableString(this DateTime date, bool friendly = false)
    {
      // DateTime.Today is midnight, so each range below is measured from the start of the current
      // day.
      var today = DateTime.Today;

      // All bounds are exclusive: a date exactly at midnight tomorrow, today or yesterday matches
      // none of the three ranges and falls through to full formatting.
      if (date > today + TimeSpan.FromDays(1) && date < today + TimeSpan.FromDays(2))
      {
        return _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("", "©hU^ÞêFÓ\u0018\u001E\u0004þ+"), 0, false);
      }

      if (date > today && date < today + TimeSpan.FromDays(1))
      {
        return _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("AviRIHS\u0013\u0010$68\u0019", "\u0011¿Àz\u0095"), 0, false);
      }

      if (date > today - TimeSpan.FromDays(1) && date < today)
      {
        return _x_xxxx____xxx_x__x_x__x.GetText(Decrypt("Lm|e|CN\u001C`%4:0.\u0007\u000B\u0008", ""), 0, false);
      }

      // The friendly flag only chooses between the two formatters. The relative labels above take
      // precedence either way.
      if (friendly)
      {
        return _x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(date, false, true, true, false, false);
      }

      return _x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(date, true, true, false, false);
    }

    public static string ToRecognizableStringWithTime(this DateTime date, bool shorter = true)
    {
      // Always uses the non-friendly date label, then a separator, then the time. The shorter flag
      // only changes the last formatter argument.
      return date.ToRecognizableString() +
        _x_xxxx____xxx_x__x_x__x.__x_xxx__x_xxxxxx_xx_ + ( 
          shorter ? _x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(date, false, false, true, true) :
              _x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(date, false, false, true, false) );

    }
    #endregion

    public static double PercentToScale(int percent) {
      // Zero and negative percentages map to a fixed 1.5 instead of a proportional scale.
      if (percent <= 0) {
        return 1.5;
      }
      // Multiplying by 1.0 forces double division, so 75 gives 0.75 rather than the 0 that integer
      // division would give.
      return 1.0*percent/100;
    }



    private static readonly ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decrypt("ÑäöØÓÉÆØ\u0093\u0087¤\u00A0¼Î¤\u0081\u0087\u0099Q\u007F{uISGPO", "xUkLÌ-\u008Cé"));

    public static readonly string LinkPrefix = Decrypt("", "FXeê\u0005\u0003e");

    /// <summary>
    /// A flat pair table: each even index holds a link text, and the next odd index holds the link
    /// kind it maps to.
    /// </summary>
    private static object[] SpecialLinks = new object[] {
      Decrypt("\u0013éêýõ", "ª£Hè,sÌ_\u009D±"), WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x._xx__xxxx_xx__xxx__x__xx,
      Decrypt("\u0007\u001D\u001Eéé£÷îÂÃßË\u0092ª¤§¯", "\u009FTû{r1\u000FøÞ³R0ÒÁ"), WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.____x_xxxxxx_xx_xx_x__,
      Decrypt("ÁÛÜ«§ýµ¬\u0084\u0085\u009D\u0089/eydj\u0008DVH$", "dzC\u008B'ßU\u008Aè "), WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.___x___x_xx_xx_xx_x__x_
    };

    private static Pluralize.NET.IPluralize Pluralizer = new Pluralize.NET.Pluralizer();

    public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x ParseLink(string link, out Guid brainId, out Guid thoughtId) {

      // Both ids start at Guid's default value, so every return path leaves defined outputs.
      brainId = default(Guid);
      thoughtId = default(Guid);

      if (link.StartsWith(LinkPrefix)) {
        link = link.Substring(LinkPrefix.Length);
        // Removes one trailing character if present, so a link with or without it matches the same
        // special entries.
        if (link.EndsWith(Decrypt("ë", ""))) {
          link = link.Remove(link.Length - 1);
        }

        // Steps by 2 so that only the text entries are compared. A match returns the paired kind
        // with both ids set to Guid.Empty.
        for (int i = 0; i < SpecialLinks.Length; i+=2) {
          if (link == (string) SpecialLinks[i]) {
            brainId            = Guid.Empty;
            thoughtId = Guid.Empty;
            return (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x) SpecialLinks[i + 1];
          }
        }

        var parts = link.Split('/');
        // Three or more segments are read as prefix/brain/thought, e.g. "x/a/b" parses "a" as the
        // brain and "b" as the thought. If the thought fails to parse, brainId keeps the value
        // already set.
        if (parts.Length >= 3) {
          try {
            brainId            = WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx._x_xx___xxx_xx_xxxxxx_x_(parts[1]);
            thoughtId = WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx._x_xx___xxx_xx_xxxxxx_x_(parts[2]);
          }
          catch (FormatException ex) {
            Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decrypt("ZtWIC_Yd\u000C\u0007\u0010$O\u001D\\\\êä±úíÇÄÚ\u0081íæ¸¸\u00AD\u0091Ã±¨C@^:Ypew\u0015\u0015\0\0\u0003\u001A,?_>ÕÎÊºÔÖÇÐÖí£¬°º\u0080\u0085\u0095×Ä&", "\u001DR6m\u0088²äíªÇ") + ex.Message));
            return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.____xxx__x_xxx_x_x_x;
          }
          return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x._xx_x_x_x__xx_xxx_xx__x;
        }
        // Split always returns at least one element, so this branch takes every link with one or
        // two segments and parses only the first segment as the thought id.
        if (parts.Length >= 1) {
          try {
            thoughtId = WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx._x_xx___xxx_xx_xxxxxx_x_(parts[0]);
          }
          catch (FormatException ex) {
            Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decrypt("û×¶¦¢¼¸Ã\u00AD¤±D'g{<AXPQQ|b{\u000F*&%06Ñ¡ÔÏèì\u0080þÈ©ª¼\u008B\u0085\u0086\u008A\u0094\u009Ehn2#\0", "") + ex.Message));
            return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.____xxx__x_xxx_x_x_x;
          }
          return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x.__x__xxx___xx_x_x_x__xx_;
        }
      }

      // Reached only when the link lacks LinkPrefix.
      return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xxx_x____xxx__x__x_x._x_x_xx_x__xx_xxxx_xxxxx;
    }




    public static string ExtractBody(string html) {

      try {
        if (string.IsNullOrEmpty(html)) return "";
        // Text that already starts with the marker is returned as-is. Since the result below is
        // prefixed with that marker, running the method twice gives the same output.
        if (html.IndexOf(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x._____x_xxxxx__xx_____x__) == 0) return html;
        var start = html.IndexOf(Decrypt("Eâèêì¢", "¬ËE»\u0016¢"));
        if (start == -1) return html;
        // Skips past the 6-char opening token so the substring starts after it.
        start += 6;
        // LastIndexOf takes the final closing token, so nested matches inside the body are kept.
        var end = html.LastIndexOf(Decrypt("\u0080ì¨¾¼¦Ø", ""));
        if (end == -1) return html;
        // If the closing token comes before the opening one, Substring throws and the catch below
        // handles it.
        html = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x._____x_xxxxx__xx_____x__ + "\n" + html.Substring(start, end - start).Trim();
        html = html.Replace(Decrypt("", "\u0003æÌôNC\u0003"), WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.__x___x_xxxxxxx_xx___xxx + Decrypt("\u0082", ""));

        return html;

      }
      catch (Exception) {
        Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decrypt("[W^\\Ha=?2<\u0010\u0002\u001C\u001E\u00A0éááùÐ\u008A××Í«¬\u00A0÷Â\u009B\u0095\u0083\u008Btc}uE\tUOW68:4\u0006H\u0001\u0019\táø²ÿÏÕÃÔÈ", "")));
      }
      // After an exception, this returns whatever html held at that point, which may already be
      // the reassigned text.
      return html;

    }

    public static Guid GetSystemTypeId(Guid brainId) {
      return WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx.__xx___x_xxxx_xxxxx_x_x_(brainId, Decrypt("CsO|GYH##&\u0010\u0004", "]\rq7®åwÅ\u007FgVá\u0019"));
    }
    /// <summary>
    /// Builds a record through the factory, then stamps it with the id derived from the brain, the
    /// brain itself and the System kind.
    /// </summary>
    public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ CreateSystemType(Guid brainId) {
      var type = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___.___x____xx__xxx__x____(Decrypt("{[W.\"*", "¢daÂ("));
      type.Id = GetSystemTypeId(brainId);
      type.BrainId = brainId;
      type.Kind = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.System;
      return type;
    }
    public static Guid GetNormalTypeId(Guid brainId) {
      return WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxx____xxx_xxx_xx_xx.__xx___x_xxxx_xxxxx_x_x_(brainId, Decrypt("ãÁÊ©©¡³¹¥\u009F\u0086\u0098b`bssPXfQ/2)=(*\u000E", ""));
    }
    /// <summary>
    /// Same steps as CreateSystemType, but with a localized name and the Normal kind.
    /// </summary>
    public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ CreateNormalType(Guid brainId) {
      var type = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___.___x____xx__xxx__x____(_x_xxxx____xxx_x__x_x__x.GetText(Decrypt("t);=+\u0014I!\u0007\u000CëëÿýûçÙÀÚ¡¡½²°\u0091\u009F§\u0092m|w\u007FjkM^_", "o[ò\u007Fr\u000BÖ\u001DV×Dw"), 0, false));
      type.Id = GetNormalTypeId(brainId);
      type.BrainId = brainId;
      type.Kind = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Normal;
      return type;
    }

    public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx GetFileStatus(string path) {
      try {
        // File.Open with only a mode asks for read-write access with no sharing, so any other open
        // handle on the file makes this throw.
        using (File.Open(path, FileMode.Open)) { }
      }
      catch (IOException ex) {
        // The low 16 bits hold the Win32 error code: 32 is a sharing violation and 33 a lock
        // violation. Any other IOException leaves the catch, and the method reports Ready.
        var errorCode = ex.HResult & 0xFFFF;
        if (errorCode == 32 || errorCode == 33) {
          return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Locked;
        }

      }
      catch (UnauthorizedAccessException) {
        return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.ReadOnly;
      }
      catch (System.Exception) {
        return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.UnknownNotReady;
      }
      return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Ready;
    }


    /// <summary>
    /// Checks files before subfolders and recurses depth-first, stopping at the first non-Ready
    /// status. On that path, blockingPath is set by whichever level found the file. Exceptions from
    /// listing the directories are not caught here.
    /// </summary>
    public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx GetFolderStatus(string folder, out string blockingPath) {
      var files = Directory.GetFiles(folder).ToList();
      var subfolders = Directory.GetDirectories(folder).ToList();
      foreach (var file in files) {
        var status = GetFileStatus(file);
        if (status != WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Ready) {
          blockingPath = file;
          return status;
        }
      }
      foreach (var subfolder in subfolders) {
        var folderStatus = GetFolderStatus(subfolder, out blockingPath);
        if (folderStatus != WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Ready) return folderStatus;
      }
      blockingPath = null;
      return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Ready;
    }

    public static string TogglePlural(string word, out string commonPrefix) {
      // Words shorter than 2 chars are returned unchanged, with the whole word as the prefix.
      if (word.Length < 2) {
        commonPrefix = word;
        return word;
      }
      try {
        string toggled;
        if (Pluralizer.IsPlural(word)) {
          toggled = Pluralizer.Singularize(word);
        } else {
          toggled = Pluralizer.Pluralize(word);
        }

        // For example, "city" toggles to "cities" with the common prefix "cit".
        commonPrefix = CommonPrefix(word, toggled);

        return toggled;
      }
      catch (Exception ex) {
        Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decrypt("]gEHDO+&>w?\u0011\u0018\u0016\u0017ñüæøú\u0084ßÝ\u0099§¢ºõ¬\u008F\u009F\u0083\u0099l(}|rD_]YMf;1)\u0011\0\u001F\u0019^ããáº\u0086", "") + word + Decrypt(">M", "¡ô\u0094ê÷&6\u0084s\u0082") + ex.Message));
      }
      // Reached only after a logged exception: the word comes back unchanged and acts as its own
      // prefix.
      commonPrefix = word;
      return word;
    }

    public static string CommonPrefix(string first, string second) {
      var builder = new StringBuilder();
      // Stops at the shorter length or at the first mismatch, so "abc" and "abd" give "ab", and an
      // empty input gives "".
      for (int index = 0; index < first.Length && index < second.Length; index++) {
        if (first[index] != second[index]) break;
        builder.Append(first[index]);
      }
      return builder.ToString();
    }
  }
  /// <summary>
  /// Event data holding one item, set in the constructor and read-only afterward.
  /// </summary>
  public class ItemEventArgs : EventArgs {
    public _x_x__xx_____xx___x__x Item { get; }
    public ItemEventArgs(_x_x__xx_____xx___x__x item) {
      Item = item;
    }
  }



}
