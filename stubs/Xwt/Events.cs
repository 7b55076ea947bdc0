// Stand-in for the Xwt UI toolkit (headless): input event arguments, keys and cursors.
using System;

namespace Xwt
{
	public class ButtonEventArgs : EventArgs
	{
		public ButtonEventArgs ()
		{
		}

		public bool Handled { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public Point Position => new Point (X, Y);
		public PointerButton Button { get; set; } = PointerButton.Left;
		public int MultiplePress { get; set; } = 1;
	}

	public class MouseMovedEventArgs : EventArgs
	{
		public MouseMovedEventArgs (long timestamp, double x, double y)
		{
			Timestamp = timestamp;
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
		public Point Position => new Point (X, Y);
		public long Timestamp { get; }
	}

	public class KeyEventArgs : EventArgs
	{
		public KeyEventArgs (Key key, int nativeKeyCode, ModifierKeys modifiers, bool isRepeat, long timestamp)
		{
			Key = key;
			NativeKeyCode = nativeKeyCode;
			Modifiers = modifiers;
			IsRepeat = isRepeat;
			Timestamp = timestamp;
		}

		public Key Key { get; }
		public int NativeKeyCode { get; }
		public ModifierKeys Modifiers { get; }
		public bool IsRepeat { get; }
		public long Timestamp { get; }
	}

	public class CloseRequestedEventArgs : EventArgs
	{
		public bool AllowClose { get; set; } = true;
	}

	public enum CursorType { Arrow, Crosshair, ResizeLeftRight, ResizeUpDown, }

	public enum Key
	{
		BackSpace = 0xff08, Tab = 0xff09, Return = 0xff0d,
		Escape = 0xff1b, Space = 0x20, PageUp = 0xff55, PageDown = 0xff56,
		End = 0xff57, Home = 0xff50, Left = 0xff51, Up = 0xff52, Right = 0xff53, Down = 0xff54,
		Delete = 0xffff, Help = 0xff6a,
		F1 = 0xffbe, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		NumPadEnter = 0xff8d,
	}

	/// <summary>The keyboard as far as a headless toolkit knows it: the modifiers currently held (none unless a host sets them).</summary>
	public static class Keyboard
	{
		public static ModifierKeys CurrentModifiers { get; set; }
	}
}
