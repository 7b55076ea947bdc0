/*
 * Moves the timeline to the present. It records the current time, resets the scroll position, then
 * zooms to the one-day range that starts at that time.
 */
using System;
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.ScrollToNow")]
    public class ScrollToNowCommand :
        TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            // Set first, because the zoom range below is computed from CurrentDate.
            TimelineState.CurrentDate = DateTime.Now;
            Timeline.ScrollTo(0, 1);
            Timeline.ZoomToRange(TimelineState.CurrentDate,
                TimelineState.CurrentDate + TimeSpan.FromDays(1), 4);
        }
    }
}
