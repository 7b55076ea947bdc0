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
		ShiftKeyMask = 1 << 17,
		ControlKeyMask = 1 << 18,
		AlternateKeyMask = 1 << 19,
		CommandKeyMask = 1 << 20,
		NumericPadKeyMask = 1 << 21,
		FunctionKeyMask = 1 << 23,
		DeviceIndependentModifierFlagsMask = 0xffff0000,
	}

	[Flags]
	public enum NSEventMask : ulong
	{
		LeftMouseDown = 1UL << 1,
		LeftMouseUp = 1UL << 2,
		KeyDown = 1UL << 10,
	}

	public delegate NSEvent LocalEventHandler (NSEvent theEvent);

	public class NSEvent : NSObject
	{
		static readonly List<(NSEventMask Mask, LocalEventHandler Handler)> monitors = new List<(NSEventMask, LocalEventHandler)> ();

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
