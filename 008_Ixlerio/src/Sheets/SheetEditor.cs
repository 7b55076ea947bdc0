/*
 * Turns pointer releases and pointer moves into sheet editing actions: finishing word selections,
 * committing image and table resizes, moving or selecting table rows and columns, handling taps on
 * words, fields, links and buttons, dragging selection handles, and, while hovering, setting the
 * cursor, paragraph previews, paragraph marks and the hovered floating object. OnPointerMove
 * records positions and drag distance and updates the resizers, handles or selection. OnPointerUp
 * then commits whichever of those states is active, checks them in a fixed order, and returns
 * after the first one that applies. Both rely on shared fields such as _isPointerDown,
 * _maxDragDistance, _selectionChanged, _isWordSelecting and _lastPosition, so a release belongs to
 * the moves of the same press.
 */
using System;
using SkiaSharp;
using Ixlerio.Model;

namespace Ixlerio.Sheets
{
    public partial class SheetEditor : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes both arguments to WelreLio.EncodedStringTable.Decode and returns its result;
        /// every field-text comparison and undo-group label below goes through it.
        /// </summary>
        private static string ResolveString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        public void OnPointerUp(float x, float y)
        {
            // The drag distance is reset before the pointer-down check, so even a stray release
            // with no press starts the next press from zero.
            _maxDragDistance = 0f;
            if (!_isPointerDown)
            {
                return;
            }
            // Clearing the press and the active handle first means that none of the early returns
            // below can leave a handle drag running into later moves.
            _isPointerDown = false;
            _activeHandle = null;

            bool handled;
            if (_isWordSelecting)
            {
                // A word selection that was never extended by a move counts as a plain single
                // click at the release point; otherwise the extended word range is finalized.
                bool isClick = _isWordSelecting && !_wordSelectionExtended;
                _isWordSelecting = false;
                if (isClick)
                {
                    HandleClick(x, y, 1, 0, false, false, false, false, out handled);
                }
                else
                {
                    FinishWordSelection();
                }
                RefreshSelectionUi(null, null);
                return;
            }

            // Moves that changed the selection only set _selectionChanged, so listeners get one
            // notification per release instead of one per move.
            if (_selectionChanged)
            {
                _selection.NotifyChanged();
                _selectionChanged = false;
                return;
            }

            // Commits an image resize by rewriting the element's markup with a new size token,
            // then ends the resizer only after the replacement.
            if (_imageResizer.IsActive)
            {
                Invalidate(_imageResizer.Bounds);
                InlineElement element = _imageResizer.Handle.Element;
                string text = element.Text;
                // The placeholder must occur in the element text; if IndexOf returns -1, Substring
                // throws ArgumentOutOfRangeException.
                int placeholderIndex = text.IndexOf(element.Placeholder);
                string head = text.Substring(0, placeholderIndex);
                string tail = text.Substring(placeholderIndex + element.Placeholder.Length);
                ImageToken token = new ImageToken(element.Placeholder);
                // Rounds the combined scale to the nearest multiple of 5 percent, capped at 100.
                // For example, Scale times Zoom of 0.73 gives 14.6 plus 0.5 = 15.1, which
                // truncates to 15, times 5 = 75.
                int sizePercent = (int)(Math.Min(1f, element.Image.Scale * _imageResizer.Zoom) * 20f + 0.5) * 5;
                token.SizePercent = sizePercent;
                ReplaceInline(head + token.Markup + tail, element.Position, element.Style, out handled, false);
                _imageResizer.End();
                return;
            }

            // Commits a row-height drag; DragDelta is truncated to whole units.
            if (_tableResizer.IsResizing)
            {
                TableLayout layout = TableLayoutCache.Get(_tableResizer.Hit.Table.ParagraphIndex);
                TableResize resize = layout.CreateResize();
                int row = _tableResizer.Hit.Cell.Row;
                // When the table is taller than the page content height minus one unit per row,
                // every row is rewritten, with the delta added to the dragged row and taken from
                // the next, so the total height stays the same. Example: heights 40 and 60,
                // padding 4, delta 10 give 40-8+10 = 42 and 60-8-10 = 42. Otherwise only the
                // dragged row grows or shrinks.
                if (layout.GetTotalHeight() > _pageContentHeight - layout.RowCount)
                {
                    for (int i = 0; i < layout.RowCount; i++)
                    {
                        // Layout heights include padding on both sides, so twice _cellPadding is
                        // removed before the height is passed to SetRowHeight.
                        int height = layout.GetRowHeight(i) - _cellPadding * 2;
                        if (i == row)
                        {
                            height += (int)_tableResizer.DragDelta;
                        }
                        else if (i == row + 1)
                        {
                            height -= (int)_tableResizer.DragDelta;
                        }
                        resize.SetRowHeight(i, height);
                    }
                }
                else
                {
                    resize.SetRowHeight(row, layout.GetRowHeight(row) - _cellPadding * 2 + (int)_tableResizer.DragDelta);
                }
                _editor.ApplyTableResize(resize);
                Invalidate(_tableResizer.Hit.Bounds);
                _tableResizer.Reset();
                return;
            }

            // Ends a row or column grab: either it selects the whole row or column, or it moves it
            // to the drop target if one exists.
            if (_tableResizer.IsMoving)
            {
                Invalidate(_tableResizer.GetBounds());
                if (_tableResizer.IsSelectOnly)
                {
                    TableLayout layout = TableLayoutCache.Get(_tableResizer.Hit.Table.ParagraphIndex);
                    _ = _tableResizer.Hit.IsRow;
                    int firstRow, lastRow, firstColumn, lastColumn;
                    if (_tableResizer.Hit.IsRow)
                    {
                        firstColumn = 0;
                        lastColumn = layout.ColumnCount - 1;
                        firstRow = lastRow = _tableResizer.Hit.Cell.Row;
                    }
                    else
                    {
                        // A column selection runs from row 1 to RowCount-2, so the first and last
                        // layout rows are left out; a row selection spans every column.
                        firstRow = 1;
                        lastRow = layout.RowCount - 2;
                        firstColumn = lastColumn = _tableResizer.Hit.Cell.Column;
                    }
                    TextPosition start = layout.GetCell(firstRow, firstColumn).Start;
                    TextPosition end = layout.GetCell(lastRow, lastColumn).End;
                    _editor.Select(start, end, true);
                }
                else if (_tableResizer.HasDropTarget())
                {
                    if (_tableResizer.Hit.IsRow)
                    {
                        int targetRow = _tableResizer.GetDropRow();
                        // Dropping past the source position takes one off the target, because
                        // removing the source shifts the later rows down by one. Example: row 2
                        // dropped at 5 becomes target 4, which is an offset of 2.
                        if (targetRow > _tableResizer.Hit.Cell.Row)
                        {
                            targetRow--;
                        }
                        MoveRows(_tableResizer.Hit.Table, _tableResizer.Hit.Cell.Row - 1, targetRow - _tableResizer.Hit.Cell.Row);
                    }
                    else
                    {
                        int targetColumn = _tableResizer.GetDropColumn();
                        if (targetColumn > _tableResizer.Hit.Cell.Column)
                        {
                            targetColumn--;
                        }
                        MoveColumns(_tableResizer.Hit.Table, _tableResizer.Hit.Cell.Column, targetColumn - _tableResizer.Hit.Cell.Column);
                    }
                }
                _tableResizer.Reset();
                return;
            }

            // A tap is only handled when the press never turned into a drag and tapping is
            // enabled.
            if (!IsDragging && _tapEnabled)
            {
                TextPosition position;
                InlineElement element;
                bool atLineEnd, onElement;
                position = _layout.HitTest(x, y, false, out element, out atLineEnd, out onElement);
                if (element != null & onElement)
                {
                    int wordStart, wordEnd;
                    // Tapping a word inside an element selects that word when the setting is on
                    // and no extended selection exists.
                    if (Settings.SelectWordOnTap && _selection != null && !_selection.IsExtended && element.TryGetWordBounds(position.Offset, out wordStart, out wordEnd))
                    {
                        TextPosition start = new TextPosition(position.ParagraphIndex, wordStart);
                        TextPosition end = new TextPosition(position.ParagraphIndex, wordEnd);
                        _editor.Select(start, end, false);
                        return;
                    }

                    if (element.IsField)
                    {
                        if (element.Text == ResolveString("\u001D", "¹\u0083\u008AhA ") || element.Text == ResolveString("\u0002", ""))
                        {
                            // The field is replaced only when the press began at this element's
                            // position. Its single character is deleted and the replacement is
                            // inserted inside one undo group, so both steps undo together.
                            if (_downPosition == element.Position)
                            {
                                string replacement = element.Text == ResolveString("\u00A0", "\u008Cú¡d\u0094\u00A0Ê\u00A0") ? ResolveString("Ø", "º}\u000C¯vüÅ\u0090Ng¤G") : ResolveString("Ú", "B\u009Bz\u009F»ÜB");
                                BeginUndoGroup(ResolveString("", "§Å\u0006Ñõ\u0097À"), false);
                                _document.DeleteRange(element.Position, TextPosition.Advance(element.Position, 1), _currentRange, out handled, false);
                                bool inserted;
                                _document.InsertText(element.Position, replacement, _currentRange, out handled, out inserted, false);
                                EndUndoGroup(ResolveString("½\u0097QgfxiAYgI", "I1\u0008pÍÚÝí\nÎò"));
                            }
                            return;
                        }
                    }
                    else
                    {
                        // Links and cross-references are activated only while the link modifier,
                        // Control or Meta as read by IsLinkModifierPressed, is held; without it
                        // the tap does nothing further.
                        if (element.IsHyperlink || element.IsCrossReference)
                        {
                            if (IsLinkModifierPressed(_controlPressed, _metaPressed))
                            {
                                _editor.ActivateTarget(element.Target, x, y, position);
                                return;
                            }
                            _ = Settings.OpenLinksOnTap;
                            return;
                        }
                        // Buttons are activated when CanActivateButton accepts the modifier state
                        // for this element.
                        if (element.IsButton || element.IsMacroButton)
                        {
                            bool modifier = IsLinkModifierPressed(_controlPressed, _metaPressed);
                            if (CanActivateButton(modifier, element))
                            {
                                _editor.ActivateTarget(element.Target, x, y, position);
                                return;
                            }
                            _ = Settings.OpenLinksOnTap;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that fills the press, extend and mode arguments from the editor's
        /// current state.
        /// </summary>
        public void OnPointerMove(float x, float y, bool shift, bool control, bool alt, bool meta, bool suppressHover)
        {
            SKPoint point = new SKPoint(x, y);
            OnPointerMove(x, y, point, _isPointerDown, _extendSelection, _selectionMode, shift, control, alt, meta, suppressHover);
        }

        public void ClearParagraphMarkerState()
        {
            _isParagraphMarkerShown = false;
        }

        /// <summary>
        /// While the pointer is down, this drives drags of word selections, resizers, handles and
        /// the selection. While it is up, it updates the cursor, paragraph preview, paragraph marks
        /// and the hovered object. Each call ends by storing the hit position in _lastPosition.
        /// </summary>
        public void OnPointerMove(float x, float y, SKPoint point, bool isDown, bool extend, SelectionMode mode, bool shift, bool control, bool alt, bool meta, bool suppressHover)
        {
            _lastPointerX = x;
            _lastPointerY = y;
            TextPosition position = _layout.HitTest(x, y, isDown);
            if (isDown)
            {
                // IsDragging is read before and after _maxDragDistance is raised, so the move on
                // which dragging first begins can be told apart from later moves.
                SKPoint delta = new SKPoint(_pointerDownPoint.X - x, _pointerDownPoint.Y - y);
                float distance = delta.Length;
                bool wasDragging = IsDragging;
                if (distance > _maxDragDistance)
                {
                    _maxDragDistance = distance;
                }
                // Moves that stay below the drag threshold change nothing, which lets OnPointerUp
                // treat the press as a tap.
                if (!IsDragging)
                {
                    return;
                }
                if (!wasDragging && IsDragging)
                {
                    Invalidate(_currentRange.First.ParagraphIndex, _currentRange.Last.ParagraphIndex);
                    // A word range pending from the press becomes the starting selection once
                    // dragging begins, and the rest of the drag extends it word by word.
                    if (_pendingWordRange != null)
                    {
                        ClearTransientState();
                        _selection.Anchor = _pendingWordRange.Start;
                        _selection.Focus = _pendingWordRange.End;
                        _selection.Caret = _pendingWordRange.End;
                        UpdateSelection(false, false);
                        _isWordSelecting = true;
                    }
                    if (_isWordSelecting)
                    {
                        _editor.SetHighlight(new SelectionHighlight(_selection.WordStart, _selection.WordEnd));
                    }
                }

                if (_isWordSelecting)
                {
                    ExtendWordSelection(x, y);
                }
                else if (_downPosition == null)
                {
                    if (_imageResizer.IsActive)
                    {
                        // The old and new bounds are both invalidated, so the area the resizer
                        // leaves is repainted as well as the area it reaches.
                        Invalidate(_imageResizer.Bounds);
                        _imageResizer.Drag(x, y);
                        Invalidate(_imageResizer.Bounds);
                    }
                    else if (_tableResizer.IsActive)
                    {
                        Invalidate(_tableResizer.GetBounds());
                        _tableResizer.Drag(x, y);
                        Invalidate(_tableResizer.GetBounds());
                    }
                    else if (_activeHandle != null)
                    {
                        ClearTransientState();
                        SKRect lineBounds = _layout.GetLineBounds(position);
                        // The hit point is shifted off the finger by half a line plus a
                        // spacing-based offset. Example: LineSpacing 1.15 and a 20-unit line give
                        // (1.15-0.9)*20 = 5, so a handle below the text hits at y-10-5.
                        float offset = (_editor.LineSpacing - 0.9f) * lineBounds.Height;
                        float half = lineBounds.Height / 2f;
                        if (_activeHandle.Kind == SelectionHandleKind.Start)
                        {
                            TextPosition end = _editor.SelectionRange.Last;
                            // The start handle may not pass one step before the fixed end, and the
                            // end handle may not fall below one step after the fixed start, so the
                            // selection never collapses or inverts.
                            TextPosition limit = _document.Move(end, -1, true);
                            float targetY = Settings.HandlePosition == HandlePosition.Below ? y - half - offset : y + half + offset;
                            TextPosition start = position = _layout.HitTest(x, targetY, true);
                            if (position > limit)
                            {
                                start = limit;
                            }
                            _editor.Select(start, end, false);
                        }
                        else
                        {
                            TextPosition start = _editor.SelectionRange.First;
                            TextPosition limit = _document.Move(start, 1, true);
                            float targetY = y - half - offset;
                            TextPosition end = position = _layout.HitTest(x, targetY, true);
                            if (end < limit)
                            {
                                end = limit;
                            }
                            _editor.Select(start, end, false);
                        }
                        UpdateSelection(true, true);
                    }
                    else
                    {
                        string reason;
                        // A locked range blocks selection changes from dragging.
                        if (!_document.IsRangeLocked(_currentRange, out reason))
                        {
                            ClearTransientState();
                            if (!extend)
                            {
                                BeginSelection(x, y, mode);
                            }
                            else
                            {
                                _selection.Anchor = _selection.Focus = position;
                            }
                            // Changes accumulate with |= across moves; OnPointerUp sends one
                            // notification and clears the flag.
                            _selectionChanged |= UpdateSelection(false, true);
                        }
                    }
                }
            }
            else
            {
                FloatingObject hoveredObject = _floatingObjects.HitTest(x, y);
                if (_host.GetViewport().Contains(point.X, point.Y))
                {
                    // The left margin shows an arrow and the right margin a hand. Inside the text,
                    // links and activatable buttons show a hand, some fields show an arrow, and
                    // other text shows an I-beam unless read-only.
                    if (_leftMarginBounds.Contains(x, y))
                    {
                        _host.SetCursor(CursorKind.Arrow);
                    }
                    else if (_rightMarginBounds.Contains(x, y))
                    {
                        _host.SetCursor(CursorKind.Hand);
                    }
                    else
                    {
                        InlineElement element;
                        bool onElement, atLineEnd;
                        _layout.HitTest(x, y, false, out element, out atLineEnd, out onElement);
                        if (element != null & onElement)
                        {
                            bool modifier = IsLinkModifierPressed(control, meta);
                            bool canActivate = CanActivateButton(modifier, element);
                            if (element.IsHyperlink || element.IsCrossReference)
                            {
                                _host.SetCursor(CursorKind.Hand);
                            }
                            else if ((element.IsButton || element.IsMacroButton) & canActivate)
                            {
                                _host.SetCursor(CursorKind.Hand);
                            }
                            else if (element.IsField && (element.Text == ResolveString("p", ":ö¾m\u0012") || element.Text == ResolveString("Ä", "")))
                            {
                                _host.SetCursor(CursorKind.Arrow);
                            }
                            else
                            {
                                _host.SetCursor(_editor.IsReadOnly ? CursorKind.Arrow : CursorKind.IBeam);
                            }
                        }
                        else
                        {
                            _host.SetCursor(_editor.IsReadOnly ? CursorKind.Arrow : CursorKind.IBeam);
                        }
                        // A floating object under the pointer overrides whatever cursor the text
                        // chose.
                        if (hoveredObject != null)
                        {
                            _host.SetCursor(CursorKind.Arrow);
                        }
                    }

                    if (!_document.IsLoading && !suppressHover)
                    {
                        // The preview is only shown when the pointer enters a different paragraph
                        // than on the previous call, not on every move within the same paragraph.
                        if (_lastPosition == null || _lastPosition.ParagraphIndex != position.ParagraphIndex)
                        {
                            _hoveredParagraph = position.ParagraphIndex;
                            if (!_editor.IsComposing && Settings.ShowParagraphPreview && !_document.IsParagraphEmpty(_hoveredParagraph, true))
                            {
                                ShowParagraphPreview(_hoveredParagraph);
                            }
                        }
                    }
                }

                if (Settings.AlwaysShowParagraphMarks || _host.GetViewport().Contains(point.X, point.Y))
                {
                    // Paragraph marks show when they are always on, or when the gutter setting is
                    // on and the pointer is within GutterWidth of the text's left edge.
                    if (Settings.AlwaysShowParagraphMarks || Settings.ShowParagraphMarksInGutter && x - _textLeft < Metrics.GutterWidth)
                    {
                        // -1 is passed when the hovered paragraph has no mark.
                        int paragraph = -1;
                        if (_document.HasParagraphMark(position.ParagraphIndex))
                        {
                            paragraph = position.ParagraphIndex;
                        }
                        ShowParagraphMarker(paragraph);
                        _isParagraphMarkerShown = true;
                    }
                    else
                    {
                        _isParagraphMarkerShown = false;
                    }
                }

                // Only floating images and shapes become the hovered object; any other hit, or no
                // hit, clears it.
                if (hoveredObject != null && hoveredObject is FloatingImage)
                {
                    SetHoveredObject(hoveredObject as FloatingImage);
                }
                else if (hoveredObject != null && hoveredObject is FloatingShape)
                {
                    SetHoveredObject(hoveredObject as FloatingShape);
                }
                else
                {
                    SetHoveredObject(null);
                }
            }
            // Stored on every call, pressed or not, so the next hover can detect a change of
            // paragraph.
            _lastPosition = position;
        }
    }
}
