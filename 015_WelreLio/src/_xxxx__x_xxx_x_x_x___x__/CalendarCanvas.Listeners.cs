/*
 * The constructor wires the input handlers. A bounds change redoes the layout and redraws. A press
 * on an arrow changes monthOffset and refreshes, and a press on a day cell goes through the
 * SelectedDate setter, which redoes the layout and raises DateSelected.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using Xwt;

    public partial class CalendarCanvas : Canvas
    {
        public CalendarCanvas(DayOfWeek firstDayOfWeek)
        {
            // This goes through the property setter, so UpdateLayout runs right away on whatever
            // Bounds the widget has before any BoundsChanged.
            FirstDayOfWeek = firstDayOfWeek;

            BoundsChanged += (sender, e) =>
            {
                UpdateLayout();
                QueueDraw();
            };

            ButtonPressed += (sender, e) =>
            {
                e.Handled = true;
                var monthChanged = false;

                if (nextRect.Contains(e.Position))
                {
                    monthOffset++;
                    monthChanged = true;
                }
                else if (previousRect.Contains(e.Position))
                {
                    monthOffset--;
                    monthChanged = true;
                }
                else
                    for (var i = 0; i < dayRects.Length; i++)
                    {
                        var dayRect = dayRects[i];
                        if (dayRect.Contains(e.Position))
                        {
                            // Index i is a day count from firstShownDate, in the same order OnDraw
                            // uses to number the cells.
                            var date = firstShownDate + TimeSpan.FromDays(i);
                            // Selecting the same date again would be ignored by the setter, so the
                            // event is raised directly here and only when NotifyOnSameDate is set.
                            if (date == SelectedDate)
                            {
                                if (NotifyOnSameDate)
                                    OnDateSelected();
                            }
                            else
                                SelectedDate = date;
                            break;
                        }
                    }

                // Day clicks already refresh through the SelectedDate setter, so only an arrow
                // press needs the layout redone here.
                if (monthChanged)
                {
                    UpdateLayout();
                    QueueDraw();
                }
            };
        }
    }
}
