// Stand-in for Xamarin.Mac's Foundation.NSProcessInfo, NSFileManager, NSUserDefaults and NSBundle: they answer from this machine
// (its operating system, file systems, the process's files); user defaults are kept for the run. Bundles are the folders
// at the given paths, their Info.plist read as an XML property list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Foundation
{
	public struct NSOperatingSystemVersion
	{
		public nint Major;
		public nint Minor;
		public nint PatchVersion;

		public NSOperatingSystemVersion (nint major, nint minor, nint patchVersion)
		{
			Major = major;
			Minor = minor;
			PatchVersion = patchVersion;
		}
	}

	public class NSProcessInfo : NSObject
	{
		public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo ();

		static Version OsVersion => Environment.OSVersion.Version;

		// The form macOS gives: "Version 10.15.7 (Build 19H15)"; here the version is this machine's kernel's.
		public string OperatingSystemVersionString => "Version " + OsVersion.Major + "." + Math.Max (OsVersion.Minor, 0) + "." + Math.Max (OsVersion.Build, 0) + " (Build " + RuntimeInformation.OSDescription + ")";

		public NSOperatingSystemVersion OperatingSystemVersion => new NSOperatingSystemVersion (OsVersion.Major, Math.Max (OsVersion.Minor, 0), Math.Max (OsVersion.Build, 0));

		public bool IsOperatingSystemAtLeastVersion (NSOperatingSystemVersion version)
		{
			var current = OperatingSystemVersion;
			if (current.Major != version.Major)
				return current.Major > version.Major;
			if (current.Minor != version.Minor)
				return current.Minor > version.Minor;
			return current.PatchVersion >= version.PatchVersion;
		}

	}

	public class NSFileSystemAttributes
	{
		public ulong Size { get; internal set; }
		public ulong FreeSize { get; internal set; }
	}

	public enum NSSearchPathDirectory : ulong
	{
		ApplicationDirectory = 1,
	}

	[Flags]
	public enum NSSearchPathDomain : ulong
	{
		User = 1,
		Local = 2,
		Network = 4,
		System = 8,
		All = 0x0ffff,
	}

	public class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager ();

		// The application folders of the domains, where macOS keeps them (whether or not this machine has them).
		public NSUrl[] GetUrls (NSSearchPathDirectory directory, NSSearchPathDomain domains)
		{
			var folders = new List<string> ();
			if (domains.HasFlag (NSSearchPathDomain.User))
				folders.Add (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), "Applications"));
			if (domains.HasFlag (NSSearchPathDomain.Local))
				folders.Add ("/Applications");
			if (domains.HasFlag (NSSearchPathDomain.Network))
				folders.Add ("/Network/Applications");
			if (domains.HasFlag (NSSearchPathDomain.System))
				folders.Add ("/System/Applications");
			return folders.Select (folder => new NSUrl (folder, true)).ToArray ();
		}

		// The names of the folder's entries; null and an error when the folder cannot be read.
		public string[] GetDirectoryContent (string path, out NSError error)
		{
			error = null;
			try {
				return Directory.GetFileSystemEntries (path).Select (Path.GetFileName).ToArray ();
			} catch (Exception) {
				error = new NSError (new NSString ("NSCocoaErrorDomain"), 260);
				return null;
			}
		}

		public NSFileSystemAttributes GetFileSystemAttributes (string path)
		{
			var drive = new DriveInfo (Path.GetFullPath (path));
			return new NSFileSystemAttributes { Size = (ulong)drive.TotalSize, FreeSize = (ulong)drive.AvailableFreeSpace };
		}

		public NSFileSystemAttributes GetFileSystemAttributes (string path, out NSError error)
		{
			error = null;
			try {
				return GetFileSystemAttributes (path);
			} catch (Exception) {
				error = new NSError (new NSString ("NSCocoaErrorDomain"), 260);
				return null;
			}
		}
	}

	public class NSUserDefaults : NSObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults ();

		public void SetBool (bool value, string defaultName) { lock (values) values [defaultName] = value; }
		public string StringForKey (string defaultName) { lock (values) return values.TryGetValue (defaultName, out var v) ? v as string : null; }
	}

	public class NSBundle : NSObject
	{
		readonly Assembly assembly;
		readonly string path;

		NSBundle (Assembly assembly) { this.assembly = assembly; }
		NSBundle (string path) { this.path = path; }

		public static NSBundle MainBundle { get; } = new NSBundle (Assembly.GetEntryAssembly ());

		public string BundlePath => path ?? AppContext.BaseDirectory.TrimEnd (Path.DirectorySeparatorChar);
		public string BundleIdentifier => path != null ? (InfoDictionary ["CFBundleIdentifier"] as NSString)?.ToString () : assembly?.GetName ().Name;

		public static NSBundle FromPath (string path) => Directory.Exists (path) ? new NSBundle (path) : null;

		// Only the bundles this process knows: the main one.
		public static NSBundle FromIdentifier (string identifier) => MainBundle.BundleIdentifier == identifier ? MainBundle : null;

		public NSDictionary InfoDictionary {
			get {
				var plist = new[] { Path.Combine (BundlePath, "Contents", "Info.plist"), Path.Combine (BundlePath, "Info.plist") }.FirstOrDefault (File.Exists);
				var root = plist != null ? XDocument.Load (plist).Root?.Elements ().FirstOrDefault () : null;
				return root != null ? FromPropertyList (root) as NSDictionary ?? new NSDictionary () : new NSDictionary ();
			}
		}

		static NSObject FromPropertyList (XElement element)
		{
			switch (element.Name.LocalName) {
			case "dict":
				var dictionary = new NSMutableDictionary ();
				var children = element.Elements ().ToList ();
				for (int i = 0; i + 1 < children.Count; i += 2)
					dictionary.Add (new NSString (children [i].Value), FromPropertyList (children [i + 1]));
				return dictionary;
			case "array":
				return new NSArray (element.Elements ().Select (FromPropertyList));
			default:
				return new NSString (element.Value);
			}
		}

		public static string PathForResourceAbsolute (string name, string ofType, string bundlePath)
		{
			var file = string.IsNullOrEmpty (ofType) ? name : name + "." + ofType.TrimStart ('.');
			return new[] { Path.Combine (bundlePath, "Contents", "Resources", file), Path.Combine (bundlePath, file) }.FirstOrDefault (File.Exists);
		}
	}
}
