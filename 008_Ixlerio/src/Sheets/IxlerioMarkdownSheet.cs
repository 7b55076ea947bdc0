/*
 * Handles caret-level editing behaviour for the markdown sheet: picking the nearest command
 * position under a point, keyboard-mode and hover or misspelling highlighting, trimming and word
 * selection, mouse drag extension, and refreshing the inline-command, heading and link indicators
 * after the caret moves. Each highlight change invalidates both the old and the new region, so the
 * previous highlight is erased before the new one is drawn. Selections are built as SelectionData,
 * wrapped in TextSelection, and positions are passed through Organizer.SnapPosition or
 * _document.Snap before use. RefreshStatusBar ties these together after a modification by
 * recomputing which indicator and link are current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;
using WelreLio;
using WelreLio.Logging;
using WelreLio.SkiaCommon;
using WelreLio.Text;
using Ixlerio.Editing;

namespace Ixlerio.Sheets;

public partial class IxlerioMarkdownSheet : IIxlerioSheet, IDisposable
{
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Returns the position recorded for guid that lies closest, by the document's Compare
    /// distance, to the text position hit at (x, y). It returns null when the document has no
    /// positions for guid. On a tie the earliest listed position is kept, because only a strictly
    /// smaller distance replaces the current best.
    /// </summary>
    private TextPosition? FindCommandToSelect(Guid guid, float x, float y)
    {
        List<TextPosition> commands = _document.GetPositions(guid);
        TextPosition cmd = _view.HitTest(x, y, false);
        int minDistance = int.MaxValue;
        TextPosition? minCmd = null;
        foreach (var item in commands)
        {
            int distance = Math.Abs(_document.Compare(item, cmd));
            if (distance < minDistance)
            {
                minDistance = distance;
                minCmd = item;
            }
        }
        return minCmd;
    }

    bool KeyboardMode
    {
        // Reads true while navigation input is active even if the stored flag is false, but the
        // setter compares and changes only the stored flag.
        get => InputState.IsNavigating || _keyboardMode;
        set
        {
            if (value == _keyboardMode)
            {
                return;
            }
            _keyboardMode = value;
            // Leaving keyboard mode sets the highlighted misspelling back to -1, which means none
            // is highlighted.
            if (!_keyboardMode)
            {
                _currentMisspellingHash = -1;
            }
            Invalidate(0, true, 0f);
        }
    }

    /// <summary>
    /// Moves the keyboard misspelling highlight to another hash, where -1 means none. The old
    /// bounds are invalidated before the new ones so that both areas are redrawn, and nothing
    /// happens when the hash is unchanged.
    /// </summary>
    void KeyboardModifier2(int currentMisspellingHash)
    {
        if (_currentMisspellingHash == currentMisspellingHash)
        {
            return;
        }
        if (_currentMisspellingHash != -1)
        {
            Invalidate(GetMisspellingBounds(_currentMisspellingHash)); //clear old
        }
        if (currentMisspellingHash != -1)
        {
            Invalidate(GetMisspellingBounds(currentMisspellingHash)); //show new
        }
        _currentMisspellingHash = currentMisspellingHash;
    }

    /// <summary>
    /// Swaps the hovered item, comparing by reference so that an equal but distinct item still
    /// causes a redraw. Items whose paragraph index is -1 have no bounds to repaint and are
    /// skipped.
    /// </summary>
    void KeyboardModifier(HoverTarget? currentItem)
    {
        if (ReferenceEquals(_hoveredItem, currentItem))
        {
            return;
        }
        if (_hoveredItem != null && _hoveredItem.Position.ParagraphIndex != -1)
        {
            Invalidate(_hoveredItem.Bounds);
        }
        if (currentItem != null && currentItem.Position.ParagraphIndex != -1)
        {
            Invalidate(currentItem.Bounds);
        }
        _hoveredItem = currentItem;
    }

    /// <summary>
    /// Trims both whitespace and punctuation from the ends of the selection, while the right-arrow
    /// variant trims only whitespace.
    /// </summary>
    public void KP_LeftAlt_LeftArrow()
    {
        KP_LeftAlt_Arrow(true, true);
    }

    public void KP_LeftAlt_RightArrow()
    {
        KP_LeftAlt_Arrow(true, false);
    }

    /// <summary>
    /// Shrinks a non-empty selection past leading and trailing whitespace and/or punctuation, then
    /// snaps the ends outward. For example, with both trims on, a selection of " ab, " ends up
    /// covering just "ab". An empty selection, or one made up entirely of trimmed characters, comes
    /// back unchanged.
    /// </summary>
    TextSelection KP_LeftAlt_Arrow(TextSelection selection, bool trimWhiteSpace, bool trimPunctuation)
    {
        if (selection.Start == selection.End)
        {
            return selection;
        }

        // Captures whether the caret sat at the start, so the result keeps the caret on the same
        // side.
        bool switchDirection = selection.Start == selection.Caret;
        bool headAndTailDifferent = selection.Focus != selection.Anchor;

        var first = selection.Start;
        var past = selection.End;

        for (; first < past; first = _document.Move(first, 1, true))
        {
            string s = _document.GetParagraphText(first.ParagraphIndex);
            // A position at the end of its paragraph has no character to test, so it is treated
            // like a trimmed character and skipped.
            if (first.Offset < s.Length &&
                !(trimWhiteSpace && CharHelper.IsWhiteSpace(s[first.Offset])) &&
                !(trimPunctuation && CharHelper.IsPunctuation(s[first.Offset])))
            {
                break;
            }
        }
        if (first >= past)
        {
            return selection;
        }

        while (past > first)
        {
            string s2 = _document.GetParagraphText(past.ParagraphIndex);
            if (past.Offset > 0 &&
                !(trimWhiteSpace && CharHelper.IsWhiteSpace(s2[past.Offset - 1])) &&
                !(trimPunctuation && CharHelper.IsPunctuation(s2[past.Offset - 1])))
            {
                break;
            }
            past = _document.Move(past, -1, true);
        }
        if (past <= first)
        {
            return selection;
        }

        first = _document.Snap(first, SnapDirection.Backward, false, false, false, false);
        past = _document.Snap(past, SnapDirection.Forward, false, false, false, false);

        var matched = new SelectionData();
        matched.Caret = switchDirection ? first : past;
        // When Focus equals Anchor the result collapses to one position: past if the caret was at
        // the start, otherwise first.
        if (headAndTailDifferent)
        {
            matched.Start = first;
            matched.End = past;
        }
        else
        {
            matched.Start = matched.End = switchDirection ? past : first;
        }
        return new TextSelection(matched);
    }

    /// <summary>
    /// Applies the document's trimming to the live selection. When trimming changes nothing, the
    /// method returns early, so the sheet position, the redraw and the scroll are left untouched.
    /// </summary>
    void KP_LeftAlt_Arrow(bool trimWhiteSpace, bool trimPunctuation)
    {
        var selection = _document.TrimSelection(Selection, trimWhiteSpace, trimPunctuation);
        if (selection == Selection)
        {
            return;
        }
        StopKeepingSheetPos();
        _selectionData.Assign(selection);
        RefreshDueToModification(false, true);
        _scrollState.ScrollToCaret = true;
    }

    /// <summary>
    /// Computes the word selection around the caret of a single selection, leaving result null when
    /// there is nothing to select. A multiple selection is logged as an error and rejected.
    /// </summary>
    private void SelectWordAt(TextSelection selection, bool checkBoundaries, bool silent, out TextSelection? result)
    {
        result = null;
        if (selection.IsMultiple)
        {
            Log.Error(LogMessage.Format(DecodeString("\u0092®\u0095\u008D\u0082\u0086\u0089lbt:UG\u000FEX(.1-@\u0006\n\u001F\u001Dàïÿì¿ÒÈÌÏâ¾¸¾²\u0080Ì\u0092Úql|r}QE\\Ta)#$8\u0005\u000F\u000BYåÿçæèÐ\u0084\u0091ñØ¨¢¦²\u008C\u008EÞ", ""), Array.Empty<object>()), 3768);
            return;
        }

        TextPosition caret = selection.Start;
        string text = _document.GetParagraphText(caret.ParagraphIndex);

        if (checkBoundaries)
        {
            // Paragraph edges count as whitespace here, so a caret with blank space on both sides
            // selects nothing.
            bool spaceBefore = caret.Offset == 0 || CharHelper.IsWhiteSpace(text[caret.Offset - 1]);
            bool spaceAfter = caret.Offset == text.Length || CharHelper.IsWhiteSpace(text[caret.Offset]);
            if (spaceBefore & spaceAfter)
            {
                return;
            }
            // A caret between two '|' characters also selects nothing.
            bool pipeBefore = caret.Offset > 0 && text[caret.Offset - 1] == '|';
            bool pipeAfter = caret.Offset < text.Length && text[caret.Offset] == '|';
            if (pipeBefore & pipeAfter)
            {
                return;
            }
        }

        // At offset 0 there is nothing to step back over, so the caret itself is snapped backward.
        TextPosition matched = caret.Offset == 0 ? caret : MovePosition(caret, -1, true);
        TextPosition matched2 = MovePosition(caret, 1, true);
        matched = Organizer.SnapPosition(matched, SnapDirection.Backward, Modified, false, false, false);
        matched2 = Organizer.SnapPosition(matched2, SnapDirection.Forward, Modified, false, false, false);
        // afterStart and beforeEnd are the snapped positions one step inside the candidate span.
        // Comparing the caret with them tells whether it already sits at the span's start or end.
        TextPosition afterStart = MovePosition(matched, 1, true);
        afterStart = Organizer.SnapPosition(afterStart, SnapDirection.Forward, Modified, false, false, false);
        TextPosition beforeEnd = MovePosition(matched2, -1, true);
        beforeEnd = Organizer.SnapPosition(beforeEnd, SnapDirection.Backward, Modified, false, false, false);

        var data = new SelectionData();
        bool bothMatched = false;
        // When the caret is both one step after the start and one step before the end, c1 and c2
        // check whether its neighbours snap elsewhere. If both do, nothing is selected. Otherwise
        // the side that does not snap away is chosen, with a word character just before the caret
        // favouring the span to the left.
        if (caret == beforeEnd && caret == afterStart)
        {
            bool c1 = Organizer.SnapPosition(TextPosition.Shift(caret, -1), SnapDirection.None, Modified, false, false, false) != TextPosition.Shift(caret, -1);
            bool c2 = Organizer.SnapPosition(TextPosition.Shift(caret, 1), SnapDirection.None, Modified, false, false, false) != TextPosition.Shift(caret, 1);
            if (c1 & c2)
            {
                bothMatched = true;
            }
            else if (c1)
            {
                data.Start = caret;
                data.End = matched2;
                data.Caret = caret;
            }
            else if (c2)
            {
                data.Start = matched;
                data.End = caret;
                data.Caret = matched;
            }
            else if (caret.Offset > 0 && CharHelper.IsWordCharacter(text[caret.Offset - 1]))
            {
                data.Start = matched;
                data.End = caret;
                data.Caret = matched;
            }
            else
            {
                data.Start = caret;
                data.End = matched2;
                data.Caret = caret;
            }
        }
        else if (caret == afterStart)
        {
            data.Start = matched;
            data.End = caret;
            data.Caret = matched;
        }
        else if (caret == beforeEnd)
        {
            data.Start = caret;
            data.End = matched2;
            data.Caret = caret;
        }
        else
        {
            data.Start = matched;
            data.End = matched2;
            data.Caret = matched;
        }

        if (!bothMatched)
        {
            result = new TextSelection(data);
        }
    }

    public void SelectWordAtCaret(bool checkBoundaries, bool silent)
    {
        SelectWordAt(Selection, checkBoundaries, silent, out TextSelection? selection);
        if (selection != null)
        {
            ApplySelection(selection, !silent);
            _scrollState.ScrollToCaret = true;
        }
    }

    #region Mouse, multimedia

    /// <summary>
    /// Moves the caret toward the point (x, y) while keeping the anchor, which is whichever stored
    /// anchor end is not the caret. Holding Alt uses the raw hit position. Otherwise the hit is
    /// pushed one character or one word further away from the anchor, so the unit under the pointer
    /// is fully included.
    /// </summary>
    private void ExtendSelectionTo(float x, float y, DragUnit unit)
    {
        TextPosition hit = _view.HitTest(x, y, false);
        TextPosition anchor = _selectionData.AnchorStart;
        if (_selectionData.AnchorStart == _selectionData.Caret)
        {
            anchor = _selectionData.AnchorEnd;
        }

        TextPosition target;
        if (InputState.IsAltDown)
        {
            target = hit;
        }
        else
        {
            switch (unit)
            {
                case DragUnit.Character:
                    target = hit < anchor ? MovePosition(hit, -1, true) : MovePosition(hit, 1, true);
                    break;
                case DragUnit.Word:
                    target = hit < anchor ? MoveByWord(hit, -1) : MoveByWord(hit, 1);
                    break;
                default:
                    target = hit;
                    break;
            }
        }

        // The snap direction comes from where the caret sat relative to the current Start and End
        // before this update.
        _selectionData.Caret = Organizer.SnapPosition(
            target,
            _selectionData.Caret > _selectionData.End ? SnapDirection.Forward :
            _selectionData.Caret < _selectionData.Start ? SnapDirection.Backward :
            SnapDirection.None,
            Modified, false, false, false);
    }
    #endregion

    #region Helpers: Invalidate

    /// <summary>
    /// Repaints the previously drawn inline-command indicator, then the one for cmd. A position
    /// outside the paragraph range only clears the old rectangle.
    /// </summary>
    private void InvalidateInlineCommandsIndicators(TextPosition cmd)
    {
        if (_inlineCmdPairOfIndicatorRect != SKRect.Empty)
        {
            Invalidate(_inlineCmdPairOfIndicatorRect);
        }

        if (cmd.ParagraphIndex < 0 || cmd.ParagraphIndex >= _document.ParagraphCount)
        {
            return;
        }

        GetInlineCommandsIndicatorString(cmd, out string _, out string text, out TextPosition start, out TextPosition end, out bool _);

        if (!string.IsNullOrEmpty(text))
        {
            var rect = GetRectOfInlineCommandsIndicator(null, text, start, end);
            Invalidate(rect);
        }
    }

    /// <summary>
    /// Works like the inline-command version but for the heading indicator, and draws nothing when
    /// GetHeadingIndicatorString returns null.
    /// </summary>
    private void InvalidateCurrentHeadingCommand(TextPosition cmd)
    {
        if (_headingIndicatorRect != SKRect.Empty)
        {
            Invalidate(_headingIndicatorRect);
        }

        if (cmd.ParagraphIndex < 0 || cmd.ParagraphIndex >= _document.ParagraphCount)
        {
            return;
        }

        var str = GetHeadingIndicatorString(cmd);

        if (str != null)
        {
            var rect = GetRectOfHeadingIndicator(null, str, cmd);
            Invalidate(rect);
        }
    }

    #endregion

    /// <summary>
    /// Records the modification time in UTC and clears the modified flag before recomputing
    /// indicators. The remaining status strings are refreshed even when no renderer exists.
    /// </summary>
    private void RefreshStatusBar()
    {
        _lastModifyTime = DateTime.UtcNow;
        _modified = false;

        if (_renderer != null)
        {
            TextPosition inlineCmd = TextPosition.Empty;

            if (!Selection.IsMultiple)
            {
                GetInlineCommandsIndicatorString(Selection.Start, out string _, out string text, out TextPosition start, out TextPosition end, out bool forced);
                if (!string.IsNullOrEmpty(text))
                {
                    // The indicator is shown when the caret is strictly inside the command's span,
                    // or when the span reports it as forced.
                    if (!(Selection.Start == start || Selection.End == end) | forced)
                    {
                        inlineCmd = Selection.Start;
                    }
                }
            }

            if (inlineCmd != _inlineIndicatorPosition)
            {
                InvalidateInlineCommandsIndicators(inlineCmd);
                _inlineIndicatorPosition = inlineCmd;
            }

            int paragraph = Selection.Focus.ParagraphIndex;
            string? paragraphText = _document.GetParagraphText(paragraph);
            if (paragraphText != null)
            {
                TextPosition link = TextPosition.Empty;
                // The first link whose second capture group contains the focus becomes current,
                // and both ends are inclusive. A focus right after the last character therefore
                // still counts as inside the link.
                foreach (Match match in MarkdownPatterns.Link.Matches(paragraphText))
                {
                    var linkStart = new TextPosition(paragraph, match.Groups[2].Index);
                    var linkEnd = new TextPosition(paragraph, match.Groups[2].Index + match.Groups[2].Length);
                    if (linkStart <= Selection.Focus && linkEnd >= Selection.Focus)
                    {
                        link = linkStart;
                        break;
                    }
                }

                // On a change, the paragraphs of both the new and the old link are redrawn. The
                // old paragraph's text is fetched again and checked for null before its paragraph
                // is redrawn.
                if (link != _currentLink)
                {
                    if (link != TextPosition.Empty)
                    {
                        _renderer.InvalidateParagraph(link.ParagraphIndex);
                    }
                    if (_currentLink != TextPosition.Empty)
                    {
                        paragraphText = _document.GetParagraphText(_currentLink.ParagraphIndex);
                        if (paragraphText != null)
                        {
                            _renderer.InvalidateParagraph(_currentLink.ParagraphIndex);
                        }
                    }
                    InvalidateCurrentHeadingCommand(link);
                    _currentLink = link;
                }
            }
        }

        RefreshOtherStatusStrings(false, StatusArea.Caret);
    }
}
