/*
 * Exposes a .NET stream through the COM IStream interface so a preview handler can read file
 * content. Only Read and Seek forward to the wrapped stream; every other member throws
 * NotImplementedException, so the adapter supports reading and positioning only. The adapter never
 * disposes the stream; PreviewHandlerHost holds it and closes it in Unload.
 */
namespace WelreLio.WinDesktop.Preview
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using WelreLio.Common;

    public class ComStreamAdapter : IStream
    {
        private System.IO.Stream _stream;

        public ComStreamAdapter(System.IO.Stream stream)
        {
            this._stream = stream;
        }

        [UmbraPreserve]
        public void Clone(out IStream clone)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void Commit(int commitFlags)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void CopyTo(IStream target, long count, IntPtr bytesRead, IntPtr bytesWritten)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void LockRegion(long offset, long count, int lockType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The buffer is always filled from index 0. The number of bytes actually read can be less
        /// than count, and is 0 at end of stream; it is written through bytesRead only when the
        /// caller passes a non-null pointer.
        /// </summary>
        [UmbraPreserve]
        public void Read(byte[] buffer, int count, IntPtr bytesRead)
        {
            int value = this._stream.Read(buffer, 0, count);
            if (bytesRead != IntPtr.Zero)
            {
                Marshal.WriteInt32(bytesRead, value);
            }
        }

        [UmbraPreserve]
        public void Revert()
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void Seek(long offset, int origin, IntPtr newPosition)
        {
            // The COM origin values 0, 1 and 2 (set, current, end) line up with SeekOrigin.Begin,
            // Current and End, so a plain cast is enough.
            long value = this._stream.Seek(offset, (SeekOrigin)origin);
            if (newPosition != IntPtr.Zero)
            {
                // The resulting absolute position is returned as a 64-bit value when a pointer is
                // supplied.
                Marshal.WriteInt64(newPosition, value);
            }
        }

        [UmbraPreserve]
        public void SetSize(long newSize)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG statistics, int statFlags)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void UnlockRegion(long offset, long count, int lockType)
        {
            throw new NotImplementedException();
        }

        [UmbraPreserve]
        public void Write(byte[] buffer, int count, IntPtr bytesWritten)
        {
            throw new NotImplementedException();
        }
    }
}
