// Stand-in for Xamarin.Mac's Foundation.NSObject: the managed base of every host object; main-thread calls go to NSRunLoop.Main.
using System;
using System.Threading;
using ObjCRuntime;

namespace Foundation
{
	public class NSObject : IDisposable
	{
		static long lastHandle;

		public NSObject ()
		{
			Handle = new IntPtr (Interlocked.Increment (ref lastHandle));
			Runtime.Register (this);
		}

		protected NSObject (NativeHandle handle)
		{
			Handle = handle == NativeHandle.Zero ? new IntPtr (Interlocked.Increment (ref lastHandle)) : handle;
			Runtime.Register (this);
		}

		public NativeHandle Handle { get; private set; }

		public void InvokeOnMainThread (Action action) => NSRunLoop.Main.Invoke (action);

		public void BeginInvokeOnMainThread (Action action) => NSRunLoop.Main.BeginInvoke (action);

		// Runs the action on the main loop after the delay (in seconds).
		public void Invoke (Action action, double delay) => NSTimer.CreateScheduledTimer (delay, false, _ => action ());

		// Key-value coding: values set by key are kept on the object (collections override it with their entries).
		System.Collections.Generic.Dictionary<string, NSObject> keyedValues;

		public virtual void SetValueForKey (NSObject value, NSString key) =>
			(keyedValues ??= new System.Collections.Generic.Dictionary<string, NSObject> ()) [key.ToString ()] = value;

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
		}
	}

	public class NSCoder : NSObject
	{
	}

	public class NSNotification : NSObject
	{
		public NSNotification (string name, NSObject obj) { Name = name; Object = obj; }
		public string Name { get; }
		public NSObject Object { get; }
	}
}
