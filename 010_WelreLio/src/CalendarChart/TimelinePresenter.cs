/*
 * Maps dates to horizontal positions on a zoomable, scrollable timeline and back, filters calendar
 * events for display, and draws a highlighted date span. Zoom, scroll, past-view zoom and span
 * each store a start value, a target, a start time and a rate or duration, set by SetZoomLevel,
 * ScrollTo, SetTargetZoom and SetViewport. GetXPosition and GetDateFromX both read pixelsPerDay,
 * ScrollOffset and originX relative to the current local time, and with the soft-wrap flag on they
 * squeeze night hours. renderSettings must be supplied through ApplyRenderSettings before
 * GetCalendarEntries runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.ClientSync.Events;
using WelreLio.Rendering;

namespace WelreLio.CalendarChart;

public partial class TimelinePresenter : IStageController
{
	#region Fields

	private RenderSettings renderSettings;

	/// <summary>
	/// The same 36500-day margin appears as a literal in the ScrollOffset setter, where it keeps
	/// scrolling a hundred years away from the DateTime limits.
	/// </summary>
	public const int HundredYearsInDays = 36500;

	private double zoomFrom;
	private double zoomTarget;
	private double pixelsPerDay;
	private DateTime zoomStartedUtc;
	private double zoomRate;
	private bool zoomAnimating;

	private double scrollFrom;
	private double scrollTarget;
	private double scrollOffset;
	private DateTime scrollStartedUtc;
	private double scrollDuration;
	private bool isScrolling;
	private double minScrollOffset;
	private double maxScrollOffset;

	private double pastZoomFrom;
	private double pastZoomTarget;
	private double pastZoom;
	private DateTime pastZoomStartedUtc;
	private double pastZoomRate;
	private bool pastZoomAnimating;

	private DateTime spanStart;
	private DateTime spanEnd;
	private DateTime spanStartedUtc;
	private bool spanVisible;
	private double spanDuration;
	private double spanOpacity;

	private float originX;
	private CalendarEntry draggedEntry;
	private Guid? pendingItemId;
	private TimeSpan pendingSpan;
	private bool pendingMove;
	private readonly LayoutProvider metrics;
	private Guid? selectedItemId;
	private Guid? hoverItemId;
	private TimelineItem selectedItem;
	private DateTime lastClickTime;
	private TimelineItem? hoverItem;
	private TimelineItem lastEvent;
	private DateTime lastUpdateTime;
	private DateTime lastAutoScrollTime;
	private int clickCount;
	private DragMode dragMode;
	private double scrollVelocity;
	private double pointerSpeed;
	private double dragStartOffset;
	private double zoomAtDragStart;
	private DateTime itemStart;
	private DateTime itemEnd;
	private DateTime originTime;
	private DateTime gestureStartTime;
	private bool gestureActive;
	private DateTime rangeStart;
	private DateTime rangeEnd;

	#endregion

	public static void ResetColors()
	{
		TimelineColors.Reset();
	}

	#region Stage Visibility

	private bool IsPastView { get; set; }

	private bool IsReady { get; set; }

	#endregion

	#region Is Visible

	public bool IsVisible
	{
		get { return visible; }

		set
		{
			if (visible == value)
				return; // Already the same. Do nothing.

			visible = value; // Update the value.

			// Redraws only when the value actually changes, because the early return skips
			// identical assignments.
			Redraw();
		}
	}

	private bool visible = true;

	#endregion

	#region Toolbar

	public TimelineUiHelper Helper { get; set; }

	#endregion

	#region Selection

	private List<LegendLayout> entries = new();

	#endregion

	#region Constructor

	public TimelinePresenter(IGraphicsManager graphicsManager)
	{
		metrics = graphicsManager.CreateLayoutProvider();

		InitializeLayout();

		_x_xx_xx__x__xx_xxxxx___ = false;

		metrics.BackgroundColor =
			metrics.ShadowColor =
				ColorUtil.Transparent;
		// Set last, after the layout provider exists and its colors are made transparent.
		IsReady = true;
	}

	#endregion

	#region Older Methods

	public void ApplyRenderSettings(RenderSettings settings, bool isPastView)
	{
		renderSettings = settings;
		// Resets the scale to one pixel per day, so the zoom toward 150 always animates from that
		// value.
		pixelsPerDay = 1d;

		SetZoomLevel(150d, 2d);

		pastZoom = 1d;

		IsPastView = isPastView;

		// The past-view zoom starts at 1 and, in past view only, is animated toward 0.
		if (IsPastView)
			SetTargetZoom(0d, 2d);
	}

	private LayoutBounds viewport { get; set; }

	private LayoutBounds ContentBounds { get; set; }

	public float HeaderHeight { get; set; }

	private List<CalendarEntry> GetCalendarEntries(DateTime start,
		DateTime end)
	{
		var result = new List<CalendarEntry>();

		var events = renderSettings.GetCalendar(start,
			end, false).CalendarEvents;

		foreach (var calendarEvent in events)
		{
			if (calendarEvent.SourceId.HasValue)
			{
				var thought = renderSettings.FindThoughtEntry(calendarEvent.SourceId.Value)?.Thought;

				// Only events with a source are filtered; events without a SourceId are always
				// kept.
				if (thought is { ACType: 1 } && !renderSettings.ShowSharedItems)
					continue; // Shared A-C calendar items are hidden.

				if (thought is { ForgottenDateTime: not null } && !renderSettings.ShowForgotten)
					continue; // Forgotten items are hidden.
			}

			EventSource? source = null;

			// An EventSource exists only for sourced events, so CalendarEntry receives null
			// otherwise.
			if (calendarEvent.SourceId.HasValue)
				source = new
					EventSource(calendarEvent.SourceId.Value,
						calendarEvent.SourceType,
						EventOrigin
							.Calendar);

			result.Add(new CalendarEntry(calendarEvent.Id, calendarEvent.Summary, calendarEvent.Description, calendarEvent.LocalStartDateTime,
				calendarEvent.LocalEndDateTime,
				source, calendarEvent.IsAllDay, calendarEvent.Color, calendarEvent.IsDismissed));
		}

		return result;
	}

	private float GetXPosition(DateTime date)
	{
		var days = (date - Now).TotalDays;

		// Linear mapping: x = originX + (days from now + ScrollOffset) * pixelsPerDay.
		if (!FeatureFlags.SoftWrapEnabled)
			return (float)(originX + (days + ScrollOffset) * pixelsPerDay);

		// Whole days are truncated toward zero, so the fraction keeps the sign of days.
		var wholeDays = days > 0d ? (int)Math.Floor(days) : (int)Math.Ceiling(days);
		var fractionHours = (days - wholeDays) * 24d;

		var nowHours = (Now - Now.Date).TotalHours;
		var dateHours = (date - date.Date).TotalHours;

		// Makes the hour window run forward from the earlier time, adding 24 when it crosses
		// midnight.
		if (days > 0d)
		{
			if (nowHours > dateHours)
				dateHours += 24d;
		}
		else
		{
			if (dateHours > nowHours)
				nowHours += 24d;
		}

		double weightedHours;

		if (days > 0d)
			weightedHours = CountWeightedHours(nowHours, dateHours);
		else
			weightedHours = -CountWeightedHours(dateHours, nowHours);

		// Day hours are stretched by 1.3125 and night hours shrunk by 0.375; 16 day hours give 21
		// and 8 night hours give 3, so a full day still spans 24. Example: now 20:00, date 02:00
		// next day, fraction 6, night hours 4, adjusted = 2 * 1.3125 + 4 * 0.375 = 4.125.
		var adjustedHours = (fractionHours - weightedHours) * 1.3125 + weightedHours * 0.375;

		return (float)(originX + (wholeDays + ScrollOffset + adjustedHours / 24d) * pixelsPerDay);
	}

	/// <summary>
	/// Counts the hours between fromHour and toHour that fall in the night windows before 6, from
	/// 22 to 30 and from 46 on, where hours past 24 belong to the next day. Example: 20 to 26 gives
	/// 26 - 22 = 4.
	/// </summary>
	private double CountWeightedHours(double fromHour, double toHour)
	{
		var hours = 0d;

		if (fromHour < 6)
		{
			if (toHour < 6)
				hours += toHour - fromHour;
			else
			{
				hours += 6d - fromHour;

				if (toHour >= 22)
					hours += toHour - 22d;
			}
		}
		else if (fromHour < 22)
		{
			if (toHour >= 22)
			{
				if (toHour < 30)
					hours += toHour - 22d;
				else
					hours += 30d - 22d;
			}
		}
		else
		{
			if (toHour < 30)
				hours += toHour - fromHour;
			else if (toHour < 46)
				hours += 30d - fromHour;
			else
			{
				hours += 30d - fromHour;
				hours += toHour - 46d;
			}
		}

		return hours;
	}

	private DateTime GetDateFromX(float x)
	{
		var offset = x - originX;

		// Inverts the linear mapping exactly; with soft wrap this is only a first estimate.
		var date = Now +
		           TimeSpan.FromDays(offset / pixelsPerDay - ScrollOffset);

		if (!FeatureFlags.SoftWrapEnabled)
			return date;

		// Refines by searching: step back an hour while right of x, forward an hour while left of
		// x, then back a minute while right of x. The result is the first minute at or left of x.
		var position = GetXPosition(date);

		while (position > x)
		{
			date -= TimeSpan.FromHours(1);
			position = GetXPosition(date);
		}

		while (position < x)
		{
			date += TimeSpan.FromHours(1);
			position = GetXPosition(date);
		}

		while (position > x)
		{
			date -= TimeSpan.FromMinutes(1);
			position = GetXPosition(date);
		}

		return date;
	}

	private DateTime Now => DateTime.Now;

	public double Scale => pixelsPerDay;

	public double ScrollOffset
	{
		get { return scrollOffset; }

		private set
		{
			// Returning here also skips the lazy bounds setup below.
			if (scrollOffset == value)
				return; // Already matches. Do nothing.

			// The bounds are computed on the first real assignment while the lower bound is still
			// 0, then every value is clamped between them.
			if (minScrollOffset == 0)
			{
				maxScrollOffset = (DateTime.Now - DateTime.MinValue).TotalDays - 36500; // Duct-tape! :-)
				minScrollOffset = -((DateTime.MaxValue - DateTime.Now).TotalDays - 36500);
			}

			scrollOffset =
				Math.Min(Math.Max(minScrollOffset, value),
					maxScrollOffset);
		}
	}

	public double CurrentOffset
	{
		get
		{
			// During a scroll animation callers see the destination, not the intermediate offset.
			if (isScrolling)
				return scrollTarget;
			return ScrollOffset;
		}
	}


	/// <summary>
	/// Returns pixels per day for showing the given number of days across the viewport; a 1200-wide
	/// viewport and 30 days give 40.
	/// </summary>
	private double PixelsToDays(double days)
		=> viewport.Width / days;

	public void ZoomAt(double days, double rate)
	{
		SetZoomLevel(PixelsToDays(days), rate);
	}

	public void SetZoomLevel(double level, double rate)
	{
		// The requested scale is clamped to 0.5 to 4000 pixels per day, and the animation starts
		// from the current scale.
		level =
			Math.Min(Math.Max(level, 0.5),
				4000);

		zoomFrom = pixelsPerDay;

		zoomTarget = level;

		zoomRate = rate;

		zoomStartedUtc = DateTime.UtcNow;
		zoomAnimating = true;
	}

	public void ScrollTo(DateTime date, double duration)
	{
		// Offset equals now minus date, so days + offset in GetXPosition becomes 0 and, with soft
		// wrap off, the date lands at originX.
		var days = (DateTime.Now - date).TotalDays;

		ScrollTo(days, duration);
	}

	public void ScrollTo(double offset, double duration)
	{
		// An explicit scroll cancels any inertial velocity.
		scrollVelocity = 0d;

		if (!isScrolling)
		{
			scrollFrom = ScrollOffset;
			scrollTarget = offset;
			scrollDuration = duration;
			scrollStartedUtc = DateTime.UtcNow;

			isScrolling = true;
			return;
		}

		// When already scrolling, only the target changes; start value and start time are kept,
		// and the duration is extended so the remaining time equals the new duration.
		scrollTarget = offset;

		var elapsed = (DateTime.UtcNow - scrollStartedUtc).TotalSeconds;

		scrollDuration = elapsed + duration;
	}

	public void SetViewport(DateTime start, DateTime end,
		double duration)
	{
		spanStart = start;
		spanEnd = end;
		spanDuration = duration;
		spanVisible = true;
		// DrawTimeline draws this span only after spanVisible is set here.
		spanStartedUtc = DateTime.UtcNow;
	}

	public bool IsInRange(DateTime date)
	{
		// Half-open range: rangeStart is included, rangeEnd excluded.
		return date >= rangeStart &&
		       date < rangeEnd;
	}

	public void SetTargetZoom(double target, double rate)
	{
		pastZoomFrom = pastZoom;
		pastZoomTarget = target;
		pastZoomRate = rate;
		pastZoomStartedUtc = DateTime.UtcNow;
		pastZoomAnimating = true;
	}

	private string FontFamily
	{
		get
		{
			if (AppEnvironment.IsHeadless)
				return null;

			return
				DecodeText(
					"\xE0EA\xE1EA\xE2EA\xE3EA\xE4EA\xE5EA\xE6EA\xE7EA\xE8EA\xE9EA\xEAEA\xEBEA\xECEA\xEDEA\xEEEA\xEFEA\xF0EA\xF1EA\xF2EA\xF3EA\xF4EA\xF5EA\xF6EA\xF7EA\xF8EA\xF9EA\xFAEA\xFBEA\xFCEA\xFDEA\xFEEA\xFFEA\x00EA\x01EA\x02EA\x03EA\x04EA\x05EA\x06EA\x07EA\x08EA\x09EA\x0AEA\x0BEA\x0CEA\x0DEA\x0EEA\x0FEA\x10EA\x11EA\x12EA\x13EA\x14EA\x15EA\x16EA\x17EA\x18EA\x19EA\x1AEA\x1BEA\x1CEA\x1DEA\x1EEA\x1FEA\x20EA\x21EA\x22EA\x23EA\x24EA\x25EA\x26EA\x27EA\x28EA\x29EA\x2AEA\x2BEA\x2CEA\x2DEA\x2EEA\x2FEA\x30EA\x31EA\x32EA\x33EA\x34EA\x35EA\x36EA\x37EA\x38EA\x39EA\x3AEA\x3BEA\x3CEA\x3DEA\x3EEA\x3FEA\x40EA\x41EA\x42EA\x43EA\x44EA\x45EA\x46EA\x47EA\x48EA\x49EA\x4AEA\x4BEA\x4CEA\x4DEA\x4EEA\x4FEA\x50EA\x51EA\x52EA\x53EA\x54EA\x55EA\x56EA\x57EA\x58EA\x59EA\x5AEA\x5BEA\x5CEA\x5DEA\x5EEA\x5FEA\x60EA\x61EA\x62EA\x63EA\x64EA\x65EA\x66EA\x67EA\x68EA\x69EA\x6AEA\x6BEA\x6CEA\x6DEA\x6EEA\x6FEA\x70EA\x71EA\x72EA\x73EA\x74EA\x75EA\x76EA\x77EA\x78EA\x79EA\x7AEA\x7BEA\x7CEA\x7DEA\x7EEA\x7FEA\x80EA\x81EA\x82EA\x83EA\x84EA\x85EA\x86EA\x87EA\x88EA\x89EA\x8AEA\x8BEA\x8CEA\x8DEA\x8EEA\x8FEA\x90EA\x91EA\x92EA\x93EA\x94EA\x95EA\x96EA\x97EA\x98EA\x99EA\x9AEA\x9BEA\x9CEA\x9DEA\x9EEA\x9FEA\xA0EA\xA1EA\xA2EA\xA3EA\xA4EA\xA5EA\xA6EA\xA7EA\xA8EA\xA9EA\xAAEA\xABEA\xACEA\xADEA\xAEEA\xAFEA\xB0EA\xB1EA\xB2EA\xB3EA\xB4EA\xB5EA\xB6EA\xB7EA\xB8EA\xB9EA\xBAEA\xBBEA\xBCEA\xBDEA\xBEEA\xBFEA\xC0EA\xC1EA\xC2EA\xC3EA\xC4EA\xC5EA\xC6EA\xC7EA\xC8EA\xC9EA\xCAEA\xCBEA\xCCEA\xCDEA\xCEEA\xCFEA\xD0EA\xD1EA\xD2EA\xD3EA\xD4EA\xD5EA\xD6EA\xD7EA\xD8EA\xD9EA\xDAEA\xDBEA\xDCEA\xDDEA\xDEEA\xDFEA",
					"U+FE3AFE3BFE3CFE3DFE3EFE3FFE40");
		}
	}

	public int SnapMinutes
	{
		get
		{
			// This value is pixels per hour. Example: 1000 pixels per day gives about 41.7, so
			// snapping uses 15 minutes; below 1.5 it snaps to whole days.
			var days = pixelsPerDay / 24d;

			if (days > 60)
				return 1 * 5;
			if (days > 30)
				return 1 * 15;
			if (days > 15)
				return 1 * 30;
			if (days >= 1.5)
				return 1 * 60;
			return 1 * 1440;
		}
	}

	/// <summary>
	/// Sums the first four key characters into a seed and XORs each character with (seed + i * 7) %
	/// 255; the key needs at least four characters.
	/// </summary>
	private static string DecodeText(string text, string key)
	{
		var seed = (char)(key[0] + key[1] + key[2] +
		                  key[3]);

		var chars = text.ToCharArray();

		for (var i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

		return new string(chars);
	}

	private DateTime SnapTime(DateTime time) => SnapTime(
		time, SnapMinutes);

	private DateTime SnapTime(DateTime time, int minutes)
	{
		var snapped = time.Date;

		var sinceMidnight = time - snapped;
		// Rounds to the nearest multiple counted from midnight, so with 1440 minutes 13:00 rounds
		// to the next midnight; Math.Round sends exact halves to the even step.
		var steps = (int)Math.Round(sinceMidnight.TotalMinutes / minutes);

		snapped = snapped.AddMinutes((double)steps * minutes);

		return snapped;
	}

	private void DrawTimeline()
	{
		if (!spanVisible) return;

		var left = GetXPosition(spanStart);
		var right = GetXPosition(spanEnd);

		metrics.Depth = 1.0f;
		metrics.FillColor = ColorUtil.WithAlpha(
			(int)(spanOpacity * 255), TimelineColors.Span);

		metrics.StrokeColor =
			ColorUtil.Transparent;

		// The span lines cover the union of viewport and content heights.
		var top = Math.Min(viewport.Top, ContentBounds.Top);
		var bottom = Math.Max(viewport.Bottom, ContentBounds.Bottom);

		// Both edges use the fill alpha from spanOpacity on the Highlight layer.
		metrics.FillPath(
			Geometry.PathBuilder.Create()
				.MoveTo(left, top).LineTo(left, bottom)
				.Build()).OnLayer(
					RenderLayer.Highlight);

		metrics.FillPath(
			Geometry.PathBuilder.Create()
				.MoveTo(right, top).LineTo(right, bottom)
				.Build()).OnLayer(
					RenderLayer.Highlight);

		// The outline uses a tenth of the edge alpha and lies beneath the edges on the Border
		// layer.
		metrics.StrokeColor = ColorUtil.WithAlpha(
			(int)(spanOpacity * 255 * 0.1), TimelineColors.Span);

		metrics.Depth = 0.0f;

		metrics.StrokeRectangle(new LayoutBounds(left, top, right - left, bottom - top), 0.0f, 0.0f).OnLayer(
					RenderLayer.Border);
	}

	#endregion
}
