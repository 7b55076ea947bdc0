/*
 * Converts a text buffer's lines into a marked-up string and trims or snaps text selections, using
 * the class's line access, position movement and snapping helpers. ConvertLines is the main path:
 * it walks a line range inside a ContextScope, and for each line it runs filters and replacements,
 * wraps link-like words, and parses indent, alignment and list markers. It then emits the content
 * plus surrounding line breaks and note markers, and hands multi-line tokens to AppendToken.
 * ExpandSelection trims whitespace and punctuation from both ends of a selection and then snaps
 * the ends to word boundaries. BuildColorAttribute builds a color attribute string, or returns an
 * empty string when no color is given.
 */
namespace Ixlerio.Formatting 
{
    public partial class Hyphenator
    {
        /// <summary>
        /// Returns the original selection unchanged when it is empty, when either end is invalid,
        /// or when trimming would consume the whole range. Otherwise it builds a new reference
        /// whose anchor stays on the same side as before. Example with trimWhiteSpace and
        /// trimPunctuation both on, on the line "  foo, " selected from 0 to 7: start skips the two
        /// spaces to 2, end drops ' ' and ',' to 5, and snapping then runs on [2,5).
        /// </summary>
        public CellReference ExpandSelection(CellReference selection, bool trimWhiteSpace, bool trimPunctuation) 
        {
            if (selection.Start == selection.End) 
            {
                return selection;
            }
            bool anchorAtStart = selection.Start == selection.Anchor;
            bool hasRange = selection.SelectionStart != selection.SelectionEnd;
            TextPosition start = selection.Start;
            TextPosition end = selection.End;
            if (start == TextPosition.Invalid || end == TextPosition.Invalid) 
            {
                return selection;
            }
            // A start offset at or past the line's length (the line end) counts as trimmable, so
            // the start can move onto the next line.
            while (start < end) 
            {
                string startLine = GetLineText(start.LineIndex);
                if (start.Offset < startLine.Length && !((trimWhiteSpace && WelreLio.TextTools.CharKinds.IsSpace(startLine[start.Offset])) || (trimPunctuation && WelreLio.TextTools.CharKinds.IsPunctuation(startLine[start.Offset])))) 
                {
                    break;
                }
                start = MovePosition(start, 1, true);
            }
            if (start >= end) 
            {
                return selection;
            }
            // This mirrors the start loop but tests the character before the end position, so an
            // end at offset 0 keeps moving back onto the previous line.
            while (end > start) 
            {
                string endLine = GetLineText(end.LineIndex);
                if (end.Offset > 0 && !((trimWhiteSpace && WelreLio.TextTools.CharKinds.IsSpace(endLine[end.Offset - 1])) || (trimPunctuation && WelreLio.TextTools.CharKinds.IsPunctuation(endLine[end.Offset - 1])))) 
                {
                    break;
                }
                end = MovePosition(end, -1, true);
            }
            if (end <= start) 
            {
                return selection;
            }
            start = SnapPosition(start, SnapMode.WordStart, false, false, false, false);
            end = SnapPosition(end, SnapMode.WordEnd, false, false, false, false);
            SheetApplication result = new SheetApplication();
            result.Anchor = anchorAtStart ? start : end;
            // With no real range, the selection collapses to a caret on the side opposite the
            // anchor.
            if (hasRange) 
            {
                result.SelectionStart = start;
                result.SelectionEnd = end;
            } 
            else 
            {
                result.SelectionStart = result.SelectionEnd = anchorAtStart ? end : start;
            }
            return new CellReference(result);
        }
        
        private string BuildColorAttribute(string name, System.Nullable<SkiaSharp.SKColor> color) 
        {
            // The result is the name, a DecodeString piece, the color's hex form and a closing
            // DecodeString piece.
            if (color.HasValue) 
            {
                return name + DecodeString("#", "¼\u0098UXk") + WelreLio.TextTools.ColorFormatter.ToHex(color.Value) + DecodeString("\u0003", "Üù\tX\u0085ÀJz7\u00AD{LG\u0092");
            }
            return "";
        }
        
        /// <summary>
        /// Converts lines firstLine to lastLine inclusive and returns the joined result. A line
        /// whose filtered text is null emits nothing. The scope is disposed once the whole range is
        /// done.
        /// </summary>
        public string ConvertLines(int firstLine, int lastLine, System.Collections.Generic.Dictionary<string, string> replacements = null) 
        {
            using (Ixlerio.Sheets.ContextScope scope = new Ixlerio.Sheets.ContextScope(null, this)) 
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // This is the note number; it starts at 1 and rises once per noted line, so notes
                // are numbered in order across the whole range.
                int counter = 1;
                for (int line = firstLine; line <= lastLine; line++) 
                {
                    string text = ProcessLine(GetLineText(line), line);
                    text = ApplyFilters(text);
                    if (text != null) 
                    {
                        // A non-null token means the line opens a markup token that AppendToken
                        // writes; the loop then jumps to the token's EndLine.
                        Ixlerio.Sheets.MarkupToken token = scope.GetTokenAt(line);
                        if (token != null) 
                        {
                            builder.Append(LineBreak);
                        }
                        // Raw lines skip replacements, link wrapping and indent or marker parsing,
                        // and are emitted as they are.
                        if (!IsRawLine(line)) 
                        {
                            if (replacements != null) 
                            {
                                foreach (System.Collections.Generic.KeyValuePair<string, string> pair in replacements) 
                                {
                                    text = text.Replace(pair.Key, pair.Value);
                                }
                            }
                            bool changed = false;
                            System.Text.RegularExpressions.MatchCollection urlMatches = ColumnFormatter.UrlRegex.Matches(text);
                            System.Text.RegularExpressions.MatchCollection emailMatches = ColumnFormatter.EmailRegex.Matches(text);
                            System.Text.RegularExpressions.MatchCollection domainMatches = ColumnFormatter.DomainRegex.Matches(text);
                            // The costlier per-word pass only runs when some regex matches
                            // somewhere in the line.
                            if (urlMatches.Count > 0 || emailMatches.Count > 0 || domainMatches.Count > 0) 
                            {
                                string[] words = text.Split(' ');
                                for (int i = 0; i < words.Length; i++) 
                                {
                                    // Each word is tested with its punctuation trimmed, but the
                                    // wrapping is applied inside the untrimmed word, so
                                    // surrounding punctuation stays outside the wrapper.
                                    string word = AddressHelper.TrimPunctuation(words[i]);
                                    string source = words[i];
                                    if (ColumnFormatter.IsFullMatch(ColumnFormatter.UrlRegex, word)) 
                                    {
                                        words[i] = source.Replace(word, DecodeString("Ø", "") + word + DecodeString("Û¥", "") + word + DecodeString("Ø", ""));
                                        changed = true;
                                    }
                                    // Each check rewrites from the untrimmed source, so when one
                                    // word fully matches several patterns, the last matching
                                    // pattern decides the result.
                                    if (ColumnFormatter.IsFullMatch(ColumnFormatter.EmailRegex, word)) 
                                    {
                                        words[i] = source.Replace(word, DecodeString("S", "") + word + DecodeString("W9u~OA@Tx", "") + word + DecodeString("Ü", "Kä¤!\u00916\u0091MCHq"));
                                        changed = true;
                                    }
                                    if (ColumnFormatter.IsFullMatch(ColumnFormatter.DomainRegex, word)) 
                                    {
                                        words[i] = source.Replace(word, DecodeString("å", "") + word + DecodeString("\u001Fa$22_", "gjå\u008A.ï«V") + word + DecodeString("\u0095", "¨ÝpÅ£\u0001"));
                                        changed = true;
                                    }
                                }
                                if (changed) 
                                {
                                    text = "";
                                    // The DecodeString separator is appended after every word, the
                                    // last one included.
                                    foreach (string part in words) 
                                    {
                                        text = text + part + DecodeString("n", "\u00142f¡6C\u0089");
                                    }
                                }
                            }
                        }
                        string content = "";
                        // A token line gets its content from AppendToken instead, so content stays
                        // empty here.
                        if (token == null) 
                        {
                            content = text;
                        }
                        TextAlignment alignment = TextAlignment.Default;
                        ListItemType listType = ListItemType.None;
                        // A marker line gets an extra LineBreak before it unless the previous line
                        // is raw, and another after it unless the next line is raw.
                        bool startsWithMarker = text.StartsWith(DecodeString(".5<", "!\u008A*xcfÁ°Èm"), System.StringComparison.OrdinalIgnoreCase);
                        if (startsWithMarker && !IsRawLine(line - 1)) 
                        {
                            builder.Append(LineBreak);
                        }
                        bool wrapped = false;
                        if (!IsRawLine(line)) 
                        {
                            AddressHelper.SplitIndent(text, out content);
                            // The indent is the prefix that SplitIndent removed, found by length
                            // difference; this relies on content being a suffix of text.
                            string indent = text.Substring(0, text.Length - content.Length);
                            alignment = AddressHelper.ParseAlignment(content, out content);
                            listType = AddressHelper.ParseListType(content, out int markerLength);
                            content = content.Substring(markerLength);
                            // A heading or table row that does not start at a word start gets a
                            // separating LineBreak first.
                            if (!AtWordStart(line)) 
                            {
                                if (AddressHelper.IsHeading(content) || AddressHelper.IsTableRow(text)) 
                                {
                                    builder.Append(LineBreak);
                                }
                            }
                            if (alignment != TextAlignment.Default) 
                            {
                                // For a token line the wrapper closes after AppendToken, tracked
                                // by wrapped; for other lines it closes after the content.
                                if (token != null) 
                                {
                                    builder.Append(LineBreak + DecodeString("", "\u0018Ë\u001BéÈuQ\u0083\r") + AddressHelper.AlignmentToStyle(alignment) + DecodeString("¥ÒÅ×Î©ò©¿©É\u0088\u009D\u0097umab&\u0003\u0015", "\u0010@håçÊ\u009E") + LineBreak + LineBreak);
                                    wrapped = true;
                                } 
                                else 
                                {
                                    builder.Append(LineBreak + DecodeString("#U]UUb:$.2\0QT", "kí\u008F6") + AddressHelper.AlignmentToName(alignment) + DecodeString("\u0018FXKKk> \"\u000E\u000C]\u0007\u0011öåçóÎÆ\u0095ßÓ·¢¶¼ÛÀÐ", "\u009Bi§v\u001B7ó}\u0093") + LineBreak + LineBreak);
                                }
                            }
                            builder.Append(indent);
                            // Each character of the list marker is emitted as one DecodeString
                            // unit, keeping the marker's width.
                            for (int k = 0; k < markerLength; k++) 
                            {
                                builder.Append(DecodeString("æ", ""));
                            }
                            if (listType == ListItemType.Bullet) 
                            {
                                // This replaces the first two characters of the content and
                                // assumes at least two remain after the marker is removed.
                                content = DecodeString("OI+W#¥", "UQ!\u009A!¸Øf") + content.Substring(2);
                            } 
                            else if (listType == ListItemType.Check) 
                            {
                                content = DecodeString("km\u000F#?I", "ý(eºå¾¸vï\u008Dî\u0087ç") + content.Substring(2);
                            }
                            content = Hyphenate(content);
                        }
                        if (token == null) 
                        {
                            builder.Append(content);
                        }
                        // Trailing markup is added only to ordinary lines: not raw, not continued,
                        // not a marker line and not a block line.
                        if (!IsRawLine(line) && !IsContinuedLine(line) && !startsWithMarker && !AddressHelper.IsBlockLine(text)) 
                        {
                            if (alignment != TextAlignment.Default) 
                            {
                                builder.Append(LineBreak + LineBreak + DecodeString("ÿå¢¨¾\u0088Ó", "\u0003¤n\u00ADk\"\u0003Z÷Zm$\u0085)") + LineBreak);
                            } 
                            else 
                            {
                                // A non-empty plain line that is not at a word end and has no note
                                // gets a LineBreak if it is a table row, or a DecodeString suffix
                                // otherwise.
                                if (text.Length > 0 && !AtWordEnd(line) && !HasNote(line) && listType == 0) 
                                {
                                    if (AddressHelper.IsTableRow(text)) 
                                    {
                                        builder.Append(LineBreak);
                                    } 
                                    else 
                                    {
                                        builder.Append(DecodeString("¬õì\u009B", "3\u008FTy\u008B"));
                                    }
                                }
                                if (text.Length == 0 && AtWordEnd(line)) 
                                {
                                    builder.Append(DecodeString("_\u0008\u0003F", ",qÍ÷"));
                                }
                            }
                            if (HasNote(line)) 
                            {
                                builder.Append(DecodeString("j<D\u0005\u0013\u0014åº¬ýùÂÎØÖØë", "") + $"{counter}" + DecodeString("", "ï{Â}qù©Õ"));
                                counter++;
                            }
                        }
                        if (token != null) 
                        {
                            // AppendToken writes the token's text, using the same replacements.
                            AppendToken(builder, false, null, text, token, replacements, null, null);
                            if (wrapped) 
                            {
                                builder.Append(LineBreak + DecodeString("\u007Fe51)X", ";ce?\u00AD\u001DÃÏ\u0099\u00A0") + LineBreak + LineBreak);
                            } 
                            else 
                            {
                                builder.Append(LineBreak);
                            }
                            // After this jump the loop's increment resumes on the line after the
                            // token, and the checks below use the token's last line.
                            line = token.EndLine;
                        }
                        builder.Append(LineBreak);
                        if (startsWithMarker && !IsRawLine(line + 1)) 
                        {
                            builder.Append(LineBreak);
                        }
                    }
                }
                return builder.ToString();
            }
        }
    }
}
