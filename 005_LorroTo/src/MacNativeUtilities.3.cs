using System;

using AppKit;
using CoreServices;
using Foundation;

using WelreLio;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.Resources.Strings;

namespace LorroTo
{
	public class MacNativeUtilities : INativeCoreUtilities, WelreLio.__x__x_xx____x______x_x_.INativeClientUtilities
	{
		private readonly WelreLio.__x__x_xx____x______x_x_.__xxxxxx_x__xx___x_x____ changeHandler;

		private FSEventStream eventStream;

		public MacNativeUtilities(WelreLio.__x__x_xx____x______x_x_.__xxxxxx_x__xx___x_x____ handler)
		{
			changeHandler = handler;
		}

		public string ___xxxx__x____x___x()
		{
			return Unscramble("'\u0013\u0011òîæðÃÆ\u008EûÙ¶¯", "µp\u00AD\u009B¨éLì\u001FvÙI\u00A0\u0015W\u000BÕLº");
		}

		public string _xxx___x_xx_________x_xx(long value)
		{
			return WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__._x_xx__xx__x_xxxxxxx__x(value);
		}

		public void _x___xxx__x_x_x_x_xxx_x(string path)
		{
			if (eventStream != null)
			{
				eventStream.Stop();
				((global::ObjCRuntime.DisposableObject)eventStream).Dispose();
			}

			eventStream = new global::CoreServices.FSEventStream(new string[]
			{
				path
			}, global::System.TimeSpan.FromSeconds(1.0), global::CoreServices.FSEventStreamCreateFlags.FileEvents);
			eventStream.Events += new global::CoreServices.FSEventStreamEventsHandler(OnFileSystemEvents);
			eventStream.ScheduleWithRunLoop(NSRunLoop.Current);
			eventStream.Start();
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void OnFileSystemEvents(object sender, FSEventStreamEventsArgs args)
		{
			foreach (FSEvent fsEvent in args.Events)
			{
				if (fsEvent.Flags.HasFlag(FSEventStreamEventFlags.ItemCreated))
				{
					changeHandler.__x__x__x_xx_____xx___x(new WelreLio.__x__x_xx____x______x_x_.___x_x_xxxx__x________xx()
					{
						___xx__xxx_x__x__xxxx_ = WelreLio.__x__x_xx____x______x_x_._xxx_x__x_xxx_xxxx____.Created,
						__xxxxx____x__xxxx__x_xx = fsEvent.Path,
					});
				}
				else if (fsEvent.Flags.HasFlag(FSEventStreamEventFlags.ItemRemoved))
				{
					changeHandler.__x__x__x_xx_____xx___x(new WelreLio.__x__x_xx____x______x_x_.___x_x_xxxx__x________xx()
					{
						___xx__xxx_x__x__xxxx_ = WelreLio.__x__x_xx____x______x_x_._xxx_x__x_xxx_xxxx____.Deleted,
						__xxxxx____x__xxxx__x_xx = fsEvent.Path,
					});
				}
				else if (fsEvent.Flags.HasFlag(FSEventStreamEventFlags.ItemModified) || fsEvent.Flags.HasFlag(FSEventStreamEventFlags.ItemXattrMod))
				{
					changeHandler.__x__x__x_xx_____xx___x(new WelreLio.__x__x_xx____x______x_x_.___x_x_xxxx__x________xx()
					{
						___xx__xxx_x__x__xxxx_ = WelreLio.__x__x_xx____x______x_x_._xxx_x__x_xxx_xxxx____.Modified,
						__xxxxx____x__xxxx__x_xx = fsEvent.Path,
					});
				}
				else if (fsEvent.Flags.HasFlag(FSEventStreamEventFlags.ItemRenamed))
				{
					if (System.IO.File.Exists(fsEvent.Path))
					{
						changeHandler.__x__x__x_xx_____xx___x(new WelreLio.__x__x_xx____x______x_x_.___x_x_xxxx__x________xx()
						{
							___xx__xxx_x__x__xxxx_ = WelreLio.__x__x_xx____x______x_x_._xxx_x__x_xxx_xxxx____.Created,
							__xxxxx____x__xxxx__x_xx = fsEvent.Path,
						});
					}
					else
					{
						changeHandler.__x__x__x_xx_____xx___x(new WelreLio.__x__x_xx____x______x_x_.___x_x_xxxx__x________xx()
						{
							___xx__xxx_x__x__xxxx_ = WelreLio.__x__x_xx____x______x_x_._xxx_x__x_xxx_xxxx____.Deleted,
							__xxxxx____x__xxxx__x_xx = fsEvent.Path,
						});
					}
				}
			}
		}

		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Log = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_
			.GetLogger(Unscramble("¡\u0094aI`xIIcT_m\u00040,6\u0010\u00087\u0014ðìÅã÷Éßú×±¤", "\u009Fw\u009BCY²"));

		#region INativeClientUtilities

		public void ___xx___x___xx_xx__x__xx(string text, bool flag)
		{
			NSDictionary errorInfo;
			new NSAppleScript(Unscramble(aqtMAvV.djOSFat, "%»µ.@m") +
				text?.Replace("\\", "\\\\").Replace("\"", "\\\"") + Unscramble("ÉÛÙ`{/wqMJA\u0019J", "Å¸b\u000B\u001C") + Unscramble(kjYvGyq.oecZsKy, omerZXc.dFKkKvK) +
				flag.ToString()).ExecuteAndReturnError(out errorInfo);
		}

		public long _x_x_______xxxxxx_____xx(string path)
		{
			NSError error;
			NSFileSystemAttributes attributes = NSFileManager.DefaultManager.GetFileSystemAttributes(path, out error);
			if (attributes == null)
			{
				Log.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___
				.___xx_xx_xx__x_xxxxxx_x_(Unscramble("ÛÅÂÞÜ¤çººü\u0084\u008F\u0085Øfukp<PZP[Zhm\u00032\u000E\u0005P\u0016\röùþÿ\u0081ÜÇÓÏ¡ë»ªÀ\u0094\u009E\u0094\u009Fa%2IASF\u000F\u001C", "\u0001%H/x") + path +
				Unscramble(wqkzWpQ.iRGAlcE, "ñe F=8zTk¯\u0004d") + ((error == null) ? Unscramble("ÄÄÔÓ", "`\u009FVT\u0017S>Ã#") : error.Description), new object[] { }), 110);

				return long.MaxValue;
			}
			return (long)attributes.FreeSize;
		}

		public bool __x_x__xxx_xxx______xx_(string path)
		{
			return false;
		}

		public bool __x____x__xxxx____xxxx_(string path)
		{
			try
			{
				NSUrl url = NSUrl.FromFilename(path);
				NSArray urls = NSArray.FromNSObjects(url);

				AppKit.NSWorkspace.SharedWorkspace.RecycleUrls(urls, delegate(Foundation.NSDictionary newUrls, Foundation.NSError error) {});
				return true;
			}
			catch (Exception ex)
			{
				Log.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___
				.___xx_xx_xx__x_xxxxxx_x_(Unscramble("fRR]O2$;5B\n\u0011\u0002\u0019íø³íÉÁÃÓ\u009D°¹«°\u008E\u0080Î\u0081\u0093$f}oE\u0007u", "w?\u0093ØYÁ[^è") + path +
				Unscramble("«Ýqc3nIM\u000FDX'215\u0005G\u000C\u001C\u0012¹ª", nteGhgk.MANUiuz) + $"{ex}", new object[] { }), 134);

				return false;
			}
		}
		#endregion
	}
}
