/*
 * Builds layout tiles for points and caches the SkiaSharp vector pictures drawn as their markers
 * and icons. The composer owns a few paints whose stroke widths are fixed at construction; each
 * picture getter sets colors from the composition's Location style just before drawing, so a
 * paint's color only reflects the most recent recording. Pictures are recorded on first access
 * into an 80-by-80 box centered on the origin, then reused until Unload disposes them. AddPoint
 * creates a Tile, which measures its text frame, places any image, and links itself both ways with
 * the tile it replies to. Clear drops the tiles but keeps the cached pictures.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace Ixlerio.Compose
{
    public partial class Composer
    {
        private readonly Composition _composition;
        private readonly SKPaint _fillInk;
        private readonly SKPaint _pointFillInk;
        private readonly SKPaint _pointFillFlowInk;
        private readonly SKPaint _pointFillReplyInk;
        private readonly SKPaint _quoteInk;
        private readonly SKPaint _pointFillShadowInk;
        /// <summary>
        /// Each picture stays null until its getter first runs. Unload sets it back to null, so the
        /// next access records it again with the style colors current at that time.
        /// </summary>
        private SKPicture _quotePicture;
        private SKPicture _pointPicture;
        private SKPicture _pointFlowPicture;
        private Location Style => _composition.Location;
        private List<Tile> _tiles = new List<Tile>();
        /// <summary>
        /// Keyed by code alone; the rounded flag is not part of the key, so the first call for a
        /// code fixes its corner shape until Unload.
        /// </summary>
        private Dictionary<string, SKPicture> _iconPictures = new Dictionary<string, SKPicture>();
        private SKPaint _measureInk = new SKPaint { SubpixelText = true, IsAntialias = true };
        /// <summary>
        /// Only stroke widths and styles are set here; colors are assigned later by the picture
        /// getters, right before each draw.
        /// </summary>
        public Composer(Composition composition)
        {
            _composition = composition;
            _fillInk = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill };
            _pointFillInk = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = Metrics.PointRimWidth };
            _pointFillShadowInk = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round, StrokeWidth = Metrics.PointShadowWidth };
            _pointFillFlowInk = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = Metrics.PointFlowOutWidth };
            _pointFillReplyInk = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = Metrics.PointReplyOutWidth };
            // Alpha 128 of 255 makes this white roughly half transparent.
            _quoteInk = new SKPaint { Color = new SKColor(255, 255, 255, 128) };
        }

        public void Clear()
        {
            _tiles.Clear();
        }

        /// <summary>
        /// Disposes every cached picture and resets the fields and dictionary, so a second call
        /// finds nothing left to dispose.
        /// </summary>
        public void Unload()
        {
            _quotePicture?.Dispose();
            _quotePicture = null;
            _pointPicture?.Dispose();
            _pointPicture = null;
            _pointFlowPicture?.Dispose();
            _pointFlowPicture = null;
            // The loop only reads the dictionary; it is emptied after the loop, which avoids
            // changing the collection while enumerating it.
            foreach (var key in _iconPictures.Keys)
            {
                _iconPictures[key].Dispose();
            }
            _iconPictures.Clear();
        }

        /// <summary>
        /// Marker for a quote: a right-pointing triangle punched out of a disc, filled and then
        /// outlined with the reply stroke.
        /// </summary>
        private SKPicture QuotePicture
        {
            get
            {
                if (_quotePicture != null)
                {
                    return _quotePicture;
                }

                using var recorder = new SKPictureRecorder();
                // 0x28 is 40, so the recording covers -40 to 40 on both axes; the oval of radius
                // 35 plus half the stroke width must fit inside.
                using (var canvas = recorder.BeginRecording(new SKRect(-0x28, -0x28, 0x28, 0x28)))
                using (var sketch = new SKPath { FillType = SKPathFillType.EvenOdd })
                {
                    // With EvenOdd fill the triangle (tip at (25,0)) lies inside the circle added
                    // next, so it is left as a hole rather than filled.
                    sketch.MoveTo(-15, -20);
                    sketch.LineTo(25, 0);
                    sketch.LineTo(-15, 20);
                    sketch.LineTo(-15, -20);
                    sketch.Close();
                    sketch.AddOval(new SKRect(-35, -35, 35, 35));

                    _fillInk.Color = Style.QuoteAloneSketchFill;
                    _pointFillReplyInk.Color = Style.QuoteReplyInk;

                    canvas.DrawPath(sketch, _fillInk);
                    canvas.DrawPath(sketch, _pointFillReplyInk);

                    _quotePicture = recorder.EndRecording();
                }

                return _quotePicture;
            }
        }
        /// <summary>
        /// Same hole-cutting approach as QuotePicture, but the triangle points left (tip at
        /// (-13,0)) inside a 64-unit square with corner radius 15, and it is only filled.
        /// </summary>
        private SKPicture PointPicture
        {
            get
            {
                if (_pointPicture != null)
                {
                    return _pointPicture;
                }

                using var recorder = new SKPictureRecorder();
                using (var canvas = recorder.BeginRecording(new SKRect(-0x28, -0x28, 0x28, 0x28)))
                using (var sketch = new SKPath { FillType = SKPathFillType.EvenOdd })
                {
                    sketch.MoveTo(7, -20);
                    sketch.LineTo(-13, 0);
                    sketch.LineTo(7, 20);
                    sketch.LineTo(7, -20);
                    sketch.Close();
                    sketch.AddRoundRect(new SKRoundRect(new SKRect(-32, -32, 32, 32), 15), SKPathDirection.Clockwise);

                    _fillInk.Color = Style.PointFillInk;

                    canvas.DrawPath(sketch, _fillInk);

                    _pointPicture = recorder.EndRecording();
                }

                return _pointPicture;
            }
        }
        /// <summary>
        /// The arrow is a triangle head plus a shaft 8 units high running out to x=55.
        /// </summary>
        private SKPicture PointFlowPicture
        {
            get
            {
                if (_pointFlowPicture != null)
                {
                    return _pointFlowPicture;
                }

                using var recorder = new SKPictureRecorder();
                using (var canvas = recorder.BeginRecording(new SKRect(-0x28, -0x28, 0x28, 0x28)))
                using (var sketch = new SKPath { FillType = SKPathFillType.EvenOdd })
                {
                    sketch.MoveTo(7, -20);
                    sketch.LineTo(-13, 0);
                    sketch.LineTo(7, 20);
                    sketch.LineTo(7, 4);
                    sketch.LineTo(55, 4);
                    sketch.LineTo(55, -4);
                    sketch.LineTo(7, -4);
                    sketch.LineTo(7, -20);
                    sketch.Close();
                    // The translation must come before the rotation. The shaft end (55,0) moves to
                    // (40,0) and then rotates 135 degrees about the origin to about (-28.3,28.3);
                    // the head tip (-13,0) becomes (-28,0) and then about (19.8,-19.8).
                    var transform = SKMatrix.MakeTranslation(-15, 0);
                    sketch.Transform(transform);
                    transform = SKMatrix.MakeRotationDegrees(135);
                    sketch.Transform(transform);
                    // Added after the transforms so the rounded square stays axis-aligned while
                    // the arrow hole is rotated.
                    sketch.AddRoundRect(new SKRoundRect(new SKRect(-32, -32, 32, 32), 15), SKPathDirection.Clockwise);

                    _fillInk.Color = Style.PointFillInk;

                    canvas.DrawPath(sketch, _fillInk);

                    _pointFlowPicture = recorder.EndRecording();
                }

                return _pointFlowPicture;
            }
        }

        /// <summary>
        /// Returns the cached picture for code, or records one. A code that matches no branch still
        /// records and caches an empty picture.
        /// </summary>
        private SKPicture IconPicture(string code, bool rounded)
        {
            if (_iconPictures.ContainsKey(code))
            {
                return _iconPictures[code];
            }
            using var recorder = new SKPictureRecorder();
            using (var canvas = recorder.BeginRecording(new SKRect(-0x28, -0x28, 0x28, 0x28)))
            using (var sketch = new SKPath { FillType = SKPathFillType.EvenOdd })
            {
                // A filled circle of radius 12 at the center.
                if (code == Decode("\x08", "¤¾rL\\F*#>\x9b\xdc"))
                {
                    sketch.AddCircle(0, 0, 12);
                    _fillInk.Color = Style.PointFlowIcon;

                    canvas.DrawPath(sketch, _fillInk);
                }
                else if (code == Decode("õ", "g;\x16 6(°") || code == Decode("\x88", "\u00101»¦ä\u0082aî?Ûë\u001DSn"))
                {
                    const int halfWidth = 24;
                    // Corners use radius 12 when rounded is requested or the canvas scale is at
                    // least 2. For example, scale 1.5 with rounded false gives square corners.
                    var radius = rounded || _composition.Canvas.Scale >= 2 ? 12 : 0;
                    sketch.AddRoundRect(new SKRect(-halfWidth, -halfWidth, halfWidth, halfWidth), radius, radius);

                    _pointFillInk.Color = Style.PointFlowIcon;

                    canvas.DrawPath(sketch, _pointFillInk);

                    // For this code the square outlined above is also filled, and then a stroke is
                    // drawn over it.
                    if (code == Decode("\\", "\x80H\x8e "))
                    {
                        _fillInk.Color = Style.PointFlowIcon;

                        canvas.DrawPath(sketch, _fillInk);

                        // Reset clears the square so the shadow paint strokes only the two
                        // segments: down to (-5,9) and up to (15,-11), with round caps and joins.
                        sketch.Reset();
                        sketch.MoveTo(-15, -1);
                        sketch.LineTo(-5, 9);
                        sketch.LineTo(15, -11);

                        _pointFillShadowInk.Color = Style.PointFlowIconShine;

                        canvas.DrawPath(sketch, _pointFillShadowInk);
                    }
                }

                _iconPictures[code] = recorder.EndRecording();
            }

            return _iconPictures[code];
        }

        /// <summary>
        /// Adds the first four key characters into one char, which wraps at 65536, and XORs each
        /// text character with (sum + 7*index) % 255. For example, a sum of 300 gives masks 45, 52
        /// and 59 for the first three characters. The key needs at least four characters. Running
        /// the result through again with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var combinedValue = (char) (key[0] + key[1] + key[2] + key[3]);
            var buffer = text.ToCharArray();
            for (int index = 0; index < buffer.Length; index++)
            {
                buffer[index] = (char) (buffer[index] ^ ((combinedValue + index * 7) % 255));
            }
            return new string(buffer);
        }

        /// <summary>
        /// The tile argument becomes the new tile's Reply, and the Tile constructor points that
        /// tile's Anchor back at the new one.
        /// </summary>
        public Tile AddPoint(Point point, float x, float y, Stick stick, Tile tile)
        {
            Tile tileComposition = new Tile(this, point, x, y, stick, tile);
            _tiles.Add(tileComposition);
            return tileComposition;
        }

        public partial class Tile
        {
            public readonly Point Point;
            public readonly SKRect Frame;
            private readonly Composer _composer;
            private readonly SKRect _textFrame;
            private readonly Stick _stick;
            private float _yPosition;
            public Tile Anchor { get; private set; }
            public Tile Reply { get; private set; }
            /// <summary>
            /// Walks up the Anchor chain past tiles whose point Anchors. For example, if this
            /// tile's anchor X anchors and X's anchor Y does not, the result is Y. It is null if
            /// the chain ends first.
            /// </summary>
            private Tile Origin
            {
                get
                {
                    if (Anchor == null)
                    {
                        return null;
                    }
                    if (Anchor.Point.Anchors)
                    {
                        return Anchor.Origin;
                    }
                    return Anchor;
                }
            }
            private Tile Destination
            {
                get
                {
                    if (Reply == null)
                    {
                        return null;
                    }
                    if (Reply.Point.Anchors)
                    {
                        return Reply.Destination;
                    }
                    return Reply;
                }
            }
            /// <summary>
            /// True only when an origin exists, this point has a visible connection or shadow color
            /// (nonzero alpha), and both colors equal the origin's.
            /// </summary>
            public bool HasOriginConnection
            {
                get
                {
                    if (Origin != null)
                    {
                        if (Point.ConnectionColor.Alpha != 0 || Point.ConnectionShadowColor.Alpha != 0)
                        {
                            if (Origin.Point.ConnectionColor == Point.ConnectionColor)
                            {
                                return Origin.Point.ConnectionShadowColor == Point.ConnectionShadowColor;
                            }
                        }
                    }
                    return false;
                }
            }
            /// <summary>
            /// Mirrors HasOriginConnection toward Destination. If the destination needs the outset
            /// fix, the connection also requires the destination to connect onward, which makes the
            /// check recurse down the Reply chain.
            /// </summary>
            public bool HasDestinationConnection
            {
                get
                {
                    if (Destination == null || Point.ConnectionColor.Alpha == 0 && Point.ConnectionShadowColor.Alpha == 0 || (Destination.Point.ConnectionColor != Point.ConnectionColor || Destination.Point.ConnectionShadowColor != Point.ConnectionShadowColor))
                    {
                        return false;
                    }
                    return !Destination.NeedsOutsetFix || Destination.HasDestinationConnection;
                }
            }
            /// <summary>
            /// The y passed in is the bottom of the text line; the frame extends one line height up
            /// from there. For example, y=100 with LineHeight 20 gives a text frame from 80 to 100.
            /// </summary>
            public Tile(Composer composer, Point point, float xPosition, float yPosition, Stick stick, Tile reply)
            {
                _composer = composer;
                Point = point;
                _stick = stick;
                Reply = reply;
                if (Reply != null)
                {
                    Reply.Anchor = this;
                }
                yPosition -= point.LineHeight;
                _yPosition = yPosition;
                float titleWidth = _composer._composition.MeasureWidth(point, stick, -1);
                float titleHLineHeight = point.LineHeight;
                _textFrame = new SKRect(xPosition, yPosition, xPosition + titleWidth, yPosition + titleHLineHeight);
                Frame = _textFrame;
                if (point.HasImage)
                {
                    // When the image is not yet loaded, the cache is asked for it. If loading is
                    // in progress, a callback refreshes the cache entry and invalidates this point
                    // by id once it finishes.
                    if (!point.Image.IsLoaded)
                    {
                        _composer._composition.ImageCache.Request(point.Image, point.Id);
                        if (point.Image.IsLoading)
                        {
                            point.Image.WhenLoaded(new Action(() =>
                            {
                                _composer._composition.ImageCache.Refresh(point.Image);
                                _composer._composition.Invalidate(point.Id);
                            }));
                        }
                    }
                    // The width is truncated to whole pixels, and the height comes from the image
                    // for that width.
                    int width = (int)_textFrame.Width;
                    int heightAligned = point.Image.HeightForWidth(width);
                    Frame = _textFrame;
                    ImageAlignment alignment;
                    if (Point.Image.IsInline)
                    {
                        // An inline image hangs half its extra height below the line, then drops
                        // further by a fraction of the line height. For example, LineHeight 20 and
                        // image height 40 give an overhang of 20, so the bottom moves down 10 plus
                        // 20*InlineImageLift.
                        float overhang = heightAligned - Point.LineHeight;
                        Frame.Bottom += overhang / 2f;
                        Frame.Bottom += Point.LineHeight * Metrics.InlineImageLift;
                    }
                    // The top is set from the bottom, so the frame height always equals the image
                    // height.
                    Frame.Top = Frame.Bottom - heightAligned;
                    alignment = stick.Alignment;
                    if (alignment == ImageAlignment.Default)
                    {
                        alignment = Defaults.Alignment;
                    }
                    // MidX and Right still come from the text frame here, so Center centers the
                    // image on the text and Right aligns it to the text's right edge. Values not
                    // listed keep the text's left edge.
                    switch (alignment)
                    {
                        case ImageAlignment.Left:
                            Frame.Left = Frame.Left;
                            break;
                        case ImageAlignment.Center:
                            Frame.Left = Frame.MidX - width * 0.5f;
                            break;
                        case ImageAlignment.Right:
                            Frame.Left = Frame.Right - width;
                            break;
                    }
                    Frame.Right = Frame.Left + width;
                    // An image frame returns early and never gets the line-height or spacing
                    // extension below.
                    return;
                }
                // A spaced point extends its bottom by the scaled line height plus paragraph
                // spacing; otherwise by one line height. For example, the text frame bottom of 100
                // becomes 120 with LineHeight 20.
                if (point.Spaced)
                {
                    Frame.Bottom += point.LineHeight * Metrics.LineSpacing + Metrics.ParagraphSpacing;
                    return;
                }
                Frame.Bottom += point.LineHeight;
            }

            /// <summary>
            /// Sets the ribbon from Baseline up by offset, grows it vertically, then drops the
            /// bottom further. Edges are snapped inward to half-pixel positions so a one-pixel
            /// stroke falls on pixel centers; for example, left 10.3 becomes 10.5 and right 50.7
            /// becomes 50.5.
            /// </summary>
            private void IconFill(ref SKRect ribbon, float offset)
            {
                ribbon.Top = Baseline - offset;
                ribbon.Bottom = Baseline;
                ribbon.Inflate(0, offset * Metrics.UnderlineInflate);
                ribbon.Bottom += offset * Metrics.UnderlineDrop;
                ribbon.Left = (float) Math.Round(ribbon.Left) + 0.5f;
                ribbon.Top = (float) Math.Round(ribbon.Top) + 0.5f;
                ribbon.Right = (float) Math.Round(ribbon.Right) - 0.5f;
                ribbon.Bottom = (float) Math.Round(ribbon.Bottom) - 0.5f;
            }

            /// <summary>
            /// Because &amp;&amp; binds tighter than ||, the outer test reads: not anchoring, or
            /// neither the composition nor the point allows padding between. Only then, with
            /// paragraph-end spacing not ignored and a non-empty ParagraphIgnore, does the result
            /// depend on ShowParagraphIgnore; every other case returns true.
            /// </summary>
            private bool NeedsOutsetFix
            {
                get
                {
                    if (!Point.Anchors || !_composer._composition.PaddingBetween && !Point.IgnorePaddingBetween)
                    {
                        if (!Point.SpacingIgnoreParagraphEnd && Point.ParagraphIgnore.Length != 0)
                        {
                            return Point.ShowParagraphIgnore;
                        }
                    }
                    return true;
                }
            }

            /// <summary>
            /// Overwrites the shared measure ink's color with dark green at alpha 64 and fills the
            /// whole frame with it.
            /// </summary>
            private void DefineHLine(SKCanvas canvas)
            {
                _composer._measureInk.Color = new SKColor(0, 100, 0, 0x40);
                canvas.DrawRect(Frame, _composer._measureInk);
            }

            /// <summary>
            /// Both are true exactly when the corresponding connection ink is null.
            /// </summary>
            private bool IsOriginAlignment => Point.ConnectionsOriginInk == null;
            private bool IsFlowAlignment => Point.ConnectionsOutFlowInk == null;
            /// <summary>
            /// Same transform as Composer.Decode, so a given text and key produce the same string
            /// from either class.
            /// </summary>
            private static string Decode(string text, string key)
            {
                var combinedValue = (char) (key[0] + key[1] + key[2] + key[3]);
                var buffer = text.ToCharArray();
                for (int index = 0; index < buffer.Length; index++)
                {
                    buffer[index] = (char) (buffer[index] ^ ((combinedValue + index * 7) % 255));
                }
                return new string(buffer);
            }
        }
    }
}
