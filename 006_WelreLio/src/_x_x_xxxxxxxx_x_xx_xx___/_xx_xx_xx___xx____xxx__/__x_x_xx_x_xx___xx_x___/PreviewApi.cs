/*
 * Wraps a .NET stream in the COM IStream interface so native code can read from it, and declares
 * two sequential-layout structs for interop. Only Read and Seek reach the wrapped stream. Every
 * other IStream member throws NotImplementedException, so native callers may use only those two.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using WelreLio._xxx______xxxxx_xx__xxx_;

using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__.__x_x_xx_x_xx___xx_x___
{
	/// <summary>
	/// Fields follow declaration order: two pointers, an int, then two more pointers. The native
	/// side must use this same order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ___x_xxx___xxxx_x_x___
	{
		public IntPtr _xxxx_x__xxx____x_x__x { get; set; }
		public IntPtr __x_x_xxxx_xxx_xx____x_ { get; set; }
		public int ___xx__x____x_x__x_x { get; set; }
		public IntPtr ___xx__xxxxx__x___x_____ { get; set; }
		public IntPtr _x_xxx_x__x_x_xxxx____xx { get; set; }
	}

	public class _x_x_xxxxxx_x_x_xxx__ : IStream
	{
		/// <summary>
		/// Nothing here disposes the stream, and its position is shared with anyone else holding
		/// it.
		/// </summary>
		private readonly System.IO.Stream stream;

		public _x_x_xxxxxx_x_x_xxx__(System.IO.Stream source) { stream = source; }

		[UmbraPreserve]
		public void Clone(out IStream clone) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void Commit(int commitFlags) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void CopyTo(IStream target, long byteCount, IntPtr bytesReadPointer, IntPtr bytesWrittenPointer) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void LockRegion(long offset, long byteCount, int lockType) { throw new NotImplementedException(); }

		/// <summary>
		/// The buffer is always filled from offset 0. The count actually read, which is 0 at end of
		/// stream, is written as a 32-bit value, but only when the pointer is non-null.
		/// </summary>
		[UmbraPreserve]
		public void Read(byte[] buffer, int byteCount, IntPtr bytesReadPointer)
		{
			var bytesRead = stream.Read(buffer, 0, byteCount);
			if (bytesReadPointer != IntPtr.Zero) Marshal.WriteInt32(bytesReadPointer, bytesRead);
		}

		[UmbraPreserve]
		public void Revert() { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void Seek(long offset, int origin, IntPtr newPositionPointer)
		{
			// The cast holds because the COM seek origins 0, 1 and 2 (set, current, end) have the
			// same values as SeekOrigin.Begin, Current and End. The new position is written as 64
			// bits when the pointer is non-null.
			var newPosition = stream.Seek(offset, (System.IO.SeekOrigin) origin);
			if (newPositionPointer != IntPtr.Zero) Marshal.WriteInt64(newPositionPointer, newPosition);
		}

		[UmbraPreserve]
		public void SetSize(long newSize) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void Stat(out STATSTG statistics, int statFlags) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void UnlockRegion(long offset, long byteCount, int lockType) { throw new NotImplementedException(); }

		[UmbraPreserve]
		public void Write(byte[] buffer, int byteCount, IntPtr bytesWrittenPointer) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// Four ints in the order left, top, right, bottom, as the constructor parameters name them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _xxxx_x__xxx__xxxxxx__xx
	{
		public int __x_xx_x___xx_x__xx_x__ { get; set; }
		public int _x___x__xxx___xx_x_xx_x_ { get; set; }
		public int _xx__xx________xx__xxxx { get; set; }
		public int _xxxx_xx_xx____x__x_x_x { get; set; }

		/// <summary>
		/// Assigning this = default sets every backing field first. A struct constructor needs that
		/// before it may call the property setters.
		/// </summary>
		public _xxxx_x__xxx__xxxxxx__xx(int left, int top, int right, int bottom) { this = default; __x_xx_x___xx_x__xx_x__ = left; _x___x__xxx___xx_x_xx_x_ = top; _xx__xx________xx__xxxx = right; _xxxx_xx_xx____x__x_x_x = bottom; }
	}
}
