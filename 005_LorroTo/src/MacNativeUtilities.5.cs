using System;
using System.IO;
using AppKit;
using CoreServices;
using Foundation;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace LorroTo
{
	public class MacNativeUtilities : INativeCoreUtilities, INativeClientUtilities
	{
		private static readonly ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("", "`F×."));

		private readonly ____xxxxx_xx___xxxx__ _eventSink;

		private FSEventStream _eventStream;

		public MacNativeUtilities(____xxxxx_xx___xxxx__ eventSink)
		{
			_eventSink = eventSink;
		}

		public string _x__x_x__xx_xxxxx_xx_x_x()
		{
			return DecodeString("êÌÜÁÛ±¥°»Á¦\u008A\u0083\u0098", "ï\u0093|¢ßàv1ÐÑ");
		}

		public string ____x__xxxx_x_x__x_xxxxx(long size)
		{
			return __xx___x_x__xxxx__x_xxxx.__xx_x_xxxxxx___x_xxx__x(size);
		}

		public void _x_xx_xxxxx__xx_x_x_x_xx(string folderPath)
		{
			if (_eventStream != null)
			{
				_eventStream.Stop();
				_eventStream.Dispose();
			}
			string[] paths = new string[1] { folderPath };
			TimeSpan latency = TimeSpan.FromSeconds(1.0);
			_eventStream = new FSEventStream(paths, latency, FSEventStreamCreateFlags.FileEvents);
			_eventStream.Events += OnFileSystemEvents;
			_eventStream.ScheduleWithRunLoop(NSRunLoop.Current);
			_eventStream.Start();
		}

		private void OnFileSystemEvents(object sender, FSEventStreamEventsArgs args)
		{
			foreach (FSEvent @event in args.Events)
			{
				if (@event.Flags.HasFlag(FSEventStreamEventFlags.ItemCreated))
				{
					_eventSink._xxxx___x_xx_xx______xx_(new _xxxxx_xx_xxxxxx_____
					{
						__xx_x__xx__xxxxx___ = _x__xxx_xxx_xx___xxxx_x_._________x___x__xx___x__xx__,
						___xxx_x_x__x_xxxx_xxx_x = @event.Path
					});
				}
				else if (@event.Flags.HasFlag(FSEventStreamEventFlags.ItemRemoved))
				{
					_eventSink._xxxx___x_xx_xx______xx_(new _xxxxx_xx_xxxxxx_____
					{
						__xx_x__xx__xxxxx___ = _x__xxx_xxx_xx___xxxx_x_._____x___x__x_x__xx_x__x__,
						___xxx_x_x__x_xxxx_xxx_x = @event.Path
					});
				}
				else if (@event.Flags.HasFlag(FSEventStreamEventFlags.ItemModified) || @event.Flags.HasFlag(FSEventStreamEventFlags.ItemXattrMod))
				{
					_eventSink._xxxx___x_xx_xx______xx_(new _xxxxx_xx_xxxxxx_____
					{
						__xx_x__xx__xxxxx___ = _x__xxx_xxx_xx___xxxx_x_._x__x_xxxxxxx__xx_x__x_xx_x,
						___xxx_x_x__x_xxxx_xxx_x = @event.Path
					});
				}
				else if (@event.Flags.HasFlag(FSEventStreamEventFlags.ItemRenamed))
				{
					if (File.Exists(@event.Path))
					{
						_eventSink._xxxx___x_xx_xx______xx_(new _xxxxx_xx_xxxxxx_____
						{
							__xx_x__xx__xxxxx___ = _x__xxx_xxx_xx___xxxx_x_._________x___x__xx___x__xx__,
							___xxx_x_x__x_xxxx_xxx_x = @event.Path
						});
					}
					else
					{
						_eventSink._xxxx___x_xx_xx______xx_(new _xxxxx_xx_xxxxxx_____
						{
							__xx_x__xx__xxxxx___ = _x__xxx_xxx_xx___xxxx_x_._____x___x__x_x__xx_x__x__,
							___xxx_x_x__x_xxxx_xxx_x = @event.Path
						});
					}
				}
			}
		}

		public void _x__xx___xx__xxx_x__x_(string path, bool flag)
		{
			NSDictionary errorInfo;
			NSAppleScript script = new NSAppleScript(DecodeString("éÄÜ\u008F×û«§¶¼\u0092Ç\u009A\u009AÜ,[]Ji\u007F\u000ESU//qz", "\u0012ÉÄùv\\\u009Eø") + EscapeForAppleScript(path) + DecodeString("NZZàû¯÷ñÍÊÁ\u0099Ê", "N?¿\u001F¦D-") + DecodeString("\u00A0¾\u008E\u0085Ð\u0096\u008Eva}xC]YXPen\u00153\u000F\u000C\n\u0004_¤ÿý¹ÓÂÚ\u0095Ð¬©º½»Æ\u0082\u0092ÛbL~t{C_\u0014O-i", "Ë\u0002õ\u0011^") + flag);
			script.ExecuteAndReturnError(out errorInfo);
		}

		private static string EscapeForAppleScript(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		public long _________x__xx_x__xxxxx(string path)
		{
			NSError error;
			NSFileSystemAttributes fileSystemAttributes = NSFileManager.DefaultManager.GetFileSystemAttributes(path, out error);
			if (fileSystemAttributes == null)
			{
				Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "\u0091\u001B÷rLù[L¨") + path + DecodeString("AEO0.Å«ûê\u0080ÉÛÙÐã®¤½ÿ\u0092\u0082Ô\u009Eqx~j?", "`\u00A0\u0007Y¦") +
					((object)error == null ? DecodeString("", "óê\u00A0ê\u0019\u0086Øw8") : error.Description)), 109);
				return long.MaxValue;
			}
			return (long)fileSystemAttributes.FreeSize;
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)(((int)c + i * 7) % 255));
			}
			return new string(array);
		}

		public bool ___xxx_x_x_xxxxxxx____x_(string path)
		{
			return false;
		}

		public bool _xx_____xx_xx_xxxxxxxx__(string path)
		{
			try
			{
				NSUrl url = NSUrl.FromFilename(path);
				NSArray urls = NSArray.FromNSObjects<NSUrl>(new NSUrl[1] { url });
				NSWorkspace sharedWorkspace = NSWorkspace.SharedWorkspace;
				sharedWorkspace.RecycleUrls(urls, (newUrls, error) =>
				{
				});
				return true;
			}
			catch (Exception ex)
			{
				Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("]gEHDO+&>w=\u0004\u0019\u0014\u0012õ¨øþôÈÎ\u0092Í²¾§»»Ã\u009E\u009EØmhxp<x", "×a¤:FD"), path, DecodeString("¤!|`6iLN\u0012K%$760\u0006J\u0013\u0011\u0011¼\u00AD", "÷1%«\u009A\t\u0081R?"), $"{ex}")), 134);
				return false;
			}
		}
	}
}
