/*
 * Timeline command that sets the visible span to 31 days. It is enabled only while the timeline is
 * available.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.MonthView")]
    public class MonthViewCommand :
        TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(31, 1);
        }
    }
}
