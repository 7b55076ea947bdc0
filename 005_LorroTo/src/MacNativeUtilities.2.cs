/*
 * Provides the Mac side of two native-utility interfaces. It returns a fixed decoded string and
 * formats sizes through a helper. It also watches one path with FSEvents and forwards created,
 * deleted and changed files to the listener given at construction. Its remaining duties are
 * opening a file through a Finder AppleScript, reporting free disk space and moving a file to the
 * Trash.
 */
using System;
using System.IO;
using AppKit;
using CoreServices;
using Foundation;
using ObjCRuntime;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
namespace LorroTo
{
    public class MacNativeUtilities : INativeCoreUtilities, INativeClientUtilities
    {
        /// <summary>
        /// Receives every file-system change found by the event stream.
        /// </summary>
        readonly _xx____x________x__x__x_ _listener;
        public MacNativeUtilities(_xx____x________x__x__x_ listener)
        {
            _listener = listener;
        }
        public string __x__xxx___xxx_xxx_xxxx_()
        {
            return Unscramble("CwuVBZ\\_\"j\u001F=*\u0003", "8°SÎ\u0092riz");
        }
        public string ____xx_xxxxxxxx__x___(long size)
        {
            return ___xx_xxxxxxxx___xxx_xx._xxx________xxxxxx__xxx(size);
        }
        FSEventStream _eventStream;
        /// <summary>
        /// Only one path is watched at a time: any earlier stream is stopped and disposed first.
        /// Events are batched with one second of latency, FileEvents asks for per-file entries, and
        /// callbacks arrive only while the calling thread's run loop runs.
        /// </summary>
        public void __x_xxx__xx__x_x____xxx(string path)
        {
            if (_eventStream != null)
            {
                _eventStream.Stop();
                _eventStream.Dispose();
            }
            _eventStream = new FSEventStream(
                new [] { path }, 
              TimeSpan.FromSeconds(1),
              FSEventStreamCreateFlags.FileEvents);
            _eventStream.Events += OnFileSystemEvents;
            _eventStream.ScheduleWithRunLoop(NSRunLoop.Current);
            _eventStream.Start();
        }
        void OnFileSystemEvents(object sender, FSEventStreamEventsArgs args)
        {
            // One event can carry several flags, and the if/else order picks a single kind.
            // Example: Created plus Modified is reported only as Created.
            foreach (var eventArgs in args.Events)
            {
                if (eventArgs.Flags.HasFlag(FSEventStreamEventFlags.ItemCreated))
                {
                    _listener.___x_xxx___xx____x_x_xxx(new ___x__xx_x_xx__xx___x___(){_x__xx_x____xxx__xxx_x__ = ____xxxxxx_xxxxxx______.Created, ___xx__xx_x_xxx__x_x__ = eventArgs.Path});
                }
                else if (eventArgs.Flags.HasFlag(FSEventStreamEventFlags.ItemRemoved))
                {
                    _listener.___x_xxx___xx____x_x_xxx(new ___x__xx_x_xx__xx___x___(){_x__xx_x____xxx__xxx_x__ = ____xxxxxx_xxxxxx______.Deleted, ___xx__xx_x_xxx__x_x__ = eventArgs.Path});
                }
                else if (eventArgs.Flags.HasFlag(FSEventStreamEventFlags.ItemModified) || eventArgs.Flags.HasFlag(FSEventStreamEventFlags.ItemXattrMod))
                {
                    _listener.___x_xxx___xx____x_x_xxx(new ___x__xx_x_xx__xx___x___(){_x__xx_x____xxx__xxx_x__ = ____xxxxxx_xxxxxx______.Changed, ___xx__xx_x_xxx__x_x__ = eventArgs.Path});
                }
                else if (eventArgs.Flags.HasFlag(FSEventStreamEventFlags.ItemRenamed))
                {
                    // A rename reports both the old and the new path. Whether a file exists now
                    // decides whether this path is treated as created or deleted.
                    if (File.Exists(eventArgs.Path))
                    {
                        _listener.___x_xxx___xx____x_x_xxx(new ___x__xx_x_xx__xx___x___(){_x__xx_x____xxx__xxx_x__ = ____xxxxxx_xxxxxx______.Created, ___xx__xx_x_xxx__x_x__ = eventArgs.Path});
                    }
                    else 
                    {
                        _listener.___x_xxx___xx____x_x_xxx(new ___x__xx_x_xx__xx___x___(){_x__xx_x____xxx__xxx_x__ = ____xxxxxx_xxxxxx______.Deleted, ___xx__xx_x_xxx__x_x__ = eventArgs.Path});
                    }
                }
            }
        }
        public void _x______xx__xxx_x_x_x_x(string filePath, bool option)
        {
            // Backslashes are doubled before quotes are escaped, so the escaping backslashes are
            // not doubled again. Example: a"b becomes a\"b. A null path becomes an empty string.
            var escapedPath = (filePath ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            // The bool is appended as the text "True" or "False", and any script error is
            // discarded through out _.
            new NSAppleScript("tell application \"Finder\" to open file \"" + escapedPath
                + Unscramble("®ººÀÛ\u008F×Ñ\u00ADª¡ùê", "¿nËMr²ñ²±§°")
                + Unscramble("BX('r8\u0010\u0017\u0002\u001C\u001Fâþø÷ñ\u0086\u008FòÒ¬\u00ADµ¥üÅ\u0098\u009CÚqld7rJOX_%h 0}\u0005-\u001D\u0015äâüµèÌ\u008A", "\u0097O-\"4¨Ê°")
                + option.ToString()).ExecuteAndReturnError(out _);
        }
        /// <summary>
        /// Returns the free size of the volume holding the path. On failure it logs and returns
        /// long.MaxValue, so a caller comparing against it sees unlimited space.
        /// </summary>
        public long _xxx__xxx__x_xxxxxxx_x__(string path)
        {
            var attributes = NSFileManager.DefaultManager.GetFileSystemAttributes(path, out var error);
            if (attributes == null)
            {
                Log.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("\u008F±¾²\u0080\u0088Ó\u008Em)wrj\u0005JA_$h<&<\u0007\u000E\\Y×îâù¼ÂÙÂÍÒ£í\u00A0³\u0087\u009B\u0095×\u0097u-gkCJU\u0019\u001E\u0015-'2[H", "4(¦Æ\r+î\u0011ì")
                    + path
                    + Unscramble("¡¥¯ÐÎå\u008BÛÊà©»¹°Ã\u008E\u0084\u009D sa5yQX^J\u001F", "iØ}Ár\u008BÔï\u0083ÆâI\u0008")
                    + (error == null ? Unscramble("ÞÂÒ©", "ò\u0098ÌXAj\u0002ì\t") : error.Description)), 109);
                return long.MaxValue;
            }
            return (long)attributes.FreeSize;
        }
        public bool ___x________xxx__x__x(string path)
        {
            // Always false for every path.
            return false;
        }
        public bool _xx__x_x___x_xx_x_x_x__(string path)
        {
            try
            {
                NSUrl url = NSUrl.FromFilename(path);
                NSArray array = NSArray.FromNSObjects(url);
                // RecycleUrls completes asynchronously and its callback ignores the result. True
                // therefore means only that the request was made without throwing, not that the
                // file reached the Trash.
                NSWorkspace.SharedWorkspace.RecycleUrls(array, (dictionary, error) =>
                {
                    // Callback will contain the files that were moved to the Trash,
                    // or an error:
                    return;
                });
                return true;
            }
            catch (Exception ex)
            {
                // Logs the path and the full exception text, then reports failure.
                Log.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(
                    Unscramble("\u000C(4;\u0015\u0018\u001A\u0015ï¨ì÷èÃÃÆ\u0099·¯§¹¹Ã\u009E\u0083\u0081iii5hL\n\\WI#m\u000F", ";\u0097<:¡o\u000B¾p\u001FÒ$"),
                    path,
                    Unscramble("U/br\u0004_Z\\`5+6%\0\u0006\u0014X\u001Dïã®»", "\u00AD×ã\u009ETè"),
                    $"{ex}")), 133);
                return false;
            }
        }
        static readonly ILogger Log = ___x__xxxxxx_x_x_xx_xx.GetLogger(
              Unscramble("S(\u0019\u0015aN?Iá,v", "u4U`"));
        /// <summary>
        /// Decodes strings the same way as the other Unscramble copies, with the same
        /// four-character key requirement.
        /// </summary>
        static string Unscramble(string text,string key)
        {
            char seed = (char)(key[0] + key[1]
                + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i]
                    ^(seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
