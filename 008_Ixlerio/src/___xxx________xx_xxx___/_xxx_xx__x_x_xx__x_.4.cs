/*
 * Renders a table block of source lines as HTML, one row per line, with the block's first line as
 * a header row and alternating styling on the body rows. The header line is parsed for a format,
 * which fills a style object whose values become attributes on the table, rows and cells. Each
 * cell's text goes through a separate inline renderer. When a selection is given, it is first
 * remapped into cell-local coordinates so the nested renderer can place a caret inside that cell.
 * All output is appended in document order to one shared builder, so the block's start and end
 * line indices must agree with the row-line lookup.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;

using WelreLio;
using WelreLio.Sys;

using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using static WelreLio.Sys._xx_x___x_xxx_x_x__x_x_;
using WelreLio.Sys.Plugins;
using WelreLio._xx_x___x_xxx_x_x__x_x_;
namespace Ixlerio.___xxx________xx_xxx___;

public partial class _xxx_xx__x_x_xx__x_
{
    /// <summary>
    /// Appends the whole block to html. In edit mode it also adds id attributes keyed by line index
    /// and column number, and a caret anchor before or after the table when a collapsed selection
    /// sits on the header line. The first and last appends happen only in edit mode.
    /// </summary>
    private void __x____xx_x__x____x_x__x(System.Text.StringBuilder html, bool editMode, SavedSelectionState selection, string headerLine, Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____xxx_xxxxx_x_xx block, System.Collections.Generic.Dictionary<string, string> variables, string scope, string source, System.Nullable<int> anchor)
    {
      // Cells are read from index 1 upward, so rendered column c always uses cells[c + 1].
      int columnCount = block.__x__xxxxxxxxx_xx_x_x__ - 2;
      int rowCount = block._xx____xx_xx__x__x_x_xx - block._xxxxx_xx_xx_xxx_xx__x_ + 1;
      // Both out results are discarded, and a null format leaves every style at its default.
      ______x_xx_____x__xx_x__ format = _xx__x____x__xxx____xxx_._x_xx___x_xxx_xx_x___xxx(headerLine, out _, out _);
      _xxx__xxx_x____xx__xx__x styles = new _xxx__xxx_x____xx__xx__x();
      if (format != null)
        styles.____x_x_x_x__xx___xx_x__(format);
      if (editMode)
        html.Append(string.Concat(new string[] { _xxx_____x_xx_x_xx__x_("\0'#'x<\n\u000C\u0007\u0008¿«", "'9Ã\u0018¸"), ___x__xxxxx_xx_xx__x_x_, _xxx_____x_xx_x_xx__x_("\u0097\u009Cª®ìú", ""), $"{__x___xx_x_x_x___x__xx_x}{block._xxxxx_xx_xx_xxx_xx__x_}", _xxx_____x_xx_x_xx__x_("\u008F\u008A", "£\u0099î\u0081Ë") }));
      // The anchor goes before the table only for a collapsed caret at position 0 of the header
      // line. The matching check after the table takes nonzero positions, so at most one of the
      // two fires.
      if (editMode && selection != null && !selection.HasSelection && selection.Start._x_x__xxx___xx____xxx_x == block._xxxxx_xx_xx_xxx_xx__x_ && selection.Start.___xxx_xx_xx_____xxx___x == 0)
      {
        html.Append(__x____xxx_x_xxx_x____x_(anchor));
        html.Append(_xxxxxxxx_x__x__xxx_xxxx(anchor));
      }
      html.Append(_xxx_____x_xx_x_xx__x_("", "\u0006\u0004w×") + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("5?\u0006\u0007\u0014\u0008îýáò°ÇÄÞÖ²ý", ""), styles._xx_x_x_xxx_________x_xx) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("²·³\u0089\u009FÎ", ""), styles.___xxx___x____xxx___xxx_) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("", "°\u0013(Ò\u00A0ùÕö»g\u0088"), styles.__x_____x_x_x_x_xxx_x__) + _xxx_____x_xx_x_xx__x_("ÁÔ", "}\u0094éçÍa\u009BXcH(q"));
      html.Append(_xxx_____x_xx_x_xx__x_("¨ïÊÌÑÓ\u0080", "ÆZÉ©ÊÄ\u008A¨\u001C"));
      string rowAttributes = "";
      if (editMode)
        rowAttributes = string.Concat(new string[] { _xxx_____x_xx_x_xx__x_("", ""), __x____xx___xxxx_x__, _xxx_____x_xx_x_xx__x_("ýÆ\u0084\u0090Æ!", "I~CÔ\u001AÛÀJ{\u0018"), $"{_xx__x_xxxxx_xxx__xxxx__}{block._xxxxx_xx_xx_xxx_xx__x_}", _xxx_____x_xx_x_xx__x_("J", "$¥ø¥") });
      html.Append(_xxx_____x_xx_x_xx__x_("T\u001B\u0004", "ÐÄ\u001E´") + rowAttributes + _xxx_____x_xx_x_xx__x_("F", ""));
      // Cell texts and their start offsets come from the same line, so index i in both arrays
      // refers to the same cell.
      string[] cells = _xx__x____x__xxx____xxx_._xxxx_x_xxxxxxx_xx_xxx__(headerLine, false);
      int[] cellOffsets = _xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(headerLine, false);
      for (int column = 0; column < columnCount; ++column)
      {
        // A row with fewer cells than columnCount just omits its trailing cells, and nothing is
        // padded.
        if (cells.Length > column + 1)
        {
          string cellId = "";
          if (editMode)
            cellId = string.Concat(new string[] { _xxx_____x_xx_x_xx__x_("*rt~U^\t\u0019", "ìYPs#±ÛØ[¼"), __x__x______x____xxxx_x_, _xxx_____x_xx_x_xx__x_("7<JN\u000C\u001A", ""), $"{_x_xx_x_xxxxxxx__x_xx_}{column + 1}", _xxx_____x_xx_x_xx__x_("S", "äÎ¾þo\u0085") });
          string cellText = cells[column + 1];
          // A width of -1 means no width is set, so the fragment stays empty and adds nothing to
          // the cell attributes.
          string widthStyle = styles.__x__x___x_x__x_x_xxx__(column + 1) == -1 ? "" : string.Concat(_xxx_____x_xx_x_xx__x_("iLHGR{", ""), $"{styles.__x__x___x_x__x_x_xxx__(column + 1)}", _xxx_____x_xx_x_xx__x_("|k!", "¢Í\u0080\u001B3H"));
          string cellAttributes = _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("«±´µ\u0082\u009E\u009C\u008Flm=tqICA\0", "D\u0016Äª!\u008EyÝ"), styles.__x___xx_x__xx__x_x_xx_x) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("GD^V2}", "LNÑ·\u0010t"), styles.__xxxxxx__x__x__xxx__x_) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("J@DY!9hyQ\u0017\u0016U\u000Fìæøü", "è\u008A`Tw\u0093"), styles.__xx__xx___x___xx_xxx___) + widthStyle;
          // The attribute form of the opening tag is used only when at least one style produced
          // text. Otherwise a bare tag carries just the id.
          if (cellAttributes.Length > 0)
            html.Append(_xxx_____x_xx_x_xx__x_("\u001F^Y\u0018L248>_K", "\u0094å2v\u0003") + cellAttributes + _xxx_____x_xx_x_xx__x_("H", "") + cellId + _xxx_____x_xx_x_xx__x_("\u008C", ""));
          else
            html.Append(_xxx_____x_xx_x_xx__x_("h/\n", "ÜëIB}tQÁI;QIóõ\u0086") + cellId + _xxx_____x_xx_x_xx__x_("Z", ""));
          SavedSelectionState cellSelection = null;
          // Caret, start and end are each mapped on their own. Any of them that falls outside this
          // cell becomes the helper's sentinel value.
          if (selection != null)
            cellSelection = new SavedSelectionState(new SavedSelectionStateBuilder()
            {
              Caret = ___xxx_x_xxx_xx______x_(selection.Caret, block._xxxxx_xx_xx_xxx_xx__x_, cellOffsets, column, cellText),
              SelectionStart = ___xxx_x_xxx_xx______x_(selection._x__x_xxx___xxx___x__xx, block._xxxxx_xx_xx_xxx_xx__x_, cellOffsets, column, cellText),
              SelectionEnd = ___xxx_x_xxx_xx______x_(selection.__xxxx__x__xxx_xxx_xx_, block._xxxxx_xx_xx_xxx_xx__x_, cellOffsets, column, cellText)
            });
          // The cell text is transformed before inline rendering. The variables, scope and source
          // are passed through unchanged.
          string cellHtml = __x_x_xxxxx___xx__x_x__x._x__xx___x_xx_x______xx_(_xx__x____x__xxx____xxx_._xx_x_xxxx_x_xxx_x___(cellText, null), editMode, cellSelection, variables, scope, source);
          // Renames ids inside the nested output so they do not repeat the prefixes this method
          // uses for its own rows.
          cellHtml = this.__x__xx_x__xx__xxx___x__(cellHtml);
          html.Append(cellHtml);
          html.Append(_xxx_____x_xx_x_xx__x_("¿¥åð¡", "å)p\u0004\u000C\u0017!Ìê"));
        }
      }
      html.Append(_xxx_____x_xx_x_xx__x_("¯µÕÚ\u0091", "ë\\Æ\u0084g|\u001Fì¶"));
      html.Append(_xxx_____x_xx_x_xx__x_("\u0007m=82?\u0001R", ""));
      html.Append(_xxx_____x_xx_x_xx__x_("/nCGKO\u0003", "lz¨\u0083ô\u0005p"));
      // The loop starts at 1 because row 0 is the header, already emitted from headerLine.
      for (int row = 1; row < rowCount; ++row)
      {
        int lineIndex = block._xxxxx_xx_xx_xxx_xx__x_ + row;
        rowAttributes = "";
        if (editMode)
          rowAttributes = string.Concat(new string[] { _xxx_____x_xx_x_xx__x_("", ""), __x____xx___xxxx_x__, _xxx_____x_xx_x_xx__x_("gl:>\\J", "Ô:êK\u0084©IsÈè"), $"{_xx__x_xxxxx_xxx__xxxx__}{lineIndex}", _xxx_____x_xx_x_xx__x_("\u0092", "") });
        // Odd rows get a plain tag and even rows (2, 4, ...) get one extra style attribute, so the
        // first body row is plain.
        if (row % 2 != 0)
          html.Append(_xxx_____x_xx_x_xx__x_("ä«\u0094", "í®\u001A\"¾+_UùàoÒëÚ") + rowAttributes + _xxx_____x_xx_x_xx__x_("è", ""));
        else
          html.Append(_xxx_____x_xx_x_xx__x_("", "øÈX¶") + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("AKRSX4\"!5\u0006D\u0013\u0018\u0012êþ©", "´ú\u008Eä\u0013|y\u0017ïÑüOÃ"), styles.__________x_xxx___x_) + _xxx_____x_xx_x_xx__x_("(", "") + rowAttributes + _xxx_____x_xx_x_xx__x_("6", ""));
        // Each body row is fetched by its absolute line index and split again, reusing the cells
        // and cellOffsets variables.
        string rowLine = _xxx_xx_x_xx_x_xx____x_x(lineIndex);
        cells = _xx__x____x__xxx____xxx_._xxxx_x_xxxxxxx_xx_xxx__(rowLine, false);
        cellOffsets = _xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(rowLine, false);
        for (int column = 0; column < columnCount; ++column)
        {
          if (cells.Length > column + 1)
          {
            string cellText = cells[column + 1];
            string cellId = "";
            if (editMode)
              cellId = string.Concat(new string[] { _xxx_____x_xx_x_xx__x_("á«£·®\u0097ÖÐ", "\nÑýçã²ý\u0080\u0007"), __x__x______x____xxxx_x_, _xxx_____x_xx_x_xx__x_("ÏÔ\u0092g73", ""), $"{_x_xx_x_xxxxxxx__x_xx_}{column + 1}", _xxx_____x_xx_x_xx__x_("¬", "") });
            // The first column has its own three style values. Every other column uses the same
            // value that also appears on the table tag.
            if (column == 0)
            {
              html.Append(_xxx_____x_xx_x_xx__x_("", "") + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("^\"):?-\t\u0018\u001A\u001F¯êÿûñ×\u0096", "nM¡Þ/ºV"), styles._x_x_x__xx___xx_xx_xxx_) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("}J@\\H{", "\u0008ÆûS\u00186\u001BS¸Q"), styles.__xx_x___x_xxxxx_xx__x__) + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("", "/V\u0017Æf@Þ\u009AÍdê"), styles._x_xxx_xx__xxxxxxx__) + _xxx_____x_xx_x_xx__x_("Ü", "ÞÙ\u001B+ºV\u0082L") + cellId + _xxx_____x_xx_x_xx__x_("O", "¡7¸ßåÒ¤"));
            }
            else
            {
              html.Append(_xxx_____x_xx_x_xx__x_("", "yù\u0002Ü\u009Aö") + _x_x_xxxxx_xx___xxxx_x_xAttribute(_xxx_____x_xx_x_xx__x_("06\u0012\u0003\u000B\u0007F£»áà¿ÕÂØÒ¦", "õàÚ\u00A0æ\u0080ß»Ï\u009D#*\u0013"), styles.__x_____x_x_x_x_xxx_x__) + _xxx_____x_xx_x_xx__x_("e", "") + cellId + _xxx_____x_xx_x_xx__x_("¯", "Å©`Á¥\u0007ßd×\\í²&lYh"));
            }
            SavedSelectionState cellSelection = null;
            if (selection != null)
              cellSelection = new SavedSelectionState(new SavedSelectionStateBuilder()
              {
                Caret = ___xxx_x_xxx_xx______x_(selection.Caret, lineIndex, cellOffsets, column, cellText),
                SelectionStart = ___xxx_x_xxx_xx______x_(selection._x__x_xxx___xxx___x__xx, lineIndex, cellOffsets, column, cellText),
                SelectionEnd = ___xxx_x_xxx_xx______x_(selection.__xxxx__x__xxx_xxx_xx_, lineIndex, cellOffsets, column, cellText)
              });
            string cellHtml = __x_x_xxxxx___xx__x_x__x._x__xx___x_xx_x______xx_(_xx__x____x__xxx____xxx_._xx_x_xxxx_x_xxx_x___(cellText, null), editMode, cellSelection, variables, scope, source);
            cellHtml = this.__x__xx_x__xx__xxx___x__(cellHtml);
            html.Append(cellHtml);
            html.Append(_xxx_____x_xx_x_xx__x_("üèº±â", ""));
          }
        }
        html.Append(_xxx_____x_xx_x_xx__x_("¾¦äå\u00A0", "Ôuù>÷"));
      }
      html.Append(_xxx_____x_xx_x_xx__x_("~f$51\u0001\u0015M", ""));
      html.Append(_xxx_____x_xx_x_xx__x_("¾¦äöüÉÉ\u008D", "äPêb)8;Cü¹óH"));
      // This handles a collapsed caret on the header line at a nonzero position by placing the
      // anchor after the table.
      if (editMode && selection != null && !selection.HasSelection && selection.Start._x_x__xxx___xx____xxx_x == block._xxxxx_xx_xx_xxx_xx__x_ && selection.Start.___xxx_xx_xx_____xxx___x != 0)
      {
        html.Append(__x____xxx_x_xxx_x____x_(anchor));
        html.Append(_xxxxxxxx_x__x__xxx_xxxx(anchor));
      }
      // Outside edit mode the method ends here and skips the final append.
      if (!editMode)
        return;
      html.Append(_xxx_____x_xx_x_xx__x_("·½ýÉÑ\u0090", "'\u0097Ûðè§j"));
    }

    private string __x__xx_x__xx__xxx___x__(string cellHtml)
    {
      // Two plain string replacements run in sequence. Text built from one prefix field is swapped
      // for text built from another, and likewise for a second field wrapped in fixed text on both
      // sides.
      return cellHtml.Replace(_xxx_____x_xx_x_xx__x_("ºÈÌ\u0092\u0094", "C\u001B\u00A0\u009Bl7Cæ?U4") + _xx__x_xxxxx_xxx__xxxx__, _xxx_____x_xx_x_xx__x_("d\"6dB", "") + _x__xxx_x________xxx_x).Replace(_xxx_____x_xx_x_xx__x_("\u0086ÎØÚ±ºíõ", "\u0090¨\u000E_'9µA") + __x____xx___xxxx_x__ + _xxx_____x_xx_x_xx__x_(">", "ÆEZµI"), _xxx_____x_xx_x_xx__x_("\u0090ÔÒ¤¿\u00A0çÃ", "\u0002ã§#(\u001Coáy<Ý") + _xx_x__xx_xxxx_xx___x_x_ + _xxx_____x_xx_x_xx__x_("\u0019", "ÏÒâµ¥;º\u0097"));
    }

    /// <summary>
    /// Converts a document position into a position inside one cell, returned as a segment count
    /// and an offset within that segment.
    /// </summary>
    private _xx_x_____xxxx_x_____xx_ ___xxx_x_xxx_xx______x_(
      _xx_x_____xxxx_x_____xx_ position,
      int lineIndex,
      int[] cellOffsets,
      int column,
      string cellText)
    {
      // Shifts past the leading entry so the offsets line up with cells[column + 1]. The array
      // must therefore hold at least column + 3 entries.
      ++column;
      // The cell range is half-open. With offsets 0, 4, 11 and column 0, positions 4 to 10 match,
      // and position 8 gives a cell offset of 4.
      if (position._x_x__xxx___xx____xxx_x == lineIndex && cellOffsets[column] <= position.___xxx_xx_xx_____xxx___x && cellOffsets[column + 1] > position.___xxx_xx_xx_____xxx___x)
      {
        int segment = 0;
        int offset = position.___xxx_xx_xx_____xxx___x - cellOffsets[column];
        // Every regex match whose group 1 starts before the offset counts as one segment break.
        MatchCollection matchCollection = _xx__x____x__xxx____xxx_._x___x_xx_x_xx_x_xx___x_.Matches(cellText);
        int lastBreak = -1;
        foreach (Match match in matchCollection)
        {
          // A match at or after the offset ends the count, so a caret exactly on a break stays in
          // the earlier segment.
          if (match.Groups[1].Index >= offset)
            break;
          ++segment;
          lastBreak = match.Groups[1].Index;
        }
        // The offset is made relative to the text after the last break: with a break at 3 and
        // offset 9, the result is 9 - 3 - separator length.
        if (lastBreak != -1)
          offset -= lastBreak + _xx__x____x__xxx____xxx_.___x__xx________x__xx_.Length;
        return new _xx_x_____xxxx_x_____xx_(segment, offset);
      }
      // This sentinel is returned for positions on other lines or outside this cell's range.
      return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
    }
  }
