// Stand-in for Xamarin.Mac's AppKit.NSPasteboard: the general pasteboard of this process keeps the data written per type
// and gives it back; nothing is shared with other programs.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;

namespace AppKit
{
	public class NSPasteboard : NSObject
	{
		readonly Dictionary<string, object> contents = new Dictionary<string, object> ();
		readonly List<string> types = new List<string> ();

		public static NSPasteboard GeneralPasteboard { get; } = new NSPasteboard ();

		public static NSString NSPasteboardTypeString { get; } = new NSString ("public.utf8-plain-text");
		public static NSString NSPasteboardTypeHTML { get; } = new NSString ("public.html");
		public static NSString NSPasteboardTypeTIFF { get; } = new NSString ("public.tiff");
		public static NSString NSPasteboardTypePNG { get; } = new NSString ("public.png");
		public static NSString NSPasteboardTypeFileUrl { get; } = new NSString ("public.file-url");
		public static NSString NSFilenamesType { get; } = new NSString ("NSFilenamesPboardType");
		public static NSString NSTiffType { get; } = new NSString ("NSTIFFPboardType");

		public nint ChangeCount { get; private set; }
		public string[] Types { get { lock (contents) return types.ToArray (); } }
		// the data written since the last clear, as one item
		public NSPasteboardItem[] PasteboardItems { get { lock (contents) return types.Count == 0 ? new NSPasteboardItem[0] : new[] { new NSPasteboardItem (types.ToArray ()) }; } }

		public nint ClearContents ()
		{
			lock (contents) {
				contents.Clear ();
				types.Clear ();
				return ++ChangeCount;
			}
		}

		public nint DeclareTypes (string[] newTypes, NSObject newOwner)
		{
			lock (contents) {
				contents.Clear ();
				types.Clear ();
				types.AddRange (newTypes);
				return ++ChangeCount;
			}
		}

		bool Set (string type, object value)
		{
			lock (contents) {
				if (!types.Contains (type))
					types.Add (type);
				contents [type] = value;
				return true;
			}
		}

		object Get (string type)
		{
			lock (contents)
				return contents.TryGetValue (type, out var v) ? v : null;
		}

		public bool SetStringForType (string str, string dataType) => Set (dataType, str);
		public bool SetDataForType (NSData data, string dataType) => Set (dataType, data);
		public bool SetPropertyListForType (NSObject plist, string dataType) => Set (dataType, plist);
		public string GetStringForType (string dataType) => Get (dataType) as string;
		public NSData GetDataForType (string dataType) => Get (dataType) switch {
			NSData d => d,
			string s => NSData.FromArray (System.Text.Encoding.UTF8.GetBytes (s)),
			_ => null
		};
		public NSObject GetPropertyListForType (string dataType) => Get (dataType) as NSObject;

		public bool WriteObjects (INSPasteboardWriting[] objects) => WriteObjects (objects.OfType<NSObject> ().ToArray ());

		public bool WriteObjects (NSObject[] objects)
		{
			foreach (var o in objects) {
				if (o is NSUrl url)
					Set (NSPasteboardTypeFileUrl, url.AbsoluteString);
				else if (o is NSString s)
					Set (NSPasteboardTypeString, (string)s);
				else if (o is NSImage image && image.AsTiff () != null)
					Set (NSPasteboardTypeTIFF, image.AsTiff ());
			}
			return true;
		}
	}

	// what can be written to a pasteboard (NSString, NSImage)
	public interface INSPasteboardWriting
	{
	}

	public class NSPasteboardItem : NSObject
	{
		public NSPasteboardItem (string[] types) { Types = types; }

		public string[] Types { get; }
	}
}
