// Stand-in for Xamarin.Mac's AppKit drawing resources (NSAppearance, NSColor, NSCursor, NSImage, NSGraphicsContext): they keep their values;
// NSFontManager lists the font families installed on the machine (through SkiaSharp's font manager).
using System;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSAppearance : NSObject
	{
		NSAppearance (string name) { Name = name; }

		public static NSString NameVibrantLight { get; } = new NSString ("NSAppearanceNameVibrantLight");
		public static NSString NameVibrantDark { get; } = new NSString ("NSAppearanceNameVibrantDark");

		public string Name { get; }

		public static NSAppearance GetAppearance (NSString name) => new NSAppearance (name);

	}

	public class NSFontManager : NSObject
	{
		public static NSFontManager SharedFontManager { get; } = new NSFontManager ();

		public string[] AvailableFontFamilies => SkiaSharp.SKFontManager.Default.FontFamilies.ToArray ();
	}

	public class NSColor : NSObject
	{
		NSColor (nfloat r, nfloat g, nfloat b, nfloat a) { RedComponent = r; GreenComponent = g; BlueComponent = b; AlphaComponent = a; }

		public nfloat RedComponent { get; }
		public nfloat GreenComponent { get; }
		public nfloat BlueComponent { get; }
		public nfloat AlphaComponent { get; }

		public static NSColor Clear { get; } = new NSColor (0, 0, 0, 0);

		public static NSColor FromRgba (nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor (red, green, blue, alpha);
		public static NSColor FromRgba (int red, int green, int blue, int alpha) => new NSColor (red / 255f, green / 255f, blue / 255f, alpha / 255f);
		public static NSColor FromRgb (int red, int green, int blue) => FromRgba (red, green, blue, 255);

	}

	public class NSCursor : NSObject
	{
		public static NSCursor ArrowCursor { get; } = new NSCursor ();
		public static NSCursor PointingHandCursor { get; } = new NSCursor ();
		public static NSCursor IBeamCursor { get; } = new NSCursor ();
		public static NSCursor CurrentCursor { get; private set; } = ArrowCursor;

		public void Set () => CurrentCursor = this;
	}

	public class NSImage : NSObject, INSPasteboardWriting
	{
		public NSImage (NSData data) { Data = data; }
		public NSImage (string fileName) { if (File.Exists (fileName)) Data = new NSData (File.ReadAllBytes (fileName)); }
		public NSImage (CGImage cgImage, CGSize size) { CGImage = cgImage; Size = size; }

		public CGSize Size { get; set; }
		internal NSData Data { get; }
		public CGImage CGImage { get; }

		public static NSImage FromStream (Stream stream) => new NSImage (NSData.FromStream (stream));

		public static string[] ImageUnfilteredPasteboardTypes () => new string[] { NSPasteboard.NSPasteboardTypeTIFF, NSPasteboard.NSPasteboardTypePNG };

		public NSData AsTiff () => Data;
	}

	public class NSGraphicsContext : NSObject
	{
		public static NSGraphicsContext CurrentContext { get; set; }
		public CGContext CGContext { get; set; }
	}
}
