/*
 * Draws a zoomable horizontal calendar timeline on a Stage: a banded year, month, day and hour
 * scale, a band of event lines and labels beside it, and hover and highlight overlays. It turns
 * pinch, pan, hover, tap and poke input into zooming, panning, selection, event dragging and range
 * picking. Time maps to screen x through GetX and back through GetDateTime, both reading the
 * shared scale, Position and timeXCenter fields, with night hours drawn narrower when
 * CompressNight is on. Input handlers and Animate only change that state and call NeedsAddToStage;
 * the host is expected to call ProcessAnimation and AddToStageIfNeeded, and AddToStage then clears
 * the stage and rebuilds it in a fixed order. Events are refetched from the brain context on each
 * rebuild, and drags and clicks are reported out through TimelineUiHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Graphics.Primitives;
using WelreLio.Sys;

namespace WelreLio.Client.Timeline
{
    /// <summary>
    /// All view state lives in fields shared by conversion, input and drawing code: scale (pixels
    /// per day), Position (days shifted from now), timeXCenter and the event layout list.
    /// GetDateTime divides by scale, which stays 0 until Init runs, and timeXCenter stays 0 until
    /// Relayout runs, so both are expected before the first AddToStage.
    /// </summary>
    public class Timeline : IStageController
    {
        /// <summary>
        /// Read by GetEvents, event colouring and title lookup; assigned only in Init.
        /// </summary>
        private BrainContext brainContext;


        #region Constants

        /// <summary>
        /// Inverts the palette fields that KC.InverseColors lists; TextWeekend and Now are not
        /// among them and keep their colours. Each channel maps c to 255 - c, so a second call
        /// restores the palette.
        /// </summary>
        public static void InitInverseColors()
        {
            KC.InverseColors();
        }

        /// <summary>
        /// Position is clamped so the date at timeXCenter stays this many days away from
        /// DateTime.MinValue and DateTime.MaxValue, leaving room for the date arithmetic in GetX
        /// and GetDateTime.
        /// </summary>
        public const int BufferDaysFromMinAndMaxDateTime = 36500; // 100 years

        /// <summary>
        /// Switches read at run time: AngledText draws event labels at 45 degrees with a connector
        /// stub and a slanted details box, and CompressNight makes GetX draw 22:00 to 06:00
        /// narrower than day hours.
        /// </summary>
        private class KO
        {
            public static bool AngledText = true;
            public static bool CompressNight = true;
        }

        /// <summary>
        /// Sizes are in pixels, and every scale threshold is compared against scale, the number of
        /// pixels one whole day occupies. Each band height below is interpolated between its
        /// MaxScale and MinScale, which name where the height is at Max and where it is at Min, not
        /// which scale is larger.
        /// </summary>
        private class KS // Sizes
        {
            /// <summary>
            /// Full height of each timescale band, and the height the events band keeps when
            /// eventsHeightMod is 0.
            /// </summary>
            public const float DefaultRowHeight = 12.0f;

            // Years
            public const float YearHeightMin = 0.0f;
            public const float YearHeightMax = DefaultRowHeight / 1.0f;
            /// <summary>
            /// The year band is at YearHeightMax at scale 4 and reaches YearHeightMin at scale 15,
            /// so years give way as day rows appear.
            /// </summary>
            public const float YearHeightMaxScale = 4.0f;
            public const float YearHeightMinScale = 15.0f;

            // Months
            public const float MonthHeightMin = 0.0f;
            public const float MonthHeightMax = DefaultRowHeight / 1.0f;
            /// <summary>
            /// The month band is full at scale 75 and zero at 150. The hour band uses the same pair
            /// reversed, so the two trade height across that range: at scale 100 the month band is
            /// 12 - 12*25/75 = 8 px and the hour band is 4 px.
            /// </summary>
            public const float MonthHeightMaxScale = 75.0f;
            public const float MonthHeightMinScale = 150.0f;

            // Weekdays
            public const float DayHeightMax = DefaultRowHeight / 1.0f;
            public const float DayHeightMin = 0.0f;
            /// <summary>
            /// The day band is zero at scale 4 and full at scale 15, the mirror of the year band's
            /// range.
            /// </summary>
            public const float DayHeightMaxScale = 15.0f;
            public const float DayHeightMinScale = 4.0f;

            // Hours
            public const float HourHeightMax = DefaultRowHeight / 1.0f;
            public const float HourHeightMin = 0.0f;
            public const float HourHeightMaxScale = 150.0f;
            public const float HourHeightMinScale = 75.0f;

            public const float TextHeightPercent = 1.0f;
            /// <summary>
            /// Both the horizontal and the vertical run of the diagonal stub that joins an event
            /// line to its angled label.
            /// </summary>
            public const float ConnectorLineLength = 6.0f;
            /// <summary>
            /// Padding between text and its box or tick; it also shifts the connector stub right of
            /// the label start.
            /// </summary>
            public const float TextMargin = 2.0f;

            // Events

            public const float EventTextHeight = 10.799999f;
            /// <summary>
            /// Added to EventTextHeight to give the 12.8 px line pitch of the details box.
            /// </summary>
            public const float EventTextSpacing = 2f;
            /// <summary>
            /// Height of each event's hit and draw rectangle; CalculateLocation spaces rows by the
            /// literal 7, which equals it.
            /// </summary>
            public const float EventLineHeight = 7f;

            /// <summary>
            /// Event line width when the event is wider than EventLineCapSize; narrower events are
            /// drawn only with the thicker cap stroke.
            /// </summary>
            public const float EventLineStroke = 2.5f;
            public const float EventLineCapStroke = 5f;
            /// <summary>
            /// Length of the darker cap drawn at each end of a wide event line, and the width below
            /// which an event gets only a cap.
            /// </summary>
            public const float EventLineCapSize = 2.5f;
            public const float EventTextConnectStroke = 1.5f;
            public const float EventTextLineStroke = 0.5f;
            public const float EventTextMargin = 2f;

            /// <summary>
            /// The details outline is stroked at this width plus 1 and the fill at this width,
            /// which leaves a 0.5 px rim on each side.
            /// </summary>
            public const float EventDetailsStrokeWidth = 5f;
            public const float EventDetailsMargin = 5f;
            /// <summary>
            /// Upper bound on the details box width, however long the summary or time string is.
            /// </summary>
            public const float MaxEventDetailsWidth = 400f;

            public const float EventsRectBorderStroke = 0.5f;

            private const float TextHeightReference = 1.1600001f;

            /// <summary>
            /// Hour labels appear for every hour from this scale. The format is then chosen from an
            /// effective scale that is 0.3*scale for night hours, so at scale 500 a day hour gets
            /// the one-letter designator format while a night hour (150) gets a half-height bare
            /// digit.
            /// </summary>
            public const float MinScaleForHourNumber = 174.00002f;
            /// <summary>
            /// Below this effective scale (about 348), bare hour digits are drawn at half height
            /// with a smaller margin.
            /// </summary>
            public const float MinScaleForFullSizeHourNumber = MinScaleForHourNumber * 2.0f;
            /// <summary>
            /// From effective scales 464 and 812, hour labels gain a one-letter and then a full
            /// AM/PM designator, lower-cased.
            /// </summary>
            public const float MinScaleForHourNumberPlus = 464.00003f;
            public const float MinScaleForHourNumberFull = 812.00006f;

            /// <summary>
            /// Day numbers are drawn from this scale upward.
            /// </summary>
            public const float MinScaleForDayNumber = 17.400002f;
            public const float MinScaleForCompressedHourNumber = 17.400002f;

            /// <summary>
            /// MinScaleForDayShort, MinScaleForDayAbrev and MinScaleForDayFull switch day labels to
            /// longer formats at 58, 116 and 232 pixels per day.
            /// </summary>
            public const float MinScaleForDayShort = 58.000004f;
            public const float MinScaleForDayAbrev = MinScaleForDayShort * 2.0f;
            public const float MinScaleForDayFull = MinScaleForDayShort * 4.0f;

            public const float MinScaleForHourTick = MinScaleForDayShort * 4.0f;
            /// <summary>
            /// Every day gets a tick from this scale. Below it, only Sundays (from
            /// MinScaleForWeekTick) and the first of each month get one, at half width.
            /// </summary>
            public const float MinScaleForDayTick = 9.280001f;
            public const float MinScaleForWeekTick = 2.3200002f;

            /// <summary>
            /// Month labels: none below 0.522, a single initial up to 1.392, the abbreviated name
            /// up to 4.64, then the full name.
            /// </summary>
            public const float MinScaleForShortMonthInitial = 0.522f;
            public const float MinScaleForShortMonthName = 1.3920002f;
            public const float MinScaleForFullMonthName = 4.6400003f;
            /// <summary>
            /// The year suffix on month labels fades in from this scale over the next
            /// FadeScaleYearWithMonthName units, from 5.8 to 10.8. Over the same range, the year
            /// band's own text fades out.
            /// </summary>
            public const float MinScaleForYearWithMonthName = 5.8f;

            public const float FadeScaleYearWithMonthName = 5f;

            /// <summary>
            /// Tick widths by boundary kind; a day that starts a year, a month or a week takes the
            /// first matching width in that order.
            /// </summary>
            public const float StrokeNow = 1f;
            public const float StrokeYear = 1f;
            public const float StrokeMonth = 1f;
            public const float StrokeWeek = 0.75f;
            public const float StrokeDay = 0.5f;
            public const float StrokeHour = 0.25f;

            public static readonly float HorizontalStrokeWidth;

            public const float HoverStroke = 1f;

            /// <summary>
            /// Event layout and drawing are skipped entirely at or below this scale.
            /// </summary>
            public const float MinScaleForEvents = 2.5f;
            /// <summary>
            /// The same 0.5 and 4000 limits appear as literals wherever scale is clamped.
            /// </summary>
            public const float MinScale = 0.5f;
            public const float MaxScale = 4000f;

            /// <summary>
            /// Distance from either side of the events band within which dragging an event or a
            /// time range starts auto-scrolling.
            /// </summary>
            public const float AutoScrollMargin = 50f;
        }

        /// <summary>
        /// When LeftJustifyAlways is set, year, month, day and hour labels start at the left of
        /// their span; the centred branches are used otherwise.
        /// </summary>
        private class KLF
        {
            public readonly static bool LeftJustifyAlways = true;
        }

        /// <summary>
        /// Drawing palette. The fields are static and mutable, so InverseColors rewrites them in
        /// place for every Timeline.
        /// </summary>
        private class KC
        {
            public static void InverseColors()
            {
                Background          = I(Background);
                Weekend             = I(Weekend);
                Text                = I(Text);
                TextWeekday         = I(TextWeekday);
                LightText           = I(LightText);
                TextMonth           = I(TextMonth);
                TextYear            = I(TextYear);
                Tick                = I(Tick);
                Edge                = I(Edge);
                Timeline            = I(Timeline);
                DayHighlight        = I(DayHighlight);
                EventsRectBackground = I(EventsRectBackground);
                EventsRectBorder    = I(EventsRectBorder);
                EventLine           = I(EventLine);
                EventText           = I(EventText);
                EventHighlight      = I(EventHighlight);
                EventsDetailsBackground = I(EventsDetailsBackground);
                EventsDetailsOutline = I(EventsDetailsOutline);
                EventsDetailsTitleText = I(EventsDetailsTitleText);
                EventsDetailsText = I(EventsDetailsText);
                HoverLine           = I(HoverLine);
                HoverText           = I(HoverText);
                HoverBackground     = I(HoverBackground);
            }

            /// <summary>
            /// Inverts red, green and blue and keeps alpha, so (235, 235, 235) becomes (20, 20,
            /// 20).
            /// </summary>
            private static Graphics.Color I(Graphics.Color color)
            {
                var nR = 255 - color.R;
                var nG = 255 - color.G;
                var nB = 255 - color.B;


                return Graphics.Color.FromArgb(color.A, nR, nG, nB);
            }

            public static Graphics.Color Background           = Graphics.Color.FromArgb(235, 235, 235);
            public static Graphics.Color Weekend              = Graphics.Color.FromArgb(192, 192, 192);
            public static Graphics.Color Text                 = Graphics.Color.Black;
            public static Graphics.Color TextWeekday          = Graphics.Color.Black;
            public static Graphics.Color TextWeekend          = Graphics.Color.FromArgb(128, 0, 0);
            public static Graphics.Color LightText            = Graphics.Color.White;
            public static Graphics.Color TextMonth            = Graphics.Color.FromArgb(64, 64, 64);
            public static Graphics.Color TextYear             = Graphics.Color.FromArgb(64, 64, 64);
            public static Graphics.Color Tick                 = Graphics.Color.FromArgb(128, 128, 128);
            public static Graphics.Color Edge                 = Graphics.Color.Black;
            public static Graphics.Color Timeline             = Graphics.Color.Black;
            public static Graphics.Color DayHighlight         = Graphics.Color.FromArgb(255, 200, 200);
            public static Graphics.Color Now                  = Graphics.Color.FromArgb(207, 70, 71);
            public static Graphics.Color EventsRectBackground = Graphics.Color.FromArgb(214, 214, 214);
            public static Graphics.Color EventsRectBorder     = Graphics.Color.FromArgb(128, 128, 128);
            public static Graphics.Color EventLine            = Graphics.Color.FromArgb(117, 117, 117);
            public static Graphics.Color EventText            = Graphics.Color.FromArgb(40, 40, 40);
            public static Graphics.Color EventHighlight       = Graphics.Color.FromArgb(255, 255, 255);
            public static Graphics.Color EventsDetailsBackground = Graphics.Color.FromArgb(235, 235, 235);
            public static Graphics.Color EventsDetailsOutline = Graphics.Color.FromArgb(0, 0, 0);
            /// <summary>
            /// Opaque black for the thought or link title line; EventsDetailsText below is the same
            /// black at alpha 128 for the other lines.
            /// </summary>
            public static Graphics.Color EventsDetailsTitleText = Graphics.Color.FromArgb(255, 0, 0, 0);
            public static Graphics.Color EventsDetailsText = Graphics.Color.FromArgb(128, 0, 0, 0);
            public static Graphics.Color HoverLine            = Graphics.Color.FromArgb(0, 0, 128);
            public static Graphics.Color HoverText            = Graphics.Color.FromArgb(0, 0, 90);
            /// <summary>
            /// Built from EventsRectBackground at alpha 176; static initializers run in textual
            /// order, so EventsRectBackground is already set here.
            /// </summary>
            public static Graphics.Color HoverBackground      = Graphics.Color.FromArgb(176, EventsRectBackground);
        }

        /// <summary>
        /// Input tuning values for panning, zooming, momentum, click timing and auto-scroll.
        /// </summary>
        private class KUI
        {
            /// <summary>
            /// Trackpad pan pixels are multiplied by this before dividing by scale, so 100 px at
            /// 100 px per day moves Position by 0.35 days.
            /// </summary>
            public static readonly float PanPreciseScrollMultiplier = 0.35f;
            public static readonly float PanScrollWheelMultiplier = 7f;
            /// <summary>
            /// A pinch amount a becomes a scale factor of 1 + 5a, so a pinch of 0.02 zooms by 1.1.
            /// </summary>
            public static readonly float PinchToZoomMultiplier = 5.0f;

            /// <summary>
            /// Targets for eventsHeightMod: 1 shows the full events band and 0 collapses it to one
            /// DefaultRowHeight row. Auto-hide animates between them in 0.3 s.
            /// </summary>
            public static readonly float EventsHeightModFull = 1f;
            public static readonly float EventsHeightModCompact = 0f;
            public static readonly float EventsHeightModAnimationTime = 0.3f;

            /// <summary>
            /// Every 0.05 s of coasting, momentum is multiplied by 0.9 until it drops under 50
            /// px/s. A 1000 px/s flick falls to about 52 px/s after 28 steps and stops after the
            /// 29th, near 1.45 s.
            /// </summary>
            public static readonly double MomentumFrictionAmount = 0.9;
            public static readonly double MomentumFrictionFrequencySeconds = 0.05;
            public static readonly double MomentumStoppingSpeed = 50.0;

            /// <summary>
            /// A vertical drag of 20 px upward doubles the scale captured at poke start, and 20 px
            /// downward halves it.
            /// </summary>
            public static readonly double PixelsToDoubleScale = 20.0;

            /// <summary>
            /// A release under 250 ms that never became a drag counts as a click. A click released
            /// within 500 ms of the previous click's end is not reported.
            /// </summary>
            public static readonly int MaxMillisecondsForAClick = 250;
            public static readonly int MaxMillisecondsForADoubleClick = 500;
            /// <summary>
            /// Pointer travel in pixels before a poke is classified as a horizontal or vertical
            /// drag.
            /// </summary>
            public static readonly double MinDragDistance = 5.0;

            /// <summary>
            /// Auto-scroll speed is 4 px/s per pixel past the margin, capped at 1000 px/s in either
            /// direction.
            /// </summary>
            public static readonly double AutoScrollFactor = 4.0;
            public static readonly double AutoScrollMaxPPS = 1000.0;
        }

        /// <summary>
        /// The integer value is passed to AddToLayer. Background is marked first, and the event,
        /// details and hover layers are numbered from 1000, after all timescale layers.
        /// </summary>
        private enum Layer
        {
            Background = 0,          // First

            Title = 1,

            DayFill = 2,
            HourFill = 3,

            DayTick = 4,
            HourTick = 5,
            Line = 6,

            HourNumber = 7,

            DayHighlight = 8,
            DayName = 9,
            DayNumber = 10,
            WeekNumber = 11,

            MonthName = 12,
            Year = 13,

            Border = 14,
            Now = 15,

            EventHighlight = 1000,
            EventBackground = 1001,
            EventText = 1002,
            DetailsBackground = 1003,
            DetailsText = 1004,

            HoverBackground = 1005,
            HoverText = 1006,
            HoverLine = 1007,
            Debug = 1008
        }

        public class K
        {
            public const int MaxDaysWhereEventsAppear = 455;
            public const int CacheBufferDays = 30;
        }

        #endregion

        #region State

        /// <summary>
        /// Result of DrawText: the size and rect of the drawn text, the string actually drawn, and
        /// whether it was shortened. When nothing is drawn, textOutput stays null and size and rect
        /// stay empty.
        /// </summary>
        private class TextOutputInfo
        {
            public SizeF size;
            public RectangleF rect;
            public string textOutput;
            public bool didTrim;
        }

        /// <summary>
        /// One calendar entry as drawn. Start and End are mutable so LayoutEventReps can shift a
        /// dragged event. Instances are rebuilt from the brain context on every layout, except the
        /// placeholder, which is kept across layouts.
        /// </summary>
        private class Event
        {
            public Guid Id;
            public string Summary;
            public string Detail;
            public DateTime Start;
            public DateTime End;
            public AttachmentSourceInfo ThoughtOrLink;
            public Graphics.Color? Color;
            public bool IsDismissed;
            public readonly bool IsAllDay;

            public Event(Guid id, string summary, string description, DateTime start, DateTime end, AttachmentSourceInfo thoughtOrLink, bool isAllDay, Graphics.Color? color, bool isDismissed)
            {
                this.Id = id;
                this.Summary = summary;
                this.Detail = description;
                this.Start = start;
                this.End = end;
                this.ThoughtOrLink = thoughtOrLink;
                this.IsAllDay = isAllDay;
                this.Color = color;
                this.IsDismissed = isDismissed;
            }

            /// <summary>
            /// Formatted through GetEventTimeString with the day of week and without the year;
            /// shown as the last line of the details box.
            /// </summary>
            public string TimeString
            {
                get
                {
                    return Timeline.GetEventTimeString(this.Start, this.End, this.IsAllDay, true);
                }
            }

            /// <summary>
            /// Colour lookup order is the linked thought's foreground colour, then its background
            /// colour, then a linked link's colour, otherwise KC.EventLine. The cached colours are
            /// read only after ApplyInheritance has run on the item from its type tree. A lookup
            /// that yields no thought or link falls through to the default.
            /// </summary>
            public Graphics.Color GetDefaultColor(BrainContext brainContext)
            {
                if (ThoughtOrLink != null)
                {
                    if (ThoughtOrLink.SourceType == Attachment.SourceKind.Thought)
                    {
                        var thought = brainContext.GetThought(ThoughtOrLink.Id).Thought;
                        if (thought != null)
                        {
                            brainContext.GetThoughtTypeTree().ApplyInheritance(thought);
                            if (thought.CachedForegroundColor != null)
                                return thought.CachedForegroundColor.Value;
                            if (thought.CachedBackgroundColor != null)
                                return thought.CachedBackgroundColor.Value;
                        }     
                    }
                    else if (ThoughtOrLink.SourceType == Attachment.SourceKind.Link)
                    {
                        var link = brainContext.GetLink(ThoughtOrLink.Id).Link;
                        if (link != null)
                        {
                            brainContext.GetLinkTypeTree().ApplyInheritance(link);
                            if (link.CachedColor != null)
                                return link.CachedColor.Value;
                        }
                    }
                }

                return KC.EventLine;
            }
        }

        /// <summary>
        /// Layout and drawing for one event. CalculateLocation must run in start order, because
        /// both the row choice and the label spacing read earlier reps in timeline.orderedEventReps
        /// at indexes below eventIndexInList.
        /// </summary>
        private class EventRep
        {
            public Event ev;
            private Timeline timeline;

            /// <summary>
            /// Screen x of the event's start and end. Set by CalculateLocation and read by later
            /// reps' overlap tests and by GetEventX.
            /// </summary>
            public float xStart;
            public float xEnd;

            /// <summary>
            /// Row counted from the edge of the events band nearest the timescale; rows are 7 px
            /// apart.
            /// </summary>
            public int rowNumber;

            private static readonly float SqrtOfTwo = (float) Math.Sqrt(2.0);
            /// <summary>
            /// Horizontal footprint of one label line: with 45-degree text, a 10.8 px line height
            /// covers about 15.3 px of x.
            /// </summary>
            private static readonly float TextWidth = KO.AngledText ? KS.EventTextHeight * SqrtOfTwo : KS.EventTextHeight;
            /// <summary>
            /// Minimum gap, about 17.3 px, between the normalized label starts of consecutive
            /// labelled events.
            /// </summary>
            private static readonly float MinSpaceBetweenEvents = TextWidth + 2;

            /// <summary>
            /// Whether a label is drawn, plus its x both raw and shifted by
            /// GetTextNormalizationOffset; later reps compare against the shifted value.
            /// </summary>
            private bool isTextShowing;
            private float xText;
            private float xTextNormalized;

            private RectangleF mainRect;

            public int eventIndexInList;

            /// <summary>
            /// With angled text, moves x left by 7*sqrt(2), about 9.9 px per row (row 2 gives
            /// -19.8), so labels from different rows are compared on one shared line. The offset is
            /// zero for upright text.
            /// </summary>
            private float GetTextNormalizationOffset()
            {
                return KO.AngledText ? -rowNumber * KS.EventLineHeight * SqrtOfTwo : 0;
            }

            public EventRep(Event ev, Timeline timeline)
            {
                this.ev = ev;
                this.timeline = timeline;
            }

            /// <summary>
            /// Sets xStart, xEnd, rowNumber, the label position and mainRect. The row search and
            /// the label spacing both read reps laid out earlier in this pass, so order matters.
            /// </summary>
            public void CalculateLocation(RectangleF eventsRect)
            {
                // Events narrower than this many pixels get no label unless they are highlighted.
                float minSizeForLabel = 0.53999996f;

                xStart = timeline.GetX(ev.Start);
                // An event with no positive length is drawn as the shorter of a 15-minute span and
                // 1.54 px. At 200 px per day, a daytime quarter hour spans about 2.7 px under
                // night compression, so the 1.54 px cap wins.
                if (ev.End > ev.Start)
                {
                    xEnd = timeline.GetX(ev.End);
                }
                else
                {
                    var minEndTime = timeline.GetX(ev.Start + TimeSpan.FromMinutes(15));
                    var extrapolatedEndTime = xStart + minSizeForLabel + 1;
                    xEnd = Math.Min(minEndTime, extrapolatedEndTime);
                }

                // Events 2 px wide or narrower share row 0 unless scale exceeds 10, so dense tiny
                // events do not push rows upward.
                if (xEnd - xStart > 2 || timeline.Scale > 10)
                    rowNumber = FindAvailableEventRow(xStart, xEnd);
                else
                    rowNumber = 0;

                var isDegenerate = (xEnd - xStart <= minSizeForLabel);
                if (!isDegenerate || timeline.HighlightedEventId == ev.Id)
                {
                    // An event ending at or left of x = 0 is off screen and gets no label.
                    if (xEnd > 0)
                    {
                        // The label start is pulled to the band's left edge, so an event that
                        // began before the view keeps its label visible.
                        var xStartClamped = Math.Max(eventsRect.X, xStart);
                        var xTextNormalizationOffset = GetTextNormalizationOffset();

                        // Only the nearest earlier rep with a visible label is checked. If this
                        // label's normalized start would be closer to it than
                        // MinSpaceBetweenEvents, the label is pushed right to exactly that
                        // spacing.
                        for (int prefixEventIndex = 1; prefixEventIndex <= eventIndexInList; prefixEventIndex++)
                        {
                            var prevEventRep = timeline.orderedEventReps[eventIndexInList - prefixEventIndex];
                            if (prevEventRep.isTextShowing)
                            {
                                if (prevEventRep.xTextNormalized + MinSpaceBetweenEvents > xStartClamped + xTextNormalizationOffset)
                                    xStartClamped = prevEventRep.xTextNormalized + MinSpaceBetweenEvents - xTextNormalizationOffset;

                                break;
                            }
                        }

                        // The label shows only if, after any push, it still starts before the
                        // event's end; the highlighted event keeps its label regardless.
                        if (xStartClamped < xEnd)
                        {
                            isTextShowing = true;
                            xText = xStartClamped;
                            xTextNormalized = xText + xTextNormalizationOffset;
                        }
                        else if (timeline.HighlightedEventId == ev.Id)
                        {
                            isTextShowing = true;
                            xText = xStartClamped;
                            xTextNormalized = xText + xTextNormalizationOffset;
                        }
                        else
                        {
                            isTextShowing = false;
                        }
                    }
                    else
                    {
                        isTextShowing = false;
                    }
                }
                else
                {
                    isTextShowing = false;
                }

                float yCenter;
                // Row centre offset from the band edge: row 0 is 3.5 px in and row 1 is 10.5 px
                // in, and EventTextMargin adds 2 px more.
                float Y = (rowNumber + 0.5f) * 7;
                // With SmallToLarge, rows grow upward from the band's bottom; otherwise they grow
                // downward from its top.
                if (timeline.SmallToLarge)
                    yCenter = eventsRect.Bottom - Y - KS.EventTextMargin;
                else
                    yCenter = eventsRect.Top + Y + KS.EventTextMargin;

                // Used for both hit / hover testing and actual drawing
                mainRect = new RectangleF(
                    xStart,
                    yCenter - KS.EventLineHeight * 0.5f,
                    xEnd - xStart,
                    KS.EventLineHeight);
            }

            /// <summary>
            /// Returns the lowest row r in 0 to 5 such that every row from r up to 5 is free at
            /// this span, so a gap under an occupied row is not filled. With rows 0 and 2 taken and
            /// rows 1, 3, 4 and 5 free, the scan stops at 2 and returns 3. If row 5 itself is
            /// taken, the first free row above 5 is used.
            /// </summary>
            private int FindAvailableEventRow(float rowXStart, float rowXEnd)
            {
                //
                //  Look for open spots...
                //
                for (int availableRowNumber = 5; ; availableRowNumber--)
                {
                    // Reaching -1 means row 0 was free as well, so row 0 is returned.
                    if (availableRowNumber == -1 || FindIntersectingEventRep(rowXStart, rowXEnd, availableRowNumber) != null)
                    {
                        if (availableRowNumber == 5)
                            break;

                        return availableRowNumber + 1;
                    }
                }

                //
                // If there are no open spots, go with a new row
                //
                for (int availableRowNumber = 5;; availableRowNumber++)
                {
                    if (FindIntersectingEventRep(rowXStart, rowXEnd, availableRowNumber) == null)
                        return availableRowNumber;
                }
            }

            /// <summary>
            /// Searches earlier reps, nearest first, for one in the given row whose span overlaps
            /// this one. The 0.1 px tolerance lets spans that only touch share a row.
            /// </summary>
            private EventRep FindIntersectingEventRep(float rowXStart, float rowXEnd, int row)
            {
                for (int i = (eventIndexInList - 1); i >= 0; i--)
                {
                    var prevEventRep = timeline.orderedEventReps[i];
                    {
                        if (row != prevEventRep.rowNumber)
                            continue;

                        // Two overlap cases: the earlier event starts at or before this one and
                        // ends past its start, or this one starts first and ends past the earlier
                        // event's start.
                        if (prevEventRep.xStart <= rowXStart && prevEventRep.xEnd - 0.1f > rowXStart)
                            return prevEventRep;
                        else if (rowXStart <= prevEventRep.xStart && rowXEnd - 0.1f > prevEventRep.xStart)
                            return prevEventRep;
                    }
                }
                return null;
            }

            /// <summary>
            /// Emits the label, connector stub, event line and caps, then the details box for the
            /// highlighted event. Items tagged with the event through an interaction become hit
            /// targets, which SetHoverLocation and the tap and poke handlers read back as CurTag.
            /// </summary>
            public void Draw(RectangleF eventsRect)
            {
                PointF mainCenter = mainRect.Center();
                float y = mainCenter.Y;

                float yOffset;
                float xOffset;
                // Fixed label offsets from the line centre for each text mode; the vertical one is
                // negated below so labels extend away from the timescale.
                if (KO.AngledText)
                {
                    yOffset = 12.679999f;
                    xOffset = 2.6999998f;
                }
                else
                {
                    yOffset = 5.5f;
                    xOffset = -1.0799999f;
                }
                if (timeline.SmallToLarge)
                    yOffset *= -1;




                TextOutputInfo eventNameTextInfo = null;

                // Alpha is 255, or 92 when another event is highlighted, and is halved again for
                // dismissed events, giving 127 or 46.
                int alpha = 255;
                if (timeline.HighlightedEventId != null && timeline.HighlightedEventId != ev.Id)
                    alpha = 92;
                if (ev.IsDismissed)
                    alpha /= 2;


                if (isTextShowing)
                {
                    // The room from the row to the far edge of the events band, minus a margin at
                    // both ends, limits the label length. At 45 degrees each pixel of height
                    // allows sqrt(2) px of text, so 60 px of room fits about 84.9 px.
                    float textStrokeLength;
                    if (timeline.SmallToLarge)
                        textStrokeLength = mainRect.Top - eventsRect.Top;
                    else
                        textStrokeLength = eventsRect.Bottom - mainRect.Bottom;

                    textStrokeLength -= KS.EventTextMargin * 2;

                    float maxTextLength = KO.AngledText ? textStrokeLength * SqrtOfTwo : textStrokeLength;

                    timeline.Stage.FillColor = Graphics.Color.FromArgb(alpha, KC.EventText);

                    var text = ev.Summary;

                    // Add the thought or link name before the event summary, if applicable
                    if (ev.ThoughtOrLink != null)
                    {
                        var itemTitleResult = timeline.brainContext.GetContentTitle(ev.ThoughtOrLink);
                        var itemTitle = itemTitleResult.Item;
                        if (itemTitle != text)
                        {
                            if (timeline.ShowThoughtOrLinkNameAlways)
                            {
                                if (text.Length > 0)
                                    text = itemTitle + " - " + text;
                                else
                                    text = itemTitle;
                            }
                            else if (text.Length == 0)
                            {
                                text = itemTitle;
                            }
                        }
                    }

                    // Upright mode draws the label rotated by pi/2 and angled mode by pi/4.
                    // Passing ev makes the label itself a hit target for the event.
                    if (!KO.AngledText)
                    {
                        eventNameTextInfo = timeline.DrawText(
                            text,
                            xText + xOffset,
                            y + yOffset,
                            -1,
                            -1,
                            KS.EventTextHeight,
                            Layer.EventText,
                            maxTextLength,
                            false,
                            true,
                            (float) (Math.PI / 2),
                            ev);
                    }
                    else
                    {
                        eventNameTextInfo = timeline.DrawText(
                            text,
                            xText + xOffset,
                            y + yOffset,
                            -1,
                            -1,
                            KS.EventTextHeight,
                            Layer.EventText,
                            maxTextLength,
                            false,
                            true,
                            (float) Math.PI / 4,
                            ev);

                        // The diagonal stub from the line to the label is drawn only when DrawText
                        // actually produced text.
                        if (eventNameTextInfo.textOutput != null)
                        {
                            timeline.Stage.StrokeWidth = KS.EventTextConnectStroke;
                            timeline.Stage.StrokeColor = Graphics.Color.FromArgb(alpha, KC.EventLine);
                            timeline.Stage.CreatePath(
                                PathBuilder.Create()
                                    .MoveTo(xText + KS.TextMargin, y)
                                    .LineTo(xText + KS.TextMargin + KS.ConnectorLineLength, y - KS.ConnectorLineLength)
                                    .ClosePath())
                                .AddToLayer((int)Layer.EventBackground);
                        }
                    }
                }

                // An explicit event colour wins over GetDefaultColor; the caps use the same colour
                // at half brightness.
                Graphics.Color lineColor;
                if (ev.Color != null)
                    lineColor = (Graphics.Color)ev.Color;
                else
                    lineColor = ev.GetDefaultColor(timeline.brainContext);


                // Halves each channel, so (117, 117, 117) gives (58, 58, 58); the alpha is
                // replaced when the stroke colour is set.
                Graphics.Color capColor = Graphics.Color.FromArgb(lineColor.A, lineColor.R / 2, lineColor.G / 2, lineColor.B / 2);

                // Wide events get a thin line carrying the hit rectangle plus a darker 2.5 px cap
                // at each end. Narrower ones are a single thick cap-coloured stroke.
                if (xEnd - xStart > KS.EventLineCapSize)
                {
                    timeline.Stage.StrokeWidth = KS.EventLineStroke;
                    timeline.Stage.StrokeColor = Graphics.Color.FromArgb(alpha, lineColor);
                    timeline.Stage.CreatePath(
                        PathBuilder.Create()
                            .MoveTo(xStart, y)
                            .LineTo(xEnd, y)
                            .ClosePath())
                        .WithRectCollider(mainRect)
                        .WithInteraction(ev)
                        .AddToLayer((int)Layer.EventBackground);

                    timeline.Stage.StrokeColor = Graphics.Color.FromArgb(alpha, capColor);
                    timeline.Stage.StrokeWidth = KS.EventLineCapStroke;
                    timeline.Stage.CreatePath(
                        PathBuilder.Create()
                            .MoveTo(xStart, y)
                            .LineTo(xStart + KS.EventLineCapSize, y)
                            .MoveTo(xEnd - KS.EventLineCapSize, y)
                            .LineTo(xEnd, y)
                            .ClosePath())
                        .AddToLayer((int)Layer.EventBackground);
                }
                else
                {
                    timeline.Stage.StrokeColor = Graphics.Color.FromArgb(alpha, capColor);
                    timeline.Stage.StrokeWidth = KS.EventLineCapStroke;

                    // The hit rectangle of a narrow event is widened by 1 px on each side (0.4 and
                    // 0.8 of the cap size) so it stays easy to hover.
                    var capColliderRect = mainRect;
                    capColliderRect.X -= KS.EventLineCapSize * 0.4f;
                    capColliderRect.Width += KS.EventLineCapSize * 0.8f;
                    timeline.Stage.CreatePath(
                        PathBuilder.Create()
                            .MoveTo(xStart, y)
                            .LineTo(xEnd, y)
                            .ClosePath())
                        .WithRectCollider(capColliderRect)
                        .WithInteraction(ev)
                        .AddToLayer((int)Layer.EventBackground);
                }

                // The details box is placed from the label geometry, so it is drawn only for the
                // highlighted event and only when its label was attempted in this pass.
                if (timeline.HighlightedEventId == ev.Id && eventNameTextInfo != null)
                    DrawEventDetails(eventNameTextInfo, eventsRect.Top);
            }

            /// <summary>
            /// Draws a box of up to three lines (thought or link title, summary, time string)
            /// placed near the event's label. The box is kept at least EventDetailsMargin below the
            /// band top and above the event line; when both limits cannot hold, the one above the
            /// event line wins, because Math.Min is applied last.
            /// </summary>
            private void DrawEventDetails(TextOutputInfo eventNameTextInfo, float rectTop)
            {
                // Width comes from the wider of the summary and the time string plus margins, plus
                // one more text height for angled boxes to allow for the slant, and is then capped
                // at 400 px.
                float width = Math.Max(MeasureTextWidth(ev.Summary), MeasureTextWidth(ev.TimeString)) + KS.TextMargin * 2 + (KO.AngledText ? KS.EventTextHeight : 0);
                width = Math.Min(width, KS.MaxEventDetailsWidth);

                string thoughtOrLinkName = null;
                bool showThoughtOrLink = (ev.ThoughtOrLink != null);
                if (showThoughtOrLink)
                    thoughtOrLinkName = timeline.brainContext.GetContentTitle(ev.ThoughtOrLink).Item;
                bool showSummary = (ev.Summary.Length > 0);

                // The time string is always shown, so a linked event with a summary needs 3 lines
                // and a height of 12.8*3 + 2 = 40.4 px.
                int neededLines = 1 + (showSummary ? 1 : 0) + (showThoughtOrLink ? 1 : 0);
                float height = (KS.EventTextHeight + KS.EventTextSpacing) * neededLines + 2;

                float eventTextTop;

                // Estimated top of the drawn label: a label of measured width w rises w/sqrt(2)
                // when angled and w when upright.
                if (KO.AngledText)
                    eventTextTop = eventNameTextInfo.rect.Top - eventNameTextInfo.size.Width / SqrtOfTwo;
                else
                    eventTextTop = eventNameTextInfo.rect.Top - eventNameTextInfo.size.Width;

                float top = Math.Min(Math.Max(rectTop + KS.EventDetailsMargin, eventTextTop), mainRect.Top - height - KS.EventDetailsMargin);

                // The box starts just right of the label anchor. Angled boxes shift further right
                // by the vertical distance from the label anchor to the box bottom plus a fixed
                // offset, following the 45-degree slant.
                float left = eventNameTextInfo.rect.X + KS.EventDetailsMargin;
                if (KO.AngledText)
                {
                    left += eventNameTextInfo.rect.Y - top - height;
                    left += 17.819998f;
                }
                else
                {
                    left += KS.EventTextHeight;
                }
                // Two passes: a wider black outline stroke, then the background fill with a
                // slightly narrower stroke, which leaves a thin dark rim.
                timeline.Stage.FillColor = Graphics.Color.Transparent;
                timeline.Stage.StrokeColor = KC.EventsDetailsOutline;
                timeline.Stage.StrokeWidth = KS.EventDetailsStrokeWidth + 1;
                DrawRoundedParallelogram(left, top, width, height, KS.EventDetailsStrokeWidth);

                timeline.Stage.FillColor = KC.EventsDetailsBackground;
                timeline.Stage.StrokeColor = KC.EventsDetailsBackground;
                timeline.Stage.StrokeWidth = KS.EventDetailsStrokeWidth;
                DrawRoundedParallelogram(left, top, width, height, KS.EventDetailsStrokeWidth);

                int i = 0;

                // Line slots are assigned in order, so the first line shown takes slot 0. The
                // title uses the opaque colour and the other lines the half-transparent one.
                timeline.Stage.FillColor = KC.EventsDetailsTitleText;
                if (showThoughtOrLink)
                    DrawTextInsideParallelogram(left, top, width, height, i++, thoughtOrLinkName);
                timeline.Stage.FillColor = KC.EventsDetailsText;
                if (showSummary)
                    DrawTextInsideParallelogram(left, top, width, height, i++, ev.Summary);
                DrawTextInsideParallelogram(left, top, width, height, i++, ev.TimeString);
            }

            private float MeasureTextWidth(string text)
            {
                // Measures with the timeline's font at the event text size, the same font and size
                // DrawText uses for these lines.
                return timeline.Stage.PlatformGraphics.MeasureText(text, timeline.FontName, KS.EventTextHeight).Width;
            }

            /// <summary>
            /// Line n sits n*12.8 px below the box top plus the margin. In angled mode it also
            /// starts n*12.8 px further left, tracking the slanted left edge that begins one box
            /// height right of left.
            /// </summary>
            private void DrawTextInsideParallelogram(float left, float top, float width, float height, int lineNum, string text)
            {
                float leftOffset = KO.AngledText ? height : 0;
                float internalLineHeight = KS.EventTextHeight + KS.EventTextSpacing;
                leftOffset -= KO.AngledText ? lineNum * internalLineHeight : 0;

                
                float textTop = lineNum * internalLineHeight;
                float x = left + leftOffset + KS.TextMargin - (KO.AngledText ? 5.3999996f : 0f);
                float y = top + textTop + KS.TextMargin;
                timeline.DrawText(text, x,  y, -1, -1, KS.EventTextHeight, Layer.DetailsText, maxWidth: width - KS.TextMargin * 2);
            }

            /// <summary>
            /// Insets the outline by half the rounding width on every side, so a stroke of that
            /// width stays inside the given left, top, width and height. When angled, the top edge
            /// is shifted right by the inset height, giving a 45-degree slant. The path starts and
            /// ends at the bottom midpoint.
            /// </summary>
            private void DrawRoundedParallelogram(float left, float top, float width, float height, float roundingRadius)
            {
                left += roundingRadius / 2;
                top += roundingRadius / 2;
                width -= roundingRadius;
                height -= roundingRadius;

                float topOffset = KO.AngledText ? height : 0;

                float right = left + width;
                float bottom = top + height;

                timeline.Stage.CreatePath(
                    PathBuilder.Create()
                        .MoveTo(left + width / 2, bottom)
                        .LineTo(left, bottom)
                        .LineTo(left + topOffset, top)
                        .LineTo(right + topOffset, top)
                        .LineTo(right, bottom)
                        .LineTo(left + width / 2, bottom)
                        .ClosePath())
                    .AddToLayer((int)Layer.DetailsBackground);
            }
        }

        /// <summary>
        /// Set once per poke, after the pointer travels MinDragDistance, by whichever axis moved
        /// more; it stays Undetermined for clicks.
        /// </summary>
        private enum PokeDragType
        {
            Undetermined,
            VerticalDrag,
            HorizontalDrag
        }

        private bool showThoughtOrLinkNameAlways = true;

        public bool ShowThoughtOrLinkNameAlways
        {
            get
            {
                return showThoughtOrLinkNameAlways;
            }
            set
            {
                // Only a changed value triggers NeedsRedraw.
                if (showThoughtOrLinkNameAlways == value)
                    return;

                showThoughtOrLinkNameAlways = value;
                NeedsRedraw();
            }
        }

        /// <summary>
        /// Receives inspect, poke and moved-event calls. It is dereferenced without a null check in
        /// the tap and poke handlers, so it must be set before input arrives.
        /// </summary>
        public TimelineUiHelper TimelineUiHelper { get; set; }
        /// <summary>
        /// Rebuilt on every AddToStage in ascending start order; a rep's index here equals its
        /// eventIndexInList.
        /// </summary>
        private List<EventRep> orderedEventReps = new List<EventRep>();

        /// <summary>
        /// Dirty flag. NeedsAddToStage sets it and the end of AddToStage clears it, and IsAnimating
        /// counts it, so a pending rebuild keeps the host's animation loop running.
        /// </summary>
        private bool needsAddToStage;
        private readonly Stage stage;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Creates the stage, gives it a transparent background and marks it for a first rebuild.
        /// SmallToLarge is fixed to true here, which places the timescale at the bottom with events
        /// above it.
        /// </summary>
        public Timeline(IGraphicsManager graphicsManager)
        {
            stage = graphicsManager.CreateStage();
            NeedsAddToStage();

            IsTimescaleHovered = false;

            stage.BackgroundGradientEdgeColor = stage.BackgroundGradientCenterColor = Graphics.Color.Transparent;

            SmallToLarge = true;
        }

        /// <summary>
        /// Stores the context, then snaps scale to 1 so the 2-second zoom animation to 150 px per
        /// day starts from there. With autoHide, the events band starts full and collapses to one
        /// row over 2 s.
        /// </summary>
        public void Init(BrainContext brainContext, bool autoHide)
        {
            this.brainContext = brainContext;

            scale = 1;
            AnimateToScale(150, 2);

            eventsHeightMod = 1;
            AutoHide = autoHide;
            if (autoHide)
                AnimateToEventsHeightMod(0, 2);
        }

        #endregion

        #region Geometry

        #region Area

        /// <summary>
        /// Both are recomputed by DrawTimescale on each rebuild; input handlers use the values from
        /// the last rebuild for hit tests and auto-scroll.
        /// </summary>
        RectangleF TimescaleRect { get; set; }
        RectangleF EventsRect { get; set; }
        /// <summary>
        /// This is the width of the toolbar in pixels that's shown at the right.
        /// </summary>
        public float ToolbarWidth { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Queries calendar events for the range and wraps each as an Event with local start and
        /// end times. An event is dropped when its source thought is private while private thoughts
        /// are hidden, or forgotten while forgotten thoughts are excluded. A source id is kept with
        /// its source type even when no thought is found for it.
        /// </summary>
        private List<Event> GetEvents(DateTime startTime, DateTime endTime)
        {
            var result = new List<Event>();

            foreach (var ce in brainContext.GetCalendarEvents(startTime, endTime, false).CalendarEvents)
            {
                AttachmentSourceInfo thoughtOrLink = null;
                if (ce.SourceId != null)
                {
                    var thought = brainContext.GetThought((Guid) ce.SourceId).Thought;
                    if (thought != null)
                    {
                        if (thought.ACType == Thought.AssociatedContentType.PrivateThought && brainContext.ShouldHidePrivateThoughts)
                            continue;

                        if (thought.ForgottenDateTime != null && !brainContext.IncludeForgottenThoughts)
                            continue;
                    }

                    thoughtOrLink = new AttachmentSourceInfo((Guid) ce.SourceId, ce.SourceType, LayoutType.Unknown);
                }

                var evt = new Event(ce.Id, ce.Summary, ce.Description, ce.LocalStartDateTime, ce.LocalEndDateTime, thoughtOrLink, ce.IsAllDay, ce.Color, ce.IsDismissed);

                result.Add(evt);
            }
            
            return result;
        }

        #endregion

        #region Time Conversion

        /// <summary>
        /// Maps a time to screen x as timeXCenter plus (days from now + Position) times scale. With
        /// night compression, the part beyond whole days is stretched by 21/16 for day hours and
        /// squeezed to 0.375 for hours between 22:00 and 06:00. Since 16*21/16 + 8*0.375 = 24, a
        /// whole day still spans exactly scale pixels.
        /// </summary>
        private float GetX(DateTime dateTime)
        {
            double timeXDay = (dateTime - Now).TotalDays;

            if (!KO.CompressNight)
                return (float)(timeXCenter + (timeXDay + Position) * scale);

            //// Find full days that have happened
            int days = timeXDay > 0 ? (int)Math.Floor(timeXDay) : (int)Math.Ceiling(timeXDay);

            //// Find remaining hours
            double weirdTime = (timeXDay - days) * 24.0;

            //// Determine actual night hours to compress
            double curHour = (Now - Now.Date).TotalHours;
            // Clock hours of now and of the target, used to find which night hours the remainder
            // crosses.
            double destHour = (dateTime - dateTime.Date).TotalHours;

            // When moving forward past midnight, the target hour is pushed past 24 so the interval
            // runs upward without wrapping; when moving back, now's hour is pushed instead.
            if (timeXDay > 0)
            {
                if (curHour > destHour) // today night, yesterday day OR today day, yesterday night OR yesterday night, day before day
                    destHour += 24;
            }
            else
            {
                if (destHour > curHour) // tomorrow night, today night OR tommorrow night, today day OR tomorrow day, today night
                    curHour += 24;
            }

            double shortHourCompression;

            if (timeXDay > 0)
                shortHourCompression = CountShortHours(curHour, destHour);
            else
                shortHourCompression = -CountShortHours(destHour, curHour);

            // Worked case: at noon, with a target of 23:00 the same day, the remainder is 11 h
            // with one night hour, so (11 - 1)*21/16 + 1*0.375 = 13.5 h and x = timeXCenter +
            // (Position + 13.5/24)*scale.
            const double compressionRate = 21.0 / 16.0;
            double resultHours = (weirdTime - shortHourCompression) * compressionRate + shortHourCompression * 0.375;

            return (float)(timeXCenter + (days + Position + resultHours / 24) * scale);
        }

        /// <summary>
        /// Counts how many hours of [startHour, endHour) fall in the night windows 0 to 6, 22 to 30
        /// and from 46 on, where values past 24 are hours of the next day. Callers pass spans under
        /// 24 h, so at most one full 8-hour night is counted. From 23 to 31 (23:00 to 07:00) the
        /// result is 30 - 23 = 7.
        /// </summary>
        private double CountShortHours(double startHour, double endHour)
        {
            double result = 0;
            if (startHour < 6)
            {
                if (endHour < 6)
                {
                    result += endHour - startHour;
                }
                else
                {
                    result += 6 - startHour;

                    if (endHour >= 22)
                        result += endHour - 22;
                }
            }
            else if (startHour < 22)
            {
                if (endHour >= 22)
                {
                    if (endHour < 30)
                    {
                        result += endHour - 22;
                    }
                    else
                    {
                        result += 8;
                    }
                }
            }
            else
            {
                if (endHour < 30)
                {
                    result += endHour - startHour;
                }
                else if (endHour < 46)
                {
                    result += 30 - startHour;
                }
                else
                {
                    result += 30 - startHour;
                    result += endHour - 46;
                }
            }

            return result;
        }

        /// <summary>
        /// Inverts GetX. It starts from the uncompressed estimate, steps back by hours while x is
        /// exceeded, forward by hours until x is reached, then back by minutes until the result
        /// lies at or left of x. The result is thus within one minute before the time under x.
        /// </summary>
        private DateTime GetDateTime(float x)
        {
            double timeXDay = x - timeXCenter;

            DateTime dateTime = Now + TimeSpan.FromDays(timeXDay / scale - Position);

            if (!KO.CompressNight)
                return dateTime;

            float dateTimeX = GetX(dateTime);

            while (dateTimeX > x)
            {
                dateTime -= TimeSpan.FromHours(1);
                dateTimeX = GetX(dateTime);
            }

            while (dateTimeX < x)
            {
                dateTime += TimeSpan.FromHours(1);
                dateTimeX = GetX(dateTime);
            }

            while (dateTimeX > x)
            {
                dateTime -= TimeSpan.FromMinutes(1);
                dateTimeX = GetX(dateTime);
            }

            return dateTime;
        }

        /// <summary>
        /// Local wall clock, read afresh on every call, so positions are relative to the moment of
        /// drawing and the view moves with real time at a fixed Position.
        /// </summary>
        private DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }

        #endregion

        #endregion

        #region Animation

        #region Scale

        /// <summary>
        /// Zoom animation state. scale is pixels per day, and the start value, destination, start
        /// time and duration drive the easing in Animate while isScaling is true.
        /// </summary>
        private double startScale;
        private double destScale;
        private double scale;
        private DateTime startScaleTime;
        private double scaleSeconds;

        private bool isScaling;

        public double Scale { get { return scale; } }

        #endregion

        #region Position

        /// <summary>
        /// Position animation state, eased like scale. Position is the number of days before now
        /// that is drawn at timeXCenter.
        /// </summary>
        private double startPosition;
        private double destPosition;
        private double position;
        private DateTime startPositionTime;
        private double positionSeconds;

        private bool isPositioning;

        /// <summary>
        /// Clamp bounds for Position, computed once on first assignment; a 0 in minPosition marks
        /// them as not yet computed.
        /// </summary>
        private double minPosition;
        private double maxPosition;

        /// <summary>
        /// Assigning clamps the value to [minPosition, maxPosition]; an equal value returns early
        /// without touching the bounds.
        /// </summary>
        public double Position
        {
            get { return position; }
            private set
            {
                if (position == value)
                    return;

                if (minPosition == 0)
                {
                    maxPosition = (DateTime.Now - DateTime.MinValue).TotalDays - BufferDaysFromMinAndMaxDateTime;
                    minPosition = -((DateTime.MaxValue - DateTime.Now).TotalDays - BufferDaysFromMinAndMaxDateTime);
                }

                position = Math.Min(Math.Max(minPosition, value), maxPosition);
            }
        }

        /// <summary>
        /// Target of a running position animation, or the current Position otherwise, so repeated
        /// horizontal scroll steps add up from where the view is heading.
        /// </summary>
        public double DestinationPosition
        {
            get
            {
                if (isPositioning)
                    return destPosition;
                else
                    return Position;
            }
        }

        #endregion

        #region Events Height Mod
        /// <summary>
        /// Fraction from 0 to 1 blending the events band height between one row and its full
        /// height; animated like scale and Position.
        /// </summary>
        private double startEventsHeightMod;
        private double destEventsHeightMod;
        private double eventsHeightMod;
        private DateTime startEventsHeightModTime;
        private double eventsHeightModSeconds;

        private bool isEventsHeightModing;

        /// <summary>
        /// Restarts from the current value, so reversing mid-animation continues smoothly from
        /// where the band is.
        /// </summary>
        public void AnimateToEventsHeightMod(double targetEventsHeightMod, double seconds)
        {
            startEventsHeightMod = eventsHeightMod;
            destEventsHeightMod = targetEventsHeightMod;
            eventsHeightModSeconds = seconds;
            startEventsHeightModTime = DateTime.UtcNow;
            isEventsHeightModing = true;
        }

        #endregion

        #region Highlight Region

        /// <summary>
        /// Time range outlined by DrawHighlightRegion, with its fade start time and duration;
        /// Animate eases highlightRegionAlpha from 1 to 0.
        /// </summary>
        private DateTime highlightRegionStart;
        private DateTime highlightRegionEnd;
        private DateTime highlightRegionStartTime;
        private bool isHighlightingRegion;
        private double highlightRegionSeconds;
        private double highlightRegionAlpha;

        #endregion

        #region Misc

        /// <summary>
        /// Pixels per day that fit the given number of days into the last timescale width; 1000 px
        /// for 7 days gives about 142.9.
        /// </summary>
        private double GetScaleToFit(double days) { return TimescaleRect.Width / days; }

        public void AnimateToFit(double days, double seconds)
        {
            AnimateToScale(GetScaleToFit(days), seconds);
        }

        /// <summary>
        /// Clamps to 0.5 to 4000 and restarts the easing from the current scale, even when a zoom
        /// animation is already running.
        /// </summary>
        public void AnimateToScale(double targetScale, double seconds)
        {
            targetScale = Math.Min(Math.Max(targetScale, 0.5), 4000);

            startScale = scale;
            destScale = targetScale;
            scaleSeconds = seconds;
            startScaleTime = DateTime.UtcNow;

            isScaling = true;
        }

        /// <summary>
        /// Converts a target time to the Position that puts it at timeXCenter; a time three days
        /// ago gives 3.0.
        /// </summary>
        public void AnimateToPosition(DateTime targetDateTime, double seconds)
        {
            double position = (DateTime.Now - targetDateTime).TotalDays;
            AnimateToPosition(position, seconds);
        }

        /// <summary>
        /// Stops momentum. When no animation is running, a new one starts from the current
        /// Position. During a running one, only the destination changes, and the duration becomes
        /// the elapsed time plus the new seconds while the original start is kept. For example, a 1
        /// s request at 0.4 s into a run sets the duration to 1.4 s.
        /// </summary>
        public void AnimateToPosition(double targetPosition, double seconds)
        {
            momentumPixelsPerSecond = 0;

            if (!isPositioning)
            {
                startPosition = Position;
                destPosition = targetPosition;
                positionSeconds = seconds;
                startPositionTime = DateTime.UtcNow;
                isPositioning = true;
            }
            else
            {
                destPosition = targetPosition;

                var momentum = (DateTime.UtcNow - startPositionTime).TotalSeconds;
                positionSeconds = momentum + seconds;
            }
        }

        #endregion

        #endregion

        #region Selection

        /// <summary>
        /// Shows the region immediately and fades it out over the given seconds through Animate.
        /// </summary>
        public void HighlightRegion(DateTime start, DateTime end, double secondsToKeepVisible)
        {
            highlightRegionStart = start;
            highlightRegionEnd = end;
            highlightRegionSeconds = secondsToKeepVisible;
            isHighlightingRegion = true;
            highlightRegionStartTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Half-open test against the range from x = 0 to the stage width as of the last rebuild.
        /// </summary>
        public bool IsVisible(DateTime time)
        {
            return (time >= timescaleStartTime && time < timescaleEndTime);
        }
        #endregion 

        #region Events
        #region State
        /// <summary>
        /// Time shift applied to the dragged event at each layout, and that event's id; both are
        /// set only once a drag actually moves.
        /// </summary>
        private TimeSpan draggedEventOffset;
        private Guid? draggedEventId;

        /// <summary>
        /// Extra event added to every layout, kept until ClearPlaceholderEvent.
        /// </summary>
        private Event placeholderEvent;

        /// <summary>
        /// Screen x where Position's date sits; Relayout sets it to a quarter of the stage width.
        /// </summary>
        private float timeXCenter;

        #endregion

        #region Creation
        /// <summary>
        /// Replaces any previous placeholder with a new one that has a new id, no link and no
        /// colour, and returns that id.
        /// </summary>
        public Guid CreatePlaceholderEvent(string summary, string description, DateTime start, DateTime end, bool isAllDay)
        {
            placeholderEvent = new Event(Guid.NewGuid(), summary, description, start, end, null, isAllDay, null, false);
            NeedsAddToStage();
            return placeholderEvent.Id;
        }

        public void ClearPlaceholderEvent()
        {
            placeholderEvent = null;
            NeedsAddToStage();
        }

        /// <summary>
        /// These read the placeholder directly and need one to exist.
        /// </summary>
        public DateTime GetPlaceholderStartTime()
        {
            return placeholderEvent.Start;
        }

        public DateTime GetPlaceholderEndTime()
        {
            return placeholderEvent.End;
        }

        public bool GetPlaceholderIsAllDay()
        {
            return placeholderEvent.IsAllDay;
        }

        /// <summary>
        /// Rebuilds orderedEventReps for the visible range when scale exceeds MinScaleForEvents; at
        /// lower scales the list is left empty. Events are fetched in UTC, and the dragged event is
        /// shifted on its fresh copy, so the offset never accumulates. The placeholder is appended,
        /// everything is sorted by start, and each rep is located in that order.
        /// </summary>
        private void LayoutEventReps(DateTime startTime, DateTime endTime, RectangleF eventsRect)
        {
            orderedEventReps.Clear();

            if (scale > KS.MinScaleForEvents)
            {
                var events = GetEvents(startTime.ToUniversalTime(), endTime.ToUniversalTime());

                // If the event is being dragged...
                Event draggedEvent = null;
                if (draggedEventId != null)
                {
                    // We need to find the original event to update its start and end time
                    draggedEvent = events.SingleOrDefault(ev => ev.Id == draggedEventId.Value);
                    if (draggedEvent != null)
                    {
                        draggedEvent.Start += draggedEventOffset;
                        draggedEvent.End += draggedEventOffset;
                    }
                }

                // Create a placeholder event if need be
                if (placeholderEvent != null)
                    events.Add(placeholderEvent);

                // Create the rep
                var orderedEvents = events.OrderBy(ev => ev.Start);

                int eventIndex = 0;
                foreach (var ev in orderedEvents)
                {
                    var rep = new EventRep(ev, this);
                    orderedEventReps.Add(rep);

                    // The rep is added and its index set before CalculateLocation runs, and
                    // CalculateLocation looks only at reps with smaller indexes.
                    rep.eventIndexInList = eventIndex++;

                    rep.CalculateLocation(eventsRect);
                }
            }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Fills the events band and draws a thin border line half a stroke below its top edge.
        /// </summary>
        private void DrawEventRepsBackground(RectangleF eventsRect)
        {
            stage.StrokeWidth = 0;
            stage.FillColor = KC.EventsRectBackground;
            stage.CreateRectangle(eventsRect).AddToLayer((int)Layer.Background);
            stage.StrokeWidth = KS.EventsRectBorderStroke;
            stage.StrokeColor = KC.EventsRectBorder;
            stage.CreatePath(PathBuilder.Create()
                .MoveTo(eventsRect.X, eventsRect.Y + KS.EventsRectBorderStroke)
                .LineTo(eventsRect.X + eventsRect.Width, eventsRect.Y + KS.EventsRectBorderStroke)
                .ClosePath())
                .AddToLayer((int)Layer.Background);
        }

        private void DrawEventReps(RectangleF eventsRect)
        {
            foreach (var repInfo in orderedEventReps)
                repInfo.Draw(eventsRect);
        }

        /// <summary>
        /// Centre x of the event's line from the last layout. Returns null when the event was not
        /// laid out, which includes every case where scale is at or below MinScaleForEvents.
        /// </summary>
        public float? GetEventX(Guid eventId)
        {
            var eventRep = orderedEventReps.SingleOrDefault(rep => rep.ev.Id == eventId);
            if (eventRep == null)
                return null;

            return (eventRep.xEnd + eventRep.xStart) / 2;
        }
        #endregion
        #endregion

        #region Hover/Selection

        /// <summary>
        /// Same stage as GetStage; EventRep draws through this.
        /// </summary>
        internal Stage Stage { get { return this.stage; } }

        public Stage GetStage()
        {
            return stage;
        }

        private Guid? hoveredEventId;
        private Guid? selectedEventId;

        /// <summary>
        /// A selected event takes precedence over a hovered one.
        /// </summary>
        public Guid? HighlightedEventId
        {
            get
            {
				if (selectedEventId == null)
					return hoveredEventId;
				return selectedEventId;
            }
        }

        /// <summary>
        /// Falls back to the last tapped or selected event when nothing is highlighted.
        /// </summary>
        public Guid? ActionEventId
        {
            get
            {
                if (HighlightedEventId == null)
                    return ContextEventId;
                return HighlightedEventId;
            }
        }

        public Guid? ContextEventId { get; private set; }

        /// <summary>
        /// Setting the value also records it as ContextEventId and schedules a rebuild.
        /// </summary>
        public Guid? SelectedEventId
        {
            get
            {
                return selectedEventId;
            }
            set
            {
                selectedEventId = value;
                ContextEventId = value;
                NeedsAddToStage();
            }
        }

        /// <summary>
        /// Last pointer location and the snapped time under it, used by DrawHoverHighlights.
        /// hoverDragPoint is set only during a horizontal drag and cleared on release.
        /// </summary>
        private PointF hoverPoint;
        private DateTime hoverDateTime;
        private PointF? hoverDragPoint;

        /// <summary>
        /// Location and time of the previous poke event, used for per-move deltas and flick speed.
        /// </summary>
        private PointF lastPokedPoint;
        private DateTime lastPokeEventTime;

        private DateTime lastClickEndTime;

        /// <summary>
        /// Number of pokes pressed but not yet released. Hover and unhover are ignored while it is
        /// above 0, and momentum friction applies only at 0.
        /// </summary>
        private int pokeCount;
        private PokeDragType curPokeDragType;

        /// <summary>
        /// momentumPixelsPerSecond moves Position in Animate. momentumNextPixelsPerSecond is the
        /// speed measured during a drag, adopted on release if it is above MomentumStoppingSpeed.
        /// </summary>
        private double momentumPixelsPerSecond;
        private double momentumNextPixelsPerSecond;
        private double momentumSecondsUntilFrictionApplied;

        /// <summary>
        /// Scale at poke start. Vertical-drag zoom multiplies this rather than the current scale,
        /// so successive moves do not compound.
        /// </summary>
        private double scaleAtPokeStart;

        /// <summary>
        /// The dragged event's times when the poke began, and the snapped time under the poke
        /// start, which is the base for the drag offset.
        /// </summary>
        private DateTime draggedEventOriginalStartTime;
        private DateTime draggedEventOriginalEndTime;
        private DateTime startDragTime;

        /// <summary>
        /// Time of the last Animate call, used for the momentum step size and for the idle check in
        /// IsAnimating.
        /// </summary>
        private DateTime lastAnimateTime;

        private bool isTimescaleHovered;
        /// <summary>
        /// With AutoHide, entering the timescale expands the events band over 0.3 s and leaving it
        /// collapses the band. destEventsHeightMod is compared, so an animation already heading to
        /// the target is not restarted.
        /// </summary>
        private bool IsTimescaleHovered
        {
            get
            {
                return isTimescaleHovered;
            }
            set
            {
                if (isTimescaleHovered == value)
                    return;

                isTimescaleHovered = value;
                if (AutoHide)
                {
                    if (isTimescaleHovered && destEventsHeightMod < KUI.EventsHeightModFull)
                    {
                        AnimateToEventsHeightMod(KUI.EventsHeightModFull, KUI.EventsHeightModAnimationTime);
                    }
                    else if (!isTimescaleHovered && destEventsHeightMod > KUI.EventsHeightModCompact)
                    {
                        AnimateToEventsHeightMod(KUI.EventsHeightModCompact, KUI.EventsHeightModAnimationTime);
                    }
                }
            }
        }

        #endregion

        #region UI

        private bool AutoHide { get; set; }

        /// <summary>
        /// True places the timescale at the bottom of the stage with events above it, rows stacking
        /// upward and label offsets flipped.
        /// </summary>
        private bool SmallToLarge { get; set; }

        /// <summary>
        /// True while any animation, pending rebuild or momentum is active. It is also true when
        /// over 60 seconds have passed since the last Animate call, so ProcessAnimation reports
        /// work at least once a minute while idle.
        /// </summary>
        private bool IsAnimating()
        {
            if (isScaling || isPositioning || isEventsHeightModing || isHighlightingRegion || needsAddToStage || momentumPixelsPerSecond != 0)
                return true;

            if ((DateTime.UtcNow - lastAnimateTime).TotalSeconds > 60)
                return true;

            return false;
        }

        public void RefreshVisual()
        {
            NeedsAddToStage();
        }

        /// <summary>
        /// Calls the host's raw redraw callback only on the transition from idle; while IsAnimating
        /// is true, the host already learns of work through ProcessAnimation.
        /// </summary>
        private void NeedsAddToStage()
        {
            bool wasIdle = !IsAnimating();
            needsAddToStage = true;
            if (wasIdle && NeedsRedraw_Raw != null && stage != null)
                NeedsRedraw_Raw();
        }

        public Action NeedsRedraw_Raw { get; set; }
        /// <summary>
        /// Asks the host to redraw only when idle; unlike NeedsAddToStage, it leaves the dirty flag
        /// alone.
        /// </summary>
        public void NeedsRedraw()
        {
            if (NeedsRedraw_Raw != null && stage != null && !IsAnimating())
                NeedsRedraw_Raw();
        }

        /// <summary>
        /// Clears and rebuilds the whole stage. DrawTimescale comes first because it computes
        /// timescaleStartTime, timescaleEndTime, TimescaleRect and EventsRect, which layout, event
        /// drawing and the overlays all read.
        /// </summary>
        private void AddToStage()
        {
            stage.Clear();

            DrawTimescale();
            LayoutEventReps(timescaleStartTime, timescaleEndTime, EventsRect);
            DrawEventRepsBackground(EventsRect);
            DrawEventReps(EventsRect);

            DrawHoverHighlights();
            DrawHighlightRegion();

            needsAddToStage = false;
        }

        /// <summary>
        /// Rebuilds only when something has marked the stage dirty since the last rebuild.
        /// </summary>
        public void AddToStageIfNeeded()
        {
            if (needsAddToStage)
                AddToStage();
        }

        /// <summary>
        /// When there is work, advances animations one step and returns true, telling the host to
        /// call AddToStageIfNeeded and draw.
        /// </summary>
        public bool ProcessAnimation()
        {
            if (IsAnimating())
            {
                Animate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each running animation eases from its start value toward its destination with
        /// EaseInOutQuadTransition over its duration, then snaps to the destination and stops.
        /// Every active part marks the stage dirty.
        /// </summary>
        private void Animate()
        {
            DateTime now = DateTime.UtcNow;
            double elapsedSeconds = (now - lastAnimateTime).TotalSeconds;

            if (isScaling)
            {
                if (startScaleTime + TimeSpan.FromSeconds(scaleSeconds) > now)
                {
                    scale = Easing.EaseInOutQuadTransition((now - startScaleTime).TotalSeconds, startScale, destScale - startScale, scaleSeconds);
                }
                else
                {
                    scale = destScale;
                    isScaling = false;
                }

                NeedsAddToStage();
            }

            if (isPositioning)
            {
                if (startPositionTime + TimeSpan.FromSeconds(positionSeconds) > now)
                {
                    Position = Easing.EaseInOutQuadTransition((now - startPositionTime).TotalSeconds, startPosition, destPosition - startPosition, positionSeconds);
                }
                else
                {
                    Position = destPosition;
                    isPositioning = false;
                }

                NeedsAddToStage();
            }

            if (isHighlightingRegion)
            {
                if (highlightRegionStartTime + TimeSpan.FromSeconds(highlightRegionSeconds) > now)
                {
                    highlightRegionAlpha = Easing.EaseInOutQuadTransition((now - highlightRegionStartTime).TotalSeconds, 1, -1, highlightRegionSeconds);
                }
                else
                {
                    isHighlightingRegion = false;
                }
                NeedsAddToStage();
            }

            if (isEventsHeightModing)
            {
                if (startEventsHeightModTime + TimeSpan.FromSeconds(eventsHeightModSeconds) > now)
                {
                    eventsHeightMod = Easing.EaseInOutQuadTransition((now - startEventsHeightModTime).TotalSeconds, startEventsHeightMod, destEventsHeightMod - startEventsHeightMod, eventsHeightModSeconds);
                }
                else
                {
                    eventsHeightMod = destEventsHeightMod;
                    isEventsHeightModing = false;
                }
                NeedsAddToStage();
            }

            if (momentumPixelsPerSecond != 0)
            {
                // Momentum moves Position by pixels over scale: 500 px/s at 100 px per day for
                // 0.02 s adds 0.1 days.
                Position += elapsedSeconds * momentumPixelsPerSecond / scale;

                if (pokeCount == 0)
                {
                    // Friction applies in fixed 0.05 s steps, looping to catch up after a long
                    // frame.
                    momentumSecondsUntilFrictionApplied -= elapsedSeconds;

                    while (momentumSecondsUntilFrictionApplied <= 0)
                    {
                        momentumPixelsPerSecond *= KUI.MomentumFrictionAmount;
                        momentumSecondsUntilFrictionApplied += KUI.MomentumFrictionFrequencySeconds;
                    }

                    if (Math.Abs(momentumPixelsPerSecond) < KUI.MomentumStoppingSpeed)
                        momentumPixelsPerSecond = 0;
                }
                else if (hoveredEventId != null)
                {
                    DragHoveredEvent(lastPokedPoint.X);
                }

                NeedsAddToStage();
            }

            lastAnimateTime = now;
        }

        public bool IsActive()
        {
            return true;
        }

        /// <summary>
        /// Updates hover state from a pointer event. The hovered event comes from the interaction
        /// tag that Draw attached to the line or label under the pointer.
        /// </summary>
        private void SetHoverLocation(StageInputEvent sie)
        {
            IsTimescaleHovered = TimescaleRect.Contains(sie.CurLocation);
            hoverPoint = sie.CurLocation;
            hoverDateTime = GetSnappedDateTime(GetDateTime(hoverPoint.X));
            if (sie.CurTag != null && sie.CurTag is Event)
            {
                var evt = sie.CurTag as Event;
                hoveredEventId = evt.Id;
            }
            else
            {
                hoveredEventId = null;
            }

            NeedsAddToStage();
        }

        /// <summary>
        /// Dispatches by modality. Pinch and the mouse wheel zoom around a fixed x, and pans move
        /// Position directly. Pokes run a small state machine: a press starts one, moves classify
        /// and drive a drag, and a release commits the drag or reports a click.
        /// </summary>
        public void RegisterRawInputEvent(StageInputEvent sie, bool noRecurse = false)
        {
            if (sie.Modality == Modality.Pinch)
            {
                // The pinch amount arrives in CurLocation.X; the zoom keeps the time under the
                // pinch start point fixed.
                var amt = sie.CurLocation.X;
                var mult = 1 + amt * KUI.PinchToZoomMultiplier;
                var newScale = Math.Min(Math.Max(scale * mult, 0.5), 4000);
                ChangeScale(newScale, sie.StartLocation.X);
            }
            else if (sie.Modality == Modality.Pan)
            {
                if (sie.Provenance == Provenance.Trackpad)
                {
                    var deltaX = sie.CurLocation.X;
                    // Trackpad pans move Position directly; a positive x moves the view toward
                    // earlier times.
                    Position += deltaX * KUI.PanPreciseScrollMultiplier / scale;
                    NeedsAddToStage();
                }
                else if (sie.Provenance == Provenance.Mouse)
                {
                    // The larger axis of the wheel delta decides between zooming and stepping in
                    // time.
                    bool isVerticalScroll = Math.Abs(sie.CurLocation.X) < Math.Abs(sie.CurLocation.Y);
                    if (isVerticalScroll)
                    {
                        var delta = sie.CurLocation.Y;
                        // Windows reports the opposite sign, so it is flipped to keep one meaning.
                        if (PlatformInfo.IsWindows)
                            delta = -delta;

                        double mult;
                        // A positive delta zooms out and a negative one zooms in by the same
                        // ratio: 3 gives 1/1.3, about 0.77, and -3 gives 1.3, anchored at the
                        // pointer.
                        if (delta > 0)
                            mult = 1 / (1 + delta * 0.1);
                        else
                            mult = 1 + delta * -0.1;

                        var newScale = Math.Min(Math.Max(scale * mult, 0.5), 4000);

                        ChangeScale(newScale, hoverPoint.X);
                    }
                    else
                    {
                        // Width over scale is the visible span in days. Each horizontal wheel
                        // notch animates an eighth of it, e.g. 1.25 days for 1000 px at 100 px per
                        // day, added to the destination so notches accumulate.
                        var timespanSeconds = TimescaleRect.Width / Scale;
                        var deltaX = (float)timespanSeconds;

                        if (sie.CurLocation.X < 0)
                            AnimateToPosition(DestinationPosition + deltaX / 8, 1);
                        else
                            AnimateToPosition(DestinationPosition - deltaX / 8, 1);
                    }
                }
            }
            else if (sie.Modality == Modality.Hover)
            {
                // Hover updates are ignored while a poke is held, so the drag state stays on the
                // pressed event.
                if (pokeCount <= 0)
                {
                    SetHoverLocation(sie);
                }
            }
            else if (sie.Modality == Modality.Unhover)
            {
                if (pokeCount <= 0)
                {
                    IsTimescaleHovered = false;
                    hoveredEventId = null;
                    NeedsAddToStage();
                }
            }
            else if (sie.Modality == Modality.Tap)
            {
                // Only the first tap event (zero elapsed time) is handled. It stops coasting,
                // records the tapped event as hovered and as context, and reports the snapped
                // time.
                if (sie.DeltaTimeMS == 0)
                {
                    momentumPixelsPerSecond = 0;
                    if (sie.CurTag is Event)
                    {
                        var evt = sie.CurTag as Event;
                        hoveredEventId = evt.Id;
                        ContextEventId = evt.Id;
                    }
                    else
                    {
                        hoveredEventId = null;
                    }
                    TimelineUiHelper.InspectTimeline(sie.CurLocation.X, sie.CurLocation.Y, GetSnappedDateTime(GetDateTime(sie.CurLocation.X)), null, TimescaleRect.Contains(sie.CurLocation), hoveredEventId);
                }
            }
            else if (sie.Modality == Modality.Poke)
            {
                #region Poke
                // Poke start: counts the press, refreshes hover, stops momentum, resets drag
                // classification and records the scale for vertical zoom.
                if (sie.DeltaTimeMS == 0)
                {
                    pokeCount++;
                    SetHoverLocation(sie);
                    momentumPixelsPerSecond = 0;
                    momentumNextPixelsPerSecond = 0;
                    curPokeDragType = PokeDragType.Undetermined;
                    scaleAtPokeStart = scale;

                    if (sie.CurTag is Event)
                    {
                        var evt = sie.CurTag as Event;
                        hoveredEventId = evt.Id;

                        draggedEventOriginalStartTime = evt.Start;
                        draggedEventOriginalEndTime = evt.End;

                        // All-day events snap to whole days (1440 minutes), so a drag moves them
                        // by full days; other events use MinutesPerSnap.
                        if (IsEventVisibleAndAllDay((Guid)hoveredEventId))
                            startDragTime = GetSnappedDateTime(GetDateTime(sie.StartLocation.X), 24 * 60);
                        else
                            startDragTime = GetSnappedDateTime(GetDateTime(sie.StartLocation.X));
                    }
                    else
                    {
                        hoveredEventId = null;
                    }
                }
                else if (sie.Released)
                {
                    // On release, a moved event is reported once with its original times plus the
                    // offset, and the drag state is reset. Otherwise a flick carries on as
                    // momentum, a short undragged poke reports a click, and a horizontal drag
                    // reports the time range from the hover time to the release time.
                    pokeCount--;

                    hoverDragPoint = null;

                    if (draggedEventId != null)
                    {
                        // A drag that ends where it started reports nothing.
                        if (draggedEventOffset.TotalSeconds != 0)
                            TimelineUiHelper.EventMoved((Guid)draggedEventId, draggedEventOriginalStartTime + draggedEventOffset, draggedEventOriginalEndTime + draggedEventOffset);

                        draggedEventId = null;
                        draggedEventOffset = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        if (Math.Abs(momentumNextPixelsPerSecond) > KUI.MomentumStoppingSpeed)
                            momentumPixelsPerSecond = momentumNextPixelsPerSecond;

                        if (sie.DeltaTimeMS < KUI.MaxMillisecondsForAClick && curPokeDragType == PokeDragType.Undetermined)
                        {
                            // Skipped when the previous click ended less than 500 ms earlier, so
                            // the second click of a double click is not reported.
                            if ((DateTime.UtcNow - lastClickEndTime).TotalMilliseconds >= KUI.MaxMillisecondsForADoubleClick)
                                TimelineUiHelper.PokeTimeline(sie.CurLocation.X, sie.CurLocation.Y, GetSnappedDateTime(GetDateTime(sie.CurLocation.X)), null, TimescaleRect.Contains(sie.CurLocation), hoveredEventId);

                            lastClickEndTime = DateTime.UtcNow;
                        }

                        if (curPokeDragType == PokeDragType.HorizontalDrag)
                        {
                            // The timescale check uses the poke's start location, so a range begun
                            // on the timescale is reported as such even if released elsewhere.
                            TimelineUiHelper.PokeTimeline(sie.CurLocation.X, sie.CurLocation.Y, hoverDateTime, GetSnappedDateTime(GetDateTime(sie.CurLocation.X)), TimescaleRect.Contains(sie.StartLocation), hoveredEventId);
                        }
                    }
                }
                else
                {
                    // Classifies once, after the pointer moves more than 5 px from the start, by
                    // whichever axis moved more.
                    if (curPokeDragType == PokeDragType.Undetermined)
                    {
                        var deltaX = sie.CurLocation.X - sie.StartLocation.X;
                        var deltaY = sie.CurLocation.Y - sie.StartLocation.Y;
                        if (Math.Sqrt(deltaX * deltaX + deltaY * deltaY) > KUI.MinDragDistance)
                        {
                            if (Math.Abs(deltaX) > Math.Abs(deltaY))
                                curPokeDragType = PokeDragType.HorizontalDrag;
                            else
                                curPokeDragType = PokeDragType.VerticalDrag;
                        }
                    }

                    var deltaXFromLastPoke = sie.CurLocation.X - lastPokedPoint.X;
                    var deltaYFromLastPoke = sie.CurLocation.Y - lastPokedPoint.Y;

                    if (curPokeDragType == PokeDragType.HorizontalDrag)
                    {
                        hoverDragPoint = sie.CurLocation;

                        var done = false;
                        // A horizontal drag has three meanings: moving the poked event, sweeping a
                        // time range on the timescale, or panning the view while recording flick
                        // speed.
                        if (hoveredEventId != null)
                        {
                            DragHoveredEvent(sie.CurLocation.X);
                        }
                        else if (IsTimescaleHovered)
                        {
                            NeedsAddToStage();
                        }
                        else
                        {
                            if (deltaXFromLastPoke != 0)
                            {
                                // Panning follows the pointer pixel for pixel: a 30 px move at 100
                                // px per day shifts Position by 0.3 days.
                                Position += deltaXFromLastPoke / scale;
                                NeedsAddToStage();
                            }

                            // Flick speed is the last move's pixels divided by the time since the
                            // previous poke event.
                            var pokeSeconds = (DateTime.UtcNow - lastPokeEventTime).TotalSeconds;
                            if (pokeSeconds > 0)
                            {
                                momentumNextPixelsPerSecond = deltaXFromLastPoke / pokeSeconds;
                            }

                            done = true;
                        }

                        // Event and range drags near either edge of the events band auto-scroll; a
                        // pointer 30 px past the left margin gives 120 px/s. Inside both margins,
                        // momentum is zeroed.
                        if (!done)
                        {
                            if (sie.CurLocation.X < EventsRect.Left + KS.AutoScrollMargin || sie.CurLocation.X > EventsRect.Right - KS.AutoScrollMargin)
                            {
                                float delta = 0;
                                if (sie.CurLocation.X < EventsRect.Left + KS.AutoScrollMargin)
                                    delta = sie.CurLocation.X - (EventsRect.Left + KS.AutoScrollMargin);
                                else
                                    delta = sie.CurLocation.X - (EventsRect.Right - KS.AutoScrollMargin);

                                momentumPixelsPerSecond = delta * -KUI.AutoScrollFactor;
                            momentumPixelsPerSecond = Math.Min(Math.Max(-KUI.AutoScrollMaxPPS, momentumPixelsPerSecond), KUI.AutoScrollMaxPPS);
                            }
                            else
                            {
                                momentumPixelsPerSecond = 0;
                            }
                        }
                    }
                    else if (curPokeDragType == PokeDragType.VerticalDrag)
                    {
                        if (deltaYFromLastPoke != 0)
                        {
                            // Zoom uses the total vertical travel from the poke start, anchored at
                            // the start x: 20 px up doubles the scale and 20 px down halves it.
                            double delta = sie.StartLocation.Y - sie.CurLocation.Y;
                            double multiplier;
                            if (delta > 0)
                                multiplier = 1 + delta / KUI.PixelsToDoubleScale;
                            else
                                multiplier = 1 / (1 - delta / KUI.PixelsToDoubleScale);

                            var newScale = Math.Min(Math.Max(scaleAtPokeStart * multiplier, 0.5), 4000);
                            ChangeScale(newScale, sie.StartLocation.X);
                            NeedsAddToStage();
                        }
                    }
                }

                // Updated after every poke event, including press and release, so the next move
                // measures from here.
                lastPokedPoint = sie.CurLocation;
                lastPokeEventTime = DateTime.UtcNow;
                #endregion
             }
        }

        /// <summary>
        /// Looks only at the last layout; an event that was not laid out counts as not all-day.
        /// </summary>
        private bool IsEventVisibleAndAllDay(Guid eventId)
        {
            var eventRep = orderedEventReps.SingleOrDefault(rep => rep.ev.Id == eventId);
            return (eventRep != null && eventRep.ev.IsAllDay);
        }

        /// <summary>
        /// The offset is the snapped time under x minus the snapped time at the poke start; the
        /// next layout applies it to the event.
        /// </summary>
        private void DragHoveredEvent(float x)
        {
            DateTime currentDateTime;
            if (IsEventVisibleAndAllDay((Guid)hoveredEventId))
                currentDateTime = GetSnappedDateTime(GetDateTime(x), 24 * 60);
            else
                currentDateTime = GetSnappedDateTime(GetDateTime(x));

            draggedEventOffset = currentDateTime - startDragTime;
            draggedEventId = hoveredEventId;
            NeedsAddToStage();
        }

        /// <summary>
        /// Changes scale while keeping the time under xOrigin in place. From x = c + (t + P)*s,
        /// holding t fixed gives P' = P - (s'/s - 1)(xOrigin - c)/s'. With c = 250, xOrigin = 450
        /// and scale going from 100 to 200, Position drops by 1, and the time under 450 stays 2 - P
        /// days from now (in compressed days when night compression is on).
        /// </summary>
        private void ChangeScale(double newScale, float xOrigin)
        {
            var startScale = scale;
            scale = newScale;

            var scaleMult = scale / startScale - 1;
            var xRelOrigin = xOrigin - timeXCenter;
            Position -= scaleMult * xRelOrigin / scale;
            NeedsAddToStage();
        }

        /// <summary>
        /// Call after the stage is resized; anchors timeXCenter at a quarter of the width.
        /// </summary>
        public void Relayout()
        {
            timeXCenter = (float) (stage.Width * 0.25);

            NeedsAddToStage();
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Times under x = 0 and x = stage width at the last rebuild, used for iteration bounds,
        /// event queries and IsVisible.
        /// </summary>
        private DateTime timescaleStartTime;
        private DateTime timescaleEndTime;

        #region DrawTimeScale

        /// <summary>
        /// Computes the band layout and the events rectangle from scale and eventsHeightMod. It
        /// then draws backgrounds, borders, year, month, day and hour labels and ticks, and the now
        /// line. Each label loop starts at the boundary on or before the first visible time and
        /// walks until the last visible one.
        /// </summary>
        private void DrawTimescale()
        {
            stage.FillColor = Graphics.Color.Transparent;
            stage.StrokeColor = Graphics.Color.LimeGreen;
            stage.StrokeWidth = 2f;

            timescaleStartTime = GetDateTime(0);
            timescaleEndTime = GetDateTime(stage.Width);


            // Year and month heights shrink and day and hour heights grow with scale between their
            // KS pairs; their sum is the timescale height.
            float yearHeight = (float)Easing.LinearTransition(scale - KS.YearHeightMaxScale, KS.YearHeightMax, KS.YearHeightMin - KS.YearHeightMax, KS.YearHeightMinScale - KS.YearHeightMaxScale);
            float monthHeight = (float)Easing.LinearTransition(scale - KS.MonthHeightMaxScale, KS.MonthHeightMax, KS.MonthHeightMin - KS.MonthHeightMax, KS.MonthHeightMinScale - KS.MonthHeightMaxScale);
            float dayHeight = (float)Easing.LinearTransition(scale - KS.DayHeightMinScale, KS.DayHeightMin, KS.DayHeightMax - KS.DayHeightMin, KS.DayHeightMaxScale - KS.DayHeightMinScale);
            float hourHeight = (float)Easing.LinearTransition(scale - KS.HourHeightMinScale, KS.HourHeightMin, KS.HourHeightMax - KS.HourHeightMin, KS.HourHeightMaxScale - KS.HourHeightMinScale);
            float timescaleHeight = yearHeight + monthHeight + dayHeight + hourHeight;

            float timescaleTop;
            if (SmallToLarge)
            {
                // With SmallToLarge, the timescale sits on the stage bottom and grows upward as
                // bands appear.
                timescaleTop = stage.Height - timescaleHeight - KS.HorizontalStrokeWidth;
            }
            else
            {
                timescaleTop = KS.HorizontalStrokeWidth;
            }


            // Spans from its top to the stage bottom and excludes the toolbar width on the right.
            RectangleF timescaleRect = new RectangleF(0, timescaleTop, stage.Width - this.ToolbarWidth, stage.Height - timescaleTop);
            TimescaleRect = timescaleRect;
            RectangleF yearRect = timescaleRect;
            RectangleF monthRect = timescaleRect;
            RectangleF dayRect = timescaleRect;
            RectangleF hourRect = timescaleRect;
            
            RectangleF eventsRect = new RectangleF(0, 0, stage.Width, stage.Height);

            if (SmallToLarge)
            {
                // The bottom-anchored layout stacks hour, day, month and year downward, with hours
                // nearest the events, and the events area takes everything above the hour band.
                hourRect.Height = hourHeight;
                dayRect.Y = hourRect.Bottom;
                dayRect.Height = dayHeight;
                monthRect.Y = dayRect.Bottom;
                monthRect.Height = monthHeight;
                yearRect.Y = monthRect.Bottom;
                yearRect.Height = yearHeight;

                eventsRect.Height = hourRect.Top - eventsRect.Top;
            }
            else
            {
                yearRect.Height = yearHeight;
                monthRect.Y = yearRect.Bottom;
                monthRect.Height = monthHeight;
                dayRect.Y = monthRect.Bottom;
                dayRect.Height = dayHeight;
                hourRect.Y = dayRect.Bottom;
                hourRect.Height = hourHeight;

                eventsRect.Y = hourRect.Bottom;
                eventsRect.Height = eventsRect.Bottom - hourRect.Bottom;
            }


            // Blends between one row height and the full space: 200 px available at a mod of 0.5
            // gives (200 - 12)*0.5 + 12 = 106 px, anchored to the edge nearest the timescale.
            float eventsHeight = (eventsRect.Height - KS.DefaultRowHeight) * (float)eventsHeightMod + KS.DefaultRowHeight;
            if (SmallToLarge)
            {
                eventsRect.Y = eventsRect.Bottom - eventsHeight;
                eventsRect.Height = eventsHeight;
            }
            else
            {
                eventsRect.Height = eventsHeight;
            }
            this.EventsRect = eventsRect;

            #region Borders
            // Timescale background plus its left and right edge lines.
            stage.StrokeWidth = 0;
            stage.FillColor = KC.Background;
            stage.CreateRectangle(timescaleRect).AddToLayer((int) Layer.Background);

            stage.StrokeWidth = 0.5f;
            stage.StrokeColor = KC.Edge;
            stage.FillColor = Graphics.Color.Transparent;
            stage.CreatePath(PathBuilder.Create()
                .MoveTo(timescaleRect.X, timescaleRect.Y)
                .LineTo(timescaleRect.X, timescaleRect.Bottom)
                .MoveTo(timescaleRect.Right, timescaleRect.Y)
                .LineTo(timescaleRect.Right, timescaleRect.Bottom)
                .ClosePath())
                .AddToLayer((int) Layer.Border);

            if (KS.HorizontalStrokeWidth > 0)
            {
                stage.StrokeWidth = KS.HorizontalStrokeWidth;
                stage.CreatePath(PathBuilder.Create()
                    .MoveTo(0, timescaleTop)
                    .LineTo(stage.Width, timescaleTop)
                    .ClosePath())
                    .AddToLayer((int) Layer.Line);
            }
            #endregion

            #region Texts

            DateTime dateTime;
            float x;
            string text;

            #region Year Name
            // yearNameFade runs from 0 at scale 5.8 to 1 at 10.8. The year band text uses 1 - fade
            // as its alpha, and the year suffix on month labels uses fade.
            float yearNameFade = (float)Easing.LinearTransition(scale - KS.MinScaleForYearWithMonthName, 0, 1, KS.FadeScaleYearWithMonthName);
            if (yearNameFade < 1)
            {
                dateTime = timescaleStartTime.Date;
                stage.FillColor = Graphics.Color.FromArgb((int)((1 - yearNameFade) * 255), KC.TextYear);

                // Backs up to 1 January of the first visible year, so the label of a year already
                // in progress is drawn.
                dateTime += TimeSpan.FromDays(-(dateTime.DayOfYear - 1));

                while (dateTime < timescaleEndTime)
                {
                    x = GetX(dateTime);
                    var nextYear = new DateTime(dateTime.Year, 12, 31) + TimeSpan.FromDays(1);
                    float nextx = GetX(nextYear);

                    // Clipping the span to the stage keeps the label of a partly visible year at
                    // the left edge. allowScaleToFit shrinks the font rather than trimming the
                    // digits.
                    float drawLeft = Math.Max(x + KS.TextMargin, KS.TextMargin);
                    float drawRight = Math.Min(nextx - KS.TextMargin, stage.Width - KS.TextMargin);
                    
                    if (KLF.LeftJustifyAlways)
                        DrawText(
                            dateTime.Year.ToString(),
                            drawLeft,
                            yearRect.Center().Y,
                            -1,
                            0,
                            yearRect.Height * KS.TextHeightPercent,
                            Layer.Year,
                            drawRight - drawLeft,
                            allowScaleToFit: true,
                            angle: 0);
                    else
                        DrawText(
                            dateTime.Year.ToString(),
                            (drawLeft + drawRight) / 2,
                            yearRect.Center().Y,
                            0,
                            0,
                            yearRect.Height * KS.TextHeightPercent,
                            Layer.Year,
                            drawRight - drawLeft,
                            allowScaleToFit: true,
                            angle: 0);

                    dateTime = nextYear;
                }
            }
            #endregion

            #region Month Names

            if (scale >= KS.MinScaleForShortMonthInitial)
            {
                dateTime = timescaleStartTime.Date;
                // Backs up to the first of the month containing the first visible day.
                dateTime += TimeSpan.FromDays(-(dateTime.Day - 1));
                while (dateTime < timescaleEndTime)
                {
                    x = GetX(dateTime);
                    var nextMonth = dateTime + TimeSpan.FromDays(DateTime.DaysInMonth(dateTime.Year, dateTime.Month));
                    float nextx = GetX(nextMonth);

                    stage.FillColor = KC.TextMonth;

                    float drawLeft = Math.Max(x + KS.TextMargin, timescaleRect.X + KS.TextMargin);
                    float drawRight = Math.Min(nextx - KS.TextMargin, timescaleRect.Right - KS.TextMargin);
                    float drawWidth = drawRight - drawLeft;
                    

                    // Below MinScaleForShortMonthName, only the first letter of the abbreviation
                    // is drawn.
                    if (scale < KS.MinScaleForShortMonthName)
                    {
                        text = dateTime.ToString("MMM");
                        text = text.Substring(0, 1);

                        if (KLF.LeftJustifyAlways)
                            DrawText(
                                text,
                                drawLeft,
                                monthRect.Center().Y,
                                -1,
                                0,
                                monthRect.Height * KS.TextHeightPercent,
                                Layer.MonthName);
                        else
                            DrawText(
                                text,
                                (drawLeft + drawRight) / 2,
                                monthRect.Center().Y,
                                0,
                                0,
                                monthRect.Height * KS.TextHeightPercent,
                                Layer.MonthName);

                    }
                    else
                    {
                        if (scale >= KS.MinScaleForFullMonthName)
                            text = dateTime.ToString("MMMMM");
                        else
                            text = dateTime.ToString("MMM");




                        
                        var textOutputInfo = DrawText(
                            text,
                            drawLeft,
                            monthRect.Center().Y,
                            -1,
                            0,
                            monthRect.Height * KS.TextHeightPercent,
                            Layer.MonthName,
                            drawWidth);

                        // The year suffix follows the month name only when the name was not
                        // shortened. It is drawn at the fade alpha in the width left after the
                        // name.
                        if (yearNameFade > 0 && !textOutputInfo.didTrim)
                        {
                            var otherText = string.Format(" {0}", dateTime.Year);
                            stage.FillColor = Graphics.Color.FromArgb((int)(yearNameFade * 255), KC.TextMonth);

                            DrawText(otherText,
                                drawLeft + textOutputInfo.size.Width,
                                monthRect.Center().Y,
                                -1,
                                0,
                                monthRect.Height * KS.TextHeightPercent,
                                Layer.MonthName,
                                drawWidth - textOutputInfo.size.Width);
                        }

                    }

                    dateTime = nextMonth;
                }
            }
            #endregion

            #region Days
            // Walks every day from the start of the first visible day; weekend dates get the
            // weekend text colour.
            dateTime = timescaleStartTime.Date;
            while (dateTime < timescaleEndTime)
            {
                x = GetX(dateTime);
                var nextDate = dateTime + TimeSpan.FromDays(1);
                float nextx = GetX(nextDate);

                if (dateTime.DayOfWeek == DayOfWeek.Saturday || dateTime.DayOfWeek == DayOfWeek.Sunday)
                    stage.FillColor = KC.TextWeekend;
                else
                    stage.FillColor = KC.TextWeekday;

                float drawLeft = Math.Max(x + KS.TextMargin, timescaleRect.X + KS.TextMargin);
                float drawRight = Math.Min(nextx, timescaleRect.Right - KS.TextMargin);

                // The day label format grows with scale: the day number, then "d - ddd", then
                // abbreviated and full date strings, all trimmed to the day's width.
                if (scale >= KS.MinScaleForDayNumber)
                {
                    float drawSize = dayRect.Height * KS.TextHeightPercent;
                    float drawWidth = drawRight - drawLeft;

                    if (scale >= KS.MinScaleForDayFull)
                        DrawText(dateTime.ToString("dddd, MMMM d, yyyy"), drawLeft, dayRect.Center().Y, -1, 0, drawSize, Layer.DayNumber, drawWidth);
                    else if (scale >= KS.MinScaleForDayAbrev)
                        DrawText(dateTime.ToString("ddd, MMM d, yyyy"), drawLeft, dayRect.Center().Y, -1, 0, drawSize, Layer.DayNumber, drawWidth);
                    else if (scale >= KS.MinScaleForDayShort)
                    {
                        if (KLF.LeftJustifyAlways)
                            DrawText(dateTime.ToString("d - ddd"), drawLeft, dayRect.Center().Y, -1, 0, drawSize, Layer.DayNumber, drawWidth);
                        else
                            DrawText(dateTime.ToString("d - ddd"), x + scale / 2, dayRect.Center().Y, 0, 0, drawSize, Layer.DayNumber, drawWidth);
                    }
                    else
                    {
                        if (KLF.LeftJustifyAlways)
                            DrawText(
                                dateTime.Day.ToString(),
                                drawLeft,
                                dayRect.Center().Y,
                                -1,
                                0,
                                drawSize,
                                Layer.DayNumber,
                                drawWidth);
                        else
                            DrawText(
                                dateTime.Day.ToString(),
                                x + scale / 2,
                                dayRect.Center().Y,
                                0,
                                0,
                                drawSize,
                                Layer.DayNumber,
                                drawWidth);
                    }
                }

                // A day gets a tick at day-tick scale, or when it is a Sunday at week-tick scale,
                // or always on the first of a month. Ticks below day-tick scale are half width.
                if (scale >= KS.MinScaleForDayTick || (dateTime.DayOfWeek == DayOfWeek.Sunday && scale >= KS.MinScaleForWeekTick) || dateTime.Day == 1)
                {
                    float width = dateTime.DayOfYear == 1 ? KS.StrokeYear : dateTime.Day == 1 ? KS.StrokeMonth : (dateTime.DayOfWeek == DayOfWeek.Sunday) ? KS.StrokeWeek : KS.StrokeDay;

                    if (scale < KS.MinScaleForDayTick)
                        width *= 0.5f;

                    stage.StrokeWidth = width;
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(x, dayRect.Top)
                        .LineTo(x, dayRect.Bottom)
                        .ClosePath())
                        .AddToLayer((int) Layer.DayTick);

                    // Year and month starts also get a tick through their own bands.
                    if (dateTime.DayOfYear == 1)
                    {
                        stage.StrokeWidth = KS.StrokeYear;
                        stage.CreatePath(PathBuilder.Create()
                            .MoveTo(x, yearRect.Y)
                            .LineTo(x, yearRect.Bottom)
                            .ClosePath())
                            .AddToLayer((int) Layer.DayTick);
                    }

                    if (dateTime.Day == 1)
                    {
                        stage.StrokeWidth = KS.StrokeMonth;
                        stage.CreatePath(PathBuilder.Create()
                            .MoveTo(x, monthRect.Y)
                            .LineTo(x, monthRect.Bottom)
                            .ClosePath())
                            .AddToLayer((int) Layer.DayTick);
                    }
                }

                // At day-tick scale, weekend days get a thin underline in the weekend colour
                // across their width at the top of the hour band. The stroke colour is set back to
                // Edge afterward.
                if (scale >= KS.MinScaleForDayTick)
                {
                    if (dateTime.DayOfWeek == DayOfWeek.Sunday || dateTime.DayOfWeek == DayOfWeek.Saturday)
                    {
                        stage.StrokeWidth = 0.5f;
                        stage.StrokeColor = KC.TextWeekend;
                        stage.CreatePath(PathBuilder.Create()
                            .MoveTo(x, hourRect.Top + 0.5f)
                            .LineTo(GetX(dateTime + TimeSpan.FromDays(1)), hourRect.Top + 0.5f)
                            .ClosePath())
                            .AddToLayer((int) Layer.DayTick);

                        stage.StrokeColor = KC.Edge;
                    }
                }

                dateTime += TimeSpan.FromDays(1);
                // When the day band has no height, the walk jumps ahead to the next first of the
                // month, so only first-of-month days are visited.
                if (dayRect.Height == 0)
                {
                    while (dateTime.Day != 1)
                        dateTime += TimeSpan.FromDays(1);
                }
            }
            #endregion

            #region Hours

            // Walks every hour from the start of the first visible day while the hour band has
            // height; midnight and noon ticks are four times thicker.
            if (hourRect.Height > 0)
            {
                DateTime nextHour;
                for (dateTime = timescaleStartTime.Date; dateTime < timescaleEndTime; dateTime = nextHour)
                {
                    x = GetX(dateTime);
                    nextHour = dateTime + TimeSpan.FromHours(1);
                    float nextx = GetX(nextHour);

                    float width = KS.StrokeHour;
                    if (dateTime.Hour % 12 == 0)
                        width *= 4;


                    stage.StrokeWidth = width;
                    float height = hourRect.Height;
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(x, hourRect.Top)
                        .LineTo(x, hourRect.Top + height)
                        .ClosePath())
                        .AddToLayer((int) Layer.HourTick);

                    if (scale >= KS.MinScaleForHourNumber)
                    {
                        // Night hours are drawn narrower, so their label format is chosen from
                        // 0.3*scale.
                        bool shouldCompressThisHour = KO.CompressNight && (dateTime.Hour < 6 || dateTime.Hour >= 22);

                        float drawSize = hourRect.Height * KS.TextHeightPercent;

                        float drawWidth = nextx - x;

                        
                        stage.FillColor = KC.Text;
                        
                        double drawScale = shouldCompressThisHour ? scale * 0.3 : scale;
                        float drawHeight = drawSize;
                        float margin = KS.TextMargin;
                        // Formats by effective scale: "h tt", then "ht", both lower-cased (for
                        // example "3 pm" and "3p" in an English culture). Otherwise "ht" with its
                        // last character removed, leaving the bare hour, drawn at half height
                        // below MinScaleForFullSizeHourNumber.
                        if (drawScale >= KS.MinScaleForHourNumberFull)
                        {
                            text = dateTime.ToString("h tt").ToLower();
                        }
                        else if (drawScale >= KS.MinScaleForHourNumberPlus)
                        {
                            text = dateTime.ToString("ht").ToLower();
                        }
                        else
                        {
                            if (drawScale < KS.MinScaleForFullSizeHourNumber)
                            {
                                drawHeight *= 0.5f;
                                margin *= 0.35f;
                            }

                            {
                                text = dateTime.ToString("ht");
                                text = text.Substring(0, text.Length - 1);
                            }
                        }

                        float drawLeft = Math.Max(x + margin, timescaleRect.X + margin);
                        float drawRight = Math.Min(nextx - margin, timescaleRect.Right - margin);

                        if (KLF.LeftJustifyAlways)
                            DrawText(text,
                                drawLeft,
                                hourRect.Center().Y,
                                -1,
                                0,
                                drawHeight,
                                Layer.HourNumber,
                                drawRight - drawLeft);
                        else
                            DrawText(text,
                                x + drawWidth / 2,
                                hourRect.Center().Y,
                                0,
                                0,
                                drawHeight,
                                Layer.HourNumber,
                                drawRight - drawLeft);
                    }
                }
            }
            #endregion

            #endregion

            #region Time Ticks
            // Separators under each band that has height, drawn only when HorizontalStrokeWidth is
            // positive.
            if (KS.HorizontalStrokeWidth > 0)
            {
                stage.StrokeWidth = KS.HorizontalStrokeWidth;
                if (yearRect.Height > 0)
                {
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(timescaleRect.X, yearRect.Bottom)
                        .LineTo(timescaleRect.Right, yearRect.Bottom)
                        .ClosePath())
                        .AddToLayer((int) Layer.DayTick);
                }

                if (monthRect.Height > 0)
                {
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(timescaleRect.X, monthRect.Bottom)
                        .LineTo(timescaleRect.Right, monthRect.Bottom)
                        .ClosePath())
                        .AddToLayer((int) Layer.DayTick);
                }

                if (dayRect.Height > 0)
                {
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(timescaleRect.X, dayRect.Bottom)
                        .LineTo(timescaleRect.Right, dayRect.Bottom)
                        .ClosePath())
                        .AddToLayer((int) Layer.DayTick);
                }

                if (hourRect.Height > 0)
                {
                    stage.CreatePath(PathBuilder.Create()
                        .MoveTo(timescaleRect.X, hourRect.Bottom)
                        .LineTo(timescaleRect.Right, hourRect.Bottom)
                        .ClosePath())
                        .AddToLayer((int) Layer.DayTick);
                }
            }
            #endregion

            #region Now
            // The now line runs from the top of the events band to the bottom of the timescale.
            float nowX = GetX(Now);
            stage.StrokeWidth = KS.StrokeNow;
            stage.StrokeColor = KC.Now;
            stage.CreatePath(PathBuilder.Create()
                .MoveTo(nowX, eventsRect.Y)
                .LineTo(nowX, timescaleRect.Bottom)
                .ClosePath())
                .AddToLayer((int) Layer.Now);
            #endregion
        }

        /// <summary>
        /// One font name for both measuring and drawing, so measured widths match what is drawn.
        /// </summary>
        private string FontName
        {
            get
            {
                return "Helvetica";
            }

        }

        /// <summary>
        /// A value between 1 and 1440 indicating how many minutes between date/time snaps (i.e. 1440 means snap to nearest day, 60 means nearest hour, etc)
        /// </summary>
        public int MinutesPerSnap
        {
            get
            {
                // scale / 24 is pixels per hour. Above 60 snaps to 5 minutes, above 30 to 15,
                // above 15 to 30, from 1.5 to hours, and below that to days. At 150 px per day,
                // 6.25 px per hour gives 60.
                var scaleVal = scale / 24;
                if (scaleVal > 60)
                    return 5;
                if (scaleVal > 30)
                    return 15;
                if (scaleVal > 15)
                    return 30;
                if (scaleVal >= 1.5)
                    return 60;
                return 24 * 60;
            }
        }

        private DateTime GetSnappedDateTime(DateTime dateTime)
        {
            return GetSnappedDateTime(dateTime, MinutesPerSnap);
        }

        /// <summary>
        /// Rounds minutes since midnight to the nearest multiple of minutesPerSnap. With 15, 10:07
        /// (40.47 steps) becomes 10:00 and 10:08 (40.53 steps) becomes 10:15. Math.Round rounds
        /// halves to even, so with 1440, exactly noon (0.5) goes to that day's midnight and 12:01
        /// to the next.
        /// </summary>
        private DateTime GetSnappedDateTime(DateTime dateTime, int minutesPerSnap)
        {
            var date = dateTime.Date;

            //// Snap hour...
            var timespan = dateTime - date;
            var snapped = (int)Math.Round(timespan.TotalMinutes / minutesPerSnap);

            date = date.AddMinutes(snapped * minutesPerSnap);

            return date;
        }

        #endregion

        #region DrawHighlightRegion
        /// <summary>
        /// Draws the region as two vertical lines across both areas plus a fill at a tenth of the
        /// line alpha, both fading with highlightRegionAlpha.
        /// </summary>
        private void DrawHighlightRegion()
        {
            if (!isHighlightingRegion)
                return;

            var x1 = GetX(highlightRegionStart);
            var x2 = GetX(highlightRegionEnd);


            stage.StrokeWidth = KS.HoverStroke;
            stage.StrokeColor = Graphics.Color.FromArgb((int)(highlightRegionAlpha * 255), KC.HoverLine);
            stage.FillColor = Graphics.Color.Transparent;
            var topY = Math.Min(TimescaleRect.Top, EventsRect.Top);
            var bottomY = Math.Max(TimescaleRect.Bottom, EventsRect.Bottom);

            stage.CreatePath(PathBuilder.Create()
                .MoveTo(x1, topY)
                .LineTo(x1, bottomY)
                .ClosePath())
                .AddToLayer((int) Layer.HoverLine);
            stage.CreatePath(PathBuilder.Create()
                .MoveTo(x2, topY)
                .LineTo(x2, bottomY)
                .ClosePath())
                .AddToLayer((int) Layer.HoverLine);

            stage.FillColor = Graphics.Color.FromArgb((int)(highlightRegionAlpha * 255 * 0.1), KC.HoverLine);
            stage.StrokeWidth = 0;
            stage.CreateRectangle(
                new RectangleF(x1, topY, x2 - x1, bottomY - topY))
                .AddToLayer((int)Layer.HoverBackground);
        }

        #endregion

        #region DrawHoverHighlight

        /// <summary>
        /// Draws the hover readout only while the timescale is hovered: a date label and, when
        /// snapping is finer than a day, a time label, right-aligned left of a vertical line at the
        /// snapped hover time. During a drag the line stops under the labels and bends to the drag
        /// point, where the target date, elapsed span and time are shown.
        /// </summary>
        private void DrawHoverHighlights()
        {
            if (!IsTimescaleHovered)
                return;

            // topY is the top of whichever of the two areas is higher on screen.
            var topY = Math.Min(TimescaleRect.Y, EventsRect.Y);

            var x = GetX(hoverDateTime);

            stage.FillColor = KC.HoverText;
            var dateText = DrawText(
                hoverDateTime.ToString("MMM d, yyyy"),
                x - KS.TextMargin,
                topY,
                1,
                -1,
                KS.EventTextHeight,
                Layer.HoverText);


            TextOutputInfo timeText = null;
            TextOutputInfo eventText = null;

            // Time labels appear only when snapping is finer than a day.
            if (MinutesPerSnap < 60 * 24)
            {
                timeText = DrawText(
                    hoverDateTime.ToString("hh:mm tt"),
                    x - KS.TextMargin,
                    topY + dateText.size.Height,
                    1,
                    -1,
                    KS.EventTextHeight,
                    Layer.HoverText);
            }

            float bottom = dateText.rect.Bottom;

            var rect = dateText.rect;
            rect.X -= KS.TextMargin;
            rect.Width += KS.TextMargin * 2;

            stage.StrokeWidth = 0;
            stage.FillColor = KC.HoverBackground;
            stage.CreateRectangle(rect).AddToLayer((int)Layer.HoverBackground);

            if (timeText != null)
            {
                bottom = timeText.rect.Bottom;
                var timeRect = timeText.rect;
                timeRect.X -= KS.TextMargin;
                timeRect.Width += KS.TextMargin * 2;
                stage.CreateRectangle(timeRect).AddToLayer((int)Layer.HoverBackground);
            }

            stage.StrokeWidth = KS.HoverStroke;
            stage.StrokeColor = KC.HoverLine;
            stage.FillColor = Graphics.Color.Transparent;

            // Without a drag, the line spans to the bottom of both areas; with one, it ends a text
            // height under the labels, where the elbow starts.
            if (hoverDragPoint == null)
            {
                bottom = Math.Max(TimescaleRect.Bottom, EventsRect.Bottom);
            }
            else
            {
                bottom += KS.EventTextHeight;
            }
            stage.CreatePath(PathBuilder.Create()
                .MoveTo(x, topY)
                .LineTo(x, bottom)
                .ClosePath())
                .AddToLayer((int)Layer.HoverLine);

            if (hoverDragPoint != null)
            {
                // The drag end snaps with the same rule as the hover time.
                var datetimeSnapped = GetSnappedDateTime(GetDateTime(hoverDragPoint.Value.X));
                var draggedX = GetX(datetimeSnapped);

                topY = bottom;
                bottom = Math.Max(TimescaleRect.Bottom, EventsRect.Bottom);


                stage.StrokeWidth = KS.HoverStroke;
                stage.StrokeColor = KC.HoverLine;
                // Elbow path: right along topY from the hover line to the drag x, then down to the
                // bottom.
                stage.CreatePath(PathBuilder.Create()
                    .MoveTo(x, topY)
                    .LineTo(draggedX, topY)
                    .LineTo(draggedX, bottom)
                    .MoveTo(x, topY)
                    .ClosePath())
                    .AddToLayer((int)Layer.HoverLine);

                topY += 2;

                stage.FillColor = KC.HoverText;

                dateText = null;
                // The second label set appears only when the snapped times differ. The date label
                // appears only when the day differs, and it pushes the time label down by its
                // height.
                if (datetimeSnapped != hoverDateTime)
                {
                    float dateTextheight = 0;
                    if (datetimeSnapped.Date != hoverDateTime.Date)
                    {
                        dateText = DrawText(
                            datetimeSnapped.ToString("MMM d, yyyy"),
                            draggedX - KS.TextMargin,
                            topY,
                            1,
                            -1,
                            KS.EventTextHeight,
                            Layer.HoverText);
                        dateTextheight = dateText.size.Height;
                    }

                    var timespan = datetimeSnapped - hoverDateTime;

                    // The span text uses the absolute difference, so dragging left reads the same
                    // as dragging right.
                    if (timespan.TotalSeconds < 0)
                        timespan = TimeSpan.FromSeconds(-timespan.TotalSeconds);
                    var timeTextspan = GetTimeSpanString(timespan);
                    eventText = DrawText(
                        timeTextspan,
                        draggedX + KS.TextMargin,
                        topY,
                        -1,
                        -1,
                        KS.EventTextHeight,
                        Layer.HoverText);

                    timeText = null;
                    if (MinutesPerSnap < 60 * 24)
                    {
                        timeText = DrawText(
                            datetimeSnapped.ToString("hh:mm tt"),
                            draggedX - KS.TextMargin,
                            topY + dateTextheight,
                            1,
                            -1,
                            KS.EventTextHeight,
                            Layer.HoverText);
                    }
                }

                stage.StrokeWidth = 0;
                stage.FillColor = KC.HoverBackground;
                if (dateText != null)
                {
                    rect = dateText.rect;
                    rect.X -= KS.TextMargin;
                    rect.Width += KS.TextMargin * 2;
                    stage.CreateRectangle(rect).AddToLayer((int)Layer.HoverBackground);
                }
                if (timeText != null)
                {
                    rect = timeText.rect;
                    rect.X -= KS.TextMargin;
                    rect.Width += KS.TextMargin * 2;

                    stage.CreateRectangle(rect).AddToLayer((int)Layer.HoverBackground);
                }
                if (eventText != null)
                {
                    rect = eventText.rect;
                    rect.X -= KS.TextMargin;
                    rect.Width += KS.TextMargin * 2;
                    stage.CreateRectangle(rect).AddToLayer((int)Layer.HoverBackground);
                }


            }
        }

        /// <summary>
        /// Joins the non-zero day, hour and minute parts with ", ", using the singular for a count
        /// of exactly 1 and N0 formatting for larger counts. Seconds are ignored, so spans under a
        /// minute give an empty string. 26 h 5 min gives three parts: 1 day, 2 hours, 5 minutes.
        /// </summary>
        public static string GetTimeSpanString(TimeSpan timeSpan)
        {
            var parts = new List<string>();

            if (timeSpan.Days >= 1)
            {
                if (timeSpan.Days == 1)
                    parts.Add(("1 " + Localization.GetText("Timeline.Day", 0)));
                else
                    parts.Add(((timeSpan.Days.ToString("N0")) + " " + Localization.GetText("Timeline.Days", 0)));
            }
            if (timeSpan.Hours > 0)
            {
                if (timeSpan.Hours == 1)
                    parts.Add(("1 " + Localization.GetText("Timeline.Hour", 0)));
                else
                    parts.Add(((timeSpan.Hours.ToString("N0")) + " " + Localization.GetText("Timeline.Hours", 0)));
            }
            if (timeSpan.Minutes > 0)
            {
                if (timeSpan.Minutes == 1)
                    parts.Add(("1 " + Localization.GetText("Timeline.Minute", 0)));
                else
                    parts.Add(((timeSpan.Minutes.ToString("N0")) + " " + Localization.GetText("Timeline.Minutes", 0)));
            }
            return string.Join(", ", parts);
        }

        /// <summary>
        /// All-day ends are exclusive: a span of exactly one day shows only the start date, and
        /// longer spans show the start through the end minus one day. Timed events on one calendar
        /// day format the end with ToShortString even in long mode, while events across days format
        /// both ends alike. The end's year flag is set only when includeYear is set and the years
        /// differ.
        /// </summary>
        public static string GetEventTimeString(DateTime start, DateTime end, bool isAllDay, bool includeDayOfWeek = true, bool includeYear = false, bool useShortDateString = false)
        {
            if (isAllDay)
            {
                var ts = end - start;
                if (ts.TotalDays == 1)
                    if (useShortDateString)
                        return Localization.ToShortString(start, true, includeYear, false, false);
                    else
                        return Localization.ToLongString(start, includeDayOfWeek, true, includeYear, false, false);

                var actualEnd = end - TimeSpan.FromDays(1);
                if (useShortDateString)
                    return Localization.ToShortString(start, true, includeYear, false, false)
                        + " – " + Localization.ToShortString(actualEnd, true, includeYear && start.Year != actualEnd.Year, false, false);
                else
                    return Localization.ToLongString(start, includeDayOfWeek, true, includeYear, false, false)
                        + " – " + Localization.ToLongString(actualEnd, includeDayOfWeek, true, includeYear && start.Year != actualEnd.Year, false, false);
            }

            if (start.Year == end.Year && start.DayOfYear == end.DayOfYear)
                if (useShortDateString)
                    return Localization.ToShortString(start, true, includeYear, true, false)
                        + " – " + Localization.ToShortString(end, false, false, true, false);
                else
                    return Localization.ToLongString(start, includeDayOfWeek, true, includeYear, true, false)
                        + " – " + Localization.ToShortString(end, false, false, true, false);

            if (useShortDateString)
                return Localization.ToShortString(start, true, includeYear, true, false)
                    + " – " + Localization.ToShortString(end, true, includeYear && start.Year != end.Year, true, false);
            else
                return Localization.ToLongString(start, includeDayOfWeek, true, includeYear, true, false)
                    + " – " + Localization.ToLongString(end, includeDayOfWeek, true, includeYear && start.Year != end.Year, true, false);
        }
        #endregion

        /// <summary>
        /// Measures with the timeline font; used by DrawText's trimming loop.
        /// </summary>
        private SizeF MeasureText(string text, float fontSize)
        {
            return stage.PlatformGraphics.MeasureText(text, FontName, fontSize);
        }

        private TextOutputInfo DrawTextWithinXBounds(string text, double x, double y, int xAlign, int yAlign, float fontSize, Layer layer, double maxWidth, bool allowScaleToFit = false, RectangleF? bounds = null, bool useElipsis = true, float angle = 0)
        {
            if (bounds == null)
                bounds = new RectangleF(0, 0, stage.Width, stage.Height);

            float left;
            if (xAlign == -1)
                left = (float)x;
            else if (xAlign == 0)
                left = (float)(x - maxWidth / 2);
            else
                left = (float)(x - maxWidth);

            float right = (float)(left + maxWidth);

            left = (float)Math.Max(bounds.Value.Left, left);
            right = (float)Math.Min(bounds.Value.Right, right);
            maxWidth = right - left;

            if (xAlign == -1)
                x = left;
            else if (xAlign == 0)
                x = left + maxWidth / 2;
            else
                x = right;

            return DrawText(text, x, y, xAlign, yAlign, fontSize, layer, maxWidth, allowScaleToFit, useElipsis, angle);
        }

        /// <summary>
        /// Measures the text and, if a maxWidth is given, fits it either by shrinking the font once
        /// (allowScaleToFit) or by cutting characters from the end and adding an ellipsis. Text
        /// that still does not fit is not drawn, and textOutput stays null. xAlign and yAlign pick
        /// left, centre or right and top, middle or bottom of the unrotated box relative to x and
        /// y; any other value throws.
        /// </summary>
        private TextOutputInfo DrawText(string text, double x, double y, int xAlign, int yAlign, float fontSize, Layer layer, double? maxWidth = null, bool allowScaleToFit = false, bool useElipsis = true, float angle = 0, object colliderTag = null)
        {
            var textOutputInfo = new TextOutputInfo();

            // A non-positive width draws nothing and reports the text as trimmed.
            if (maxWidth != null && maxWidth <= 0)
            {
                textOutputInfo.didTrim = true;
                return textOutputInfo;
            }

            float xOffset = 0;
            float yOffset = 0;

            string textToDraw = text;
            SizeF textSize;

            // With an ellipsis, the first cut removes two characters and adds one, and each round
            // cuts one more from the original. For "abcd" the tries are "ab…" then "a…", and the
            // loop stops when the cut reaches the text length.
            var minAmountToTrim = useElipsis ? 2 : 1;

            for (;;)
            {
                textSize = MeasureText(textToDraw, fontSize);

                if (maxWidth == null || textSize.Width <= maxWidth || minAmountToTrim >= text.Length)
                    break;

                if (allowScaleToFit)
                {
                    // The font is scaled by (maxWidth - 0.1) / width and measured once more; no
                    // trimming happens in this mode.
                    var multiple = (float)((maxWidth - 0.1f) / textSize.Width);
                    fontSize *= multiple;
                    textSize = stage.PlatformGraphics.MeasureText(textToDraw, FontName, fontSize);

                    break;
                }

                textOutputInfo.didTrim = true;

                textToDraw = text.Substring(0, text.Length - minAmountToTrim);
                textToDraw = textToDraw.TrimInvalidUnicodeCharacters();
                if (useElipsis)
                    textToDraw += "…";
                minAmountToTrim++;
            }

            // Gives up when even the shortest cut is too wide.
            if (maxWidth != null && maxWidth < textSize.Width)
                return textOutputInfo;

            switch (xAlign)
            {
                case -1:
                    xOffset = 0;
                    break;
                case 0:
                    xOffset = -textSize.Width / 2;
                    break;
                case 1:
                    xOffset = -textSize.Width;
                    break;
                default:
                    throw new Exception("xAlign must be -1, 0, or 1");
            }

            switch (yAlign)
            {
                case -1:
                    yOffset = 0;
                    break;
                case 0:
                    yOffset = -textSize.Height / 2;
                    break;
                case 1:
                    yOffset = -textSize.Height;
                    break;
                default:
                    throw new Exception("yAlign must be -1, 0, or 1");
            }

            textOutputInfo.size = textSize;
            textOutputInfo.rect = new RectangleF((float) (x + xOffset), (float) (y + yOffset), textSize.Width, textSize.Height);
            textOutputInfo.textOutput = textToDraw;
            // With a collider tag, the text gets a rotated hit rectangle carrying the tag, which
            // is how event labels become hoverable.
            if (colliderTag != null)
            {
                stage.CreateText(
                        new PointF((float)(x + xOffset), (float)(y + yOffset)),
                        FontName,
                        fontSize,
                        textToDraw,
                        angle)
                    .WithRectCollider(textOutputInfo.rect, angle)
                    .WithInteraction(colliderTag)
                    .AddToLayer((int) layer);
            }
            else
            {
                stage.CreateText(
                        new PointF((float)(x + xOffset), (float)(y + yOffset)),
                        FontName,
                        fontSize,
                        textToDraw,
                        angle)
                    .AddToLayer((int) layer);
            }

            return textOutputInfo;
        }
        #endregion

    }
}
