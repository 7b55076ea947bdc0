/*
 * Renders parts of a line-based document and answers position queries over its lines.
 * AppendTableHtml takes a table range and writes a header row and then one row per body line into
 * a StringBuilder, styled by a TableStyle parsed from the header line. ConvertMarkupToHtml
 * collects TextRewriter edits for each inline markup token against a copy in which handled spans
 * are masked, and applies them in one pass. It then strips every remaining link and wraps the
 * whole result using only the first one. The remaining methods read lines through GetLine to
 * return text between positions, the word under a position, and the characters around a column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio.Tables;
using WelreLio.Text;
using WelreLio.Text.Scanning;

namespace Ixlerio.Text;

public partial class TextDocument
{
    /// <summary>
    /// Every literal fragment in this code is built through this call, which passes both arguments
    /// to WelreLio.EncodedStringTable.Decode.
    /// </summary>
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    private void AppendTableHtml(StringBuilder html, bool markRows, string headerLine, TableRange range, Dictionary<string, string> formatOptions = null)
    {
        // The loops read cells at index column + 1, so the first split element is never rendered;
        // a range with ColumnCount 5 renders 3 columns.
        int columnCount = range.ColumnCount - 2;
        // Both ends are inclusive: StartLine 10 and EndLine 13 give 4, which is the header line
        // plus 3 body lines, because the body loop runs rowCount - 1 times.
        int rowCount = range.EndLine - range.StartLine + 1;

        // When no format can be parsed, the style keeps its default values.
        TableFormat format = TextUtils.ParseTableFormat(headerLine, out _, out _);
        var style = new TableStyle();
        if (format != null)
        {
            style.Apply(format);
        }

        html.Append(DecodeString("", "\u0085QÇ³tR;ü&")
                    + BuildAttribute(DecodeString("", "Mõ:\u0018\u0094s?À\u0015\u00A0MVr"), style.TableBorder)
                    + BuildAttribute(DecodeString("#(\":.Y", "aæ:½\u000B\u0016P¨øø\u0015\u009FU"), style.TableWidth)
                    + BuildAttribute(DecodeString("Û¯µª°®ÙÛ\u0081\u0080 tayuG", "\u0090\u008D?\\¦À"), style.CellPadding)
                    + DecodeString("\u0095\u0080", ""));
        html.Append(DecodeString("\u0015D_[$(m", ""));
        html.Append(DecodeString("'V[\u000E", "e\u000F¶ïp"));

        string[] headerCells = TextUtils.SplitTableCells(headerLine, false);
        // If the header line splits into fewer cells than columnCount, the missing columns are
        // skipped rather than padded with empty cells.
        for (int column = 0; column < columnCount; column++)
        {
            if (headerCells.Length > column + 1)
            {
                string cellText = headerCells[column + 1];
                // A width of -1 means no width is set, and no width fragment is added; otherwise
                // the number is formatted between two decoded fragments.
                string widthText = style.GetColumnWidth(column + 1) == -1
                    ? ""
                    : DecodeString("", "") + string.Format("{0}", style.GetColumnWidth(column + 1)) + DecodeString("ÆÅÿ", "S\u0018(#Ù\tù~");
                string attributes = BuildAttribute(DecodeString("*.56\u0003\u0019\u001D\u000Cîã£öóÏÅÃ\u0082", ""), style.HeaderBackground)
                                    + BuildAttribute(DecodeString("", "±\u0011IYà¤"), style.HeaderColor)
                                    + BuildAttribute(DecodeString("37-\u0002\u0008\u0006A¢¸àï¾ÖÃßÓ¥", "¥T\u0004SÂ\tÂg/M"), style.HeaderAlign)
                                    + widthText;
                // If the style yields no header attributes at all, a different opening fragment is
                // written without the attribute string.
                if (attributes.Length > 0)
                {
                    html.Append(DecodeString("§ÖÁ\u0090ÄÊ¼\u00A0¶çÃ", "") + attributes + DecodeString("x_", ""));
                }
                else
                {
                    html.Append(DecodeString("b\u0011\u0004M", "½\u0007»Ýn?5"));
                }

                // Header cells are formatted without formatOptions, unlike body cells; a null
                // result from ToHtml becomes an empty string.
                html.Append(InlineFormatter.ToHtml(TextUtils.StripCharacters(cellText, null), null) ?? "");
                html.Append(DecodeString("éó\u0097\u0082Ï", "$7\u0018b)8æx"));
            }
        }

        html.Append(DecodeString("Ä/s|+", "IÅ\u000FÚ"));
        html.Append(DecodeString("/5U@JWYz", ""));
        html.Append(DecodeString("\u0080·¨¾¼¦Ø", "Ð\u0091åtgÆY\u0004ÑÁ"));

        // Row 0 is the first line after the header.
        for (int row = 0; row < rowCount - 1; row++)
        {
            // Even rows use the plain opening fragment, and odd rows (the second, fourth and so
            // on) carry AlternateRowBackground.
            if (row % 2 == 0)
            {
                html.Append(DecodeString("q )\\", ""));
            }
            else
            {
                html.Append(DecodeString("\u0099ØÁ\u009A²¼¶º¸ÙÉ", "°n^(Óî&ì")
                            + BuildAttribute(DecodeString("ôüÇÀÕË¯²\u00A0±ñ\u0080\u0085\u009D\u0097r=", ""), style.AlternateRowBackground)
                            + DecodeString("3&", "a\u009F\u001Fð)Ð"));
            }

            int lineIndex = range.StartLine + row + 1;
            string[] cells = TextUtils.SplitTableCells(GetLine(lineIndex), false);
            for (int column = 0; column < columnCount; column++)
            {
                if (cells.Length > column + 1)
                {
                    string cellText = cells[column + 1];
                    // The first column takes the FirstColumn background, color and alignment,
                    // while the other columns only take CellPadding.
                    if (column == 0)
                    {
                        html.Append(DecodeString("\u001D\\K\u0016N02><]E", "\u0097\u0097,ÅÜT¾")
                                    + BuildAttribute(DecodeString("", ""), style.FirstColumnBackground)
                                    + BuildAttribute(DecodeString("EBXT0s", "p\u0005Âí·Ð¸®"), style.FirstColumnColor)
                                    + BuildAttribute(DecodeString("", "ü\u009B¢N\u001F¡Ö\u001B"), style.FirstColumnAlign)
                                    + DecodeString("ri", "¡\u0018°å\u009E"));
                    }
                    else
                    {
                        html.Append(DecodeString("", "")
                                    + BuildAttribute(DecodeString("<\n\u001E\u0017\u001Fó²¯§íÜ\u008BÁÖ¬®ª", "\u0098v\u001D2oìVÄë³"), style.CellPadding)
                                    + DecodeString("\u009Bþ", "D£bo¼¬¾Y"));
                    }

                    html.Append(InlineFormatter.ToHtml(TextUtils.StripCharacters(cellText, null), formatOptions) ?? "");
                    // With markRows set, the source line number is written after the last column's
                    // content; for StartLine 10 and row 2 this is 13. A row with too few cells
                    // never reaches the last column, so it gets no number.
                    if (column == columnCount - 1 && markRows)
                    {
                        html.Append(string.Format("{0}{1}{2}", __x_xx_x__x__x__x_xxx_x, range.StartLine + row + 1, ____x_xx__xx__x_x_x__xx_));
                    }

                    html.Append(DecodeString("q{/\u0006W", "Jèn«¿]\u0088\u00011t"));
                }
            }

            html.Append(DecodeString("÷ý\u00AD\u0092Ù", "ö`K)õZ"));
        }

        html.Append(DecodeString("T@\u0002\u001Fëïë§", "Óøp+d"));
        html.Append(DecodeString("P\\\u000Eàêãó£", ""));
    }

    /// <summary>
    /// Converts inline markup to output fragments by finding delimiter pairs, recording replacement
    /// edits against the stripped text, and applying them together at the end.
    /// </summary>
    private string ConvertMarkupToHtml(string text)
    {
        if (TextUtils.IsBlank(text))
        {
            return text;
        }

        // All edit offsets below refer to the text after this strip, so it has to happen before
        // any search.
        text = TextUtils.StripCharacters(text, DecodeString("è¹\u0090×", "\u0091ÌÖ\u009Fi"));
        var edits = new List<TextRewriter.Edit>();
        // Tokens are handled one kind at a time in this order; the delimiters of each matched pair
        // are masked afterwards, so later tokens cannot match them.
        MarkupToken[] tokens =
        {
            TextUtils.BoldMarkup,
            TextUtils.ItalicMarkup,
            TextUtils.CodeMarkup,
            TextUtils.StrikeMarkup,
            TextUtils.LinkMarkup
        };

        int tokenIndex = 0;
        int searchStart = 0;
        // Searches run on working, while the edits are applied to text; the indexes found in
        // working are used as offsets into text.
        string working = MaskMatches(text);

        while (tokenIndex < tokens.Length)
        {
            MarkupToken token = tokens[tokenIndex];
            string open = token.Open;
            string close = token.Close;

            // When no further match exists for the current token, the code moves on to the next
            // token and restarts the search at 0.
            if (!TextUtils.FindMarkup(working, open, close, searchStart, token.MustStartWord, token.MustEndWord, token.AllowsNesting, out int openIndex, out int closeIndex, out bool closed))
            {
                tokenIndex++;
                searchStart = 0;
                continue;
            }

            // For an unclosed match, the closing edit becomes a zero-length insertion at
            // closeIndex, and no closing characters are masked.
            if (!closed)
            {
                close = "";
            }

            // Tokens are told apart by reference identity, so only these exact instances from
            // TextUtils select a branch.
            if (ReferenceEquals(token, TextUtils.CodeMarkup))
            {
                edits.Add(new TextRewriter.Edit(openIndex, open.Length, DecodeString("Û\u009DË", "9§K»1.è(c¯")));
                edits.Add(new TextRewriter.Edit(closeIndex, close.Length, DecodeString("óù®Ú", "")));
            }
            else if (ReferenceEquals(token, TextUtils.BoldMarkup))
            {
                edits.Add(new TextRewriter.Edit(openIndex, open.Length, DecodeString("(hWK\u000E", "ãìßcç34")));
                edits.Add(new TextRewriter.Edit(closeIndex, close.Length, DecodeString("\r\u0017L3/j", "")));
            }
            else if (ReferenceEquals(token, TextUtils.ItalicMarkup))
            {
                edits.Add(new TextRewriter.Edit(openIndex, open.Length, DecodeString("", "óðS\u00AD¿§¡.")));
                edits.Add(new TextRewriter.Edit(closeIndex, close.Length, DecodeString("NVóòþ«", "Fr\u0001¸\"P;")));
            }
            else if (ReferenceEquals(token, TextUtils.StrikeMarkup))
            {
                edits.Add(new TextRewriter.Edit(openIndex, open.Length, DecodeString("ð¦ä", "8\u008BÞ*öUÐ{PÝ©7")));
                edits.Add(new TextRewriter.Edit(closeIndex, close.Length, DecodeString("39h\u001A", "Çô'+XàÖ&Ðû")));
            }
            else if (ReferenceEquals(token, TextUtils.LinkMarkup))
            {
                // The link found inside the content is removed from the output through an empty
                // replacement and masked in working. Its inner part then goes into the opening
                // fragment. If no link is found, link stays null and the concatenation adds
                // nothing between the fragments.
                int contentStart = openIndex + open.Length;
                string link = TextUtils.FindLink(working.Substring(contentStart, closeIndex - contentStart), out int linkStart, out int linkLength);
                if (link != null)
                {
                    // The two leading and two trailing characters are dropped; a 10-character
                    // match keeps the 6 characters at indexes 2 to 7.
                    link = DecodeString("!", "ù\u0087;D\u001D") + link.Substring(2, link.Length - 4);
                    edits.Add(new TextRewriter.Edit(contentStart + linkStart, linkLength, ""));
                    working = working.Substring(0, contentStart + linkStart)
                              + new string(TextUtils.MaskCharacter[0], linkLength)
                              + working.Substring(contentStart + linkStart + linkLength);
                }

                edits.Add(new TextRewriter.Edit(openIndex, open.Length, DecodeString("d,\u0016\u000C\u001A", "") + link + DecodeString("¸", "")));
                edits.Add(new TextRewriter.Edit(closeIndex, close.Length, DecodeString("\u009F\u0085ÂÈÞ¨ó", "\u0083²=0Q#ÄÛ®Ù")));
            }

            // With identical delimiters the next search starts after the closing one. Otherwise it
            // starts right after the opener, so a same-kind pair inside can still be found; an
            // opener of length 2 at index 5 resumes at 7.
            searchStart = open == close ? closeIndex + 1 : openIndex + open.Length;

            // The delimiters are replaced by mask characters of equal length, so later offsets in
            // working stay aligned and this pair is not matched again.
            var masked = new StringBuilder();
            masked.Append(working.Substring(0, openIndex));
            for (int i = 0; i < open.Length; i++)
            {
                masked.Append(TextUtils.MaskCharacter);
            }

            int innerLength = closeIndex - (openIndex + open.Length);
            masked.Append(working.Substring(openIndex + open.Length, innerLength));
            for (int i = 0; i < close.Length; i++)
            {
                masked.Append(TextUtils.MaskCharacter);
            }

            masked.Append(working.Substring(closeIndex + close.Length));
            working = masked.ToString();
        }

        // All edits from the token pass are applied to the stripped text in one call.
        string result = TextRewriter.Edit.ApplyAll(text, edits);
        string scan = result;
        edits.Clear();
        string firstLink = null;

        // Each remaining link in the converted result is removed and masked in scan, so the next
        // FindLink call moves past it; only the first link is kept for wrapping.
        while (true)
        {
            string link = TextUtils.FindLink(scan, out int linkStart, out int linkLength);
            if (link == null)
            {
                break;
            }

            if (firstLink == null)
            {
                firstLink = DecodeString("\"", "") + link.Substring(2, link.Length - 4);
            }

            edits.Add(new TextRewriter.Edit(linkStart, linkLength, ""));
            scan = scan.Substring(0, linkStart) + new string(TextUtils.MaskCharacter[0], linkLength) + scan.Substring(linkStart + linkLength);
        }

        if (firstLink != null)
        {
            // Both insertion offsets refer to result before these edits: the opening goes at the
            // position FindInsertPosition reports, and the closing goes at the very end.
            int insertAt = TextUtils.FindInsertPosition(result, out _, out _);
            edits.Add(new TextRewriter.Edit(insertAt, 0, DecodeString("3emEE", "(§wÇ") + firstLink + DecodeString("Ã", "\u0090º©\tä\u0007Ã")));
            edits.Add(new TextRewriter.Edit(result.Length, 0, DecodeString("»¡æìÂÄ\u008F", "Z¯:C~")));
        }

        return TextRewriter.Edit.ApplyAll(result, edits);
    }

    /// <summary>
    /// For each regex match, group 1 is kept, and group 2 is replaced by the same number of 'x'
    /// characters, wrapped between decoded fragments.
    /// </summary>
    private string MaskMatches(string text)
    {
        return _x___xx__xxxxx_x_x___x__.Replace(text, match =>
        {
            string masked = new string('x', match.Groups[2].Value.Length);
            return DecodeString("]", "æD±)æBÅ*") + match.Groups[1].Value + DecodeString("\u0092þ", "`G\u0084£¶Wª") + masked + DecodeString("À", "ã\u0002Ã@ð!îcm");
        });
    }

    /// <summary>
    /// A line at or beyond _____x___xx___x_x___xxx_ minus one counts as followed by a blank line,
    /// and no further line is read.
    /// </summary>
    private bool IsFollowedByBlankLine(int line)
    {
        if (line >= _____x___xx___x_x___xxx_ - 1)
        {
            return true;
        }

        return GetLine(line + 1).Length == 0;
    }

    private bool IsPrecededByBlankLine(int line)
    {
        if (line == 0)
        {
            return true;
        }

        return GetLine(line - 1).Length == 0;
    }

    /// <summary>
    /// A null text gives an empty string, start is clamped to the text length, and -1 means "to the
    /// end". For "abcdef", start 4 and length 5 give end min(9, 6) = 6, so the result is "ef";
    /// start 10 gives "".
    /// </summary>
    private static string SafeSubstring(string text, int start, int length = -1)
    {
        if (text == null)
        {
            return "";
        }

        start = Math.Min(start, text.Length);
        int end = length == -1 ? text.Length : Math.Min(start + length, text.Length);
        return text.Substring(start, end - start);
    }

    /// <summary>
    /// If either position is TextPosition.Invalid, an empty string is returned before any line is
    /// read.
    /// </summary>
    public string GetText(TextPosition start, TextPosition end, bool clean = false)
    {
        if (start == TextPosition.Invalid || end == TextPosition.Invalid)
        {
            return "";
        }

        // On a single line, the length is the column difference, which SafeSubstring clamps to the
        // line end.
        if (start.Line == end.Line)
        {
            string line = SafeSubstring(GetLine(start.Line), start.Column, end.Column - start.Column);
            if (clean)
            {
                line = CleanText(line);
            }

            return line;
        }

        // Across lines, the result joins the tail of the first line, each whole middle line, and
        // the head of the last line, with a decoded separator after every line except the last.
        // Cleaning is applied to the joined text.
        string firstPart = SafeSubstring(GetLine(start.Line), start.Column);
        string lastPart = SafeSubstring(GetLine(end.Line), 0, end.Column);

        var builder = new StringBuilder();
        builder.Append(firstPart + DecodeString("ë", "\"¤ð*bz\\¯"));
        for (int line = start.Line + 1; line < end.Line; line++)
        {
            builder.Append(GetLine(line) + DecodeString("\u0090", "Q\"ØN;\u009BÁ"));
        }

        builder.Append(lastPart);
        string result = builder.ToString();
        if (clean)
        {
            result = CleanText(result);
        }

        return result;
    }

    /// <summary>
    /// Ranges reported by CharacterScanner and ignorable characters are blanked with spaces in a
    /// character copy, so columns stay aligned with the original line. The line is rebuilt only if
    /// something was replaced.
    /// </summary>
    public string GetWordAt(TextPosition position, out TextPosition wordStart, out TextPosition wordEnd)
    {
        string line = GetLine(position.Line);
        char[] characters = line.ToCharArray();
        bool replaced = false;

        CharacterScanner.FindCharacters(line, (index, length) =>
        {
            replaced = true;
            for (int i = index; i < index + length; i++)
            {
                characters[i] = ' ';
            }
        });

        for (int i = 0; i < characters.Length; i++)
        {
            if (CharHelper.IsIgnorable(characters[i]))
            {
                characters[i] = ' ';
                replaced = true;
            }
        }

        if (replaced)
        {
            line = new string(characters);
        }

        // Past the end of the line, or on a non-word character, the method returns an empty word,
        // and both out positions equal the input position.
        if (position.Column >= line.Length || !CharUtils.IsWordChar(line[position.Column]))
        {
            wordStart = wordEnd = position;
            return "";
        }

        // Because the character at position.Column is a word character, both scans set first and
        // last at least once. In "foo bar" at column 5, first is 4 and last is 6, so "bar" is
        // returned and wordEnd is the exclusive column 7.
        int first = -1;
        for (int i = position.Column; i >= 0; i--)
        {
            if (!CharUtils.IsWordChar(line[i]))
            {
                break;
            }

            first = i;
        }

        int last = -1;
        for (int i = position.Column; i < line.Length; i++)
        {
            if (!CharUtils.IsWordChar(line[i]))
            {
                break;
            }

            last = i;
        }

        wordStart = new TextPosition(position.Line, first);
        wordEnd = new TextPosition(position.Line, last + 1);
        return line.Substring(first, last - first + 1);
    }

    /// <summary>
    /// True when the character just before the column is whitespace or punctuation.
    /// </summary>
    public bool IsAfterSeparator(TextPosition position)
    {
        CharUtils.GetCharsAround(GetLine(position.Line), position.Column, out char before, out _);
        return CharUtils.IsWhiteSpace(before) || CharUtils.IsPunctuation(before);
    }

    /// <summary>
    /// True only when the characters on both sides of the column are word characters, meaning the
    /// position lies strictly inside a word.
    /// </summary>
    public bool IsInsideWord(TextPosition position)
    {
        CharUtils.GetCharsAround(GetLine(position.Line), position.Column, out char before, out char after);
        return CharUtils.IsWordChar(before) && CharUtils.IsWordChar(after);
    }

    /// <summary>
    /// True when a non-word character precedes the column and a word character follows it.
    /// </summary>
    public bool IsAtWordStart(TextPosition position)
    {
        CharUtils.GetCharsAround(GetLine(position.Line), position.Column, out char before, out char after);
        return !CharUtils.IsWordChar(before) && CharUtils.IsWordChar(after);
    }
}
