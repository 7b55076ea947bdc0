/*
 * Draws a tile with wrapped, centered text, an optional pie-style progress indicator at the left
 * and a circled count badge at the right. When the tile gains content it reveals itself by growing
 * from the center, and when it empties it can fade out. Each setter for Text, Count and Progress
 * keeps the value it replaces, so a fading tile can keep drawing what it showed before. A shared
 * animation clock calls OnAnimationTick, which asks for redraws only while an animation or spinner
 * is running. OnDraw then detects empty/filled changes, derives opacity and reveal width from
 * timestamps, and draws the background, text, progress and count.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Ui.Widgets
{
	public class TileCanvas : Canvas
	{
		/// <summary>
		/// Holds the value that preceded the latest Text assignment; it is drawn instead of Text
		/// while opacity is below 1.
		/// </summary>
		private string previousText;

		private string currentText;

		private int previousCount;

		private int currentCount;

		private int? previousProgress;

		private int? currentProgress;

		private int maxLines;

		private Xwt.Drawing.TextLayout textLayout;

		private TileContentLoader contentLoader;

		/// <summary>
		/// Time since filledAt in units of 200 ms: 1.0 means full width, and the reveal counts as
		/// running until 1.5 (300 ms).
		/// </summary>
		private double revealProgress;

		/// <summary>
		/// Set by the first draw that sees the tile empty; the fade runs for 330 ms from here.
		/// </summary>
		private DateTime emptiedAt;

		private DateTime filledAt;

		private bool isRevealing;

		private bool isFading;

		public string Text
		{
			get
			{
				return currentText;
			}
			set
			{
				previousText = currentText;
				currentText = value;
			}
		}

		public int Count
		{
			get
			{
				return currentCount;
			}
			set
			{
				previousCount = currentCount;
				currentCount = value;
			}
		}

		public int? Progress
		{
			get
			{
				return currentProgress;
			}
			set
			{
				previousProgress = currentProgress;
				currentProgress = value;
			}
		}

		public int? SecondaryProgress
		{
			get;
			set;
		}

		public WelreLio.Model.ProgressState State
		{
			get;
			set;
		}

		private readonly DateTime createdUtc = DateTime.UtcNow;

		public bool ShowWhenEmpty
		{
			get;
			set;
		} = true;


		public bool ShowBorder
		{
			get;
			set;
		} = true;


		private double opacity = 1.0;

		/// <summary>
		/// Starts true, so the first draw that finds content starts a reveal.
		/// </summary>
		private bool wasEmpty = true;

		/// <summary>
		/// The tick handler registered here is removed again in Dispose.
		/// </summary>
		public TileCanvas(Guid id, WelreLio.Services.SessionContext session, bool allowSelection = true, bool allowDrag = true, int lineLimit = 2, WelreLio.Model.TileKind? kind = null)
		{
			contentLoader = new TileContentLoader(id, session, kind, this);
			maxLines = lineLimit;
			textLayout = new Xwt.Drawing.TextLayout();
			textLayout.Font = textLayout.Font.WithSize(FontSize);
			AnimationClock.Default.AddTickHandler(OnAnimationTick);
		}

		/// <summary>
		/// Redraws are queued only while revealing, fading or showing the Pending spinner, so idle
		/// tiles cost nothing per tick.
		/// </summary>
		public void OnAnimationTick(object sender, EventArgs args)
		{
			if (isRevealing || isFading || State == WelreLio.Model.ProgressState.Pending)
			{
				QueueDraw();
			}
		}

		public double CornerRadius
		{
			get;
			set;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			contentLoader.Dispose();
			textLayout.Dispose();
			AnimationClock.Default.RemoveTickHandler(OnAnimationTick);
		}

		/// <summary>
		/// Empty/filled changes are detected here rather than in the setters, so an animation
		/// starts only once a draw actually runs.
		/// </summary>
		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			base.OnDraw(context, dirtyRect);
			if (IsEmpty && !wasEmpty)
			{
				emptiedAt = DateTime.Now;
				isFading = true;
			}
			else if (!IsEmpty && wasEmpty)
			{
				filledAt = DateTime.Now;
				isRevealing = true;
			}
			wasEmpty = IsEmpty;
			if (IsEmpty && !ShowWhenEmpty)
			{
				// Example: 165 ms after emptying, num is 166 and opacity is (330 - 166) / 330 ≈
				// 0.50; from about 329 ms on it is 0 and fading stops.
				double num = (DateTime.Now - emptiedAt).TotalMilliseconds + 1.0;
				opacity = Math.Max(0.0, (330.0 - num) / 330.0);
				isFading = opacity > 0.0;
			}
			else
			{
				opacity = 1.0;
			}
			if (opacity > 0.0)
			{
				// If the tile was never filled, filledAt is the default DateTime, so the elapsed
				// time is huge and the tile draws fully revealed.
				double totalMilliseconds = (DateTime.Now - filledAt).TotalMilliseconds;
				revealProgress = totalMilliseconds / 200.0;
				isRevealing = revealProgress < 1.5;
				ClipToReveal(context);
				DrawBackground(context);
				DrawText(context, (opacity != 1.0) ? previousText : Text);
				DrawProgress(context);
				DrawCount(context, (opacity != 1.0) ? previousCount : Count);
			}
			else
			{
				// A zero-size clip ensures nothing is painted once the fade has finished.
				context.Rectangle(0.0, 0.0, 0.0, 0.0);
				context.Clip();
			}
		}

		private bool HasProgress => Progress.HasValue;

		private bool HasMultipleItems => Count > 1;

		/// <summary>
		/// Values of 1 or less draw nothing; the badge circle sits at the right edge, vertically
		/// centered, with the number centered by its measured size.
		/// </summary>
		private void DrawCount(Context context, int value)
		{
			if (value <= 1)
			{
				return;
			}
			double x = base.Bounds.Width - CountMargin - CountRadius;
			double num = base.Bounds.Height / 2.0;
			context.Arc(x, num, CountRadius, 0.0, 360.0);
			context.SetColor(ColorUtil.WithAlpha(CountRingColor, opacity));
			context.SetLineWidth(CountLineWidth);
			context.Stroke();
			// A separate layout keeps the bold, smaller font from altering the shared text layout
			// used for measuring.
			Xwt.Drawing.TextLayout textLayout = new Xwt.Drawing.TextLayout();
			try
			{
				textLayout.Font = textLayout.Font.WithSize(CountFontSize).WithWeight(FontWeight.Bold);
				textLayout.Text = value.ToString();
				Size size = textLayout.GetSize();
				double x2 = x - size.Width / 2.0;
				double y = num - size.Height / 2.0;
				context.SetColor(ColorUtil.WithAlpha(CountTextColor, opacity));
				context.DrawTextLayout(textLayout, x2, y);
			}
			finally
			{
				((IDisposable)textLayout)?.Dispose();
			}
		}

		/// <summary>
		/// Fills a wedge clockwise from 12 o'clock: Progress 25 gives 90°, so the arc runs from
		/// -90° to 0°. Values above 100 are capped at a full circle.
		/// </summary>
		private void DrawProgress(Context context)
		{
			int? obj = (opacity == 1.0) ? Progress : previousProgress;
			if (!obj.HasValue)
			{
				return;
			}
			double num = ProgressMargin + ProgressRadius;
			double num2 = base.Bounds.Height / 2.0;
			double num3 = ProgressRadius;
			if (State == WelreLio.Model.ProgressState.Pending || (State == WelreLio.Model.ProgressState.Transferring && SecondaryProgress.HasValue))
			{
				// The wedge shrinks so it sits inside the outer ring or spinner drawn below.
				num3 -= 2.0;
			}
			double num4 = Math.Min((double)obj.Value / 100.0 * 360.0, 360.0);
			context.MoveTo(num, num2);
			context.LineTo(num, num2 - num3);
			context.Arc(num, num2, num3, -90.0, num4 - 90.0);
			context.ClosePath();
			context.SetColor(ColorUtil.WithAlpha(ProgressFillColor, opacity));
			context.Fill();
			if (State == WelreLio.Model.ProgressState.Transferring && SecondaryProgress.HasValue)
			{
				// The secondary percentage is drawn as a partial outer ring using the same angle
				// mapping.
				double num5 = Math.Min((double)SecondaryProgress.Value / 100.0 * 360.0, 360.0);
				context.Arc(num, num2, ProgressRadius, -90.0, num5 - 90.0);
				context.SetColor(ColorUtil.WithAlpha(ProgressRingColor, opacity));
				context.SetLineWidth(2.0);
				context.Stroke();
			}
			else if (State == WelreLio.Model.ProgressState.Pending)
			{
				// The spinner phase is elapsed ms × SpinnerSpeed mod 360; at 1000 ms that is 75°,
				// and then 12 dashes of 7.5° are drawn every 30°.
				int num6 = (int)(((DateTime.UtcNow - createdUtc).TotalMilliseconds * SpinnerSpeed) % 360.0);
				for (int i = 0; i < 12; i++)
				{
					context.Arc(num, num2, ProgressRadius, num6, (double)num6 + 7.5);
					context.SetColor(ColorUtil.WithAlpha(ProgressRingColor, opacity));
					context.SetLineWidth(2.0);
					context.Stroke();
					num6 += 30;
				}
			}
			else
			{
				context.Arc(num, num2, ProgressRadius, 0.0, 360.0);
				context.SetColor(ColorUtil.WithAlpha(ProgressRingColor, opacity));
				context.SetLineWidth(1.5);
				context.Stroke();
			}
		}

		/// <summary>
		/// Empty only when the text is blank, there is no progress and the count is 1 or less.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				if (Text == null || Text.Trim().Length == 0)
				{
					if (!HasProgress)
					{
						return !HasMultipleItems;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Splits the value on newlines, then wraps each piece to the available width. Lines beyond
		/// maxLines are computed but dropped. The kept lines' total height centers the block
		/// vertically. Padding is wider when a progress indicator or count badge takes space at the
		/// sides.
		/// </summary>
		private void DrawText(Context context, string value)
		{
			Rectangle bounds = base.Bounds;
			if (bounds.Width == 0.0)
			{
				return;
			}
			string text = value ?? "";
			List<string> list = new List<string>();
			double num;
			if (HasProgress || HasMultipleItems)
			{
				bounds = base.Bounds;
				num = bounds.Width - WidePadding * 2.0;
			}
			else
			{
				bounds = base.Bounds;
				num = bounds.Width - NarrowPadding * 2.0;
			}
			double num2 = num;
			double num3 = 0.0;
			List<string> list2 = new List<string>();
			while (text.Length > 0)
			{
				int num4 = text.IndexOf('\n');
				if (num4 != -1)
				{
					string item = text.Substring(0, num4);
					list2.Add(item);
					// A trailing newline ends the loop without adding an empty final line.
					if (num4 + 1 >= text.Length)
					{
						break;
					}
					text = text.Substring(num4 + 1);
				}
				else
				{
					list2.Add(text);
					break;
				}
			}
			foreach (string text2 in list2)
			{
				if (MeasureWidth(text2) <= num2)
				{
					if (list.Count < maxLines)
					{
						list.Add(text2);
						num3 += MeasureHeight(text2);
					}
					continue;
				}
				text = text2;
				// Wraps by searching backward for a space that makes the head fit; with no space
				// it shrinks the head one character at a time. The cut is at least 1, so each pass
				// shortens the text.
				while (text.Length > 1 && MeasureWidth(text) > num2)
				{
					int num5 = text.Length - 1;
					int num6;
					string text3;
					do
					{
						num6 = text.LastIndexOf(' ', num5 - 1);
						if (num6 == -1)
						{
							num6 = num5 - 1;
						}
						if (num6 < 1)
						{
							num6 = 1;
						}
						num5 = num6;
						text3 = text.Substring(0, num6).Trim();
					}
					while (num6 > 1 && MeasureWidth(text3) > num2);
					text = text.Substring(num6).Trim();
					if (list.Count < maxLines)
					{
						list.Add(text3);
						num3 += MeasureHeight(text3);
					}
				}
				if (list.Count < maxLines)
				{
					list.Add(text);
					num3 += MeasureHeight(text);
				}
			}
			context.SetColor(ColorUtil.WithAlpha(TextColor, opacity));
			bounds = base.Bounds;
			// num3 sums only the kept lines, so the block is centered on what is actually drawn.
			double num7 = bounds.Height / 2.0 - num3 / 2.0;
			foreach (string text4 in list)
			{
				textLayout.Text = text4;
				Size size = textLayout.GetSize();
				bounds = base.Bounds;
				double x = bounds.Width / 2.0 - size.Width / 2.0;
				// With 3 or more lines the text is left-aligned; the default limit of 2 lines
				// never reaches this. Only HasProgress selects the wide padding here.
				if (list.Count >= LeftAlignLineCount)
				{
					x = (HasProgress ? WidePadding : NarrowPadding);
				}
				context.DrawTextLayout(textLayout, x, num7);
				num7 += size.Height;
			}
		}

		/// <summary>
		/// Both measuring helpers overwrite textLayout.Text, which is why the drawing loop sets the
		/// text again before each draw.
		/// </summary>
		private double MeasureWidth(string value)
		{
			textLayout.Text = value;
			return textLayout.GetSize().Width;
		}

		private double MeasureHeight(string value)
		{
			textLayout.Text = value;
			return textLayout.GetSize().Height;
		}

		/// <summary>
		/// Grows from the center: at width 200 and revealProgress 0.25, the width is 50 and X is
		/// offset by 75.
		/// </summary>
		private Rectangle GetRevealBounds()
		{
			Rectangle bounds = base.Bounds;
			double width = bounds.Width * Math.Min(1.0, revealProgress);
			double x = bounds.X + (bounds.Width - width) / 2.0;
			bounds.X = x;
			bounds.Width = width;
			return bounds;
		}

		private void ClipToReveal(Context context)
		{
			// Once the reveal reaches full width, no clip is applied.
			if (!(revealProgress >= 1.0))
			{
				context.RoundRectangle(GetRevealBounds(), CornerRadius);
				context.Clip();
			}
		}

		private void DrawBackground(Context context)
		{
			// The half-pixel inset keeps the default-width stroke inside the tile bounds.
			Rectangle rectangle = GetRevealBounds();
			rectangle.X += 0.5;
			rectangle.Y += 0.5;
			rectangle.Width -= 1.0;
			rectangle.Height -= 1.0;
			context.RoundRectangle(rectangle, CornerRadius);
			context.SetColor(ColorUtil.WithAlpha(ThemeColors.TileBackground, opacity));
			context.Fill();
			// A highlight border shows until revealProgress reaches 1.2 (240 ms); after that, the
			// normal border is drawn only if ShowBorder is set.
			if (revealProgress < 1.2)
			{
				context.RoundRectangle(rectangle, CornerRadius);
				context.SetColor(ColorUtil.WithAlpha(ThemeColors.TileHighlightBorder, opacity));
				context.Stroke();
			}
			else if (ShowBorder)
			{
				context.RoundRectangle(rectangle, CornerRadius);
				context.SetColor(ColorUtil.WithAlpha(ThemeColors.TileBorder, opacity));
				context.Stroke();
			}
		}

		private static readonly Color TextColor = ThemeColors.Foreground;

		private static readonly double FontSize = 11.0;

		private static readonly Color ProgressRingColor = ThemeColors.Foreground;

		private static readonly Color ProgressFillColor = ThemeColors.Foreground;

		private static readonly double ProgressRadius = 8.0;

		private static readonly double ProgressMargin = 6.0;

		private static readonly Color CountRingColor = ThemeColors.Foreground;

		private static readonly Color CountTextColor = ThemeColors.Foreground;

		private static readonly double CountRadius = 7.0;

		private static readonly double CountMargin = 6.0;

		private static readonly double CountFontSize = 9.0;

		private static readonly double CountLineWidth = 2.0;

		private static readonly double WidePadding = 28.0;

		private static readonly double NarrowPadding = 4.0;

		/// <summary>
		/// The line count at which text switches from centered to left-aligned.
		/// </summary>
		private static readonly int LeftAlignLineCount = 3;

		/// <summary>
		/// Degrees per millisecond: 0.075 turns the spinner once every 4.8 seconds.
		/// </summary>
		private static readonly double SpinnerSpeed = 0.075;
	}
}
