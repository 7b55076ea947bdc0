/*
 * Sets the timeline's visible range to 365.0, with 1.0 as the second argument. It is enabled only
 * when a timeline exists.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("Timeline.YearView")]
	public class YearViewCommand : TimelineCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return HasTimeline;
		}

		protected override void OnExecute(CommandContext context)
		{
			Timeline.SetVisibleRange(365.0, 1.0);
		}
	}
}
