/*
 * Scrolls the timeline by half a screen, subtracting half the visible span in days from Position.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.ScrollRight")]
    public class ScrollRightCommand : TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsTimelineAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            var bounds = BrainCommand.MainView.TimelinePanel.Bounds;
            // The visible span is panel width over pixels per day. For example, 700 px at 100 px
            // per day gives 7, so Position moves by 3.5.
            var time = (float) (bounds.Width / Timeline.PixelsPerDay);

            Timeline.ScrollTo(
                Timeline.Position - time / 2, 1);
        }
    }
}
