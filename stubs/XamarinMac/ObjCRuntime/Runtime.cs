// Stand-in for Xamarin.Mac's ObjCRuntime.Runtime: the managed object that stands for a handle (the first object made with it).
using System;
using System.Collections.Generic;
using Foundation;

namespace ObjCRuntime
{
	public static class Runtime
	{
		static readonly Dictionary<IntPtr, WeakReference<NSObject>> objects = new Dictionary<IntPtr, WeakReference<NSObject>> ();

		internal static void Register (NSObject value)
		{
			lock (objects) {
				if (!objects.TryGetValue (value.Handle, out var known) || !known.TryGetTarget (out _))
					objects [value.Handle] = new WeakReference<NSObject> (value);
			}
		}

		// A native object other than an NSObject (a CGImage ...) is made on its handle.
		public static T GetINativeObject<T> (IntPtr ptr, bool owns) where T : class
		{
			if (ptr == IntPtr.Zero)
				return null;
			return GetNSObject (ptr) as T ?? (T)Activator.CreateInstance (typeof (T), ptr);
		}

		public static NSObject GetNSObject (IntPtr ptr)
		{
			lock (objects)
				return objects.TryGetValue (ptr, out var known) && known.TryGetTarget (out var value) ? value : null;
		}
	}
}
