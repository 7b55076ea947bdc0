/*
 * Timeline command that sets the visible span to seven days. It is enabled only while the timeline
 * is available.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.WeekView")]
    public class WeekViewCommand :
        TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            Timeline.SetVisibleDays(7, 1);
        }
    }
}
