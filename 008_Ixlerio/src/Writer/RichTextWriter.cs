/*
 * Reads and changes the formatting of a text selection. GetSelectionFormat reports one paragraph
 * format and one character format for a selection. For embedded notes and table ranges it hands
 * the work to a nested organizer or a scratch editor, which runs the same method on their own
 * content. ApplyFormat calls BuildFormattedText, which edits the paragraph and character objects
 * from GetParagraphs in place, renders them back to text with a new selection, and passes both to
 * ReplaceSelection. GetCodeFence supplies the backtick fence used when inline code is turned on,
 * and GetSelectedText joins paragraph text into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.Organizer;
using SkiaSharp;

namespace Ixlerio.Writer;

public partial class RichTextWriter
{
    /// <summary>
    /// Every literal string in these methods passes through this helper, with its key, before use.
    /// </summary>
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Tries five cases in order: invalid start, embedded note, table range, several paragraphs,
    /// and a single paragraph.
    /// </summary>
    public void GetSelectionFormat(TextSelection selection, out ParagraphFormat paragraphFormat, out TextChar charFormat)
    {
        // The start offset must lie between 0 and the length of its note, inclusive. Otherwise an
        // empty ParagraphFormat and a TextChar built from null and false are returned, without
        // reading any paragraphs.
        if (selection.IsInvalid | (selection.Start.Offset < 0 || selection.Start.Offset > __xxxxx_x_x_xxxx__xx_.GetLength(selection.Start.NoteId)))
        {
            paragraphFormat = new ParagraphFormat();
            charFormat = new TextChar(null, false);
            return;
        }

        List<TextParagraph> paragraphs = GetParagraphs(selection, false, false, !selection.IsMultiParagraph);
        TextSelection embeddedSelection;
        if (___xxx_x_x_xxx_xxxxxxx__.Document.IsInEmbeddedNote(selection.Start, selection.End))
        {
            // Out parameters cannot be captured by a lambda, so the nested call writes into these
            // locals. They are copied to the outputs once RunInEmbedded returns.
            ParagraphFormat embeddedParagraphFormat = new ParagraphFormat();
            TextChar embeddedCharFormat = new TextChar(null, false);
            // The callback's WriteResult is discarded; only the formats it stores in the locals
            // matter here.
            RunInEmbedded(selection, out embeddedSelection, (IIxlerioOrganizer organizer) =>
            {
                organizer.Writer.GetSelectionFormat(organizer.Selection, out embeddedParagraphFormat, out embeddedCharFormat);
                return default(WriteResult);
            }, false);
            paragraphFormat = embeddedParagraphFormat;
            charFormat = embeddedCharFormat;
            return;
        }

        if (___xxx_x_x_xxx_xxxxxxx__.IsTableSelection(selection))
        {
            // Each cell in the selected range is turned into text and the pieces are joined into
            // one string. ScratchEditor.Run loads that string so this same method can read its
            // format as an ordinary selection.
            TextTable table = new TextTable(selection.Start.NoteId, ___xxx_x_x_xxx_xxxxxxx__, ___xxx_x_x_xxx_xxxxxxx__.GetNoteInfo(selection.Start.NoteId), false);
            ___xxx_x_x_xxx_xxxxxxx__.GetTableRange(selection.Start, selection.End, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
            List<string> cells = [];
            for (int row = firstRow - 1; row < lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    string cellText = TextHelper.CellToText(table.GetCell(row, column), null);
                    cells.Add(cellText);
                }
            }

            ParagraphFormat tableParagraphFormat = new ParagraphFormat();
            TextChar tableCharFormat = new TextChar(null, false);
            // As in the embedded case, the lambda fills locals because the out parameters cannot
            // be captured directly.
            ScratchEditor.Run(string.Join(DecodeString("H", ""), cells), false, (IIxlerioOrganizer organizer) => organizer.Writer.GetSelectionFormat(organizer.Selection, out tableParagraphFormat, out tableCharFormat));
            paragraphFormat = tableParagraphFormat;
            charFormat = tableCharFormat;
            return;
        }

        if (selection.IsMultiParagraph)
        {
            // Every selected paragraph contributes its format and all of its characters, and the
            // merge helpers reduce these to one paragraph format and one character format.
            List<TextParagraph> selectedParagraphs = GetSelectedParagraphs(paragraphs, false);
            List<ParagraphFormat> paragraphFormats = [];
            List<TextChar> chars = [];
            foreach (TextParagraph paragraph in selectedParagraphs)
            {
                // When the note is found, its stored direction overwrites the paragraph's own
                // before merging, so the reported direction follows the note. This changes the
                // paragraph's format object in place.
                if (__xxxxx_x_x_xxxx__xx_.ContainsNote(paragraph.NoteId))
                {
                    NoteInfo info = ___xxx_x_x_xxx_xxxxxxx__.GetNoteInfo(paragraph.NoteId);
                    paragraph.Format.Direction = info.Direction;
                }

                paragraphFormats.Add(paragraph.Format);
                chars.AddRange(paragraph.Chars);
            }

            paragraphFormat = MergeParagraphFormats(paragraphFormats);
            charFormat = MergeCharFormats(chars);
            return;
        }

        // With a single paragraph, the first selected character stands for the character format;
        // if no character is selected, an exception is thrown.
        TextChar selectedChar = paragraphs[0].Chars.FirstOrDefault((TextChar c) => c.IsSelected) ?? throw new Exception(DecodeString("ý¤¢½µ\u0095È\u0089\u009F\u0093a,poS[@D\u001D+)8<\u0003\u0013N\u001C\u0012£ìþêòÇÙÀÞ¦é¤²¦\u0091Ì\u009F\u0093ll0`vL@V\u001A&-;\"4\n\u000CR\u001Fïõãôè×Ãßß\u009Fµ¹µ¯\u0087Ç", ""));
        if (__xxxxx_x_x_xxxx__xx_.ContainsNote(paragraphs[0].NoteId))
        {
            NoteInfo noteInfo = ___xxx_x_x_xxx_xxxxxxx__.GetNoteInfo(selection.Start.NoteId);
            paragraphs[0].Format.Direction = noteInfo.Direction;
        }

        paragraphFormat = paragraphs[0].Format;
        charFormat = selectedChar;
    }

    /// <summary>
    /// Returns the plain text of each paragraph in order; a null list gives an empty string.
    /// </summary>
    public string GetSelectedText(TextSelection selection, bool singleLine)
    {
        StringBuilder sb = new();
        List<TextParagraph> list = GetParagraphsInSelection(selection);
        if (list != null)
        {
            foreach (TextParagraph item in list)
            {
                sb.Append(item.GetText(false, false));
                // With more than one paragraph, a separator chosen by singleLine is appended after
                // each one, the last included. A lone paragraph gets no separator.
                if (list.Count > 1)
                {
                    if (singleLine)
                    {
                        sb.Append(DecodeString("\u008A", "¤d×\u009FEÖ\u0083"));
                    }
                    else
                    {
                        sb.Append(DecodeString("Û", "Öâ¬\u0095¼]\u0015Mï*Íß"));
                    }
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Any nullable argument left null leaves that property unchanged. The formatting is built as
    /// replacement text with its own selection, then written over the original selection.
    /// </summary>
    internal void ApplyFormat(TextSelection selection, InlineStyle? inlineStyle = null, BlockStyle? blockStyle = null, TextDirection? direction = null, int? indent = null, int? spacing = null, string link = null, string fontFamily = null, SKColor? foreColor = null, SKColor? backColor = null, bool? toggleState = null)
    {
        string text = BuildFormattedText(selection, out TextSelection newSelection, inlineStyle, blockStyle, direction, indent, spacing, link, fontFamily, foreColor, backColor, toggleState);
        ReplaceSelection(text, newSelection, null, null, false);
    }

    /// <summary>
    /// Mutates the TextParagraph and TextChar objects returned by GetParagraphs, then renders all
    /// of them, not only the selected ones, so unchanged paragraphs keep their text in the result.
    /// </summary>
    private string BuildFormattedText(TextSelection selection, out TextSelection newSelection, InlineStyle? inlineStyle = null, BlockStyle? blockStyle = null, TextDirection? direction = null, int? indent = null, int? spacing = null, string link = null, string fontFamily = null, SKColor? foreColor = null, SKColor? backColor = null, bool? toggleState = null)
    {
        if (__xxxxx_x_x_xxxx__xx_.IsInEmbeddedNote(selection.Start, selection.End))
        {
            // Inside an embedded note, the same method runs in the nested organizer against that
            // organizer's selection, and its text and selection come back as a WriteResult.
            return RunInEmbedded(selection, out newSelection, (IIxlerioOrganizer organizer) =>
            {
                string text = organizer.Writer.BuildFormattedText(organizer.Selection, out TextSelection innerSelection, inlineStyle, blockStyle, direction, indent, spacing, link, fontFamily, foreColor, backColor, null);
                return new WriteResult { Text = text, Selection = innerSelection };
            }, false);
        }

        List<TextParagraph> paragraphs = GetParagraphs(selection, false, false, false);
        Dictionary<InlineStyle, bool> styleStates = [];
        // Style states are computed once, before any character changes, so every affected
        // character receives the same new value instead of flipping its own. A style marked true
        // is removed; a style with no entry counts as false and is applied. For example, Bold true
        // sets IsBold false on every affected character.
        if (inlineStyle != null)
        {
            styleStates = GetInlineStyleStates(GetSelectedParagraphs(paragraphs, !selection.IsMultiParagraph), selection, toggleState);
        }

        int selectedCount = 0;
        foreach (TextParagraph paragraph in paragraphs)
        {
            // In a multi-paragraph selection, a wholly selected paragraph still has its selected
            // characters counted. Those characters are skipped for inline changes, and the
            // paragraph gets no heading, checkbox, bullet or number.
            bool skipSelected = selection.IsMultiParagraph && paragraph.IsWhollySelected;
            // Block changes reach every paragraph with a selection. They also reach following
            // paragraphs while selectedCount is 1 or 2.
            if (paragraph.HasSelection || (selectedCount > 0 && selectedCount < 3))
            {
                if (blockStyle != null)
                {
                    // Any block style first replaces the whole paragraph format, clearing earlier
                    // headings, bullets and checkboxes. Direction, indent and spacing are applied
                    // after this reset, so they survive it.
                    paragraph.Format = new ParagraphFormat();
                    if (!skipSelected && blockStyle != null)
                    {
                        switch (blockStyle)
                        {
                            case BlockStyle.H1:
                                paragraph.Format.Heading = HeadingLevel.H1;
                                break;
                            case BlockStyle.H2:
                                paragraph.Format.Heading = HeadingLevel.H2;
                                break;
                            case BlockStyle.H3:
                                paragraph.Format.Heading = HeadingLevel.H3;
                                break;
                            case BlockStyle.H4:
                                paragraph.Format.Heading = HeadingLevel.H4;
                                break;
                            case BlockStyle.H5:
                                paragraph.Format.Heading = HeadingLevel.H5;
                                break;
                            case BlockStyle.H6:
                                paragraph.Format.Heading = HeadingLevel.H6;
                                break;
                            // BulletTodoOrDone and BulletTodo both start unchecked; only
                            // BulletDone sets Checked.
                            case BlockStyle.BulletTodoOrDone:
                                paragraph.Format.Checkbox = CheckState.Unchecked;
                                break;
                            case BlockStyle.BulletTodo:
                                paragraph.Format.Checkbox = CheckState.Unchecked;
                                break;
                            case BlockStyle.BulletDone:
                                paragraph.Format.Checkbox = CheckState.Checked;
                                break;
                            case BlockStyle.BulletUnordered:
                                paragraph.Format.IsBulleted = true;
                                break;
                            case BlockStyle.BulletOrdered:
                                paragraph.Format.Number = 1;
                                break;

                            default:
                                break;
                        }
                    }

                    // Normal and Code are handled apart from the switch above, so they apply even
                    // to paragraphs whose selected characters are skipped.
                    if (blockStyle != null)
                    {
                        switch (blockStyle)
                        {
                            case BlockStyle.Normal:
                                paragraph.Format.Heading = HeadingLevel.None;
                                break;
                            case BlockStyle.Code:
                                paragraph.Format.IsCodeBlock = true;
                                break;

                            default:
                                break;
                        }
                    }
                }

                if (direction is not null)
                {
                    paragraph.Format.Direction = direction.Value;
                }

                if (indent is not null)
                {
                    paragraph.Format.Indent = indent.Value;
                }

                if (spacing is not null)
                {
                    paragraph.Format.Spacing = spacing.Value;
                }
            }

            // Only the span from the first to the last character that is not a space is visited,
            // so leading and trailing spaces are never counted or formatted. A paragraph with no
            // such character keeps only its block changes. A null Char counts as not a space.
            TextChar first = paragraph.Chars.FirstOrDefault((TextChar c) => c.Char != ' ');
            if (first is null)
            {
                continue;
            }

            TextChar last = paragraph.Chars.LastOrDefault((TextChar c) => c.Char != ' ');
            int firstIndex = paragraph.Chars.IndexOf(first);
            int lastIndex = paragraph.Chars.IndexOf(last);
            for (int i = firstIndex; i <= lastIndex; i++)
            {
                TextChar ch = paragraph.Chars[i];
                // selectedCount keeps counting across paragraphs; it is not reset per paragraph.
                if (ch.IsSelected)
                {
                    selectedCount++;
                    if (skipSelected)
                    {
                        continue;
                    }
                }

                // Once the first selected character is counted, every later character in the span
                // is changed too, selected or not, until the count reaches 3. Code-block
                // paragraphs receive no inline changes.
                if (selectedCount != 0 && !paragraph.Format.IsCodeBlock)
                {
                    if (inlineStyle != null)
                    {
                        switch (inlineStyle)
                        {
                            case InlineStyle.Bold:
                                bool isBold = styleStates.TryGetValue(InlineStyle.Bold, out bool boldValue) ? boldValue : false;
                                ch.IsBold = !isBold;
                                break;
                            case InlineStyle.Italic:
                                bool isItalic = styleStates.TryGetValue(InlineStyle.Italic, out bool italicValue) ? italicValue : false;
                                ch.IsItalic = !isItalic;
                                break;
                            case InlineStyle.Underline:
                                bool isUnderline = styleStates.TryGetValue(InlineStyle.Underline, out bool underlineValue) ? underlineValue : false;
                                ch.IsUnderline = !isUnderline;
                                break;
                            case InlineStyle.Strikethrough:
                                bool isStrikethrough = styleStates.TryGetValue(InlineStyle.Strikethrough, out bool strikethroughValue) ? strikethroughValue : false;
                                ch.IsStrikethrough = !isStrikethrough;
                                break;
                            case InlineStyle.Code:
                                // When code is off for the selection, escapes are cleared and a
                                // fence from GetCodeFence is set. When it is on, punctuation
                                // characters are marked escaped and the fence is removed.
                                bool isCode = styleStates.TryGetValue(InlineStyle.Code, out bool codeValue) ? codeValue : false;
                                if (!isCode)
                                {
                                    ch.IsEscaped = false;
                                }
                                else if (ch.Char != null && TextHelper.IsPunctuation(ch.Char.Value))
                                {
                                    ch.IsEscaped = true;
                                }

                                ch.CodeFence = isCode ? null : GetCodeFence(ch, paragraph);
                                break;
                            case InlineStyle.Superscript:
                                // Superscript and subscript exclude each other: turning one on
                                // clears the other, while turning it off leaves the other as it
                                // was. For example, with subscript set and a superscript state of
                                // false, IsSuperscript becomes true, then IsSubscript becomes
                                // false.
                                bool isSuperscript = styleStates.TryGetValue(InlineStyle.Superscript, out bool superscriptValue) ? superscriptValue : false;
                                ch.IsSuperscript = !isSuperscript;
                                ch.IsSubscript = !ch.IsSuperscript && ch.IsSubscript;
                                break;
                            case InlineStyle.Subscript:
                                bool isSubscript = styleStates.TryGetValue(InlineStyle.Subscript, out bool subscriptValue) ? subscriptValue : false;
                                ch.IsSubscript = !isSubscript;
                                ch.IsSuperscript = !ch.IsSubscript && ch.IsSuperscript;
                                break;
                            // Clear resets the style flags and the fence, but leaves escapes,
                            // link, font and colours as they were.
                            case InlineStyle.Clear:
                                ch.IsBold = false;
                                ch.IsItalic = false;
                                ch.IsUnderline = false;
                                ch.IsStrikethrough = false;
                                ch.IsSuperscript = false;
                                ch.IsSubscript = false;
                                ch.CodeFence = null;
                                break;

                            default:
                                break;
                        }
                    }

                    // An empty string clears the link or font family by storing null; null leaves
                    // them unchanged.
                    if (link != null)
                    {
                        ch.Link = link == "" ? null : link;
                    }

                    if (fontFamily != null)
                    {
                        ch.FontFamily = fontFamily == "" ? null : fontFamily;
                    }

                    if (foreColor != null)
                    {
                        ch.ForeColor = foreColor.Value;
                    }

                    if (backColor != null)
                    {
                        ch.BackColor = backColor.Value;
                    }

                    // A count of 3 ends both the character loop and the paragraph loop, so later
                    // paragraphs are left as they were.
                    if (selectedCount == 3)
                    {
                        break;
                    }
                }
            }

            if (selectedCount == 3)
            {
                break;
            }
        }

        // Rendering also yields newSelection, which ApplyFormat passes on to ReplaceSelection.
        return string.Join(DecodeString("u", "'dN¥+æ"), RenderParagraphs(paragraphs, out newSelection));
    }

    /// <summary>
    /// Picks the backtick string that wraps a character in inline code.
    /// </summary>
    private string GetCodeFence(TextChar character, TextParagraph paragraph)
    {
        List<TextChar> list = paragraph.Chars;
        int num = list.IndexOf(character);
        // A character whose predecessor already has a fence reuses that fence, so neighbouring
        // characters share one span.
        if (num > 0 && list[num - 1].CodeFence != null)
        {
            return list[num - 1].CodeFence;
        }

        int num2 = 0;
        int num3 = 0;
        int num4 = 0;
        // Scanning starts at the first selected character and tracks the longest unbroken run of
        // backticks, stopping after the third selected character.
        foreach (TextChar item in list)
        {
            if (item.IsSelected)
            {
                num2++;
            }

            if (num2 == 0)
            {
                continue;
            }

            if (item.Char == '`')
            {
                num3++;
                if (num3 > num4)
                {
                    num4 = num3;
                }
            }
            else
            {
                num3 = 0;
            }

            if (num2 == 3)
            {
                break;
            }
        }

        // The fence is one backtick longer than that run, so backticks inside the span cannot
        // close it. With no backticks the fence is "`"; a run of two gives "```".
        return new string('`', num4 + 1);
    }
}
