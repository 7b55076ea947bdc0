/*
 * Lays out single lines of text for the presenter and holds its nested constant, color, animation
 * and entry types. ArrangeLine clamps a requested span to a bounding box, re-anchors x for the
 * alignment and passes the narrowed width to WrapLine. WrapLine measures through CreateFont,
 * shrinks the font or truncates the text until it fits, works out the aligned box, stores it in a
 * LayoutLine and passes the text, position, size and rotation to the shared metrics object.
 * DecodeString produces the truncation suffix and the exception messages. TimelineColors can
 * invert most of its palette in place.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.____x___xx__xxxxx__xxxxx;
using WelreLio.ClientSync.____xx__xxxxx_xx__xx_xx;

namespace WelreLio.CalendarChart;

public partial class TimelinePresenter : ____x___xx__xxxxx__xxxxx.IStageController
{
    /// <summary>
    /// Measures text in FontFamily at the given size through metrics; WrapLine's shrink path makes
    /// the same call directly.
    /// </summary>
    _x_x__xxxxxxxxxx_xxxx CreateFont(string text, float size) =>
        metrics._x____xxxx__x__xxxx___xx._xxxxxx_x_x_____xxx____x(text, FontFamily, size);

    /// <summary>
    /// Result of WrapLine. When WrapLine gives up early, Metrics, Bounds and Text stay at their
    /// defaults and only IsOverflow may be set.
    /// </summary>
    private class LayoutLine
    {
        public _x_x__xxxxxxxxxx_xxxx Metrics;
        public LayoutBounds Bounds;
        public string Text;
        /// <summary>
        /// Set when the text was truncated or could not be placed at all; stays false when
        /// shrinkToFit resized the font instead.
        /// </summary>
        public bool IsOverflow;
    }

    /// <summary>
    /// Fits a line into a span of the given width anchored at x, first clipping that span to
    /// bounds. Any alignX other than -1 or 0 is treated as right-aligned here, but WrapLine throws
    /// for values other than -1, 0 and 1.
    /// </summary>
    LayoutLine ArrangeLine(
		string text, double x, double y,
		int alignX, int alignY, float fontSize,
		TimelinePresenter.CommandCode command,
		double width,
		bool shrinkToFit = false, LayoutBounds? bounds = null,
		bool ellipsis = true, float rotation = 0
	)
	{
		// Without explicit bounds the clip box starts at the origin and takes its other two
		// extents from metrics.
		bounds ??=
			new LayoutBounds(0f, 0f,
				metrics.__x_xxx_x___x_xxxxxxxx,
				metrics._x_xxx____xxx__xx__xx___);
		float start;

		// Turns the anchor into the span's left edge. Example: x=100, width=80, alignX=0 gives
		// start=60 and end=140.
		if (alignX == -1)
		{
			start = (float)x;
		}
		else if (alignX == 0)
		{
			start = (float)(x - width / 2);
		}
		else
		{
			start = (float)(x - width);
		}

		float end = (float)(start + width);
		// Clipping both ends can shrink width to zero or below; WrapLine then returns an empty
		// overflow line.
		start = (float)Math.Max(bounds.Value.__x_x___xxxx__x_x__x_x_, start);
		end = (float)Math.Min(bounds.Value.__x_xx_____xx_x_x_x_x___, end);

		width = end - start;

		// Re-anchors x inside the clipped span. Continuing the example with a right edge at 120:
		// end=120, width=60, so a centred x becomes 90.
		if (alignX == -1)
		{
			x = start;
		}
		else if (alignX == 0)
		{
			x = start + width / 2;
		}
		else
		{
			x = end;
		}

		// Always passes a null tag, so lines placed this way take WrapLine's untagged drawing
		// branch.
		return WrapLine(text, x, y,
			alignX, alignY, fontSize,
			command, width, shrinkToFit,
			ellipsis, rotation, null);
	}

	/// <summary>
	/// Measures the text and, when maxWidth is set, makes it fit by shrinking the font
	/// (shrinkToFit) or by cutting characters from the end. It then offsets the box by the
	/// alignment and passes the result to metrics.
	/// </summary>
	LayoutLine WrapLine(
		string text, double x, double y,
		int alignX, int alignY, float fontSize,
		TimelinePresenter.CommandCode command,
		double? maxWidth = null, bool shrinkToFit = false,
		bool ellipsis = true,
		float rotation = 0, object tag = null
	)
	{
		var line = new LayoutLine();

		// A null maxWidth does not match this pattern, so only a zero or negative limit lands
		// here.
		if (maxWidth is <= 0)
		{
			line.IsOverflow = true;
			return line;
		}

		float offsetX;
		float offsetY;
		var fitted = text;
		_x_x__xxxxxxxxxx_xxxx measured;
		// Characters cut on the first truncation. With an ellipsis two are dropped, one more than
		// without, so the appended suffix has room; each later pass cuts one more.
		var trim = ellipsis ? 2 : 1;

		for (;;)
		{
			measured = CreateFont(fitted, fontSize);

			// Stops when there is no limit, when the text fits, or when no more characters can be
			// cut. In the last case the measurement may still exceed maxWidth.
			if (!maxWidth.HasValue ||
			    measured._xxx_x__xx___xxx__x <= maxWidth.Value ||
			    trim >= text.Length)
			{
				break;
			}

			// Because this is checked on the first pass, shrinkToFit lines are never truncated.
			// Example: maxWidth 100, measured width 125, size 12 gives a ratio of 99.9/125 =
			// 0.7992 and a size of about 9.59. The 0.1 margin aims the new width just under the
			// limit.
			if (shrinkToFit)
			{
				var ratio = (float)((maxWidth.Value - 0.1f) /
				                    measured._xxx_x__xx___xxx__x);
				fontSize *= ratio;
				measured =
					metrics._x____xxxx__x__xxxx___xx._xxxxxx_x_x_____xxx____x(
						fitted, FontFamily, fontSize);
				break;
			}

			line.IsOverflow = true;
			// Truncation always starts again from the full text, not from the previous attempt.
			// Example with "Meeting" and an ellipsis: "Meeti" plus the suffix, then "Meet" plus
			// the suffix, and so on.
			fitted = text[..(text.Length - trim)];
			fitted = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx___x_xx___x_x_____xx(
				fitted);

			if (ellipsis)
			{
				fitted += DecodeString("₦", "[2r\u0080]Rrð");
			}

			trim++;
		}

		// Still too wide after shrinking or after running out of characters: the line is returned
		// without metrics, bounds or text, and nothing is passed to metrics.
		if (maxWidth is { } limit &&
		    limit < measured._xxx_x__xx___xxx__x)
		{
			return line;
		}

		// -1 puts the left edge at x, 0 centres the measured width on x, and 1 puts the right edge
		// at x. Any other value throws.
		switch (alignX)
		{
			case -1:
				offsetX = 0f;
				break;

			case 0:
				offsetX = -measured._xxx_x__xx___xxx__x / 2f;
				break;

			case 1:
				offsetX = -measured._xxx_x__xx___xxx__x;
				break;

			default:
				throw new Exception(DecodeString("", "¢òßå\u007FçÒÜÂñ©"));
		}

		// The same scheme applies vertically using the measured height: -1 puts the top at y, 0
		// centres it and 1 puts the bottom at y.
		switch (alignY)
		{
			case -1:
				offsetY = 0f;
				break;

			case 0:
				offsetY = -measured._x___xx_xx_x_xx_xxxxxxxx / 2f;
				break;

			case 1:
				offsetY = -measured._x___xx_xx_x_xx_xxxxxxxx;
				break;

			default:
				throw new Exception(DecodeString("", ""));
		}

		line.Metrics = measured;
		// Origin is the anchor moved by the alignment offsets; the size is the final measurement,
		// taken at the possibly shrunk font size.
		line.Bounds = new LayoutBounds(
			(float)(x + offsetX),
			(float)(y + offsetY),
			measured._xxx_x__xx___xxx__x,
			measured._x___xx_xx_x_xx_xxxxxxxx
		);
		line.Text = fitted;

		// A tagged line passes its bounds, rotation, a default GestureKind, the tag and the
		// command code through the chained calls. An untagged line passes only the command code.
		if (tag != null)
		{
			metrics._x____xxx_xx________(
					new TimelineItem((float)(x + offsetX), (float)(y + offsetY)),
					FontFamily,
					fontSize,
					fitted,
					rotation
				)
				._xxxxxxxxx__xxxxxx_x__x_(
					line.Bounds,
					rotation,
					default(GestureKind)
				)
				._x_x__x_x_____x__xxx_xx(tag)
				._xxxxxx_x__xx__x___x_x((int)command);
		}
		else
		{
			metrics._x____xxx_xx________(
					new TimelineItem((float)(x + offsetX), (float)(y + offsetY)),
					FontFamily,
					fontSize,
					fitted,
					rotation
				)
				.__x___x_x_xxx_xx__xx__x_((int)command);
		}

		return line;
	}

	/// <summary>
	/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's first
	/// four characters cut to a char. The masks for positions 0, 1 and 2 are seed, seed+7 and
	/// seed+14, each taken mod 255. Applying it twice with the same key returns the input.
	/// </summary>
	static string DecodeString(string value, string key)
	{
		var seed = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = value.ToCharArray();

		for (var index = 0; index < chars.Length; index++)
		{
			chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
		}

		return new string(chars);
	}

	/// <summary>
	/// These are mutable statics, so changing one affects every presenter in the process.
	/// </summary>
	private class FeatureFlags
	{
		public static bool HyphenationEnabled = true;
		public static bool SoftWrapEnabled = true;
	}

	public class LayoutMetrics
    {
        public const int DefaultWidth = 455;
        public const int LineHeight = 30;
    }

    private class ThemeSettings
    {
        public static readonly bool Enabled = true;
    }

	/// <summary>
	/// Several values equal a round number times UnitScale, which explains their float tails. For
	/// example, 174.00002 ≈ 150 × 1.16, 58.000004 ≈ 50 × 1.16 and 232.00002 ≈ 200 × 1.16.
	/// </summary>
	private class Dimensions
	{
		public const float HeaderFontSize = 12f;
		public const float HeaderMarginTop = 0f;
		public const float HeaderPaddingX = 12f;
		public const float HeaderPaddingY = 4f;
		public const float HeaderCornerRadius = 15f;
		public const float RowMarginTop = 0f;
		public const float RowPaddingX = 12f;
		public const float RowMinHeight = 75f;
		public const float RowMaxHeight = 150f;
		public const float LabelFontSize = 12f;
		public const float LabelMarginTop = 0f;
		public const float LabelCornerRadius = 15f;
		public const float LabelPaddingY = 4f;
		public const float LabelPaddingX = 12f;
		public const float CellMarginTop = 0f;
		public const float CellMaxHeight = 150f;
		public const float CellMinHeight = 75f;
		public const float GridLineThickness = 1f;
		public const float MarkerSize = 6f;
		public const float MarkerBorder = 2f;
		public const float MarkerRadius = 10.799999f;
		public const float ShadowOffset = 2f;
		public const float OutlineThickness = 7f;
		public const float ScrollStep = 2.5f;
		public const float ScrollLimit = 5f;
		public const float BarInset = 2.5f;
		public const float BarGap = 1.5f;
		public const float HalfPixel = 0.5f;
		public const float BorderWidth = 2f;
		public const float CornerRadius = 5f;
		public const float TooltipPadding = 5f;
		public const float TooltipMaxWidth = 400f;
		public const float TooltipOpacity = 0.5f;
		private const float UnitScale = 1.1600001f;
		public const float DayColumnWidth = 174.00002f;
		public const float WeekColumnWidth = 348.00003f;
		public const float SidebarWidth = 464.00003f;
		public const float MaxPanelWidth = 812.00006f;
		public const float IconGap = 17.400002f;
		public const float ArrowWidth = 17.400002f;
		public const float ItemHeight = 58.000004f;
		public const float HoverSpeed = 116.00001f;
		public const float TransitionSpeed = 232.00002f;
		public const float ShiftSpeed = 232.00002f;
		public const float ResizeSpeed = 9.280001f;
		public const float CardPadding = 2.3200002f;
		public const float WatermarkMargin = 0.522f;
		public const float MinFontSize = 1.3920002f;
		public const float HitMargin = 4.6400003f;
		public const float WatermarkFontSize = 5.8f;
		public const float VerticalShift = 5f;
		public const float SpeedFactor = 1f;
		public const float MaxResize = 1f;
		public const float FullOpacity = 1f;
		public const float ThreeQuarters = 0.75f;
		public const float Half = 0.5f;
		public const float Quarter = 0.25f;
		public static readonly float ScaledLineHeight;
		public const float MinZoom = 1f;
		public const float MaxZoom = 2.5f;
		public const float ZoomStep = 0.5f;
		public const float MaxCirclePoints = 4000f;
		public const float MinCirclePoints = 50f;
	}

	/// <summary>
	/// Mutable static palette shared by every presenter. InvertAll changes these fields in place,
	/// so a second call restores the original colors.
	/// </summary>
	private static class TimelineColors
    {
		/// <summary>
		/// Inverts every field except Maroon and Crimson, which keep their values. Pale is inverted
		/// from its own current value, not rebuilt from the new Silver.
		/// </summary>
		public static void InvertAll()
		{
			PaleGray = InvertColor(PaleGray);
			LightGray = InvertColor(LightGray);
			Transparent = InvertColor(Transparent);
			Empty = InvertColor(Empty);
			Default = InvertColor(Default);
			DarkGray = InvertColor(DarkGray);
			Charcoal = InvertColor(Charcoal);
			Gray = InvertColor(Gray);
			NoFill = InvertColor(NoFill);
			NoStroke = InvertColor(NoStroke);
			LightPink = InvertColor(LightPink);
			Silver = InvertColor(Silver);
			MediumGray = InvertColor(MediumGray);
			Slate = InvertColor(Slate);
			Graphite = InvertColor(Graphite);
			White = InvertColor(White);
			Smoke = InvertColor(Smoke);
			Black = InvertColor(Black);
			OpaqueBlack = InvertColor(OpaqueBlack);
			SemiBlack = InvertColor(SemiBlack);
			Navy = InvertColor(Navy);
			DarkNavy = InvertColor(DarkNavy);
			Pale = InvertColor(Pale);
		}

		/// <summary>
		/// Replaces each of three color channels with 255 minus its value and keeps the component
		/// passed first to the four-argument factory; OpaqueBlack passes 255 there and SemiBlack
		/// 128. Example: Navy (0, 0, 128) becomes (255, 255, 127).
		/// </summary>
		private static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ InvertColor(____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ color)
		{
			var red = 255 - color.________xx__xxx___x_x__x;
			var green = 255 - color._xx__xx_x_x_xxxx___x_x_;
			var blue = 255 - color._x__x_xxx__x__x_x_xx_xx_;

			return ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_((int)color.__xx____x____x_x__x, red, green, blue);
		}

		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ PaleGray = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(235, 235, 235);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ LightGray = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(192, 192, 192);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Transparent = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__.__xxx__x_xxx__xx_xxxxx__;
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Empty = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__.__xxx__x_xxx__xx_xxxxx__;
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Maroon = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(128, 0, 0);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Default = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxx_xxx_x__x__xx_x____;
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ DarkGray = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(64, 64, 64);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Charcoal = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(64, 64, 64);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Gray = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(128, 128, 128);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ NoFill = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__.__xxx__x_xxx__xx_xxxxx__;
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ NoStroke = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__.__xxx__x_xxx__xx_xxxxx__;
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ LightPink = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(255, 200, 200);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Crimson = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(207, 70, 71);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Silver = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(214, 214, 214);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ MediumGray = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(128, 128, 128);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Slate = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(117, 117, 117);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Graphite = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(40, 40, 40);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ White = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(255, 255, 255);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Smoke = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(235, 235, 235);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Black = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(0, 0, 0);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ OpaqueBlack = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(255, 0, 0, 0);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ SemiBlack = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(128, 0, 0, 0);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Navy = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(0, 0, 128);
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ DarkNavy = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(0, 0, 90);
		/// <summary>
		/// Built from Silver, which works only because static field initializers run in source
		/// order and Silver is declared above.
		/// </summary>
		public static ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ Pale = ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(176, Silver);
	}

	/// <summary>
	/// Values are static readonly, so they are fixed once the type is initialized. The Ms suffixes
	/// mark millisecond delays.
	/// </summary>
	private class AnimationSettings
	{
		public static readonly float FadeRate = 0.35f;
		public static readonly float SlideSpeed = 7f;
		public static readonly float Stride = 5f;
		public static readonly float Scale = 1f;
		public static readonly float Offset = 0f;
		public static readonly float Damping = 0.3f;
		public static readonly double Decay = 0.9;
		public static readonly double Threshold = 0.05;
		public static readonly double MaxDistance = 50d;
		public static readonly double MinDistance = 20d;
		public static readonly int ShortDelayMs = 250;
		public static readonly int LongDelayMs = 500;
		public static readonly double Interval = 5d;
		public static readonly double Steps = 4d;
		public static readonly double DurationMs = 1000d;
	}

    private partial class CalendarEntry
    {
        public Guid Identifier;
        public string Title;
        public string Author;
        public DateTime CreatedAt;
        public DateTime ModifiedAt;
        public EventSource Style;
        /// <summary>
        /// Nullable, so an entry may carry no tint of its own.
        /// </summary>
        public ____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__? Tint;
        public bool IsHidden;

        /// <summary>
        /// A readonly field can be assigned only in an initializer or a constructor, never after
        /// the entry is built.
        /// </summary>
        public readonly bool IsReadOnly;
    }
}
