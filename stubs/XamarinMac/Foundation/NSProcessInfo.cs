// Stand-in for Xamarin.Mac's Foundation.NSProcessInfo, NSFileManager, NSUserDefaults and NSBundle: they answer from this machine
// (its operating system, file systems, the process's files); user defaults are kept for the run.
using System;
using System.Collections.Generic;
using System.IO;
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

	public class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager ();

		public bool CreateSymbolicLink (string path, string destPath, out NSError error)
		{
			error = null;
			try {
				File.CreateSymbolicLink (path, destPath);
				return true;
			} catch (Exception) {
				error = new NSError (new NSString ("NSCocoaErrorDomain"), 512);
				return false;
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

		// the standard folders of the given kind in the given domains (the applications folders here)
		public NSUrl[] GetUrls (NSSearchPathDirectory directory, NSSearchPathDomain domains)
		{
			var urls = new List<NSUrl> ();
			if (directory == NSSearchPathDirectory.ApplicationDirectory) {
				if ((domains & NSSearchPathDomain.User) != 0)
					urls.Add (NSUrl.FromFilename (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), "Applications")));
				if ((domains & NSSearchPathDomain.Local) != 0)
					urls.Add (NSUrl.FromFilename ("/Applications"));
			}
			return urls.ToArray ();
		}

		// the names of the folder's entries; null with an error when it cannot be read
		public string[] GetDirectoryContent (string path, out NSError error)
		{
			error = null;
			try {
				return Array.ConvertAll (Directory.GetFileSystemEntries (path), Path.GetFileName);
			} catch (Exception) {
				error = new NSError (new NSString ("NSCocoaErrorDomain"), 260);
				return null;
			}
		}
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
		All = 0x0ffff,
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

		// the bundle at this folder; null when there is none
		public static NSBundle FromPath (string path) => Directory.Exists (path) ? new NSBundle (path) : null;

		// the bundle with this identifier: only this program's own bundle is known here
		public static NSBundle FromIdentifier (string identifier) => identifier == MainBundle.BundleIdentifier ? MainBundle : null;

		// the path of a resource in the bundle's resources folder; null when it is not there
		public static string PathForResourceAbsolute (string name, string ofType, string bundlePath)
		{
			string file = Path.Combine (bundlePath, "Contents", "Resources", name + (string.IsNullOrEmpty (ofType) || ofType.StartsWith (".") ? ofType : "." + ofType));
			return File.Exists (file) ? file : null;
		}

		public string BundlePath => path ?? AppContext.BaseDirectory.TrimEnd (Path.DirectorySeparatorChar);
		public string BundleIdentifier => path != null ? Path.GetFileNameWithoutExtension (path) : assembly?.GetName ().Name;

		// the bundle's information property list: no property list is read on this machine, so it holds no entries
		public NSDictionary InfoDictionary { get; } = new NSDictionary ();
	}
}
