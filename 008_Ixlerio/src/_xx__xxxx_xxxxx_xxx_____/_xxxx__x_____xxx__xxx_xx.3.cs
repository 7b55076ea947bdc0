/*
 * Draws one frame of a text grid onto a SkiaSharp canvas, plus two helpers that keep its paints
 * and invalidation in step. The main draw method first lays out the rows that cross the given clip
 * rectangle. It then paints in a fixed order, so later layers cover earlier ones: background,
 * stored row spans, selection, flash, overlays, cursor or grow animation, images with labels,
 * dimming, and hint labels. Timed effects compare stored UtcNow timestamps against metric
 * durations, with MinValue meaning no effect is running. The helper used for the selection's start
 * and end rectangles also receives the rectangles that animated drawing has changed.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using SkiaSharp;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
	public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Stores the x coordinate, then swaps in a horizontal clamped gradient that ends at that x
		/// and starts one metric width to its left. Disposing the old shader first keeps each call
		/// from leaking the native shader it replaces.
		/// </summary>
		public void _x_xx_x_x___xx___xx__xxx(int _xx__xx__xx_____xx_xx__)
		{
			___x_x__xx_____x_x___ = _xx__xx__xx_____xx_xx__;
			_x_x__xx_______xx__xx_xx.Shader?.Dispose();
			_x_x__xx_______xx__xx_xx.Shader = SKShader.CreateLinearGradient(new SKPoint(___x_x__xx_____x_x___ - MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, 0), new SKPoint(___x_x__xx_____x_x___, 0), __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);
		}

		/// <summary>
		/// When true, the main draw method skips its whole cursor and selection stage, the grow
		/// animation, and the hint labels.
		/// </summary>
		public bool _xxxxxx__x_x_xx_xxx_xx_ { get; set; }
		/// <summary>
		/// When true, the main draw method skips the layer drawn right after the background and
		/// row-band pass.
		/// </summary>
		public bool ___xx__xxxx__x_xx__xx_x_ { get; set; }

		public bool __xxx___x_xx__x_x_x___x_ => __xx_xx___xx_x__xx__x_x_.__xx_xx_xxx_xxx_x_x__x_x;

		/// <summary>
		/// Passes the selection's start and end cell rectangles to the helper. When the row-range
		/// flag is set, it first passes a full-width band as well. That band runs from column 0 of
		/// the first row to the last character of the last row.
		/// </summary>
		public void ___xxxx_x_x__xxx__xx_xxx()
		{
			var watch = new Stopwatch();
			watch.Start();
			if (___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
			{
				var firstRect = __xxxx_xx__x__x___xxxx_x(new ____xxx_xx__x_x__xxx____(
					___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line, 0));
				var lastRect = __xxxx_xx__x__x___xxxx_x(new ____xxx_xx__x_x__xxx____(
					___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx.Line,
					___x_xxx___xxx_x_x___x__.GetLineText(
						___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx.Line).Length - 1));
				// The band spans the full width so the helper also receives the whole rows between
				// the two ends.
				var rowsRect = new SKRect(0, firstRect.Top, __x_xxxxx_____x__xx____x, lastRect.Bottom);
				__xx_xxx__xxxx_x_xx_x_(rowsRect);
			}

			var startRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.Start);
			var endRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.End);
			__xx_xxx__xxxx_x_xx_x_(startRect);
			__xx_xxx__xxxx_x_xx_x_(endRect);
		}

		/// <summary>
		/// Lays out the visible rows, then draws each layer over the previous one and returns the
		/// layout call's result. The out flag is null when layout reports nothing for it. Otherwise
		/// it is true only when layout reached the end and the last laid-out row is the final line.
		/// </summary>
		public float ___xxxxxxxx_xxx___x_xxxx(SKCanvas _xx___xxx__x_x_xxx___xx_, SKRect __xx___x_xxxxx__xxxxxxx_,
			bool _x______xxx__x__x___x, bool _x___xx___xx_xxxx_xx_xx_, bool _x_x_xxx_xx____xx_x_x___,
			out bool? __x_x_xxxxx_xx_xxxx_____, bool ___xxxxxx_x__x_xxxx____x = false)
		{
			var watch = new Stopwatch();
			watch.Start();

			_xx____x__xxxxx___xx_xxx();

			// The clip rectangle is adjusted once here, and every later draw and test uses the
			// adjusted value.
			__xx___x_xxxxx__xxxxxxx_ = _x___xxx_x__x__xxx_xx__.__xxxxxx_x_xx_xxx__x(__xx___x_xxxxx__xxxxxxx_);
			var result = _xx_x_xx______xxx_x__x(__xx___x_xxxxx__xxxxxxx_,
				_x______xxx__x__x___x, _x___xx___xx_xxxx_xx_xx_, _x_x_xxx_xx____xx_x_x___,
				out var firstRow, out var lastRow, out var reachedEnd, -1);
			// Example: with 10 lines, lastRow 9 and reachedEnd true give true; lastRow 8 gives
			// false even though reachedEnd is true.
			__x_x_xxxxx_xx_xxxx_____ = reachedEnd.HasValue ? reachedEnd.Value && !(lastRow < ___x_xxx___xxx_x_x___x__.LineCount - 1) : null;

			// The optional flag lets a caller keep what is already on the canvas instead of
			// filling the background.
			if (!___xxxxxx_x__x_xxxx____x)
			{
				_xx___xxx__x_x_xxx___xx_.DrawRect(__xx___x_xxxxx__xxxxxxx_, __xxx_x___xx__x__xxx);
			}

			_x__xx___xxxxx_xx_____x_._x___x___x_____x__x__xx_(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
				__xx____x__x__xx_xxxx__ && !__x_xxx_x_x____xx___x__.___xxx_x__x______xxx_xx);

			if (!___xx__xxxx__x_xx__xx_x_)
			{
				_x_x__xx_xx_xxxxxx__xxxx(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_);
			}

			// lastRow is exclusive here. Each stored span holds an inclusive end column, so span
			// (3,5) is drawn from column 3 up to column 6.
			for (var row = firstRow; row < lastRow; row++)
			{
				if (_x_x____xxx__xxx_xxxx_x.ContainsKey(row))
				{
					foreach (var span in _x_x____xxx__xxx_xxxx_x[row])
					{
						_xxx_xxxx_x__xx_xxxx____(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
							new ____xxx_xx__x_x__xxx____(row, span.Item1), new ____xxx_xx__x_x__xxx____(row, span.Item2 + 1),
							____xx__x__x__x__x_xxx__, false, null);
					}
				}
			}

			// These start empty so they are still defined when the block below is skipped; the
			// start-equals-end test further down reads them.
			var startCellRect = SKRect.Empty;
			var endCellRect = SKRect.Empty;
			if (!_xxxxxx__x_x_xx_xxx_xx_)
			{
				// The midpoints of the start and end cells are saved into two point fields on
				// every frame that draws the cursor stage.
				startCellRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.Start);
				__x_xxx__xx_xx_x_x_x_x.X = startCellRect.MidX;
				__x_xxx__xx_xx_x_x_x_x.Y = startCellRect.MidY;

				endCellRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.End);
				_xxxx_xx__x__xx_xx_x_xxx.X = endCellRect.MidX;
				_xxxx_xx__x__xx_xx_x_xxx.Y = endCellRect.MidY;

				// This is a one-shot flag: it is cleared right away, so the two X values are
				// copied only on the first frame after it is raised.
				if (___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__)
				{
					___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = false;
					___xx__x_xx_xx__x__xx__._x_xxxxxxxx_x_____xx___x = __x_xxx__xx_xx_x_x_x_x.X;
					___xx__x_xx_xx__x__xx__._xxxxx__x_x__x____xxx__x = _xxxx_xx__x__xx_xx_x_xxx.X;
				}

				if (___xx_xxx_xx_x_xx_x_x__x._x_x______xx_xxxxx____x)
				{
					// A static setting picks which of two routines draws the range between these
					// two positions.
					if (MarkdownParserSettings._xx__xx_xxxx_xxxx___x__x)
					{
						_xxx___xx_xx__x___x__xx(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
							___xx_xxx_xx_x_xx_x_x__x.____x_x_x__x____xxx___x,
							___xx_xxx_xx_x_xx_x_x__x.______x__x__x____x____x_,
							__xx___x__x___xx_x_xxxx, false);
					}
					else
					{
						_xxx_xxxx_x__xx_xxxx____(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
							___xx_xxx_xx_x_xx_x_x__x.____x_x_x__x____xxx___x,
							___xx_xxx_xx_x_xx_x_x__x.______x__x__x____x____x_,
							_x_xxxx_xx____xx_x_xx___, false, null);
					}
				}

				if (___xx_xxx_xx_x_xx_x_x__x.___xxx_x_x_xx_x__xx___)
				{
					// The range colour depends on the same flag that later decides whether the
					// cursor is drawn.
					if (__x_xxx_x_x____xx___x__.___xxx_x__x______xxx_xx)
					{
						__x___xxx_______xx_xx__.Color = ____x_x___x___xx__xxxx_x._____x_xxxxx_xxx_xxx__x_;
					}
					else
					{
						__x___xxx_______xx_xx__.Color = ____x_x___x___xx__xxxx_x.__x__xxx__xx_xxx__x___xx;
					}

					_xxx_xxxx_x__xx_xxxx____(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
						___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx,
						__x___xxx_______xx_xx__, true, _x__xx_xxx_x_xx___x__xx);
				}
			}

			// Flash fade: progress is elapsed time over the duration, and alpha falls linearly
			// from the base colour's alpha. Example: with a 300 ms duration and 150 ms elapsed,
			// alpha drops to half. Once the duration has passed, nothing is drawn.
			if (_xx_xx____xx_x_xx______ != DateTime.MinValue)
			{
				var flashElapsed = DateTime.UtcNow - _xx_xx____xx_x_xx______;
				var flashMilliseconds = (float) flashElapsed.TotalMilliseconds;
				if (flashMilliseconds < MarkdownLayoutMetrics._xx___x_x_x__x__xxx_xxx_)
				{
					var flashProgress = flashMilliseconds / MarkdownLayoutMetrics._xx___x_x_x__x__xxx_xxx_;
					var flashRect = _xxxxx____xx_xx____xxxx(_xx_x_xxxxxx______xx_xxx);
					var flashColor = ____x_x___x___xx__xxxx_x._x_x_xx___x_xxx__x__x__x;
					var flashAlphaColor = ____x_x___x___xx__xxxx_x._x_x_xx___x_xxx__x__x__x;
					____xxxxx__xx___xx__x__.Color = flashColor.WithAlpha((byte) (flashAlphaColor.Alpha * (1f - flashProgress)));
					_xx___xxx__x_x_xxx___xx_.DrawRect(flashRect, ____xxxxx__xx___xx__x__);

					// This timestamp is refreshed on each frame while the flash is visible.
					_xx_x___x_x____xxx__xxx = DateTime.UtcNow;
				}
			}

			// This pass runs once here with false and again near the end with true, before and
			// after the middle layers.
			_x_x_x_xxxx____x_x_x____.___x______xxx_x_xx__x_(_xx___xxx__x_x_xxx___xx_,
				__xx___x_xxxxx__xxxxxxx_, false, __x__xxx_________x__x_xx, __xx____x_x_x___x_x_xx_);
			if (___x_xx_xxx__xx__xx__._x__x_xx__xxx_x_xxx_x_x_)
			{
				_xx___xxx__x_x_xxx___xx_.DrawRect(___x_xx_xxx__xx__xx__._x_x_xx_x_x_x_xx_xx__x_(),
					_xxx__x___xx_x_xx____xx.__x_x_xx___x_x_x_xx_xxx);
			}

			if (___x_xx_xxx__xx__xx__._x__xxxxxxx_xxx__xxx__x)
			{
				_xx___xxx__x_x_xxx___xx_.DrawRect(___x_xx_xxx__xx__xx__._x____x__xxxxxxx__xx_xx(false),
					_xxx__x___xx_x_xx____xx._______xxxx_xxxx_xxx__);
				_xx___xxx__x_x_xxx___xx_.DrawRect(___x_xx_xxx__xx__xx__._x____x__xxxxxxx__xx_xx(true),
					_xxx__x___xx_x_xx____xx._x___x_x__x_xx_x__x);
				if (___x_xx_xxx__xx__xx__.___xx_xx__x_x_x_xx_xx_())
				{
					_xx___xxx__x_x_xxx___xx_.DrawRect(___x_xx_xxx__xx__xx__.______x_x__xx_xxx__xx___(),
						_xxx__x___xx_x_xx____xx.__xx___xx_xxx__xx_x_x___);
				}
			}

			// Draws the same first-to-last range as the selection block, using its own colour.
			if (_xx____xx__xxxx_xxxxxx_x)
			{
				__x___xxx_______xx_xx__.Color = ____x_x___x___xx__xxxx_x.___x__x____x_xx_____x___;
				_xxx_xxxx_x__xx_xxxx____(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
					___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x, ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx,
					__x___xxx_______xx_xx__, true, _x__xx_xxx_x_xx___x__xx);
			}

			// A non-null position takes priority: its cell gets the cursor outline, and the grow
			// animation and normal cursor are skipped.
			if (_xxxx__x_x______x_x_x_x_ != null)
			{
				var focusRect = __xxxx_xx__x__x___xxxx_x(_xxxx__x_x______x_x_x_x_);
				___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, focusRect, _xx__x_x__x___xxx____x);
			}
			else
			{
				// Grow animation on the start cell: two vertical lines begin pushed out by the
				// full metric offsets and close onto the cell edges as progress reaches 1.
				// Example: with an x offset metric of 8 at progress 0.25, they sit 6 units outside
				// the cell.
				if (!_xxxxxx__x_x_xx_xxx_xx_ && ______xxx__xxxx___xxxx_x != DateTime.MinValue)
				{
					var growElapsed = DateTime.UtcNow - ______xxx__xxxx___xxxx_x;
					var growMilliseconds = (float) growElapsed.TotalMilliseconds;
					if (growMilliseconds < MarkdownLayoutMetrics.__x__xxx__x_x__x____)
					{
						// Cleared on each animating frame; the cursor branch below draws only
						// while this field is false.
						___x_xx__xxx__xxxxx_x___ = false;
						var growProgress = growMilliseconds / MarkdownLayoutMetrics.__x__xxx__x_x__x____;
						var cellRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.Start);
						var remaining = 1f - growProgress;
						var offsetX = MarkdownLayoutMetrics._x_xxx__xx_xxxx_x___xxxx * remaining;
						var offsetY = MarkdownLayoutMetrics._xx_x_xx_x_xxxxxxxxxxxx_ * remaining;
						_xx___xxx__x_x_xxx___xx_.DrawLine(cellRect.Left - offsetX, cellRect.Top - offsetY,
							cellRect.Left - offsetX, cellRect.Bottom + offsetY, ______x_xxx_____xx_xxx__);
						_xx___xxx__x_x_xxx___xx_.DrawLine(cellRect.Right + offsetX, cellRect.Top - offsetY,
							cellRect.Right + offsetX, cellRect.Bottom + offsetY, ______x_xxx_____xx_xxx__);
						// The rectangle passed on is wider than the lines by the spacing metric on
						// each side and as tall as the lines.
						var dirtyRect = new SKRect(
							cellRect.Left - offsetX - MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__,
							cellRect.Top - offsetY,
							cellRect.Right + offsetX + MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__,
							cellRect.Bottom + offsetY);
						__xx_xxx__xxxx_x_xx_x_(dirtyRect);
					}
				}

				if (!_xxxxxx__x_x_xx_xxx_xx_)
				{
					if (__x_xxx_x_x____xx___x__.___xxx_x__x______xxx_xx || __x_xxx_x_x____xx___x__._xx___xx_x__xx_x_xx__)
					{
						// Cursor drawing happens only while this field is null; the block after
						// the cursor stage paints a row band whenever it is set.
						if (__xxx_xxx_xx_xx______x_x == null)
						{
							// While this timestamp is still in the future, the cursor is drawn at
							// a stored rectangle together with its fading trail.
							if (_x_x______x_xxx_xx___ > DateTime.UtcNow)
							{
								___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, ___xx_xx_x___xx___x____, _xx__x_x__x___xxx____x);
								if (_____xxx___xxx__xx______)
								{
									__x_______xxxx_xx__xxx_x.Color = _xxxxx____x_xxxxxxx____x(___xx_xxx_xx_x_xx_x_x__x.Start);
									_xx___xxx__x_x_xxx___xx_.DrawRect(_xx__x_x_x_xxxxxxxx__x(___xx_xx_x___xx___x____, _x_xx__xxxxx___x__x__),
										__x_______xxxx_xx__xxx_x);
								}

								// Each trail rectangle is drawn with an alpha 0.98 times the
								// previous one, starting from 14: 13.72, then 13.45, each cast
								// down to 13. The loop runs over an array copy of the collection.
								var trailAlpha = 14f;
								foreach (var trailRect in _x_xxx_x_xxxx___xxxx___x.ToArray())
								{
									trailAlpha *= 0.98f;
									var trailColor = ____x_x___x___xx__xxxx_x.__x___x_xx_xxxx_x_xx__x_;
									__x__x__xx_x_xx___xx__.Color = trailColor.WithAlpha((byte) trailAlpha);
									_xx___xxx__x_x_xxx___xx_.DrawRect(trailRect, __x__x__xx_x_xx___xx__);
								}
							}
							else
							{
								_____xxxx_x____xxx_x__(__x__xxx_________x__x_xx, true, false);
								if (!___x_xx__xxx__xxxxx_x___)
								{
									if (__x___xx_xx_xx_x__x__x_x)
									{
										var activeRect = __xxxx_xx__x__x___xxxx_x(___xx_xxx_xx_x_xx_x_x__x.Caret);
										___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, activeRect, _xx__x_x__x___xxx____x);
									}
									else if (startCellRect == endCellRect)
									{
										___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, startCellRect, _xx__x_x__x___xxx____x);
									}
									else
									{
										// Adjacent start and end cells each give up half the
										// spacing metric (4 gives 2 each), but only when the
										// metric is at least 2.
										if (MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__ >= 2f)
										{
											startCellRect.Right -= MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__ / 2f;
											endCellRect.Left += MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__ / 2f;
										}

										___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, startCellRect, _xx__x_x__x___xxx____x);
										___xx_xx__xxx______x___x(_xx___xxx__x_x_xxx___xx_, endCellRect, _xx__x_x__x___xxx____x);
									}
								}
							}
						}
					}
				}
			}

			if (__xxx_xxx_xx_xx______x_x != null)
			{
				// Top and bottom come from the start and end lines of the stored range. Three
				// offset fields shift the band horizontally and one shifts it vertically.
				var top = __xx__x_xxxxx__x__xx__.__x_x_x_xxxx___xxx__xx_x(__xxx_xxx_xx_xx______x_x.__xxx_xx___x_xxxx_xx_xx.Line);
				var bottom = __xx__x_xxxxx__x__xx__._xx_x_xx____x__x_xx_x__x(__xxx_xxx_xx_xx______x_x.__xx__xx__xx_xxx__xx_x__.Line);
				var rowsRect =
					new SKRect(___xxxxx_xxxx_x___x___xx + _x_x___xxx_x_xxxx_x_x___, __xxxx__xxxxx_x_xxxxx_x_ + top,
						___xxxxx_xxxx_x___x___xx + _x_x___xxx_x_xxxx_x_x___ + __x_xxxxx_____x__xx____x,
						__xxxx__xxxxx_x_xxxxx_x_ + bottom);
				_xx___xxx__x_x_xxx___xx_.DrawRect(rowsRect, _x_x_x_xxxxxx_xxxxxxx__);
			}

			if (__x_x_x_xxx__xxxxxx_xx__)
			{
				_xx___xxx__x_x_xxx___xx_.DrawRect(_x__x_xxxxxxx___x__x___x, __x__x_xx___xxxx____);
			}

			// Image and label layer, drawn only when the flag is set and the clip rectangle meets
			// the item bounds.
			if (__xx____x_x_x___x_x_xx_._xx_x_xxxx___x_xx_xxx_xx && __xx___x_xxxxx__xxxxxxx_.IntersectsWith(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___))
			{
				float scale = __x_xxx_x_x____xx___x__._x_x_x_x____xxx_x____xxx;
				var image = __xx____x_x_x___x_x_xx_._xxx_x_xxx_xx_xx__xx__xx.____x__xx_xxxx___x__xx_x.____xxxx__xxxxxxxxxx____;
				if (image.__x_____x___xx_xx___xx)
				{
					if (image._xx___xx__xx_xxx_xxxx)
					{
						var svg = image._x__xx_xxx______xx__x_xx();
						var bounds = __xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___;
						float boundsWidth = bounds.Width;
						var canvasSize = svg.CanvasSize;
						// SVG pictures are scaled uniformly to the bounds width and moved to the
						// bounds origin. Example: width 200 over canvas width 100 gives scale 2.
						float svgScale = boundsWidth / canvasSize.Width;
						var matrix = SKMatrix.CreateScale(svgScale, svgScale);
						bounds = __xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___;
						matrix.TransX = bounds.Left;
						bounds = __xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___;
						matrix.TransY = bounds.Top;
						_xx___xxx__x_x_xxx___xx_.DrawPicture(svg.Picture, ref matrix);
					}
					else
					{
						var bounds = __xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___;
						// Bitmaps are requested at the bounds size times the display scale and
						// then drawn into the unscaled bounds. The using block disposes the bitmap
						// after it is drawn.
						float bitmapWidth = bounds.Width * scale;
						bounds = __xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___;
						using (var bitmap = image.__x_____x___x___x____xxx(bitmapWidth, bounds.Height * scale))
						{
							if (bitmap != null)
							{
								_xx___xxx__x_x_xxx___xx_.DrawBitmap(bitmap,
									__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___);
							}
						}
					}
				}

				var labelPaint = new SKPaint
				{
					IsAntialias = true,
				};
				labelPaint.Typeface = Ixlerio._x__xxx_xxxxx___x__x._xxx_x_x____x_x___x_xx.___x_xx_x__x_xx__x__x_x_._x_xx_xx_xxx_xxx_x_x_xx_(
					__xx____x_x_x___x_x_xx_._xxx_x_xxx_xx_xx__xx__xx.____x__xx_xxxx___x__xx_x,
					_x_xxx_x_x_x__x___xxx_, out _, out _, out _);

				var shadowColor = ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x;
				// The label is drawn twice: first in the shadow colour at alpha 128 by one
				// routine, then in the label colour by another.
				labelPaint.Color = shadowColor.WithAlpha((byte) 128);
				_xxxx_xxx__x_xx__xxxx__._xxx_xxxxx_______xx__(
					_xx___xxx__x_x_xxx___xx_, labelPaint, __xx____x_x_x___x_x_xx_._xxx_x_xxx_xx_xx__xx__xx.____x__xx_xxxx___x__xx_x,
					__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___,
					__xx____x_x_x___x_x_xx_.___x__x_xx__x__xx______x);
				labelPaint.Color = ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x;
				_xxxx_xxx__x_xx__xxxx__._______x__x__x_xxxx_xx(
					_xx___xxx__x_x_xxx___xx_, labelPaint, __xx____x_x_x___x_x_xx_._xxx_x_xxx_xx_xx__xx__xx.____x__xx_xxxx___x__xx_x,
					__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___,
					__xx____x_x_x___x_x_xx_.___x__x_xx__x__xx______x);
				_xx___xxx__x_x_xxx___xx_.DrawRect(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___,
					_xx___x____x______xx);
				_xx___xxx__x_x_xxx___xx_.DrawRect(__xx____x_x_x___x_x_xx_.__xx__x_xxxx_x_xxxx_x___,
					_xx_x_xx_xxxxx_xxxxxxxxx);
			}

			_x_x_x_xxxx____x_x_x____.___x______xxx_x_xx__x_(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_,
				true, __x__xxx_________x__x_xx, __xx____x_x_x___x_x_xx_);
			_xxx__x___xx_x_xx____xx.___xx__x_xxxxx_x_x_xx(_xx___xxx__x_x_xxx___xx_, __xx___x_xxxxx__xxxxxxx_);

			// Dimming alpha is the stored factor times 255, so 0.5 gives 127 after the byte cast.
			if (_xx_xx___x_xx_____x_xxx > 0)
			{
				var dimColor = _xx__xxxxx_xxxxxxxxx_.Color;
				_xx__xxxxx_xxxxxxxxx_.Color = dimColor.WithAlpha((byte) (_xx_xx___x_xx_____x_xxx * 255));
				_xx___xxx__x_x_xxx___xx_.DrawRect(__xx___x_xxxxx__xxxxxxx_, _xx__xxxxx_xxxxxxxxx_);
			}

			if (__x_xxx_xx_xxx___x__x__x != null && !__x__xx___x__xx_xxxx__x.IsEmpty)
			{
				_xx___xxx__x_x_xxx___xx_.DrawImage(__x_xxx_xx_xxx___x__x__x, __x__xx___x__xx_xxxx__x);
			}

			// The hint rectangles are reset on each frame, so a hint that is no longer drawn
			// leaves no stale rectangle. The first two are set again below only when their hint is
			// actually drawn.
			___xx_____xxx_xx_x = SKRect.Empty;
			___xx__x_x_x__x___x_xxxx = SKRect.Empty;
			____xxx___x_xxx____xx__ = SKRect.Empty;

			if (!_xxxxxx__x_x_xx_xxx_xx_)
			{
				if (__x_xxx_x_x____xx___x__.___xxx_x__x______xxx_xx || __x_xxx_x_x____xx___x__._xx___xx_x__xx_x_xx__)
				{
					if (____x____xx____xx_x__x_ != ____xxx_xx__x_x__xxx____.None)
					{
						var hint = _xxxx_xxx__x_x_xx_x__x__(____x____xx____xx_x__x_);
						if (!string.IsNullOrEmpty(hint))
						{
							___xx_____xxx_xx_x = _xxxxx___x_xxx__xx_xx(_xx___xxx__x_x_xxx___xx_, hint,
								____x____xx____xx_x__x_);
						}
					}

					if (_xxx_x_xxxxxx_x_x_xxxxx_ != ____xxx_xx__x_x__xxx____.None &&
					    MarkdownParserSettings._x_x_xxxx_xx_xxx__x__x__)
					{
						// Only the text and its from/to range are used from this lookup; an empty
						// or null text draws nothing.
						__xxx__x__xx___xx(_xxx_x_xxxxxx_x_x_xxxxx_, out _, out var text, out var from, out var to, out _);
						if (!string.IsNullOrEmpty(text))
						{
							___xx__x_x_x__x___x_xxxx = _x_xxxx_x_______xxx__x__(_xx___xxx__x_x_xxx___xx_,
								text, from, to);
						}
					}
				}
			}

			// The same value that the layout call produced at the start.
			return result;
		}
	}
}
