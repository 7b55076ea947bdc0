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
		}

		protected NSObject (NativeHandle handle)
		{
			Handle = handle == NativeHandle.Zero ? new IntPtr (Interlocked.Increment (ref lastHandle)) : handle;
		}

		public NativeHandle Handle { get; private set; }

		public void InvokeOnMainThread (Action action) => NSRunLoop.Main.Invoke (action);

		public void BeginInvokeOnMainThread (Action action) => NSRunLoop.Main.BeginInvoke (action);

		public static NSObject FromObject (object value)
		{
			switch (value) {
			case null: return null;
			case NSObject o: return o;
			case string s: return new NSString (s);
			case bool b: return new NSNumber (b);
			case int i: return new NSNumber (i);
			case long l: return new NSNumber (l);
			case double d: return new NSNumber (d);
			case float f: return new NSNumber (f);
			default: return new NSString (value.ToString ());
			}
		}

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
		public NSNotification () { }
		public NSNotification (string name, NSObject obj) { Name = name; Object = obj; }
		public string Name { get; }
		public NSObject Object { get; }
	}
}
