/*
 * Draws a rounded label with wrapped text, a circular progress indicator on the left and a count
 * badge on the right. It animates a centred expansion when content appears and a fade when it
 * empties. Setting Text, Count or Progress keeps the value that was there before, so a fade can go
 * on painting the old content. OnDraw compares IsEmpty with _wasEmpty to catch each change,
 * derives _opacity and _expansion from timestamps, then clips and draws the background, text,
 * progress and count in that order. OnAnimationTick is handed to Platform in the constructor and
 * again in Dispose, and it asks for redraws while an animation is running.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
using WelreLio._xx_xx_x__xx______x____x;
namespace WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx
{
	public class ProgressLabelCanvas : Canvas
	{
		/// <summary>
		/// Each _previous field holds the value before the most recent set, even when the same
		/// value is set again. OnDraw draws these instead of the current values whenever _opacity
		/// is below 1.
		/// </summary>
		private string _previousText;
		private string _text;
		private int _previousCount;
		private int _count;
		private int? _previousProgress;
		private int? _progress;
		/// <summary>
		/// Caps how many wrapped lines DrawText keeps; lines past this cap are measured and then
		/// dropped.
		/// </summary>
		private int _maxLines;
		/// <summary>
		/// Shared by MeasureWidth, MeasureHeight and the line loop in DrawText, each of which
		/// overwrites its Text before reading its size.
		/// </summary>
		private Xwt.Drawing.TextLayout _textLayout;
		private _x_xx___xxxxxx__x_xxx_x _interaction;
		/// <summary>
		/// Milliseconds since _appearStart divided by 200: 0.5 at 100 ms, and 1.0 (full width) at
		/// 200 ms.
		/// </summary>
		private double _expansion;
		private DateTime _fadeStart;
		private DateTime _appearStart;
		private bool _isExpanding;
		private bool _isFading;
		private readonly DateTime _created = DateTime.UtcNow;
		private double _opacity = 1.0;
		/// <summary>
		/// Starts as true, so the first draw with content counts as an appearance and starts the
		/// expansion.
		/// </summary>
		private bool _wasEmpty = true;

		public ProgressLabelCanvas(Guid id, __x_xx____x_xxx__xx_x_xx owner, bool interactive = true, bool highlight = true, int maxLines = 2, _xxxxx__xxx__xxx__x__? kind = null)
		{
			this._interaction = new _x_xx___xxxxxx__x_xxx_x(id, owner, kind, this);
			this._maxLines = maxLines;
			this._textLayout = new Xwt.Drawing.TextLayout();
			// Only the shared layout gets FontSize; DrawCount builds its own layout with a
			// separate size.
			this._textLayout.Font = this._textLayout.Font.WithSize(FontSize);
			// The handler passed here is withdrawn in Dispose by building a new delegate for the
			// same method.
			_xxxxx_____x_xxxx___x.Platform.___xx__x_______xx__xxxx_(new EventHandler(this.OnAnimationTick));
		}

		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._previousText = this._text;
				this._text = value;
			}
		}

		public int Count
		{
			get
			{
				return this._count;
			}
			set
			{
				this._previousCount = this._count;
				this._count = value;
			}
		}

		public int? Progress
		{
			get
			{
				return this._progress;
			}
			set
			{
				this._previousProgress = this._progress;
				this._progress = value;
			}
		}

		public int? SecondaryProgress { get; set; }

		public _x_x___xxxx__xx____xx_x_ ProgressMode { get; set; }

		public bool AlwaysVisible { get; set; } = true;

		public bool ShowBorder { get; set; } = true;

		public double CornerRadius { get; set; }

		/// <summary>
		/// Redraws only while an expansion or fade is running, or continuously in Indeterminate
		/// mode, so that the spinner angle in DrawProgress keeps moving.
		/// </summary>
		public void OnAnimationTick(object sender, EventArgs args)
		{
			if (this._isExpanding || this._isFading || this.ProgressMode == _x_x___xxxx__xx____xx_x_.Indeterminate)
			{
				base.QueueDraw();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			this._interaction.Dispose();
			this._textLayout.Dispose();
			_xxxxx_____x_xxxx___x.Platform._xx_xxx_x__x__xx_xxx_x(new EventHandler(this.OnAnimationTick));
		}

		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			base.OnDraw(ctx, dirtyRect);
			// Transitions are detected at draw time, so a label that empties and refills between
			// two draws starts neither animation.
			if (this.IsEmpty && !this._wasEmpty)
			{
				this._fadeStart = DateTime.Now;
				this._isFading = true;
			}
			else if (!this.IsEmpty && this._wasEmpty)
			{
				this._appearStart = DateTime.Now;
				this._isExpanding = true;
			}
			this._wasEmpty = this.IsEmpty;
			// With AlwaysVisible set, _opacity stays 1, so an empty label draws its current, empty
			// values instead of fading.
			if (this.IsEmpty && !this.AlwaysVisible)
			{
				// The fade lasts about 330 ms. At 165 ms elapsed the value is (330 - 166) / 330 ≈
				// 0.50, and _isFading clears once it reaches 0.
				double elapsed = (DateTime.Now - this._fadeStart).TotalMilliseconds + 1.0;
				this._opacity = Math.Max(0.0, (330.0 - elapsed) / 330.0);
				this._isFading = (this._opacity > 0.0);
			}
			else
			{
				this._opacity = 1.0;
			}
			if (this._opacity > 0.0)
			{
				double sinceAppear = (DateTime.Now - this._appearStart).TotalMilliseconds;
				this._expansion = sinceAppear / 200.0;
				// Animation keeps running until 300 ms (1.5), which lets DrawBackground switch its
				// outline colour at 1.2 (240 ms) after the width has already reached full size.
				this._isExpanding = (this._expansion < 1.5);
				this.ClipToAnimatedBounds(ctx);
				this.DrawBackground(ctx);
				// While fading, the current content is empty, so the previous text and count are
				// shown instead.
				this.DrawText(ctx, (this._opacity == 1.0) ? this.Text : this._previousText);
				this.DrawProgress(ctx);
				this.DrawCount(ctx, (this._opacity == 1.0) ? this.Count : this._previousCount);
				return;
			}
			// A zero-size clip keeps anything drawn afterwards in this context from showing once
			// the label has faded out.
			ctx.Rectangle(0.0, 0.0, 0.0, 0.0);
			ctx.Clip();
		}

		private bool HasProgress
		{
			get
			{
				return this.Progress != null;
			}
		}

		private bool HasCount
		{
			get
			{
				// A count of 1 or less counts as no count, which matches the early return in
				// DrawCount.
				return this.Count > 1;
			}
		}

		private void DrawCount(Xwt.Drawing.Context ctx, int count)
		{
			if (count <= 1)
			{
				return;
			}
			// The badge sits CountMargin from the right edge; for a width of 200 its centre is at
			// 200 - 6 - 7 = 187.
			double centerX = base.Bounds.Width - CountMargin - CountRadius;
			double centerY = base.Bounds.Height / 2.0;
			ctx.Arc(centerX, centerY, CountRadius, 0.0, 360.0);
			ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(CountRingColor, this._opacity));
			ctx.SetLineWidth(CountLineWidth);
			ctx.Stroke();
			using (Xwt.Drawing.TextLayout textLayout = new Xwt.Drawing.TextLayout())
			{
				textLayout.Font = textLayout.Font.WithSize(CountFontSize).WithWeight(Xwt.Drawing.FontWeight.Bold);
				textLayout.Text = count.ToString();
				Xwt.Size size = textLayout.GetSize();
				double x = centerX - size.Width / 2.0;
				double y = centerY - size.Height / 2.0;
				ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(CountTextColor, this._opacity));
				ctx.DrawTextLayout(textLayout, x, y);
			}
		}

		private void DrawProgress(Xwt.Drawing.Context ctx)
		{
			int? progress;
			if (this._opacity == 1.0)
			{
				progress = this.Progress;
			}
			else
			{
				progress = this._previousProgress;
			}
			if (progress != null)
			{
				double centerX = ProgressMargin + ProgressRadius;
				double centerY = base.Bounds.Height / 2.0;
				double radius = ProgressRadius;
				// The pie shrinks by 2 when a 2-pixel ring is drawn at ProgressRadius around it,
				// which leaves a visible gap between them.
				if (this.ProgressMode == _x_x___xxxx__xx____xx_x_.Indeterminate ||
					(this.ProgressMode == _x_x___xxxx__xx____xx_x_.Dual 
					&& this.SecondaryProgress != null))
				{
					radius -= 2.0;
				}
				// Progress is a percentage; 25 gives a 90° sweep and values above 100 are capped
				// at a full circle. The pie starts at -90°, the top.
				double sweep = 
					Math.Min((double)progress.Value / 100.0 
					* 360.0, 360.0);
				ctx.MoveTo(centerX, centerY);
				ctx.LineTo(centerX, centerY - radius);
				ctx.Arc(centerX, centerY, radius, -90.0, sweep - 90.0);
				ctx.ClosePath();
				ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(ProgressFillColor, this._opacity));
				ctx.Fill();
				// Dual mode without a secondary value falls through to the plain 1.5-width outline
				// below.
				if (this.ProgressMode == _x_x___xxxx__xx____xx_x_.Dual)
				{
					if (this.SecondaryProgress != null)
					{
						double secondarySweep = Math.Min((double)this.SecondaryProgress.Value / 100.0 * 360.0, 360.0);
						ctx.Arc(centerX, centerY, ProgressRadius, -90.0, secondarySweep - 90.0);
						ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(ProgressColor, this._opacity));
						ctx.SetLineWidth(2.0);
						ctx.Stroke();
						return;
					}
				}
				if (this.ProgressMode == _x_x___xxxx__xx____xx_x_.Indeterminate)
				{
					// Spins at 0.075° per millisecond, that is 75° per second. The twelve dashes
					// are 30° apart and each spans 7.5°.
					int angle = (int)((DateTime.UtcNow - this._created).TotalMilliseconds * SpinSpeed % 360.0);
					for (int i = 0; i < 12; i++)
					{
						ctx.Arc(centerX, centerY, ProgressRadius, (double)angle, (double)(angle + 7) + 0.5);
						ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(ProgressColor, this._opacity));
						ctx.SetLineWidth(2.0);
						ctx.Stroke();
						angle += 30;
					}
					return;
				}
				ctx.Arc(centerX, centerY, ProgressRadius, 0.0, 360.0);
				ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(ProgressColor, this._opacity));
				ctx.SetLineWidth(1.5);
				ctx.Stroke();
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Whitespace-only text with no progress and a count of at most 1 counts as empty,
				// and that starts the fade.
				return string.IsNullOrWhiteSpace(this.Text) && !this.HasProgress
					&& !this.HasCount;
			}
		}

		private void DrawText(Xwt.Drawing.Context ctx, string value)
		{
			if (base.Bounds.Width == 0.0)
			{
				return;
			}
			// Width is taken from the current HasProgress and HasCount even when previous text is
			// drawn during a fade.
			string text = value ?? "";
			List<string> lines = new List<string>();
			double width;
			if (this.HasProgress || this.HasCount)
			{
				width = base.Bounds.Width - IndicatorPadding * 2.0;
			}
			else
			{
				width = base.Bounds.Width - TextPadding * 2.0;
			}
			double maxWidth = width;
			double totalHeight = 0.0;
			List<string> paragraphs = new List<string>();
			// Splits on '\n'. Consecutive newlines give empty paragraphs, and a trailing newline
			// adds nothing.
			while (text.Length > 0)
			{
				int newline = text.IndexOf('\n');
				if (newline != -1)
				{
					string firstParagraph = text.Substring(0, newline);
					paragraphs.Add(firstParagraph);
					if (newline + 1 >= text.Length)
					{
						break;
					}
					text = text.Substring(newline + 1);
				}
				else
				{
					paragraphs.Add(text);
					break;
				}
			}
			foreach (string paragraph in paragraphs)
			{
				if (this.MeasureWidth(paragraph) <= maxWidth)
				{
					if (lines.Count < this._maxLines)
					{
						lines.Add(paragraph);
						totalHeight += this.MeasureHeight(paragraph);
					}
				}
				else
				{
					text = paragraph;
					// Each pass cuts a head that fits. It tries the last space before the current
					// end, moving back space by space, or one character at a time if there is no
					// space, until the trimmed head fits. The remainder is trimmed and tested
					// again.
					while (text.Length > 1 && this.MeasureWidth(text) > maxWidth)
					{
						int end = text.Length - 1;
						int split;
						string head;
						do
						{
							split = text.LastIndexOf(' ', end - 1);
							if (split == -1)
							{
								split = Math.Max(end - 1, 1);
							}
							end = split;
							head = text.Substring(0, split).Trim();
						}
						while (split > 1 && this.MeasureWidth(head) > maxWidth);
						text = text.Substring(split).Trim();
						if (lines.Count < this._maxLines)
						{
							lines.Add(head);
							totalHeight += this.MeasureHeight(head);
						}
					}
					// Whatever remains after wrapping, whether it fits or is a single character,
					// becomes the final line of that paragraph.
					if (lines.Count < this._maxLines)
					{
						lines.Add(text);
						totalHeight += this.MeasureHeight(text);
					}
				}
			}
			ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(TextColor, this._opacity));
			// The block is centred vertically using the summed height of the kept lines only.
			double y = base.Bounds.Height / 2.0 - totalHeight / 2.0;
			foreach (string line in lines)
			{
				this._textLayout.Text = line;
				Xwt.Size size = this._textLayout.GetSize();
				double x = base.Bounds.Width / 2.0 - size.Width / 2.0;
				// Three or more lines switch from centred to left-aligned, which can only happen
				// when _maxLines is 3 or more. The indent depends on HasProgress alone.
				if (lines.Count >= LeftAlignLineCount)
				{
					if (this.HasProgress)
					{
						x = IndicatorPadding;
					}
					else
					{
						x = TextPadding;
					}
				}
				ctx.DrawTextLayout(this._textLayout, x, y);
				y += size.Height;
			}
		}

		private double MeasureWidth(string value)
		{
			this._textLayout.Text = value;
			return this._textLayout.GetSize().Width;
		}

		private double MeasureHeight(string value)
		{
			this._textLayout.Text = value;
			return this._textLayout.GetSize().Height;
		}

		/// <summary>
		/// Shrinks the width around the horizontal centre. With a width of 200 and _expansion at
		/// 0.5, width becomes 100 and X moves right by 50.
		/// </summary>
		private Xwt.Rectangle GetAnimatedBounds()
		{
			Xwt.Rectangle bounds = base.Bounds;
			double width = bounds.Width * Math.Min(1.0, this._expansion);
			bounds.X += (bounds.Width - width) / 2.0;
			bounds.Width = width;
			return bounds;
		}

		private void ClipToAnimatedBounds(Xwt.Drawing.Context ctx)
		{
			if (this._expansion >= 1.0)
			{
				return;
			}
			ctx.RoundRectangle(this.GetAnimatedBounds(), this.CornerRadius);
			ctx.Clip();
		}

		private void DrawBackground(Xwt.Drawing.Context ctx)
		{
			Xwt.Rectangle rectangle = this.GetAnimatedBounds();
			// The half-pixel inset aligns the outline stroke with the pixel grid inside the
			// animated bounds.
			rectangle.X += 0.5;
			rectangle.Y += 0.5;
			rectangle.Width -= 1.0;
			rectangle.Height -= 1.0;
			ctx.RoundRectangle(rectangle, this.CornerRadius);
			ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(_x__xx__xx__xxxx_xx__x_._x________x__xxx_xx__xx, this._opacity));
			ctx.Fill();
			// Until 240 ms after appearing, a different outline colour is drawn regardless of
			// ShowBorder.
			if (this._expansion < 1.2)
			{
				ctx.RoundRectangle(rectangle, this.CornerRadius);
				ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(_x__xx__xx__xxxx_xx__x_.__xx___xx_x__xxxxx_x_xx, this._opacity));
				ctx.Stroke();
				return;
			}
			if (this.ShowBorder)
			{
				ctx.RoundRectangle(rectangle, this.CornerRadius);
				ctx.SetColor(_x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x_xxx_xxx__xxx(_x__xx__xx__xxxx_xx__x_.__xxxxxxxx_x_x_x_xxx_xx, this._opacity));
				ctx.Stroke();
			}
		}

		private static readonly Color TextColor
			= _x__xx__xx__xxxx_xx__x_._x__xx_x____x___x____xx_;
		private static readonly double FontSize
			= 11.0; 
		private static readonly Color ProgressColor
			= _x__xx__xx__xxxx_xx__x_._x__xx_x____x___x____xx_;
		private static readonly Color ProgressFillColor
			= _x__xx__xx__xxxx_xx__x_._x__xx_x____x___x____xx_;
		private static readonly double ProgressRadius
			= 8.0; 
		private static readonly double ProgressMargin = 6.0;
		private static readonly Color CountRingColor 
			= _x__xx__xx__xxxx_xx__x_._x__xx_x____x___x____xx_;
		private static readonly Color CountTextColor
			= _x__xx__xx__xxxx_xx__x_._x__xx_x____x___x____xx_;
		private static readonly double CountRadius = 7.0;
		private static readonly double CountMargin = 6.0;
		private static readonly double CountFontSize = 9.0;
		private static readonly double CountLineWidth = 2.0; 
		private static readonly double IndicatorPadding = 28.0;
		private static readonly double TextPadding = 4.0;
		/// <summary>
		/// Used only in DrawText's alignment check.
		/// </summary>
		private static readonly int LeftAlignLineCount = 3;
		/// <summary>
		/// Degrees per millisecond for the Indeterminate spinner.
		/// </summary>
		private static readonly double SpinSpeed = 0.075;
	}
}
