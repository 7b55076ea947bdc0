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
		public KeyEventArgs (Key key, ModifierKeys modifiers)
		{
			Key = key;
			Modifiers = modifiers;
		}

		public Key Key { get; }
		public ModifierKeys Modifiers { get; }
	}

	public class CloseRequestedEventArgs : EventArgs
	{
		public bool AllowClose { get; set; } = true;
	}

	public enum CursorType { Arrow, Crosshair, ResizeLeftRight, ResizeUpDown, }

	public enum Key
	{
Return = 0xff0d,
NumPadEnter = 0xff8d, 	}

	/// <summary>The keyboard as far as a headless toolkit knows it: the modifiers currently held (none unless a host sets them).</summary>
	public static class Keyboard
	{
		public static ModifierKeys CurrentModifiers { get; set; }
	}
}
