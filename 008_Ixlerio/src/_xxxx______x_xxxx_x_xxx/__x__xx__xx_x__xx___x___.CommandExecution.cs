/*
 * Turns selections, pasted content and images into edits on the document of
 * __x__xx__xx_x__xx___x___. GetEditorRenderableSnippet looks at the line text in front of a range
 * and picks a replacement prefix or null. The choice depends on the keyword, the IsPreviewPage
 * flag of _xx__x______xxxxxxxx__ and, for single-line ranges, on rendering in a temporary
 * organizer. ReplaceText trims a replacement to the span between the shared prefix and suffix and
 * applies it as one edit between BeginEdit and EndEdit. InsertAtCaret saves a bitmap as an
 * attachment and inserts a reference to it, while PasteText and InsertMarkdown convert text and
 * then either run parsed edit commands or insert at the caret.
 */
using Ixlerio.TextEditing;
using Ixlerio.Utilities.Markdown;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.Diagnostics;

namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public partial class __x__xx__xx_x__xx___x___ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the text that should stand in front of the range start, or null when no case
        /// applies. Both out flags are true only when the single-line render path produced text.
        /// </summary>
        internal string? GetEditorRenderableSnippet(string keyword, TextRange range, out bool isTransientPage, out bool isProbablySlightlyMalformedCommand)
        {
            // Stays null unless the temporary organizer renders a snippet; the lambda below
            // assigns it.
            string? renderableText;

            // Takes only the part of the start line before the range start, so every later
            // comparison is against the line's leading text, not the whole line.
            string renderText = Document.GetLineText(range.Start.Line).Substring(0, range.Start.Offset);

            isTransientPage = false;
            isProbablySlightlyMalformedCommand = false;
            string? sliceToInstertIcon = null;

            // Unformatted documents and code block lines get the raw leading text back unchanged,
            // with both flags false.
            if (!Document.IsFormatted || Document.IsCodeBlockLine(range.Start.Line))
                return renderText;

            //Handle a selection inside a single line: render it in a temporary organizer and
            //put the rendered part back in front of the line
            if (Document.IsWithinOneLine(range.Start, range.End))
            {
                // matchIndex is where the markdown content begins in the line, and linePrefix is
                // the leading part that is stripped before rendering.
                string markdownLine = Document.GetLineContent(range.Start, true, out int matchIndex, out string linePrefix);
                // Both offsets are moved from line coordinates into markdown-line coordinates by
                // subtracting matchIndex.
                int iconStartsAt = range.Start.Offset - matchIndex;
                int textStartMarkdownLineAt = range.End.Offset - matchIndex;

                // The suffix goes in at the later offset first, so inserting it does not shift the
                // earlier offset where the prefix goes. Replace then removes every occurrence of
                // linePrefix, not only the leading one.
                string withoutIndicator = markdownLine.Insert(textStartMarkdownLineAt, IxlerioMarkdownHelper.c_editIconSuffix).Insert(iconStartsAt, IxlerioMarkdownHelper.c_editIconPrefix).Replace(linePrefix, "");
                renderableText = null;

                // The organizer copies the preview flag so it renders the same way as this sheet,
                // and it exists only for this call.
                SheetTools.RunWithTemporaryOrganizer(withoutIndicator, true, new Action<IIxlerioOrganizer>(organizer =>
                {
                    organizer.IsPreviewPage = _xx__x______xxxxxxxx__.IsPreviewPage;
                    string? snippet = organizer.RenderSnippet(keyword, organizer.Selection, out _, out bool changed);
                    if (snippet != null)
                    {
                        // Overwrites the organizer line from column 0 up to its selection start
                        // with the rendered snippet, then reads the text from the first line start
                        // to the selection start back out.
                        organizer.ReplaceText(snippet, new TextPosition(organizer.Selection.Start.Line, 0), organizer.Selection.Start, out changed, false);
                        organizer.Document.GetLineBounds(organizer.Document.Start, true, out TextPosition lineStart, out _);
                        renderableText = organizer.Document.GetText(lineStart, organizer.Selection.Start, false);
                    }
                }));

                if (renderableText != null)
                {
                    renderableText = renderableText.Replace(DecodeString("\u0019", "Ä\u0005|ÌE¥9<ýÏ"), MarkdownLineParser.c_renderReplacement);
                    // Keeps renderText up to matchIndex and appends the rendered text.
                    // String.Remove throws ArgumentOutOfRangeException if matchIndex is greater
                    // than renderText's length.
                    sliceToInstertIcon = renderText.Remove(matchIndex);
                    sliceToInstertIcon = sliceToInstertIcon.Insert(matchIndex, renderableText);
                    isTransientPage = true;
                    isProbablySlightlyMalformedCommand = true;
                }

                // Null here means the organizer rendered nothing, and the keyword cases below are
                // not tried for single-line ranges.
                return sliceToInstertIcon;
            }

            // Preview pages handle several keywords, while other pages handle only one keyword;
            // any keyword or leading text that matches no case returns null.
            if (_xx__x______xxxxxxxx__.IsPreviewPage)
            {
                if (keyword == DecodeString(")", "\u001C£Ì|fE"))
                {
                    // The cases are escaped markdown markers, such as "\\* " or a run of one to
                    // six escaped '#', that must equal the whole leading text, including the
                    // trailing space.
                    switch (renderText)
                    {
                        case "\\* ":
                            sliceToInstertIcon = DecodeString("\u0096ã", "");
                            break;
                        case "\\- ":
                            sliceToInstertIcon = DecodeString("\u0082\u0096", "pÃ\u0005vÙÓ");
                            break;
                        case "\\+ ":
                            sliceToInstertIcon = DecodeString("\u001D\u001D", "÷®\"mç®");
                            break;
                        case "\\> ":
                            sliceToInstertIcon = DecodeString("\u0003d", "");
                            break;
                        case "\\# ":
                            sliceToInstertIcon = DecodeString("t~", "ö\u0089ljÕ\t\u008FÃo");
                            break;
                        case "\\#\\# ":
                            sliceToInstertIcon = DecodeString("öÿÃ", "Mô\u0090\u0003d:");
                            break;
                        case "\\#\\#\\# ":
                            sliceToInstertIcon = DecodeString("\u00AD¶¿\u0083", "U2è\u001E\u0081.");
                            break;
                        case "\\#\\#\\#\\# ":
                            sliceToInstertIcon = DecodeString("¨±º\u0083\u0087", "\u00905ñÓ5_¥}»¨");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            sliceToInstertIcon = DecodeString("", "");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            sliceToInstertIcon = DecodeString("U^§¨±º\u0080", "");
                            break;
                    }

                    // This check runs after the switch, so a match here can override the value the
                    // switch chose.
                    if (renderText.EndsWith(DecodeString("ë\u0090å", "¦\u000F\u009Dd")))
                    {
                        // Drops the last three characters and appends another string before the
                        // text is parsed as an ordered list item.
                        renderText = renderText.Remove(renderText.Length - 3) + DecodeString("£´", "");
                        ListType extractToken = Document.GetListType(_xx__x______xxxxxxxx__.Selection.Start, _xx__x______xxxxxxxx__.Selection.End, out _, false);
                        // The result changes only when the text parses as an ordered list item and
                        // the current selection's list type is not BulletOrdered.
                        if (MarkdownLineParser.TryParseOrderedListItem(renderText, out _, out int numChars, out _, out string slice) && extractToken != ListType.BulletOrdered)
                        {
                            // Builds the result from the parsed slice followed by the integer the
                            // parser reported and a closing string.
                            sliceToInstertIcon = string.Concat($"{slice}{numChars}", DecodeString("\u0097à", "f¹\u0006\u0093"));
                        }
                    }
                }
                else if (keyword == DecodeString("ÝÕ", "Ü\u009AÒ7\u0006A1Oð\u007F7ø("))
                {
                    // Each branch compares the leading text for exact equality against a fixed set
                    // of strings, so extra spaces or other text before the range fall through to
                    // null.
                    if (renderText == DecodeString("", "") || renderText == DecodeString("õë\u0097â\u0098", "\u008A<éø\nªNËÔ\n·\u0015/ÞÙ")
                        || renderText == DecodeString("]ØÐ²Åý", "\u0001Æù».\u001D") || renderText == DecodeString("\u0082ÏÌ¯¡^T", "v-ÐjÓy¨:")
                        || renderText == DecodeString("»µ©¡", "") || renderText == DecodeString("Ó¦YUM", ""))
                    {
                        sliceToInstertIcon = DecodeString("³\u0085", "®áEÈ\u0081¥½\u000Cr+øó");
                    }
                    else if (renderText == DecodeString("\u0084õÆ±¯\u0083_W", "ÃF×öi\u0005\u0089Î") || renderText == DecodeString("ÄÄÞñé", "\u009B¨ùZ&Õ4Î`\u008AG")
                        || renderText == DecodeString("p\u000B\u0005\u001D0.", "Ù)±\u009B"))
                    {
                        sliceToInstertIcon = DecodeString("KG", "");
                    }
                }
                else if (keyword == DecodeString("ý\u0085", "\u000CGúS=\u0006Çs±à\\2Ò\u0003("))
                {
                    if (renderText == DecodeString(")Q®§", "") || renderText == DecodeString("ÏµÝÚ", "\u000CÓ\u0017ë¦\u0095Â")
                        || renderText == DecodeString("", "") || renderText == DecodeString("A\tw\u001F\u0014", "\u0099p£oÎ ")
                        || renderText == DecodeString("D,Z\"¨", "") || renderText == DecodeString("", "C[?C$\u0089õ.ùì")
                        || renderText == DecodeString("ºÀ¨Ö_'", ":àI\u0082\u0008Êê"))
                    {
                        sliceToInstertIcon = DecodeString("âûðî", "t´\u0099\r)\u000E´SúQÙ");
                    }
                }
                else if (keyword == DecodeString("Þ\u00AD", ""))
                {
                    string suffix = DecodeString("è\u009F\u009Eí", "Çê¢_Ç+\u001A");
                    // The length guard keeps Substring from throwing when the leading text is
                    // shorter than the suffix.
                    if (renderText.Length >= suffix.Length && renderText.Substring(renderText.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        // The result wraps IxlerioMarkdownHelper.LineWrapOffTag between two
                        // strings.
                        sliceToInstertIcon = DecodeString("fm", "\u0007x°\u0012VAJzÌÉÆ") + IxlerioMarkdownHelper.LineWrapOffTag + DecodeString("?\u0006", "");
                    }
                }
            }
            else if (keyword == DecodeString("Ý", "°µ8áÁ/Þ\u0085¸N\u0089*\u000F"))
            {
                if (renderText == DecodeString("±\u0082ò\u0090ê", "n\u00AD¾ÀÄ®à") || renderText == DecodeString("\u0004F0", "¯\u0017\\<Ø£¦yÓªM")
                    || renderText == DecodeString("\u0083ñ\u0091å", "") || renderText == DecodeString("3\0|s", "")
                    || renderText == DecodeString("ÞÑ", "") || renderText == DecodeString("È´«", "\u000E!äÔ\u008D+m<Þ"))
                {
                    sliceToInstertIcon = DecodeString("¿¹", "d¹Ó\u00A0óBY");
                }
                else if (renderText == DecodeString("ñÂ²\u0088ª", "àuM8½>\\¹") || renderText == DecodeString("ZpR", "Ï{*\u008B\u0001J¯")
                    || renderText == DecodeString("\u008CèÂ\u009C", "´©ZóN\u0008\neÃp°"))
                {
                    sliceToInstertIcon = DecodeString("ÃÏ", "¤<#äHoÁ.\u0008");
                }
            }
            // Reached by every non-single-line path, and holds null when no branch assigned a
            // value.
            return sliceToInstertIcon;
        }

        /// <summary>
        /// Public entry point that never merges with the previous edit.
        /// </summary>
        public void ReplaceText(string sheetText, TextPosition start, TextPosition end, out bool changed, bool selectInserted = false)
        {
            ReplaceText(sheetText, start, end, out changed, selectInserted, false);
        }

        /// <summary>
        /// changed is set only by InsertText. When the current text already equals sheetText, the
        /// method returns before BeginEdit, so no edit is recorded.
        /// </summary>
        void ReplaceText(string sheetText, TextPosition start, TextPosition end, out bool changed, bool selectInserted, bool mergeWithPrevious)
        {
            changed = false;

            string existingFullText = Document.GetText(start, end, false);

            if (existingFullText == sheetText)
            {
                return;
            }

            int matchCount = StartMatchingCountAt(existingFullText, sheetText);
            // Only the parts after the shared prefix are compared from the end, so the prefix and
            // suffix can never overlap.
            int trailingMatchCount = EndMatchingCountAt(existingFullText.Substring(matchCount), sheetText.Substring(matchCount));

            if (matchCount > 0 || trailingMatchCount > 0)
            {
                // Example: existing "abcXdef" and new "abcYYdef" share 3 leading and 3 trailing
                // characters, so numChars = 8 - 6 = 2 and leadingChangesCount = 7 + 2 - 8 = 1. The
                // edit deletes "X" and inserts "YY" at offset 3.
                int numChars = Math.Max(0, sheetText.Length - (matchCount + trailingMatchCount));
                // Equals the existing length minus both matched counts, which is the number of old
                // characters to delete. Math.Max keeps it at zero or above.
                int leadingChangesCount = Math.Max(0, existingFullText.Length + numChars - sheetText.Length);

                sheetText = sheetText.Substring(matchCount, numChars);
                start = Document.MovePosition(start, matchCount, false);
                // end is measured from the already moved start, so the deleted span covers only
                // the differing middle.
                end = Document.MovePosition(start, leadingChangesCount, false);
            }

            // mergeWithPrevious reaches BeginEdit, so the delete and the insert below form one
            // edit that may join the one before it.
            BeginEdit(DecodeString("", "\u0017ïnéì\u008EWV\r\u0090/gÜq\u007FaêE"), mergeWithPrevious);
            bool moved;
            // Deletes first and then inserts at the same start, so the insert position is still
            // valid after the delete.
            if (start != end)
            {
                Document.DeleteText(start, end, _xxxxxxxxx__xx_x__xx__x, out moved, selectInserted);
            }
            if (sheetText.Length > 0)
            {
                Document.InsertText(start, sheetText, _xxxxxxxxx__xx_x__xx__x, out moved, out changed, selectInserted);
            }
            EndEdit(DecodeString("", ""));
        }

        /// <summary>
        /// Counts the leading characters the two strings share, capped at the shorter length.
        /// Example: "abc" and "abd" give 2, and "ab" and "abc" give 2.
        /// </summary>
        static int StartMatchingCountAt(string slice1, string slice2)
        {
            int smallestLen = Math.Min(slice1.Length, slice2.Length);
            for (int i = 0; i < smallestLen; i++)
            {
                if (slice1[i] != slice2[i])
                {
                    return i;
                }
            }
            return smallestLen;
        }

        /// <summary>
        /// Same count taken from the ends. Example: "xyz" and "ayz" give 2, and an empty string
        /// gives 0.
        /// </summary>
        static int EndMatchingCountAt(string slice1, string slice2)
        {
            int smallestLen = Math.Min(slice1.Length, slice2.Length);
            for (int i = 0; i < smallestLen; i++)
            {
                //from the end
                if (slice1[slice1.Length - 1 - i] != slice2[slice2.Length - 1 - i])
                {
                    return i;
                }
            }
            return smallestLen;
        }

        /// <summary>
        /// Does nothing on read-only sheets, in unformatted documents or on code block lines, so no
        /// file is written in those cases.
        /// </summary>
        public void InsertAtCaret(SKBitmap snapshot)
        {
            if (!_xx__x______xxxxxxxx__.IsEditable)
            {
                return;
            }

            TextPosition caret = _x__x____x__x__xxx_x___.Caret;

            if (!Document.IsFormatted || Document.IsCodeBlockLine(caret.Line))
            {
                return;
            }

            // A new Guid in the file name keeps images saved from the same note from overwriting
            // each other.
            var localGuid = Guid.NewGuid();
            string fileExtension = IxlerioSettings.ImageFileExtension;
            string fileToSave = string.Concat(new string[] { _xx__x______xxxxxxxx__.NoteName, DecodeString("\u0097", "¥A0¡B>\u0085÷gð"), $"{localGuid}", DecodeString("\u001E", ""), fileExtension });
            // The file goes into the attachment folder that the document reports for the caret
            // position.
            string outputWrittenTo = Path.Combine(Document.GetAttachmentFolder(caret), fileToSave);

            try
            {
                SheetTools.SaveImage(snapshot, outputWrittenTo, IxlerioSettings.ImageFormat, IxlerioSettings.ImageQuality);
            }
            catch (Exception ex)
            {
                // A failed save is logged with code 6837 and stops the method before anything is
                // registered or inserted.
                ___xx_x__xxx_x_xx___x___.Log(Error.Simple(string.Concat(DecodeString("rZ+%53~\u0011\u0003S\tàþê¶ÿÍßßØ°çª\u00A0®\u008A\u0084\u0096Øpf}ay\r\nt@\\#= 2\r\u0007JW", "J,ÈôX\u008E"), $"{ex}")), 6837);
                return;
            }

            // A save that returns without error but leaves no file is logged with code 6841 and
            // also stops the method.
            if (!File.Exists(outputWrittenTo))
            {
                ___xx_x__xxx_x_xx___x___.Log(Error.Simple(DecodeString("", "Ö1\u001F°6\u001B") + outputWrittenTo), 6841);
                return;
            }
            RegisterAttachment(outputWrittenTo);

            // The reference uses only the file name, not the full path, wrapped between two
            // strings.
            string insertSnippet = DecodeString("\rhgi", "ó\u001B´h\u001FÞº\u008E@") + fileToSave + DecodeString("\u0098", "Ã*nU(");

            // On a line that already has text, a leading string is added in front of the
            // reference.
            if (Document.LineHasText(caret.Line))
            {
                insertSnippet = DecodeString("&", "°¦\u008BIÀ¼¢") + insertSnippet;
            }

            InsertTextAtCaret(insertSnippet, out _, out _, false);
        }

        void RegisterAttachment(string filePath)
        {
            _xx__x______xxxxxxxx__.AddAttachment(filePath);
        }

        /// <summary>
        /// Chooses plain-text handling for unformatted documents and code block lines, based on the
        /// caret line.
        /// </summary>
        public void PasteText(string pastedText, bool isRichText)
        {
            TextPosition caret = _x__x____x__x__xxx_x___.Caret;
            bool asPlainText = !Document.IsFormatted || Document.IsCodeBlockLine(caret.Line);

            // Each regex match is replaced by its first group wrapped between two strings, before
            // markdown conversion runs.
            pastedText = _xxx_xx_x__xx_x_x__xx.Replace(pastedText, new MatchEvaluator(match =>
            {
                string value = match.Groups[1].Value;
                return DecodeString("", "") + value + DecodeString("=\u0018", "");
            }));

            string converted = MarkdownConverter.Convert(pastedText, false, false, isRichText);
            // The extra replacements below run only when the pasted text contains a given string
            // followed by IxlerioMarkdownHelper.LanguageTag.
            if (pastedText.Contains(DecodeString("\u00AD÷÷ÃÚÃ\u008A\u009C", "") + IxlerioMarkdownHelper.LanguageTag))
            {
                converted = converted.Replace(DecodeString("\u0007\u001B", ""), DecodeString("i", ""));
                // Inside each regex match one string becomes __x__x_xxx__xx____x____x, and that
                // value is turned into another string only after the two plain replacements below.
                // The order decides what those two replacements see inside the matches.
                converted = __xx_x__x____x_x_x___x__.Replace(converted, new MatchEvaluator(match =>
                {
                    return match.Value.Replace(DecodeString("ÈÃ", "?¬)\u00ADÂ¥"), __x__x_xxx__xx____x____x);
                }));
                converted = converted.Replace(DecodeString("}t", ""), DecodeString("·", "\"ÃûÛ\u0095j"));
                converted = converted.Replace(DecodeString("yD¡\u0082±¶", "èþ\u0018s&*g"), DecodeString("Aly", "Ò3oÕÈ¼"));
                converted = converted.Replace(__x__x_xxx__xx____x____x, DecodeString("èã", "aÓÄè"));
            }

            converted = _xxxx___xx_xxx__.Replace(converted, new MatchEvaluator(match =>
            {
                // The first group is URL-decoded and then read as JSON into a MathEquation, and
                // only its Expression is kept in the output.
                MathEquation equation = JsonConvert.DeserializeObject<MathEquation>(WebUtility.UrlDecode(match.Groups[1].Value));
                return DecodeString("!(", "GuKü/AD\u009CÓ\u008D") + equation.Expression + DecodeString("-4", "");
            }));

            // Indentation is adjusted only for formatted pastes, and only when the setting is on.
            if (asPlainText)
            {
                converted = ToPlainText(converted);
            }
            else if (IxlerioSettings.AdjustPastedIndentation)
            {
                converted = AdjustIndentation(converted, caret);
            }

            List<EditCommand>? commands = null;
            string textToInsert;
            if (asPlainText)
            {
                textToInsert = SheetTools.NormalizePlainText(converted, true, false);
            }
            else
            {
                textToInsert = converted;
                // Formatted text is offered to ParseCommands; plain text never is, so commands
                // stays null there.
                commands = SheetTools.ParseCommands(textToInsert);
            }

            if (commands != null)
            {
                // When commands are produced, they replace the normal insertion entirely.
                ExecuteCommands(commands);
                return;
            }

            InsertAtCaret(textToInsert, false);
        }

        public void InsertMarkdown(string markdown, bool selectInserted)
        {
            // Only the two list flags are used here; the split lines and the maximum indent are
            // discarded.
            AnalyzeLines(markdown, out bool hasListLines, out bool hasOtherLines, out _, out _);
            bool isListOnly = hasListLines && !hasOtherLines;

            List<EditCommand>? commands = null;
            // Commands are tried only on preview pages, when the selection starts at a line start
            // and the text is not made only of list lines.
            if (_xx__x______xxxxxxxx__.IsPreviewPage && !isListOnly && Document.IsAtLineStart(_xx__x______xxxxxxxx__.Selection.Start))
            {
                commands = SheetTools.ParseCommands(markdown);
            }

            if (commands != null)
            {
                ExecuteCommands(commands);
                return;
            }

            InsertAtCaret(markdown, selectInserted);
        }

        /// <summary>
        /// Splits on '\n' alone, so any '\r' stays at the end of each line. An empty input still
        /// yields one element, which is then classified like any other line.
        /// </summary>
        void AnalyzeLines(string text, out bool hasListLines, out bool hasOtherLines, out string[] lines, out int maxIndent)
        {
            hasListLines = false;
            hasOtherLines = false;
            lines = text.Split('\n', StringSplitOptions.None);
            maxIndent = 0;

            foreach (string line in lines)
            {
                // maxIndent keeps the largest indent reported for list lines and stays 0 when
                // there are none.
                if (MarkdownLineParser.IsListLine(line, out int indent))
                {
                    hasListLines = true;
                    maxIndent = Math.Max(maxIndent, indent);
                }
                else
                {
                    hasOtherLines = true;
                }
            }
        }
    }
}
