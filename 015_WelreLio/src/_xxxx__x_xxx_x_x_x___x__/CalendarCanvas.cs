/*
 * Holds the calendar's state and public settings. Assigning SelectedDate keeps only the date part,
 * goes back to that date's month, redoes the layout and raises DateSelected, except on the first
 * assignment.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using Xwt;
    using Xwt.Drawing;

    public partial class CalendarCanvas : Canvas
    {
        public class DateSelectedEventArgs : EventArgs
        {
            public DateTime Date { get; set; }
        }

        private DayOfWeek firstDayOfWeek;
        /// <summary>
        /// The selection starts as today at midnight, and every later value is also stored without
        /// its time part.
        /// </summary>
        private DateTime selectedDate = DateTime.Now.Date;
        /// <summary>
        /// This is the number of months the view has moved from the selected date's month. The
        /// arrows change it, and a new selection resets it to 0.
        /// </summary>
        private int monthOffset;
        /// <summary>
        /// Until this is set, the first assignment to SelectedDate always applies, even when it
        /// equals the default, and raises no event.
        /// </summary>
        private bool dateInitialized;
        private Rectangle[] dayNameRects = new Rectangle[7];
        /// <summary>
        /// Six weeks of seven days, filled row by row.
        /// </summary>
        private Rectangle[] dayRects = new Rectangle[7 * 6];

        public EventHandler<DateSelectedEventArgs> DateSelected;

        private Rectangle headerRect;

        private Rectangle previousRect;

        private Rectangle nextRect;

        private DateTime displayedMonth;

        private DateTime firstShownDate;

        public DayOfWeek FirstDayOfWeek
        {
            get => firstDayOfWeek;
            set
            {
                firstDayOfWeek = value;
                UpdateLayout();
                QueueDraw();
            }
        }

        public bool NotifyOnSameDate { get; set; }

        public bool ShowLeftBorder { get; set; }

        public bool ShowTopBorder { get; set; }

        public bool ShowRightBorder { get; set; }

        public bool ShowBottomBorder { get; set; }

        public DateTime SelectedDate
        {
            get => selectedDate; set
            {
                // The value is compared by date only, so another time on the same day changes
                // nothing.
                if (!dateInitialized || selectedDate != value.Date)
                {
                    selectedDate = value.Date;
                    monthOffset = 0;

                    UpdateLayout();
                    QueueDraw();

                    // The event is held back for the first assignment and raised for every real
                    // change after it.
                    if (dateInitialized)
                        OnDateSelected();

                    dateInitialized = true;
                }
            }
        }
    }
}
