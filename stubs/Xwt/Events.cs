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
		public bool IsContextMenuTrigger => Button == PointerButton.Right;

		/// <summary>False when the event was forwarded from a child widget rather than raised on this one.</summary>
		public bool IsFromSource { get; set; } = true;
	}

	public class MouseMovedEventArgs : EventArgs
	{
		public MouseMovedEventArgs (long timestamp, double x, double y)
		{
			Timestamp = timestamp;
			X = x;
			Y = y;
		}

		public bool Handled { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public Point Position => new Point (X, Y);
		public long Timestamp { get; }
	}

	public class KeyEventArgs : EventArgs
	{
		public KeyEventArgs (Key key, ModifierKeys modifiers, bool isRepeat, long timestamp)
			: this (key, (int)key, modifiers, isRepeat, timestamp)
		{
		}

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
		public bool Handled { get; set; }
	}

	public class TextInputEventArgs : EventArgs
	{
		public TextInputEventArgs (string text)
		{
			Text = text;
		}

		public string Text { get; }
		public bool Handled { get; set; }
	}

	public class CloseRequestedEventArgs : EventArgs
	{
		public bool AllowClose { get; set; } = true;
	}

	public enum CursorType { Arrow, Crosshair, ResizeLeftRight, ResizeUpDown, None }

	public enum Key
	{
		Cancel = 0xff69, BackSpace = 0xff08, Tab = 0xff09, LineFeed = 0xff0a, Clear = 0xff0b, Return = 0xff0d,
		Pause = 0xff13, CapsLock = 0xffe5, Escape = 0xff1b, Space = 0x20, PageUp = 0xff55, PageDown = 0xff56,
		End = 0xff57, Home = 0xff50, Left = 0xff51, Up = 0xff52, Right = 0xff53, Down = 0xff54, Print = 0xff61,
		Insert = 0xff63, Delete = 0xffff, Help = 0xff6a, Menu = 0xff67,
		K0 = 0x30, K1, K2, K3, K4, K5, K6, K7, K8, K9,
		Plus = 0x2b, Comma = 0x2c, Minus = 0x2d, Period = 0x2e, Slash = 0x2f, Colon = 0x3a, Semicolon = 0x3b,
		Less = 0x3c, Equal = 0x3d, Greater = 0x3e, Question = 0x3f, At = 0x40,
		LeftBracket = 0x5b, BackSlash = 0x5c, RightBracket = 0x5d, Underscore = 0x5f, BackQuote = 0x60,
		A = 0x41, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		a = 0x61, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q, r, s, t, u, v, w, x, y, z,
		F1 = 0xffbe, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		ShiftLeft = 0xffe1, ShiftRight = 0xffe2, ControlLeft = 0xffe3, ControlRight = 0xffe4, AltLeft = 0xffe9, AltRight = 0xffea,
		CommandLeft = 0xffeb, CommandRight = 0xffec,
		NumLock = 0xff7f, NumPadEnter = 0xff8d, KeypadEnter = NumPadEnter, NumPadAdd = 0xffab, NumPadSubtract = 0xffad, NumPadMultiply = 0xffaa,
		NumPadDivide = 0xffaf, NumPadDecimal = 0xffae,
		NumPad0 = 0xffb0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
	}

	/// <summary>The keyboard as far as a headless toolkit knows it: the modifiers currently held (none unless a host sets them).</summary>
	public static class Keyboard
	{
		public static ModifierKeys CurrentModifiers { get; set; }
	}
}
