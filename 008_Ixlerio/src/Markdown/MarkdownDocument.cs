/*
 * Part of a Markdown document class that renders a table block of lines into an HTML string,
 * converts inline delimiters in a piece of text into markup, and answers text-range and
 * word-boundary questions about positions given as a line index plus a column. Inline conversion
 * never edits the text directly: it records positioned insertions, each replacing a span at an
 * offset, and applies them in one pass at the end. Searches run on a working copy whose matched
 * delimiters are overwritten character for character, so offsets found there still match the
 * original text. The table, range and word methods all read document lines through the same line
 * accessor, and the two line checks also use the line-count field.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.Markdown
{
    using System.Text.RegularExpressions;
    using Ixlerio.______x_xx____xxx_xx_x_;
    using Ixlerio._x__xx_x_x___xxx__xxxxx_;

    public partial class MarkdownDocument
    {
        /// <summary>
        /// Every string literal in this file is passed through this helper to
        /// WelreLio.EncodedStringTable.Decode together with its key, so the markup fragments
        /// appended below are produced only at run time.
        /// </summary>
        private static string _xxx_xxxx_xx_______xxxxx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private void AppendTableHtml(StringBuilder builder, bool appendLineMarkers, string headerLine, ___xx_____x__x__x___xx_ table, Dictionary<string, string> replacements = null)
        {
            // Cells are read from index 1 upward, so cell index 0 is never read; if the field
            // holds 5, columnCount is 3 and cells 1 to 3 are read.
            int columnCount = table.__xxxx_xx_x__xx_x___x_x - 2;
            int lineCount = table.___x__x__x_x_xx______xx_ - table._x_x__x____xxxx___xxx__x + 1;
            // When no format can be parsed from the header line, styles keeps its default values
            // and the attributes below are built from those.
            ____x_x___xx_x__xxxx__xx tableFormat = __xx__xx_xxxxx_x_x_x_x__._x_xxx__xx___xx_____xxxx(headerLine, out int formatStart, out int formatLength);
            _x__xx_xxx__xxxxxx_x___x styles = new _x__xx_xxx__xxxxxx_x___x();
            if (tableFormat != null)
            {
                styles._______xxxx__x_xx_x_x_x_(tableFormat);
            }
            builder.Append(_xxx_xxxx_xx_______xxxxx("Q\0\u001aàåõ·íÑÕßßüê", "") + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("(0;4\u0001\u001f\u001b\u000eìí½ôñÉÃÁ\u0080", "Õ×ÌÏÈÍ"), styles._x_x_x_x_xx_xx_xxx__xx) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("_,&>*e", "õ¾¤âKÆ\u0003/\u008b«2"), styles._x______xxx__xx_x___xx_) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("£§½²¸\u0096ÑÃ\u0089y(|yqMO", "ÇRo86)\u0002âÅQ{"), styles.___xxx_xxxxx__xxxxx__x) + _xxx_xxxx_xx_______xxxxx("\u0091\u0084", "e²í\u00AD\u001cêA¿\u009cÇ¡a¢"));
            builder.Append(_xxx_xxxx_xx_______xxxxx("×\u0086\u0091dik(", "%ý¬\u001cÛçW¸{Ó"));
            builder.Append(_xxx_xxxx_xx_______xxxxx("×\u0086\u008b?", "è,ýØ\u008d+\u001aãB¦"));
            string[] headerCells = __xx__xx_xxxxx_x_x_x_x__._x__x___xx_x__x__x____x_(headerLine, false);
            // A header line with fewer cells than columnCount produces a header row with fewer
            // cells, because missing positions are skipped.
            for (int column = 0; column < columnCount; column++)
            {
                if (headerCells.Length > column + 1)
                {
                    string cellText = headerCells[column + 1];
                    // A lookup result of -1 means no width is set for the column, and widthStyle
                    // stays empty; any other value is written between two fragments. The lookup
                    // runs twice with the same column.
                    string widthStyle = (styles.___xx_____xx__xx__xxxx__(column + 1) == -1) ? "" : (_xxx_xxxx_xx_______xxxxx("", "PBhõ") + $"{styles.___xx_____xx__xx__xxxx__(column + 1)}" + _xxx_xxxx_xx_______xxxxx("ÛÊ\u0082", "û²Á;ÂQµM´`é\u007F"));
                    string headerStyle = __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("í÷þÏÌÀÖµ©ªø¿\u008c\u0086\u009e\u008a:", "nkhM\u001cS\u0092¨!.ê"), styles.____x__x____x__xx__x__) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("ÐÕ\u00ad§½ì", "lY2»±Iü_"), styles.__xxxxxx_xx_xx___xxx__x_) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("\u00AD¹¯\u0080\u008e\u0080Ã!9\u007fn=WD^P$", "\u001Bè^m\u000Bè%°\u0003"), styles.__xxxxx__x_xx_xxxx_) + widthStyle;
                    // When all three attributes and the width are empty, a bare cell opening is
                    // written in place of one that carries a style.
                    if (headerStyle.Length > 0)
                    {
                        builder.Append(_xxx_xxxx_xx_______xxxxx("", "") + headerStyle + _xxx_xxxx_xx_______xxxxx("\u0088\u008f", "\u0083+±JÖZ,"));
                    }
                    else
                    {
                        builder.Append(_xxx_xxxx_xx_______xxxxx("\u0004K.s", "wì\u0081RN"));
                    }
                    // Header text goes through two helpers with null as the second argument,
                    // whereas body cells pass replacements; a null result is written as an empty
                    // string.
                    builder.Append(_xx_x_xxx__x___x_xxxx_x._xx_x___x_xx_xxx__x__x(__xx__xx_xxxxx_x_x_x_x__._x_xxxxx_xxxx_x_x_xx__(cellText, null), null) ?? "");
                    builder.Append(_xxx_xxxx_xx_______xxxxx("Í×to0", "Põ°ú}ì<uWéU\u009f"));
                }
            }
            builder.Append(_xxx_xxxx_xx_______xxxxx("\u0014\0BOz", "·´ü¾\u0011]I\u008e2"));
            builder.Append(_xxx_xxxx_xx_______xxxxx("\u0099\u0083ÇÒ¤©«è", ""));
            builder.Append(_xxx_xxxx_xx_______xxxxx("x?06\u0004\u001eP", "\u0002qB\u008e6±ÛhÐé\u0089×°O\u0004x2Èf3%"));
            // The loop runs lineCount - 1 times, once per body line, and skips the header line.
            for (int row = 0; row < lineCount - 1; row++)
            {
                // Even-numbered body rows get a plain row opening and odd-numbered rows get one
                // with an extra style attribute, so alternate rows can be styled apart; row 0 is
                // the first body line.
                if (row % 2 == 0)
                {
                    builder.Append(_xxx_xxxx_xx_______xxxxx("ý¼½è", "&LzÔÊ¢:zÔ//~\u008f«"));
                }
                else
                {
                    builder.Append(_xxx_xxxx_xx_______xxxxx("", ")(-Ë") + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("^\"):?-\t\u0018\u001a\u001f¯êÿûñ×\u0096", ""), styles._xxxx_xx___xx_x_xx____x_) + _xxx_xxxx_xx_______xxxxx("HO", ""));
                }
                int lineIndex = table._x_x__x____xxxx___xxx__x + row + 1;
                string[] rowCells = __xx__xx_xxxxx_x_x_x_x__._x__x___xx_x__x__x____x_(__x_x__xx_xxxxxxx__xxx(lineIndex), false);
                for (int cell = 0; cell < columnCount; cell++)
                {
                    // A row with fewer cells than columns skips the missing ones. If the last
                    // column's cell is missing, the line marker below is not written for that row.
                    if (rowCells.Length <= cell + 1)
                    {
                        continue;
                    }
                    string text = rowCells[cell + 1];
                    // Only the first column's cells carry three attributes; the other columns
                    // carry one.
                    if (cell == 0)
                    {
                        builder.Append(_xxx_xxxx_xx_______xxxxx("", "¾½\fÝÖCÂ") + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("", "Y³iRøÖ\u0083?\u001b"), styles._xx__xxxxxx_x_____x_xxx) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("æãÿõÓ\u0092", ""), styles._x_____x_xx__x_x___x_x) + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("³·\u00ad\u0082\u0088\u0086Á2zi8lIA]_", "c÷\u0085ðHsj\n\u0008\\A½Úu\u008e"), styles.___xx____x____xxx_xxx_) + _xxx_xxxx_xx_______xxxxx("\u0012\t", "÷Ç¶¹uU\u000b"));
                    }
                    else
                    {
                        builder.Append(_xxx_xxxx_xx_______xxxxx("", ")LÃ¬\u009eyH0") + __xx_xxxx__xx_x___x__xAttribute(_xxx_xxxx_xx_______xxxxx("", "øóßÆ;"), styles.___xxx_xxxxx__xxxxx__x) + _xxx_xxxx_xx_______xxxxx("\u0084\u0093", ""));
                    }
                    builder.Append(_xx_x_xxx__x___x_xxxx_x._xx_x___x_xx_xxx__x__x(__xx__xx_xxxxx_x_x_x_x__._x_xxxxx_xxxx_x_x_xx__(text, null), replacements) ?? "");
                    if (cell == columnCount - 1 && appendLineMarkers)
                    {
                        builder.Append(string.Format("{0}{1}{2}", _xxx_x_x_x__x_xx_x_xxxxx, table._x_x__x____xxxx___xxx__x + row + 1, ____x_xxx_x_x__x_xx__));
                    }
                    builder.Append(_xxx_xxxx_xx_______xxxxx("úâ\u00a0¿Ü", ""));
                }
                builder.Append(_xxx_xxxx_xx_______xxxxx("&\u000e\\]\b", "\ràéB\u000b|\u0002Th\u009f}"));
            }
            builder.Append(_xxx_xxxx_xx_______xxxxx("", "Tæõªø"));
            builder.Append(_xxx_xxxx_xx_______xxxxx("\u0014\0B\\&'7g", ""));
        }
        /// <summary>
        /// Returns text unchanged when the first check passes. Otherwise it tries each of the five
        /// markers in turn, repeating each one until no further pair is found, and turns every pair
        /// into two insertions. The insertions are applied to the adjusted text, not to the working
        /// copy. A second pass then takes out link targets and, if any were found, wraps the whole
        /// result using the first target.
        /// </summary>
        private string ConvertInlineMarkup(string text)
        {
            if (__xx__xx_xxxxx_x_x_x_x__._x__xxx_x_xx_xxxxxxx_xx(text))
            {
                return text;
            }
            text = __xx__xx_xxxxx_x_x_x_x__._x_xxxxx_xxxx_x_x_xx__(text, _xxx_xxxx_xx_______xxxxx("\u008dÚÍø", ""));
            List<___x_x____xxxx_x__xx_x> insertions = new List<___x_x____xxxx_x__xx_x>();
            _xx_____x_xxxx_____xx__x[] markers = new _xx_____x_xxxx_____xx__x[5] { __xx__xx_xxxxx_x_x_x_x__._x__________xxxx__x__x_, __xx__xx_xxxxx_x_x_x_x__._x_x_x____x__xxxx_xx_x_, __xx__xx_xxxxx_x_x_x_x__._x___xx___x_x_xxxxxx_x__, __xx__xx_xxxxx_x_x_x_x__.____x_x____x__x_x_x___xx, __xx__xx_xxxxx_x_x_x_x__._______x_____xx__x__xxxx };
            int markerIndex = 0;
            int initialPosition = 0;
            int searchPosition = initialPosition;
            string working = text;
            // Offsets found in working are later applied to text, so every edit to working below
            // replaces characters one for one rather than changing its length.
            working = MaskMatches(working);
            while (markerIndex < markers.Length)
            {
                _xx_____x_xxxx_____xx__x marker = markers[markerIndex];
                string opening = marker.__________x__x_xx_x_xxx_;
                string closing = marker._xxx______x__x_x___xxx__;
                bool markerOption = marker._x_xxxx_x_x_xx_xxx_xx_x_;
                // The search starts at searchPosition and reports where the opening and closing
                // delimiters were found. hasClosing is false when the pair has no closing
                // delimiter.
                if (__xx__xx_xxxxx_x_x_x_x__.___xx__xx___x__x___xx_x(working, opening, closing, searchPosition, markerOption, marker.__xx__x__xxx__x_x__x__x, marker._x______x_xxx___x___xxxx, out int openingIndex, out int closingIndex, out bool hasClosing))
                {
                    if (!hasClosing)
                    {
                        // With no closing delimiter, the closing insertion has zero length and the
                        // masking step adds no filler for it.
                        closing = "";
                    }
                    // Markers are compared by reference against the shared static instances, so a
                    // marker object with equal values but a different identity matches no branch.
                    // In that case no insertions are added, but the pair is still masked.
                    if (ReferenceEquals(marker, __xx__xx_xxxxx_x_x_x_x__._x___xx___x_x_xxxxxx_x__))
                    {
                        insertions.Add(new ___x_x____xxxx_x__xx_x(openingIndex, opening.Length, _xxx_xxxx_xx_______xxxxx("\u009eÚ\u008e", "æ|Äz\u009dÙ%ù2")));
                        insertions.Add(new ___x_x____xxxx_x__xx_x(closingIndex, closing.Length, _xxx_xxxx_xx_______xxxxx("ÚÂ\u0087Å", "·xNh")));
                    }
                    else if (ReferenceEquals(marker, __xx__xx_xxxxx_x_x_x_x__._x__________xxxx__x__x_))
                    {
                        insertions.Add(new ___x_x____xxxx_x__xx_x(openingIndex, opening.Length, _xxx_xxxx_xx_______xxxxx("Fòýí¨", "")));
                        insertions.Add(new ___x_x____xxxx_x__xx_x(closingIndex, closing.Length, _xxx_xxxx_xx_______xxxxx("p|)\u0014\nQ", "½ë,vA]\u0002N§")));
                    }
                    else if (ReferenceEquals(marker, __xx__xx_xxxxx_x_x_x_x__._x_x_x____x__xxxx_xx_x_))
                    {
                        insertions.Add(new ___x_x____xxxx_x__xx_x(openingIndex, opening.Length, _xxx_xxxx_xx_______xxxxx("s%(\u0014U", "l;\u008e\u0019ìåÍµù")));
                        insertions.Add(new ___x_x____xxxx_x__xx_x(closingIndex, closing.Length, _xxx_xxxx_xx_______xxxxx(")3P_A\u0006", "")));
                    }
                    else if (ReferenceEquals(marker, __xx__xx_xxxxx_x_x_x_x__.____x_x____x__x_x_x___xx))
                    {
                        insertions.Add(new ___x_x____xxxx_x__xx_x(openingIndex, opening.Length, _xxx_xxxx_xx_______xxxxx("\"P\u0012", "")));
                        insertions.Add(new ___x_x____xxxx_x__xx_x(closingIndex, closing.Length, _xxx_xxxx_xx_______xxxxx("\u008b\u0091°ò", "")));
                    }
                    else if (ReferenceEquals(marker, __xx__xx_xxxxx_x_x_x_x__._______x_____xx__x__xxxx))
                    {
                        // For the link marker, the span between the delimiters is scanned for a
                        // target. targetOffset is relative to contentStart, so it is added back to
                        // get a position in the whole string.
                        int contentStart = openingIndex + opening.Length;
                        string target = __xx__xx_xxxxx_x_x_x_x__.__xxx__x_x__xx_xxxxx__x(working.Substring(contentStart, closingIndex - contentStart), out int targetOffset, out int targetLength);
                        if (target != null)
                        {
                            // The first two and last two characters of the found target are
                            // dropped before a prefix is added; a 10-character match keeps its
                            // middle 6.
                            target = _xxx_xxxx_xx_______xxxxx("ù", ")cNþ\u0003ðkîÎ") + target.Substring(2, target.Length - 4);
                            // A zero-text insertion removes the target span from the output. The
                            // span is then overwritten with filler in working so the closing
                            // search and later passes skip it.
                            insertions.Add(new ___x_x____xxxx_x__xx_x(contentStart + targetOffset, targetLength, ""));
                            string before = working.Substring(0, contentStart + targetOffset);
                            string padding = new string(__xx__xx_xxxxx_x_x_x_x__._____x_x__x_xx_x_xx_____[0], targetLength);
                            string after = working.Substring(contentStart + targetOffset + targetLength);
                            working = before + padding + after;
                        }
                        // When no target was found, target is null and the concatenation treats it
                        // as an empty string.
                        insertions.Add(new ___x_x____xxxx_x__xx_x(openingIndex, opening.Length, _xxx_xxxx_xx_______xxxxx("~: 60", "") + target + _xxx_xxxx_xx_______xxxxx("%", "ÂVg\u009a")));
                        insertions.Add(new ___x_x____xxxx_x__xx_x(closingIndex, closing.Length, _xxx_xxxx_xx_______xxxxx("", "}Ý\\\u001e:-")));
                    }
                    // Where both delimiters are the same, the search resumes just after the start
                    // of the closing delimiter; "**a**" with closingIndex 3 resumes at 4. With
                    // different delimiters it resumes right after the opening one, so a pair
                    // nested inside the current one can still be found.
                    if (opening == closing)
                    {
                        searchPosition = closingIndex + 1;
                    }
                    else
                    {
                        searchPosition = openingIndex + opening.Length;
                    }
                    // Rebuilds working with both delimiters replaced by filler and the inner text
                    // kept, so the same pair is not matched again on the next pass through the
                    // loop.
                    StringBuilder masked = new StringBuilder();
                    masked.Append(working.Substring(0, openingIndex));
                    for (int i = 0; i < opening.Length; i++)
                    {
                        masked.Append(__xx__xx_xxxxx_x_x_x_x__._____x_x__x_xx_x_xx_____);
                    }
                    int innerLength = closingIndex - (openingIndex + opening.Length);
                    masked.Append(working.Substring(openingIndex + opening.Length, innerLength));
                    for (int i = 0; i < closing.Length; i++)
                    {
                        masked.Append(__xx__xx_xxxxx_x_x_x_x__._____x_x__x_xx_x_xx_____);
                    }
                    masked.Append(working.Substring(closingIndex + closing.Length));
                    working = masked.ToString();
                    continue;
                }
                // When no pair is found, the next marker is tried and the search restarts from the
                // beginning of the string.
                markerIndex++;
                searchPosition = initialPosition;
            }
            // All insertions collected for all markers are applied to the adjusted text in one
            // call.
            string converted = ___x_x____xxxx_x__xx_x._xx_x___xx_x_xxx___xx(text, insertions);
            string remaining = converted;
            insertions.Clear();
            string firstLink = null;
            string found;
            // Each target found in remaining is recorded for removal and then overwritten with
            // filler of the same length, so the next search moves past it and offsets still index
            // converted. Only the first target is kept, with the same trimming and prefix as in
            // the marker branch.
            while (true)
            {
                found = __xx__xx_xxxxx_x_x_x_x__.__xxx__x_x__xx_xxxxx__x(remaining, out int foundIndex, out int foundLength);
                if (found == null)
                {
                    break;
                }
                if (firstLink == null)
                {
                    firstLink = _xxx_xxxx_xx_______xxxxx("\u001e", "õ=á)2ÔnWº\u001Df") + found.Substring(2, found.Length - 4);
                }
                insertions.Add(new ___x_x____xxxx_x__xx_x(foundIndex, foundLength, ""));
                remaining = remaining.Substring(0, foundIndex) + new string(__xx__xx_xxxxx_x_x_x_x__._____x_x__x_xx_x_xx_____[0], foundLength) + remaining.Substring(foundIndex + foundLength);
            }
            // When a target exists, two zero-length insertions are added, one at the index given
            // by the prefix helper and one at the end of converted. These add text around the
            // content without replacing any of it.
            if (firstLink != null)
            {
                int insertIndex = __xx__xx_xxxxx_x_x_x_x__.___x_x_____x_xxxxxx__x_(converted, out __x__x_xxx____x___xxxx_ prefixKind, out string prefixText);
                insertions.Add(new ___x_x____xxxx_x__xx_x(insertIndex, 0, _xxx_xxxx_xx_______xxxxx("", "ì´\u0005·.¤î\u009fg9\u008d¤`r¬") + firstLink + _xxx_xxxx_xx_______xxxxx("ä", "\u008a\u00adßÂ\u008b\u00a0Åâë")));
                insertions.Add(new ___x_x____xxxx_x__xx_x(converted.Length, 0, _xxx_xxxx_xx_______xxxxx("\u0082ê¿£»\u008fÖ", "Ü¾\u0089\u0099¢É")));
            }
            return ___x_x____xxxx_x__xx_x._xx_x___xx_x_xxx___xx(converted, insertions);
        }
        /// <summary>
        /// Uses the regex field as a match evaluator. Group 1 is kept as is, group 2 is replaced by
        /// the same number of 'x' characters, and both sit between decoded fragments. The result
        /// hides what the regex matched from the marker search that follows.
        /// </summary>
        private string MaskMatches(string text)
        {
            return _x_xxx_x_xx_______x_xxxx.Replace(text, (Match match) => {
                string value = match.Groups[2].Value;
                value = new string('x', value.Length);
                return _xxx_xxxx_xx_______xxxxx("-", "9]öè¼\u001c@\u009cÇ") + $"{match.Groups[1]}" + _xxx_xxxx_xx_______xxxxx("\u0084È", "íf\u00AD×\u0091E\u0090") + value + _xxx_xxxx_xx_______xxxxx("Æ", "Zçó¹ä\"\"\u0094");
            });
        }
        /// <summary>
        /// The last line, and any line index past it, counts as having an empty next line;
        /// otherwise the next line must have length zero.
        /// </summary>
        private bool IsNextLineEmpty(int line)
        {
            if (line >= _x___xx_xxx___xxx_x__x - 1)
            {
                return true;
            }
            return __x_x__xx_xxxxxxx__xxx(line + 1).Length == 0;
        }
        private bool IsPreviousLineEmpty(int line)
        {
            if (line == 0)
            {
                return true;
            }
            return __x_x__xx_xxxxxxx__xxx(line - 1).Length == 0;
        }
        /// <summary>
        /// Returns "" for null text and clamps start and end to the text length. length -1 means
        /// "to the end". For example, ("abc", 5) gives "", and ("abcdef", 2, 10) gives "cdef".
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
        /// Returns "" if either position equals the static sentinel value. A range within one line
        /// is cut with SafeSubstring from the start column to the end column. A range over several
        /// lines joins the rest of the first line, every whole line in between and the start of the
        /// last line up to the end column, with a separator after each but the last. normalize runs
        /// on the joined result.
        /// </summary>
        public string GetText(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end, bool normalize = false)
        {
            if (start == _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_ || end == _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_)
            {
                return "";
            }
            if (start.__xxx_x_xxx_xxx_x_____xx == end.__xxx_x_xxx_xxx_x_____xx)
            {
                string text = SafeSubstring(__x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx), start.__xx____x___x___x_xx_xx, end.__xx____x___x___x_xx_xx - start.__xx____x___x___x_xx_xx);
                if (normalize)
                {
                    text = _____xxx_x_x___xxx_x_xx_(text);
                }
                return text;
            }
            string firstLine = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);
            firstLine = SafeSubstring(firstLine, start.__xx____x___x___x_xx_xx);
            string lastLine = __x_x__xx_xxxxxxx__xxx(end.__xxx_x_xxx_xxx_x_____xx);
            lastLine = SafeSubstring(lastLine, 0, end.__xx____x___x___x_xx_xx);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(firstLine + _xxx_xxxx_xx_______xxxxx("\u0099", ""));
            for (int i = start.__xxx_x_xxx_xxx_x_____xx + 1; i < end.__xxx_x_xxx_xxx_x_____xx; i++)
            {
                string value = __x_x__xx_xxxxxxx__xxx(i);
                stringBuilder.Append(value + _xxx_xxxx_xx_______xxxxx("a", "ÑËwVx\u0090wÙ"));
            }
            stringBuilder.Append(lastLine);
            string result = stringBuilder.ToString();
            if (normalize)
            {
                result = _____xxx_x_x___xxx_x_xx_(result);
            }
            return result;
        }
        /// <summary>
        /// Works on a copy of the line's characters. Spans reported by the callback, and characters
        /// passing the other test, are turned into spaces before the word is searched for. Because
        /// only single characters are replaced, columns still match the original line.
        /// </summary>
        public string GetWordAt(_xxx_________x_x____xxx_ position, out _xxx_________x_x____xxx_ wordStart, out _xxx_________x_x____xxx_ wordEnd)
        {
            string text = __x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx);
            char[] chars = text.ToCharArray();
            bool changed = false;
            WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x._x_xx____xxxxxxxxx_xx___.__x_x_xxxx_x__x___x_xx_(text, delegate(int foundStart, int foundLength)
            {
                changed = true;
                for (int index = foundStart; index < foundStart + foundLength; index++)
                {
                    chars[index] = ' ';
                }
            });
            for (int i = 0; i < chars.Length; i++)
            {
                if (_xx__x_xx_x_xx___xxx___.__x___________x_x_x_xx_(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }
            if (changed)
            {
                text = new string(chars);
            }
            // A column at or past the end of the line, or on a character that fails the test,
            // gives an empty word, and both outputs are set to position.
            if (position.__xx____x___x___x_xx_xx >= text.Length || !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(text[position.__xx____x___x___x_xx_xx]))
            {
                wordStart = (wordEnd = position);
                return "";
            }
            // The test is applied leftward from position to find the first character and rightward
            // to find the last; both ends are inclusive. On "ab cd" at column 4, first is 3 and
            // last is 4, so the result is "cd".
            int first = -1;
            for (int i = position.__xx____x___x___x_xx_xx; i >= 0; i--)
            {
                if (!WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(text[i]))
                {
                    break;
                }
                first = i;
            }
            int last = -1;
            for (int i = position.__xx____x___x___x_xx_xx; i < text.Length; i++)
            {
                if (!WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(text[i]))
                {
                    break;
                }
                last = i;
            }
            wordStart = new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, first);
            // wordEnd is exclusive, one past the last character, matching how GetText cuts a range
            // on one line.
            wordEnd = new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, last + 1);
            return text.Substring(first, last - first + 1);
        }
        /// <summary>
        /// Gets the characters before and after the position and returns true when the one before
        /// passes either of two tests; the character after is not checked.
        /// </summary>
        public bool IsAfterBoundary(_xxx_________x_x____xxx_ position)
        {
            WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.____xx__xx___x_x_x_____x(__x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx), position.__xx____x___x___x_xx_xx, out char before, out char after);
            if (!WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___xx_xx_xxxx_xxxx_xx_xx(before) && !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x._x_x______xx__x__xxxxx(before))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// True only when the characters on both sides pass the same test that GetWordAt uses to
        /// extend a word.
        /// </summary>
        public bool IsInsideWord(_xxx_________x_x____xxx_ position)
        {
            WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.____xx__xx___x_x_x_____x(__x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx), position.__xx____x___x___x_xx_xx, out char before, out char after);
            if (WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(before))
            {
                return WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(after);
            }
            return false;
        }
        /// <summary>
        /// True when the character before fails that test and the one after passes it.
        /// </summary>
        public bool IsAtWordStart(_xxx_________x_x____xxx_ position)
        {
            WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.____xx__xx___x_x_x_____x(__x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx), position.__xx____x___x___x_xx_xx, out char before, out char after);
            if (!WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(before))
            {
                return WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(after);
            }
            return false;
        }
    }
}
