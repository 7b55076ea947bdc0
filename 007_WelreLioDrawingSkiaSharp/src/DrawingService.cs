/*
 * Implements the platform graphics interface on top of a SkiaSharp canvas that SetCurrentSurface
 * supplies. Straight and Bezier line segments from the four-point DrawPath are not drawn at once;
 * they collect in a shared pending path. BeginPath draws that pending path when a drawing or text
 * pass begins, when line style changes, or when any other drawing method except ResetDrawing
 * starts, so the canvas receives shapes in call order. Paint objects live in fields and are
 * changed on each call. Images are drawn over a vertical gradient, rendered by a per-frame cache
 * whose passes BeginOfDrawing and BeginTextDrawing start, and text is drawn and measured run by
 * run so that variation runs get their own typeface.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio.API.Drawing;
using WelreLio.API.Drawing.Geometry.PathCommands;
using WelreLio.API.Drawing.Images;
using WelreLio.Common;
using WelreLio.Model.Styling;
using WelreLio.SkiaCommon;
using WelreLio.SkiaCommon.Text;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class DrawingService : API.Drawing.IPlatformGraphics
    {
        #region Constants
        /// <summary>
        /// Multiplies the height returned by MeasureText; at 1 the font's ascent plus descent is
        /// returned unchanged.
        /// </summary>
        private const Single HeightFactor = 1f;
        private const Single CursiveSkewFactor = -0.75f;
        #endregion

        #region Private fields
        /// <summary>
        /// Unset until SetCurrentSurface runs, so that call must come before anything that draws,
        /// clips or restores.
        /// </summary>
        private SKCanvas _canvas;
        /// <summary>
        /// Segments appended to _pendingPath since the last flush; a nonzero count tells BeginPath
        /// the path still has to be drawn.
        /// </summary>
        private int _pendingSegmentCount;
        /// <summary>
        /// Holds the segments from the four-point DrawPath, all of which are stroked with the
        /// single _linePaint when flushed.
        /// </summary>
        private SKPath _pendingPath;
        /// <summary>
        /// Tracks whether _linePaint currently carries the dash effect, so DrawPath can detect a
        /// change of dashing as a style change.
        /// </summary>
        private bool _isDashed;
        /// <summary>
        /// The effect _linePaint had before dashing was switched on, put back when dashing is
        /// switched off.
        /// </summary>
        private SKPathEffect _savedPathEffect;
        private readonly ImageManager _imageManager;
        private readonly ISkiaTypefaceManager _typefaceManager;

        private SKPaint _imagePaint = new SKPaint { IsAntialias = true, FilterQuality = SKFilterQuality.Medium };
        private SKPaint _strokePaint = new SKPaint { IsAntialias = true, IsStroke = true, StrokeCap = SKStrokeCap.Round };
        private SKPaint _fillPaint = new SKPaint { IsAntialias = true };
        /// <summary>
        /// Separate from _fillPaint, so measuring does not change the typeface or size used by
        /// drawing calls.
        /// </summary>
        private SKPaint _measurePaint = new SKPaint { IsAntialias = true };
        /// <summary>
        /// Its color, width and effect describe every segment pending in _pendingPath, so they are
        /// only changed right after a flush.
        /// </summary>
        private SKPaint _linePaint = new SKPaint { IsAntialias = true, IsStroke = true, StrokeCap = SKStrokeCap.Round };
        #endregion Private fields

        #region Constructors
        public DrawingService(ImageManager imageManager, ISkiaTypefaceManager typefaceManager)
        {
            _imageManager = imageManager;
            _typefaceManager = typefaceManager;
        }
        #endregion

        #region Properties
        public IImageManager ImageManager => _imageManager;

        public Object Tag { get; set; }
        #endregion

        #region Drawing methods
        /// <summary>
        /// Used with SKBlendMode.Src so the pixels are replaced by transparency rather than blended
        /// with it.
        /// </summary>
        private static readonly SKColor TransparentColor = new SKColor(0, 0, 0, 0);

        /// <summary>
        /// Draws any leftover segments from the previous pass before telling the gradient cache a
        /// new drawing pass has begun.
        /// </summary>
        public void BeginOfDrawing()
        {
            BeginPath();
            _gradientImageCache.StartDrawingPass();
        }

        public void BeginTextDrawing()
        {
            BeginPath();
            _gradientImageCache.StartTextPass();
        }

        /// <summary>
        /// Draws and replaces the pending path when it has segments; otherwise it only creates the
        /// path on first use, so a flushing call must come before the four-point DrawPath appends
        /// to it.
        /// </summary>
        private void BeginPath()
        {
            if (_pendingSegmentCount > 0)
            {
                _canvas.DrawPath(_pendingPath, _linePaint);
                _pendingPath?.Dispose();
                _pendingPath = new SKPath();
                _pendingSegmentCount = 0;
            }
            else
                if (_pendingPath == null)
                    _pendingPath = new SKPath();
            return;
        }

        /// <summary>
        /// Clears the canvas inside the current clip; segments still pending are not drawn first.
        /// </summary>
        public void ResetDrawing()
        {
            _canvas.DrawColor(TransparentColor, SKBlendMode.Src);
        }

        /// <summary>
        /// When the image is not loaded yet, a load is requested and only the gradient is drawn
        /// this time; once loaded, the bitmap becomes part of the key and a new image is rendered.
        /// </summary>
        public void DrawImage(ImageHandle image, ArgbColor gradientStartColor, ArgbColor gradientEndColor, FRectangleF destination, FRectangleF imageBounds, ImagePlacement placement)
        {
            BeginPath();
            SKBitmap bitmap = null;
            if (!image.IsEmpty)
                if (_imageManager.IsImageLoaded(image))
                    bitmap = _imageManager.GetBitmap(image);
                else
                    _imageManager.TryLoadingTheImage(image);

            // The key carries every input the cache factory reads, so a change to any of them
            // leads to a different image. The image is rendered at imageBounds size and then
            // stretched onto destination.
            SKImage skImage = _gradientImageCache.GetOrCreate(Tuple.Create(bitmap, gradientStartColor, gradientEndColor, imageBounds, placement));
            _canvas.DrawImage(skImage, SkiaConverter.ToSKRect(destination), null);
        }

        /// <summary>
        /// Draws a circle; fill comes first so the stroke lies on top, and a color with zero alpha
        /// skips its pass.
        /// </summary>
        public void DrawEllipse(ArgbColor fillColor, ArgbColor strokeColor, float strokeWidth, FPointF center, float radius)
        {
            BeginPath();
            if (fillColor.AlphaComponent > 0)
            {
                _fillPaint.Color = SkiaConverter.ToSKColor(fillColor);
                _canvas.DrawCircle(center.X, center.Y, radius, _fillPaint);
            }
            if (strokeColor.AlphaComponent > 0)
            {
                _strokePaint.Color = SkiaConverter.ToSKColor(strokeColor);
                _strokePaint.StrokeWidth = strokeWidth;
                _canvas.DrawCircle(center.X, center.Y, radius, _strokePaint);
            }
        }

        /// <summary>
        /// Expects at least four points forming one cubic Bezier segment. A change of color, width
        /// or dashing flushes the pending segments first so they keep the style they were added
        /// with.
        /// </summary>
        public void DrawPath(ArgbColor color, Single width, FPointF[] points, Boolean isDashed, Single dashOffset)
        {
            var skColor = SkiaConverter.ToSKColor(color);
            if (skColor != _linePaint.Color || width != _linePaint.StrokeWidth || isDashed != _isDashed)
            {
                BeginPath();
                if (skColor != _linePaint.Color)
                    _linePaint.Color = SkiaConverter.ToSKColor(color);
                if (width != _linePaint.StrokeWidth)
                    _linePaint.StrokeWidth = width;
                if (isDashed != _isDashed)
                {
                    _isDashed = isDashed;
                    if (isDashed)
                    {
                        _savedPathEffect = _linePaint.PathEffect;
                        // Dash is 1 unit on and (int)(5 * max(1, width)^0.75) off; width 4 gives 5
                        // * 2.83 = 14.1, so a gap of 14, and with round caps the dashes show as
                        // dots. The phase is doubled and negated, and dashOffset is only read when
                        // dashing switches on.
                        _linePaint.PathEffect = SKPathEffect.CreateDash(new Single[] { 1f, (Int32)(5 * Math.Pow(Math.Max(1, width), 0.75)) }, -dashOffset * 2);
                    }
                    else
                    {
                        // Puts back the effect saved when dashing began and disposes the dash
                        // effect that is no longer on the paint.
                        var originalEffect = _linePaint.PathEffect;
                        _linePaint.PathEffect = _savedPathEffect;
                        originalEffect.Dispose();
                    }
                }
            }
            // Each segment starts its own contour, so consecutive calls are not joined into one
            // polyline.
            _pendingPath.MoveTo(points[0].X, points[0].Y);
            // When both control points coincide with their end points the curve is a straight
            // line, so it is added as LineTo.
            if (points[0] == points[1] && points[2] == points[3])
                _pendingPath.LineTo(points[3].X, points[3].Y);
            else
                _pendingPath.CubicTo(points[1].X, points[1].Y, points[2].X, points[2].Y, points[3].X, points[3].Y);
            _pendingSegmentCount++;
        }

        /// <summary>
        /// Draws the bitmap stretched to destination, returning without drawing when the bitmap is
        /// missing or has no native handle.
        /// </summary>
        public void BlurBackground(ImageHandle image, FRectangleF destination, float opacity, bool isBlurred)
        {
            BeginPath();
            var bitmap = _imageManager.GetBitmap(image);
            if (bitmap == null || bitmap.Handle == IntPtr.Zero)
                return;

            var previousColor = _imagePaint.Color;

            // The paint's alpha scales the bitmap's opacity; opacity 0.5 gives (byte)127.5 = 127.
            // The old color is restored so later images draw opaque.
            if (opacity != 1f)
                _imagePaint.Color = new SKColor(255, 255, 255, (byte)(255f * opacity));
            _canvas.DrawBitmap(bitmap, SkiaConverter.ToSKRect(destination), _imagePaint);
            if (opacity != 1f)
                _imagePaint.Color = previousColor;
        }

        /// <summary>
        /// Builds a standalone path from the commands, separate from the pending line path; command
        /// types other than move, line and curve are skipped. Fill is drawn before stroke.
        /// </summary>
        public void DrawPath(ArgbColor fillColor, ArgbColor strokeColor, float strokeWidth, List<IPathCommand> commands, LineStyle lineStyle = LineStyle.None, float dashOffset = 0.0f)
        {
            BeginPath();

            using (var path = new SKPath())
            {
                foreach (IPathCommand command in commands)
                {
                    if (command is MoveToCommand)
                    {
                        var moveToCommand = command as MoveToCommand;
                        path.MoveTo(ToSKPoint(moveToCommand.Point));
                    }
                    else if (command is LineToCommand)
                    {
                        var lineToCommand = command as LineToCommand;
                        path.LineTo(ToSKPoint(lineToCommand.Point));
                    }
                    else if (command is CurveToCommand)
                    {
                        var curveToCommand = command as CurveToCommand;
                        path.CubicTo(ToSKPoint(curveToCommand.ControlPoint1), ToSKPoint(curveToCommand.ControlPoint2), ToSKPoint(curveToCommand.EndPoint));
                    }
                }
                if (fillColor.AlphaComponent > 0)
                {
                    _fillPaint.Color = SkiaConverter.ToSKColor(fillColor);
                    _canvas.DrawPath(path, _fillPaint);
                }
                if (strokeColor.AlphaComponent > 0)
                {
                    _strokePaint.Color = SkiaConverter.ToSKColor(strokeColor);
                    _strokePaint.StrokeWidth = strokeWidth;
                    // Dash uses 8 on and 5 off, Dot uses 2 on and 2 off, each shifted by the
                    // negated dashOffset without doubling.
                    if (lineStyle != LineStyle.None)
                    {
                        var originalPathEffect = _strokePaint.PathEffect;
                        float[] dashIntervals = null;
                        if (lineStyle == LineStyle.Dash)
                        {
                            dashIntervals = DashIntervals;
                        }
                        else if (lineStyle == LineStyle.Dot)
                        {
                            dashIntervals = DotIntervals;
                        }

                        var dashPattern = SKPathEffect.CreateDash(dashIntervals, -dashOffset);
                        _strokePaint.PathEffect = dashPattern;
                        try
                        {
                            _canvas.DrawPath(path, _strokePaint);
                            // The previous effect is put back before the finally block disposes
                            // the dash pattern, so the paint does not keep a disposed effect.
                            _strokePaint.PathEffect = originalPathEffect;
                        }
                        finally
                        {
                            dashPattern?.Dispose();
                        }
                    }
                    else
                    {
                        _canvas.DrawPath(path, _strokePaint);
                    }
                }
            }
        }

        private SKPoint ToSKPoint(FPointF point)
        {
            return new SKPoint(point.X, point.Y);
        }

        /// <summary>
        /// Dash patterns in canvas units shared by the path and rounded rectangle methods.
        /// </summary>
        private static float[] DashIntervals = new Single[] { 8, 5 };
        private static float[] DotIntervals = new Single[] { 2, 2 };

        /// <summary>
        /// Rotation is in radians around the rectangle's top-left corner; the canvas is turned back
        /// by the opposite angle at the end instead of using Save and Restore.
        /// </summary>
        public void DrawRoundRectangle(ArgbColor fillColor, ArgbColor strokeColor, float strokeWidth, FRectangleF rectangle, float rotation, float cornerRadius, LineStyle lineStyle, float dashOffset)
        {
            BeginPath();
            if (rotation != 0)
                _canvas.RotateRadians(-rotation, rectangle.X, rectangle.Y);
            if (fillColor.AlphaComponent > 0)
            {
                _fillPaint.Color = SkiaConverter.ToSKColor(fillColor);
                _canvas.DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, cornerRadius, cornerRadius, _fillPaint);
            }
            if (strokeColor.AlphaComponent > 0)
            {
                _strokePaint.Color = SkiaConverter.ToSKColor(strokeColor);
                _strokePaint.StrokeWidth = strokeWidth;
                if (lineStyle != LineStyle.None)
                {
                    var originalPathEffect = _strokePaint.PathEffect;
                    float[] dashIntervals = null;
                    if (lineStyle == LineStyle.Dash)
                    {
                        dashIntervals = DashIntervals;
                    }
                    else if (lineStyle == LineStyle.Dot)
                    {
                        dashIntervals = DotIntervals;
                    }

                    var dashPattern = SKPathEffect.CreateDash(dashIntervals, -dashOffset);
                    _strokePaint.PathEffect = dashPattern;
                    try
                    {
                        _canvas.DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, cornerRadius, cornerRadius, _strokePaint);
                        _strokePaint.PathEffect = originalPathEffect;
                    }
                    finally
                    {
                        dashPattern?.Dispose();
                    }
                }
                else
                {
                    _canvas.DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, cornerRadius, cornerRadius, _strokePaint);
                }
            }
            if (rotation != 0)
                _canvas.RotateRadians(rotation, rectangle.X, rectangle.Y);
        }

        /// <summary>
        /// position is the top-left of the text; the negated ascent moves y down to the baseline,
        /// e.g. an ascent of -9.3 at size 12 draws the baseline at y + 9.3. Rotation turns around
        /// position.
        /// </summary>
        public void DrawText(ArgbColor color, string text, string fontName, float fontSize, FPointF position, float rotation)
        {
            BeginPath();
            _fillPaint.TextSize = fontSize;
            _fillPaint.Color = SkiaConverter.ToSKColor(color);
            _fillPaint.Typeface = _typefaceManager.GetTypeface(fontName);
            var heightCorrection = -_fillPaint.FontMetrics.Ascent;

            var cursiveOffset = fontSize * 0 * CursiveSkewFactor;
            var xPos = position.X;
            var yPos = position.Y + heightCorrection + cursiveOffset;
            var angle = rotation;

            if (angle != 0.0f)
                _canvas.RotateRadians(-angle, position.X, position.Y);
            // Each variation has a StartIndex and Length, and the loop expects them in ascending
            // order without overlap, as it walks the string once from left to right.
            var variations = TextVariationParser.FindVariations(text);
            if (variations.Count == 0)
            {
                SkiaTextRenderer.DrawText(_canvas, text, xPos, yPos, _fillPaint);
            }
            else
            {
                var start = 0;
                var originalTypeface = _fillPaint.Typeface;

                foreach (var transition in variations)
                {
                    var end = transition.StartIndex;
                    string portion;

                    // Plain text before the variation is drawn in the base typeface, and x
                    // advances by its measured width.
                    if (start != end)
                    {
                        portion = text.Substring(start, end - start);
                        _fillPaint.Typeface = originalTypeface;
                        var sizeOfPortion = SkiaTextRenderer.MeasureText(_fillPaint, portion);
                        SkiaTextRenderer.DrawText(_canvas, portion, xPos, yPos, _fillPaint);
                        xPos += sizeOfPortion;
                        start = end;
                    }

                    end = start + transition.Length;
                    portion = text.Substring(start, end - start);

                    // The typeface for a run is chosen from the base family, its italic style and
                    // the run's first character, e.g. for "ab" + run "cd" at StartIndex 2, "ab" is
                    // drawn first and "cd" starts at its width.
                    _fillPaint.Typeface = _typefaceManager.GetTypefaceForCharacter(originalTypeface.FamilyName, transition.Style == VariationStyle.Italic, portion[0]);
                    var sizeOfVariationPortion = SkiaTextRenderer.MeasureText(_fillPaint, portion);
                    SkiaTextRenderer.DrawText(_canvas, portion, xPos, yPos, _fillPaint);
                    xPos += sizeOfVariationPortion;
                    start = end;
                }

                // Text after the last variation goes back to the base typeface; no width is needed
                // because nothing follows it.
                if (start < text.Length)
                {
                    var ubboundIndex = text.Length;
                    var lastPortion = text.Substring(start, ubboundIndex - start);
                    _fillPaint.Typeface = originalTypeface;
                    SkiaTextRenderer.DrawText(_canvas, lastPortion, xPos, yPos, _fillPaint);
                }
            }
            // Undoes the rotation applied before drawing so the canvas matrix is back to its prior
            // state.
            if (rotation != 0.0f)
                _canvas.RotateRadians(rotation, position.X, position.Y);
        }

        /// <summary>
        /// Splits the text exactly as DrawText does so that measured widths match drawn widths.
        /// Height is the font's ascent plus descent, which does not depend on the text, so empty or
        /// null text gives width 0 with the full line height.
        /// </summary>
        public FSizeF MeasureText(string text, string fontName, float fontSize)
        {
            _measurePaint.TextSize = fontSize;
            _measurePaint.Typeface = _typefaceManager.GetTypeface(fontName);
            var height = -_measurePaint.FontMetrics.Ascent + _measurePaint.FontMetrics.Descent;
            float width = 0;
            if (!string.IsNullOrEmpty(text))
            {
                var variations = TextVariationParser.FindVariations(text);
                if (variations.Count == 0)
                {
                    width = SkiaTextRenderer.MeasureText(_measurePaint, text);
                }
                else
                {
                    var start = 0;
                    var originalTypeface = _measurePaint.Typeface;

                    foreach (var transition in variations)
                    {
                        var end = transition.StartIndex;

                        if (start != end)
                        {
                            var portion = text.Substring(start, end - start);
                            _measurePaint.Typeface = originalTypeface;
                            width += SkiaTextRenderer.MeasureText(_measurePaint, portion);
                            start = end;
                        }

                        end = start + transition.Length;
                        var variationPortion = text.Substring(start, end - start);
                        _measurePaint.Typeface = _typefaceManager.GetTypefaceForCharacter(originalTypeface.FamilyName, transition.Style == VariationStyle.Italic, variationPortion[0]);
                        width += SkiaTextRenderer.MeasureText(_measurePaint, variationPortion);
                        start = end;
                    }

                    if (start < text.Length)
                    {
                        var finalLimit = text.Length;
                        var lastPortion = text.Substring(start, finalLimit - start);
                        _measurePaint.Typeface = originalTypeface;
                        width += SkiaTextRenderer.MeasureText(_measurePaint, lastPortion);
                    }
                }
            }
            return new FSizeF(width, height * HeightFactor);
        }

        /// <summary>
        /// Ends the most recent SetClip, which saved the canvas state before clipping; each SetClip
        /// needs one Restore.
        /// </summary>
        public void Restore()
        {
            _canvas.Restore();
        }

        public void SetClip(FRectangleF clipRectangle)
        {
            _canvas.Save();
            // Intersects with the current clip without antialiasing the clip edges.
            _canvas.ClipRect(SkiaConverter.ToSKRect(clipRectangle), SKClipOperation.Intersect, false);
        }

        public ArgbColor GetImageColor(ImageHandle image)
        {
            return _imageManager.GetImageColor(image);
        }

        /// <summary>
        /// The surface must be an SKSurface, otherwise the cast throws InvalidCastException.
        /// </summary>
        public void SetCurrentSurface(Object surface)
        {
            var surf = (SKSurface)surface;
            _canvas = surf.Canvas;
        }

        /// <summary>
        /// Moves index back to the start of a character that spans several string units and
        /// contains it; a character at 5 with length 2 turns index 6 into 5, while index 5 stays
        /// unchanged because the start must lie strictly before it.
        /// </summary>
        public int FindCharacterStart(string text, int index)
        {
            TextVariationParser.ScanTargetCharacters(text, (characterStart, characterLength) => {
                if (characterStart < index &&
                characterStart + characterLength > index)
                {
                    index = characterStart;
                }
            }
            );

            return index;
        }

        #endregion
        #region Gradient image cache

        /// <summary>
        /// Renders the image for one key: a surface of the bounds size filled with a vertical
        /// gradient, with the bitmap, if any, drawn over it.
        /// </summary>
        private readonly FrameCache<Tuple<SKBitmap, ArgbColor, ArgbColor, FRectangleF, ImagePlacement>, SKImage> _gradientImageCache = new FrameCache<Tuple<SKBitmap, ArgbColor, ArgbColor, FRectangleF, ImagePlacement>, SKImage>((key) => {
            var bitmap = key.Item1;
            var color01 = SkiaConverter.ToSKColor(key.Item2);
            var color02 = SkiaConverter.ToSKColor(key.Item3);
            var bounds = key.Item4;
            var placement = key.Item5;

            SKImage skImage;
            // Width and height are truncated to whole pixels, e.g. 100.7 by 40.2 becomes 100 by
            // 40.
            using (var surface = SKSurface.Create(new SKImageInfo((int)bounds.Width, (int)bounds.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul)))
            {
                // Without explicit positions the three colors are spread evenly, giving start
                // color at top and bottom and the end color at the middle height.
                using (var shader = SKShader.CreateLinearGradient(new SKPoint(0f, 0f), new SKPoint(0f, bounds.Height), new[] { color01, color02, color01 }, null, SKShaderTileMode.Clamp))
                {
                    using (var gradientPaint = new SKPaint { Shader = shader })
                    {
                        surface.Canvas.DrawPaint(gradientPaint);

                        if (bitmap != null)
                        {
                            // The bitmap is sized and placed inside bounds by
                            // ImageLayout.FitRectangle according to placement, then drawn with
                            // high-quality filtering.
                            var resizedRect = ImageLayout.FitRectangle(bounds, new FSizeF(bitmap.Width, bitmap.Height), ImageFitMode.Fit, true, placement);
                            var imagePaint = new SKPaint { IsAntialias = true, FilterQuality = SKFilterQuality.High };
                            surface.Canvas.DrawBitmap(bitmap, SkiaConverter.ToSKRect(resizedRect), imagePaint);
                        }

                        surface.Canvas.Flush();
                        // Flush completes pending drawing so the snapshot holds it; the snapshot
                        // is an image that remains usable after the surface is disposed.
                        skImage = surface.Snapshot();
                    }
                }
            }

            return skImage;
        });
        #endregion
    }
}
