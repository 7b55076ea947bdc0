/*
 * Carries file-system change events (a path plus a change kind) to processors that feed a
 * synchronization service. The null processor ignores events, and its pause scope does nothing.
 * The queued processor resolves each event's path through the client logic. While it is paused it
 * drops events it cannot resolve and events for folders under a keyed pause, then hands the rest
 * to a queue whose callback triggers the sync service. Pauses are taken by disposing a scope, so
 * each pause must be paired with a resume. A separate static table holds encoded name/value pairs
 * built once, when the class is first used.
 */
namespace WelreLio.___x___________xx_x_xx
{
    using System;
    using System.Collections.Generic;

    public class FileSystemEvent
    {
        public string Path
        {
            get;
            set;
        }

        public __xxx_____x___x__xx__xxx ChangeType
        {
            get;
            set;
        }
    }

    public class NullFileSystemEventProcessor : IFileSystemEventProcessor
    {
        public IDisposable __x_xx__x__x_x__x_x_xxx(Tuple<Guid, Guid> folderKey)
        {
            return new EmptyScope();
        }

        public void _x_xx__x___xx_xx_xx_xx_x(FileSystemEvent fileSystemEvent)
        {
        }

        private sealed class EmptyScope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }

    public class QueuedFileSystemEventProcessor : IFileSystemEventProcessor
    {
        /// <summary>
        /// Built with 1 and ProcessQueued as its callback, so queued events reach the sync service
        /// through that method.
        /// </summary>
        private readonly WelreLio._x_______xxx_xxx__x_x_._xxx_x_xxxx___x_xxx__x_<FileSystemEvent> _queue;

        private readonly IClientLogic _clientLogic;

        /// <summary>
        /// Lazy, so the sync service is looked up through the resolver on first use rather than in
        /// the constructor.
        /// </summary>
        private readonly Lazy<___x_x__xxxxxxxx_xx_xxx_> _syncService;

        /// <summary>
        /// Can hold duplicates: pausing the same folder twice adds it twice, and each resume
        /// removes only one occurrence.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _pausedFolders;

        public QueuedFileSystemEventProcessor(WelreLio.Core.IDependencyResolver dependencyResolver, IClientLogic clientLogic)
        {
            this._clientLogic = clientLogic;
            this._syncService = new Lazy<___x_x__xxxxxxxx_xx_xxx_>(() => dependencyResolver._xx__x__x_xxx_x___xxxx_x<___x_x__xxxxxxxx_xx_xxx_>());
            this._queue = new WelreLio._x_______xxx_xxx__x_x_._xxx_x_xxxx___x_xxx__x_<FileSystemEvent>(1, this.ProcessQueued);
            this._pausedFolders = new List<Tuple<Guid, Guid>>();
        }

        protected bool IsPaused
        {
            get
            {
                return this._queue.___x_xx__xx_x_xxxx_x_xxx;
            }
        }

        /// <summary>
        /// A null key calls the queue's pause method without marking any folder.
        /// </summary>
        public IDisposable __x_xx__x__x_x__x_x_xxx(Tuple<Guid, Guid> folderKey = null)
        {
            return new PauseScope(this, folderKey);
        }

        protected void Pause(Tuple<Guid, Guid> folderKey)
        {
            this._queue._xxxx__xx_x__x_x_x__xx_x();
            if (folderKey != null)
            {
                this._pausedFolders.Add(folderKey);
            }
        }

        protected void Resume(Tuple<Guid, Guid> folderKey)
        {
            this._queue._____x_____x_x_xx__x___x();
            if (folderKey != null)
            {
                this._pausedFolders.Remove(folderKey);
            }
        }

        /// <summary>
        /// When not paused, the event is queued with no path lookup. When paused, it is dropped if
        /// the client logic cannot resolve the path or if the resolved folder's key pair is in the
        /// paused list. Otherwise it is still queued.
        /// </summary>
        public void _x_xx__x___xx_xx_xx_xx_x(FileSystemEvent fileSystemEvent)
        {
            if (this.IsPaused)
            {
                WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx folder;
                string firstPart;
                string secondPart;
                Guid folderId;
                string thirdPart;
                if (!this._clientLogic.___xx_xx__x_x____xxx___(fileSystemEvent.Path, out firstPart, out secondPart, out folderId, out thirdPart, out folder))
                {
                    return;
                }
                // Tuple equality compares the two Guids by value, so a freshly built tuple matches
                // a stored key.
                if (this._pausedFolders.Contains(new Tuple<Guid, Guid>(folder._x__x_x__x__xx___xx_x_, folder._xx___x_xx____x___)))
                {
                    return;
                }
            }
            this._queue._x_x____xx_x_x_xxxxxx_x_(fileSystemEvent);
        }

        /// <summary>
        /// Resolves the path a second time. Events whose path no longer resolves are dropped here.
        /// </summary>
        private void ProcessQueued(FileSystemEvent fileSystemEvent)
        {
            Guid folderId;
            WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx folder;
            string firstPart;
            string secondPart;
            string thirdPart;
            if (!this._clientLogic.___xx_xx__x_x____xxx___(fileSystemEvent.Path, out firstPart, out secondPart, out folderId, out thirdPart, out folder))
            {
                return;
            }
            // Only this one change kind first passes the path to the sync service on its own.
            if (fileSystemEvent.ChangeType == __xxx_____x___x__xx__xxx.___xxxx__x_xxx__xx_____x)
            {
                this._syncService.Value.____x____xx_x__xxx__xxx(fileSystemEvent.Path);
            }
            // Every resolved event ends in this call with the folder id, the folder and -1 cast to
            // the enum type.
            this._syncService.Value._x___xx_xxxxxx_x____xx__(folderId, unchecked((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__)(-1)), folder);
        }

        /// <summary>
        /// The constructor pauses at once and Dispose resumes with the same key, so nested scopes
        /// resume in turn.
        /// </summary>
        public sealed class PauseScope : IDisposable
        {
            private readonly QueuedFileSystemEventProcessor _processor;

            private readonly Tuple<Guid, Guid> _folderKey;

            public PauseScope(QueuedFileSystemEventProcessor processor, Tuple<Guid, Guid> folderKey)
            {
                this._processor = processor;
                this._folderKey = folderKey;
                processor.Pause(folderKey);
            }

            public void Dispose()
            {
                this._processor.Resume(this._folderKey);
            }
        }
    }

    /// <summary>
    /// Entries is laid out as alternating name and value slots. Entry 2i is a name and entry 2i+1
    /// is its value.
    /// </summary>
    public static class EncodedStringTable
    {
        public static int Count
        {
            get
            {
                // Integer division counts pairs; 20 slots give 10 pairs.
                return Entries.Length / 2;
            }
        }

        public static string GetName(int index)
        {
            return Entries[index * 2];
        }

        /// <summary>
        /// The seed is the sum of the key's first four character codes. Each character is then
        /// XORed with (seed + 7i) % 255. For example, with seed 100 the character at i = 2 is XORed
        /// with 114.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }

        public static WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____ GetValue(int index)
        {
            string text = Entries[index * 2 + 1];
            // A null value slot, such as the last entry, returns a fixed static member instead of
            // being converted.
            if (text == null)
            {
                return WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____.__x__xxx_xxx_x_xx___x__x;
            }
            return WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____._x__xx_x_x_xx__xxx_x__x_(text, WelreLio._xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____._x_xxxx__xxxx_x__x__x_);
        }

        private static string[] Entries = new string[]
        {
            Decode(" \u001Cä", ""),
            Decode("", "ëµà\u008FTxTð3|pv"),
            Decode("1÷íýýÄ", ""),
            Decode("\u001BY {bkR", "\u0013Ð.&\u0083ËÑZ"),
            Decode("#ääãùê", ""),
            Decode("ð¾Õ\u0089ßÇÊ", ""),
            Decode("ÕÍÁÙÓ", "5z¬>j\u00AD²"),
            Decode("|^]LK²¹", "P\u0006¶Rb\u0084¤Á"),
            Decode("\u0081¿±¾\u008C", ""),
            Decode("", "\u0092I>\u0006\"WÜãb"),
            Decode("ÂøÅÇ", ""),
            Decode("", "¹ºwÀ¹\u0001ä"),
            Decode("r[K ", ""),
            Decode("\u001Apw~e:\u0005", "Åxh\u0092F¾\u009E7-"),
            Decode("ÿÓ\u00A0¢µ¶", ""),
            Decode("th\u0004\\C\u0018²", ""),
            Decode("~FYQ!?", "\u008FtYÊ"),
            Decode("", ""),
            Decode("", "uq\u0001øk¹"),
            null
        };
    }
}
