/*
 * Renders a markdown table block into an HTML builder and rewrites inline markers in a text
 * through recorded replacements. WriteTable reads the style from the table text, emits the header
 * line, then reads each later source line of the range with GetSourceLine and emits it as a body
 * row. Each cell's trimmed text goes through InlineRenderer with a cursor moved into cell-local
 * coordinates by MapPositionToCell, and RenameCellIds then rewrites the ids in the result.
 * ConvertInlineMarkers finds marker pairs in a masked copy of the text, records TextReplacement
 * edits, applies them in one pass, and then places the first link it finds at the paragraph end.
 * Every literal fragment comes from DecodeText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.Markdown
{
	public partial class MarkdownHtmlConverter
	{
	    /// <summary>
	    /// Hands both arguments to WelreLio.EncodedStringTable.Decode; every literal appended or
	    /// matched below is produced this way.
	    /// </summary>
	    private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Appends one table to html. The first line of range is the header and each later line up
		/// to EndLine is a body row; withIds turns on id attributes and caret markup, and cursor
		/// may be null.
		/// </summary>
		private void WriteTable(System.Text.StringBuilder html, bool withIds, EditorCursor cursor, string tableText, Ixlerio.Documents.LineRange range, System.Collections.Generic.Dictionary<string, string> references, string linkBase, string resourceBase, System.Nullable<int> caretId)
		{
			// Columns are read from cells[1] through cells[columnCount], so two of the range's
			// parts are never rendered as columns; for example PartCount 5 gives three columns.
			int columnCount = range.PartCount - 2;
			// Inclusive count: StartLine 4 and EndLine 7 give 4 lines, which is the header plus
			// three body rows.
			int lineCount = range.EndLine - range.StartLine + 1;
			int formatOffset, formatLength;
			// When no format is found, style keeps its defaults.
			TableFormat format = MarkdownText.ParseTableFormat(tableText, out formatOffset, out formatLength);
			TableStyle style = new TableStyle();
			if (format != null)
			{
				style.Apply(format);
			}
			if (withIds)
			{
				html.Append(string.Concat(new string[] { DecodeText("", "Qà>Éà§â¼\u0092|\u0007Ö|F\u0005R"), _xxxxx__x___x__xx_x__x__, DecodeText("Ø\"`t*<", "\u0088@\u0003/F÷þà¢éÁh"), $"{_xxxx_________x________}{range.StartLine}", DecodeText("ÑÄ", "0\u0090oÃ\u00852\u0003 &p\tû{") }));
			}
			// A caret at column 0 of the header line is written before any table content, as an
			// empty open/close pair.
			if (withIds && cursor != null && !cursor.IsHidden && cursor.Caret.Line == range.StartLine && cursor.Caret.Column == 0)
			{
				html.Append(CaretOpenMarkup(caretId));
				html.Append(CaretCloseMarkup(caretId));
			}
			html.Append(DecodeText("", "¾Âraò\u008F\u0081ì@") + FormatAttribute(DecodeText("üÄÏØÝ³§º¸¹É\u0088\u009D\u0095nz5", ""), style.TableCss) + FormatAttribute(DecodeText("óøòÊÞ\u0089", "î¦ä\u0016b(±"), style.TableClass) + FormatAttribute(DecodeText("SWM\"(&aS\u0019\u0008W\rêàúþ", "ÈKã9PyÍ\u0010"), style.CellCss) + DecodeText("¯ª", "U\u0097k5E"));
			html.Append(DecodeText("", "\u0091\u000C\t@¯³Æ\u008F\u001BÉ#\u0096v¥a"));
			// Reused for every body row and reset at the start of each one.
			string idAttribute = "";
			if (withIds)
			{
				idAttribute = string.Concat(new string[] { DecodeText("6~HJAJ}e", "¢:Uãp3"), __x______x__xx___xxxx_xx, DecodeText("\u0006\u000B[]}e", "´÷d\u0013]°ëâ8"), $"{______x_____xx_x__xxx___}{range.StartLine}", DecodeText("\u008C", "¬ñ\u0005\u000Bý6«") });
			}
			html.Append(DecodeText("è¯\u0090", "üb#R\u0004x") + idAttribute + DecodeText("\u009B", ""));
			string[] cells = MarkdownText.SplitCells(tableText, false);
			int[] offsets = MarkdownText.GetCellOffsets(tableText, false);
			for (int column = 0; column < columnCount; column++)
			{
				// Lines with fewer cells than the header simply omit the missing columns; no empty
				// cell is written for them.
				if (cells.Length > column + 1)
				{
					string cellId = "";
					if (withIds)
					{
						cellId = string.Concat(new string[] { DecodeText("ä¨¾¸\u0093\u0094Ó×", "²j\u0012\u0095¯-©Õ\u00A0ÅÙã"), _xxx_x_xxxxxxx_xx__x_x_x, DecodeText("\u009Fä¢¶äÂ", "u\u0087zFwH"), $"{__x_xxxxx__xx_x___xx}{column + 1}", DecodeText("s", "") });
					}
					string cellText = cells[column + 1];
					// A width of -1 means no width fragment is added.
					string widthAttribute = style.GetColumnWidth(column + 1) == -1 ? "" : string.Concat(DecodeText("\u008Bmofq\u001A", "\nË\u001A\r\u001CvÓÉï"), $"{style.GetColumnWidth(column + 1)}", DecodeText("ãâ\u009A", ""));
					string headerAttributes = FormatAttribute(DecodeText("", "O\rX®"), style.HeaderCss) + FormatAttribute(DecodeText("\u001Céáûé\u0098", "\u0003é¸Ù¬l¡æ-á'"), style.HeaderClass) + FormatAttribute(DecodeText("RXL!)!`AY\u001F\u000E]÷äþðÄ", "K>i=¤\u0003z\u009Cç}"), style.HeaderCellCss) + widthAttribute;
					// The plain opening form is used only when all style fragments together,
					// including the width, add up to nothing.
					if (headerAttributes.Length > 0)
					{
						html.Append(DecodeText("", "fßUËv") + headerAttributes + DecodeText("½", "MS-Ñ§6 ") + cellId + DecodeText("}", "\\MÅÓ\u009Ai"));
					}
					else
					{
						html.Append(DecodeText("\u007F>9", "wGÜ§¸U÷") + cellId + DecodeText("Ç", ")\u0013¢\u001BÈú"));
					}
					EditorCursor cellCursor = null;
					if (cursor != null)
					{
						// Anchor, active and highlight are each mapped on their own; any of them
						// outside this cell becomes TextPosition.None.
						cellCursor = new EditorCursor(new CursorPositions { Anchor = MapPositionToCell(cursor.AnchorPosition, range.StartLine, offsets, column, cellText), Active = MapPositionToCell(cursor.ActivePosition, range.StartLine, offsets, column, cellText), Highlight = MapPositionToCell(cursor.HighlightPosition, range.StartLine, offsets, column, cellText) });
					}
					// The rendered cell's ids are rewritten by RenameCellIds before the cell is
					// appended.
					string cellHtml = InlineRenderer.Render(MarkdownText.Trim(cellText, null), withIds, cellCursor, references, linkBase, resourceBase);
					cellHtml = RenameCellIds(cellHtml);
					html.Append(cellHtml);
					html.Append(DecodeText("6>lw\u0018", ""));
				}
			}
			html.Append(DecodeText("ÞÆ\u0084\u0085À", ""));
			html.Append(DecodeText("", ""));
			html.Append(DecodeText("¢ÑÎÜÞ¸ö", "\u0004\u0085ÇM¾ºÆsZ©"));
			// rowIndex starts at 1 because the header line was already written; lineNumber is the
			// source line being read.
			for (int rowIndex = 1; rowIndex < lineCount; rowIndex++)
			{
				int lineNumber = range.StartLine + rowIndex;
				idAttribute = "";
				if (withIds)
				{
					idAttribute = string.Concat(new string[] { DecodeText("\u000CPV ;<k\u007F", ""), __x______x__xx___xxxx_xx, DecodeText("DM\u001D\u001F¿«", ""), $"{______x_____xx_x__xxx___}{lineNumber}", DecodeText("V", "í*~Ý") });
				}
				// Odd rows get the plain form and even rows add AlternateRowCss, so rows 1 and 3
				// are plain and row 2 is styled.
				if (rowIndex % 2 != 0)
				{
					html.Append(DecodeText("¹øá", "") + idAttribute + DecodeText(")", "°¤2\u008F\u001Ct"));
				}
				else
				{
					html.Append(DecodeText("", "\u0004ÛI4j\u0098") + FormatAttribute(DecodeText("ÂÆÍÞÛ±¥¤¶»Ë\u008E\u009B\u0097lx+", "v\n\u001A\u0006;"), style.AlternateRowCss) + DecodeText("\u001D", "") + idAttribute + DecodeText("\u0018", "FÜ9É\u009Cµ"));
				}
				string lineText = GetSourceLine(lineNumber);
				// Cells and offsets are split again for every line, but the column count stays the
				// one taken from the range.
				cells = MarkdownText.SplitCells(lineText, false);
				offsets = MarkdownText.GetCellOffsets(lineText, false);
				for (int column = 0; column < columnCount; column++)
				{
					if (cells.Length > column + 1)
					{
						string cellText = cells[column + 1];
						string cellId = "";
						if (withIds)
						{
							cellId = string.Concat(new string[] { DecodeText("", "èÚj6¸' !)\u001F"), _xxx_x_xxxxxxx_xx__x_x_x, DecodeText("SX\u0016â°¶", "]\u000E\u0011ô/"), $"{__x_xxxxx__xx_x___xx}{column + 1}", DecodeText("Ù", "5³ÊH\u009F\r") });
						}
						// Only the first column uses the FirstCell styles; the other columns use
						// CellCss.
						if (column == 0)
						{
							html.Append(DecodeText("Í\u008Cd'}aeOO\u000C\u001A", "@È¯9JÈJ}ÛÏå@") + FormatAttribute(DecodeText("Y#*;0,\n\u0019\u001D\u001E¬ëàúòÖ\u0091", "óroe"), style.FirstCellCss) + FormatAttribute(DecodeText("Ü©¡»©Ø", "Ú7Fg\u0097½"), style.FirstCellClass) + FormatAttribute(DecodeText("MYO . cQ\u0017\u0016U\u000Fìæøü", "ëÝ\n[Ô²\u0005\rêÁ½_3®/\t"), style.FirstCellStyle) + DecodeText("¤", "éÐ\u000C¿[Â¤") + cellId + DecodeText("ç", ""));
						}
						else
						{
							html.Append(DecodeText("@÷î±ëëßÁÑ\u0086à", "\roÂ=qØ") + FormatAttribute(DecodeText("\u0008\u001E\n\u001Bãÿ®»\u0093ÙÈ\u0097Íª\u00A0º¾", ""), style.CellCss) + DecodeText("þ", "") + cellId + DecodeText("/", "ñ\rÔ=ä\u008Dº"));
						}
						EditorCursor cellCursor = null;
						if (cursor != null)
						{
							cellCursor = new EditorCursor(new CursorPositions { Anchor = MapPositionToCell(cursor.AnchorPosition, lineNumber, offsets, column, cellText), Active = MapPositionToCell(cursor.ActivePosition, lineNumber, offsets, column, cellText), Highlight = MapPositionToCell(cursor.HighlightPosition, lineNumber, offsets, column, cellText) });
						}
						string cellHtml = InlineRenderer.Render(MarkdownText.Trim(cellText, null), withIds, cellCursor, references, linkBase, resourceBase);
						cellHtml = RenameCellIds(cellHtml);
						html.Append(cellHtml);
						html.Append(DecodeText("A«ÿö§", ""));
					}
				}
				html.Append(DecodeText("p|.\u0013V", "\n\"b½\t>[Ü#úp5E\u000Ey."));
			}
			html.Append(DecodeText("", "\u0005Ä-Zx"));
			html.Append(DecodeText("\u0093\u0099É¥©¾¼Þ", "È9ZS"));
			// A caret at the very end of the last line is written after the table has been closed.
			if (withIds && cursor != null && !cursor.IsHidden && cursor.Caret.Line == range.EndLine && cursor.Caret.Column == GetSourceLine(range.EndLine).Length)
			{
				html.Append(CaretOpenMarkup(caretId));
				html.Append(CaretCloseMarkup(caretId));
			}
			if (withIds)
			{
				html.Append(DecodeText("ÚÂ\u0090\u0092u4", "2¸\u0010ë¸\u00ADK"));
			}
		}

		private string RenameCellIds(string cellHtml)
		{
			// Two chained replacements: a decoded prefix plus ______x_____xx_x__xxx___ becomes
			// that prefix plus _x_xx_xxx__xxxx_________, then a decoded fragment around
			// __x______x__xx___xxxx_xx becomes one around __xxxx_xxxxx___xxxx____, so ids inside a
			// cell differ from the row ids.
			return cellHtml.Replace(DecodeText("\u009F¯©éù", "1~\u00ADb_î\u0007þ\u000EÅ\u00A0v") + ______x_____xx_x__xxx___, DecodeText("¥å÷§\u0083", "}j¦öBöB¨\u008DÅ") + _x_xx_xxx__xxxx_________).Replace(DecodeText("¢êüöíÖ\u0091\u0091", "") + __x______x__xx___xxxx_xx + DecodeText("\u001C", ""), DecodeText("è¬º¼\u0097\u0098ÏÛ", "") + __xxxx_xxxxx___xxxx____ + DecodeText("Z", ""));
		}

		/// <summary>
		/// Turns a document position into a line and column inside one cell, or TextPosition.None
		/// when the position is not on line or falls outside the cell's span.
		/// </summary>
		private TextPosition MapPositionToCell(TextPosition position, int line, int[] offsets, int column, string cellText)
		{
			// Shifted by one to match the cells[column + 1] indexing, so offsets must hold at
			// least column + 2 entries.
			column++;
			if (position.Line == line && offsets[column] <= position.Column && offsets[column + 1] > position.Column)
			{
				int cellLine = 0;
				// For example, offsets[column] 10 and a position column of 25 give cellColumn 15.
				int cellColumn = position.Column - offsets[column];
				System.Text.RegularExpressions.MatchCollection breaks = MarkdownText.LineBreakRegex.Matches(cellText);
				int lastBreak = -1;
				foreach (System.Text.RegularExpressions.Match lineBreak in breaks)
				{
					// Only breaks that start before cellColumn count; each one moves the result
					// down a line.
					if (lineBreak.Groups[1].Index >= cellColumn)
					{
						break;
					}
					cellLine++;
					lastBreak = lineBreak.Groups[1].Index;
				}
				if (lastBreak != -1)
				{
					// Makes the column relative to the text after the last counted break: with a
					// break at 6, the column becomes 15 - (6 + LineBreak.Length).
					cellColumn -= lastBreak + MarkdownText.LineBreak.Length;
				}
				return new TextPosition(cellLine, cellColumn);
			}
			return TextPosition.None;
		}

		private string ConvertInlineMarkers(string text)
		{
			// Blank input is returned unchanged.
			if (MarkdownText.IsBlank(text))
			{
				return text;
			}
			text = MarkdownText.Trim(text, DecodeText("\u0017PK~", ")<WnNÄ°"));
			System.Collections.Generic.List<Ixlerio.Editing.TextReplacement> replacements = new System.Collections.Generic.List<Ixlerio.Editing.TextReplacement>();
			// The markers are processed in this order; each pair found is masked, so later markers
			// cannot match characters an earlier marker has already used.
			InlineMarker[] markers = new InlineMarker[] { MarkdownText.StrongMarker, MarkdownText.EmphasisMarker, MarkdownText.CodeMarker, MarkdownText.HighlightMarker, MarkdownText.LinkMarker };
			int markerIndex = 0;
			int searchStart = 0;
			// Marker indices are found in masked but applied to text, so the two must line up
			// character for character.
			string masked = MaskEscapes(text);
			while (markerIndex < markers.Length)
			{
				InlineMarker marker = markers[markerIndex];
				string open = marker.Open;
				string close = marker.Close;
				int openIndex, closeIndex;
				bool closed;
				if (MarkdownText.FindMarkerPair(masked, open, close, searchStart, marker.AtWordStart, marker.AtWordEnd, marker.MultiLine, out openIndex, out closeIndex, out closed))
				{
					// For an unclosed pair, close becomes empty and its replacement inserts at
					// closeIndex without removing anything.
					if (!closed)
					{
						close = "";
					}
					if (ReferenceEquals(marker, MarkdownText.CodeMarker))
					{
						replacements.Add(new Ixlerio.Editing.TextReplacement(openIndex, open.Length, DecodeText("Ð\u0080Ä", "")));
						replacements.Add(new Ixlerio.Editing.TextReplacement(closeIndex, close.Length, DecodeText(")3P\u0014", "")));
					}
					else if (ReferenceEquals(marker, MarkdownText.StrongMarker))
					{
						replacements.Add(new Ixlerio.Editing.TextReplacement(openIndex, open.Length, DecodeText("@ðÿó¦", "`\u0096S2Æ;0¾")));
						replacements.Add(new Ixlerio.Editing.TextReplacement(closeIndex, close.Length, DecodeText("ÓÙ\u008Epn-", "âñ£w¿(\u008FßiYSãÎ\u0010\r")));
					}
					else if (ReferenceEquals(marker, MarkdownText.EmphasisMarker))
					{
						replacements.Add(new Ixlerio.Editing.TextReplacement(openIndex, open.Length, DecodeText("q'.\u0012W", "Ù°/\u0093£ÃéY5öh&")));
						replacements.Add(new Ixlerio.Editing.TextReplacement(closeIndex, close.Length, DecodeText(")3P_A\u0006", "ìzHe²V\u0082\u008B")));
					}
					else if (ReferenceEquals(marker, MarkdownText.HighlightMarker))
					{
						replacements.Add(new Ixlerio.Editing.TextReplacement(openIndex, open.Length, DecodeText("u%i", "\u0082µVºU}×ÈÀñ")));
						replacements.Add(new Ixlerio.Editing.TextReplacement(closeIndex, close.Length, DecodeText("¡\u008BÞ\u008C", "5\r\u0092È\tØ")));
					}
					else if (ReferenceEquals(marker, MarkdownText.LinkMarker))
					{
						int innerStart = openIndex + open.Length;
						int linkOffset, linkLength;
						// A link inside the link marker is removed from the output and masked in
						// place so that later searches skip it. Substring(2, Length - 4) drops two
						// characters at each end, so a 10-character match keeps 6.
						string link = MarkdownText.FindLink(masked.Substring(innerStart, closeIndex - innerStart), out linkOffset, out linkLength);
						if (link != null)
						{
							link = DecodeText("ô", "") + link.Substring(2, link.Length - 4);
							replacements.Add(new Ixlerio.Editing.TextReplacement(innerStart + linkOffset, linkLength, ""));
							string before = masked.Substring(0, innerStart + linkOffset);
							string mask = new string(MarkdownText.MaskText[0], linkLength);
							string after = masked.Substring(innerStart + linkOffset + linkLength);
							masked = before + mask + after;
						}
						replacements.Add(new Ixlerio.Editing.TextReplacement(openIndex, open.Length, DecodeText("\tO3+?", "äE\u0004\u0007¿p") + link + DecodeText("ë", "")));
						replacements.Add(new Ixlerio.Editing.TextReplacement(closeIndex, close.Length, DecodeText("<(}e}M\u0014", "©\u008EJ}Á\u000Cù\u0082")));
					}
					// With identical open and close strings, the search resumes after the closing
					// one; otherwise it resumes just inside the opener so that nested pairs are
					// found on the next pass.
					if (open == close)
					{
						searchStart = closeIndex + 1;
					}
					else
					{
						searchStart = openIndex + open.Length;
					}
					// Rebuilds masked with one MaskText per marker character so that the positions
					// of the remaining text do not move.
					var builder = new System.Text.StringBuilder();
					builder.Append(masked.Substring(0, openIndex));
					for (int i = 0; i < open.Length; i++)
					{
						builder.Append(MarkdownText.MaskText);
					}
					int innerLength = closeIndex - (openIndex + open.Length);
					builder.Append(masked.Substring(openIndex + open.Length, innerLength));
					for (int i = 0; i < close.Length; i++)
					{
						builder.Append(MarkdownText.MaskText);
					}
					builder.Append(masked.Substring(closeIndex + close.Length));
					masked = builder.ToString();
				}
				else
				{
					// The current marker has no more pairs, so the next marker searches again from
					// the start.
					markerIndex++;
					searchStart = 0;
				}
			}
			// All recorded edits are applied together against the original text.
			string converted = Ixlerio.Editing.TextReplacement.ApplyAll(text, replacements);
			string remaining = converted;
			replacements.Clear();
			string firstLink = null;
			while (true)
			{
				int linkIndex, linkLength;
				// Each link found is masked with MaskText[0] so that the next search moves past
				// it; only the first one is kept.
				string found = MarkdownText.FindLink(remaining, out linkIndex, out linkLength);
				if (found == null)
				{
					break;
				}
				if (firstLink == null)
				{
					firstLink = DecodeText("\u0091", "½dñ\u009D¤\"ø£ö\u0082") + found.Substring(2, found.Length - 4);
				}
				replacements.Add(new Ixlerio.Editing.TextReplacement(linkIndex, linkLength, ""));
				remaining = remaining.Substring(0, linkIndex) + new string(MarkdownText.MaskText[0], linkLength) + remaining.Substring(linkIndex + linkLength);
			}
			if (firstLink != null)
			{
				ParagraphKind kind;
				string ending;
				// The first link is inserted at the paragraph end reported by FindParagraphEnd,
				// and a second fragment is appended at the end of the text; both indices refer to
				// converted.
				int insertAt = MarkdownText.FindParagraphEnd(converted, out kind, out ending);
				replacements.Add(new Ixlerio.Editing.TextReplacement(insertAt, 0, DecodeText("D\u000Cöìú", "\u0089or\r\rä\u001D") + firstLink + DecodeText("\r", "ä;b°")));
				replacements.Add(new Ixlerio.Editing.TextReplacement(converted.Length, 0, DecodeText("¦\u008EÛß×Óú", "")));
			}
			return Ixlerio.Editing.TextReplacement.ApplyAll(converted, replacements);
		}
	}
}
