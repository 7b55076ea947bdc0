/*
 * Part of a sheet class that draws with SkiaSharp. It places a rendered LaTeX preview in a bubble
 * above or below a text range, looks up per-word colors, a scale value and a string for a
 * position, and runs one pass over every word of every line. It also shades the parts of a
 * rectangle that reach into the margins and draws highlight rectangles for a range, with optional
 * marker pictures. Placement goes through _x__xx_____xxx___xxx. The wrapper at the top supplies a
 * CSharpMath renderer, so other callers can pass their own render function. The bubble rectangle
 * is kept in a field, and shared paints have their shaders swapped while drawing.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using System.Linq;
using Ixlerio._x___x_x____x___x____x__;
using CSharpMath.Rendering.FrontEnd;
using static Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_;
using CSharpMath.SkiaSharp;
using static WelreLio.__xxxx_xxx_x_x_x___x_x._x______xx__xxxxx____xx_;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Derives the end position as start moved forward by the LaTeX length, turns on tab
        /// alignment when the string contains a tab, and renders with a CSharpMath MathPainter. The
        /// tuple's color is always null, so the bubble gets the default background.
        /// </summary>
        private SKRect __xxx__x____x_xx___x_x(SKCanvas canvas, string latex, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start) => _x__xx_____xxx___xxx(
            canvas,
            latex,
            start,
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(start, latex.Length),
            WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.Contains(latex, '\t'),
            (string text)=>
                {
                    var painter = new MathPainter
                    {
                        LaTeX = text,
                        TextColor = __x_xx___x_xx_x__x__.__xxx__xx_x_x_x___x_xx_x,
                        ErrorColor = __x_xx___x_xx_x__x__._xx_x__xx_x_xxxxx_x___xx,
                        AntiAlias = true,
                    };
                    // Measures with a width of 2000 and scales down only when the result is wider
                    // than _x__x__x___x__x__x___xxx. For example, a width of 1000 against a limit
                    // of 500 gives scale 0.5 and a 500 by half-height picture. Narrower formulas
                    // keep scale 1 and are never enlarged.
                    var size = painter.Measure(2000).Size;
                    var scale = 1f;
                    if (size.Width > _x__x__x___x__x__x___xxx) scale = _x__x__x___x__x__x___xxx / size.Width;
                    size.Width *= scale;
                    size.Height *= scale;
                    // Records into a picture sized to the scaled bounds, so CullRect later gives
                    // the exact drawn size. Magnification has to be set before Draw so the output
                    // fits that recording rectangle.
                    using (var recorder = new SKPictureRecorder())
                    using (var recordCanvas = recorder.BeginRecording(new SKRect(0, 0, 
                        size.Width, size.Height)))
                    {
                        painter.Magnification = scale;
                        painter.Draw(recordCanvas);
                        return new Tuple<SKPicture, SKColor?>(recorder.EndRecording(), null);
                    }
                }
            );
        /// <summary>
        /// Lays out, and optionally draws, a bubble holding render(latex) next to the line
        /// rectangles of start and end. It returns the bubble path's bounds, or SKRect.Empty when
        /// the bubble fits neither above nor below. With a null canvas it only measures, although
        /// it still updates the stored bubble rectangle.
        /// </summary>
        private SKRect _x__xx_____xxx___xxx(SKCanvas canvas, string latex, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end, bool hasTab, Func<string, Tuple<SKPicture,SKColor?>> render)
        {
            var oLeftLine = _x__x__xx_x_x_x_xxxx____._xxx___x___xxx_x_xx_x__(start);
            var oRightLine = _x__x__xx_x_x_x_xxxx____._xxx___x___xxx_x_xx_x__(end);
            var picInfo = render(latex);
            var topPadding = _xx____x__x___xxx_xxx * 0.4f;
            var bottomPadding = _xx____x__x___xxx_xxx * 0.5f;
            // latexHeight comes from the picture's width and is used as the horizontal extent
            // below. latexWidth comes from its height and is used as the vertical extent. Each
            // adds topPadding on both sides.
            var latexHeight = picInfo.Item1.CullRect.Width + topPadding * 2;
            var latexWidth = picInfo.Item1.CullRect.Height + topPadding * 2;
            // The first choice is above the start line, with the anchor Down. If that would rise
            // past the top of the visible rectangle, the bubble moves below the end line with the
            // anchor Up. If it would then pass the bottom limit (the sum of the three fields),
            // nothing is drawn.
            var texTop = oLeftLine.Top - bottomPadding - latexWidth;
            var anchor = _x__x_x___xx___xxx_xx_x.Down;
            if (texTop < ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__().Top)
            {
                texTop = oRightLine.Bottom + bottomPadding;
                anchor = _x__x_x___xx___xxx_xx_x.Up;
                if (texTop + latexWidth > _xxx___xx_xx_x_x_xxxxxxx.__xx_x__xxxxx_____x__ + _x_x_xxx_x_xx____xx____ + _x_x___xxx___xxx_xxxx___)
                    return SKRect.Empty;
            }
            // left is the horizontal point the bubble aims at. With a tab it follows the line's
            // alignment mode. With start and end on one line it is the midpoint between them.
            // Otherwise it is centred between the line edge and the matching side of the area
            // spanning ___x__xx__x_______xxxxx to ___x__xx__x_______xxxxx +
            // _x__x__x___x__x__x___xxx.
            float left;
            if (hasTab)
            {
                __xxxx____x_xxx____x mode;
                string text;
                // Reads the alignment mode of the start line's text. The text returned through out
                // is not used here.
                mode = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_xxx__xxx__xxxx_x_(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx), out text);
                if (mode == __xxxx____x_xxx____x.Center)
                {
                    left = _x__x__x___x__x__x___xxx/2 + ___x__xx__x_______xxxxx;
                }
                else if (mode == __xxxx____x_xxx____x.Right)
                {
                    left = ___x__xx__x_______xxxxx + _x__x__x___x__x__x___xxx;
                }
                else
                {
                    left = ___x__xx__x_______xxxxx;
                }
            }
            // oLeftLine线终点和oRightLine线终点在同一高度
            else if (oLeftLine.Top == oRightLine.Top)
            {
                left = (oLeftLine.Right + oRightLine.Left) / 2;
            }
            // 图片在oLeftLine线上方
            else if (anchor == _x__x_x___xx___xxx_xx_x.Down)
            {
                left = (oLeftLine.Left + _x__x__x___x__x__x___xxx + ___x__xx__x_______xxxxx) / 2;
            }
            // 图片在oRightLine线下方
            else
            {
                left = (oRightLine.Right + ___x__xx__x_______xxxxx) / 2;
            }
            // Clamps the centre so the bubble stays inside the area. With offset 10, width 500 and
            // latexHeight 100, a left of 30 becomes max(30, 60) = 60, then min(60, 460) = 60, so
            // the bubble spans 10 to 110. When latexHeight is wider than the area, the Min applied
            // last wins and the bubble runs past the left side.
            var adjust = left;
            adjust = Math.Max(adjust, ___x__xx__x_______xxxxx + latexHeight / 2);
            adjust = Math.Min(adjust, _x__x__x___x__x__x___xxx + ___x__xx__x_______xxxxx - latexHeight / 2f);
            // Stores the bubble rectangle in a field so later code can read where the last bubble
            // went.
            _________xxxx_xx_x_xx___ = new SKRect(adjust - latexHeight * 0.5f, texTop, adjust + latexHeight * 0.5f, texTop + latexWidth);
            // The path uses the clamped rectangle but the unclamped left, plus padding-derived
            // sizes and the anchor. Its bounds can therefore be larger than the rectangle.
            var path = WelreLio.__xxxx_xxx_x_x_x___x_x._x______xx__xxxxx____xx_.__x____xxx_xxxxx_x__x_x_(_________xxxx_xx_x_xx___, topPadding / 2, bottomPadding, bottomPadding * 0.5f, left, anchor);
            if (canvas != null)
            {
                // A color from the render function overrides the default bubble fill.
                if (picInfo.Item2.HasValue)
                    ____xxx_x___xx_x____xxxx.Color = picInfo.Item2.Value;
                else
                   ____xxx_x___xx_x____xxxx.Color = __x_xx___x_xx_x__x__._x__x__xx_x_x_xxx_xx__x_;
                // The path is drawn with the fill paint and then with a second paint. The picture
                // is drawn last, inset by topPadding, so it sits on top of both.
                canvas.DrawPath(path, ____xxx_x___xx_x____xxxx);
                canvas.DrawPath(path, ___x___x____x_xxxx_xxxxx);
                canvas.DrawPicture(picInfo.Item1, adjust - latexHeight * 0.5f + topPadding, texTop + topPadding);
            }
            return path.Bounds;
        }
        /// <summary>
        /// Goes over every line from 0 to the last, collects each word that has a matching flag and
        /// lies within the whole-document range, and passes it to
        /// ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx. Words with the ____x_xxx____xxx_xx_xx_
        /// flag are skipped when excludeSecondary is true.
        /// </summary>
        internal void __xxx___x_xxxx__xxxxxx_(bool excludeSecondary)
        {
            _x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("", "%³Rc`þ±ñ6"), false);
            int from = 0;
            int len = ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1;
            var range = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(from, 0);
            var range2 = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(len, ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(len).Length);
            for (int i = from; i <= len; i++)
            {
                
                var sentences = _x____xxx___x_xxxxx_xxx_(i,
                    true, -1);
                // index restarts at zero for every line. It adds up the lengths already passed on
                // that line and is subtracted from each later word's start position.
                var index = 0;
                foreach (var sentence in sentences)
                {
                    foreach (____xx_x___xxxxx_x___x_x kanjiSentence in sentence)
                    {
                        foreach (_xx_x_xx_x____xxx_xxxxxx word in kanjiSentence.__xx__xxx___xxxxx__x_xx())
                        {
                            // Words with empty text are skipped, so a zero length is never passed
                            // on.
                            if (word.____xx_xxx_xx_x__x_xx_x_.Length <= 0) continue;
                            if (!(word.___xx_xx_x_xxx__x_xx__x >= range && word._x___x_x_x__x_______ <= range2)) continue;
                            if (
                                word._____xxx_x_x_xxx__x__ || 
                                word.___xx__x____xx____x___x_ ||
                                word.__x__xx_____x_____x___xx ||
                                (word.____x_xxx____xxx_xx_xx_ && !excludeSecondary) ||
                                word._x_xxx_x_x_xx__xx_x_xx_x)
                            {
                                var length = word.____xx_xxx_xx_x__x_xx_x_.Length;
                                // A one-character word at column 0 that has the
                                // ___xx__x____xx____x___x_ flag is handled as two characters long.
                                // The extra one also goes into index for the rest of the line.
                                if (word.___xx__x____xx____x___x_ && length == 1 && word._x___x_x_x__x_______.__x__x___xxx_x_____xxx_ == 0)
                                {
                                    length++;
                                }
                                ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(
                                    Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(word._x___x_x_x__x_______, -index), length,
                                    _xxx_xxxx_xx__x_x__x_xx_, out _);
                                index += length;
                            }
                        }
                    }
                }
            }
            _xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("é§¤¿¡»¤\u0080\u009F·c{{sqRB", "¥cr}}{ssqRB"));
        }
        /// <summary>
        /// Forwards directly to _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx with the same index.
        /// </summary>
        internal ___________xxxxx_x_x_xxx _xxx____xx_xx_x__xx_x_x_(int index) => _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(index);
        /// <summary>
        /// Fills three horizontal bands of rect with one paint and then draws the whole rect with
        /// __x___xx_xx_______x_. With th = 2 and a rect from 0 to 20, the top band is 0 to 2, the
        /// bottom band 18 to 20 and the middle 4 to 16. The strips from 2 to 4 and 16 to 18 are
        /// left out of these three fills.
        /// </summary>
        private void ___xx_x_x_xx___x_xx_xxx(SKCanvas canvas, SKRect rect, SKPaint paint)
        {
            var r1 = rect;
            var r2 = rect;
            var r3 = rect;
            float th = _x__x___x__x_x___x_xxx__ * 2;
            r1.Top += th * 2;
            r1.Bottom -= th * 2;
            r2.Bottom = r2.Top + th;
            r3.Top = r3.Bottom - th;
            canvas.DrawRect(r2, _x__xx_x____xxxx____x_xx);
            canvas.DrawRect(r1, _x__xx_x____xxxx____x_xx);
            canvas.DrawRect(r3, _x__xx_x____xxxx____x_xx);
            canvas.DrawRect(rect, __x___xx_xx_______x_);
        }

        /// <summary>
        /// Returns a fixed color for flagged lines. Otherwise it returns the color of the word at
        /// the position. A word color with alpha 0 counts as unset and falls back to the default,
        /// as does having no word at all.
        /// </summary>
        public SKColor _x__x__x_xx__x_x_x___xxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            if (____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(position.__x_x_xxx_x_xxxxx__x_xx))
                return __x_xx___x_xx_x__x__.__xx_xx_xx__xx_xxx__x__x;
            var wb = _x_x___x___xx_xxx_x_xxxx(position);
            if (wb == null)
                return __x_xx___x_xx_x__x__.___x_____x_xxxx__x___xxx;
            if (wb._xx___x__x____xxxxxx__x.Alpha != 0)
                return wb._xx___x__x____xxxxxx__x;
            return __x_xx___x_xx_x__x__.___x_____x_xxxx__x___xxx;
        }
        /// <summary>
        /// Works the same way as the color lookup above but for the other word color, with its own
        /// flagged-line and default values.
        /// </summary>
        public SKColor ___xx_xxx________x_x___x(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            if (____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(position.__x_x_xxx_x_xxxxx__x_xx))
                return __x_xx___x_xx_x__x__.____x_____xxxxx__xxxx_x;
            var wb = _x_x___x___xx_xxx_x_xxxx(position);
            if (wb == null)
                return __x_xx___x_xx_x__x__.__xxx__xx_x_x_x___x_xx_x;
            if (wb._x__x______x_xx__x__.Alpha != 0)
                return wb._x__x______x_xx__x__;
            return __x_xx___x_xx_x__x__.__xxx__xx_x_x_x___x_xx_x;
        }
        /// <summary>
        /// Gives 1f for flagged lines and for positions with no word. Otherwise it returns the
        /// word's own value without any range check.
        /// </summary>
        public float ______xxx__x__xx__(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            if (____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(position.__x_x_xxx_x_xxxxx__x_xx))
                return 1f;
            var wb = _x_x___x___xx_xxx_x_xxxx(position);
            if (wb == null)
                return 1f;
            return wb.__xxxx___x_____x_xxx_x;
        }
        /// <summary>
        /// A flagged line, or a word whose boolean flag is set, gives the _x__________xxx__x__xx_x
        /// constant. Otherwise the word's string is used, falling back to ______xxxx_xx___xx_x__xx
        /// when it is null or when there is no word.
        /// </summary>
        public string __xx_xx_____xx____x_xx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            if (____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(position.__x_x_xxx_x_xxxxx__x_xx))
                return Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_._x__________xxx__x__xx_x;
            var wb = _x_x___x___xx_xxx_x_xxxx(position);
            if (wb == null)
                return Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_.______xxxx_xx___xx_x__xx;
            var str = wb._____xx_xxxx_xxx_xx___xx == null ? Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_.______xxxx_xx___xx_x__xx : wb._____xx_xxxx_xxx_xx___xx;
            if (wb._x_x__xx__xx_x_xxxxx___)
            {
                str = Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_._x__________xxx__x__xx_x;
            }
            return str;
        }
        /// <summary>
        /// Returns null at once while _x__x_xxx_x_x____x___xx_ is false. Otherwise it returns the
        /// first word, in enumeration order, whose span from start to start+length includes the
        /// position's column at both ends. A column exactly between two adjacent words therefore
        /// matches the earlier word. Only columns are compared, and the line is chosen by the
        /// enumeration argument.
        /// </summary>
        private _xx_x_xx_x____xxx_xxxxxx _x_x___x___xx_xxx_x_xxxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx position)
        {
            if (!_x__x_xxx_x_x____x___xx_)
                return null;
            foreach (var list1 in _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(position.__x_x_xxx_x_xxxxx__x_xx, false))
            {
                foreach (____xx_x___xxxxx_x___x_x sentence in list1)
                {
                    foreach (_xx_x_xx_x____xxx_xxxxxx word in sentence.__xx__xxx___xxxxx__x_xx())
                    {
                        if (word._x___x_x_x__x_______.__x__x___xxx_x_____xxx_ <= position.__x__x___xxx_x_____xxx_ && word._x___x_x_x__x_______.__x__x___xxx_x_____xxx_ + word.____xx_xxx_xx_x__x_xx_x_.Length >= position.__x__x___xxx_x_____xxx_)
                        {
                            return word;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Shades the parts of rect that reach into a margin of width M on each side. M is
        /// _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____. A left overlap is filled up to M with
        /// one paint and a right overlap from the width minus M with another. Bottom and top
        /// overlaps get a gradient band, a solid fill beyond it, and rounded gradient corners.
        /// </summary>
        private void __xxxxxx_x_xx___xx___xxx(SKCanvas canvas, SKRect rect)
        {
            var superTop = rect;
            if (superTop.Left < _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____)
            {
                superTop.Right = _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                canvas.DrawRect(superTop, _x_xxxx_xxx_x_x_xxx_);
            }
            superTop = rect;
            if (superTop.Right > _xx_x_xx___x__xxx_xx___x - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____)
            {
                superTop.Left = _xx_x_xx___x__xxx_xx___x - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                canvas.DrawRect(superTop, _xx__xxx_xxx_xxxx_x__x);
            }
            superTop = rect;
            // The bottom band runs from height-1-M down to height-1 across the inner width, with a
            // gradient from top to bottom. The part of rect below the band is filled solid.
            if (superTop.Bottom > ____x___xxx___xx_x____x - 1 - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____)
            {
                superTop.Top = ____x___xxx___xx_x____x - 1 - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                superTop.Bottom = ____x___xxx___xx_x____x - 1;
                superTop.Left = _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                superTop.Right = _xx_x_xx___x__xxx_xx___x - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                // The gradient paint is shared, so its previous shader is disposed before a new
                // one is assigned. The last shader stays on the paint after this method returns.
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, superTop.Top),
                    new SKPoint(0, superTop.Bottom),
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superTop, _xxx_xxx_x_xxx_xx_xx_xxx);
                var superBottom = rect;
                superBottom.Top = superTop.Bottom;
                canvas.DrawRect(superBottom, _xx_xx__xx__x_x__x_x);
                // The corner areas outside the inner width use radial gradients of radius M
                // centred on the inner corners of the band. This lets the band's shading curve
                // around the ends.
                var superLeftTop = superTop;
                superLeftTop.Left = 0;
                superLeftTop.Right = superTop.Left;
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateRadialGradient(
                    new SKPoint(superLeftTop.Right, superLeftTop.Top),
                    _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____,
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superLeftTop, _xxx_xxx_x_xxx_xx_xx_xxx);
                superLeftTop.Left = superTop.Right;
                superLeftTop.Right = _xx_x_xx___x__xxx_xx___x;
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateRadialGradient(
                    new SKPoint(superLeftTop.Left, superLeftTop.Top),
                    _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____,
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superLeftTop, _xxx_xxx_x_xxx_xx_xx_xxx);
            }
            superTop = rect;
            // The top case mirrors the bottom one: a band from 0 to M with the gradient reversed.
            // The solid fill covers only the part of rect above y = 0.
            if (superTop.Top < _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____)
            {
                superTop.Top = 0;
                superTop.Bottom = _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                superTop.Left = _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                superTop.Right = _xx_x_xx___x__xxx_xx___x - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____;
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, superTop.Bottom),
                    new SKPoint(0, superTop.Top),
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superTop, _xxx_xxx_x_xxx_xx_xx_xxx);
                var superBottom = rect;
                superBottom.Bottom = superTop.Top;
                canvas.DrawRect(superBottom, _xx_xx__xx__x_x__x_x);
                var superLeftTop = superTop;
                superLeftTop.Left = 0;
                superLeftTop.Right = superTop.Left;
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateRadialGradient(
                    new SKPoint(superLeftTop.Right, superLeftTop.Bottom),
                    _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____,
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superLeftTop, _xxx_xxx_x_xxx_xx_xx_xxx);
                superLeftTop.Left = superTop.Right;
                superLeftTop.Right = _xx_x_xx___x__xxx_xx___x;
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader?.Dispose();
                _xxx_xxx_x_xxx_xx_xx_xxx.Shader = SKShader.CreateRadialGradient(
                    new SKPoint(superLeftTop.Left, superLeftTop.Bottom),
                    _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____,
                    _x__xx_____xx__x___xx_,
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRect(superLeftTop, _xxx_xxx_x_xxx_xx_xx_xxx);
            }
        }
        /// <summary>
        /// Returns the rectangles covering start to end, using an empty clip and both flags false.
        /// The extra output is discarded.
        /// </summary>
        public List<SKRect> ___xxxxx_x__x_x_xx_xxxxx(Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end)
            => _x__x__xx_x_x_x_xxxx____.__x_xxxx_x__xxxx_x_x____(start, end, SKRect.Empty, false, false, out _);
        /// <summary>
        /// Draws the highlight rectangles for start to end that meet clip. While extend is set and
        /// the deadline field is still later than UtcNow, outer edges that sit on one rectangle's
        /// edges are widened to the matching edges of another. A non-null markPaint also draws a
        /// scaled picture at each returned point inside the clip.
        /// </summary>
        private void __xx_x___x___xxx__x_xx_(SKCanvas canvas, SKRect clip, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx end, SKPaint paint, bool extend, SKPaint markPaint)
        {
            var ret = _x__x__xx_x_x_x_xxxx____.__x_xxxx_x__xxxx_x_x____(start, end, clip, true, true, out var gg);
            if (ret.Count == 1)
            {
                var firstRet = ret.First();
                if (extend && _xxxxx__xx_xx___x_x_x_x_ > DateTime.UtcNow)
                {
                    if (firstRet.Left == _xxxx_xx_x___x_x__xx_xx.Left)
                        firstRet.Left = _xx__xx_x________xxxxx_.Left;
                    if (firstRet.Right == _xxxx_xx_x___x_x__xx_xx.Right)
                        firstRet.Right = _xx__xx_x________xxxxx_.Right;
                    // SKRect is a struct, so the changed copy must be written back into the list
                    // or the widening is lost.
                    ret[0] = firstRet;
                }
            }
            else if (ret.Count > 1)
            {
                var firstRet = ret.First();
                var lastRet = ret.Last();
                if (extend && _xxxxx__xx_xx___x_x_x_x_ > DateTime.UtcNow)
                {
                    // With several rectangles, the first is widened on the left and the last on
                    // the right only when its top also matches. This limits the change to the line
                    // where that edge lies.
                    if (firstRet.Left == _xxxx_xx_x___x_x__xx_xx.Left && firstRet.Top == _xxxx_xx_x___x_x__xx_xx.Top)
                        firstRet.Left = _xx__xx_x________xxxxx_.Left;
                    if (lastRet.Right == _xxxx_xx_x___x_x__xx_xx.Right && lastRet.Top == _xxxx_xx_x___x_x__xx_xx.Top)
                        lastRet.Right = _xx__xx_x________xxxxx_.Right;
                    ret[0] = firstRet;
                    ret[ret.Count - 1] = lastRet;
                }
            }
            foreach (var rect in ret)
            {
                if (rect.IntersectsWith(clip))
                    canvas.DrawRect(rect, paint);
            }
            if (markPaint != null)
            {
                // clip is a copy of the caller's value, so growing its bottom by 40 affects only
                // this check. It also lets marks just below the visible area still be drawn.
                clip.Bottom += 40;
                foreach (var p in gg)
                {
                    if (clip.Contains(p))
                    {
                        canvas.Save();
                        canvas.Translate(p.X,p.Y);
                        // The scale is the field divided by 100, so a value of 150 draws the
                        // picture at 1.5 times its size. Save and Restore undo the translate and
                        // scale for each mark.
                        canvas.Scale(__x_xxx_x___xx___x__xx_ / 100f);
                        canvas.DrawPicture(____xxx__xxx__x_xx_xx__);
                        canvas.Restore();
                    }
                }
            }
        }
    }
}
