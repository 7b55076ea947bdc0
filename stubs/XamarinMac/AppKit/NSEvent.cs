// Stand-in for Xamarin.Mac's AppKit.NSEvent. No input devices here: an event carries what it was made with; the local
// monitors are kept (no input arrives to hand them).
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Flags]
	public enum NSEventModifierMask : ulong
	{
		AlphaShiftKeyMask = 1 << 16,
		CapsLockMask = 1 << 16,
		ShiftKeyMask = 1 << 17,
		ControlKeyMask = 1 << 18,
		AlternateKeyMask = 1 << 19,
		CommandKeyMask = 1 << 20,
		NumericPadKeyMask = 1 << 21,
		HelpKeyMask = 1 << 22,
		FunctionKeyMask = 1 << 23,
		DeviceIndependentModifierFlagsMask = 0xffff0000,
	}

	public enum NSEventType : ulong
	{
		LeftMouseDown = 1,
		LeftMouseUp = 2,
		RightMouseDown = 3,
		RightMouseUp = 4,
		MouseMoved = 5,
		LeftMouseDragged = 6,
		RightMouseDragged = 7,
		MouseEntered = 8,
		MouseExited = 9,
		KeyDown = 10,
		KeyUp = 11,
		FlagsChanged = 12,
		ScrollWheel = 22,
		Magnify = 30,
		Pressure = 34,
	}

	[Flags]
	public enum NSEventMask : ulong
	{
		LeftMouseDown = 1UL << 1,
		LeftMouseUp = 1UL << 2,
		RightMouseDown = 1UL << 3,
		RightMouseUp = 1UL << 4,
		MouseMoved = 1UL << 5,
		LeftMouseDragged = 1UL << 6,
		KeyDown = 1UL << 10,
		KeyUp = 1UL << 11,
		FlagsChanged = 1UL << 12,
		ScrollWheel = 1UL << 22,
	}

	public delegate NSEvent LocalEventHandler (NSEvent theEvent);

	public class NSEvent : NSObject
	{
		static readonly List<(NSEventMask Mask, LocalEventHandler Handler)> monitors = new List<(NSEventMask, LocalEventHandler)> ();

		public NSEventType Type { get; set; }
		public NSWindow Window { get; set; }
		public CGPoint LocationInWindow { get; set; }
		public NSEventModifierMask ModifierFlags { get; set; }
		// The modifier keys held now: none on this host, which has no keyboard.
		public static NSEventModifierMask CurrentModifierFlags { get; set; }
		public ushort KeyCode { get; set; }
		public string Characters { get; set; } = string.Empty;
		public string CharactersIgnoringModifiers { get; set; } = string.Empty;
		public bool IsARepeat { get; set; }
		public nint ClickCount { get; set; } = 1;
		public nfloat ScrollingDeltaX { get; set; }
		public nfloat ScrollingDeltaY { get; set; }
		public bool HasPreciseScrollingDeltas { get; set; }
		public nfloat Magnification { get; set; }
		public nint Stage { get; set; }
		public double Timestamp { get; set; }
		public nuint ButtonNumber { get; set; }

		public static CGPoint CurrentMouseLocation { get; internal set; }

		public static NSObject AddLocalMonitorForEventsMatchingMask (NSEventMask mask, LocalEventHandler handler)
		{
			lock (monitors)
				monitors.Add ((mask, handler));
			return new NSObject ();
		}
	}
}
