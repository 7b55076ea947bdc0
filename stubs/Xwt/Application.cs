// Stand-in for the Xwt UI toolkit (headless): the application object with a real single-thread dispatch loop.
using System;
using System.Collections.Generic;
using System.Threading;
using Xwt.Backends;

namespace Xwt
{
	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs (Exception ex)
		{
			ErrorException = ex;
		}

		public Exception ErrorException { get; }
	}

	public static class Application
	{
		static readonly object sync = new object ();
		static readonly Queue<Action> queue = new Queue<Action> ();
		static readonly List<Timer> timers = new List<Timer> ();
		static Thread uiThread;
		static SynchronizationContext guestContext;
		static int runDepth;
		static bool exitRequested;
		static Toolkit toolkit;

		public static event EventHandler<ExceptionEventArgs> UnhandledException;
		public static event EventHandler Activated;
		public static event EventHandler Deactivated;

		/// <summary>True when the caller is not on the thread that initialised (or runs) the loop.</summary>
		public static bool InvokeRequired => uiThread != null && Thread.CurrentThread != uiThread;

		public static void Initialize () => Initialize (ToolkitType.Other);

		public static void Initialize (ToolkitType type)
		{
			uiThread = Thread.CurrentThread;
			guestContext = null;
			exitRequested = false;
			toolkit = Toolkit.Load (type);
		}

		/// <summary>Initialises the toolkit inside a host application that runs its own loop (the host pumps <see cref="MainLoop"/>).</summary>
		public static void InitializeAsGuest (ToolkitType type)
		{
			Initialize (type);
			// The host owns the loop: work is posted to the host's synchronization context when it has one,
			// else the host pumps it with MainLoop (or its engine backend takes it).
			guestContext = SynchronizationContext.Current;
		}

		/// <summary>Runs the loop on the calling thread until <see cref="Exit"/> is called.</summary>
		public static void Run ()
		{
			if (toolkit == null)
				Initialize ();
			uiThread = Thread.CurrentThread;
			runDepth++;
			try {
				while (true) {
					Action next;
					lock (sync) {
						while (queue.Count == 0 && !exitRequested)
							Monitor.Wait (sync);
						if (queue.Count == 0 && exitRequested) {
							exitRequested = false;
							return;
						}
						next = queue.Dequeue ();
					}
					Execute (next);
				}
			} finally {
				runDepth--;
			}
		}

		/// <summary>Ends the innermost <see cref="Run"/> once the work queued before this call is done.</summary>
		public static void Exit ()
		{
			lock (sync) {
				exitRequested = true;
				Monitor.PulseAll (sync);
			}
			lock (timers) {
				foreach (var t in timers)
					t.Dispose ();
				timers.Clear ();
			}
		}

		/// <summary>Processes the work that is queued now, without waiting for more (for hosts that own the loop).</summary>
		public static void MainLoop ()
		{
			while (true) {
				Action next;
				lock (sync) {
					if (queue.Count == 0)
						return;
					next = queue.Dequeue ();
				}
				Execute (next);
			}
		}

		static void Execute (Action action)
		{
			try {
				action ();
			} catch (Exception ex) {
				var h = UnhandledException;
				if (h == null)
					throw;
				h (null, new ExceptionEventArgs (ex));
			}
		}

		static void Enqueue (Action action)
		{
			if (action == null)
				throw new ArgumentNullException (nameof (action));
			(toolkit?.Backend ?? Toolkit.CurrentEngine.Backend).InvokeAsync (action);
		}

		/// <summary>Queues work on this toolkit's own loop (or the guest host's context).</summary>
		internal static void EnqueueLocal (Action action)
		{
			var ctx = guestContext;
			if (ctx != null && runDepth == 0) {
				ctx.Post (_ => Execute (action), null);
				return;
			}
			lock (sync) {
				queue.Enqueue (action);
				Monitor.PulseAll (sync);
			}
		}

		/// <summary>Queues the action on the application thread.</summary>
		public static void Invoke (Action action) => Enqueue (action);

		/// <summary>Queues the action on the application thread (it always runs later, whatever the flag).</summary>
		public static void Invoke (Action action, bool async) => Enqueue (action);

		/// <summary>Runs the action now when on the application thread (unless <paramref name="async"/>), else queues it there.</summary>
		public static void ExecuteOnApplicationThread (Action action, bool async = false)
		{
			if (!InvokeRequired && !async && action != null)
				action ();
			else
				Enqueue (action);
		}

		/// <summary>Calls the callback on the application thread after the delay, again after each delay while it returns true.</summary>
		public static IDisposable TimeoutInvoke (int milliseconds, Func<bool> action) => TimeoutInvoke (TimeSpan.FromMilliseconds (milliseconds), action);

		public static IDisposable TimeoutInvoke (TimeSpan timeSpan, Func<bool> action)
		{
			if (action == null)
				throw new ArgumentNullException (nameof (action));
			var handle = new TimeoutHandle ();
			Timer timer = null;
			timer = new Timer (_ => {
				if (handle.Cancelled)
					return;
				Enqueue (() => {
					if (handle.Cancelled)
						return;
					if (action ())
						timer.Change (timeSpan, Timeout.InfiniteTimeSpan);
					else
						handle.Dispose ();
				});
			}, null, Timeout.Infinite, Timeout.Infinite);
			handle.Timer = timer;
			lock (timers)
				timers.Add (timer);
			timer.Change (timeSpan, Timeout.InfiniteTimeSpan);
			return handle;
		}

		sealed class TimeoutHandle : IDisposable
		{
			public Timer Timer;
			public volatile bool Cancelled;

			public void Dispose ()
			{
				Cancelled = true;
				if (Timer == null)
					return;
				lock (timers)
					timers.Remove (Timer);
				Timer.Dispose ();
			}
		}

		public static void Dispose ()
		{
			Exit ();
		}
	}
}
