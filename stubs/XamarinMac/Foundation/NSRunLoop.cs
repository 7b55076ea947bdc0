// Stand-in for Xamarin.Mac's Foundation.NSRunLoop: the main run loop is a real single-thread dispatch loop (a queue of actions run on the thread that runs it).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Foundation
{
	public class NSRunLoop : NSObject
	{
		static readonly NSRunLoop main = new NSRunLoop ();
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		Thread thread;

		public static NSRunLoop Main => main;

		internal bool IsLoopThread => thread == Thread.CurrentThread;

		// Runs queued actions on the calling thread until Stop.
		internal void Run ()
		{
			thread = Thread.CurrentThread;
			foreach (var action in queue.GetConsumingEnumerable ())
				action ();
		}

		internal void Stop () => queue.CompleteAdding ();

		// Runs queued actions on the loop's thread until done() holds (a nested loop, as a modal session runs).
		internal void RunUntil (Func<bool> done)
		{
			while (!done () && !queue.IsCompleted) {
				if (queue.TryTake (out var action, 50))
					action ();
			}
		}

		public static NSRunLoop Current => main;

		// A scheduled timer runs already; adding it to a mode changes nothing here.
		public void AddTimer (NSTimer timer, NSRunLoopMode forMode) => timer.Start ();

		internal void BeginInvoke (Action action)
		{
			if (!queue.IsAddingCompleted)
				queue.Add (action);
		}

		internal void Invoke (Action action)
		{
			if (thread == null || IsLoopThread) {
				action ();
				return;
			}
			if (queue.IsAddingCompleted)
				return;
			using (var done = new ManualResetEventSlim ()) {
				Exception error = null;
				BeginInvoke (() => {
					try { action (); } catch (Exception e) { error = e; } finally { done.Set (); }
				});
				done.Wait ();
				if (error != null)
					throw error;
			}
		}
	}
}
