// Stand-in for Xamarin.Mac's ObjCRuntime.NativeHandle (no Objective-C runtime here): a handle value that converts to and from IntPtr.
using System;

namespace ObjCRuntime
{
	public readonly struct NativeHandle : IEquatable<NativeHandle>
	{
		public static readonly NativeHandle Zero = default;
		readonly IntPtr handle;

		public NativeHandle (IntPtr handle) { this.handle = handle; }

		public static implicit operator IntPtr (NativeHandle value) => value.handle;
		public static implicit operator NativeHandle (IntPtr value) => new NativeHandle (value);
		public static bool operator == (NativeHandle a, NativeHandle b) => a.handle == b.handle;
		public static bool operator != (NativeHandle a, NativeHandle b) => a.handle != b.handle;
		public bool Equals (NativeHandle other) => handle == other.handle;
		public override bool Equals (object obj) => obj is NativeHandle h && Equals (h);
		public override int GetHashCode () => handle.GetHashCode ();
	}
}
