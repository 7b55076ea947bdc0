// Stand-in for Xamarin.Mac's Foundation.NSTimer: a real timer whose firings run on the main loop (NSRunLoop.Main).
using System;
using System.Threading;

namespace Foundation
{
	public enum NSRunLoopMode
	{
		Default,
		Common,
		ConnectionReply,
		ModalPanel,
	}

	public class NSTimer : NSObject
	{
		readonly Action<NSTimer> callback;
		readonly TimeSpan interval;
		readonly bool repeats;
		Timer timer;

		NSTimer (double seconds, bool repeats, Action<NSTimer> callback)
		{
			interval = TimeSpan.FromSeconds (Math.Max (seconds, 0.0001));
			this.repeats = repeats;
			this.callback = callback;
		}

		// the leeway the system may take in firing the timer (seconds); kept, the timer fires on its interval
		public double Tolerance { get; set; }

		public static NSTimer CreateRepeatingScheduledTimer (double seconds, Action<NSTimer> block) => Schedule (new NSTimer (seconds, true, block));

		public static NSTimer CreateScheduledTimer (double seconds, bool repeats, Action<NSTimer> block) => Schedule (new NSTimer (seconds, repeats, block));

		static NSTimer Schedule (NSTimer t)
		{
			t.Start ();
			return t;
		}

		internal void Start ()
		{
			lock (this) {
				if (timer == null)
					timer = new Timer (_ => NSRunLoop.Main.BeginInvoke (Fire), null, interval, repeats ? interval : Timeout.InfiniteTimeSpan);
			}
		}

		void Fire ()
		{
			if (timer == null)
				return;
			if (!repeats)
				Invalidate ();
			callback?.Invoke (this);
		}

		public void Invalidate ()
		{
			lock (this) {
				timer?.Dispose ();
				timer = null;
			}
		}

		protected override void Dispose (bool disposing)
		{
			Invalidate ();
			base.Dispose (disposing);
		}
	}
}
