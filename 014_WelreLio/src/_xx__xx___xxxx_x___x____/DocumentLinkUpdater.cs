/*
 * Rewrites the document ids inside a note file's text so that its links point at new ids.
 * UpdateLinksInFile reads the file and passes the text through ReplaceLinks, which uses start and
 * end markers chosen by the note format. For MarkdownText it also runs ReplaceMarkdownIds, and it
 * writes the file back only when something changed. Both replace methods copy the text chunk by
 * chunk into a StringBuilder and substitute the id that idMap._x__x_xxxx_x__x_x__xxxxx returns.
 * The markers, the compiled regex and the logger are static fields built once at type
 * initialization, so every call shares them.
 */
using System;
using System.IO;
namespace WelreLio._xx__xx___xxxx_x___x____
{
  public static class DocumentLinkUpdater
  {


    /// <summary>
    /// A missing file is silently skipped; nothing is created or logged.
    /// </summary>
    public static void UpdateLinksInFile(Guid oldBrainId, Guid newBrainId, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap, string filePath, WelreLio.Core.Model.NoteFormat format)
    {
      if (File.Exists(filePath))
      {
        string contents = File.ReadAllText(filePath);
        string converted = ReplaceLinks(contents, idMap, oldBrainId, newBrainId, format);
        // Markdown gets two passes in this order: link markers first, then regex-matched ids on
        // the already converted text.
        if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
          converted = ReplaceMarkdownIds(converted, idMap);

        // Comparing before writing leaves unchanged files untouched on disk.
        if (!contents.Equals(converted))
        {
          File.WriteAllText(filePath, converted);
        }
      }
    }

    private static readonly string LinkStart =
  string.Concat(DecryptString("", "\u0002ô¾\u00A0g\"ÃP4\u0016²\u0084Û"), _x_xx_x__x_xxx_x__x_xx._______x__x__x__xx__xxx_);
    private static readonly string MarkdownLinkStart =
          string.Concat(DecryptString("ý", "\u001F\\\u0010Jz(í"), _x_xx_x__x_xxx_x__x_xx._______x__x__x__xx__xxx_);
    private static readonly string LinkEnd = DecryptString("Ñ", "0ö¶\u0016\u000FÑ¯x");
    private static readonly string MarkdownLinkEnd = DecryptString("`", "±È\tÅ\u000B");
    private static readonly string MarkdownIdPattern =
          DecryptString("¾úö\u009A\u0091\u009E\u0094\u008CÿðÏÄ¨Ê/0q:xxW\u000BG\u001Ae\u0012iu[Q)I\u00AD¾ï¸úþÑ\u0085Åäë\u0090ëò\u0099Ú\u008D¬Î+4u6DtK\u0006\u000C8e\u000FtOB3_", "");
    private static readonly System.Text.RegularExpressions.Regex MarkdownIdRegex =
      new System.Text.RegularExpressions.Regex(MarkdownIdPattern, System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// For each match it copies the input from pos up to the start of group 1 and then appends the
    /// new id in place of the old one. Example: pos 0 and group 1 at index 10 give a 10-character
    /// chunk plus the 36-character Guid string, so pos becomes 46. That is just past the old id
    /// only when the matched id was also 36 characters long.
    /// </summary>
    public static string ReplaceMarkdownIds(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap)
    {
      var res = new System.Text.StringBuilder();
      var matches = MarkdownIdRegex.Matches(text);
      int pos = 0;
      foreach (System.Text.RegularExpressions.Match m in matches)
      {
        int chunkSize = m.Groups[1].Index - pos;
        res.Append(text.Substring(pos, chunkSize));
        // Guid.Parse throws FormatException if group 1 is not a GUID; nothing here catches it.
        Guid oldDocId = Guid.Parse(m.Groups[1].Value);
        Guid newDocId = idMap._x__x_xxxx_x__x_x__xxxxx(oldDocId);
        var newId = newDocId.ToString();
        res.Append(newId);
        pos += chunkSize + newId.Length; // Continue parsing after the id
      }

      // With no matches, the whole input is copied unchanged.
      res.Append(text.Substring(pos));
      return res.ToString();
    }

    /// <summary>
    /// It finds each start marker case-insensitively, copies everything up to and including it,
    /// takes the link text up to the next end marker and splits it on '/'. The number of parts
    /// decides the rewrite; parse or mapping failures are logged and that part is kept as it was.
    /// </summary>
    public static string ReplaceLinks(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap, Guid oldBrainId, Guid newBrainId, WelreLio.Core.Model.NoteFormat format)
    {
      var res = new System.Text.StringBuilder();
      int pos = 0;
      // Every format other than MarkdownText uses the plain LinkStart and LinkEnd pair.
      string anchorTag = format != WelreLio.Core.Model.NoteFormat.MarkdownText ? LinkStart : MarkdownLinkStart;
      string anchorTagEnd = format != WelreLio.Core.Model.NoteFormat.MarkdownText ? LinkEnd : MarkdownLinkEnd;

      while (true)
      {
        var start = text.IndexOf(anchorTag, pos, StringComparison.InvariantCultureIgnoreCase); // Find next chunk
        if (start == -1) // This is the final chunk
        {
          res.Append(text.Substring(pos));
          break;
        }
        start += anchorTag.Length; // Move past the anchor tag

        res.Append(text.Substring(pos, start - pos));

        // When no end marker follows, end is -1 and the next Substring throws
        // ArgumentOutOfRangeException out of this method.
        var end = text.IndexOf(anchorTagEnd, start, StringComparison.InvariantCultureIgnoreCase);
        var link = text.Substring(start, end - start);
        var linkParts = link.Split('/');
        // Split always yields at least one part, so this branch covers the forms "id" and "id"
        // plus one trailing part.
        if (linkParts.Length <= 2)
        {
          try
          {
            Guid targetDocId = _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x__x_xxx__xx__xx___(linkParts[0]);
            var newDocId = _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(idMap._x__x_xxxx_x__x_x__xxxxx(targetDocId));
            linkParts[0] = newDocId;
          }
          catch (Exception)
          {
            // On failure linkParts[0] still holds the original text, so the link is written back
            // unchanged.
            Logger._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("", "»õhyÑõî\u0097\u0080nòù\u0089Ô"), link), 80);
          }
          res.Append(linkParts[0]);

          if (linkParts.Length == 2)
          {
            res.Append(DecryptString("A", "") + linkParts[1]);
          }
        }
        else if (linkParts.Length == 4)
        {
          try
          {
            // Only links whose second part parses to oldBrainId are rewritten; links to any other
            // brain keep parts 1 and 2 as they were.
            if (_x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x__x_xxx__xx__xx___(linkParts[1]) == oldBrainId)
            {
              linkParts[1] = _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(newBrainId);
              Guid targetDocId = _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x__x_xxx__xx__xx___(linkParts[2]);
              string newDocId = _x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(idMap._x__x_xxxx_x__x_x__xxxxx(targetDocId));
              linkParts[2] = newDocId;
            }
          }
          catch (Exception)
          {
            Logger._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("7\u0019\u0016êèð»ÖÆ\u0090Çß·¿¶ú¦½¦²Ýlb`sEM\u000FY[d%=-\u0005\u0014TU\u0007³÷±µ¿ÒÅÝÈâ¥¹¹µÅ\u009B\u009A\u0096n)~xj\u0005NV\u001A,'+?;\r\u000E\u0016", ""), link), 101);
          }
          res.Append(linkParts[0]);
          // The four parts are rejoined with a separator before each of parts 1 to 3.
          for (int i = 1; i < 4; i++)
            res.Append(DecryptString("$", "äñKèhr\r") + linkParts[i]);
        }
        else
        {
          // Links with three parts or more than four are copied verbatim.
          res.Append(link);
        }

        // Setting pos to end, not past the end marker, means the marker is copied with the next
        // chunk or with the final remainder.
        pos = end; // Continue parsing
      }

      return res.ToString();
    }
    /// <summary>
    /// The key is the character sum of the first four characters of keyData. Each character is
    /// XORed with (key + 7·i) % 255; for example key 100 at i = 2 gives mask 114. Applying it again
    /// with the same keyData restores the input.
    /// </summary>
    private static string DecryptString(string data, string keyData)
    {
      // Extract data to a key to decrypt the string
      char key = (char)(keyData[0] + keyData[1] + keyData[2] + keyData[3]);
      // "Crypt" the string
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
      }

      return new string(chars);
    }
    /// <summary>
    /// A single logger is shared by all calls and is created when the type initializes.
    /// </summary>
    private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger =
    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecryptString("¬hbLg}JD\u001F{P4(z\u0015\r\u001D\u0015#\u000CäâõõÓÅÎÂÔ«¥\u009E¶\u0087\u008E\u008D", "@Wmó¤=<"));
  }
}
