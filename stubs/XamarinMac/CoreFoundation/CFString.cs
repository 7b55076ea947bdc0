// Stand-in for Xamarin.Mac's CoreFoundation.CFString: a string with a handle (for the native calls the code makes).
using System;
using System.Runtime.InteropServices;

namespace CoreFoundation
{
	public class CFString : IDisposable
	{
		readonly string value;
		GCHandle handle;

		public CFString (string value)
		{
			this.value = value;
			handle = GCHandle.Alloc (value);
		}

		public IntPtr Handle => GCHandle.ToIntPtr (handle);

		public static explicit operator CFString (string value) => new CFString (value);
		public override string ToString () => value;

		public void Dispose ()
		{
			if (handle.IsAllocated)
				handle.Free ();
		}
	}
}
