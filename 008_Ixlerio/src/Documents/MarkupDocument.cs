/*
 * Converts one line of inline markup into output markup by finding each marker kind in a fixed
 * order, recording start and end substitutions as TextReplacement entries, and merging them into
 * the text with TextReplacement.PieceTogether. The same partial class also provides line-based
 * helpers: extracting text between two Positions, finding the word at a column, testing word
 * boundaries, and gathering a paragraph's lines around a given line. Most helpers read lines
 * through GetLine and bound their loops by __xxx_xx_x_x_x___xxxxxx_. Every literal inserted into
 * the output comes from Decode, so the text it produces is set by the string table and not by this
 * code.
 */
namespace Ixlerio.Documents;

using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio.Text;

public partial class MarkupDocument
{
    /// <summary>
    /// Forwards the encoded text and its key to WelreLio.EncodedStringTable.Decode; every literal
    /// in this class goes through this method.
    /// </summary>
    private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Null or whitespace-only input is returned unchanged; any other input gets one pass of marker
    /// conversion and then one pass of embedded-URL extraction.
    /// </summary>
    private string ConvertInlineMarkup(string text)
    {
        if (MarkupHelper.IsNullOrWhiteSpace(text))
        {
            return text;
        }
        text = MarkupHelper.ReplaceTabs(text, Decode("Ê\u009Fw2", ""));
        List<TextReplacement> replacements = new List<TextReplacement>();
        Marker[] markers = new Marker[] { MarkupHelper.StrongMarker, MarkupHelper.EmphasisMarker, MarkupHelper.HyperlinkMarker, MarkupHelper.CodeMarker, MarkupHelper.EmbeddedLinkMarker };
        int markerIndex = 0;
        int firstSearchStart = 0, searchStart = firstSearchStart;
        // masked is the copy that gets searched, while replacements are applied to text, so a
        // recorded index stays valid only while masked keeps the same length as text. Each masking
        // step below writes one MaskCharacter per character it covers.
        string masked = text;
        masked = this.MaskEscapedCharacters(masked); // ¬ Markdown ignores any character following a backslash, which is tedious to deal with, so let's just remove these characters explicitly
        // A marker kind is searched again and again until no more matches are found, and only then
        // does markerIndex move on, so markers earlier in the array claim their characters first.
        while (markerIndex < markers.Length)
        {
            Marker marker = markers[markerIndex];
            string start = marker.Start;
            string end = marker.End;
            int startIndex, endIndex;
            bool endFound;
            if (MarkupHelper.TryFindMarker(masked, start, end, searchStart, marker.RequiresBoundary, marker.SpansLines, marker.EndOptional, out startIndex, out endIndex, out endFound))
            {
                // With no closing marker, end becomes empty, so the end replacement is a
                // zero-length insertion at endIndex and nothing is masked there.
                if (!endFound)
                {
                    end = "";
                }
                if (ReferenceEquals(marker, MarkupHelper.HyperlinkMarker))
                {
                    replacements.Add(new TextReplacement(startIndex, start.Length, Decode("¢Ö\u0092", "")));
                    replacements.Add(new TextReplacement(endIndex, end.Length, Decode("½§ü¨", "~7Òø[Pª£/1\u0091<")));
                }
                else if (ReferenceEquals(marker, MarkupHelper.StrongMarker))
                {
                    replacements.Add(new TextReplacement(startIndex, start.Length, Decode("o)\u0014\nQ", "\u0001bóû0\u0084VÚÆ")));
                    replacements.Add(new TextReplacement(endIndex, end.Length, Decode("\u008D\u0097Ì³¯ê", ",ÌÏè\u0008\u0098+")));
                }
                else if (ReferenceEquals(marker, MarkupHelper.EmphasisMarker))
                {
                    replacements.Add(new TextReplacement(startIndex, start.Length, Decode("\u001D[ZF\u0003", "(N\u0097\u0013Hç;÷&0")));
                    replacements.Add(new TextReplacement(endIndex, end.Length, Decode("\u0095\u009FÄËµò", "")));
                }
                else if (ReferenceEquals(marker, MarkupHelper.CodeMarker))
                {
                    replacements.Add(new TextReplacement(startIndex, start.Length, Decode("\rM\u0001", "1²´\u0098µ\u009D\u000B'w¹ÞíÐÚõ\u001F\u001C¸N")));
                    replacements.Add(new TextReplacement(endIndex, end.Length, Decode("Ä/r0", "Ë1\u0091j?Þú&*\u000FÖ")));
                }
                else if (ReferenceEquals(marker, MarkupHelper.EmbeddedLinkMarker))
                {
                    int contentStart = startIndex + start.Length;
                    // The URL is searched only between the markers, so urlOffset is relative to
                    // contentStart.
                    string url = MarkupHelper.FindEmbeddedUrl(masked.Substring(contentStart, endIndex - contentStart), out int urlOffset, out int urlLength);
                    if (url != null)
                    {
                        // The URL keeps its text minus two characters from each end, with a
                        // decoded prefix added in front.
                        url = Decode("Ê", "RÎ\u00954õê:+Ã!%\t´\u00844\u008DUÙ") + url.Substring(2, url.Length - 4);
                        // Removing the URL's span and masking it in masked keeps it out of the
                        // link content and out of the later URL pass. The mask has the same length
                        // as the URL, so later indices stay aligned.
                        replacements.Add(new TextReplacement(contentStart + urlOffset, urlLength, ""));
                        string before = masked.Substring(0, contentStart + urlOffset);
                        string mask = new string(MarkupHelper.MaskCharacter[0], urlLength);
                        string after = masked.Substring(contentStart + urlOffset + urlLength);
                        masked = before + mask + after;
                    }
                    // When no URL is found, url is null, and C# string concatenation treats it as
                    // empty.
                    replacements.Add(new TextReplacement(startIndex, start.Length, Decode("H\u0008òèþ", "hA\u0089AÓÇ\u0096") + url + Decode("0", "J\u008EÎfQg\u001CV\u000C,èð\u0090")));
                    replacements.Add(new TextReplacement(endIndex, end.Length, Decode("§\u008DÚÀÖÐû", "")));
                }

                // With equal start and end strings, the search resumes after the closing index.
                // Otherwise it resumes just past the opening marker, so the same marker kind can
                // still be found inside the span.
                if (start == end)
                {
                    searchStart = endIndex + 1;

                }
                else
                {
                    searchStart = startIndex + start.Length;
                }
                // Masks only the marker characters and leaves the inner text searchable. For
                // example, a 2-character start at 3 with endIndex 10 and a 2-character end masks
                // positions 3–4 and 10–11.
                StringBuilder builder = new StringBuilder();
                builder.Append(masked.Substring(0, startIndex));
                for (int j = 0; j < start.Length; ++j)
                    builder.Append(MarkupHelper.MaskCharacter);
                int innerLength = endIndex - (startIndex + start.Length);
                builder.Append(masked.Substring(startIndex + start.Length, innerLength));
                for (int j = 0; j < end.Length; ++j)
                    builder.Append(MarkupHelper.MaskCharacter);
                builder.Append(masked.Substring(endIndex + end.Length));
                masked = builder.ToString();
            }
            else
            {
                markerIndex++;
                // Each new marker kind restarts its search at the beginning of the line.
                searchStart = firstSearchStart;
            }

        }


        // Second pass: any embedded URLs still left in the converted text are removed, and only
        // the first one found is kept in displayedUrl.
        string merged = TextReplacement.PieceTogether(text, replacements);
        string remaining = merged;
        replacements.Clear();

        string displayedUrl = null;
        while (true)
        {
            string url = MarkupHelper.FindEmbeddedUrl(remaining, out int urlStart, out int urlLength);
            if (url == null) break;
            if (displayedUrl == null)
            {
                displayedUrl = Decode("G", "o¦È\u0088³") + url.Substring(2, url.Length - 4);
            }

            replacements.Add(new TextReplacement(urlStart, urlLength, ""));
            // Masking the found URL with a same-length run lets the next FindEmbeddedUrl call skip
            // it without shifting indices recorded against merged.
            remaining = remaining.Substring(0, urlStart) + new string(MarkupHelper.MaskCharacter[0], urlLength) + remaining.Substring(urlStart + urlLength);
        }
        if (displayedUrl != null)
        {
            // The kept URL is wrapped in decoded text and inserted where GetContentStart places
            // the line's content, and a decoded suffix is appended at the very end of the line.
            int insertAt = MarkupHelper.GetContentStart(merged, out BlockType blockType, out string prefix);
            replacements.Add(new TextReplacement(insertAt, 0, Decode("\u0014\\F\\*", "²O[Êc2") + displayedUrl + Decode("À", "\u0081p\u001Bñ\u0097¤")));
            replacements.Add(new TextReplacement(merged.Length, 0, Decode("7=jPF@\u000B", "$¯ù=\u0002jÑÛ")));
        }


        return TextReplacement.PieceTogether(merged, replacements);
    }

    /// <summary>
    /// For each regex match, the characters of group 2 are replaced by the same number of 'x'
    /// characters, so escaped characters can never be matched as marker text. Group 1 is kept, and
    /// decoded literals are placed around both groups.
    /// </summary>
    private string MaskEscapedCharacters(string text)
    {
        return __xxx_xxx_x___xx_x_x_xxx.Replace(text, (match) =>
        {
            string escaped = match.Groups[2].Value;
            escaped = new string('x', escaped.Length);
            return Decode("º", "ß`?by3|\u00A0að]f&") + $"{match.Groups[1]}" + Decode("\u009Bå", "éÓ&âÌ\u00A0³a") + escaped + Decode("\n", "\u0092yÀV\u0001|ÏCÁ");
        });
    }

    private bool IsFollowedByEmptyLine(int lineIndex)
    {
        // Any lineIndex at or beyond __xxx_xx_x_x_x___xxxxxx_ minus one counts as followed by an
        // empty line, so the last line always returns true.
        if (lineIndex >= __xxx_xx_x_x_x___xxxxxx_ - 1) return true;
        return this.GetLine(lineIndex + 1).Length == 0
            ;
    }

    private bool IsPrecededByEmptyLine(int lineIndex)
    {
        // The first line always counts as preceded by an empty line.
        if (lineIndex == 0) return true;
        return this.GetLine(lineIndex - 1).Length == 0
            ;
    }

    /// <summary>
    /// Clamps instead of throwing when the range runs past the end: null gives "", a length of -1
    /// means to the end, and "abc" with start 5 gives "".
    /// </summary>
    private static string SafeSubstring(string text, int start, int length = -1)
    {
        if (text == null) return "";
        start = Math.Min(start, text.Length);
        int end;
        if (length == -1) end = text.Length;
        else
            end = Math.Min(start + length, text.Length);
        return text.Substring(start, end - start);
    }

    public string GetText(Position start, Position end,
        bool removeMarkup = false)
    {
        // If either end is Position.Invalid, the result is "".
        if (start == Position.Invalid || end == Position.Invalid) return "";
        if (start.Line == end.Line)
        {
            // ¬ On same line
            string line = SafeSubstring(this.GetLine(start.Line), start.Column, end.Column - start.Column);
            if (removeMarkup) line = this.RemoveMarkup(line);
            return line;
        }
        else
        {
            // For a multi-line range, the result is the first line from start.Column, then every
            // middle line in full, then the last line up to end.Column, with a decoded separator
            // after each line except the last. Markup is removed once from the joined result.
            string firstLine = this.GetLine(start.Line);
            firstLine = SafeSubstring(firstLine, start.Column, -1);
            string lastLine = this.GetLine(end.Line);
            lastLine = SafeSubstring(lastLine, 0, end.Column);
            StringBuilder builder = new StringBuilder();
            builder.Append(firstLine + Decode("\u0098", ""));
            for (int lineIndex = start.Line + 1; lineIndex < end.Line; lineIndex++) builder.Append(this.GetLine(lineIndex) + Decode("|", "©\u001B¶úñ\u0098°"));
            builder.Append(lastLine);
            string result = builder.ToString();
            if (removeMarkup) result = this.RemoveMarkup(result);
            return result;
        }
    }

    public string GetWordAt(Position position, out Position wordStart, out Position wordEnd)
    {
        string line = this.GetLine(position.Line);
        char[] characters = line.ToCharArray();
        bool changed = false;
        // Spans reported by the scanner and characters rejected by CharacterFilter are turned into
        // spaces, so they split words. A word is then looked for only in this modified copy of the
        // line.
        WelreLio.TextTools.CharacterScanner.Default.FindAll(line, (index, length) =>
        {
            changed = true;
            for (int i = index; i < index + length; i++) characters[i] = ' ';
            return;
        });
        for (int i = 0; i < characters.Length; i++)
            if (CharacterFilter.IsExcluded(characters[i]))
            {
                characters[i] = ' ';
                changed = true;
            }

        if (changed) line = new string(characters);
        // A column past the line's end, or on a character that is not a word character, gives ""
        // with both out positions set to position.
        if (position.Column >= line.Length || !WelreLio.TextTools.CharHelper.IsWordCharacter(line[position.Column]))
        {
            wordStart = wordEnd = position;
            return "";
        }
        // Scans outward from the column in both directions. For example, in "foo bar" at column 5,
        // if letters are the only word characters, first is 4 and last is 6, so the result is
        // "bar" spanning columns 4 to 7.
        int first = -1;
        for (int i = position.Column; i >= 0; i--)
        {
            if (!WelreLio.TextTools.CharHelper.IsWordCharacter(line[i])) break;
            first = i;
        }
        int last = -1;
        for (int i = position.Column; i < line.Length; i++)
        {
            if (!WelreLio.TextTools.CharHelper.IsWordCharacter(line[i])) break;
            last = i;
        }
        wordStart = new Position(position.Line, first);
        wordEnd = new Position(position.Line, last + 1);
        return line.Substring(first, last - first + 1);
    }

    /// <summary>
    /// True when the character before the position is whitespace or punctuation, as reported by
    /// CharHelper.GetSurroundingCharacters.
    /// </summary>
    public bool IsPrecededBySeparator(Position position)
    {
        char before;
        char after;
        WelreLio.TextTools.CharHelper.GetSurroundingCharacters(this.GetLine(position.Line), position.Column, out before, out after);
        return WelreLio.TextTools.CharHelper.IsWhiteSpace(before) || WelreLio.TextTools.CharHelper.IsPunctuation(before);
    }

    /// <summary>
    /// Inside a word means word characters on both sides; IsAtWordStart and IsAtWordEnd below each
    /// require exactly one side to be a word character.
    /// </summary>
    public bool IsInsideWord(Position position)
    {
        char before;
        char after;
        WelreLio.TextTools.CharHelper.GetSurroundingCharacters(this.GetLine(position.Line), position.Column, out before, out after);
        return WelreLio.TextTools.CharHelper.IsWordCharacter(before) && WelreLio.TextTools.CharHelper.IsWordCharacter(after);
    }

    public bool IsAtWordStart(Position position)
    {
        char before;
        char after;
        WelreLio.TextTools.CharHelper.GetSurroundingCharacters(this.GetLine(position.Line), position.Column, out before, out after);
        return !WelreLio.TextTools.CharHelper.IsWordCharacter(before) && WelreLio.TextTools.CharHelper.IsWordCharacter(after);
    }

    public bool IsAtWordEnd(Position position)
    {
        char before;
        char after;
        WelreLio.TextTools.CharHelper.GetSurroundingCharacters(this.GetLine(position.Line), position.Column, out before, out after);
        return WelreLio.TextTools.CharHelper.IsWordCharacter(before) && !WelreLio.TextTools.CharHelper.IsWordCharacter(after);
    }

    /// <summary>
    /// lastLine depends on GetParagraphLines returning consecutive lines that begin at firstLine.
    /// An empty result gives lastLine = firstLine - 1.
    /// </summary>
    private void GetParagraphRange(int lineIndex, out int firstLine, out int lastLine)
    {
        List<string> lines = this.GetParagraphLines(lineIndex, out firstLine);
        lastLine = firstLine + lines.Count - 1;
    }

    /// <summary>
    /// Placeholders are expanded only in the requested line. When __x___xxx__x______xx_xx is false,
    /// or that line is blank, only that line is returned.
    /// </summary>
    public List<string> GetParagraphLines(int lineIndex, out int firstLine)
    {
        List<string> lines = new List<string>();
        LinkedList<string> previousLines = new LinkedList<string>();
        firstLine = lineIndex;
        if (lineIndex >= __xxx_xx_x_x_x___xxxxxx_) return lines;
        string current = this.GetLine(lineIndex);
        if (this.ContainsPlaceholders(current)) current = this.ExpandPlaceholders(current, lineIndex);
        if (!this.__x___xxx__x______xx_xx || MarkupHelper.IsBlank(current)) { lines.Add(current); return lines; }
        int index = lineIndex - 1;
        bool allQuoted = true;
        // Walks back to the nearest blank line, adding a decoded suffix to each earlier line.
        // allQuoted stays true only if every one of those lines starts with the decoded prefix,
        // ignoring case.
        for (; index >= 0; index--)
        {
            string previous = this.GetLine(index);
            if (MarkupHelper.IsBlank(previous)) break;
            if (!previous.StartsWith(Decode("zAHO", "Äöx&\\\u0085ÚåÜ"), StringComparison.OrdinalIgnoreCase)) allQuoted = false;
            firstLine = index;
            previousLines.AddFirst(previous + Decode("a", "¿÷'b¨\u001Br"));
        }
        // If every earlier line has the prefix, including the case where there are none, those
        // lines are dropped and the paragraph starts at lineIndex.
        if (allQuoted) firstLine = lineIndex;
        else
        {
            lines.AddRange(previousLines);
        }
        lines.Add(current);
        // In that case, a requested line that starts with another decoded prefix ends the
        // paragraph, and no following lines are collected.
        if (allQuoted && current.StartsWith(Decode("ÃÊÑØ", ""), StringComparison.OrdinalIgnoreCase)) return lines;
        index = lineIndex + 1;
        // Following lines are added unchanged until the next blank line or the end of the
        // document.
        for (; index < __xxx_xx_x_x_x___xxxxxx_; index++)
        {
            string next = this.GetLine(index);
            if (MarkupHelper.IsBlank(next)) break;
            lines.Add(next);
        }

        return lines;
    }

    public void SplitParagraph(int lineIndex, out string line, out string before, out string after)
    {
        var lines = this.GetParagraphLines(lineIndex, out int firstLine);
        if (lines.Count == 0)
        {
            line = "";
            before = after = "";
            return;
        }

        System.Text.StringBuilder afterBuilder = new StringBuilder();
        System.Text.StringBuilder beforeBuilder = new StringBuilder();
        // Lines in the list are indexed from firstLine, so line i is lines[i - firstLine]. Each
        // line before the requested one is followed by a decoded separator, and each line after it
        // is preceded by one.
        for (int i = firstLine; i < lineIndex; i++)
        {
            beforeBuilder.Append(lines[i - firstLine] + Decode("#", "RY\u00AD©\u0080±"));
        }

        line = lines[lineIndex - firstLine];
        for (int i = lineIndex + 1; i - firstLine < lines.Count; i++)
        {
            afterBuilder.Append(Decode("ð", "·x¥ús$") + lines[i - firstLine]);
        }

        before = beforeBuilder.ToString();
        after = afterBuilder.ToString();
    }

    /// <summary>
    /// Chooses a marker set from the document's format, and strict Markdown gets its own set. Any
    /// other format returns null, which callers must handle.
    /// </summary>
    public Marker[] LineMarkers
    {
        get
        {
            MarkupFormat format = this._x__x_xx__xxx_xx___x__xx;
            if (format == MarkupFormat.Native) return MarkupHelper.NativeMarkers;
            if (format == MarkupFormat.Markdown)
            {
                if (MarkdownSettings.Strict) return MarkupHelper.StrictMarkdownMarkers;
                return MarkupHelper.MarkdownMarkers;
            }
            return null;
        }
    }

    public Marker[] ExtraMarkers => MarkupHelper.AdditionalMarkers;

    private Position DocumentStart => new Position(0, 0);

    /// <summary>
    /// An empty document ends at (0, 0), the same as DocumentStart. Otherwise the end is the last
    /// line at a column equal to that line's length.
    /// </summary>
    private Position DocumentEnd
    {
        get
        {
            if (__xxx_xx_x_x_x___xxxxxx_ == 0) return new Position(0, 0);
            return new Position(__xxx_xx_x_x_x___xxxxxx_ - 1, this.GetLine(__xxx_xx_x_x_x___xxxxxx_ - 1).Length);
        }
    }

    /// <summary>
    /// Returns BlockStyle.Default whatever blockType is given.
    /// </summary>
    private BlockStyle GetBlockStyle(BlockType blockType)
    {
        return BlockStyle.Default;
    }
}
