/*
 * Turns stored line text into markup and answers position queries over that text.
 * InsertMonthCalendarNode writes a table-like structure into a caller's StringBuilder: header
 * cells come from the class string, body cells from successive lines read through GetLineText, and
 * attributes from a CalendarStyle. ReplaceHighlights searches a working copy of the text once per
 * highlight target and records each marker as a Span with replacement text. It masks each match so
 * later searches skip it, then applies all spans at once through
 * Span.UpdateTextWithReplacementWords, followed by a second pass for link tags. The remaining
 * methods slice line text between two NameState positions or inspect the characters around a
 * position to find and classify words.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.Models;
using Ixlerio.Text;

namespace Ixlerio.Services
{
    public partial class DictionaryPageGenerator
    {
        /// <summary>
        /// Every literal fragment in the generated output goes through this wrapper, which passes
        /// the text and key pair to WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Header cells are rendered with no dictionary; only body cells get
        /// dictUsageExamplesAndTranslations. When calendarTitlePost is set, the last cell of each
        /// body row also gets the placeholder pair around its row number.
        /// </summary>
        private void InsertMonthCalendarNode(StringBuilder htmlBuilder, bool calendarTitlePost, string wholeCalendarNodeClass, MonthCalendarData monthCalendarData, Dictionary<string, string> dictUsageExamplesAndTranslations = null)
        {
            // Column count is lastDayOfWeek minus two, so lastDayOfWeek 9 gives 7 columns. A value
            // of 2 or less writes no cells at all.
            int numNonDayColumns = monthCalendarData.lastDayOfWeek - 2;
            // Inclusive row count: first 3 and last 7 give 5. The body loop below runs numRows - 1
            // times starting one past firstVisibleDayRow, so it covers rows 4 to 7 while the
            // header comes from wholeCalendarNodeClass.
            int numRows = monthCalendarData.lastVisibleDayRow - monthCalendarData.firstVisibleDayRow + 1;
            TableHeaderInfo headerInfo = MarkupHelper.ParseHeaderInfo(wholeCalendarNodeClass, out int headerStart, out int headerLength);
            CalendarStyle calendarStyle = new CalendarStyle();
            // The style keeps its defaults unless header info could be parsed from the class
            // string.
            if (headerInfo != null)
            {
                calendarStyle.ApplyHeaderInfo(headerInfo);
            }
            // FormatAttribute pairs each decoded attribute name with the matching style value:
            // table class, table id and cell class.
            htmlBuilder.Append(DecodeString("", "\u008CA\u0017åÒqg.") + FormatAttribute(DecodeString("\u0097\u009Dg`ukOR@Q\u0011 %=7-\\", "åñ1ì\u0010ëÆ¯"), calendarStyle.TableClass) + FormatAttribute(DecodeString("\u001B\u0010êâæ¡", "\u0094ß)Úà"), calendarStyle.TableId) + FormatAttribute(DecodeString("", "\u0006N\u0096í£äø4/Moß@\\\u009A"), calendarStyle.CellClass) + DecodeString("IL", "\u00AD¿ô\t\u008AgÜjó"));
            htmlBuilder.Append(DecodeString("\u0011@S'(4i", "êñÞq4;"));
            htmlBuilder.Append(DecodeString("Z\u0019\u0006E", "\u001B-\u0095\u0088íJq"));
            // Element 0 of the split is never read. Column i takes cell i + 1, and columns past
            // the end of the array are skipped silently, so a short header yields fewer cells
            // rather than empty ones.
            string[] headerCells = MarkupHelper.SplitCells(wholeCalendarNodeClass, false);
            for (int i = 0; i < numNonDayColumns; i++)
            {
                if (headerCells.Length > i + 1)
                {
                    string lineContent = headerCells[i + 1];
                    // A span is written only when GetColumnSpan returns something other than -1. A
                    // span of 2 becomes the decoded prefix, then "2", then the decoded suffix.
                    string colSpan = calendarStyle.GetColumnSpan(i + 1) == -1 ? "" : DecodeString("¿¦²©\u008CÑ", "") + string.Format("{0}", calendarStyle.GetColumnSpan(i + 1)) + DecodeString("Ê¹ó", "aù®°\u000Cß\u007F");
                    string cellAttributes = FormatAttribute(DecodeString("ÊÎÕÖ£¹½¬\u008E\u0083Ã\u0096\u0093hd`#", "ý¸¢OÈ\u0080ª?×Ð¨à"), calendarStyle.HeaderCellClass) + FormatAttribute(DecodeString("-:0\u000C\u0018K", ""), calendarStyle.HeaderCellId) + FormatAttribute(DecodeString("aec|zT\u0017\u0014\n21p$1\t\u0005\u0017", "Ì~´\u0003{4õ²"), calendarStyle.HeaderCellStyle) + colSpan;
                    // If class, id, style and span all produce nothing, a bare opening fragment is
                    // written instead of one carrying attributes.
                    if (cellAttributes.Length > 0)
                    {
                        htmlBuilder.Append(DecodeString("", "") + cellAttributes + DecodeString("§²", "²n(<ðü*\u0094§"));
                    }
                    else
                    {
                        htmlBuilder.Append(DecodeString("\u009BÚÝ\u0082", "¬\u009B:%g\u00056'"));
                    }
                    // Cell text is escaped before inline rendering, and a null render result
                    // becomes an empty string.
                    htmlBuilder.Append(InlineRenderer.Render(MarkupHelper.EscapeText(lineContent, null), null) ?? "");
                    htmlBuilder.Append(DecodeString("", ""));
                }
            }
            htmlBuilder.Append(DecodeString("úâ\u00A0©Ü", "7m{¦k{äF²\u009A"));
            htmlBuilder.Append(DecodeString("", "\u00ADúª\u0007'\u007F"));
            htmlBuilder.Append(DecodeString("", "y\u0089R\u0001|Q"));
            for (int k = 0; k < numRows - 1; k++)
            {
                // Even k writes a plain row opening and odd k adds AltRowClass, so row styles
                // alternate starting with a plain row.
                if (k % 2 == 0)
                {
                    htmlBuilder.Append(DecodeString("c\u0012\u001FJ", ""));
                }
                else
                {
                    htmlBuilder.Append(DecodeString("N\rò§ýáåÏÏ\u008C\u009A", "¯gÄ\u0096¦{") + FormatAttribute(DecodeString("", ""), calendarStyle.AltRowClass) + DecodeString("EP", ""));
                }
                int calendarRow3 = monthCalendarData.firstVisibleDayRow + k + 1;
                string[] textLines6 = MarkupHelper.SplitCells(GetLineText(calendarRow3), false);
                for (int n = 0; n < numNonDayColumns; n++)
                {
                    if (textLines6.Length > n + 1)
                    {
                        string lineContent2 = textLines6[n + 1];
                        // The first column uses the row-header class, id and style; every later
                        // column uses CellClass.
                        if (n == 0)
                        {
                            htmlBuilder.Append(DecodeString("§ÖÍ\u0090ÄÊ¼\u00A0¶çÃ", "ùï$\u008D0ý^") + FormatAttribute(DecodeString("", "\u001542l9},AüÓ"), calendarStyle.RowHeaderClass) + FormatAttribute(DecodeString("ÆÃßÕ³ò", ""), calendarStyle.RowHeaderId) + FormatAttribute(DecodeString("©½«\u0084\u0082\u009CÏÍts2jOKGQ", "î©hÊÅ\u0099Õ"), calendarStyle.RowHeaderStyle) + DecodeString("\u0091\u0084", ""));
                        }
                        else
                        {
                            htmlBuilder.Append(DecodeString("", "\u0082\u007F³ùÎn\u000BµW") + FormatAttribute(DecodeString("Ý©¿°¾\u0090ÓÐÆ\u008E~-gtN@T", "uRýùi·Ô÷¼×\u0018-S"), calendarStyle.CellClass) + DecodeString("×Â", "ó\u001EU\u008E£Í-"));
                        }
                        htmlBuilder.Append(InlineRenderer.Render(MarkupHelper.EscapeText(lineContent2, null), dictUsageExamplesAndTranslations) ?? "");
                        // Reached only when the row actually has a cell for the last column. Row 5
                        // appends MonthNamePlaceholderLeft, then "5", then
                        // MonthNamePlaceholderRight.
                        if (n == numNonDayColumns - 1 && calendarTitlePost)
                        {
                            htmlBuilder.Append(string.Format("{0}{1}{2}", MonthNamePlaceholderLeft, calendarRow3, MonthNamePlaceholderRight));
                        }
                        htmlBuilder.Append(DecodeString("\u008D\u0097Ë¢ó", "\u0014ü¨÷2\u0016"));
                    }
                }
                htmlBuilder.Append(DecodeString("Bªøá¤", "\\Àwé~´"));
            }
            htmlBuilder.Append(DecodeString("", ""));
            htmlBuilder.Append(DecodeString("\u000E\u00164&,99]", "·zö\t"));
        }

        /// <summary>
        /// Text without highlights is returned as given and is not escaped. All other text is
        /// escaped first, so every span index refers to the escaped string.
        /// </summary>
        private string ReplaceHighlights(string origText)
        {
            if (MarkupHelper.HasNoHighlights(origText))
            {
                return origText;
            }
            origText = MarkupHelper.EscapeText(origText, DecodeString("®ûÒ\u0099", "àK³²5R\u0013"));
            List<Span> usedSpans = new List<Span>();
            // Each target is searched until it stops matching before the next one starts. Markers
            // claimed by an earlier target are masked before later targets search.
            TargetChars[] targetCharsList = new TargetChars[]
            {
            MarkupHelper.BoldWholeWordTarget,
            MarkupHelper.BoldWordTarget,
            MarkupHelper.RedWordTarget,
            MarkupHelper.LightGrayWordTarget,
            MarkupHelper.LinkTarget
            };
            // currInd selects the current target. startInd is where the next search begins and
            // returns to firstInd whenever the target changes.
            int currInd = 0;
            int firstInd = 0;
            int startInd = firstInd;
            string shortText = origText;
            // shortText is the working copy used only for searching. Abbreviation tag content is
            // overwritten with x characters, and each found marker is masked so it cannot match
            // again. Spans are still applied to origText.
            shortText = TrimCalendarNodeAbbrText(shortText);
            while (currInd < targetCharsList.Length)
            {
                TargetChars targetChars = targetCharsList[currInd];
                string targetStart = targetChars.targetStart;
                string targetEnd = targetChars.targetEnd;
                // On success, startIndex points at the opening marker and endIndex at the closing
                // marker.
                bool found = MarkupHelper.TryFindHighlightWords(shortText, targetStart, targetEnd, startInd, targetChars.withOptionalText, targetChars.optionalTextSep, targetChars.isCheckWordWhole, out int startIndex, out int endIndex, out bool hasOptionalText);
                if (found)
                {
                    // Without the optional text, the closing span gets length 0 and becomes a pure
                    // insertion at endIndex.
                    if (!hasOptionalText)
                    {
                        targetEnd = "";
                    }
                    // Each target adds two spans: one replacing the opening marker and one
                    // replacing the closing marker, each with its own decoded text.
                    if (targetChars == MarkupHelper.RedWordTarget)
                    {
                        usedSpans.Add(new Span(startIndex, targetStart.Length, DecodeString("Ô\u009CÈ", "")));
                        usedSpans.Add(new Span(endIndex, targetEnd.Length, DecodeString("Æ-z.", "M3Ô¥\u0010êJ/\u008AA")));
                    }
                    else if (targetChars == MarkupHelper.BoldWholeWordTarget)
                    {
                        usedSpans.Add(new Span(startIndex, targetStart.Length, DecodeString("", "\u0092h\u009DGJ$")));
                        usedSpans.Add(new Span(endIndex, targetEnd.Length, DecodeString("", "\néæû\u0095;¦ä$ù(Z\u0086")));
                    }
                    else if (targetChars == MarkupHelper.BoldWordTarget)
                    {
                        usedSpans.Add(new Span(startIndex, targetStart.Length, DecodeString("\u0012FI3t", "\\,(}\u0089I")));
                        usedSpans.Add(new Span(endIndex, targetEnd.Length, DecodeString("ÿå¢\u00AD¯Ø", "\"7h\u0002n\u00A0")));
                    }
                    else if (targetChars == MarkupHelper.LightGrayWordTarget)
                    {
                        usedSpans.Add(new Span(startIndex, targetStart.Length, DecodeString("\u008FÏÿ", "¸<ôÉ")));
                        usedSpans.Add(new Span(endIndex, targetEnd.Length, DecodeString("âÊ\u0099Í", "ñ·ú:\u0094")));
                    }
                    else if (targetChars == MarkupHelper.LinkTarget)
                    {
                        // The text between the markers is searched for a link tag. A found tag
                        // keeps its content minus two characters at each end, so a 10-character
                        // tag contributes 6, and a decoded prefix is added. The tag itself gets an
                        // empty span, which removes it, and is overwritten in shortText so later
                        // searches ignore it. When no tag is found, linkTag stays null and
                        // concatenates as empty.
                        int linkTextStart = startIndex + targetStart.Length;
                        string linkTag = MarkupHelper.FindLinkTag(shortText.Substring(linkTextStart, endIndex - linkTextStart), out int tagStart, out int tagLength);
                        if (linkTag != null)
                        {
                            linkTag = DecodeString("\u000C", "g+RG\u009E") + linkTag.Substring(2, linkTag.Length - 4);
                            usedSpans.Add(new Span(linkTextStart + tagStart, tagLength, ""));
                            string strBefore = shortText.Substring(0, linkTextStart + tagStart);
                            string strMiddle = new string(MarkupHelper.HighlightToken[0], tagLength);
                            string strAfter = shortText.Substring(linkTextStart + tagStart + tagLength);
                            shortText = strBefore + strMiddle + strAfter;
                        }
                        usedSpans.Add(new Span(startIndex, targetStart.Length, DecodeString("ì¤®\u0084\u0082", "ÚBFm½(Ai") + linkTag + DecodeString("m", "")));
                        usedSpans.Add(new Span(endIndex, targetEnd.Length, DecodeString("Á*\u007Fc{O\u0016", "³glvvÀ×Ð")));
                    }
                    // When the opening and closing markers are the same string, the search resumes
                    // after the closing marker. Otherwise it resumes just after the opening
                    // marker, and masking keeps that marker from matching again.
                    if (targetStart == targetEnd)
                    {
                        startInd = endIndex + 1;
                    }
                    else
                    {
                        startInd = startIndex + targetStart.Length;
                    }
                    // Builds the masked copy. Opening and closing marker characters become
                    // HighlightToken while the inner text is kept. An emptied targetEnd masks
                    // nothing at the end.
                    StringBuilder maskedBuilder = new StringBuilder();
                    maskedBuilder.Append(shortText.Substring(0, startIndex));
                    for (int i = 0; i < targetStart.Length; i++)
                    {
                        maskedBuilder.Append(MarkupHelper.HighlightToken);
                    }
                    int middleLength = endIndex - (startIndex + targetStart.Length);
                    maskedBuilder.Append(shortText.Substring(startIndex + targetStart.Length, middleLength));
                    for (int i = 0; i < targetEnd.Length; i++)
                    {
                        maskedBuilder.Append(MarkupHelper.HighlightToken);
                    }
                    maskedBuilder.Append(shortText.Substring(endIndex + targetEnd.Length));
                    shortText = maskedBuilder.ToString();
                }
                else
                {
                    // No more matches for this target, so move to the next one and search again
                    // from the beginning.
                    currInd++;
                    startInd = firstInd;
                }
            }
            // All first-pass spans are applied to the escaped text in a single call.
            string newStr = Span.UpdateTextWithReplacementWords(origText, usedSpans);
            string highlightedString = newStr;
            usedSpans.Clear();
            // Second pass over the result. Every link tag found gets an empty span and is masked
            // so the loop can end, but only the first tag's content, trimmed by two characters at
            // each end, is kept.
            string linkTag2 = null;
            while (true)
            {
                string matchStr = MarkupHelper.FindLinkTag(highlightedString, out int startIndex2, out int endIndex2);
                if (matchStr == null)
                {
                    break;
                }
                if (linkTag2 == null)
                {
                    linkTag2 = DecodeString("ë", "·(F¥\u000CªÚ²\u0003\u009FÐÊ\u0016e") + matchStr.Substring(2, matchStr.Length - 4);
                }
                usedSpans.Add(new Span(startIndex2, endIndex2, ""));
                highlightedString = highlightedString.Substring(0, startIndex2) + new string(MarkupHelper.HighlightToken[0], endIndex2) + highlightedString.Substring(startIndex2 + endIndex2);
            }
            // If any tag was found, two zero-length insertions are added: one at the index from
            // FindLinkInsertIndex and one at the end of newStr.
            if (linkTag2 != null)
            {
                int insertIndex = MarkupHelper.FindLinkInsertIndex(newStr, out LinkInsertKind insertKind, out string highlightLinkEndValue);
                usedSpans.Add(new Span(insertIndex, 0, DecodeString("\u0014\\F\\*", "\u0087Ç\u000EÊuÍ") + linkTag2 + DecodeString("|", "Éò¹ËBÙ\u008DW°\u0092ñêì\"g")));
                usedSpans.Add(new Span(newStr.Length, 0, DecodeString("", "T\\ë3Z9oàó&n\u001B")));
            }
            // Spans are applied to newStr; highlightedString served only as the masked copy for
            // searching.
            return Span.UpdateTextWithReplacementWords(newStr, usedSpans);
        }

        /// <summary>
        /// For each nodeAbbrTagsRegex match, group 1 is kept and group 2 is replaced by as many x
        /// characters as it had, so that content cannot match a highlight marker.
        /// </summary>
        private string TrimCalendarNodeAbbrText(string shortText)
        {
            return nodeAbbrTagsRegex.Replace(shortText, delegate (Match tempWord)
            {
                string value = tempWord.Groups[2].Value;
                value = new string('x', value.Length);
                return DecodeString("Æ", "\u0081\u00AD\raa¥") + string.Format("{0}", tempWord.Groups[1]) + DecodeString("Û¥", "") + value + DecodeString("}", "±ÊinÁÕ»_");
            });
        }

        /// <summary>
        /// The index is passed to GetLineText as a line index. Any index at or past TotalMonths - 1
        /// returns true without reading, so with 12 months index 11 is true.
        /// </summary>
        private bool IsNextCharEmptyOrEnd(int charIndex)
        {
            if (charIndex >= TotalMonths - 1)
            {
                return true;
            }
            return GetLineText(charIndex + 1).Length == 0;
        }

        /// <summary>
        /// Index 0 is true without reading a line; any other index checks whether the previous line
        /// is empty.
        /// </summary>
        private bool IsPrevCharEmptyOrStart(int charIndex)
        {
            if (charIndex == 0)
            {
                return true;
            }
            return GetLineText(charIndex - 1).Length == 0;
        }

        /// <summary>
        /// A null input gives an empty string, and start is clamped to the length. A count of -1
        /// means to the end; otherwise the end is clamped. Examples: "abcdef" with start 2 and
        /// count 3 gives "cde", start 4 with count 10 gives "ef", and start 10 gives "".
        /// </summary>
        private static string TrimFromStart(string origText, int start, int count = -1)
        {
            if (origText == null)
            {
                return "";
            }
            start = Math.Min(start, origText.Length);
            int end;
            if (count == -1)
            {
                end = origText.Length;
            }
            else
            {
                end = Math.Min(start + count, origText.Length);
            }
            return origText.Substring(start, end - start);
        }

        /// <summary>
        /// Returns the text between two positions. If either position is NameState.Empty, the
        /// result is an empty string. On the same line, it is the slice from the first
        /// monthDayIndex with length equal to the index difference.
        /// </summary>
        public string GetCalendarIncrementDecrementButton(NameState lastCursorDate, NameState visibleDate, bool isTwoDigitCalendar = false)
        {
            if (lastCursorDate == NameState.Empty || visibleDate == NameState.Empty)
            {
                return "";
            }
            if (lastCursorDate.Value == visibleDate.Value)
            {
                string lastCursorDateDate = TrimFromStart(GetLineText(lastCursorDate.Value), lastCursorDate.monthDayIndex, visibleDate.monthDayIndex - lastCursorDate.monthDayIndex);
                if (isTwoDigitCalendar)
                {
                    lastCursorDateDate = FixTwoDigitDate(lastCursorDateDate);
                }
                return lastCursorDateDate;
            }
            string firstPart = GetLineText(lastCursorDate.Value);
            firstPart = TrimFromStart(firstPart, lastCursorDate.monthDayIndex, -1);
            string secondPart = GetLineText(visibleDate.Value);
            secondPart = TrimFromStart(secondPart, 0, visibleDate.monthDayIndex);
            StringBuilder htmlBuilder = new StringBuilder();
            htmlBuilder.Append(firstPart + DecodeString("á", "Ìt\u0080*ëÈß^\u00894Øx·"));
            for (int i = lastCursorDate.Value + 1; i < visibleDate.Value; i++)
            {
                htmlBuilder.Append(GetLineText(i) + DecodeString("\u009C", "EÍ0SËÓ*\u0010ÜBñ\u0015"));
            }
            htmlBuilder.Append(secondPart);
            string dateStr = htmlBuilder.ToString();
            if (isTwoDigitCalendar)
            {
                dateStr = FixTwoDigitDate(dateStr);
            }
            return dateStr;
        }

        /// <summary>
        /// Characters found by TargetFinder and hidden characters are turned into spaces so they
        /// break words. Replacement keeps the length, so monthDayIndex still indexes the same
        /// character.
        /// </summary>
        public string GetWordAtPosition(NameState position, out NameState wordStart, out NameState wordEnd)
        {
            string lineText = GetLineText(position.Value);
            char[] lineChars = lineText.ToCharArray();
            bool isReplaced = false;
            WelreLio.Text.CharacterSearch.TargetFinder.FindTargetCharacters(lineText, new WelreLio.Text.CharacterSearch.TargetCharacterTypeFound((int foundStart, int foundLength) =>
            {
                isReplaced = true;
                for (int i = foundStart; i < foundStart + foundLength; i++)
                {
                    lineChars[i] = ' ';
                }
            }));
            for (int i = 0; i < lineChars.Length; i++)
            {
                if (CharFilter.IsHidden(lineChars[i]))
                {
                    lineChars[i] = ' ';
                    isReplaced = true;
                }
            }
            // The string is rebuilt only if some character was blanked.
            if (isReplaced)
            {
                lineText = new string(lineChars);
            }
            // A position past the line end or on a non-word character returns an empty string,
            // with both outputs set to the position itself.
            if (position.monthDayIndex >= lineText.Length || !WelreLio.Text.CharInfo.IsWordChar(lineText[position.monthDayIndex]))
            {
                wordStart = wordEnd = position;
                return "";
            }
            // Scans left and right from the position while characters are word characters. In "one
            // two" at index 5, the start is 4 and the end is 6, so the method returns "two".
            // wordEnd is exclusive at 7.
            int startIndex = -1;
            for (int i = position.monthDayIndex; i >= 0; i--)
            {
                if (!WelreLio.Text.CharInfo.IsWordChar(lineText[i]))
                {
                    break;
                }
                startIndex = i;
            }
            int endIndex = -1;
            for (int i = position.monthDayIndex; i < lineText.Length; i++)
            {
                if (!WelreLio.Text.CharInfo.IsWordChar(lineText[i]))
                {
                    break;
                }
                endIndex = i;
            }
            wordStart = new NameState(position.Value, startIndex);
            wordEnd = new NameState(position.Value, endIndex + 1);
            return lineText.Substring(startIndex, endIndex - startIndex + 1);
        }

        /// <summary>
        /// Only the character before the position is tested; charAfter is ignored.
        /// </summary>
        public bool IsAfterSpaceOrPunctuation(NameState position)
        {
            char charBefore, charAfter;
            WelreLio.Text.CharInfo.GetCharsAround(GetLineText(position.Value), position.monthDayIndex, out charBefore, out charAfter);
            return WelreLio.Text.CharInfo.IsWhiteSpace(charBefore) || WelreLio.Text.CharInfo.IsPunctuation(charBefore);
        }

        /// <summary>
        /// True only when word characters lie on both sides, so a position at either edge of a word
        /// is false.
        /// </summary>
        public bool IsInsideWord(NameState position)
        {
            char charBefore, charAfter;
            WelreLio.Text.CharInfo.GetCharsAround(GetLineText(position.Value), position.monthDayIndex, out charBefore, out charAfter);
            return WelreLio.Text.CharInfo.IsWordChar(charBefore) && WelreLio.Text.CharInfo.IsWordChar(charAfter);
        }

        /// <summary>
        /// True when a non-word character comes before the position and a word character after it.
        /// </summary>
        public bool IsAtWordStart(NameState position)
        {
            char charBefore, charAfter;
            WelreLio.Text.CharInfo.GetCharsAround(GetLineText(position.Value), position.monthDayIndex, out charBefore, out charAfter);
            return !WelreLio.Text.CharInfo.IsWordChar(charBefore) && WelreLio.Text.CharInfo.IsWordChar(charAfter);
        }
    }
}
