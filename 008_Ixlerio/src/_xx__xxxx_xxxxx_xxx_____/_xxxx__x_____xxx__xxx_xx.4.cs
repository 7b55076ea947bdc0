/*
 * Lays out and paints popup boxes that show either a LaTeX formula or a piece of markdown text
 * next to a range of the sheet, each with an arrow pointing at that range. Both box builders pass
 * a callback that records their content into an SKPicture, and one shared layout method maps the
 * range to screen rectangles, places the box, clamps it sideways and draws it. Four style lookups
 * find the table cell under a position to choose foreground and background colors, a size factor
 * and a font name, with fixed values for code lines. The rest of the file strips flagged cells out
 * of the text, paints the edge shadows and a striped rectangle, and maps a range to its
 * rectangles.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using CSharpMath.Atom;
using CSharpMath.SkiaSharp;
using CSharpMath.Rendering.FrontEnd;
using System.Linq;
using System.Collections.Concurrent;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Ixlerio._x__xxx_xxxxx___x__x;
using WelreLio._xxxxxx__x___xxx_xxxx_;
using table_edge = WelreLio._xxxxxx__x___xxx_xxxx_.___x_____x_x___xxx_x_x_x._x_xxxxxxxxx_x__x_x___x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    // View for the current sheet (with the editor)

    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Looks up what sits at the position and, when something is found, returns the document
        /// text between its two stored positions; null means nothing was found there.
        /// </summary>
        string _xxxx_xxx__x_x_xx_x__x__(____xxx_xx__x_x__xxx____ position)
        {
            if (___x_xxx___xxx_x_x___x__.__xxxxxxxxxxxx_xx_xx__x_(position, out var found))
            {
                var ret = ___x_xxx___xxx_x_x___x__.GetText(found.__xxx_xx___x_xxxx_xx_xx, found.__xx__xx__xx_xxx__xx_x__, false);

                return ret;
            }

            return null;
        }

        /// <summary>
        /// Builds the markdown box for a range. The text comes from the provider delegate when one
        /// is set (it may also supply a color through its out parameter), otherwise from the
        /// escaped name, with null turned into an empty string. The box uses no tab-based
        /// alignment, so it is centred on the range.
        /// </summary>
        SKRect _x_xxxx_x_______xxx__x__(SKCanvas canvas, string name, ____xxx_xx__x_x__xxx____ start, ____xxx_xx__x_x__xxx____ end)
        {
            return __xxx_x_x_xxxxxx__xxx_(canvas, name, start, end, false, source =>
            {
                var painter = new __x_x_x___x__x_xxx__x_(new _xxxxx___x__xxx_x__xx_xx());
                painter.______xx___x_x____xxxx(__xx_xx___xx_x__xx__x_x_._xx__xxxx_xxxxxxx_xxxxxx, false);

                SKColor? color = null;
                string text;

                if (__xx_xx___xx_x__xx__x_x_._____x__x___x_xxx_____x != null)
                    text = __xx_xx___xx_x__xx__x_x_._____x__x___x_xxx_____x?.Invoke(out color);
                else
                    text = MarkdownLineParser.Escape(name, false) ?? "";

                painter._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(painter._x__x_x____xxxx__x_xxxxx.FirstBlock, text);

                // The box text is set to 90% of the size taken from the shared settings, so it
                // reads smaller than the sheet text.
                painter._x__x_x_x_x_x_x_xx__x_x = (int)(__xx_xx___xx_x__xx__x_x_._x__x_x_x_x_x_x_xx__x_x * 0.9f);
                painter.__xx_____xxxx_x_xxx___x_ = true;

                // The content is laid out at the available width minus three spacing units, so the
                // padding added around it by the layout method still fits inside the text area.
                var pic = painter._______x__x__xx_xxxx__(__x_xxxxx_____x__xx____x - __xx_x__x_xx__x__xx_xx__ * 3,
                    __x_xxxxx_____x__xx____x / 2, 0, 0f, 0, true);

                return (pic, color);
            });
        }

        /// <summary>
        /// Builds the formula box for a LaTeX string starting at start. The end is start moved by
        /// the string length, and a tab inside the string makes the box follow the alignment of its
        /// line instead of the range.
        /// </summary>
        SKRect _xxxxx___x_xxx__xx_xx(SKCanvas canvas, string text, ____xxx_xx__x_x__xxx____ start)
        {
            var end = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(start, text.Length);
            var hasTab = text.Contains('\t');

            return __xxx_x_x_xxxxxx__xxx_(canvas, text, start, end, hasTab, latex =>
            {
                var painter = new MathPainter
                {
                    LaTeX = latex,
                    TextColor = ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x,
                    ErrorColor = ____x_x___x___xx__xxxx_x.__x___x_xx_xxxx_x_xx__x_,
                    AntiAlias = true
                };

                // when exceeding the width, scale downwards
                var size = painter.Measure(2000).Size;
                // Formulas are never enlarged, only shrunk. For example, a formula measured at
                // 1000 wide with 800 available gives a zoom of 0.8, and both width and height are
                // scaled by it, so the proportions stay the same.
                var zoom = 1f;

                if (size.Width > __x_xxxxx_____x__xx____x)
                    zoom = __x_xxxxx_____x__xx____x / size.Width;

                size.Width *= zoom;
                size.Height *= zoom;

                // The picture is recorded at the scaled size so that its CullRect, which the
                // layout method uses for the box size, matches what is drawn.
                using var recorder = new SKPictureRecorder();
                using var recordingCanvas = recorder.BeginRecording(new SKRect(0, 0, size.Width, size.Height));

                painter.Magnification = zoom;
                painter.Draw(recordingCanvas, (TextAlignment)10);

                var pic = recorder.EndRecording();

                // No color is returned, so the layout method falls back to its default box fill.
                return (pic, null)!;
            });
        }

        /// <summary>
        /// Places and draws a box for the picture produced by render. Start and end are mapped to
        /// rectangles, and the box gets padding of 0.4 units on each side and a gap of 0.5 units to
        /// the text. It always stores the box rectangle in the field set below, even when canvas is
        /// null. With a null canvas it only measures and returns the bounds of the box outline.
        /// </summary>
        SKRect __xxx_x_x_xxxxxx__xxx_(SKCanvas canvas, string text, ____xxx_xx__x_x__xxx____ start, ____xxx_xx__x_x__xxx____ end, bool alignFromText, Func<string, (SKPicture pic, SKColor? color)> render)
        {
            var a = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(start);
            var b = __x_xx_xx_x____x_xx____x.____x_x__xxx__x_xx_x___x(end);

            var (pic, color) = render(text);

            var table_arrow_space = __xx_x__x_xx__x__xx_xx__ * 0.4f;
            var box_b = __xx_x__x_xx__x__xx_xx__ * 0.5f;
            var box_w = pic.CullRect.Width + table_arrow_space * 2;
            var box_h = pic.CullRect.Height + table_arrow_space * 2;

            // The first choice is above the start rectangle, with the arrow on the bottom edge of
            // the box.
            var box_t = a.Top - box_b - box_h;
            var tb_ = table_edge.b_;

            if (box_t < __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx().Top)
            {
                // the formula box is too close to the top of the sheet,
                // so move it below the fields
                box_t = b.Bottom + box_b;
                tb_ = table_edge.t_;

                // If the box placed below the end would run past the bottom limit, no box is shown
                // and an empty rectangle is returned. The picture is not drawn and the stored box
                // field keeps its earlier value.
                if (box_t + box_h > __xx__x_xxxxx__x__xx__._xxx____xx_xx__xxxx__xxx + __xxxx__xxxxx_x_xxxxx_x_ + __x________xxx__x_xxx_)
                {
                    var empty = SKRect.Empty;
                    return empty;
                }
            }

            float box_x;

            if (alignFromText)
            {
                // Follows the markdown alignment of the line: centre, right edge, or by default
                // the left edge of the text area.
                switch (MarkdownLineParser.ParseAlignment(___x_xxx___xxx_x_x___x__.GetLineText(start.Line), out _))
                {
                    case _xx_xxxx__x___x_xx_x_x_x.Center:
                        box_x = __x_xxxxx_____x__xx____x / 2 + ___xxxxx_xxxx_x___x___xx;
                        break;
                    case _xx_xxxx__x___x_xx_x_x_x.Right:
                        box_x = ___xxxxx_xxxx_x___x___xx + __x_xxxxx_____x__xx____x;
                        break;
                    default:
                        box_x = ___xxxxx_xxxx_x___x___xx;
                        break;
                }
            }
            else if (a.Top == b.Top)
            {
                // When start and end are on the same line, the box is centred between the right of
                // the start rectangle and the left of the end rectangle.
                box_x = (a.Right + b.Left) / 2;
            }
            else if (tb_ == table_edge.b_)
            {
                // When the range spans lines and the box is above, the box is centred between the
                // start and the right edge of the text area. When it is below, it is centred
                // between the left edge and the end.
                box_x = (a.Left + __x_xxxxx_____x__xx____x + ___xxxxx_xxxx_x___x___xx) / 2;
            }
            else
            {
                box_x = (b.Right + ___xxxxx_xxxx_x___x___xx) / 2;
            }

            // The arrow keeps the unclamped position, so it still points at the text when the box
            // below is pushed inside the bounds.
            var arrow_x = box_x;

            // This keeps the whole box within the text area. For example, with a left edge of 20,
            // a width of 600 and a box 200 wide, the centre is held between 120 and 520.
            box_x = Math.Max(box_x, ___xxxxx_xxxx_x___x___xx + box_w / 2); // left bound
            box_x = Math.Min(box_x, __x_xxxxx_____x__xx____x + ___xxxxx_xxxx_x___x___xx - box_w / 2); // right bound

            ____xxx___x_xxx____xx__ = new SKRect(box_x - box_w * 0.5f, box_t, box_x + box_w * 0.5f, box_t + box_h);

            // The outline uses a corner value of half the padding and an arrow sized from the gap,
            // drawn at arrow_x on the chosen edge.
            var path = ___x_____x_x___xxx_x_x_x.__x______xx__x_xx_xxx_x_(____xxx___x_xxx____xx__, table_arrow_space / 2, box_b, box_b * 0.5f, arrow_x, tb_);

            if (canvas is not null)
            {
                // unpainted when executed with a null canvas

                _xx_x__xx_xxx__xxxx_x.Color = color ?? ____x_x___x___xx__xxxx_x._xx_x_xxx_x_x__x___xx___;

                // The fill paint gets the color returned by render, or the default, and is drawn
                // first. The second paint is drawn over it, and then the picture is drawn inside
                // the padding.
                canvas.DrawPath(path, _xx_x__xx_xxx__xxxx_x);
                canvas.DrawPath(path, _x____x__x_x__x_x_xx__x);
                canvas.DrawPicture(pic, box_x - box_w * 0.5f + table_arrow_space, box_t + table_arrow_space);
            }

            return path.Bounds;
        }

        /// <summary>
        /// Deletes the text of every non-empty cell in the document that has any of the checked
        /// flags; the fourth flag counts only when keepSpecial is false. It runs between two calls
        /// that each pass a pair result built from two strings.
        /// </summary>
        internal void __x_xxxxx__xxxx_x__xx_xx(bool keepSpecial)
        {
            _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("", ""), false);

            var first = 0;
            var last = ___x_xxx___xxx_x_x___x__.LineCount - 1;

            var from = new ____xxx_xx__x_x__xxx____(first, 0);
            var to = new ____xxx_xx__x_x__xxx____(last, ___x_xxx___xxx_x_x___x__.GetLineText(last).Length /* end of the last table name */);

            for (var i = first; i <= last; i++)
            {
                var rows = _xxx__xxx__xx_xxxx_x__xx(i, true, -1);

                // Deleting text shifts the later cells of the same line to the left, so each
                // delete position is moved back by the total already removed from that line. The
                // count starts again at zero on every line because other lines do not move.
                var offset = 0;

                foreach (var row in rows)
                {
                    foreach (____x_x_xxx__xx_xxxx_x_ table in row)
                    {
                        foreach (var cell in table._____x_xxxxxxxx__x_xx_())
                        {
                            // The range check covers the whole document, from the first column of
                            // the first line to the end of the last line.
                            if (cell._xxx_xx_xxxx_x__x_x_xx.Length > 0
                                && cell._______x__xxxxxxxx_x_x >= from
                                && cell.__xx__x__x_x__x__xxx_xxx <= to)
                            {
                                if (cell._x__xxxx__x__x__xxx_xx_
                                    || cell._x_x__x_xxxx_x___x__xx__
                                    || cell.__x__x_x__x_x_x_x__x_x_x
                                    || (cell._x_x_x___xxxxx__x_____x && !keepSpecial)
                                    || cell._x_x_____xx__xxx__x_x)
                                {
                                    var length = cell._xxx_xx_xxxx_x__x_x_xx.Length;

                                    if (cell._x__xxxx__x__x__xxx_xx_ && length == 1 && cell.__xx__x__x_x__x__xxx_xxx.Column == 0)
                                    {
                                        // if this is the first, then account for the left padding
                                        length++;
                                    }

                                    ___x_xxx___xxx_x_x___x__.DeleteText(____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(cell.__xx__x__x_x__x__xxx_xxx, -offset), length, __x__xxx_________x__x_xx, out _);

                                    offset += length;
                                }
                            }
                        }
                    }
                }
            }

            _________x_x_xxx________(_________xx_x_x__x__x__x("\u0017)>5\u0017\r.\u001A\u0011ÉêàòÄÈÙÛ", "¹ÁL}Ó¦"));
        }

        /// <summary>
        /// Forwards the index to the lookup on the shared object and returns its result unchanged.
        /// </summary>
        internal __xxx___xxx_xx______x __xx__x_____x___xxxx__xx(int index)
        {
            return __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(index);
        }

        /// <summary>
        /// Draws three filled strips with one paint and then the full bounds with the other paint.
        /// For example, if the stored value is 3, then h is 6: on bounds 0 to 100 high, the middle
        /// runs from 12 to 88, and the end strips run from 0 to 6 and from 94 to 100.
        /// </summary>
        void ___xx_xx__xxx______x___x(SKCanvas canvas, SKRect bounds, SKPaint paint)
        {
            var r = bounds;
            var b = bounds;
            var l = bounds;

            var h = __xx_x______xxxxxx_xxx_ * 2;

            r.Top += h * 2f;
            r.Bottom -= h * 2f;

            b.Bottom = b.Top + h;
            l.Top = l.Bottom - h;

            canvas.DrawRect(b, _xx__x_x__x___xxx____x);
            canvas.DrawRect(r, _xx__x_x__x___xxx____x);
            canvas.DrawRect(l, _xx__x_x__x___xxx____x);
            canvas.DrawRect(bounds, _xxx_____x_xx__x__xxx_x);
        }

        /// <summary>
        /// Code lines always get a fixed color. Otherwise a cell color is used only if its alpha is
        /// non-zero, and a transparent cell color or no cell gives the default.
        /// </summary>
        public SKColor _xxxxx____x_xxxxxxx____x(____xxx_xx__x_x__xxx____ position)
        {
            if (___x_xxx___xxx_x_x___x__.IsCodeLine(position.Line))
                return ____x_x___x___xx__xxxx_x._x__x_x____x_x_xx_____xx;

            if (_xxx_x_x_____xx_x____xx(position) is { } col)
            {
                if (col.__x___x___x__x__x_x_x_x_.Alpha != 0)
                    return col.__x___x___x__x__x_x_x_x_;

                return ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x;
            }

            return ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x;
        }

        /// <summary>
        /// Uses the same rules as the color lookup above, but with the cell's other color and a
        /// different pair of defaults.
        /// </summary>
        public SKColor _____x_x_____xx__xxxx_xx(____xxx_xx__x_x__xxx____ position)
        {
            if (___x_xxx___xxx_x_x___x__.IsCodeLine(position.Line))
                return ____x_x___x___xx__xxxx_x._xx_x___xxxxxxxxxx_x__;

            if (_xxx_x_x_____xx_x____xx(position) is { } col)
            {
                if (col.__x_______xxx____x__xx__.Alpha != 0)
                    return col.__x_______xxx____x__xx__;

                return ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x;
            }

            return ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x;
        }

        /// <summary>
        /// Returns the size factor of the cell under the position, or 1 for code lines and
        /// positions without a cell.
        /// </summary>
        public float __x_xxxx_x_xxxx____x_xxx(____xxx_xx__x_x__xxx____ position)
        {
            if (___x_xxx___xxx_x_x___x__.IsCodeLine(position.Line))
                return 1f;

            if (_xxx_x_x_____xx_x____xx(position) is { } col)
                return col._____xxx___xx_xxx__x_xxx;

            return 1f;
        }

        /// <summary>
        /// The cell's font is used when set; the flag on the cell forces the code font, as code
        /// lines always get.
        /// </summary>
        public string __x_x_x_xxxxxx__x_x_x__x(____xxx_xx__x_x__xxx____ position)
        {
            if (___x_xxx___xxx_x_x___x__.IsCodeLine(position.Line))
                return _xxx_x_x____x_x___x_xx.___x_xx_x__x_xx__x__x_x_.__x_x__x_xx__x___xx_xxx_;

            if (_xxx_x_x_____xx_x____xx(position) is { } col)
            {
                var txt = col.__x_x__xx___xxx__x__x__ ?? _xxx_x_x____x_x___x_xx.___x_xx_x__x_xx__x__x_x_.__x__x__xxx___xxxx_xx_x_;

                if (col.__x__x_xx_xxxx_x_xx__xxx)
                    txt = _xxx_x_x____x_x___x_xx.___x_xx_x__x_xx__x__x_x_.__x_x__x_xx__x___xx_xxx_;

                return txt;
            }

            return _xxx_x_x____x_x___x_xx.___x_xx_x__x_xx__x__x_x_.__x__x__xxx___xxxx_xx_x_;
        }

        /// <summary>
        /// Returns the first cell on the line whose column range contains the position, or null
        /// when the enabling flag is off or no cell matches. Both ends are inclusive, so a position
        /// just after a cell's last character still belongs to that cell.
        /// </summary>
        _x__x_x_____xxxx_xx_x_x_ _xxx_x_x_____xx_x____xx(____xxx_xx__x_x__xxx____ position)
        {
            if (!_xxx_____xxx_____x_xx__x)
                return null;

            foreach (var row in __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(position.Line, false))
            {
                foreach (var table in row)
                {
                    foreach (var cell in ((____x_x_xxx__xx_xxxx_x_)table)._____x_xxxxxxxx__x_xx_())
                    {
                        if (cell.__xx__x__x_x__x__xxx_xxx.Column
                            <= position.Column
                            && cell.__xx__x__x_x__x__xxx_xxx.Column
                                + cell._xxx_xx_xxxx_x__x_x_xx.Length
                                >= position.Column)
                        {
                            return cell;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Paints a shadow on each side of the sheet that the bounds reach within the margin width.
        /// Left and right are plain rectangles, while bottom and top use a linear gradient with
        /// radial gradients in the corners.
        /// </summary>
        void _x_x__xx_xx_xxxxxx__xxxx(SKCanvas canvas, SKRect bounds)
        {
            var rect = bounds;

            if (rect.Left < MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx)
            {
                rect.Right = MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                canvas.DrawRect(rect, _xx_x_x___x_x_xxx_x_xx);
            }

            rect = bounds;

            if (rect.Right > ___x_x__xx_____x_x___ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx)
            {
                rect.Left = ___x_x__xx_____x_x___ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                canvas.DrawRect(rect, _x_x__xx_______xx__xx_xx);
            }

            rect = bounds;

            if (rect.Bottom > ___xx_xx____xxxx_x_x_ - 1 /* some off-by-one error would show our shadow */ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx)
            {
                rect.Top = ___xx_xx____xxxx_x_x_ - 1 - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                rect.Bottom = ___xx_xx____xxxx_x_x_ - 1;
                rect.Left = MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                rect.Right = ___x_x__xx_____x_x___ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;

                // The paint's old shader is disposed before each replacement, because each new
                // gradient replaces it and the old native shader would otherwise stay allocated.
                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateLinearGradient(new SKPoint(0, rect.Top), new SKPoint(0, rect.Bottom), __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(rect, ____x_x_x_x_x_xxx_xxx_x);

                // Everything of the bounds below the shadow band is filled with the paint for the
                // area outside the sheet.
                var dummyrect = bounds;
                dummyrect.Top = rect.Bottom;
                canvas.DrawRect(dummyrect, _xxx___xx__xxxxx_xx_xxx);

                var lft = rect;

                lft.Left = 0;
                lft.Right = rect.Left;

                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                // Each corner gradient is centred on the inner corner of the band with the margin
                // as its radius, so the corner shadow joins the straight band.
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateRadialGradient(new SKPoint(lft.Right, lft.Top), MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(lft, ____x_x_x_x_x_xxx_xxx_x);

                var rgt = rect;

                rgt.Left = rect.Right;
                rgt.Right = ___x_x__xx_____x_x___;

                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateRadialGradient(new SKPoint(rgt.Left, rgt.Top), MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(rgt, ____x_x_x_x_x_xxx_xxx_x);
            }

            rect = bounds;

            if (rect.Top < MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx)
            {
                rect.Top = 0;
                rect.Bottom = MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                rect.Left = MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
                rect.Right = ___x_x__xx_____x_x___ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;

                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateLinearGradient(new SKPoint(0, rect.Bottom), new SKPoint(0, rect.Top), __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(rect, ____x_x_x_x_x_xxx_xxx_x);

                // As at the bottom, the part of the bounds above the top band is filled with the
                // outside paint.
                var dummyrect = bounds;
                dummyrect.Bottom = rect.Top;
                canvas.DrawRect(dummyrect, _xxx___xx__xxxxx_xx_xxx);

                var lft = rect;

                lft.Left = 0;
                lft.Right = rect.Left;

                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateRadialGradient(new SKPoint(lft.Right, lft.Bottom), MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(lft, ____x_x_x_x_x_xxx_xxx_x);

                var rgt = rect;

                rgt.Left = rect.Right;
                rgt.Right = ___x_x__xx_____x_x___;

                ____x_x_x_x_x_xxx_xxx_x.Shader?.Dispose();
                ____x_x_x_x_x_xxx_xxx_x.Shader = SKShader.CreateRadialGradient(new SKPoint(rgt.Left, rgt.Bottom), MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);

                canvas.DrawRect(rgt, ____x_x_x_x_x_xxx_xxx_x);
            }
        }

        /// <summary>
        /// Returns the rectangles that cover the range from one position to the other, as computed
        /// by the position mapper with an empty starting rectangle and both options off.
        /// </summary>
        public List<SKRect> _xx_xxx____xx_x___xxx(____xxx_xx__x_x__xxx____ from, ____xxx_xx__x_x__xxx____ to)
            => __x_xx_xx_x____x_xx____x.__x_xxxx__x_____x__x__x_(from, to, SKRect.Empty, false, false, out _);
    }
}
