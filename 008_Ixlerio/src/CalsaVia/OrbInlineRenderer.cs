/*
 * Turns one document line into a RenderedLine of glyphs that carry per-character styling plus
 * selection-start, selection-end and caret marker glyphs taken from an EditorState. BuildLine
 * drives the work: it reads the line text, gets a LineFormat from ParseLineFormat, then either
 * walks code lines character by character or sends other lines through the organizer's LayoutText
 * and converts each returned TextRun with BuildRunGlyphs. ApplyRunStyle copies a run's styling
 * onto each glyph, and AddMarkers places the marker glyphs that fall at a given position.
 * DecodeString rebuilds the literal texts that several prefix and marker comparisons use.
 */
namespace CalsaVia
{
    public class OrbInlineRenderer
    {
        private readonly Ixlerio.IIxlerioOrganizer _organizer;
        readonly private string _boldMarker = MarkdownSyntax.Bold.Open;

        readonly private string _italicMarker = MarkdownSyntax.Italic.Open;
        readonly private string _strikeMarker = MarkdownSyntax.Strike.Open;

        readonly private string _linkOpen = MarkdownSyntax.Link.Open;
        readonly private string _linkClose = MarkdownSyntax.Link.Close;

        readonly private string _imageOpen = MarkdownSyntax.Image.Open;
        readonly private string _imageClose = MarkdownSyntax.Image.Close;

        readonly private string _codeMarker = MarkdownSyntax.Code.Open;
        readonly private string _highlightMarker = MarkdownSyntax.Highlight.Open;
        readonly private string _breakMarker = MarkdownSyntax.LineBreak;
        /// <summary>
        /// Read through the organizer on every access, so the renderer always works on the
        /// organizer's current document rather than holding its own copy.
        /// </summary>
        private LineDocument Document => _organizer.Document;


        internal OrbInlineRenderer(Ixlerio.IIxlerioOrganizer organizer)
        {
            _organizer = organizer;

        }

        #region Rendering

        /// <summary>
        /// Code lines return at once with only IsCode set, so indent, level, alignment and bullet
        /// or heading data stay at their defaults for them. For other lines the prefix is parsed
        /// first and only the text after prefixLength is inspected for ordered numbers or heading
        /// level.
        /// </summary>
        private LineFormat ParseLineFormat(string text, int lineIndex)
        {
            LineFormat format = new LineFormat();
            bool isCode = Document.IsCodeLine(lineIndex);

            if (isCode)
            {
                format.IsCode = true;
                return format;
            }
            LineKind kind;
            Alignment alignment;
            int indent;
            int prefixLength;
            int level;
            kind = MarkdownSyntax.ParseLinePrefix(text, isCode, out alignment, out indent, out prefixLength, out level, null);
            format.Indent = indent;
            format.Level = level;
            format.Alignment = alignment;
            string body = text.Substring(prefixLength);
            if (Document.IsQuoteLine(lineIndex))
            {
                format.IsQuote = true;
            }
            else if (kind == LineKind.BulletOrdered)
            {
                format.OrderedNumber = MarkdownSyntax.ParseOrderedNumber(body);
            }
            else if (kind == LineKind.BulletTodo)
            {
                format.TodoState = TodoState.Unchecked;
            }
            else if (kind == LineKind.BulletDone)
            {
                format.TodoState = TodoState.Checked;
            }
            else if (kind == LineKind.BulletUnordered)
            {
                format.IsBullet = true;
            }
            else
            {
                format.Heading = (HeadingLevel)MarkdownSyntax.GetHeadingLevel(body);
            }
            return format;
        }

        /// <summary>
        /// The glyph kind is always set, but a null run leaves every other style flag at its
        /// default; AddMarkers passes null for code lines, so their marker glyphs carry no run
        /// styling.
        /// </summary>
        private void ApplyRunStyle(Glyph glyph, Ixlerio.Layout.TextRun run, GlyphKind kind, bool isWordPart)
        {
            glyph.Kind = kind;
            if (run == null)
            {
                return;
            }
            glyph.IsBold = run.IsBold;
            glyph.IsItalic = run.IsItalic;
            glyph.IsStrikethrough = run.IsStrikethrough;
            glyph.IsUnderline = run.IsUnderline;
            glyph.IsCode = run.IsCode;
            glyph.IsHighlight = run.IsHighlight;
            glyph.IsSuperscript = run.IsSuperscript;
            glyph.IsSubscript = run.IsSubscript;
            glyph.IsWordPart = isWordPart;
            glyph.IsMisspelled = run.IsMisspelled;
            glyph.ForeColor = run.ForeColor;
            glyph.BackColor = run.BackColor;
            glyph.Style = run.Style;
            // Markup, rule, emoji, math and formula flags apply only to Character glyphs, so
            // marker glyphs placed inside such a run do not inherit them. A formula flag is
            // dropped when the run is also math.
            glyph.IsMarkup = kind == GlyphKind.Character && run.IsMarkup;
            glyph.IsHorizontalRule = kind == GlyphKind.Character && run.Text == MarkdownSyntax.HorizontalRule;
            glyph.IsEmoji = kind == GlyphKind.Character && MarkdownSyntax.IsEmojiToken(run.Text);
            glyph.IsMath = kind == GlyphKind.Character && run.IsMath;
            glyph.IsFormula = kind == GlyphKind.Character && run.IsFormula && !run.IsMath;
            if (kind == GlyphKind.Character)
            {
                if (run.IsImage)
                {
                    glyph.ImageSource = run.Text;
                }
                else if (run.IsAutoLink)
                {
                    glyph.Link = new LinkInfo
                    {
                        Url = run.Url,
                        Label = ""
                    };
                }
                else if (run.IsLabeledLink)
                {
                    // The label is the text between the first '[' and the first ']'; for
                    // "[abc](x)" that is IndexOf '[' = 0 and ']' = 4, giving Substring(1, 3) =
                    // "abc".
                    glyph.Link = new LinkInfo
                    {
                        Url = run.Url,
                        Label = run.Text.Substring(run.Text.IndexOf('[') + 1, run.Text.IndexOf(']') - (run.Text.IndexOf('[') + 1))
                    };
                }
            }
            // Only unresolved comments are attached; a resolved comment leaves glyph.Comment
            // unset.
            if (run.HasComment && !run.IsCommentResolved)
            {
                glyph.Comment = run.Comment;
            }
        }
        private RenderedLine BuildLine(int lineIndex, int width, EditorState state, bool insertComposition)
        {
            string text = Document.GetLineText(lineIndex);
            // The format is parsed from the stored text before the composition character is
            // inserted, so the inserted character never affects prefix parsing.
            RenderedLine line = new RenderedLine(ParseLineFormat(text, lineIndex), lineIndex);
            if (insertComposition)
            {
                // A private-use character is inserted at the composition column; BuildRunGlyphs
                // skips it when making character glyphs, but it still shifts the columns of the
                // text after it.
                text = text.Insert(state.CompositionStart.Column, '\uF409'.ToString());
            }
            if (line.Format.IsCode)
            {
                System.Collections.Generic.List<Glyph> glyphs = new System.Collections.Generic.List<Glyph>();
                // Code lines bypass layout: every character becomes a plain glyph with IsWordPart
                // cleared, and markers are checked before each column.
                for (int column = 0; column < text.Length; column++)
                {
                    char character = text[column];
                    AddMarkers(glyphs, new TextPosition(lineIndex, column), state, null);
                    Glyph glyph = new Glyph(new System.Nullable<char>(character), false);
                    glyph.IsWordPart = false;
                    glyphs.Add(glyph);
                }
                // One more check at text.Length places markers that sit after the last character.
                AddMarkers(glyphs, new TextPosition(lineIndex, text.Length), state, null);
                line.AddGlyphs(glyphs);
            }
            else
            {
                // The line is laid out at the given width, so one document line can yield several
                // layout lines, all appended to the same RenderedLine.
                Ixlerio.Layout.LayoutList<Ixlerio.Layout.LayoutLine> layoutLines = _organizer.LayoutText(text, "", "", int.MaxValue, lineIndex, 0, 0, Alignment.Left, true, width);
                foreach (Ixlerio.Layout.LayoutLine layoutLine in layoutLines)
                {
                    System.Collections.Generic.List<Ixlerio.Layout.TextRun> runs = System.Linq.Enumerable.ToList<Ixlerio.Layout.TextRun>(layoutLine.GetRuns());
                    foreach (Ixlerio.Layout.TextRun run in runs)
                    {
                        System.Collections.Generic.List<Glyph> runGlyphs = BuildRunGlyphs(run, state, lineIndex, line.Format);
                        line.AddGlyphs(runGlyphs);
                    }

                    // Only after the runs of the final layout line are markers checked at the end
                    // position of its last run, covering a caret or selection edge at end of line.
                    if (ReferenceEquals(layoutLine, layoutLines[layoutLines.Count - 1]))
                    {
                        System.Collections.Generic.List<Glyph> endGlyphs = new System.Collections.Generic.List<Glyph>();
                        Ixlerio.Layout.TextRun lastRun = System.Linq.Enumerable.Last<Ixlerio.Layout.TextRun>(runs);
                        AddMarkers(endGlyphs, lastRun.End, state, lastRun);
                        if (endGlyphs.Count > 0)
                        {
                            line.AddGlyphs(endGlyphs);
                        }
                    }
                }
            }
            // A line holding more than three caret glyphs is treated as a rendering failure, and
            // the exception message includes the line index.
            if (System.Linq.Enumerable.Count<Glyph>(System.Linq.Enumerable.Where<Glyph>(line.Glyphs, new System.Func<Glyph, bool>((Glyph candidate) =>
            {
                return candidate.IsCaret;
            }))) > 3)
            {
                throw new System.Exception(string.Concat(DecodeString("{5<*;-\u0010\u0002\u001C\u001E\u00A0óáµýÇÎ\u0091ÕÐ´¨ô¯\u008A\u0088\u009E×Í&naiQFB\u0017Q'&69\u0015\u001BO\u0002\u0012¤ê²êÉÉÉÙÙã¬¾ª²\u0087\u0099\u0080\u009Eg*e}gR\rXR,,p6*E\0\u001C\u001Dèëîú½ÈÂÜÜà©»¸¾\u0086\u0098ËØ", "{³&äÎ\u0007J\u0082"), $"{line.LineIndex}", DecodeString("'", "¿S\tìp$\u0082")));
            }
            return line;
        }
        private System.Collections.Generic.List<Glyph> BuildRunGlyphs(Ixlerio.Layout.TextRun run, EditorState state, int lineIndex, LineFormat format)
        {
            string text = run.Text;
            int startColumn = run.Start.Column;
            System.Collections.Generic.List<Glyph> glyphs = new System.Collections.Generic.List<Glyph>();
            // firstVisible is the first offset in the run that gets a character glyph; -1 keeps
            // every character, and text.Length hides the whole run while markers are still placed
            // at each hidden offset.
            int firstVisible = -1;
            if (run.IsPrefix)
            {
                // A prefix run whose text matches one of three specific strings is hidden, unless
                // the previous run's text matches another specific string.
                if (run.Previous?.Text != DecodeString("\u0002", "*¨Û¯unü±ºÈÞ"))
                {
                    if (text == DecodeString("÷", "þ\u0080mðLª1i\u0001") || text == DecodeString("\u0003", "") || text == DecodeString("t", "KÒrÎJË"))
                    {
                        firstVisible = run.Text.Length;
                    }
                }
            }
            // Syntax, escape and hidden marker runs are hidden unless revealed; emoji tokens stay
            // visible.
            if (run.IsSyntaxMarker || run.IsEscapeMarker || run.IsHiddenMarker)
            {
                if (!run.IsRevealed && !MarkdownSyntax.IsEmojiToken(run.Text))
                {
                    firstVisible = run.Text.Length;
                }
            }
            // This check runs after the ones above and overrides them, hiding only the single
            // leading space after a bullet or checklist prefix.
            if (IsPrefixSpace(run, format))
            {
                firstVisible = 1;
            }
            bool isHorizontalRule;
            // For numbered lines the width of the raw ordered prefix is hidden, less the run's
            // start column; with number 12, one space and a run starting at column 0 that gives 2
            // + 2 + 1 - 0 = 5 hidden characters. A result of zero or less leaves the run fully
            // visible.
            if (firstVisible == -1 && format.IsNumbered)
            {
                int number;
                int spaces;
                int prefixWidth;
                int indent;
                string marker;
                MarkdownSyntax.ParseOrderedPrefix(Document.GetRawLine(run.Start.Line), out indent, out number, out spaces, out marker);
                prefixWidth = number.ToString().Length + 2 + spaces - run.Start.Column;
                if (prefixWidth > 0)
                {
                    firstVisible = prefixWidth;
                }
            }
            isHorizontalRule = run.Text == MarkdownSyntax.HorizontalRule;
            if (!string.IsNullOrEmpty(run.Text))
            {
                // These runs render as one atomic glyph with no character. Markers are still
                // checked at each offset they cover, so a caret inside a link or image lands
                // before that single glyph.
                if ((run.IsLabeledLink || run.IsImage || run.IsMarkup) | isHorizontalRule || run.IsFormula || run.IsMath || MarkdownSyntax.IsEmojiToken(run.Text))
                {
                    Glyph glyph;
                    for (int offset = 0; offset < run.Text.Length; offset++)
                    {
                        AddMarkers(glyphs, new TextPosition(lineIndex, startColumn + offset), state, run);
                    }
                    glyph = new Glyph(default(System.Nullable<char>), false);
                    ApplyRunStyle(glyph, run, GlyphKind.Character, false);
                    glyphs.Add(glyph);
                    return glyphs;
                }
            }
            for (int offset = 0; offset < text.Length; offset++)
            {
                Ixlerio.Layout.TextRun markerRun = run;
                // Markers inside a syntax marker run take the styling of the run before it, so a
                // caret beside a marker looks like the text it follows.
                if (run.IsSyntaxMarker && run.Previous != null)
                {
                    markerRun = run.Previous;
                }
                AddMarkers(glyphs, new TextPosition(lineIndex, startColumn + offset), state, markerRun);
                if (offset >= firstVisible && text[offset] != '\uF409')
                {
                    // Glyphs are flagged inactive when the state being drawn is not the
                    // organizer's active state.
                    bool isInactive = _organizer.ActiveState != state;
                    Glyph glyph = new Glyph(new System.Nullable<char>(text[offset]), isInactive);
                    bool isWordPart = false;
                    // Word-part marking is turned off on quote lines, table rows and verbatim
                    // runs. Otherwise it keeps the glyph's own value, or is set for the first
                    // character after one specific syntax marker.
                    if (!Document.IsQuoteLine(lineIndex) && !(MarkdownSyntax.IsTableRow(Document.GetRawLine(lineIndex))))
                    {
                        if (!run.IsVerbatim)
                        {
                            isWordPart = glyph.IsWordPart || (offset == 0 && run.Previous != null && run.Previous.Text == DecodeString("¼", "aß>a>§\u0083·Æ\u0090éÔ") && run.Previous.IsSyntaxMarker);
                        }
                    }
                    ApplyRunStyle(glyph, run, GlyphKind.Character, isWordPart);
                    glyphs.Add(glyph);
                }
            }
            return glyphs;
        }
        /// <summary>
        /// Seeds with the sum of the key's first four characters, then XORs each character with
        /// (seed + index * 7) % 255; the remainder is taken before the XOR, so each mask stays
        /// below 255.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            int index;
            index = 0;
            while (index < chars.Length)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                index++;
            }
            return new string(chars);
        }
        /// <summary>
        /// At one position the markers are added in a fixed order, selection start, then selection
        /// end, then caret, and several can appear together. The result tells whether any were
        /// added.
        /// </summary>
        private bool AddMarkers(System.Collections.Generic.List<Glyph> glyphs, TextPosition position, EditorState state, Ixlerio.Layout.TextRun run)
        {
            bool added = false;
            if (position == state.SelectionStart)
            {
                Glyph selectionStart = new Glyph(default(System.Nullable<char>), false);
                ApplyRunStyle(selectionStart, run, GlyphKind.SelectionStart, false);
                glyphs.Add(selectionStart);
                added = true;
            }
            if (position == state.SelectionEnd)
            {
                Glyph selectionEnd = new Glyph(default(System.Nullable<char>), false);
                ApplyRunStyle(selectionEnd, run, GlyphKind.SelectionEnd, false);
                glyphs.Add(selectionEnd);
                added = true;
            }
            if (position == state.Caret)
            {
                Glyph caret = new Glyph(default(System.Nullable<char>), false);
                ApplyRunStyle(caret, run, GlyphKind.Caret, false);
                glyphs.Add(caret);
                added = true;
            }
            return added;
        }
        /// <summary>
        /// True only for a run that starts with a space on a checklist or bullet line, directly
        /// after a prefix run whose text matches one of three specific strings.
        /// </summary>
        private bool IsPrefixSpace(Ixlerio.Layout.TextRun run, LineFormat format)
        {
            if (!string.IsNullOrEmpty(run.Text) && run.Text[0] == ' ')
            {
                if (format.IsChecklist || format.IsBullet)
                {
                    return run.Previous != null && run.Previous.IsPrefix && (run.Previous.Text == DecodeString("\u0088", "CÉ\u0098üØ¶ö5%") || run.Previous.Text == DecodeString("ä", "Âpv [\u0084`¸¸o~") || run.Previous.Text == DecodeString("Ü", "\u000Fd5O\u0016gk¥"));
                }
            }
            return false;
        }

        #endregion
    }
}
