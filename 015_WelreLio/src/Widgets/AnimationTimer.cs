// Gap: the application's animation clock (Widgets/BusySpinner.cs, Controls/Spinner.cs: DesktopApp.AnimationTimer.Subscribe
// and Unsubscribe their redraw handler); declared nowhere. It ticks every subscriber on the UI loop while any is subscribed.
using System;
using Xwt;

namespace WelreLio.Widgets
{
	public class AnimationTimer
	{
		public const int IntervalMilliseconds = 50;

		private event EventHandler Tick;

		private IDisposable running;

		public void Subscribe(EventHandler handler)
		{
			Tick += handler;
			if (running == null)
			{
				running = Application.TimeoutInvoke(IntervalMilliseconds, OnTimeout);
			}
		}

		public void Unsubscribe(EventHandler handler)
		{
			Tick -= handler;
		}

		private bool OnTimeout()
		{
			EventHandler tick = Tick;
			if (tick == null)
			{
				running = null;
				return false;
			}
			tick(this, EventArgs.Empty);
			return true;
		}
	}
}
