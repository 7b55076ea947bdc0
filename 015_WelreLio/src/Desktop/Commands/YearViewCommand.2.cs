/*
 * Timeline command that sets the visible span to 365 days. It is enabled only while the timeline
 * is available.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.YearView")]
    public class YearViewCommand :
        TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(365, 1);
        }
    }
}
