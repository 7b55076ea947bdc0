/*
 * Static helpers used across the program: converting and parsing text through an organizer,
 * pulling selection markers out of text, regex splitting and replacing, finding image extensions
 * for files, URLs and data URIs, encoding images with SkiaSharp, downloading or copying into
 * files, and building format and style labels. Every string literal passes through DecodeString,
 * including the regex patterns and log messages. Shared state is the two static HttpClient
 * instances, which DownloadAsync picks between, and one cached wrapper view that
 * ConvertToPlainText reuses on every call. Static fields are filled in declaration order before
 * the static constructor sets the no-cache header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using Ixlerio.Text;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Common;
using WelreLio.Common.Logging;
using File = System.IO.File;
using Timer = System.Timers.Timer;
namespace Ixlerio;

public static class IxlerioUtils
{
  /// <summary>
  /// Class logger; its name is produced by DecodeString like every other literal here.
  /// </summary>
  private static readonly ILogger Log = LogManager.GetLogger(DecodeString("y\\:&`\u001E9\u0019\u000B$\u000C\u0016êäàòÇÚ", "\u0004×\u008DÈ3ý"));

  /// <summary>
  /// Shared client for downloads where caching is allowed; it is never disposed, so one instance
  /// serves every request.
  /// </summary>
  public static HttpClient DefaultHttpClient = new HttpClient();

  /// <summary>
  /// Shared client whose default headers get Cache-Control no-cache in the static constructor, so
  /// every request it sends carries that header.
  /// </summary>
  public static HttpClient NoCacheHttpClient = new HttpClient();

  /// <summary>
  /// Created on first use by ConvertToPlainText and then kept, so each conversion reuses the same
  /// organizer and buffer.
  /// </summary>
  private static IIxlerioWrapperView wrapperView = null;

  /// <summary>
  /// Only the ASCII space, so TrimSpaces and TrimEndSpaces leave tabs and other whitespace in
  /// place.
  /// </summary>
  private static readonly char[] SpaceChars = new char[1]
  {
    ' '
  };

  /// <summary>
  /// Pattern behind UrlRegex; IsUrl needs exactly one match of it covering the whole text.
  /// </summary>
  public static readonly string UrlPattern = DecodeString("³ÊÝÄÇÍú°µ®\u0091Á³ªÂ?P<F\u000E\0\u0007m\\i1btYC1)Rß¡°Äµú\u008Aè\u0093\u009Eàüì\u0082ÚÊÎ¦/wMk;~\u001C\u001E\u0003 e)\u000B&V\u0016[R¨ÛÒª¦\u008BñÐ\u0095Åöàíÿ½µÞ«Õ'Q>G\u0005u\u0018k\u0017iw\u000FeGU3[\u0003Ù÷·Â\u0090\u008A\u0097Ô\u0091¥\u0097ªê¢ÏÆÝÄC#.07\u000EvU\u00168y}n\u000390L&¯ôÔ÷°Þ\u009B\u009F\u0080\u009D\u009C¯ø¦ÓÇÈÕ]-Ut1Y\u001A\u001C\u0001b\u001A\u0011k\u0007L@Z,\u001F¨öÎÁÀ\u0085Õ\u0086\u0090ýæ\u008Fó»\u0086Ã\u008FÌ)2Oe\u0008\u000FrQ@\u0018{|a\u0002:\t\u0008JÞíë¥ãÙ\u009Eè\u008Aìü\u0092\u008DíÉÒ¯\u00853=T&0\u0011v\u001Be\u001Cx\u0012{u\u0018Y\u000CPM³Ö¤¶\u0097ôÌ\u0085åõáç\u0087ºØÂÏ\u00A0y=O~Z\u001ARJa 7\thM^3)\u0018ª£¹ÄÃ\u0099\u0097èßéàïþöÍÄ¯Õ)!Kv3_\u001C\u001E\u0003e\u0017\u0013x\u0001O7]XÜ\u00ADÒ²À\u008Bö\u0098\u0094\u0084ü\u008Dòæ¾Ä\u008Eª\u0082#V$6\u001BH\u001DQc>~.sKAE^!»£Éø\u008DÝ\u009E\u0098\u0085ç\u0095\u008Dö\u0083Í±ÛÚ_ M?C\u000Eq\u001D\u0017ys\u0010qc9A\r'ý\u00ADÔ¦°\u009DÊ\u009Fß\u009D¼ü¨õÉÃÎÑ?.1=@\u007F\u0015\u0012\u0010d'`.kOPT(\"«Ð¸Æ\u008E\u0089ó\u009Cáã\u0097ú\u0085ÉËÕÏ¼\"6N4^zR\u0010gsgh9r\00\u000FIÿ\u00A0º¾¡", "òÉ1\u00ADìËÔQ¹×Ù\u00AD");

  /// <summary>
  /// Static initializers run in declaration order, so UrlPattern must stay above this line; moved
  /// below, it would still be null here and the concatenation would silently drop it.
  /// </summary>
  public static readonly string FullUrlPattern = DecodeString("", "") + IxlerioUtils.UrlPattern;

  /// <summary>
  /// Must follow FullUrlPattern for the same reason: a null pattern would make the Regex
  /// constructor throw during type initialization.
  /// </summary>
  public static readonly Regex UrlRegex = new Regex(IxlerioUtils.FullUrlPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

  private static readonly string LinkPattern = DecodeString("XHDÛðÏé\u0088\u0080ôêÊåèöüÆÀÄÞ\u00A0+6-G\u007FGUIA=g\u000CswYW(UÙÕç¶½\u0081\u0089\u0095\u009Dëã\u0093ùàÛµ\u00AD\u0099ztrh0y\0\u001B\u0013\0oqo\u0007?\u001D,P@¼ÖÈì\u008Fô\u009Aìâ²\u0091úå½´ÐªÓ,'HFVu\u0007\t\u0007\u001F\u0017%t=M5)\u000BÞ£®±·\u0099\u0097\u0090Ç\u009Eºù", "_TIs}îçæ[hâ");

  /// <summary>
  /// Must stay below LinkPattern so the pattern is already set when the regex is built.
  /// </summary>
  public static readonly Regex LinkRegex = new Regex(IxlerioUtils.LinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

  private static readonly string ImageLinkPattern = DecodeString("÷ÙÑÉ¥\u007FVF17\u0019\u0017hg}\u0015{hv9\u0008\u0008K\u00AD»ò¿´\u009B÷î\u0086\u009Bêàõô¾ÀÙ¤d|=h5\u007Fv\u000Ec\u0012hm}\u0006HA,\u0013\u0005¶ñºÆý\u0097ô\u009B\u0093ä\u0096øñ¼\u0083\u0095Á\u0081-#-#\0\rV\u001D`'axq`NRI_þÕÇ¾", "");

  /// <summary>
  /// Must stay below ImageLinkPattern so the pattern is already set when the regex is built.
  /// </summary>
  public static readonly Regex ImageLinkRegex = new Regex(IxlerioUtils.ImageLinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

  /// <summary>
  /// Suffixes tested with EndsWith in array order; the first hit wins, so a suffix that ends
  /// another must come after it.
  /// </summary>
  private static readonly string[] ImageExtensions = new string[6]
  {
    DecodeString("#duE", "9æp|6¨\u008Dwe"),
    DecodeString("\u000EM^R", "±1rÊÊ¤\u0092"),
    DecodeString("\u0011,=1<", ""),
    DecodeString("\u0098Ú\u00AD\u00AD", "6\u0001\u0086øolZ¾`µ©"),
    DecodeString("ß\u008Fee~", ""),
    DecodeString("3W]U", "")
  };

  /// <summary>
  /// Flat list of pairs: even index holds a MIME type, the next odd index its extension. Every
  /// lookup steps by two and reads i + 1, so the length must stay even.
  /// </summary>
  private static readonly string[] MimeTypeExtensions = new string[10]
  {
    DecodeString("", "Ó\u000459¬oÏóu~}q"),
    DecodeString("'`yy", "äÌYý4º1"),
    DecodeString("áâ÷úÁ\u0084ØÉ¥\u00A0", "\u0010ÎÃåí"),
    DecodeString("", ""),
    DecodeString("", "_ji;7»1å¦>Î\u0010"),
    DecodeString("ú¼\u008B\u008F", ""),
    DecodeString("", ""),
    DecodeString("¤æýýÖ", "[Òõf"),
    DecodeString("\u0090lihs2W]U\u00128*\"", "=LO!LZ$KM"),
    DecodeString("®ôøò", "Øô¤\u000Ej")
  };

  /// <summary>
  /// Runs after all static field initializers, so both clients already exist when the header is
  /// set.
  /// </summary>
  static IxlerioUtils()
  {
    NoCacheHttpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue
    {
      NoCache = true
    };
  }

  /// <summary>
  /// Loads the text into the shared buffer, sets export mode, reads the buffer back, then clears
  /// it. The result is what the organizer's document holds after the load, with the table marker
  /// replaced. With flattenTables, table rows lose their row syntax and become their inner cells,
  /// each followed by a fixed separator.
  /// </summary>
  public static string ConvertToPlainText(string text, bool flattenTables, bool exportMode = false)
  {
    if (IxlerioUtils.wrapperView == null)
    {
      IxlerioUtils.wrapperView = new IxlerioWrapperView();
    }
    TextBuffer buffer = IxlerioUtils.wrapperView.Organizer.Document;
    buffer.SetText(buffer.All, text);
    // Set after loading and before reading back, so the read happens under the requested mode.
    IxlerioUtils.wrapperView.Organizer.SetExportMode(exportMode);
    string result = buffer.GetText(buffer.All);
    // Empties the shared buffer so the next call starts clean and the converted text is not kept
    // in the cached view.
    buffer.SetText(buffer.All, "");
    result = result.Replace(TableSyntax.SpecialMarker, DecodeString("Å", "'\u0018ÉÆ=\u0018sRªYH"));
    if (flattenTables)
    {
      string[] lines = result.Split(new char[1]
      {
        '\n'
      });
      StringBuilder builder = new StringBuilder();
      // Tracks runs of table rows: a separator goes in only between two consecutive rows, not
      // before the first row of a run.
      bool previousWasRow = false;
      for (int i = 0; i < lines.Length; i++)
      {
        string line = lines[i];
        int columns;
        if (TableSyntax.IsTableRow(line, out columns))
        {
          if (previousWasRow)
          {
            builder.Append(DecodeString("Õ", "Õx=TäjÙi\u0007"));
          }
          string[] cells = TableSyntax.SplitRow(line, false);
          // Starts at 1 and stops before the last element, so the first and last pieces SplitRow
          // returns are skipped; for a three-piece split only cells[1] is written.
          for (int j = 1; j < cells.Length - 1; j++)
          {
            builder.Append(cells[j].Replace(TableSyntax.CellMarker, DecodeString("à", "\u0082#Îv\u0098/Dê×â\u0086j1è\u00927²")) + DecodeString("ô", "\u0001ºdÞWÁ´zé"));
          }
          previousWasRow = true;
        }
        else
        {
          builder.Append(line);
          // Non-row lines get a line separator unless they are the last line, so a text without a
          // trailing newline gains none. A row line gets no separator after it, so a row followed
          // by a plain line is joined straight onto it.
          if (i < lines.Length - 1)
          {
            builder.Append(DecodeString("\u0096", ",z\u0017Þ¨\u0093I"));
          }
          previousWasRow = false;
        }
      }
      result = builder.ToString();
    }
    return result;
  }

  /// <summary>
  /// Three replacements run in sequence, so each later one also sees the output of the earlier
  /// ones; reordering them can change the result.
  /// </summary>
  public static string CleanText(string text)
  {
    text = text.Replace(DecodeString("K4", ""), DecodeString("ª\u009DsdoeyGyEYM\u001B", "d\u008DM²ªå"));
    text = text.Replace(DecodeString("ÃÚ", "â\u000E=»þC"), "");
    return text.Replace(DecodeString("ÁÄÛÌ×Í¡¯\u0081\u00AD\u0081\u0095³", ""), DecodeString("8A", ""));
  }

  /// <summary>
  /// Builds a fresh organizer for the text, unlike ConvertToPlainText's cached one. With
  /// restoreSelection it turns the selection markers into the selection; otherwise it selects the
  /// whole text.
  /// </summary>
  private static IIxlerioOrganizer CreateOrganizer(string text, bool restoreSelection)
  {
    IIxlerioOrganizer organizer = ((IIxlerioWrapperView)new IxlerioWrapperView()).Organizer;
    TextBuffer buffer = organizer.Document;
    buffer.SetText(buffer.All, text);
    TextPosition start, end;
    // Bounds of the full text, used as fallbacks when a marker is missing and as the whole-text
    // selection.
    buffer.GetRangeBounds(buffer.All, false, out start, out end);
    if (restoreSelection)
    {
      TextPosition selectionStart = buffer.Find(TextBuffer.SelectionStartMarker, buffer.GetStart(buffer.All), buffer.GetEnd(buffer.All));
      TextPosition selectionEnd;
      TextRange range;
      bool deleted;
      if (selectionStart != TextPosition.Invalid)
      {
        // The start marker is deleted before the end marker is searched, so the end position found
        // next already reflects the shortened text.
        buffer.Delete(selectionStart, TextBuffer.SelectionStartMarker.Length, organizer.EditContext, out deleted);
      }
      else
      {
        selectionStart = start;
      }
      selectionEnd = buffer.Find(TextBuffer.SelectionEndMarker, buffer.GetStart(buffer.All), buffer.GetEnd(buffer.All));
      if (selectionEnd != TextPosition.Invalid)
      {
        buffer.Delete(selectionEnd, TextBuffer.SelectionEndMarker.Length, organizer.EditContext, out deleted);
      }
      else
      {
        selectionEnd = end;
      }
      // Both variables were set from a found marker or from GetRangeBounds, so this throws only
      // when both of those gave Invalid.
      if (selectionStart == TextPosition.Invalid && selectionEnd == TextPosition.Invalid)
      {
        throw new Exception(DecodeString("Ãæàûó×\u008A×ÑÑ¢í·®\u0090\u009A\u009F\u0085ÞvauxGA_[Z > z\u0008\u0006O\u0002\u0018üÿ¼¹õÉÏ×Ð¦ê¥·ÿ\u0095\u0088\u0080Û`\u007FckpT\rGO#=5w7\u000BL\0\u000Fã¨ëùþÑÆ××´é", "öoCÖqe\u0008.(o\u0004\u009D¼dn"));
      }
      // Caret is put at the end, so the selection runs forward from start to end.
      range = new TextRange
      {
        Start = selectionStart,
        End = selectionEnd,
        Caret = selectionEnd
      };
      organizer.SetSelection(new TextSelection(range), false);
    }
    else
    {
      organizer.Select(start, end, false);
    }
    return organizer;
  }

  /// <summary>
  /// Runs the action synchronously on a new organizer and returns that organizer so callers can
  /// read its state after the action.
  /// </summary>
  internal static IIxlerioOrganizer WithOrganizer(string text, bool restoreSelection, Action<IIxlerioOrganizer> action)
  {
    IIxlerioOrganizer organizer = IxlerioUtils.CreateOrganizer(text, restoreSelection);
    action(organizer);
    return organizer;
  }

  /// <summary>
  /// Parses the text into blocks and merges them. The delegate runs before WithOrganizer returns,
  /// so blocks is set when it is returned, unless the action throws, which propagates.
  /// </summary>
  internal static List<TextBlock> ParseBlocks(string text)
  {
    List<TextBlock> blocks = null;
    IxlerioUtils.WithOrganizer(text, false, delegate(IIxlerioOrganizer organizer)
    {
      List<TextBlock> parsed = organizer.BlockParser.Parse(organizer.EditContext, false, false, false);
      blocks = organizer.BlockParser.Merge(parsed, false);
    });
    return blocks;
  }

  /// <summary>
  /// String-only counterpart of restoreSelection: removes both markers and returns their columns
  /// within the given paragraph. The end index is taken after the start marker is removed, so with
  /// "ab", start marker, "cd", end marker, the selection is columns 2 to 4 over "cd". If the end
  /// marker comes before the start marker, End is smaller than Start.
  /// </summary>
  internal static TextSelection ExtractSelection(string text, int paragraph, out string cleanText)
  {
    int start = text.IndexOf(TextBuffer.SelectionStartMarker);
    if (start == -1)
    {
      throw new Exception(DecodeString("ØÃÇÞØÊåªº´\u0085È\u008A\u008E\u008D`og\u007FE\u0008LCO7$ y\u0010\u000B\u000F\u0016\u0019ëåýüúÔ\u008DÝÕâ½µ¯ªË", "\u0088¡\u001CU\u00ADôõôö?@="));
    }
    text = text.Remove(start, TextBuffer.SelectionStartMarker.Length);
    int end = text.IndexOf(TextBuffer.SelectionEndMarker);
    if (end == -1)
    {
      throw new Exception(DecodeString("", "Î¦Þ¢i\u0094!â\u008Abós"));
    }
    cleanText = text.Remove(end, TextBuffer.SelectionEndMarker.Length);
    return new TextSelection(new TextRange
    {
      Start = new TextPosition(paragraph, start),
      End = new TextPosition(paragraph, end),
      Caret = new TextPosition(paragraph, end)
    });
  }

  /// <summary>
  /// Uses a standalone buffer with default document settings, with no organizer or view, and
  /// exports from its first to its last paragraph.
  /// </summary>
  public static string ExportText(string text, Dictionary<string, string> options = null)
  {
    TextBuffer buffer = new TextBuffer(DocumentSettings.Default, false);
    buffer.SetText(buffer.All, text);
    return buffer.Export(buffer.GetStart(buffer.All).Paragraph, buffer.GetEnd(buffer.All).Paragraph, false, null, options, false);
  }

  /// <summary>
  /// Encodes the bitmap before the try, so only directory creation and file writing are reported by
  /// returning false; an encoding exception reaches the caller.
  /// </summary>
  public static bool SaveBitmap(SKBitmap bitmap, string path, SKEncodedImageFormat format, int quality)
  {
    SKData data = SKImage.FromBitmap(bitmap).Encode(format, quality);
    try
    {
      // Creates any missing parent directories; File.Create then overwrites an existing file.
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      using FileStream stream = File.Create(path);
      byte[] bytes = data.ToArray();
      stream.Write(bytes, 0, bytes.Length);
    }
    catch (Exception ex)
    {
      Log.Error(LogMessage.Format(DecodeString("", "Ú+RYQ:Þ\u0018ÅÌ(") + $"{ex}", Array.Empty<object>()), 192);
      return false;
    }
    return true;
  }

  /// <summary>
  /// The expected suffix puts the tag in twice, between three fixed pieces.
  /// </summary>
  public static bool EndsWithTag(string text, string tag)
  {
    return text.EndsWith(DecodeString("Âg-|iGO\r\u0015", "") + tag + DecodeString("ri", "") + tag + DecodeString("\u0088\u0094£÷", ""));
  }

  /// <summary>
  /// Fires the action once after the delay, on a thread-pool thread rather than the caller's.
  /// Delays of zero or less become 1 ms because Timer rejects intervals that are not positive.
  /// </summary>
  public static void RunAfterDelay(int delay, Action action)
  {
    Timer timer = new Timer((delay <= 0) ? 1 : delay);
    // AutoReset false makes the timer fire once; the Stop in the handler keeps it from starting
    // again.
    timer.AutoReset = false;
    timer.Start();
    timer.Elapsed += delegate
    {
      action();
      timer.Stop();
    };
  }

  public static string ReplaceSpaceChar(this string text)
  {
    return text.Replace(DecodeString("Ù", ""), IxlerioConstants.SpaceReplacement);
  }

  public static string TrimSpaces(this string text)
  {
    return text.Trim(IxlerioUtils.SpaceChars);
  }

  public static string TrimEndSpaces(this string text)
  {
    return text.TrimEnd(IxlerioUtils.SpaceChars);
  }

  /// <summary>
  /// Works like Regex.Split but cuts only at the span of the chosen group, dropping that span and
  /// keeping the rest of each match in the parts. maxCount -1 means no limit; otherwise at most
  /// maxCount cuts are made and the rest is one final part. Splitting "a,b,c" on commas with
  /// maxCount 1 gives "a" and "b,c". A maxCount of 0 still makes one cut.
  /// </summary>
  public static string[] SplitByGroup(this Regex regex, string input, int group, int maxCount = -1)
  {
    MatchCollection matches = regex.Matches(input);
    List<string> parts = new List<string>();
    int position = 0;
    int count = 0;
    foreach (Match match in matches)
    {
      int index = match.Groups[group].Index;
      int from = position;
      parts.Add(input.Substring(from, index - from));
      position = index + match.Groups[group].Length;
      count++;
      if (maxCount != -1 && count > maxCount - 1)
      {
        break;
      }
    }
    if (maxCount != -1 && count > maxCount - 1)
    {
      parts.Add(input.Substring(position));
    }
    else
    {
      parts.Add(input.Substring(position));
    }
    return parts.ToArray();
  }

  /// <summary>
  /// Replaces only the chosen group's span in each match and keeps the rest of the match. With
  /// regex "(a)b", group 1 and replacement "x", input "abab" becomes "xbxb": each match adds the
  /// text before its group, then the replacement, and the tail after the last group is added at the
  /// end.
  /// </summary>
  public static string ReplaceGroup(this Regex regex, string input, string replacement, int group)
  {
    MatchCollection matches = regex.Matches(input);
    StringBuilder builder = new StringBuilder();
    int position = 0;
    foreach (Match match in matches)
    {
      int index = match.Groups[group].Index;
      int from = position;
      builder.Append(input.Substring(from, index - from));
      position = index + match.Groups[group].Length;
      builder.Append(replacement);
    }
    builder.Append(input.Substring(position));
    return builder.ToString();
  }

  /// <summary>
  /// Checks only the first match Regex.Match returns; it must start at 0 and cover the whole input.
  /// </summary>
  public static bool IsFullMatch(this Regex regex, string input)
  {
    Match match = regex.Match(input);
    if (!match.Success || match.Index != 0)
    {
      return false;
    }
    if (match.Length != input.Length)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Looks the MIME type up in the pair table. The type is read from index 5, the length of the
  /// prefix tested above, up to the first semicolon, so data URIs without a semicolon are rejected.
  /// </summary>
  public static bool TryGetDataUriExtension(string uri, out string extension)
  {
    extension = null;
    if (!uri.StartsWith(DecodeString("¬®¢¼Þ", "b¨ÌðÚ\u000CÛÂÔ²Vöº"), StringComparison.InvariantCultureIgnoreCase))
    {
      return false;
    }
    int separator = uri.IndexOf(';');
    if (separator == -1)
    {
      return false;
    }
    string mimeType = uri.Substring(5, separator - 5);
    for (int i = 0; i < IxlerioUtils.MimeTypeExtensions.Length; i += 2)
    {
      if (mimeType.Equals(IxlerioUtils.MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
      {
        extension = IxlerioUtils.MimeTypeExtensions[i + 1];
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Only text that IsUrl accepts is checked, and the suffix must be at the very end, so a URL with
  /// a query or fragment after the file name does not match.
  /// </summary>
  public static bool TryGetImageUrlExtension(string url, out string extension)
  {
    if (!IxlerioUtils.IsUrl(url))
    {
      extension = null;
      return false;
    }
    string[] imageExtensions = IxlerioUtils.ImageExtensions;
    foreach (string candidate in imageExtensions)
    {
      if (url.EndsWith(candidate, StringComparison.OrdinalIgnoreCase))
      {
        extension = candidate;
        return true;
      }
    }
    extension = null;
    return false;
  }

  /// <summary>
  /// Sends a HEAD request and maps the content-type header through the pair table. The header must
  /// equal a table entry in full, ignoring case, so a value with parameters does not match. A null
  /// response counts as no extension.
  /// </summary>
  public static bool TryGetRemoteImageExtension(string url, int timeout, out string extension)
  {
    if (!IxlerioUtils.IsUrl(url))
    {
      extension = null;
      return false;
    }
    HttpWebResponse response = WebHelper.GetHeadResponse(url, timeout);
    if (response != null)
    {
      string contentType = response.GetResponseHeader(DecodeString("úÏÉÚÐÒ·ç¥¡¯\u0083", "¬\u008F\u0091Ë"));
      // Closed before the lookup; only the header string is used after this.
      response.Close();
      for (int i = 0; i < IxlerioUtils.MimeTypeExtensions.Length; i += 2)
      {
        if (contentType.Equals(IxlerioUtils.MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
        {
          extension = IxlerioUtils.MimeTypeExtensions[i + 1];
          return true;
        }
      }
    }
    extension = null;
    return false;
  }

  /// <summary>
  /// Requires the file to exist, then decides by file name suffix only; the file content is not
  /// read.
  /// </summary>
  public static bool TryGetImageFileExtension(string path, out string extension)
  {
    if (!File.Exists(path))
    {
      extension = null;
      return false;
    }
    string[] imageExtensions = IxlerioUtils.ImageExtensions;
    foreach (string candidate in imageExtensions)
    {
      if (path.EndsWith(candidate, StringComparison.OrdinalIgnoreCase))
      {
        extension = candidate;
        return true;
      }
    }
    extension = null;
    return false;
  }

  /// <summary>
  /// Decodes the source file, re-encodes it as PNG and writes it to the target; FileMode.Create
  /// overwrites an existing target.
  /// </summary>
  public static void ConvertToPng(string sourcePath, string targetPath)
  {
    using SKData data = SKImage.FromEncodedData(sourcePath).Encode(SKEncodedImageFormat.Png, 100);
    using FileStream target = new FileStream(targetPath, FileMode.Create);
    using Stream source = data.AsStream();
    source.CopyTo(target);
  }

  /// <summary>
  /// Nothing is disposed here; the returned stream stays open for the caller.
  /// </summary>
  public static Stream ConvertStreamToPng(Stream source)
  {
    return SKImage.FromEncodedData(source).Encode(SKEncodedImageFormat.Png, 100).AsStream();
  }

  /// <summary>
  /// Rejects text with leading or trailing whitespace, then needs exactly one regex match starting
  /// at 0 and covering the whole text; text holding two URLs gives two matches and is rejected.
  /// </summary>
  public static bool IsUrl(string text)
  {
    if (text.Trim() != text)
    {
      return false;
    }
    MatchCollection matches = IxlerioUtils.UrlRegex.Matches(text);
    if (matches.Count != 1)
    {
      return false;
    }
    if (matches[0].Index != 0 || matches[0].Length != text.Length)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Writes a data URI's base64 payload straight to the file. Any other URL, including a data URI
  /// whose type is not in the table, is streamed over HTTP. onDone runs only on success. On failure
  /// the exception is logged rather than rethrown, and any partial file is deleted.
  /// </summary>
  internal static async Task DownloadToFileAsync(string url, bool noCache, string path, Action onDone)
  {
    try
    {
      Directory.CreateDirectory(Directory.GetParent(path).FullName);
      if (IxlerioUtils.TryGetDataUriExtension(url, out string extension))
      {
        // The payload is everything after the first comma.
        int comma = url.IndexOf(',');
        byte[] bytes = Convert.FromBase64String(url.Substring(comma + 1));
        File.WriteAllBytes(path, bytes);
      }
      else
      {
        using FileStream fileStream = File.Create(path);
        await IxlerioUtils.DownloadAsync(url, noCache, fileStream);
      }
      onDone();
    }
    catch (Exception ex)
    {
      if (File.Exists(path))
      {
        File.Delete(path);
      }
      Log.Error(LogMessage.Format(DecodeString("SeGNBM)( u8\u000C\u001D\u001F\u0014\u0010çéýõÅ\u0089", "\u0010Òò@") + url + DecodeString("ªå÷¿", "") + path + DecodeString("=.", "e1<4ú\u008B>É\u0098å") + $"{ex}", Array.Empty<object>()), 429);
    }
  }

  /// <summary>
  /// Downloads the whole response into memory and decodes it as UTF-8 whatever charset the server
  /// states; returns null after logging if anything fails.
  /// </summary>
  internal static async Task<string> DownloadStringAsync(string url, bool noCache)
  {
    try
    {
      using MemoryStream memoryStream = new MemoryStream(10000);
      await IxlerioUtils.DownloadAsync(url, noCache, memoryStream);
      return Encoding.UTF8.GetString(memoryStream.ToArray());
    }
    catch (Exception ex)
    {
      Log.Error(LogMessage.Format(DecodeString("", "'¹\u001ExùZÕ(") + url + DecodeString("\u0004e", "") + $"{ex}", Array.Empty<object>()), 441);
    }
    return null;
  }

  /// <summary>
  /// Chooses the shared client by noCache and copies the response body into target. Exceptions
  /// reach the callers, which log them.
  /// </summary>
  private static async Task DownloadAsync(string url, bool noCache, Stream target)
  {
    using Stream source = await (noCache ? IxlerioUtils.NoCacheHttpClient : IxlerioUtils.DefaultHttpClient).GetStreamAsync(url);
    await source.CopyToAsync(target);
  }

  /// <summary>
  /// Copies asynchronously with 100000-byte buffers. FileMode.CreateNew makes an existing target an
  /// error, which is logged, and onDone is skipped. The target is not removed on failure.
  /// </summary>
  internal static async Task CopyFileAsync(string sourcePath, string targetPath, Action onDone)
  {
    try
    {
      Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
      using (FileStream source = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, 100000, FileOptions.Asynchronous | FileOptions.SequentialScan))
      {
        using FileStream target = new FileStream(targetPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 100000, FileOptions.Asynchronous | FileOptions.SequentialScan);
        await source.CopyToAsync(target);
      }
      onDone();
    }
    catch (Exception ex)
    {
      Log.Error(LogMessage.Format(DecodeString("1\u0003áìàã÷ÊÂ\u0093Ù®¸¶¿³\u0083Ë", "\\s\u0082\"x¼\u0018ørÔ[") + sourcePath + DecodeString("ö©\u008BË", "") + targetPath + DecodeString("zg", "+Ü¥\u0092") + $"{ex}", Array.Empty<object>()), 463);
    }
  }

  /// <summary>
  /// Builds a candidate URL around name and checks it with a HEAD request, waiting synchronously on
  /// the result. Any status except 404 returns the candidate. A 404 or an exception, which is
  /// logged as a warning, falls through to the second template.
  /// </summary>
  public static string ResolveUrl(string name)
  {
    string url = "";
    try
    {
      url = DecodeString("", "Uà\u0002¢\u0007") + name + DecodeString("m$1/,\0\u001F\u0017\u001Fçéúúé\u008AÁÂÞ", "");
      HttpClient client = new HttpClient();
      if (client.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)).Result.StatusCode != HttpStatusCode.NotFound)
      {
        return url;
      }
    }
    catch (Exception ex)
    {
      Log.Warn(LogMessage.Format(DecodeString("sE'.\"-\t\u0008\0U\u001BæþåññÁ\u008DÝÖ£®µ÷«\u0097\u0080Ó\u0088gz`xpVI\u0013I5);#.^K", "") + url + DecodeString("", "\u008D§¸P\u0090~«") + $"{ex}", Array.Empty<object>()), 477);
    }
    return DecodeString("¡¤£®\u0096ÖÜÕkdw9gJYGO#-a52\tD\u0004\u0010¯", "Ú(Quð#Ù´ôÖiä") + name + DecodeString("", "tþ¨¦\u000CZ©j6ÚcÐ§\u0099");
  }

  /// <summary>
  /// Ordinal, case-insensitive prefix test on the raw text.
  /// </summary>
  public static bool IsSpecialLink(string text)
  {
    return text.StartsWith(DecodeString("tW^AK\u0005ib=6\u0005G\t\u0018\u000Bñùñÿ\u008FËÀÛ\u0092²¢ý", ""), StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Strips the 5-character prefix, reads the MIME type up to a fixed 8-character marker, and
  /// decodes the base64 payload after it, at separator + 8. The table loop does not break, so if a
  /// type occurred twice the last pair would win. Unknown types return false before any decoding.
  /// Invalid base64 throws FormatException to the caller.
  /// </summary>
  internal static bool TryDecodeDataUri(string uri, out string extension, out byte[] data)
  {
    data = null;
    extension = null;
    if (!uri.StartsWith(DecodeString("\u009Agyu!", ""), StringComparison.OrdinalIgnoreCase))
    {
      return false;
    }
    uri = uri.Substring(5);
    int separator = uri.IndexOf(DecodeString("=ouhG\u001F\u0004\u001B", "°_Ì)"), StringComparison.OrdinalIgnoreCase);
    if (separator == -1)
    {
      return false;
    }
    string mimeType = uri.Substring(0, separator);
    for (int i = 0; i < IxlerioUtils.MimeTypeExtensions.Length; i += 2)
    {
      if (mimeType.Equals(IxlerioUtils.MimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
      {
        extension = IxlerioUtils.MimeTypeExtensions[i + 1];
      }
    }
    if (extension == null)
    {
      return false;
    }
    data = Convert.FromBase64String(uri.Substring(separator + 8));
    return true;
  }

  /// <summary>
  /// Collects a label for each set style flag and for the heading level. With no flags and no
  /// heading it returns a fixed default. Exactly one label is returned as is. Two or more give a
  /// single fixed label rather than a joined list.
  /// </summary>
  public static string GetFormatLabel(TextFormat format)
  {
    List<string> labels = new List<string>();
    if (format.Bold)
    {
      labels.Add(DecodeString("Ù·¥¼²ª\u0096", "b\u0098Nrýovo"));
    }
    if (format.Italic)
    {
      labels.Add(DecodeString("Ó±¦°¼\u0092\u0094", "\u000B\u0083KãÒ[\u009C\u000C<"));
    }
    if (format.Underline)
    {
      labels.Add(DecodeString("òðúÅÆÖÔº¬£", "ß[\u0015A~IÝ@ÙÁ¸\u00A0¹"));
    }
    if (format.Strikethrough)
    {
      labels.Add(DecodeString("\u0010\u0015\u000B", "x¯åR×\u009E"));
    }
    if (format.Heading == HeadingLevel.None && labels.Count == 0)
    {
      return DecodeString("", "ðv\u00A0·¨¢¥¨]M");
    }
    switch (format.Heading)
    {
      case HeadingLevel.H1:
        labels.Add(DecodeString("²Ð", ""));
        break;
      case HeadingLevel.H2:
        labels.Add(DecodeString("©ú", "Õ\t\u0003ßHæ×"));
        break;
      case HeadingLevel.H3:
        labels.Add(DecodeString("j:", "ÇlÞîOæ°Ùg7í\u0099V;sW\u0081"));
        break;
      case HeadingLevel.H4:
        labels.Add(DecodeString("ò\u0095", "76=ïµ\u0084}¡ê+7ãWõ"));
        break;
      case HeadingLevel.H5:
        labels.Add(DecodeString("\u0088Ò", ""));
        break;
      case HeadingLevel.H6:
        labels.Add(DecodeString("Î\u009B", "Í\u0014ª\u001AVbõç÷«Xb"));
        break;
      case HeadingLevel.Other:
        labels.Add(DecodeString("ì", ""));
        break;
    }
    // Reached when no flags are set and Heading is a value the switch does not list other than
    // None.
    if (labels.Count == 0)
    {
      return "";
    }
    if (labels.Count == 1)
    {
      return labels[0];
    }
    return DecodeString("", "êK\u0002qM");
  }

  /// <summary>
  /// Styles not listed in the switch give an empty string.
  /// </summary>
  public static string GetStyleLabel(ParagraphStyle style)
  {
    string label = "";
    switch (style)
    {
      case ParagraphStyle.H1:
        label = DecodeString("é¹", "\u009A¼eÄð5Ç\u008E\u001D]G4¶");
        break;
      case ParagraphStyle.H2:
        label = DecodeString("\u001CI", "\u0002};¹äÑ");
        break;
      case ParagraphStyle.H3:
        label = DecodeString("Ý\u008F", "");
        break;
      case ParagraphStyle.H4:
        label = DecodeString("[\u000E", "Ý\u001EHî¾%Ø³ð\u007Få");
        break;
      case ParagraphStyle.H5:
        label = DecodeString("\u009AÌ", "wB\u0080¸i\u009F%Ýõ");
        break;
      case ParagraphStyle.H6:
        label = DecodeString("l=", "Ñªì\u009AÚ^Q");
        break;
      case ParagraphStyle.BulletUnordered:
        label = DecodeString("", "«\u0097MYP");
        break;
      case ParagraphStyle.BulletOrdered:
        label = DecodeString("\u0098\u0088hnvhR", "aX1\u000CÁ\u0093Ö}íJö\u009EÉÅê");
        break;
      case ParagraphStyle.BulletTodo:
        label = DecodeString("ÊØÒÝ®®¼¢\u0084\u009B", ";éÒ±\u0015}/Ñ£\u009D\u008F7#ÚÉ");
        break;
      case ParagraphStyle.BulletDone:
        label = DecodeString("l~xG@PV8\"=", "\u0015ñ\u0017ð");
        break;
      case ParagraphStyle.Code:
        label = DecodeString("5>6", "");
        break;
      case ParagraphStyle.Normal:
        label = DecodeString("È", "\u00113+Iw3ã¸\u0002mz");
        break;
    }
    return label;
  }

  /// <summary>
  /// Derives a seed from the sum of the first four key characters, then XORs each character with
  /// (seed + i * 7) % 255. For a seed of 100, character 2 is XORed with 114. Only the low 8 bits
  /// change and the length is kept. XOR undoes itself, so the same call maps output back to input.
  /// </summary>
  private static string DecodeString(string data, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = data.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }
    return new string(chars);
  }
}
