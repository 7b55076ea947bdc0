/*
 * Turns file system events into file-id updates, and also offers a processor that ignores events
 * and a table of named text matchers. FileIdClientProcessor queues each event in ProcessEvent. The
 * queue's HandleEvent resolves the event's path and updates the file id. SuspendProcessing returns
 * a scope that suspends the queue and drops events for one (BrainId, ThoughtId) entry until the
 * scope is disposed. TestMessages keeps names and patterns as alternating pairs and builds a
 * matcher on request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Threading;
using WelreLio.FileSystem;
using WelreLio.Sync;
using WelreLio.Storage;
using WelreLio.Logic;
using WelreLio.Common;
using WelreLio.Audit;
using WelreLio.Audit.Serializable;

namespace WelreLio.LinuxClient
{
    #region File system events.

    public class FileSystemEventData
    {
        public string Path { get; set; }

        public FileSystemEventKind Kind { get; set; }
    }

    #endregion

    #region FileSystemEventProcessor

    /// <summary>
    /// Meets IFileSystemEventProcessor while doing nothing: it discards events, and its suspension
    /// scopes have no effect.
    /// </summary>
    public class NullFileSystemEventProcessor : IFileSystemEventProcessor
    {
        public IDisposable SuspendProcessing(Tuple<Guid, Guid> entry)
        {
            return new EmptyScope();
        }

        private class EmptyScope : IDisposable
        {
            public void Dispose()
            {
            }
        }

        public void ProcessEvent(FileSystemEventData eventData)
        {
        }
    }

    #endregion

    #region FileIdClientProcessor

    public class FileIdClientProcessor : IFileSystemEventProcessor
    {
        private readonly SuspendableWorkQueue<FileSystemEventData> _queue;

        private readonly IClientLogic _clientLogic;

        /// <summary>
        /// Lazy puts off resolving the FileIdManager until the first queued event is handled,
        /// instead of resolving it at construction.
        /// </summary>
        private readonly Lazy<FileIdManager> _fileIdManager;

        public FileIdClientProcessor(IDependencyResolver resolver, IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;
            _fileIdManager = new Lazy<FileIdManager>(() => resolver.Resolve<FileIdManager>());
            _queue = new SuspendableWorkQueue<FileSystemEventData>(1, HandleEvent);
        }

        protected bool IsSuspended => _queue.IsSuspended;

        /// <summary>
        /// Each returned scope must be disposed to resume the queue and remove the entry it added.
        /// </summary>
        public IDisposable SuspendProcessing(Tuple<Guid, Guid> entry = null)
        {
            return new SuspendScope(this, entry);
        }

        public sealed class SuspendScope : IDisposable
        {
            private readonly FileIdClientProcessor _processor;
            private readonly Tuple<Guid, Guid> _entry;

            public SuspendScope(FileIdClientProcessor processor, Tuple<Guid, Guid> entry)
            {
                _processor = processor;
                _entry = entry;
                processor.BeginSuspend(entry);
            }

            public void Dispose()
            {
                _processor.EndSuspend(_entry);
            }
        }

        protected void BeginSuspend(Tuple<Guid, Guid> entry)
        {
            _queue.Suspend();
            if (entry != null) _suppressedEntries.Add(entry);
        }

        /// <summary>
        /// Tuples compare by value, so the new pair built in ProcessEvent matches a stored one. The
        /// list keeps duplicates, and each EndSuspend removes only one of them, so nested scopes on
        /// the same entry keep it suppressed until the last scope ends.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _suppressedEntries = new List<Tuple<Guid, Guid>>();

        protected void EndSuspend(Tuple<Guid, Guid> entry)
        {
            _queue.Resume();
            if (entry != null) _suppressedEntries.Remove(entry);
        }

        public void ProcessEvent(FileSystemEventData eventData)
        {
            // While suspended, events whose path cannot be resolved are dropped, and so are events
            // for a suppressed entry; all other events are still enqueued.
            if (IsSuspended)
            {
                if (!_clientLogic.TryResolvePath(eventData.Path, out _, out _, out var entryId, out var label, out var reference)) return;
                if (_suppressedEntries.Contains(new Tuple<Guid, Guid>(reference.BrainId, reference.ThoughtId))) return;
            }
            _queue.Enqueue(eventData);
        }

        private void HandleEvent(FileSystemEventData eventData)
        {
            if (!_clientLogic.TryResolvePath(eventData.Path, out _, out _, out var entryId, out var label, out var reference)) return;
            // For a rename, the manager forgets the event's path before the file id is updated for
            // the resolved entry.
            if (eventData.Kind == FileSystemEventKind.Renamed)
            {
                _fileIdManager.Value.ForgetPath(eventData.Path);
            }
            _fileIdManager.Value.UpdateFileId(entryId, WelreLio.Common.FileRecord.Details.Origin.None, reference);
        }
    }

    #endregion

    #region Messages.

    public static class TestMessages
    {
        /// <summary>
        /// The amount of messages there are.
        /// </summary>
        public static int Count
        {
            // The 20 entries give 10 name and pattern pairs.
            get { return Entries.Length / 2; }
        }

        public static string GetName(int index)
        {
            return Entries[(index * 2) + 0];
        }

        /// <summary>
        /// Odd slots hold patterns, and a null pattern gives TextMatcher.None without calling
        /// Create. Example: index 9 reads Entries[19], the trailing null, so it returns None.
        /// </summary>
        public static Matching.TextMatcher GetMatcher(int index)
        {
            var pattern = Entries[(index * 2) + 1];
            if (pattern == null)
                return Matching.TextMatcher.None;
            return Matching.TextMatcher.Create(pattern, Matching.TextMatcher.DefaultOptions);
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters. Running it twice with the same key gives the text back. Example:
        /// with a seed of 10, the character at index 2 is XORed with 24.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Even slots hold names and odd slots hold patterns, which GetName and GetMatcher read in
        /// pairs; static initialization decodes every string once.
        /// </summary>
        private static string[] Entries = new[]
        {
            Decode("ÁÿÅ", "Kj.¯¥RìÛ\u0096RJ"),
            Decode("", "æ\u0093l¦B\u00ADv"),
            Decode(">\n\u001Eèêñ", ""),
            Decode("F\n\u0015L·¸¿", "\u0086â¥Vq127\u0089õ¾²Å\u00A0\u009E"),
            Decode("", "òÍ¤l1¬\u008A\u0011®ó"),
            Decode("L\u0012Iå»£®", "\u0097¦Pà*F"),
            Decode("", ""),
            Decode("", "§¯F\u0011Âè:\u0087bË\u0014Ìq"),
            Decode("", "Þ0J\u0088è\u0093¬çm"),
            Decode("[O¶µ¤«\u0092", ""),
            Decode("\u001F78\u000C", "MÆ(\u000FV¤\u001FÁnîQ"),
            Decode("k\u007FfeTSB", "\u0094¬`¦ó\u008BKi§{"),
            Decode("(\u001D\r\u001A", "H9m{Å¦jå»/Zz\u0017\"Ø?"),
            Decode("", ""),
            Decode("e]^(/ ", "ù\u0084Kb\u000Eª,7f~"),
            Decode("\u001B\t'}d9Q", ",\\O`\u0083xÁ,¶"),
            Decode("ÚúõÍÍÛ", "aê\u00100oþ\\"),
            Decode("", ""),
            Decode("Ogas", ""),
            null
        };
    }

    #endregion
}
