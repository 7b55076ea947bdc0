/*
 * Holds a native window message as a value: a window handle, a target handle, the message number
 * and its two pointer-sized parameters.
 */
namespace WelreLio.WinDesktop.Preview
{
    using System;

    public struct NativeMessage
    {
        public IntPtr Handle
        {
            get;
            set;
        }

        public IntPtr Target
        {
            get;
            set;
        }

        public int Message
        {
            get;
            set;
        }

        public IntPtr WParam
        {
            get;
            set;
        }

        public IntPtr LParam
        {
            get;
            set;
        }
    }
}
