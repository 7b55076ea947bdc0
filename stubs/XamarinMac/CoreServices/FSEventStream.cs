// Stand-in for Xamarin.Mac's CoreServices.FSEventStream: the file events of this machine (a FileSystemWatcher on each path),
// gathered for the stream's latency and handed to Events on the main loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Foundation;

namespace CoreServices
{
	[Flags]
	public enum FSEventStreamCreateFlags : uint
	{
		FileEvents = 16,
	}

	[Flags]
	public enum FSEventStreamEventFlags : uint
	{
		ItemCreated = 0x100,
		ItemRemoved = 0x200,
		ItemRenamed = 0x800,
		ItemModified = 0x1000,
		ItemXattrMod = 0x8000,
		ItemIsFile = 0x10000,
		ItemIsDir = 0x20000,
	}

	public struct FSEvent
	{
		public string Path { get; internal set; }
		public FSEventStreamEventFlags Flags { get; internal set; }
		public ulong Id { get; internal set; }
	}

	public class FSEventStreamEventsArgs : EventArgs
	{
		public FSEventStreamEventsArgs (FSEvent[] events) { Events = events; }
		public FSEvent[] Events { get; }
	}

	public delegate void FSEventStreamEventsHandler (object sender, FSEventStreamEventsArgs args);

	public class FSEventStream : IDisposable
	{
		readonly string[] paths;
		readonly TimeSpan latency;
		readonly List<FileSystemWatcher> watchers = new List<FileSystemWatcher> ();
		readonly List<FSEvent> pending = new List<FSEvent> ();
		Timer flush;
		ulong lastId;

		public FSEventStream (string[] pathsToWatch, TimeSpan latency, FSEventStreamCreateFlags flags)
		{
			paths = pathsToWatch;
			this.latency = latency;
		}

		public event FSEventStreamEventsHandler Events;

		public void ScheduleWithRunLoop (NSRunLoop runLoop) { }

		public bool Start ()
		{
			foreach (var path in paths) {
				if (!Directory.Exists (path))
					continue;
				var watcher = new FileSystemWatcher (path) { IncludeSubdirectories = true };
				watcher.Created += (s, e) => Add (e.FullPath, FSEventStreamEventFlags.ItemCreated);
				watcher.Deleted += (s, e) => Add (e.FullPath, FSEventStreamEventFlags.ItemRemoved);
				watcher.Changed += (s, e) => Add (e.FullPath, FSEventStreamEventFlags.ItemModified);
				watcher.Renamed += (s, e) => {
					Add (e.OldFullPath, FSEventStreamEventFlags.ItemRenamed);
					Add (e.FullPath, FSEventStreamEventFlags.ItemRenamed);
				};
				watcher.EnableRaisingEvents = true;
				watchers.Add (watcher);
			}
			flush = new Timer (_ => Flush (), null, latency, latency);
			return true;
		}

		void Add (string path, FSEventStreamEventFlags flags)
		{
			lock (pending)
				pending.Add (new FSEvent { Path = path, Flags = flags | (Directory.Exists (path) ? FSEventStreamEventFlags.ItemIsDir : FSEventStreamEventFlags.ItemIsFile), Id = ++lastId });
		}

		void Flush ()
		{
			FSEvent[] events;
			lock (pending) {
				if (pending.Count == 0)
					return;
				events = pending.ToArray ();
				pending.Clear ();
			}
			NSRunLoop.Main.BeginInvoke (() => Events?.Invoke (this, new FSEventStreamEventsArgs (events)));
		}

		public void Stop ()
		{
			flush?.Dispose ();
			flush = null;
			foreach (var watcher in watchers)
				watcher.Dispose ();
			watchers.Clear ();
		}

		public void Dispose () => Stop ();
	}
}
