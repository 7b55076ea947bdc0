/*
 * Supplies the macOS side of the core and client utility interfaces: platform name, byte-size
 * formatting, free disk space, moving files to the Trash, opening a file through an AppleScript,
 * and watching a folder for changes. The folder watch keeps one FSEventStream in a field, and each
 * call to InitializeBrainFileMonitor replaces it. The stream's callback turns raw event flags into
 * FileSystemEvent objects and hands them to the processor given to the constructor. String
 * literals pass through the private Decode helper before use.
 */
using System;
using AppKit;
using CoreServices;
using Foundation;
using WelreLio.Common.Logging;
using WelreLio.Client;
using WelreLio.Core;

namespace LorroTo
{
	public partial class MacNativeUtilities : INativeCoreUtilities, INativeClientUtilities
	{
		/// <summary>
		/// Receives every translated file event; it is set once, in the constructor.
		/// </summary>
		readonly IFileSystemEventProcessor fileChangeDispatcher;
		/// <summary>
		/// The stream that is currently watching; null until the first monitor call.
		/// </summary>
		CoreServices.FSEventStream eventStream;

		public MacNativeUtilities (IFileSystemEventProcessor dispatcher)
		{
			fileChangeDispatcher = dispatcher;
		}

		public string GetPlatformName ()
		{
			return Decode ("ÁõûèÀØÚÙ\u00A0è\u0081³¨\u0081", "3õ£¼OË\u0098\\¤\u0007");
		}

		public string FormatByteCount (long size)
		{
			return BrainUtils.FormatByteSize (size);
		}

		public void InitializeBrainFileMonitor (string folderPath)
		{
			// Stopping and disposing the previous stream first means only one folder is watched at
			// a time, and the old stream delivers no more events.
			if (eventStream != null) {
				eventStream.Stop ();
				eventStream.Dispose ();
			}

			// FileEvents asks for events per file rather than per directory. The one-second
			// latency lets the system batch changes before the Events callback fires.
			eventStream = new FSEventStream (
				new string[] { folderPath },
				TimeSpan.FromSeconds (1),
				FSEventStreamCreateFlags.FileEvents
			);
			eventStream.Events += OnFileSystemEvents;
			// Events are delivered through the run loop of the thread that calls this method.
			eventStream.ScheduleWithRunLoop (NSRunLoop.Current);
			eventStream.Start ();
		}

		void OnFileSystemEvents (object sender, FSEventStreamEventsArgs args)
		{
			// Each event yields at most one FileSystemEvent, because the flag checks run in order:
			// created beats removed, removed beats modified, and modified beats renamed. An event
			// with none of these flags is dropped.
			foreach (FSEvent fsEvent in args.Events) {
				if (fsEvent.Flags.HasFlag (FSEventStreamEventFlags.ItemCreated)) {
					fileChangeDispatcher.FileSystemEvent (new FileSystemEvent () {
						EventType = FileSystemEventType.Created,
						FilePath = fsEvent.Path
					});
				} else if (fsEvent.Flags.HasFlag (FSEventStreamEventFlags.ItemRemoved)) {
					fileChangeDispatcher.FileSystemEvent (new FileSystemEvent () {
						EventType = FileSystemEventType.Deleted,
						FilePath = fsEvent.Path
					});
				} else if (fsEvent.Flags.HasFlag (FSEventStreamEventFlags.ItemModified) || fsEvent.Flags.HasFlag (FSEventStreamEventFlags.ItemXattrMod)) {
					fileChangeDispatcher.FileSystemEvent (new FileSystemEvent () {
						EventType = FileSystemEventType.Modified,
						FilePath = fsEvent.Path
					});
				} else if (fsEvent.Flags.HasFlag (FSEventStreamEventFlags.ItemRenamed)) {
					// A rename flag does not say which side of the rename this path is. If a file
					// now exists there, the path is reported as created; otherwise it is reported
					// as deleted. File.Exists is false for directories, so a renamed directory is
					// reported as deleted.
					if (System.IO.File.Exists (fsEvent.Path)) {
						fileChangeDispatcher.FileSystemEvent (new FileSystemEvent () {
							EventType = FileSystemEventType.Created,
							FilePath = fsEvent.Path
						});
					} else {
						fileChangeDispatcher.FileSystemEvent (new FileSystemEvent () {
							EventType = FileSystemEventType.Deleted,
							FilePath = fsEvent.Path
						});
					}
				}
			}
		}

		public void OpenWithScript (string filePath, bool flag)
		{
			NSDictionary errorInfo;
			// Backslashes are doubled before quotes are escaped, so the backslashes added for
			// quotes are not doubled again. For example, a"b\c becomes a\"b\\c. A null path stays
			// null and concatenates as empty.
			var escapedPath = filePath?.Replace ("\\", "\\\\").Replace ("\"", "\\\"");
			// errorInfo is filled on failure but never read, so the method returns the same way
			// whether or not the script ran.
			new NSAppleScript (
				Decode ("µ°Î½Ãçâ", "ê·æ¤»") + escapedPath + Decode ("º¶\u0086ÌÇ\u009B£¥¹¶\u00ADÅæ", "\u008C\u000E©Tb") + Decode ("", "uâøCí846") + flag.ToString ()
			).ExecuteAndReturnError (out errorInfo);
		}

		public long GetFreeSpace (string path)
		{
			NSError error;
			var attributes = NSFileManager.DefaultManager.GetFileSystemAttributes (path, out error);
			if (attributes == null) {
				Log.Error (MessageFormatter.Format (Decode ("ÁïüðÆÎ\u0091ÌÐæª±¯Â\u008F\u0082\u0092\u009B&~dzAL\u001E\u0017i, ?z\0\u001B\u001C\u0003\u0010á«æñÅÕË\u0095Õ°ê¢¨¾\u0085\u0088ÚÛSkep%\u0006", "§°SÛR") + path + Decode ("\u007FKM2(Ã©ùä¾ËÙßÖá¬º³ý\u0090\u0084Ò\u009Csz`d=", "á\u001Dsìý\u0007µÊL") + (error == null ? Decode ("êþþõ", "") : error.Description)));
				// Returns long.MaxValue, so any size check against this result passes.
				return long.MaxValue;
			}
			// FreeSize is unsigned. The unchecked cast wraps a value above long.MaxValue to a
			// negative number instead of throwing.
			return unchecked((long)attributes.FreeSize);
		}

		public bool IsProtectedPath (string path)
		{
			// No path is treated as protected on this platform.
			return false;
		}

		public bool MoveToTrash (string path)
		{
			try {
				NSUrl nsurl = NSUrl.FromFilename (path);
				NSUrl[] nSObjects = new NSUrl[] { nsurl };
				NSArray nSArray = NSArray.FromNSObjects (nSObjects);
				// RecycleUrls finishes asynchronously and the handler ignores its error, so true
				// only means the request was submitted without throwing.
				NSWorkspace.SharedWorkspace.RecycleUrls (nSArray, (newUrls, error) => { });
				return true;
			} catch (Exception ex) {
				Log.Error (MessageFormatter.Format (Decode ("3\u0005çîâíÉÈÀ\u0095ß¢¿¶°«Æ\u009A\u009C\u0092oo1lm_DZ\\b=?w3\n\u001A\u0016ZÚ", "¹Ñ>¬ÙiÃü_;Àó\u0011\u001BÝ") + path + Decode ("äà³¡õ¨\u008B\u008FÑ\u008AedwvpF\nSQQ|m", " ò$\u0082\u000Ck\\\u000C") + ex));
				return false;
			}
		}

		/// <summary>
		/// Sums the first four key characters into one 16-bit char, then XORs each text character
		/// with (sum + index*7) % 255. For example, with a sum of 260 the masks are 5, then 12,
		/// then 19.
		/// </summary>
		static string Decode (string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray ();
			for (int num2 = 0; num2 < array.Length; num2++) {
				array[num2] = (char)(array[num2] ^ ((int)num + num2 * 7) % 255);
			}
			return new string (array);
		}

		static readonly ILogger Log = LogManager.GetLogger (Decode ("?\u001A\u001CÂõïüòîËÒ\u0096ñ§¹½\u00AD\u0087ª\u009F\u0085\u009BSy}wQ`]GR", "2×dü®ð?\u0012FÄÚnø\u0087"));
	}
}
