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
		DeviceIndependentModifierFlagsMask = 0xffff0000,
	}

	public class NSEvent : NSObject
	{
		public CGPoint LocationInWindow { get; set; }
		public NSEventModifierMask ModifierFlags { get; set; }
		public nfloat ScrollingDeltaX { get; set; }
		public nfloat ScrollingDeltaY { get; set; }
		public bool HasPreciseScrollingDeltas { get; set; }
		public nfloat Magnification { get; set; }
		public nint Stage { get; set; }
		public nuint ButtonNumber { get; set; }

		public static CGPoint CurrentMouseLocation { get; internal set; }
	}
}
