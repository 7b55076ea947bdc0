/*
 * Renders a table held as source lines into a StringBuilder, one header line followed by body
 * lines from the table's start line to its end line. Each line is split into cells and their start
 * offsets. Each cell's text is converted and then rendered with the caller's selection, references
 * and ids. Attribute values come from a style object that is parsed from the header line. When a
 * selection is present, its three positions are mapped from whole-line offsets to positions inside
 * each cell, so cell rendering can place the selection within the cell's own text.
 */
using HtmlAgilityPack;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using Ixlerio._xxxxx__x____xx.__xxxxx__xxx_xx_x;
using Ixlerio.__xxxxx__x______x____xx;
using IxlerioClient;
using CalsaVia._x_xx_xxxx_x____xxxxx___;
using IxlerioData._x___xxxxx_x_x__x_xx;
using IxlerioData.__x___x______x__x_x_x;
using IxlerioData.__x_x_x__xxx_xxxxx___;
using IxlerioData.__xx_x_xx_x_xx_x_xx_x;
using IxlerioData.__xx__x_x__xx__xx_x__;
using IxlerioData.__xx__x__xx_xxx__x___;
using IxlerioData.__xxxx_x___x__xx_x_x_;
using IxlerioData.__xxx_____x____x____x;
using IxlerioData.___x_x__xx__xx_x_x_xx;
using IxlerioData.___xxxxx_xx____xx_x_x;
using IxlerioData.____x__x______x_x___x;
using IxlerioData_xxx_x_x__xxxx_xxx____x_;
using ReverseMarkdown;
using System.Text.RegularExpressions;
using WelreLio.Sys.__x__x_xx__xxx___x_x_;
using static Ixlerio._xxx_x__xxx___x___x_xxx._x__xxx__x_xxx_____x_x__x;
using static Ixlerio._xxxxx__x____xx.__xxxxx__xxx_xx_x.___x_xxxx__x_x__x_xx__xx;
using static Ixlerio.__xxxxx__x______x____xx.___xxx__x________x__xx_x;
using static Ixlerio._x_xx_xxxx_x____xxxxx___._xx___x____xx__xxxxx__.______x___xx_xx_xx_x__x_xx_;
using static Ixlerio.__xxxxx__x______x____xx.__x___x_x__x___xxx_xxx_;
using static Ixlerio.__xxxxx__x______x____xx.__x_xx_x__x_x___xxxxx_x_;
using static IxlerioClient.__xxx_____x__xx__x___xx_x_xxx__;
using static CalsaVia._x_xx_xxxx_x____xxxxx___.___x_x_x_x_xx_xxx_xx_x_.___x_xxxx__x_x__x_xx__xx;
using static IxlerioData_xxx_x_x__xxxx_xxx____x_.__x___x______x__x_x_x._x_x_x_xxx__xx_xxx_x____;


namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
  public partial class _xx_____xxxxxxx__x_xxx
  {
      /// <summary>
      /// Returns the string that EncodedStringTable.Decode produces from the given text and key
      /// pair.
      /// </summary>
      private static string _xxxxx_x__x__xx__x__xx__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Appends the whole table to the builder: optional marker output, the header row, then one row
    /// per following source line, then closing output. The references dictionary and the owner and
    /// context ids are passed unchanged to every cell render.
    /// </summary>
    private void _x______x__xxxx___x_xxx(
      System.Text.StringBuilder builder, bool includeIds, 
      __x__x___x_xxxxx_xxx__x_ selection, string headerLine, 
      Ixlerio.__xxxxx__x______x____xx.___xxx__x________x__xx_x table, 
      System.Collections.Generic.Dictionary<string, string> references, 
      string ownerId, string contextId, int? markerPosition)
    {
      // The column count comes from a table field minus 2, so this must be at least 1 or no cells
      // are emitted.
      int columnCount = table.__xxxxx__xxxx_xx___xxxx_ - 2;
      // The row count is inclusive of both the start and end lines; a one-line table gives 1 and
      // emits only the header row.
      int rowCount = table.__x__x___x_xxx_x_xx_x_ - table.__xx___xxx___xx__xxxxxx + 1;
      
      // The parsed format may be null, in which case the style keeps its defaults. The start and
      // end index outputs are not read here.
      _____x_xx__xxxxxxx_x__x_ format = _x_x_x__xxxx_xx__x_x____._x_xx_x__x______x___xxxx(headerLine, out int startIndex, out int endIndex);
      var style = new _xxx_xx__xxxxx__xxx___x_();
      if (format != null) style.___x___xxx___x_x_x____x_(format);
      // Output is written only when ids are requested, and it embeds the table's start line
      // number.
      if (includeIds) builder.Append(_xxxxx_x__x__xx__x__xx__("", "")+_xxx_xx______xx_xxx_x_+_xxxxx_x__x__xx__x__xx__("\u008A\u008FßÙùé", "ã§©s\u0081vÏ.(ê")+$"{___xx_xxxxx______xxx___x}{table.__xx___xxx___xx__xxxxxx}"+_xxxxx_x__x__xx__x__xx__("\u0090\u0087", "eé#@rØ°\u0092¶"));
      // The marker goes before the table only when the selection flag is false, the selection's
      // position lies on the table's start line and its offset there is 0. The same test with a
      // non-zero offset places the marker after the table instead.
      if (includeIds && selection != null && 
        !selection._xx___xxx_x_xxxx_x__xx__ && 
        selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx==table.__xx___xxx___xx__xxxxxx && 
        selection._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx == 0)
      {
        builder.Append(__xxx_xx__x___x_x_xx__xx(markerPosition));
        builder.Append(____xxx_x_xxx_x_xx_xxx(markerPosition));
      }
      // Table-level attributes come from three style values. The helper receives each attribute
      // name together with its value.
      builder.Append(
        _xxxxx_x__x__xx__x__xx__("", "ùG±iuþ")+
        _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("", "©Ôå\u0003yç«Üë®w\u001EMI"), style._xx_x_xx____xx____xxx_)+
        _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("", "ó\u0090|o|<Vû²8"), style.____x_xxx_______x_x__)+
        _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("^,85=-\\\\\u0004\u0003¢úÿû÷Á", "\u00A0\u0083ÐGçevª"), style._x_x__x__xx___xx_x_)+
        _xxxxx_x__x__xx__x__xx__("pg", "Sf~\u001A\r\u0013Y"));
      builder.Append(_xxxxx_x__x__xx__x__xx__("ªéÌÎÓÝþ",""));
      // The row id is empty unless ids are requested; otherwise it combines a field with the
      // table's start line number.
      string rowIdAttribute = "";if (includeIds)
      {
        rowIdAttribute =
          _xxxxx_x__x__xx__x__xx__("¾ÆÀÒÉ²õí", "\"û\u009Eá°t,zãõ")+_xx_xxxxx__xx_xx_xxx_xx_+
          _xxxxx_x__x__xx__x__xx__("KP\u001E\u001A¸®", "@\u0001ÒUe³¢ÝÓ")+$"{_xx__x_xxxx_xx_x____x__x}{table.__xx___xxx___xx__xxxxxx}"+_xxxxx_x__x__xx__x__xx__("\u008B", "\u0014æþ¯8èß");
      }
      builder.Append(_xxxxx_x__x__xx__x__xx__("\u0004K4", "34+¥^")+rowIdAttribute+_xxxxx_x__x__xx__x__xx__("u",""));
      // Index 0 of the split result is never used as a cell, so column c reads element c + 1.
      string[] cells = _x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(headerLine, false);
      // The offsets are parallel to the cells and are used to place selection positions inside a
      // cell.
      int[] cellOffsets = _x_x_x__xxxx_xx__x_x____.__xxxx___xx__xx_xxx_x(headerLine, false);
      for (int column = 0; column < columnCount; column++) {
        // A line with fewer cells than the column count simply emits fewer cells, with no padding.
        if (cells.Length > column + 1) {
          string cellId = "";if (includeIds)
          {
            cellId = _xxxxx_x__x__xx__x__xx__("\0DBTO0ws", "ÖâÀ¥\u001E")+_xxxx____x_______x___xxx+_xxxxx_x__x__xx__x__xx__("³¸öÂ\u0090\u0096", "")+$"{_____x___xx__xxx_x___}{column + 1}"+_xxxxx_x__x__xx__x__xx__("`","");
          }
          string cellText = cells[column + 1];
          // The span attribute is added only when the style returns something other than -1 for
          // this 1-based column.
          string spanAttribute =
            style.__x__xx_xx_x_x_xxx_xx__x(column + 1) == -1
            ? "" : _xxxxx_x__x__xx__x__xx__("REWN)r", "å\u0081^jNêë")+$"{style.__x__xx_xx_x_x_xxx_xx__x(column + 1)}"+_xxxxx_x__x__xx__x__xx__("\u0099\u0088Ì", "q¨8L}Ï¡");

          string attributes = _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("RV].+!5\u0014\u0006\u000B[\u001Eëçýë\u009A", "Ç<p»Ô£\u0006\u0018Ñ"), style._x___xx_x__xxx_x_xx_)+
              _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("af|xl\u001F", "¡mí\u0005Ä_b"), style._x___xx__x_____xx_xxxx__)+
              _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("\u009Bnzkso\u001E\u000B\u0003I8g=:0\n\u000E", ""), style._xxxx___x__x__xxx__x_)+
              spanAttribute;
          // A header cell with no style attributes uses a shorter opening, but it still carries
          // the cell id.
          if (attributes.Length > 0)
          {
            builder.Append(
              _xxxxx_x__x__xx__x__xx__("ÞÍ¿®¤þ³", "þ\u0019ÛTIã[Ök")+attributes+
              _xxxxx_x__x__xx__x__xx__(",", "")+cellId+
              _xxxxx_x__x__xx__x__xx__("\u0081", "N\u00ADÇû×!Öí\u000B©Âîx")
            );
          }else {
            builder.Append(
              _xxxxx_x__x__xx__x__xx__("Aðã", "Ôüæ")+cellId+
              _xxxxx_x__x__xx__x__xx__("Ö", "µ'X³ô(>¥k")
            );
          }
          
          // Without a selection, cells render with a null selection. With one, the selection's
          // three positions are each converted to cell-local coordinates, and the cell's index and
          // text are passed so that positions outside the cell get the sentinel value.
          __x__x___x_xxxxx_xxx__x_ cellSelection = null;if (selection != null)
          {
            cellSelection = new __x__x___x_xxxxx_xxx__x_(new _xx__x_xxxxxxx__xx___xx()
            {
              _xxx____xxx___x_x__x =_xx__x_xx__xx__xxx_____x(selection.___xx___x__x_xx__xx_x_x_, table.__xx___xxx___xx__xxxxxx, cellOffsets, column, cellText),
              ___xx_x_xx__x_x______xx =_xx__x_xx__xx__xxx_____x(selection._x_xxxxx__xxx__x_xxxxx, table.__xx___xxx___xx__xxxxxx, cellOffsets, column, cellText),
              ___xx_x_xxxxx_x_xxx_x_x_ =_xx__x_xx__xx__xxx_____x(selection._x_xx_xx_xx_xxx___x_xx, table.__xx___xxx___xx__xxxxxx, cellOffsets, column, cellText)
            });
          }
          // The raw cell text is first converted and then rendered with the id, selection and
          // reference context.
          string cellHtml = ___x_xxx____xx______xx__.____x_xx__xx_x_xx__x_(_x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(cellText, null), includeIds, cellSelection, references, ownerId, contextId);
          // A post-pass rewrites two id patterns in the rendered cell html.
          cellHtml = _xxxx_x______xxx_x__(cellHtml);
          builder.Append(cellHtml);
          builder.Append(_xxxxx_x__x__xx__x__xx__("IS÷â¯", "²iÓ\u0085iÛ¥"));
        }
      }
      builder.Append(_xxxxx_x__x__xx__x__xx__("#\tYF\u0005", "\u001Dpc.6Ð1Ú.ä\u0096J¢"));
      builder.Append(_xxxxx_x__x__xx__x__xx__("\u000E\u00164/+48]", "û\u0001ÅoÂ®"));
      builder.Append(_xxxxx_x__x__xx__x__xx__("\u0083²¯»¿\u009B×", "'+Ù\u00930G\u000Ca"));
      // Body rows start at offset 1, because offset 0 is the header line already emitted.
      for (int rowOffset = 1; rowOffset < rowCount; rowOffset++) {
        int lineNumber = table.__xx___xxx___xx__xxxxxx + rowOffset;
        rowIdAttribute = "";if (includeIds)
        {
          rowIdAttribute =
            _xxxxx_x__x__xx__x__xx__("\u00AD÷÷ÃÚÃ\u008A\u009C", "¢")+_xx_xxxxx__xx_xx_xxx_xx_+
            _xxxxx_x__x__xx__x__xx__("\u0090\u0099©£ó÷", "Ç¨¶\u008B\u000Bi")+$"{_xx__x_xxxx_xx_x____x__x}{lineNumber}"+_xxxxx_x__x__xx__x__xx__("·","X(ü\u0018ú");
        }
        // Odd offsets (lines start+1, start+3, …) get a plain row opening. Even offsets add an
        // attribute from the style, which gives alternating rows.
        if (rowOffset % 2 != 0)
        {
          builder.Append(_xxxxx_x__x__xx__x__xx__("5de", "IEv")+rowIdAttribute+_xxxxx_x__x__xx__x__xx__("'",""));
        }else {
          builder.Append(
            _xxxxx_x__x__xx__x__xx__(":yf;Q]I[[xn", "§ªV]éZæÁÌ6\u009B")+
            _xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("\u0008\u0010\u001B\u0014áÿûîÌÍ\u009DÔÑ©£¡à", "ñ²Ò\u0004ýs\u0001®"), style._x_xx_x_xxxx_xx__x_xxx_x)+_xxxxx_x__x__xx__x__xx__("X", ",-\u001F\u0002ÍÑM§»")+rowIdAttribute+_xxxxx_x__x__xx__x__xx__("?","»/Ü9úlÛe")
          );
        }
        // Each body row is read by absolute line number, and the header's cells and offsets are
        // replaced by this row's.
        string rowLine = __x_xxxx_xx_xxx__x_x___(lineNumber);
        cells = _x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(rowLine, false);
        cellOffsets = _x_x_x__xxxx_xx__x_x____.__xxxx___xx__xx_xxx_x(rowLine, false);
        for (int column = 0; column < columnCount; column++) {
          if (cells.Length > column + 1) {
            string cellText = cells[column + 1];
            string cellId = "";if (includeIds)
            {
              cellId = _xxxxx_x__x__xx__x__xx__("\u0084ÈÞØ³´ó÷", "\u007FÉöd±Á%")+_xxxx____x_______x___xxx+_xxxxx_x__x__xx__x__xx__("\u0006\u000B[]}e", "<èå\u0019Ö[Ú\u008Akº#")+$"{_____x___xx__xxx_x___}{column + 1}"+_xxxxx_x__x__xx__x__xx__("°","p1H¨Ú×åÜÃ¹");
            }
            // The first body column takes three style attributes, while every other column takes
            // only one.
            if (column == 0)
            {
              builder.Append(
                _xxxxx_x__x__xx__x__xx__("2\\","KY")+@_xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("kqtuB^\\O/,b52\u0008\u0004\0C", "â\u0083\u0006ä×|$EÂ"), style._x_xxxx_x_x__xx_x__x__xx)+
                @_xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("GD^V2}", "ú\t×H3_"), style.__xxx__xxx_____x___x__xx)+
                @_xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("÷å", "\u0082Þo,v!áÄ\u0082"), style._xxx____________x___xx)+
                _xxxxx_x__x__xx__x__xx__("l", "+\u0087ÏË*\r²\u00178")+cellId+
                _xxxxx_x__x__xx__x__xx__("\u0015", "Z>[7À")
              );
            }else {
              builder.Append(
                _xxxxx_x__x__xx__x__xx__("D\u000Bâ\u00ADçïÛÅÕ\u008A\u009C", "¾\u0082gæ<Â\u001A8*")+@_xx__x___x___xx___x_xxx_Attribute(_xxxxx_x__x__xx__x__xx__("'#!>\u0004\u001AUVLôó²êÏËÇÑ", "\u0006å3&BqD·\u00163ørw\rf"), style._x_x__x__xx___xx_x_)+
                _xxxxx_x__x__xx__x__xx__(" ", "Þ\u001E®V\u001Cë")+cellId+
                _xxxxx_x__x__xx__x__xx__("\u0012","{\nßÆÎ\u008B\u0094")
              );
            }
            // The same selection mapping as in the header is used, but with this row's line
            // number, so only a position on this line can fall inside the cell.
            __x__x___x_xxxxx_xxx__x_ cellSelection = null;if (selection != null)
            {
              cellSelection = new __x__x___x_xxxxx_xxx__x_(new _xx__x_xxxxxxx__xx___xx()
              {
                _xxx____xxx___x_x__x =_xx__x_xx__xx__xxx_____x(selection.___xx___x__x_xx__xx_x_x_, lineNumber, cellOffsets, column, cellText),
                ___xx_x_xx__x_x______xx =_xx__x_xx__xx__xxx_____x(selection._x_xxxxx__xxx__x_xxxxx, lineNumber, cellOffsets, column, cellText),
                ___xx_x_xxxxx_x_xxx_x_x_ =_xx__x_xx__xx__xxx_____x(selection._x_xx_xx_xx_xxx___x_xx, lineNumber, cellOffsets, column, cellText)
              });
            }
            string cellHtml = ___x_xxx____xx______xx__.____x_xx__xx_x_xx__x_(_x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(cellText, null), includeIds, cellSelection, references, ownerId, contextId);
            cellHtml = _xxxx_x______xxx_x__(cellHtml);
            builder.Append(cellHtml);
            builder.Append(_xxxxx_x__x__xx__x__xx__("í÷«\u0082Ó", "[YÍO6^\u008B\u0014"));
          }
        }
        builder.Append(_xxxxx_x__x__xx__x__xx__("C©ùæ¥", "ýY\u0080§¨Ó\u001A\u009D¡¢á¨m"));
      }
      builder.Append(_xxxxx_x__x__xx__x__xx__(";!a~LNH\u0006", "!\u0099fåîç½·"));
      builder.Append(_xxxxx_x__x__xx__x__xx__("Ìíûéöþûª", "·sðª\u0012^\u000EéùÑ\u001Aö-"));
      // This is the counterpart of the earlier marker test: a selection at a non-zero offset on
      // the start line puts the marker after the closing output.
      if (includeIds && selection != null && 
        !selection._xx___xxx_x_xxxx_x__xx__ && 
        selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx==table.__xx___xxx___xx__xxxxxx && 
        selection._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx != 0)
      {
        builder.Append(__xxx_xx__x___x_x_xx__xx(markerPosition));
        builder.Append(____xxx_x_xxx_x_xx_xxx(markerPosition));
      }
      // The trailing output is emitted only when ids are requested, matching the conditional
      // prefix at the start.
      if (includeIds) builder.Append(_xxxxx_x__x__xx__x__xx__("C©éýí\u009C", "äUeß\u0017Ö>\u0084@"));
    }
    
    /// <summary>
    /// Applies two chained replacements, each swapping one concatenated string for another. The
    /// second replacement sees the result of the first.
    /// </summary>
    private string _xxxx_x______xxx_x__(string html)
    {
      return html.Replace(_xxxxx_x__x__xx__x__xx__("\u0086ÄÐ\u0086à", "")+_xx__x_xxxx_xx_x____x__x,
        _xxxxx_x__x__xx__x__xx__(" nj(>", "ðíÀ`+D\u007F\u0015h")+__xxxx_x_x__xxx_____)
        .Replace(_xxxxx_x__x__xx__x__xx__("\u0011[S'>'f@", "½\u0093\u000BÔfxÓ")+_xx_xxxxx__xx_xx_xxx_xx_+_xxxxx_x__x__xx__x__xx__("P", "\u008BDUM*Þ{4ÖIñ"),
        _xxxxx_x__x__xx__x__xx__("w=\t\r\0\t¼ª", "ëk\u0090oxêbiã")+__xxx____xx________x_xxx+_xxxxx_x__x__xx__x__xx__("Í", "(|çce¨Ç2"));
    }
    
    /// <summary>
    /// Maps a whole-line position to coordinates within one cell: the number of matched breaks
    /// before the position, and the offset after the last break. It returns the static sentinel
    /// when the position lies on another line or outside the cell.
    /// </summary>
    private __xx___xxxx____x_x_xx_x_ _xx__x_xx__xx__xxx_____x(__xx___xxxx____x_x_xx_x_ position, int line, int[] cellOffsets, int column, string cellText)
    {
      // The increment skips the unused element 0, so cellOffsets must have at least column + 3
      // entries for the bounds test below.
      column++;
      // The cell covers a half-open range. With offsets [0, 5, 12] and column 0, only line offsets
      // 5 to 11 count as inside.
      if (position._xxx_x_x_x_x_xxx____xx == line && cellOffsets[column] <= position._x____xx_xx___x___x__xxx && cellOffsets[column + 1] > position._x____xx_xx___x___x__xxx)
      {
        int lineBreaks = 0;
        // The offset becomes relative to the cell start; in the example above, line offset 9 gives
        // 4.
        int offset = position._x____xx_xx___x___x__xxx - cellOffsets[column];
        MatchCollection matches = _x_x_x__xxxx_xx__x_x____._xx_xx__xx_xx___x_______.Matches(cellText);
        int lastBreak = -1;
        foreach (Match match in matches)
        {
          // Only matches whose group 1 starts before the offset are counted; the loop stops at the
          // first match at or past the offset.
          if (match.Groups[1].Index >= offset)
          {
            break;
          }
          lineBreaks++;
          lastBreak = match.Groups[1].Index;
        }
        if (lastBreak != -1)
        {
          // The offset is rebased to just after the last counted break. A break at index 1 with
          // offset 4 gives 4 − (1 + separator length), with one break.
          offset -= (lastBreak + _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx.Length);
        }
        return new __xx___xxxx____x_x_xx_x_(lineBreaks, offset);
      }
      // The sentinel is returned unchanged whenever the position falls outside this cell.
      return __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
    }
  }
}
