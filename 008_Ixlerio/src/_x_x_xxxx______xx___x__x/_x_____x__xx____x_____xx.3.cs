/*
 * Converts an inclusive range of text lines into one output string. Each line is fetched and
 * preprocessed, and may have key/value replacements applied and words matching any of three
 * patterns rewritten. It is then split into a prefix, a style, a kind and an indent level, and
 * appended with separators chosen by per-line predicates. When the scanner created for the call
 * reports a table at a line, that line and the table go to ____x__xxx___xxxxx__x, which writes a
 * header row and the body rows, and the loop index then jumps to the table's end field.
 * ___x_xx___x___xx_Attribute is the shared helper that turns an optional color into attribute
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public partial class _x_____x__xx____x_____xx
    {
        /// <summary>
        /// Builds one attribute fragment: the given name, fixed text, the color as formatted by
        /// _xx_xxxxxx_x__xxxxxx_x_, then closing text. A null color yields an empty string, so
        /// callers can concatenate several of these without checking which colors are set.
        /// </summary>
        private string ___x_xx___x___xx_Attribute(string attributeName, SKColor? color)
        {
            if (color.HasValue)
            {
                return attributeName + _x_x__x__xxx_x___x______("º", "Ì¢Iá\u0087ü") + WelreLio._x_xx___x_xx__x______xx._x_xx_xxxxxxx__x_x_xx_xx._xx_xxxxxx_x__xxxxxx_x_(color.Value) + _x_x__x__xxx_x___x______("C", "ëï\u000E\u008EöËéíY");
            }
            return "";
        }

        /// <summary>
        /// Both bounds are inclusive, so when firstLine is greater than lastLine the loop never
        /// runs and the result is an empty string. The replacements are applied to ordinary lines
        /// here and are also passed on to each table cell's renderer.
        /// </summary>
        public string _xxxxx_xx__x__xx_xx_x_x(int firstLine, int lastLine, Dictionary<string, string> replacements = null)
        {
            // The scanner is created once for the whole range with null and this, and the using
            // block disposes it after the string is built.
            using (Ixlerio.______x__xx_xxxxx_xx_x._x__xxxx_xx_xxxxx_xxxxxx tableScanner = new Ixlerio.______x__xx_xxxxx_xx_x._x__xxxx_xx_xxxxx_xxxxxx(null, this))
            {
                StringBuilder builder = new StringBuilder();
                int listNumber = 1;
                for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
                {
                    // Each line is fetched by index and passed through two transforms. If the
                    // second returns null, the line is skipped completely and produces no output,
                    // not even the trailing separator.
                    string line = _x_______xx_x_xx__xxxx_x(__x_x___xxxxxxx_x__xxxxx(lineIndex), lineIndex);
                    line = ______x___xx__xxx_xx__x(line);
                    if (line != null)
                    {
                        // A non-null result means a table is reported at this line. The line then
                        // serves as the table's header line, and a separator is written before the
                        // table.
                        Ixlerio.______x__xx_xxxxx_xx_x.____xx__x___x_x_xxx_x___ table = tableScanner.__x_xxxxx_____xxxxxxx(lineIndex);
                        if (table != null)
                        {
                            builder.Append(_xx____x____x_xx__x_xxx_);
                        }
                        string body;
                        __x______xxx_xx______ style;
                        _xxxxx_x__x_x___xx__xx__ kind;
                        bool startsBlock, styleWrapped;
                        // The same predicate also gates the block-start checks and the prefix,
                        // style and indent parsing below, so lines for which it holds are copied
                        // with no rewriting at all.
                        if (!__xx_xx_x_xxxx___xxx_xx_(lineIndex))
                        {
                            if (replacements != null)
                            {
                                // Replacements run in the dictionary's enumeration order. Each
                                // Replace works on the output of the previous one, so one key's
                                // value can be changed again by a later key.
                                foreach (KeyValuePair<string, string> replacement in replacements)
                                {
                                    line = line.Replace(replacement.Key, replacement.Value);
                                }
                            }
                            bool mathConverted = false;
                            // The three patterns are first matched against the whole line as a
                            // quick test, so the word-by-word pass only runs when at least one
                            // pattern occurs somewhere in it.
                            MatchCollection firstMatches = __x_x_xx___xx___xxxxx_.__x____xx___x.Matches(line);
                            MatchCollection secondMatches = __x_x_xx___xx___xxxxx_._xx___x___x_xx_xxx_xxx.Matches(line);
                            MatchCollection thirdMatches = __x_x_xx___xx___xxxxx_._x__xxxxx__x___xx_x__x.Matches(line);
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                // Splitting on single spaces keeps empty entries, so runs of
                                // spaces become empty words and are rebuilt as such.
                                string[] words = line.Split(' ');
                                for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
                                {
                                    // The normalized word is what gets tested and wrapped. The
                                    // original token is kept so that Replace swaps only the
                                    // normalized part and keeps any surrounding characters of the
                                    // token.
                                    string word = ____x_____x__xxx__x__.___x__xxxxxx_xx___x_x_xx(words[wordIndex]);
                                    string source = words[wordIndex];
                                    // Each of the three checks starts again from the original
                                    // token rather than the current array entry. If a word matches
                                    // more than one pattern, the last matching rewrite wins.
                                    if (__x_x_xx___xx___xxxxx_._x_xx_x_x_xx_xx_x_x_x(__x_x_xx___xx___xxxxx_.__x____xx___x, word))
                                    {
                                        words[wordIndex] = source.Replace(word, _x_x__x__xxx_x___x______("\u0092", "xr2¬ü®öÒgvvæFT\u001C") + word + _x_x__x__xxx_x___x______("\u0092þ", "ÍëÂS\u007Fo\u0081*") + word + _x_x__x__xxx_x___x______("$", ""));
                                        mathConverted = true;
                                    }
                                    if (__x_x_xx___xx___xxxxx_._x_xx_x_x_xx_xx_x_x_x(__x_x_xx___xx___xxxxx_._xx___x___x_xx_xxx_xxx, word))
                                    {
                                        words[wordIndex] = source.Replace(word, _x_x__x__xxx_x___x______(".", "\u0004\u001CzÚ,\u000C\u000C") + word + _x_x__x__xxx_x___x______("l\u0010R'$8/\rS", "") + word + _x_x__x__xxx_x___x______("û", "8í%\u0087ú\u0087öÓíò"));
                                        mathConverted = true;
                                    }
                                    if (__x_x_xx___xx___xxxxx_._x_xx_x_x_xx_xx_x_x_x(__x_x_xx___xx___xxxxx_._x__xxxxx__x___xx_x__x, word))
                                    {
                                        words[wordIndex] = source.Replace(word, _x_x__x__xxx_x___x______("\u0081", "\u0080Îk \u009Cé`å³é") + word + _x_x__x__xxx_x___x______("^\"e}s\u001C", "Å»¼Ä²\u0018°½") + word + _x_x__x__xxx_x___x______("\u008F", "\u001EzHÅ-µ-\u0002þÄ\u0013@Uìyº\u009EC"));
                                        mathConverted = true;
                                    }
                                }
                                // The line is rebuilt only if some word was rewritten, so lines
                                // without matches keep their exact spacing. The rebuild appends
                                // fixed text after every word, the last one included.
                                if (mathConverted)
                                {
                                    line = "";
                                    foreach (string word in words)
                                    {
                                        line = line + word + _x_x__x__xxx_x___x______("ô", "P`7ì4/Â3Î");
                                    }
                                }
                            }
                        }
                        body = "";
                        if (table == null)
                        {
                            body = line;
                        }
                        style = __x______xxx_xx______.Default;
                        kind = _xxxxx_x__x_x___xx__xx__._x_x_x__xx_xxxxx___xx__x;
                        // The block-start test is a case-insensitive prefix check on the possibly
                        // rewritten line.
                        startsBlock = line.StartsWith(_x_x__x__xxx_x___x______("\u0098`g", "%\u001E¢\u0013Q7 õé"), StringComparison.OrdinalIgnoreCase);
                        // A separator goes before a block start unless the previous line satisfies
                        // the predicate. For the first line of the range, this checks the index
                        // just before firstLine.
                        if (startsBlock && !__xx_xx_x_xxxx___xxx_xx_(lineIndex - 1))
                        {
                            builder.Append(_xx____x____x_xx__x_xxx_);
                        }
                        styleWrapped = false;
                        if (!__xx_xx_x_xxxx___xxx_xx_(lineIndex))
                        {
                            // The helper returns the remainder of the line in body. The prefix is
                            // whatever was cut from the front, which assumes body is no longer
                            // than line; otherwise Substring throws.
                            ____x_____x__xxx__x__._xxxx_xxx_x____xx_x_____(line, out body);
                            string prefix = line.Substring(0, line.Length - body.Length);
                            style = ____x_____x__xxx__x__.__x_x____xx___x_x_x__x_x(body, out body);
                            kind = ____x_____x__xxx__x__._____x___x_x_xxx_xxxxxxx(body, out int indentLevel);
                            body = body.Substring(indentLevel);
                            // An extra separator is written before the line when the predicate is
                            // false and either helper accepts the body or the whole line.
                            if (!____xxx__x_x__x__x_xx__x(lineIndex))
                            {
                                if (____x_____x__xxx__x__._xx_x_xxxxxx_x__xx_x___(body) || ____x_____x__xxx__x__._xxx_xxx_x__xx_x_xx___x_(line))
                                {
                                    builder.Append(_xx____x____x_xx__x_xxx_);
                                }
                            }
                            if (style != __x______xxx_xx______.Default)
                            {
                                if (table != null)
                                {
                                    builder.Append(_xx____x____x_xx__x_xxx_ + _x_x__x__xxx_x___x______("6uqi\u0006^@B.,mp", "ò>âõ·") + ____x_____x__xxx__x__.__xxxx_xx_x___x____x_(style) + _x_x__x__xxx_x___x______("x=8<+\u000EW\u0012\u0012ö¤óøðÑÉÝÎúïñ", "ÚQ\u0013\u0004Þ#:è") + _xx____x____x_xx__x_xxx_ + _xx____x____x_xx__x_xxx_);
                                    styleWrapped = true;
                                }
                                else
                                {
                                    builder.Append(_xx____x____x_xx__x_xxx_ + _x_x__x__xxx_x___x______("l$.\u0004\u0002S\tõñãó\u00A0\u0083", "É\u008C)Ð|Ð") + ____x_____x__xxx__x__.__xxx_x_____xx_xx__x__xx(style) + _x_x__x__xxx_x___x______("/wKZD\u001AM15??L\u0018\0\u0005\u0014ðâý÷\u009AÎÀÆÕ§¯êÿá", ">ý· \r\u009EÛ\u0015") + _xx____x____x_xx__x_xxx_ + _xx____x____x_xx__x_xxx_);
                                }
                            }
                            builder.Append(prefix);
                            for (int level = 0; level < indentLevel; level++)
                            {
                                builder.Append(_x_x__x__xxx_x___x______("\u008F", "ô`\u0002/\u0008ùx"));
                            }
                            // For both of these kinds the first two characters of the body are
                            // replaced by fixed text, so the body must have at least two
                            // characters or Substring throws.
                            if (kind == _xxxxx_x__x_x___xx__xx__.__x__xx_xxx_x_____x_____)
                            {
                                body = _x_x__x__xxx_x___x______("", "\u0095haÜm") + body.Substring(2);
                            }
                            else if (kind == _xxxxx_x__x_x___xx__xx__.___x____xx_xx___x_x___x_)
                            {
                                body = _x_x__x__xxx_x___x______("ßÙZpR6", "\u000E\u009F\u00132/uÃµÀJÆH0") + body.Substring(2);
                            }
                            body = __xx_x___xx__xxxxx____x_(body);
                        }
                        if (table == null)
                        {
                            builder.Append(body);
                        }
                        if (!__xx_xx_x_xxxx___xxx_xx_(lineIndex) && !_xxx_x_xxx_xxx_xxxxx__xx(lineIndex) && !startsBlock && !____x_____x__xxx__x__.__xx_xx_x_xx_x_xxxxx_xxx(line))
                        {
                            if (style != __x______xxx_xx______.Default)
                            {
                                builder.Append(_xx____x____x_xx__x_xxx_ + _xx____x____x_xx__x_xxx_ + _x_x__x__xxx_x___x______("(4QYQY\0", "") + _xx____x____x_xx__x_xxx_);
                            }
                            else
                            {
                                // With the default style, only non-empty lines of the plain kind
                                // that fail both predicates get a trailer: a separator if the
                                // helper accepts the line, or fixed text otherwise.
                                if (line.Length > 0 && !_xx_____xxxx______xxxx__(lineIndex) && !_xxxx__xxx_xxxxxx_x___x(lineIndex) && kind == _xxxxx_x__x_x___xx__xx__._x_x_x__xx_xxxxx___xx__x)
                                {
                                    if (____x_____x__xxx__x__._xxx_xxx_x__xx_x_xx___x_(line))
                                    {
                                        builder.Append(_xx____x____x_xx__x_xxx_);
                                    }
                                    else
                                    {
                                        builder.Append(_x_x__x__xxx_x___x______("Aæù¬", ""));
                                    }
                                }
                                // An empty line that satisfies this predicate still gets its own
                                // fixed text, even though the branch above skips empty lines.
                                if (line.Length == 0 && _xx_____xxxx______xxxx__(lineIndex))
                                {
                                    builder.Append(_x_x__x__xxx_x___x______("´íä£", ""));
                                }
                            }
                            if (_xxxx__xxx_xxxxxx_x___x(lineIndex))
                            {
                                // The current number sits between two fixed texts and then
                                // increments. For example, three qualifying lines in the range are
                                // numbered 1, 2 and 3.
                                builder.Append(_x_x__x__xxx_x___x______("\u0008Zb'1:;XN\u001B\u001Fàìæøú\u0089", "") + listNumber + _x_x__x__xxx_x___x______("", "z\u007F^½c\u0088Ú"));
                                listNumber++;
                            }
                        }
                        if (table != null)
                        {
                            // Tables rendered from this method always get withIds false, no render
                            // context, no options and no caption number, so the id and caption
                            // branches in the renderer do not run here.
                            ____x__xxx___xxxxx__x(builder, false, null, line, table, replacements, null, null, default(int?));
                            if (styleWrapped)
                            {
                                builder.Append(_xx____x____x_xx__x_xxx_ + _x_x__x__xxx_x___x______("ZB\u0010\u0012ô·", ".mm]*`3") + _xx____x____x_xx__x_xxx_ + _xx____x____x_xx__x_xxx_);
                            }
                            else
                            {
                                builder.Append(_xx____x____x_xx__x_xxx_);
                            }
                            lineIndex = table._x___x___xxx__xx_xxx___x;
                        }
                        // Every line that reaches this point ends with a separator, tables
                        // included.
                        builder.Append(_xx____x____x_xx__x_xxx_);
                        if (startsBlock && !__xx_xx_x_xxxx___xxx_xx_(lineIndex + 1))
                        {
                            builder.Append(_xx____x____x_xx__x_xxx_);
                        }
                    }
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Writes one table. The header line gives the first row, and each later line up to the
        /// table's end field gives a body row. All cells go through the shared cell renderer with
        /// an optional per-cell context. When withIds is true, ids built from the row and column
        /// are added, and a caption may be placed before or after the table.
        /// </summary>
        private void ____x__xxx___xxxxx__x(
            StringBuilder builder,
            bool withIds,
            _xx___x__x___x_xxx_xx_ renderContext,
            string headerLine,
            Ixlerio.______x__xx_xxxxx_xx_x.____xx__x___x_x_xxx_x___ table,
            Dictionary<string, string> replacements,
            string renderOptionA,
            string renderOptionB,
            int? captionNumber)
        {
            // Cells are read from index column + 1, so index 0 of each split is never written. For
            // example, a field value of 5 gives 3 columns read from cells[1] to cells[3].
            int columnCount = table.____xx__xxxx_______x_ - 2;
            // The row count includes both ends. For example, a start of 10 and an end of 14 gives
            // 5 rows: the header plus body offsets 1 to 4.
            int rowCount = table._x___x___xxx__xx_xxx___x - table._x____x__xx__xx_x_xxx__x + 1;
            // The two out values of the style parser are discarded. When no style is found, the
            // colors object keeps its defaults, and any attribute whose color is unset comes out
            // empty.
            _xxxxx_________x__xxxx_x tableStyle = ____x_____x__xxx__x__.__xx_xx_xxx__x___xx_xxx(headerLine, out int _, out int _);
            _x_xx_x_x_x__xx_____x_xx colors = new _x_xx_x_x_x__xx_____x_xx();
            if (tableStyle != null)
            {
                colors._x___xx__x_xxxx___xx_xx(tableStyle);
            }
            if (withIds)
            {
                builder.Append(_x_x__x__xxx_x___x______("", "Ûúl\u0089x6\\ð©Êpéy\u009FÎKDÜ") + _xxxx_x_xx________xx_x + _x_x__x__xxx_x___x______("¶»ËÍ\u008D\u0095", "") + ___xx____x___xxxx__x___x + table._x____x__xx__xx_x_xxx__x + _x_x__x__xxx_x___x______("\u0014\u0003", "Ì\u008D.\u00ADç\u00015m"));
            }
            if (withIds
                && renderContext != null
                && !renderContext._x_x___xxxxxxx_x_x____x
                && renderContext._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx == table._x____x__xx__xx_x_xxx__x
                && renderContext._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x == 0)
            {
                builder.Append(_x___x__x_xxx__x_x__xx_(captionNumber));
                builder.Append(__x__x_xx__x___x___xxx(captionNumber));
            }
            // The table's opening tag carries up to three color attributes, and each one
            // disappears when its color is unset.
            builder.Append(_x_x__x__xxx_x___x______("", "") + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("[!$%2.\u000C\u001F\u001F\u001CRåâøôÐ\u0093", ""), colors.__x_xx_x_xxxx___x__) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("", ""), colors.___x_x_____xxxx__x__xx__) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("N\\H%-=ll\u0014\u0013R\nïëçñ", ""), colors._xxx____xxxx__x_xx_xxxx) + _x_x__x__xxx_x___x______("\u008A\u0091", ""));
            builder.Append(_x_x__x__xxx_x___x______("L\u0003\u0016àí÷¤", ""));
            string idAttribute = "";
            if (withIds)
            {
                idAttribute = _x_x__x__xxx_x___x______("", "") + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("<\u0005EW\u0007c", "\u009Fx\u0016ïÍU\rÔ¡Üá~") + _xx_xx__x_xxx_xxxx_x___x + table._x____x__xx__xx_x_xxx__x + _x_x__x__xxx_x___x______("\u0096", "(þÞ®¤ø\u000Bê\u0083");
            }
            builder.Append(_x_x__x__xxx_x___x______("\u000109", "") + idAttribute + _x_x__x__xxx_x___x______("-", "¯\u0086®.ê\u0095z"));
            string[] cells = ____x_____x__xxx__x__._xxx__xx___xx_x_x_x___(headerLine, false);
            int[] columnWidths = ____x_____x__xxx__x__._xx____xx_xxx___x___xx(headerLine, false);
            for (int column = 0; column < columnCount; column++)
            {
                // If a header line has fewer cells than columnCount + 1, the extra columns are
                // skipped and no placeholder cell is written.
                if (cells.Length > column + 1)
                {
                    string cellId = "";
                    if (withIds)
                    {
                        cellId = _x_x__x__xxx_x___x______("è¬º¼\u0097\u0098ÏÛ", "Òí¬[Î/¹d hc÷O") + _x_xxxx_x______xxxxxx__x + _x_x__x__xxx_x___x______("MV\u0014à¶°", "ã£oxã\u00ADü\u00982Ü\nX") + _xx_xx__xx_x_x___xxx____ + (column + 1) + _x_x__x__xxx_x___x______("\u0097", "#SlÒ\u0004\u0081¯");
                    }
                    string cellText = cells[column + 1];
                    // The width lookup uses -1 to mean no width, and in that case no width
                    // attribute is added.
                    string widthAttribute = colors.__x___x_xx___xx_x_x_xxxx(column + 1) == -1
                        ? ""
                        : _x_x__x__xxx_x___x______("REWN)r", "AOºÙf\u0096\r") + colors.__x___x_xx___xx_x_x_xxxx(column + 1) + _x_x__x__xxx_x___x______("óòª", "");
                    string cellAttributes = ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("}GN_\\0&%9:H\u000F\u001C\u0016îúµ", "ÈdQ\u00A0ÒÄ\nMë\u00A0iC"), colors._xx_x__xx_xx_xx___x_xxx_) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("\u0097\u0094oec\"", "4\u0087(\u0011"), colors._xxxxxxxx__x__xxxxx___xx) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("ÃÇÝÒØ¶ñòè\u0090\u009FÎ\u0086\u0093hbv", "1RZÃr"), colors._____________x_x___xxx_x) + widthAttribute;
                    // If no attribute is set at all, a shorter opening is used so that no empty
                    // attribute text is written.
                    if (cellAttributes.Length > 0)
                    {
                        builder.Append(_x_x__x__xxx_x___x______("\u001CSF\u0015O73==bD", "") + cellAttributes + _x_x__x__xxx_x___x______("v", "|O\u0095òá»íû") + cellId + _x_x__x__xxx_x___x______("£", "¤ïÉ?Îµ°bk\u0089?"));
                    }
                    else
                    {
                        builder.Append(_x_x__x__xxx_x___x______("ä«\u008E", "\u0011ûtWÝ") + cellId + _x_x__x__xxx_x___x______("©", "UHÕ$ºa\u0018à"));
                    }
                    _xx___x__x___x_xxx_xx_ cellContext = null;
                    // A per-cell context exists only when a render context was given. All three of
                    // its fields come from the same helper, each fed with a different context
                    // field, the header row number, this line's widths, the column and the cell
                    // text.
                    if (renderContext != null)
                    {
                        cellContext = new _xx___x__x___x_xxx_xx_(new _xxx__x_xx_x_x_x__xx_x__()
                        {
                            _xx_x_xx__x_x_xxxx_x_x_x = _x_xxxxxx_xx___x_x____(renderContext._xx_xx___xxxxxxxxx_x___x, table._x____x__xx__xx_x_xxx__x, columnWidths, column, cellText),
                            _xx___xx_x_xxxxxxxxx___x = _x_xxxxxx_xx___x_x____(renderContext.__x_xxxxx_xxxxx__x, table._x____x__xx__xx_x_xxx__x, columnWidths, column, cellText),
                            _xxx_xx_x__xx_xx___x_x_ = _x_xxxxxx_xx___x_x____(renderContext.___xx_xx____xx__x_x____, table._x____x__xx__xx_x_xxx__x, columnWidths, column, cellText),
                        });
                    }
                    // The raw cell text is transformed first, then rendered with the same options
                    // as the table, and the result is post-processed before it is appended.
                    string cellHtml = __x_x_xx___xx___xxxxx_.__x_x_x_x____xxxx_____x_(____x_____x__xxx__x__._x_x___xxxx__x__xxxx_x_(cellText, null), withIds, cellContext, replacements, renderOptionA, renderOptionB);
                    cellHtml = ___x_xxx__xx_x___xx__x__(cellHtml);
                    builder.Append(cellHtml);
                    builder.Append(_x_x__x__xxx_x___x______("\\H\u001A\u001DB", "£\u0007Èì_"));
                }
            }
            builder.Append(_x_x__x__xxx_x___x______("¼¨úç¢", "Î\u001Fg+p_"));
            builder.Append(_x_x__x__xxx_x___x______("\u009A\u0082ÀÓ§¨´é", "\u00AD\r\u0087dÕÑ]x"));
            builder.Append(_x_x__x__xxx_x___x______("7f{OCW\u000B", "Ô\u0001RâdÌä3qóq\u0092"));
            // Offset 0 is the header written above, so body rows start at offset 1 and run through
            // the table's end field.
            for (int rowOffset = 1; rowOffset < rowCount; rowOffset++)
            {
                int row = table._x____x__xx__xx_x_xxx__x + rowOffset;
                idAttribute = "";
                if (withIds)
                {
                    idAttribute = _x_x__x__xxx_x___x______("Í\u0097\u0097byb%=", "Þ¼tÝ¥Ï\u008E[\u00125") + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("5>LH\u000E\u0018", "") + _xx_xx__x_xxx_xxxx_x___x + row + _x_x__x__xxx_x___x______("ì", "6hZÕ.\u009F»ß");
                }
                // Odd offsets open a plain row, while even offsets add the alternate row color
                // attribute. For example, offsets 1 and 3 are plain, and 2 and 4 are colored.
                if (rowOffset % 2 != 0)
                {
                    builder.Append(_x_x__x__xxx_x___x______("\u0099ØÁ", "") + idAttribute + _x_x__x__xxx_x___x______("\u001B", ""));
                }
                else
                {
                    builder.Append(_x_x__x__xxx_x___x______("Âr\u007F4hVP\\R\u0003g", "\u0010ËaÁ<\u001C")
                        + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("", "mP´\\Ö\u001Bl\r\u0081\u0006\u009Büdä"),
                        colors.__x__xx_x__x_x_xx_____x_) + _x_x__x__xxx_x___x______("F", "") + idAttribute + _x_x__x__xxx_x___x______("ö", "A\u008DÖ#öSÛõ6Ïµ"));
                }
                string rowText = __x_x___xxxxxxx_x__xxxxx(row);
                // Cells and widths are parsed again for each row, but the column count still comes
                // from the table. A short row therefore leaves its trailing columns out.
                cells = ____x_____x__xxx__x__._xxx__xx___xx_x_x_x___(rowText, false);
                columnWidths = ____x_____x__xxx__x__._xx____xx_xxx___x___xx(rowText, false);
                for (int column = 0; column < columnCount; column++)
                {
                    if (cells.Length > column + 1)
                    {
                        string cellText = cells[column + 1];

                        string cellId = "";
                        if (withIds)
                        {
                            cellId = _x_x__x__xxx_x___x______("ê²´¾\u0095\u009EÉÙ", "!KV\u0008¾V¦") + _x_xxxx_x______xxxxxx__x + _x_x__x__xxx_x___x______("\u009Dæ¤°æÀ", "\u0080aöæû¶°¡ER\u00A0wO") + _xx_xx__xx_x_x___xxx____ + (column + 1) + _x_x__x__xxx_x___x______("F", "Y²mê°Å£\u00076");
                        }
                        // The first column of a body row uses its own opening with three color
                        // attributes, while the other columns get only one.
                        if (column == 0)
                        {
                            builder.Append(_x_x__x__xxx_x___x______("\u001CSJ\u0015O73==bD", "·\u0002õp_Åë\u000F") + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("\u0008\u0010\u001B\u0014áÿûîÌÍ\u009DÔÑ©£¡à", ""), colors._xxx_x_xx_______xx_xx__) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("Y.$ $g", "ñ7\u0018øÄ\u007F4P¿"), colors._x_x__xx__x_x__x_xx____x) + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("", "\n\u001FH«ÒéP©äÅp\u001E»Ð®"), colors._xxxx__xxxxxx____x__x_x_) + _x_x__x__xxx_x___x______("\n", "?\u0098úU\u0018") + cellId + _x_x__x__xxx_x___x______("\u0002", "\u0084ÖÕ\u000B®\u00AD#\u0097"));
                        }
                        else
                        {
                            builder.Append(_x_x__x__xxx_x___x______("±àÿ\u0082ÚÄÎÒ\u00A0ññ", "Oòfäéf\u0091Ö") + ___x_xx___x___xx_Attribute(_x_x__x__xxx_x___x______("", ""), colors._xxx____xxxx__x_xx_xxxx) + _x_x__x__xxx_x___x______("Ñ", "L=½¬¤") + cellId + _x_x__x__xxx_x___x______("o", "egK9Òý"));
                        }
                        _xx___x__x___x_xxx_xx_ cellContext = null;
                        if (renderContext != null)
                        {
                            cellContext = new _xx___x__x___x_xxx_xx_(new _xxx__x_xx_x_x_x__xx_x__()
                            {
                                _xx_x_xx__x_x_xxxx_x_x_x = _x_xxxxxx_xx___x_x____(renderContext._xx_xx___xxxxxxxxx_x___x, row, columnWidths, column, cellText),
                                _xx___xx_x_xxxxxxxxx___x = _x_xxxxxx_xx___x_x____(renderContext.__x_xxxxx_xxxxx__x, row, columnWidths, column, cellText),
                                _xxx_xx_x__xx_xx___x_x_ = _x_xxxxxx_xx___x_x____(renderContext.___xx_xx____xx__x_x____, row, columnWidths, column, cellText),
                            });
                        }
                        string cellHtml = __x_x_xx___xx___xxxxx_.__x_x_x_x____xxxx_____x_(____x_____x__xxx__x__._x_x___xxxx__x__xxxx_x_(cellText, null), withIds, cellContext, replacements, renderOptionA, renderOptionB);
                        cellHtml = ___x_xxx__xx_x___xx__x__(cellHtml);
                        builder.Append(cellHtml);
                        builder.Append(_x_x__x__xxx_x___x______("\u00A0\u008CÞÕ\u0086", ".\u0080²;\u0098«)"));
                    }
                }
                builder.Append(_x_x__x__xxx_x___x______("t`\"/Z", "uö6¥[\u00166å[Þ"));
            }
            builder.Append(_x_x__x__xxx_x___x______("", ""));
            builder.Append(_x_x__x__xxx_x___x______("", "Å«ê\u0086ÔÃì"));
            // This is the alternative caption position, after the table, used when the context's
            // position field is not 0.
            if (withIds
                && renderContext != null
                && !renderContext._x_x___xxxxxxx_x_x____x
                && renderContext._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx == table._x____x__xx__xx_x_xxx__x
                && renderContext._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x != 0)
            {
                builder.Append(_x___x__x_xxx__x_x__xx_(captionNumber));
                builder.Append(__x__x_xx__x___x___xxx(captionNumber));
            }
            if (withIds)
            {
                builder.Append(_x_x__x__xxx_x___x______("úâ°²\u0094×", ""));
            }
        }
    }
}
