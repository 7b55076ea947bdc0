/*
 * Draws a month calendar with a header of year-month text between previous and next arrows, a row
 * of one-letter day names and a six-week grid of 42 days, and turns clicks into month paging or
 * date selection. RecalculateLayout turns Bounds into the header, button and cell rectangles and
 * works out displayedMonth and gridStart. OnDraw and the click handler both read those fields, so
 * every change to the date, the month offset, the first weekday or the bounds reruns it and then
 * queues a redraw. Choosing a different date through SelectedDate resets paging and raises
 * DateSelected, except on the first assignment.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class CalendarCanvas: Canvas
    {
        private DayOfWeek firstDayOfWeek = DayOfWeek.Sunday;
        public DayOfWeek FirstDayOfWeek
        {
            get => firstDayOfWeek;
            set
            {
                firstDayOfWeek = value;
                RecalculateLayout();
                QueueDraw();
            }
        }
        /// <summary>
        /// Number of months paged away from the selected date's month by the arrows.
        /// RecalculateLayout adds it to the first of that month, and it is reset to 0 whenever a
        /// new date is selected, so the view jumps back to the selection.
        /// </summary>
        private int monthOffset = 0;

        /// <summary>
        /// Stays false until the first SelectedDate assignment, which lets that first value through
        /// even if it equals the default and keeps it from raising DateSelected.
        /// </summary>
        private bool dateInitialized = false;

        /// <summary>
        /// When true, clicking the already selected day raises DateSelected again; otherwise such a
        /// click does nothing.
        /// </summary>
        public bool NotifyOnReselect { get; set; }
        public bool DrawLeftBorder { get; set; }
        public bool DrawTopBorder { get; set; }
        public bool DrawRightBorder { get; set; }
        public bool DrawBottomBorder { get; set; }

        public DateTime SelectedDate
        {
            get => selectedDate;
            set
            {
                // Only the date part is stored and compared, so after initialization setting the
                // same day with a different time changes nothing.
                if (!dateInitialized || selectedDate != value.Date)
                {
                    selectedDate = value.Date;
                    monthOffset = 0;
                    RecalculateLayout();
                    QueueDraw();
                    if (dateInitialized)
                        RaiseDateSelected();
                    dateInitialized = true;
                }
            }
        }
        private DateTime selectedDate=DateTime.Now.Date;

        /// <summary>
        /// Row 0 of the 7x7 layout fills these day-name cells; rows 1 to 6 fill the 42 day cells,
        /// where index i shows gridStart plus i days.
        /// </summary>
        private Rectangle[] dayNameRects = new Rectangle[7];
        private Rectangle[] dayRects = new Rectangle[42];
        public EventHandler<DateSelectedEventArgs> DateSelected;
        Rectangle headerRect = Rectangle.Zero, previousButtonRect = Rectangle.Zero, nextButtonRect = Rectangle.Zero;
        /// <summary>
        /// First day of the month on screen, after monthOffset is applied.
        /// </summary>
        private DateTime displayedMonth;
        /// <summary>
        /// Date in the top-left day cell: the last FirstDayOfWeek on or before displayedMonth.
        /// </summary>
        private DateTime gridStart;
        public class DateSelectedEventArgs : EventArgs
        {
            public DateTime Date { get; set; }
        }
        public CalendarCanvas(DayOfWeek firstDayOfWeek)
        {
            // Going through the property runs RecalculateLayout at once, so displayedMonth and
            // gridStart hold values before the first BoundsChanged.
            FirstDayOfWeek = firstDayOfWeek;
            BoundsChanged += (sender, e) =>
            {
                RecalculateLayout();
                QueueDraw();
            };
            // The arrow rectangles are tested before the day cells; a click outside all of them is
            // only marked handled.
            this.ButtonPressed += (sender, e) => {
                e.Handled = true;
                bool monthChanged = false;
                if (nextButtonRect.Contains(e.Position))
                {
                    monthOffset += 1;
                    monthChanged = true;
                }
                else if (previousButtonRect.Contains(e.Position))
                {
                    monthOffset -= 1;
                    monthChanged = true;
                }
                else
                {
                    for (int i = 0; i < dayRects.Length; i += 1)
                    {
                        if (dayRects[i].Contains(e.Position))
                        {
                            // Example: with gridStart on 28 Apr, a click in cell 9 gives 7 May.
                            // Clicking a day from a neighbouring month selects it, which resets
                            // monthOffset and moves the view to that month.
                            DateTime clickedDate = gridStart + TimeSpan.FromDays(i);
                            if (clickedDate == SelectedDate)
                            {
                                if (NotifyOnReselect)
                                    RaiseDateSelected();
                            }
                            else
                                SelectedDate = clickedDate;
                            break;
                        }
                    }
                }
                // Paging does not go through SelectedDate, so the layout is recomputed here to
                // move gridStart to the new month.
                if (monthChanged)
                {
                    RecalculateLayout();
                    QueueDraw();
                }
            };
        }
        /// <summary>
        /// Example with Bounds 300x200: header height floor(200*0.1463...) = 29, header 29..271,
        /// previous button 0..29, next button 271..300. The remaining 171 rows get margin
        /// round(3.42) = 3, leaving 168x294, so cells are 24 high and 42 wide with no centring
        /// shift.
        /// </summary>
        void RecalculateLayout()
        {
            Rectangle area = Bounds;
            double headerRatio = 0.14634146341463417d;
            headerRect = area;
            headerRect.Height = Math.Floor(headerRect.Height * headerRatio);
            // The header loses one square of its own height on each side; those squares become the
            // arrow buttons.
            headerRect.X += headerRect.Height;
            headerRect.Width -= headerRect.Height * 2;
            previousButtonRect = headerRect;
            nextButtonRect = headerRect;
            previousButtonRect.Width = headerRect.Height;
            previousButtonRect.X -= headerRect.Height;
            nextButtonRect.Width = headerRect.Height;
            nextButtonRect.X = headerRect.Right;
            area = Bounds;
            area.Height -= headerRect.Height;
            area.Y += headerRect.Height;
            int margin = (int)Math.Round(area.Height * 0.02);
            area.Height -= margin;
            area.Width -= margin * 2;
            area.X += margin;
            // Cells are whole pixels; the two lines below split the flooring leftover evenly
            // before the grid.
            double cellHeight = Math.Floor(area.Height / 7);
            double cellWidth = Math.Floor(area.Width / 7);
            area.Y += Math.Floor((area.Height - cellHeight * 7) / 2);
            area.X += Math.Floor((area.Width - cellWidth * 7) / 2);
            for (int row = 0; row < 7; row += 1)
            {
                for (int col = 0; col < 7; col += 1)
                {
                    Rectangle cell = new Rectangle()
                    {
                        X = area.X + col * cellWidth,
                        Y = area.Y + row * cellHeight,
                        Width = cellWidth,
                        Height = cellHeight,
                    };
                    if (row == 0)
                        dayNameRects[col] = cell;
                    else
                        dayRects[(row - 1) * 7 + col] = cell;
                }
            }
            // Subtracting Day-1 days gives the first of the selected month, e.g. 17 May becomes 1
            // May, and AddMonths then pages from day 1, so no day has to be clamped.
            displayedMonth = selectedDate;
            displayedMonth -= TimeSpan.FromDays(displayedMonth.Day - 1);
            displayedMonth = displayedMonth.AddMonths(monthOffset);
            gridStart = displayedMonth;
            // Walks back at most six days: if 1 May is a Wednesday and weeks start on Sunday,
            // gridStart is 28 Apr; if the first already matches, it is used as is.
            while (gridStart.DayOfWeek != FirstDayOfWeek)
                gridStart -= TimeSpan.FromDays(1);
        }
        /// <summary>
        /// Uses only the rectangles and dates set by RecalculateLayout; nothing is measured here.
        /// </summary>
        protected override void OnDraw(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
        {
            // The header and day names are drawn bold and the day numbers normal; the weight is
            // set on the widget Font on every draw.
            Font = Font.WithWeight(FontWeight.Bold);
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._xx_x_x__xxx__x_xxxx);
            __x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, this, headerRect, displayedMonth.ToString("yyyy-MM"), 12);
            // Each arrow is a filled triangle inside its button shrunk by 6 on every side, with
            // the tip at mid-height on the outer edge: left for previous, right for next.
            Rectangle arrowRect = previousButtonRect.Inflate(-6, -6);
            ctx.MoveTo(arrowRect.X, arrowRect.Center.Y);
            ctx.LineTo(arrowRect.Center.X, arrowRect.Top);
            ctx.LineTo(arrowRect.Center.X, arrowRect.Bottom);
            ctx.ClosePath();
            ctx.Fill();
            arrowRect = nextButtonRect.Inflate(-6, -6);
            ctx.MoveTo(arrowRect.Right, arrowRect.Center.Y);
            ctx.LineTo(arrowRect.Center.X, arrowRect.Top);
            ctx.LineTo(arrowRect.Center.X, arrowRect.Bottom);
            ctx.ClosePath();
            ctx.Fill();
            DateTime date = gridStart;
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.___xx___x__xx__x__x____);
            // Labels start from gridStart, so the day names line up with the columns for any
            // FirstDayOfWeek; only the first character of each formatted name is drawn.
            foreach (Rectangle cell in dayNameRects)
            {
                string dayName = date.ToString(DecodeString("5<;", "ÈAÜj\u0088\u009A~/")).Substring(0, 1);
                __x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, this, cell, dayName, 8);
                date += TimeSpan.FromDays(1);
            }
            Font = Font.WithWeight(FontWeight.Normal);
            date = gridStart;
            foreach (Rectangle cell in dayRects)
            {
                // Days of the displayed month use one colour for Saturday and Sunday and another
                // for weekdays; days from neighbouring months use a third.
                if (date.Month == displayedMonth.Month)
                {
                    if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                        ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.___xx_x___x______x__x_x_);
                    else
                        ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._xx_x_x__xxx__x_xxxx);
                }
                else
                    ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.___xx___x__xx__x__x____);
                // The selected day gets a filled background and a text colour set over it,
                // replacing the colour chosen above.
                if(date ==selectedDate)
                {
                    ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__x__xx___x__xxx__x__x_);
                    ctx.Rectangle(cell);
                    ctx.Fill();
                    ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx__x___xx__x___x_x_);
                }
                __x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, this, cell, date.Day.ToString(), 12);
                // Today is outlined after its number is drawn, whether or not it is selected or in
                // the displayed month.
                if (date.Date == DateTime.Now.Date)
                {
                    ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._x__xxxx__xx_xx_x_xxx_x_);
                    ctx.Rectangle(cell);
                    ctx.Stroke();
                }
                date += TimeSpan.FromDays(1);
            }
            // Each border follows the matching edge of Bounds and is drawn only when its flag is
            // set.
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx);
            if (DrawLeftBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Bottom);
                ctx.LineTo(Bounds.Left, Bounds.Top);
                ctx.Stroke();
            }
            if (DrawTopBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Top);
                ctx.LineTo(Bounds.Right, Bounds.Top);
                ctx.Stroke();
            }
            if (DrawRightBorder)
            {
                ctx.MoveTo(Bounds.Right, Bounds.Bottom);
                ctx.LineTo(Bounds.Right, Bounds.Top);
                ctx.Stroke();
            }
            if (DrawBottomBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Bottom);
                ctx.LineTo(Bounds.Right, Bounds.Bottom);
                ctx.Stroke();
            }
        }
        /// <summary>
        /// Passes the stored selectedDate; nothing happens when no handler is attached.
        /// </summary>
        void RaiseDateSelected()
        {
            if (DateSelected!= null)
            {
                var args = new DateSelectedEventArgs
                {
                    Date = selectedDate
                };
                DateSelected(this, args);
            }
        }
        
        /// <summary>
        /// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
        /// four characters cut to a char, so the key needs at least four characters. Running it
        /// again with the same key gives back the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
