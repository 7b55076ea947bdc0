// Stand-in for Xamarin.Mac's AppKit drawing resources (NSAppearance, NSColor, NSCursor, NSImage, NSGraphicsContext): they keep their values;
// NSFontManager lists the font families installed on the machine (through SkiaSharp's font manager).
using System;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{

	public class NSImage : NSObject, INSPasteboardWriting
	{
		public NSImage (NSData data) { Data = data; }
		public NSImage (string fileName) { if (File.Exists (fileName)) Data = new NSData (File.ReadAllBytes (fileName)); }

		public CGSize Size { get; set; }
		internal NSData Data { get; }

		public static string[] ImageUnfilteredPasteboardTypes () => new string[] { NSPasteboard.NSPasteboardTypeTIFF, NSPasteboard.NSPasteboardTypePNG };

		public NSData AsTiff () => Data;
	}

}
