/*
 * Timeline navigation actions, each enabled only while a brain is open and its window shows the
 * timeline. Scroll-to-now resets the current date and zooms to the following day. The two scroll
 * actions move the model position by half the visible span, and the view actions zoom to fixed day
 * counts.
 */
using System;

namespace WelreLio.Desktop.Actions
{
    [Action("Timeline.ScrollToNow")]
    public class ScrollToNowAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            // CurrentDate is set first because the zoom range below is read back from it: the
            // range runs from now to the same time tomorrow.
            ViewState.CurrentDate = DateTime.Now;
            Model.ScrollTo(0, 1);
            Model.ZoomToRange(ViewState.CurrentDate,
            ViewState.CurrentDate.AddDays(1), 4);
        }
    }

    [Action("Timeline.ScrollLeft")]
    public class ScrollLeftAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            // The visible span in model units is the timeline width divided by the scale. A width
            // of 800 at scale 4 gives 200, so one click moves the position by 100.
            var visibleSpan = (float)(BrainAction.ActiveWindow
            .Timeline.Bounds.Width / Model.Scale);
            Model.ScrollTo(Model.Position + visibleSpan / 2, 1);
        }
    }

    [Action("Timeline.ScrollRight")]
    public class ScrollRightAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            var visibleSpan = (float)(BrainAction.ActiveWindow
            .Timeline.Bounds.Width / Model.Scale);
            // Mirrors the left action, moving the position the other way by the same half span.
            Model.ScrollTo(Model.Position - visibleSpan / 2, 1);
        }
    }

    [Action("Timeline.DayView")]
    public class DayViewAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            Model.ZoomToDays(1, 1);
        }
    }

    [Action("Timeline.WeekView")]
    public class WeekViewAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            Model.ZoomToDays(7, 1);
        }
    }

    [Action("Timeline.MonthView")]
    public class MonthViewAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            // The month view uses a fixed 31 days and the year view 365, whatever the actual month
            // length or leap year.
            Model.ZoomToDays(31, 1);
        }
    }

    [Action("Timeline.YearView")]
    public class YearViewAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(ActionContext context)
        {
            Model.ZoomToDays(365, 1);
        }
    }
}
