/*
 * Draws a one-month calendar and works out where each part of it sits. UpdateLayout splits Bounds
 * into a header strip with a square arrow slot at each end, a row of weekday initials and a 6×7
 * day grid, then derives displayedMonth and firstShownDate from selectedDate and monthOffset.
 * OnDraw only reads those rectangles and dates, so UpdateLayout must run whenever the bounds, the
 * selection, the month offset or the first weekday change. OnDraw paints the header and arrows,
 * then the weekday initials, then each day cell, then any enabled borders. OnDateSelected passes
 * the current selection to DateSelected subscribers.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using Xwt;
    using Xwt.Drawing;

    public partial class CalendarCanvas : Canvas
    {
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // Font is the widget's own property, so it stays changed between draws. It is set to
            // bold here for the header and weekday initials and set back to normal before the day
            // numbers.
            Font = Font.WithWeight(FontWeight.Bold);

            ctx.SetColor(GuiColors._xxx______xxxx__xxxx_x_);
            // The month label uses the format string that DecodeString returns, centred in
            // headerRect, which sits between the two arrow squares.
            TitleBarLayoutHelper.__x__xx_xxx_x____xx_xx(ctx, this, headerRect, displayedMonth.ToString(DecodeString("&?4Í§÷ìåÚ", "À±ê\u000E\u0088y£òôE¼ì\u0090")), 12);

            // Control the previous buttons
            var previousArrow = previousRect.Inflate(-6f, -6f);
            // Inflate(-6,-6) pulls the square in by 6 on every side. The triangle's tip is at the
            // middle of its left edge and its base runs down the vertical centre line, so it
            // points left.
            ctx.MoveTo(previousArrow.X, previousArrow.Center.Y);
            ctx.LineTo(previousArrow.Center.X, previousArrow.Top);
            ctx.LineTo(previousArrow.Center.X, previousArrow.Bottom);
            ctx.ClosePath();
            ctx.Fill();

            //  Next button
            var nextArrow = nextRect.Inflate(-6f, -6f);
            // This is the mirror of the previous arrow: the tip is at the right edge, so it points
            // right.
            ctx.MoveTo(nextArrow.Right, nextArrow.Center.Y);
            ctx.LineTo(nextArrow.Center.X, nextArrow.Top);
            ctx.LineTo(nextArrow.Center.X, nextArrow.Bottom);
            ctx.ClosePath();
            ctx.Fill();

            // Starting from firstShownDate lines each initial up with its grid column, because
            // that date always falls on FirstDayOfWeek.
            var date = firstShownDate;
            ctx.SetColor(GuiColors._x_xxx_xx__xx___x__xxxx_);
            foreach (var dayNameRect in dayNameRects)
            {
                // "ddd" gives the culture's short day name, and only its first character is shown.
                var dayName = date.ToString("ddd").Substring(0, 1);
                TitleBarLayoutHelper.__x__xx_xxx_x____xx_xx(ctx, this, dayNameRect, dayName, 8);
                date += TimeSpan.FromDays(1);
            }

            Font = Font.WithWeight(FontWeight.Normal);
            date = firstShownDate;
            foreach (var dayRect in dayRects)
            {
                // Weekdays and weekends of the shown month each get their own colour. Days from
                // the months either side reuse the dimmed colour of the weekday initials.
                if (date.Month == displayedMonth.Month)
                {
                    if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                        ctx.SetColor(GuiColors._xxx__x_____xx__x_xxxx_x);
                    else
                        ctx.SetColor(GuiColors._xxx______xxxx__xxxx_x_);
                }
                else
                {
                    ctx.SetColor(GuiColors._x_xxx_xx__xx___x__xxxx_);
                }

                // An exact == works here because selectedDate and every grid date are midnight
                // values. The selection fill is painted under the number, and the text colour is
                // then switched so the number shows on it.
                if (date == selectedDate)
                {
                    ctx.SetColor(GuiColors.___x__x_xxxxx_xxx____xxx);
                    ctx.Rectangle(dayRect);
                    ctx.Fill();
                    ctx.SetColor(GuiColors.___xxxxx__x_xx_x_xxx___x);
                }

                TitleBarLayoutHelper.__x__xx_xxx_x____xx_xx(ctx, this, dayRect, date.Day.ToString(), 12);

                // The outline for today is stroked after the number and any selection fill, so it
                // stays visible on a selected cell.
                if (date.Date == DateTime.Now.Date)
                {
                    ctx.SetColor(GuiColors._xxxx__x__x____x__x_x__x);
                    ctx.Rectangle(dayRect);
                    ctx.Stroke();
                }

                date += TimeSpan.FromDays(1);
            }

            // Each edge is drawn on its own along Bounds with one shared colour, so any mix of
            // flags can be on.
            ctx.SetColor(GuiColors.__xxx_____x_xx___x____xx);
            if (ShowLeftBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Bottom);
                ctx.LineTo(Bounds.Left, Bounds.Top);
                ctx.Stroke();
            }

            if (ShowTopBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Top);
                ctx.LineTo(Bounds.Right, Bounds.Top);
                ctx.Stroke();
            }

            if (ShowRightBorder)
            {
                ctx.MoveTo(Bounds.Right, Bounds.Bottom);
                ctx.LineTo(Bounds.Right, Bounds.Top);
                ctx.Stroke();
            }

            if (ShowBottomBorder)
            {
                ctx.MoveTo(Bounds.Left, Bounds.Bottom);
                ctx.LineTo(Bounds.Right, Bounds.Bottom);
                ctx.Stroke();
            }
        }

        private void UpdateLayout()
        {
            var area = Bounds;
            // Layout Process of the dates

            // First we compute the month and year of the header
            // With control and next information
            var headerRatio = 0.14634146341463417;
            // headerRatio is 6/41. With a height of 205 the header is floor(30.0) = 30 tall.
            // Cutting one header height off each side leaves square slots for the arrows, so a
            // width of 200 gives a header from X 30 that is 140 wide.
            headerRect = area;
            headerRect.Height = Math.Floor(headerRect.Height * headerRatio);
            headerRect.X += headerRect.Height;
            headerRect.Width -= headerRect.Height * 2;

            // Previous
            previousRect = headerRect;
            // Next 
            nextRect = headerRect;
            // The two arrow squares sit just outside the label. In the 200-wide example, previous
            // covers X 0–30 and next covers X 170–200.
            previousRect.Width = headerRect.Height;
            previousRect.X -= headerRect.Height;
            nextRect.Width = headerRect.Height;
            nextRect.X = headerRect.Right;

            // Now the rest
            area = Bounds;
            // The grid area is whatever lies below the header, which is 175 tall starting at Y 30
            // in the example.
            area.Height -= headerRect.Height;
            area.Y += headerRect.Height;

            // Left shiftings
            var margin = (int)Math.Round(area.Height * 0.02);
            area.Height -= margin;
            area.Width -= margin * 2;
            area.X += margin;

            // 7 rows & 7 columns
            var cellHeight = Math.Floor(area.Height / 7);
            var cellWidth = Math.Floor(area.Width / 7);

            // Center them
            area.Y += Math.Floor((area.Height - cellHeight * 7) / 2);
            area.X += Math.Floor((area.Width - cellWidth * 7) / 2);

            for (var row = 0; row < 7; row++) // Rows
                for (var column = 0; column < 7; column++) // Columns
                {
                    var cell = new Rectangle();
                    cell.X = area.X + column * cellWidth;
                    cell.Y = area.Y + row * cellHeight;
                    cell.Width = cellWidth;
                    cell.Height = cellHeight;

                    // Row 0 holds the seven weekday initials. Rows 1–6 fill dayRects in reading
                    // order through index (row-1)*7+column, which gives 42 cells.
                    if (row == 0)
                        dayNameRects[column] = cell;
                    else
                        dayRects[(row - 1) * 7 + column] = cell;
                }

            displayedMonth = selectedDate;
            // Subtracting Day-1 days lands on the 1st of the selected month, for example 16 days
            // from the 17th. Moving by whole months from the 1st always gives a valid date.
            displayedMonth -= TimeSpan.FromDays(displayedMonth.Day - 1);
            displayedMonth = displayedMonth.AddMonths(monthOffset);

            firstShownDate = displayedMonth;
            // Stepping back 0–6 days reaches the first column's weekday. Even with a 6-day
            // lead-in, 31 days fit in the 42 cells.
            while (firstShownDate.DayOfWeek != FirstDayOfWeek)
                firstShownDate -= TimeSpan.FromDays(1);
        }

        private void OnDateSelected()
        {
            if (DateSelected != null)
            {
                var args = new DateSelectedEventArgs { Date = selectedDate };
                DateSelected(this, args);
            }
        }

        /// <summary>
        /// The first four key characters are summed, and each character is XORed with (sum + 7·i) %
        /// 255, so the mask changes with position. The key needs at least four characters, and
        /// running the result through again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char withKey = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (withKey + i * 7) % 255);
            return new string(chars);
        }
    }
}
