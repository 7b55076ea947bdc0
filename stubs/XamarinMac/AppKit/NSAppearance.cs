// Stand-in for Xamarin.Mac's AppKit drawing resources (NSImage): an image keeps its data and size.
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
