/*
 * Timeline command that sets the visible span to one day. It is enabled only while the timeline is
 * available.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.DayView")]
    public class DayViewCommand :
        TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(1, 1);
        }
    }
}
