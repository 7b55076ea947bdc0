/*
 * Animates the sheet's selection visuals on each timer tick and edits alignment and steps for the
 * current selection. OnAnimationTimerTick moves a rectangle toward its target with optional
 * trailing copies, and also moves a fold value and the highlight rectangle. It toggles cursor
 * blinking, invalidates the old and new screen areas so both repaint, and shows a popup once its
 * due time has passed. Step, CycleAlignment and SetAlignment change the current range through the
 * Organizer's writer, with StepRange wrapped in an undo group. OnRowsChanged moves the stored
 * cursor positions when rows are inserted or removed.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using Ixlerio.Caching;


namespace Ixlerio.Sheets
{
    public partial class SheetRenderer
    {
        /// <summary>
        /// Every area that changes is invalidated twice: once at its old bounds and once at its new
        /// bounds. Trail rectangles from one tick are kept in lineRects so the next tick can erase
        /// them.
        /// </summary>
        private void OnAnimationTimerTick(
            object sender,
            EventArgs e)
        {
            // Nothing is invalidated or advanced until the renderer reports it is ready.
            if (!this.IsReady) return;

            // 枠表示
            if (this._xx_xx_xx_x_x_x___x___x)
            {
                this.Invalidate(this.GetMarkerRect(this.Geometry));
            }

            if (this._x__xx__xx_x_x____xxx__ && this._xxx__x__xxxx__x______x)
            {
                this.Invalidate(this.GetRowRect(this.___xxx__xx_x__x__x__x_xx));
            }

            // アニメーションされる文字列が書く枠
            var now = this.lastRefreshUtc;
            // The flag is set on ticks that drew an animated frame. On the next tick that frame's
            // rectangle and trails are invalidated once so their pixels are redrawn, and then the
            // flag is cleared.
            if (this._x__xx___x_xx_xx____xxx)
            {
                this.Invalidate(this._xxxxxx___x___x_xxxxx___);
                foreach (var rect in this.lineRects)
                {
                    this.Invalidate(rect);
                }
                this._x__xx___x_xx_xx____xxx = false;
            }

            var _trails = new List<SKRect>();

            // アニメーションされる文字列
            if (this._xxxxxx___x___x_xxxxx___ != this._x_xxx___xxxxx_xx_______)
            {
                // The blink state is reset to off while the rectangle moves, so the cursor cells
                // are not drawn lit during the animation.
                this.isRefreshing = false;
                // The fraction passed to LerpRect is elapsed time over total duration. For a 200
                // ms animation, 50 ms in gives 0.25, which EaseOut then shapes.
                var max = (float)(this.___xx_x__x__x__xx___xx__ - this.__xx__xx__x__xx_x__xxxx_).TotalMilliseconds;
                var t = (float)(DateTime.UtcNow - this.__xx__xx__x__xx_x__xxxx_).TotalMilliseconds;
                this._xxxxxx___x___x_xxxxx___ = Tween.LerpRect(
                    this._xx____x_xx__xxx_x__x,
                    this._x_xxx___xxxxx_xx_______,
                    t / max,
                    Tween.Easing.EaseOut);
                this.Invalidate(this._xxxxxx___x___x_xxxxx___);
                if (this._xx___xxxxxxx____xx__xx)
                {
                    // Each trail steps 1.5 ms back in time from the current frame. With t at 10
                    // the loop yields t values 8.5, 7, 5.5, 4, 2.5 and 1, which is six trails. The
                    // count check runs after each add, so at most 31 trails are made.
                    while (t > 2f)
                    {
                        t -= 1.5f;
                        var _trail = Tween.LerpRect(
                            this._xx____x_xx__xxx_x__x,
                            this._x_xxx___xxxxx_xx_______,
                            t / max,
                            Tween.Easing.EaseOut);
                        // Each trail is enlarged by the two fields before it is invalidated, so
                        // the repainted area covers more than the bare interpolated rectangle.
                        _trail.Inflate(this._x_xx___x_xx_x__x__xx__x, this.__xxx__x_x_x_x_____x_xx_);
                        _trails.Add(_trail);
                        this.Invalidate(_trail);
                        if (_trails.Count > 30) break;
                    }
                }
                if (this.__xx_______x_xx___x_)
                {
                    // Invalidates the band between the current rectangle's right edge and the
                    // target's right edge, using the target's top and bottom.
                    var _gap = this.GetTrailRect(this._xxxxxx___x___x_xxxxx___, this._x_xxx___xxxxx_xx_______);
                    this.Invalidate(_gap);
                }
                now = this.___xx_x__x__x__xx___xx__;
                this._x__xx___x_xx_xx____xxx = true;
            }
            this.lineRects = _trails;

            // カーソルの点滅
            var _elapsed = DateTime.UtcNow - now;
            var _diff_n = _elapsed.TotalMilliseconds;
            // Past BlinkDelay the remaining time wraps by BlinkPeriod, and the cursor is lit
            // during the first BlinkOnTime of each period. For example, with a 1000 ms period and
            // a 500 ms on-time, 1700 ms past the delay wraps to 700, so the cursor is off.
            if (_diff_n > Dimensions.BlinkDelay && SheetSettings.BlinkEnabled && View.IsFocused)
            {
                var _isOrange = false;
                _diff_n -= Dimensions.BlinkDelay;
                _diff_n %= Dimensions.BlinkPeriod;
                if (_diff_n < Dimensions.BlinkOnTime)
                {
                    _isOrange = true;
                }
                // Cells are repainted only when the lit state flips, not on every tick.
                if (_isOrange != this.isRefreshing)
                {
                    this.isRefreshing = _isOrange;

                    // One branch repaints only the Cursor cell. The other repaints both the Anchor
                    // and Focus cells.
                    if (this.__x__x_x_x__x___xx_xxx__)
                    {
                        this.Invalidate(this.GetCellRect(this.pageCursor.Cursor));
                    }
                    else
                    {
                        this.Invalidate(this.GetCellRect(this.pageCursor.Anchor));
                        this.Invalidate(this.GetCellRect(this.pageCursor.Focus));
                    }
                }
            }

            // 開始折り目
            if (this._xxxx__x_xx__xx_xxxx_xxx != this.____x_x_xx__xx_xx_x_x_x)
            {
                // This tween passes no easing argument, unlike the rectangle tweens. The fold
                // rectangle is invalidated before and after it is recomputed from the new value.
                var _max = (float)(this.__x_____x_x_x_xx_x_xxx__ - this.___xxxx_________xx_xx_x_).TotalMilliseconds;
                var _t = (float)(DateTime.UtcNow - this.___xxxx_________xx_xx_x_).TotalMilliseconds;
                this._xxxx__x_xx__xx_xxxx_xxx = Tween.LerpFloat(
                    this._xxx_xx_x___xxxxxxx_x_x,
                    this.____x_x_xx__xx_xx_x_x_x,
                    _t / _max);
                this.Invalidate(this.__xxx__xxx_____x_xxx__);
                this.__xxx__xxx_____x_xxx__ = this.GetFoldStartRect();
                this.Invalidate(this.__xxx__xxx_____x_xxx__);
            }

            // 終了折り目
            if (this.HighlightRect != this._x__x__xxxxxx_x_xx___xx_)
            {
                var _max = (float)(this.SheetBounds - this._x__xxx___x_x_x__xxx__x).TotalMilliseconds;
                var _t = (float)(DateTime.UtcNow - this._x__xxx___x_x_x__xxx__x).TotalMilliseconds;
                // An empty highlight has nothing on screen to clear, so only a non-empty old
                // rectangle is invalidated.
                if (!this.HighlightRect.IsEmpty)
                {
                    this.Invalidate(this.HighlightRect);
                }
                this.HighlightRect = Tween.LerpRect(
                    this.___xx_xxx_xx_xxxxxxx_x_x,
                    this._x__x__xxxxxx_x_xx___xx_,
                    _t / _max,
                    Tween.Easing.EaseOut);
                this.Invalidate(this.HighlightRect);
            }

            // The due time is cleared before ShowPopup is called, so the popup is shown once per
            // scheduled time.
            if (this._x___xxx_xx__x____x_xxxx != null && this._x___xxx_xx__x____x_xxxx < DateTime.UtcNow)
            {
                this._x___xxx_xx__x____x_xxxx = null;
                this.View.ShowPopup(
                    this.__x_x___x_xx_____xxxx_x.X,
                    this.__x_x___x_xx_____xxxx_x.Y,
                    this._xx_____x_x______xx_xx_,
                    this._____xx__x_xxxxxxxxx_xxx,
                    this.__xx_x_xxx_x___x___xxxx);
            }
        }

        private SKRect GetTrailRect(SKRect from, SKRect to)
        {
            // The band starts at from's right edge and ends at to's right edge, spanning to's
            // vertical extent.
            return new SKRect(from.Right, to.Top, to.Right, to.Bottom);
        }

        private SKRect GetMarkerRect(CellRange range)
        {
            // The top-left cell's rectangle is collapsed to its centre point and then grown
            // outward. Half the stroke is added vertically so the outer half of the marker's
            // stroke is included.
            var _mark = this.GetCellRect(range.TopLeft);
            _mark.Left = _mark.Right = _mark.MidX;
            _mark.Top = _mark.Bottom = _mark.MidY;
            _mark.Inflate(Dimensions.MarkRadius + Dimensions.MarkPadding, Dimensions.MarkHeight + (Dimensions.MarkStroke / 2));
            return _mark;
        }

        public SKRect GetRowRect(int row)
        {
            // Rows at or beyond RowCount give an empty rectangle, which invalidates nothing.
            if (row >= CellText.RowCount)
            {
                return SKRect.Empty;
            }
            var _top = Metrics.GetRowTop(row);
            var _bottom = _top + Metrics.GetRowHeight(row);
            var _indent = this.__xxx___xxxx_xx_x_x_____ ? 0 : Dimensions.RowIndent;
            // The vertical bounds are shifted down by LineHeight. The indent is removed from both
            // sides unless the flag is set.
            return new SKRect(
                LeftEdge + _indent,
                _top + this.LineHeight,
                this.startColumn + this.LeftEdge - _indent,
                _bottom + this.LineHeight);
        }

        public void Step(bool forward)
        {
            // Table rows go through the step command. Other rows step the range built from
            // pageCursor.
            if (CellText.IsTableRow(this.pageCursor.Start.Row))
            {
                this.ExecuteCommand(forward ? SheetCommand.StepNext : SheetCommand.StepPrevious, false, true);
                return;
            }

            this.StepRange(new CellRange(this.pageCursor), forward);
        }

        private void StepRange(CellRange range, bool forward)
        {
            // Read-only text returns before BeginUndo, so no empty undo group is opened.
            if (CellText.IsReadOnly) return;

            this.BeginUndo(
             DecodeString("Ň", "\\Ç(\u0005ÔOä3"),
                false);

            // PrepareStep builds the replacement text and the range it replaces, and Apply writes
            // it between BeginUndo and EndUndo, so the step undoes as one action.
            var _text = this.Organizer.Writer.PrepareStep(range, out CellRange _target, forward);
            this.Organizer.Writer.Apply(this.Organizer, _text, _target, default(int?), default(int?), false);

            this.EndUndo(
                DecodeString("ÈúøÎÀËáÝ¡\u008B¥\u008B«\u0087\u009F\u0080´eFxvztHDW#*9991\t\u000B\u000EÍááóî", "QV£@>E±eÆ£"));
        }

        /// <summary>
        /// 指定した位置の配置を返す。
        /// </summary>
        public Alignment2 GetAlignment(CellAddress address)
        {
            // Only table rows have alignments. Any other row throws with the address in the
            // message.
            if (!CellText.IsTableRow(address.Row))
            {
                throw new Exception(string.Format("{0}", address) + DecodeString("B\0\u0003W\u0010êø³óÏÛÆÒØä¤´ù\u0081Ç\u009A\u0094\u009Ehn2zEKB", "ó\u000275\u008B®î]Ïè"));
            }

            var _binding = Metrics.GetBinding(address.Row);
            // The binding's header row always reports Default.
            if (address.Row == _binding.HeaderRow)
            {
                return Alignment2.Default;
            }

            // 項目のリストを得る
            var _list = Ixlerio.Caching.FormulaText.GetColumnOffsets(CellText.GetLine(address.Row), false);

            var _vIndex = this.FindColumnIndex(_list, address.Column);

            return _binding.GetAlignment(_vIndex);
        }


        public void CycleAlignment()
        {
            if (!CellText.CanEdit)
            {
                return;
            }

            var _start = this.pageCursor.Start.Row;
            var _end = this.pageCursor.End.Row;
            var _align = Alignment2.Default;

            // Each pass that finds text overwrites _align, so the last such pass decides which
            // alignment is cycled.
            for (var _i = _start;
                _i <= _end;
                _i++)
            {
                if (!CellText.IsBlankRow(_i))
                {
                    CellText.ReadRow(_start,
                        out var _text,
                        out var _second,
                        out var _third);

                    if (!string.IsNullOrEmpty(_text))
                    {
                        Ixlerio.Caching.FormulaText.StripPrefix(
                            _text,
                            out var _stripped);

                        _text = _stripped;
                        _align = Ixlerio.Caching.FormulaText.ParseAlignment(
                            _text,
                            out var _rest);

                        // 既定値なら、設定の既定の配置を取る。
                        if (_align == Alignment2.Default)
                        {
                            // A row with no explicit alignment is treated as having the alignment
                            // from the settings.
                            _align = SheetSettings.DefaultAlignment;
                        }
                    }
                }
            }

            // No change is made if no text was found, or if the settings default is itself
            // Default.
            if (_align == Alignment2.Default)
            {
                return;
            }

            var _align_new = Alignment2.Default;
            // Cycles Left to Center to Right and back to Left.
            switch (_align)
            {
                case Alignment2.Left:
                    _align_new = Alignment2.Center;
                    break;
                case Alignment2.Center:
                    _align_new = Alignment2.Right;
                    break;
                case Alignment2.Right:
                    _align_new = Alignment2.Left;
                    break;
            }

            // A result equal to the settings default is stored as Default. For example, with
            // Center as the default, a Left row becomes Default and then displays centred from the
            // settings.
            if (_align_new == SheetSettings.DefaultAlignment)
            {
                _align_new = Alignment2.Default;
            }

            this.SetAlignment(_align_new);
        }


        public void SetAlignment(Alignment2 alignment)
        {
            if (!CellText.CanEdit)
            {
                return;
            }

            // Table rows are set through RunWithOrganizer on the organizer's Selection when
            // IsReady2 is true. Otherwise they use Organizer.SetAlignment when the range covers
            // more than one row. A single-row table range that is not ready falls through to the
            // plain SetFormat call.
            if (CellText.IsTableRow(this.Geometry.Start.Row))
            {
                if (this.IsReady2)
                {
                    this.RunWithOrganizer(null, (organizer, flag) =>
                    {
                        var _writer = organizer.Writer;
                        var _selection = organizer.Selection;
                        _writer.SetFormat(_selection, null, null, alignment, null, null, null, null, null, null, null);
                    });
                    return;
                }
                else
                {
                    if (!CellText.IsSingleRow(this.Geometry.Start, this.Geometry.End))
                    {
                        this.Organizer.SetAlignment(this.Geometry.Start, alignment);
                        return;
                    }
                }
            }

            this.Organizer.Writer.SetFormat(
                this.Geometry,
                null, null, alignment, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// All five stored positions are shifted the same way so they keep pointing at the same
        /// text after rows change. Leaving one out would leave that position on the wrong row.
        /// </summary>
        private void OnRowsChanged(
            object sender,
            CellChangedArgs e)
        {
            if (e.IsInsertion)
            {
                this.pageCursor.Anchor =
                    this.pageCursor.Anchor.ShiftForInsert(
                        e.FirstRow,
                        e.InsertedRows);

                this.pageCursor.Focus =
                    this.pageCursor.Focus.ShiftForInsert(
                        e.FirstRow,
                        e.InsertedRows);

                this.pageCursor.Cursor =
                    this.pageCursor.Cursor.ShiftForInsert(
                        e.FirstRow,
                        e.InsertedRows);

                this.activeCell =
                    this.activeCell.ShiftForInsert(
                        e.FirstRow,
                        e.InsertedRows);

                this.____x__x__x_xxxxx_xxx__x =
                    this.____x__x__x_xxxxx_xxx__x.ShiftForInsert(
                        e.FirstRow,
                        e.InsertedRows);
            }
            else
            {
                // Unlike insertion, the delete shift is also given CellText.
                this.pageCursor.Anchor =
                    this.pageCursor.Anchor.ShiftForDelete(
                        e.FirstRow,
                        e.RemovedRows,
                        CellText);

                this.pageCursor.Focus =
                    this.pageCursor.Focus.ShiftForDelete(
                        e.FirstRow,
                        e.RemovedRows,
                        CellText);

                this.pageCursor.Cursor =
                    this.pageCursor.Cursor.ShiftForDelete(
                        e.FirstRow,
                        e.RemovedRows,
                        CellText);

                this.activeCell =
                    this.activeCell.ShiftForDelete(
                        e.FirstRow,
                        e.RemovedRows,
                        CellText);

                this.____x__x__x_xxxxx_xxx__x =
                    this.____x__x__x_xxxxx_xxx__x.ShiftForDelete(
                        e.FirstRow,
                        e.RemovedRows,
                        CellText);
            }
        }
    }
}
