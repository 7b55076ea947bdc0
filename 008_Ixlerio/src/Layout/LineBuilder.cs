/*
 * Turns one document line into a VisualLine of Glyph objects for display, with caret and selection
 * glyphs placed at the matching text positions. BuildLine first derives LineInfo from the line
 * prefix through GetLineInfo. It then either emits one glyph per character for code-block lines,
 * or tokenizes the line through the organizer and turns each token into glyphs with BuildGlyphs.
 * BuildGlyphs decides how many leading characters of a token get no glyph, and collapses markers,
 * links, images, rules and line breaks into a single glyph. ApplyToken copies token formatting
 * onto each glyph, and AddCaretGlyphs runs before each character position so a caret glyph
 * precedes the character it sits before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaVia;

namespace Ixlerio.Layout;

public class LineBuilder {

    /// <summary>
    /// Supplies the current document, the tokenizer and the active caret; Document re-reads
    /// CurrentDocument on every access, so it follows whichever document the organizer currently
    /// holds.
    /// </summary>
    private readonly IIxlerioOrganizer _organizer;
    private IxlerioDocument Document => _organizer.CurrentDocument;

    private readonly string _boldMarker = MarkdownSyntax.Bold.Open;
    private readonly string _italicMarker = MarkdownSyntax.Italic.Open;
    private readonly string _strikethroughMarker = MarkdownSyntax.Strikethrough.Open;
    private readonly string _codeOpen = MarkdownSyntax.Code.Open;
    private readonly string _codeClose = MarkdownSyntax.Code.Close;
    private readonly string _mathOpen = MarkdownSyntax.InlineMath.Open;
    private readonly string _mathClose = MarkdownSyntax.InlineMath.Close;
    private readonly string _highlightMarker = MarkdownSyntax.Highlight.Open;
    private readonly string _underlineMarker = MarkdownSyntax.Underline.Open;
    private readonly string _escapeMarker = MarkdownSyntax.EscapeChar;

    internal LineBuilder(IIxlerioOrganizer organizer) {
        _organizer = organizer;
    }

    private LineInfo GetLineInfo(string line, int lineIndex)
    {
        LineInfo info = new LineInfo();
        bool isCodeBlock = Document.IsInCodeBlock(lineIndex);
        if (isCodeBlock)
        {
            info.IsCodeBlock = true;
            return info;
        }
        // isCodeBlock is always false here because the true case has already returned.
        BulletKind bulletKind = MarkdownSyntax.ParseLinePrefix(line, isCodeBlock, out TextAlignment alignment, out int indent, out int contentStart, out int listLevel, null);
        info.Indent = indent;
        info.ListLevel = listLevel;
        info.Alignment = alignment;
        string content = line.Substring(contentStart);
        if (Document.IsInMathBlock(lineIndex))
        {
            info.IsMathBlock = true;
        }else if (bulletKind == BulletKind.BulletOrdered)
        {
            info.OrderedNumber = MarkdownSyntax.ParseOrderedList(content);
        }else if (bulletKind == BulletKind.BulletTodo)
        {
            info.TodoState = TodoState.Open;
        }else if (bulletKind == BulletKind.BulletDone)
        {
            info.TodoState = TodoState.Done;
        } else if (bulletKind == BulletKind.BulletUnordered) {
            info.IsUnordered = true;
        }
        else
        {
            // A heading level is only looked for when the line has no recognised bullet.
            info.HeadingLevel =
                MarkdownSyntax.GetHeadingLevel(content);
        }

        return info;
    }

    /// <summary>
    /// Kind is always set, but with a null token (the code-block caret glyphs) all other flags stay
    /// as the constructor left them. Quote, rule, line-break, image, link and list-marker data
    /// apply only to Text glyphs, so caret and selection glyphs take the style of a token but none
    /// of these.
    /// </summary>
    private void ApplyToken(Glyph glyph, MarkdownToken token, CharKind kind, bool isHidden)
    {
        glyph.Kind = kind;
        if (token == null) {
            return;
        }
        glyph.IsBold = token.IsBold;
        glyph.IsItalic = token.IsItalic;
        glyph.IsStrikethrough = token.IsStrikethrough;
        glyph.IsUnderline = token.IsUnderline;
        glyph.IsInlineCode = token.IsInlineCode;
        glyph.IsHighlight = token.IsHighlight;
        glyph.IsSuperscript = token.IsSuperscript;
        glyph.IsSubscript = token.IsSubscript;
        glyph.IsHidden = isHidden;
        glyph.IsTag = token.IsTag;
        glyph.IsComment = token.IsComment;
        glyph.IsMath = token.IsMath;
        glyph.IsFootnote = token.IsFootnote;
        glyph.IsQuoteMarker = kind == CharKind.Text && token.IsQuoteMarker;
        glyph.IsHorizontalRule = kind == CharKind.Text && token.Text == MarkdownSyntax.HorizontalRule;
        glyph.IsLineBreak = kind == CharKind.Text && MarkdownSyntax.IsLineBreak(token.Text);
        glyph.IsImage = kind == CharKind.Text && token.IsImage;
        // Excludes images, so a token that is both link and image renders only as an image.
        glyph.IsLink = kind == CharKind.Text && token.IsLink && !token.IsImage;
        if (kind == CharKind.Text) {
            if (token.IsBulletMarker) {
                glyph.BulletText = token.Text;
            } else if (token.IsOrderedMarker)
            {
                glyph.ListMarker = new ListMarker
                    {
                        Number = token.ListNumber,
                        Label = ""
                    };
            } else if (token.IsTaskMarker) {
                // The label is the text between the first '[' and the first ']'; for example "-
                // [x]" gives "x". Ordered markers get an empty label instead.
                glyph.ListMarker = new ListMarker
                {
                    Number = token.ListNumber,
                    Label = token.Text.Substring(
                        token.Text.IndexOf('[') + (1),
                        token.Text.IndexOf(']') - (token.Text.IndexOf('[') + 1))
                };
            }
        }

        // A hidden URL is still kept on the token but is not copied to the glyph.
        if (token.HasUrl
            && !token.IsUrlHidden) {
            glyph.Url = token.Url;
        }
    }

    private VisualLine BuildLine(int lineIndex, int depth, Caret caret, bool insertMarker)
    {
        var text = Document.GetLine(lineIndex);
        
        VisualLine line = 
            new VisualLine (GetLineInfo(text, lineIndex), lineIndex);

        if (insertMarker)
        {
            text = text.Insert(caret.InsertPosition.Column, '\uF409'.ToString());
        }

        // Caret glyphs are checked before each character and once more at text.Length, so a caret
        // at the end of the line is still placed.
        if (line.Info.IsCodeBlock) {
            System.Collections.Generic.List<Glyph> glyphs = new System.Collections.Generic.List<Glyph>();
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                AddCaretGlyphs(glyphs, new TextPosition(lineIndex, i), caret, null);
                Glyph glyph = new Glyph(character, false);
                glyph.IsHidden = false;
                glyphs.Add(glyph);
            }

            AddCaretGlyphs(glyphs, new TextPosition(lineIndex, text.Length), caret, null);
            line.AddGlyphs(glyphs);
        }
        else
        {
            var blocks =
                _organizer.Tokenize(text, "", "",
                    int.MaxValue, lineIndex, 0, 0, TextAlignment.Left, true, depth);
            foreach (var block in blocks)
            {
                var tokens = block.GetTokens().ToList();
                foreach (MarkdownToken token in tokens) {
                    var glyphs = BuildGlyphs(token, caret, lineIndex, line.Info);
                    line.AddGlyphs(glyphs);
                }

                // Only after the final block, caret glyphs are added at the last token's end
                // position, because BuildGlyphs only checks positions before each character.
                // tokens.Last() needs that block to hold at least one token.
                if (ReferenceEquals(block, blocks[blocks.Count - 1])) {
                    var endGlyphs = new System.Collections.Generic.List<Glyph>();
                    var lastToken = tokens.Last();
                    AddCaretGlyphs(endGlyphs, lastToken.EndPosition, caret, lastToken);
                    if (endGlyphs.Count > 0) {
                        line.AddGlyphs(endGlyphs);
                    }
                }               
            }
        }

        // More than three glyphs flagged IsMarker abort the build; the message joins a decoded
        // text, the line index and a second decoded text.
        if (line.Glyphs.Where(glyph => glyph.IsMarker).Count() > 3) {
            throw new Exception(string.Concat(DecodeString("4\u0008÷ïüèëÏÃÓ\u009B¶¦ð¶º\u0081Ì\u009E\u0095pl0cvDB\u0013\ta+:$.\u000B\u0019R\u0016âíëöèÐ\u008AÅ×\u009F§í§²\u008C\u008E\u009C\u0092Þ`bfvC]DRZe86\"\u0015H\u0003\u001F\u0013á«óí\u0080ËÁÒÕ\u00A0«½ø³\u008F\u0083\u0091Ûm\u007F|zzT\u0017\u0014", "Õo\u008F\u00A0q©Î¦yM"), $"{line.Index}", DecodeString("\u0001", "ÎzÙ\u000CPÊ]è\u0015ëÕF\u0005£®]")));
        }

        return line;
    }

    private System.Collections.Generic.List<Glyph> BuildGlyphs(MarkdownToken token, Caret caret, int lineIndex, LineInfo info)
    {
        string text = token.Text;
        int start = token.Position.Column;
        System.Collections.Generic.List<Glyph> glyphs = new System.Collections.Generic.List<Glyph>();
        // Counts the leading characters of the token that get no glyph; -1 means none are skipped.
        int firstVisible = -1;
        // A symbol token whose text matches one of three decoded values is skipped entirely,
        // unless its parent's text equals a fourth decoded value.
        if (token.IsSymbol) {
            if (token.Parent?.Text != DecodeString("\u00A0", "\u000Cè¨_¤ª>ä\u00A0M~\u0098|¸Î")) {
                if (text == DecodeString("\u0082", "ú\u008B§zý\u0090¿NV=ÃÖô") || text == DecodeString("Ü", "\u0014\u0080þ^!\u00ADfµ¾ãK½") || text == DecodeString("Þ", "Ä\u000FMÔCÖ"))
                {
                    firstVisible = token.Text.Length;
                }
            }
        }
        // Delimiters, escape characters and heading prefixes are skipped entirely, unless marked
        // KeepVisible or forming a line break.
        if (token.IsDelimiter 
            || token.IsEscapeChar
            || token.IsHeadingPrefix
            ) {
            if (!token.KeepVisible
                && !MarkdownSyntax.IsLineBreak(token.Text)) 
            {
                firstVisible = token.Text.Length;
            }
        }

        // A list continuation loses only its leading space.
        if (IsListContinuation(token, info)) {
            firstVisible = 1;
        }
		// For numbered items the prefix length is digits + 2 + indent - column; for example,
		// number 12, indent 2 and column 0 give 2+2+2-0 = 6 skipped characters. A token at or past
		// the prefix gets a non-positive value and keeps -1.
		if (firstVisible == -1) {
            if(info.IsNumberedItem)
            {
                // markdown list
                MarkdownSyntax.ParseOrderedList(Document.GetLineText(token.Position.Line), out int listLevel, out int number, out int indent,
                    out string marker);
                int prefixLength = number.ToString().Length + 2 + indent - token.Position.Column;
                if (prefixLength > 0) {
                    firstVisible = prefixLength;
                }
            }
        }

        bool isRule = token.Text == MarkdownSyntax.HorizontalRule;

        // These kinds become one glyph carrying the whole token, preceded by caret glyphs for
        // every column it covers. Returning here means firstVisible does not apply to them.
        if (!string.IsNullOrEmpty(token.Text) && ((token.IsTaskMarker
            || token.IsBulletMarker
            || token.IsQuoteMarker) 
            || isRule 
            || token.IsLink
            || token.IsImage
            || MarkdownSyntax.IsLineBreak(token.Text))) {
            for (int i = 0; i < token.Text.Length; i++)
            {
                AddCaretGlyphs(glyphs, new TextPosition(lineIndex, start + i),
                    caret, token);
            }
            Glyph glyph = new Glyph(null, false);

            ApplyToken(glyph, token, CharKind.Text, false);
            glyphs.Add(glyph);
            return glyphs;
        }

        for (int i = 0; i < text.Length; i++) {
            MarkdownToken source = token;
            // Delimiter characters take caret style from their parent token, so a caret inside
            // markup gets the enclosing formatting.
            if (token.IsDelimiter)
            {
                if (token.Parent != null)
                {
                    source = token.Parent;
                }
            }
            AddCaretGlyphs(glyphs,
                new TextPosition(lineIndex, start + i),
                caret, source);
            // Caret glyphs are added before this skip, so a caret still appears at skipped
            // positions.
            if (i < firstVisible || text[i] == '\uF409') {
                continue;
            }

            // Glyphs built for a caret other than the organizer's active caret are created as
            // inactive.
            bool isInactive = _organizer.ActiveCaret != caret;

            Glyph glyph = new Glyph(text[i], isInactive);

            bool isHidden;
            // Nothing is hidden in math blocks, table rows or raw tokens. Otherwise a glyph is
            // hidden if it was constructed hidden, or if it is the first character of a token
            // whose parent is a "#" delimiter.
            if (!Document.IsInMathBlock(lineIndex) && !MarkdownSyntax.IsTableRow(Document.GetLineText(lineIndex)) && !token.IsRaw) {
                isHidden = glyph.IsHidden || i == 0 && token.Parent != null && token.Parent.Text == "#" && token.Parent.IsDelimiter;
            } else {
                isHidden = false;
            }

            ApplyToken(glyph, token, CharKind.Text, isHidden);
            glyphs.Add(glyph);
        }
        return glyphs;
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters, truncated to a char, so the key
    /// needs at least four characters. Each character is XORed with (seed + i*7) % 255, so applying
    /// it twice with the same key restores the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// When one position matches several carets, up to three glyphs are added in the fixed order
    /// caret, selection start, selection end. Returns whether any glyph was added.
    /// </summary>
    private bool AddCaretGlyphs(System.Collections.Generic.List<Glyph> glyphs, TextPosition position, Caret caret, MarkdownToken token)
    {
        bool added = false;
        if(position == caret.CaretPosition)
        {
            Glyph glyph = new Glyph(null, false);
            ApplyToken(glyph, token, CharKind.Caret, false);
            glyphs.Add(glyph);
            added = true;
        }
        if(position == caret.SelectionStart)
        {
            Glyph glyph = new Glyph(null, false);
            ApplyToken(glyph, token, CharKind.SelectionStart, false);
            glyphs.Add(glyph);
            added = true;
        }
        if(position == caret.SelectionEnd)
        {
            Glyph glyph = new Glyph(null, false);
            ApplyToken(glyph, token, CharKind.SelectionEnd, false);
            glyphs.Add(glyph);
            added = true;
        }

        return added;
    }

    /// <summary>
    /// True only for a token that starts with a space, on an ordered or unordered line, whose
    /// parent is a symbol with one of two decoded texts or the character U+0006.
    /// </summary>
    private bool IsListContinuation(MarkdownToken token, LineInfo info)
    {
        if (!string.IsNullOrEmpty(token.Text) && token.Text[0] == ' ')
        {
            if (info.IsOrdered || info.IsUnordered)
            {
                return token.Parent != null && token.Parent.IsSymbol && (token.Parent.Text == DecodeString("×", "\u0085\u0017°°") || token.Parent.Text == DecodeString("î", "A¼\u001D¨\tkµOV") || token.Parent.Text == "\x06");
            }
        }

        return false;
    }

}
