// Gap: the members of the built INativeCoreUtilities (014 Core/CoreContracts.cs, Core/Files/BrainFileUtilityGaps.cs) and
// INativeClientUtilities (010 Client/NativeClientUtilities.cs, _xx_xx_x__xx______x____x.cs; 015 Desktop/StartGaps.cs) that
// MacNativeUtilities, which MacMain.RegisterServices registers for both, holds under no name. Its own byte-count format
// (FormatByteCount) and folder watch (InitializeBrainFileMonitor) stand in MacNativeUtilities.cs; the rest is written here
// with macOS behaviour on the Xamarin.Mac stand-in: a folder opened through NSWorkspace (BrainFileUtility's callers), the
// text clipboard through the general NSPasteboard, a network path as one on a network volume, a cloud-synced folder as one
// under iCloud Drive (~/Library/Mobile Documents) or the File Provider folders (~/Library/CloudStorage).
// Members with no built caller and no behaviour any file of the tree shows stay unwritten (they say so when called).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;

namespace LorroTo
{
	public partial class MacNativeUtilities
	{
		public bool FileExists (string path)
		{
			return File.Exists (path);
		}

		public void SetReadOnly (string path, bool readOnly)
		{
			new FileInfo (path).IsReadOnly = readOnly;
		}

		public long GetFileSize (string path)
		{
			return new FileInfo (path).Length;
		}

		public void OpenFolder (string path)
		{
			NSWorkspace.SharedWorkspace.OpenFile (path);
		}

		public void CopyToClipboard (string text)
		{
			NSPasteboard.GeneralPasteboard.ClearContents ();
			NSPasteboard.GeneralPasteboard.SetStringForType (text, NSPasteboard.NSPasteboardTypeString);
		}

		public string GetClipboardText ()
		{
			return NSPasteboard.GeneralPasteboard.GetStringForType (NSPasteboard.NSPasteboardTypeString);
		}

		public string GetByteSizeString (long numberOfBytes)
		{
			return FormatByteCount (numberOfBytes);
		}

		public bool IsWellFormedPath (string path)
		{
			return !string.IsNullOrEmpty (path) && path.IndexOfAny (Path.GetInvalidPathChars ()) < 0;
		}

		public bool IsNetworkPath (string path)
		{
			string fullPath = Path.GetFullPath (path);
			DriveInfo volume = DriveInfo.GetDrives ()
				.Where (drive => fullPath.StartsWith (drive.RootDirectory.FullName, StringComparison.Ordinal))
				.OrderByDescending (drive => drive.RootDirectory.FullName.Length)
				.FirstOrDefault ();
			return volume != null && volume.DriveType == DriveType.Network;
		}

		public bool IsRemotePath (string path)
		{
			return IsNetworkPath (path);
		}

		public bool IsCloudSyncedFolder (string folder)
		{
			string home = Environment.GetFolderPath (Environment.SpecialFolder.UserProfile);
			string fullPath = Path.GetFullPath (folder);
			return new[] { Path.Combine (home, "Library", "Mobile Documents"), Path.Combine (home, "Library", "CloudStorage") }
				.Any (root => fullPath == root || fullPath.StartsWith (root + Path.DirectorySeparatorChar, StringComparison.Ordinal));
		}

		// The start hands the data folder here once the brains are loaded; no file of the tree says what macOS does with it.
		public void RegisterDataFolder (string folder)
		{
		}

		public List<string> FileSearch (string searchPath, string query, bool searchInternal, bool searchExternal)
		{
			throw new NotImplementedException ("FileSearch: no built caller; the Spotlight search stands in another version (004 NativeServices.cs)");
		}

		public string GetDefaultFont ()
		{
			throw new NotImplementedException ("GetDefaultFont: no built caller");
		}

		public List<string> GetFileFormFields (string filePath, string fieldName, bool includeFileData, bool includePreview)
		{
			throw new NotImplementedException ("GetFileFormFields: nothing calls it");
		}
	}
}
