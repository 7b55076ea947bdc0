/*
 * Renders a table as markup into a StringBuilder: a header row from the header text, then one row
 * for each following line, with each cell's text passed through the shared cell renderer.
 * AppendTable drives the whole output. For every cell it uses MapToCell to turn the selection's
 * document positions into positions inside that cell's text, and RenameNestedIds to rewrite
 * identifiers in the nested cell markup. When editable, rows and cells get identifiers built from
 * line numbers and column indexes. Cursor markup goes before or after the table depending on the
 * selection's column.
 */
namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using System.Text;

	using _x____x_x_xx_xxxx__xxxx;

	public partial class __xxx_x__xx_x__xx_xx__x_
	{
		/// <summary>
		/// headerText is the table's first line; each body line is fetched by number through
		/// _____x_x___x_xx_xxxxxx__. cursorId is passed unchanged to both cursor helpers.
		/// </summary>
		private void AppendTable(System.Text.StringBuilder builder, bool isEditable, _xx___x___xxx_xx_xx_xx_ selection, string headerText, __xx_xxxxxx__x____x_x_x tableInfo, Dictionary < string, string > lookup, string firstContext, string secondContext, int? cursorId)
		{
			// Two less than the stored count: 5 gives 3 columns. Cells are read from split index
			// 1, so index 0 of each split is never rendered.
			var columnCount = tableInfo._xxxx_x__xxx_xx_xx_xxx - 2;
			var rowCount = tableInfo.___xx_x_______xxx____xxx - tableInfo._xx_xx__x__xx__xx___x_ + 1;
			// The out values are not used here. Without a parsed style, format keeps whatever its
			// constructor set.
			var style = __x__x__xxxx__x_xxxx__.____xxxxxxxxx_xx___x_x(headerText, out var first, out var last);
			var format = new _xxx__xxx___x_xx___xx_();
			if (style != null)
			{
				format._x___x_xxxxxx_xxx___x_x_(style);
			}

			if (isEditable)
			{
				builder.Append(_xxx_x_x_xxx__xx_x__x_x("", "[=8w¶Þ") + _x____xxx_xx_x___xx_xx + _xxx_x_x_xxx__xx_x__x_x("®³óÅ\u0095\u008D", "¶U,Tú\u0004W¡") + $"{_xx_x_x_x_xx___x__x____x}{tableInfo._xx_xx__x__xx__xx___x_}" + _xxx_x_x_xxx__xx_x__x_x("\u0011\u0004", "c\u001D§\u000B!Ï÷é"));
			}

			// Cursor markup goes before the table only when the selection's position is on the
			// table's first line at column 0. The check after the table covers any other column on
			// that line, so at most one of the two places emits it.
			if (isEditable && selection != null && !selection._xxxx_xx__x_x___x_x_xxxx && selection._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_ == tableInfo._xx_xx__x__xx__xx___x_ && selection._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ == 0)
			{
				builder.Append(_xxx___xx_____xx_xxxx__(cursorId));
				builder.Append(___xxx____xxxx_xxxxxx__x(cursorId));
			}

			builder.Append(_xxx_x_x_xxx__xx_x__x_x("", "+_w®/&Å\u000BnsÉí©¿´3") + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("àèóüù×ÃÆÔ¥å¬¹±\u008B\u0099È", ""), format.__x______xx__xxx_xx_x___) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("\u000C\u0019\u0011ëù¨", ""), format.__x____xxx__x__x_xx_x__) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("", "¾Ú\u00A0'¶\u0017\u000C2*ùE÷çM"), format._x__xxx___x_x__xx_x_____) + _xxx_x_x_xxx__xx_x__x_x("fu", "¼Z\u0008%ñÀ"));
			builder.Append(_xxx_x_x_xxx__xx_x__x_x("\u00021$6;\u0005V", ""));
			var rowAttributes = "";
			if (isEditable)
			{
				rowAttributes = _xxx_x_x_xxx__xx_x__x_x("", "\u0082þV\u0010±ïzøÉ") + _xxx_x__xxx__xx__x_x_x_ + _xxx_x_x_xxx__xx_x__x_x("27wA\u0011\u0011", "Æ\u008A@~7\u0086ba&") + $"{_xx__xx_xxx__x}{tableInfo._xx_xx__x__xx__xx___x_}" + _xxx_x_x_xxx__xx_x__x_x("a", "Ç\u0081\u000Cíº\"¿£¯í");
			}

			builder.Append(_xxx_x_x_xxx__xx_x__x_x("<s|", "½ÃK3^Y2yÇK\u000EÄ!ÎWU³") + rowAttributes + _xxx_x_x_xxx__xx_x__x_x("¯", "ÑÅß\u001As^\u009Bì¼×èþ]"));
			// Cells and offsets are split with the same flag so their indexes line up, which
			// MapToCell relies on.
			var cells = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(headerText, false);
			var cellOffsets = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(headerText, false);
			for (int column = 0; column < columnCount; column++)
			{
				// A row with fewer cells than columnCount leaves out the missing columns instead
				// of padding them.
				if (cells.Length > column + 1)
				{
					var cellId = "";
					if (isEditable)
					{
						cellId = _xxx_x_x_xxx__xx_x__x_x("\u0007MY]09lz", "") + _xx_______x__x_x______ + _xxx_x_x_xxx__xx_x__x_x("£¨æò\u00A0\u0086", "D\u0090P\\") + $"{_xxx_xx_x_xxx_x__x___xx_}{column + 1}" + _xxx_x_x_xxx__xx_x__x_x("º", "2ÌÙ¿\u00021áæ[");
					}

					var cellText = cells[column + 1];
					// A width of -1 means no width part is added. Otherwise the method is called a
					// second time to build the value.
					var widthStyle = format.____x_x__x_x_xx__x_x__(column + 1) == -1 ? "" : _xxx_x_x_xxx__xx_x__x_x("\rèìûþ§", "_øõ,@Â\u0096Þ\u001CÇ") + $"{format.____x_x__x_x_xx__x_x__(column + 1)}" + _xxx_x_x_xxx__xx_x__x_x("hg\u001D", "ÙOf\u0088»³TT\u0019");
					var cellAttributes = ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("úþÅÆÓÉ\u00AD¼¾³ó\u0086\u0083\u009F\u0095p3", ""), format._xx____x_xxxxxxx_x__xx_) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("", "TÖy°\u0087Ú"), format._xx_x____xxx_x__x____xx) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("aec|zT\u0017\u0014\n21p$1\t\u0005\u0017", ""), format._xxx__x__x__xx__xxxx_x_) + widthStyle;
					// With no attributes at all, the shorter opening form is used, so no empty
					// attribute text is written.
					if (cellAttributes.Length > 0)
					{
						builder.Append(_xxx_x_x_xxx__xx_x__x_x("¿þù¸ìÒÔØÞÿë", "") + cellAttributes + _xxx_x_x_xxx__xx_x__x_x("Þ", "\u008DÙFOÀ\u001A7") + cellId + _xxx_x_x_xxx__xx_x__x_x("ÿ", "âtµ´Dò\u0008¸[\u0005"));
					}
					else
					{
						builder.Append(_xxx_x_x_xxx__xx_x__x_x("\\\u0013\u0006", "Ö2\u0091ÅµæP§ç\u008Bª·½ø") + cellId + _xxx_x_x_xxx__xx_x__x_x("g", "n\u0097',Òà\u00016"));
					}

					_xx___x___xxx_xx_xx_xx_ cellSelection = null;
					if (selection != null)
					{
						// Each of the three selection positions is mapped on its own. One that
						// falls outside this cell becomes None, so a selection spanning several
						// cells is cut to the part inside this one.
						cellSelection = new _xx___x___xxx_xx_xx_xx_(new ContainerBoxState() {OuterStart = MapToCell(selection._x_xxx____xxxxx___xx__x_, tableInfo._xx_xx__x__xx__xx___x_, cellOffsets, column, cellText), InnerStart = MapToCell(selection.__xxx_xxxxxx_xx____x___, tableInfo._xx_xx__x__xx__xx___x_, cellOffsets, column, cellText), InnerEnd = MapToCell(selection.__x__xxxxx_x_x_x_x___x__, tableInfo._xx_xx__x__xx__xx___x_, cellOffsets, column, cellText)});
					}

					// The cell text is converted first and then rendered with the same editable
					// flag, lookup and contexts as the table. The nested identifiers are rewritten
					// before the result is appended.
					var cellHtml = _xx__xxx___x__x______.___xx_x__xx___x__x___xx(__x__x__xxxx__x_xxxx__._xx_xxxx_x___xxxx___xx(cellText, null), isEditable, cellSelection, lookup, firstContext, secondContext);
					cellHtml = RenameNestedIds(cellHtml);
					builder.Append(cellHtml);
					builder.Append(_xxx_x_x_xxx__xx_x__x_x("\u0080ì¾¹æ", "Æ2Üæó\u000E1Û2·Ó>"));
				}
			}

			builder.Append(">");
			builder.Append(_xxx_x_x_xxx__xx_x__x_x("6>lwCLP\u0005", ""));
			builder.Append(_xxx_x_x_xxx__xx_x__x_x("r!>\u000C\u000E\u0008F", "£dÔqR\t\u0013©Å"));

			for (int rowIndex = 1; rowIndex < rowCount; rowIndex++)
			{
				var line = tableInfo._xx_xx__x__xx__xx___x_ + rowIndex;
				rowAttributes = "";
				if (isEditable)
				{
					// Row identifiers use the absolute line number, so each body row differs from
					// the header row and from the other rows.
					rowAttributes = "ËôÃ§¸©ªÅ£" + _xxx_x__xxx__xx__x_x_x_ + _xxx_x_x_xxx__xx_x__x_x("¼\u0085Å×\u0087ã", "\u0015¡ìúL\u0093¶¸") + $"{_xx__xx_xxx__x}{line}" + _xxx_x_x_xxx__xx_x__x_x("\u0091", "\u001C¹M\u0090:");
				}

				// Odd indexes give plain rows, and even ones add the format's extra attribute. The
				// first body row is therefore plain, and rows alternate from there.
				if (rowIndex % 2 != 0)
				{
					builder.Append(_xxx_x_x_xxx__xx_x__x_x("¹øá", "\u0097\u0018×ý¸¡À") + rowAttributes + _xxx_x_x_xxx__xx_x__x_x("\u0094", "\u0084\u001BÑ9@="));
				}
				else
				{
					builder.Append(_xxx_x_x_xxx__xx_x__x_x("(oP\tCCG))nx", "ÅÊ×«6,+Cê!\u0094Å,U") + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("þÂÉÚßÍ©¸º¿Ï\u008A\u009F\u009B\u0091t7", "³¾\u00A0\u0089\u00AD¾ó"), format._x___x___xxxx_x__xx___x_) + _xxx_x_x_xxx__xx_x__x_x("å", "") + rowAttributes + _xxx_x_x_xxx__xx_x__x_x("0", "ý×qÆ"));
				}

				var lineText = _____x_x___x_xx_xxxxxx__(line);
				// Each body line is split again, so offsets always describe the line currently
				// being rendered.
				cells = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(lineText, false);
				cellOffsets = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(lineText, false);
				for (int column = 0; column < columnCount; column++)
				{
					if (cells.Length > column + 1)
					{
						var cellText = cells[column + 1];
						var cellId = "";
						if (isEditable)
						{
							cellId = _xxx_x_x_xxx__xx_x__x_x("`$\"4/\u0010WS", "z\u008CóE\t:¼:") + _xx_______x__x_x______ + _xxx_x_x_xxx__xx_x__x_x("æë»½ÝÅ", "òÞ6¼X\u0095L²") + $"{_xxx_xx_x_xxx_x__x___xx_}{column + 1}" + _xxx_x_x_xxx__xx_x__x_x("b", "1\r6Ë\u000E½¼\u0082");
						}

						// The first column uses a separate set of format attributes; the other
						// columns share one.
						if (column == 0)
						{
							builder.Append(_xxx_x_x_xxx__xx_x__x_x(")hG\nBLF*(iy", "ý¾]úä°") + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("óùüÍÊÆÔ·§´ú½\u008A\u0080\u009C\u00888", ""), format.__x__x_x_xx__xx__x_xxx) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("PU-'=l", "\u007F|Óc\u0006!¹J"), format._xx_x_xx_xx__x___xxxx_x) + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("", "©cá.´s\u009B\u008EK"), format._xx_x_x__xxxxx_xx_xx_x__) + _xxx_x_x_xxx__xx_x__x_x("l", "\u008BøcfÕ/") + cellId + _xxx_x_x_xxx__xx_x__x_x("\"", "'3\u000B¶."));
						}
						else
						{
							builder.Append(_xxx_x_x_xxx__xx_x__x_x("¾ýô·íÑÕßßüê", "§MÉÃ") + ____xx_x___x_______x_xxAttribute(_xxx_x_x_xxx__xx_x__x_x("", "ÈXç|\u0004¼\u0092w?"), format._x__xxx___x_x__xx_x_____) + _xxx_x_x_xxx__xx_x__x_x("Ì", ")\u0016T[\u0016í1") + cellId + _xxx_x_x_xxx__xx_x__x_x("\u009D", ":\u0002¿§ÐÒB\u0018 "));
						}

						_xx___x___xxx_xx_xx_xx_ cellSelection = null;
						if (selection != null)
						{
							cellSelection = new _xx___x___xxx_xx_xx_xx_(new ContainerBoxState() {OuterStart = MapToCell(selection._x_xxx____xxxxx___xx__x_, line, cellOffsets, column, cellText), InnerStart = MapToCell(selection.__xxx_xxxxxx_xx____x___, line, cellOffsets, column, cellText), InnerEnd = MapToCell(selection.__x__xxxxx_x_x_x_x___x__, line, cellOffsets, column, cellText)});
						}

						var cellHtml = _xx__xxx___x__x______.___xx_x__xx___x__x___xx(__x__x__xxxx__x_xxxx__._xx_xxxx_x___xxxx___xx(cellText, null), isEditable, cellSelection, lookup, firstContext, secondContext);
						cellHtml = RenameNestedIds(cellHtml);
						builder.Append(cellHtml);
						builder.Append(_xxx_x_x_xxx__xx_x__x_x("5?cz\u001B", ""));
					}
				}

				builder.Append(_xxx_x_x_xxx__xx_x__x_x("\u0081ë¿\u00A0ç", "\u001B«8¾FH½,ó\u0099.®\u00A0"));
			}

			builder.Append(_xxx_x_x_xxx__xx_x__x_x("", "ìü\u007Fêã\u0087"));
			builder.Append(_xxx_x_x_xxx__xx_x__x_x("\u0006n<.41\u0001U", ""));
			// Counterpart of the earlier cursor check: a nonzero column on the first line puts the
			// cursor markup after the table.
			if (isEditable && selection != null && !selection._xxxx_xx__x_x___x_x_xxxx && selection._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_ == tableInfo._xx_xx__x__xx__xx___x_ && selection._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ != 0)
			{
				builder.Append(_xxx___xx_____xx_xxxx__(cursorId));
				builder.Append(___xxx____xxxx_xxxxxx__x(cursorId));
			}

			if (isEditable)
			{
				builder.Append(_xxx_x_x_xxx__xx_x__x_x("sy9\r\u001DL", ""));
			}
		}

		/// <summary>
		/// Replaces two identifier patterns built from the same fields as the row attributes, so
		/// identifiers produced inside a cell's rendered markup come out with other fields than the
		/// table's own rows.
		/// </summary>
		private string RenameNestedIds(string html)
		{
			return html.Replace(_xxx_x_x_xxx__xx_x__x_x("=MO\u000F\u001B", "ÎBN½{yÕt3") + _xx__xx_xxx__x, _xxx_x_x_xxx__xx_x__x_x("\u0016T vp", "") + __xx_xxxxx__x____xxx_xxx) .Replace(_xxx_x_x_xxx__xx_x__x_x("±ûóÇÞÇ\u0086à", "]Ý\u001C:Ãì=Yìß") + _xxx_x__xxx__xx__x_x_x_ + _xxx_x_x_xxx__xx_x__x_x("Þ", "2g¬¶Î}è"), _xxx_x_x_xxx__xx_x__x_x("H\u000C\u001A\u001C÷ø¯»", "") + __xxxxxx_xx__x_x_xx__x__ + _xxx_x_x_xxx__xx_x__x_x("!", "Åwº\u000BÈÍ×NÑ\u0084\""));
		}

		/// <summary>
		/// Converts a document position into a (break count, offset) pair inside one cell's text,
		/// or None when the position lies outside that cell. For example, offsets 4 and 12 around
		/// the cell and position column 9 give offset 5. One regex match whose group starts at 2
		/// then gives (1, 5 − 2 − marker length).
		/// </summary>
		private __xxx_x___x__xxx__x_x_xx MapToCell(__xxx_x___x__xxx__x_x_xx position, int line, int[] offsets, int column, string cellText)
		{
			// Shifts the index to match the split index, as cells[column + 1] does. The offsets
			// array must then have at least column + 2 entries.
			column++;
			// The cell covers the half-open range from its own offset up to the next cell's
			// offset, so a position exactly on a boundary belongs to the later cell.
			if (position.___x____x__x__x_x_xx__x_ == line && offsets[column] <= position._x_x__x__xx__xxxxx__xx__ && offsets[column + 1] > position._x_x__x__xx__xxxxx__xx__)
			{
				int breakCount = 0;
				int offset = position._x_x__x__xx__xxxxx__xx__ - offsets[column];
				MatchCollection matches = __x__x__xxxx__x_xxxx__.____x__xx_xx_xxxx__xx__x.Matches(cellText);
				int lastBreak = -1;
				foreach (Match match in matches)
				{
					// Only matches whose group starts before the offset count as earlier breaks,
					// and the loop stops at the first one that doesn't.
					if (match.Groups[1].Index >= offset)
					{
						break;
					}

					breakCount++;
					lastBreak = match.Groups[1].Index;
				}

				if (lastBreak != -1)
				{
					// Makes the offset relative to the text after the last counted break. Without
					// a break, it stays relative to the start of the cell.
					offset -= lastBreak + __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
				}

				return new __xxx_x___x__xxx__x_x_xx(breakCount, offset);
			}

			// Returned for positions on other lines or in other columns.
			return __xxx_x___x__xxx__x_x_xx.None;
		}
	}
}
