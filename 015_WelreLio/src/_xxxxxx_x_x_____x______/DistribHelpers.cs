using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio._xxxxxx_x_x_____x______;
using WelreLio.__x___x___x____x_______._xx____x_xxxxx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Xwt;
using Xwt.Drawing;
using RectangleF = CoreFx.System.Drawing.RectangleF;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public static class DistribHelpers
    {
		private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\t{AU/#%1:\u0015", "\u000C|\u0088¥F2G\u008Eâ5Þ"));
		private static HashSet<string> resourceNames;
		private static Image cropIcon;
		private static bool dialogShowing = false;

        public static bool ___xx__xx_x___x__xx_x_(string resourceName)
		{
			if (resourceNames == null)
			{
				string[] names = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
				resourceNames = new HashSet<string>();
				foreach (string name in names)
				{
					resourceNames.Add(name);
				}
			}
			return resourceNames.Contains(resourceName);
        }

        private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
		public static Image _xx_x__x___xxxx_x___xx_(string resourceName, bool adjustForTheme = true)
		{
			if (imageCache.ContainsKey(resourceName))
			{
				return imageCache[resourceName];
			}
			Image image = ___xxxx_x_x_xx__x_____x.Images._______x__xx____xx____x(resourceName);
			if (adjustForTheme)
			{
				if (___xxxx_x_x_xx__x_____x.Platform.__x_xx_xxx______x____x() || ___xxxx_x_x_xx__x_____x.____xx_____xxx___xxx_xx)
				{
					Image image2 = ___xxxx_x_x_xx__x_____x.Platform.____x_x_xx_xxxxxxxxxx_x(image);
					image.Dispose();
					image = image2;
				}
			}
			imageCache.Add(resourceName, image);
			return image;
		}

		public static Color _x_x_x__xxx_x_xxx__x__x_(Color color)
		{
			color.Red = 1.0 - color.Red;
			color.Green = 1.0 - color.Green;
			color.Blue = 1.0 - color.Blue;
			return color;
		}

		public static Color _xx_xxx_x_x______x______(Color background)
		{
			if (background.Brightness > 0.5)
			{
				return Colors.Black;
			}
			return Colors.White;
        }

		public static Color _xx__x__x_x__xx_x_x_x(Color color)
		{
			if (___xxxx_x_x_xx__x_____x.Platform.__x_xx_xxx______x____x() || ___xxxx_x_x_xx__x_____x.____xx_____xxx___xxx_xx)
			{
				if (color.Brightness <= 0.17647058823529416)
				{
					return _x_x_xx_x__xx___x_xxx_.__xx_xxx__xxxxx___x___x_;
				}
			}
			else if (color.Brightness >= 0.8235294117647058)
			{
				return _x_x_xx_x__xx___x_xxx_.__xx_xxx__xxxxx___x___x_;
			}
			return color;
		}

        public static string[] __x__x_xx__xx_xxx__xx__x()
		{
			NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
			List<string> list = new List<string>();
			foreach (NetworkInterface networkInterface in interfaces)
			{
				string address = networkInterface.GetPhysicalAddress().ToString();
				if (address.Length > 0)
				{
					list.Add(address);
				}
			}
			if (list.Count == 0)
			{
				throw new Exception(DecodeString("iWT(.6y\u0014\u0008N\u0012\u0019÷ªÜÙÜ\u0086ÌÐß°¬£¤ð", "Æ®ÉïÐ"));
			}
			return list.ToArray();
        }

		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		public static void _x_x_x___x_xxxxx_x__x_x_(string url, bool openOtherLinks = true)
		{
			if (url.StartsWith(WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx._x___xx______x___x_xx_xx))
			{
				_x_xxx_xxx___xx___xxxxx_.__x_x____x__x_x_xxx__x_(url);
				return;
			}
			if (url.StartsWith(WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx._____xx__xxxx_x_xxx____))
			{
				_x_xxx_xxx___xx___xxxxx_.__x___xx__xx__xx_x__x___(new string[] { url.Substring(WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx._____xx__xxxx_x_xxx____.Length) });
				return;
			}
			if (url.StartsWith(WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx))
			{
				_x_xxx_xxx___xx___xxxxx_._xxx_____x_x__xx_(url);
				return;
			}
			if (openOtherLinks)
			{
				ShowActionMessage(___xxxx_x_x_xx__x_____x.Platform._x___xx___x____xx____x_x(url));
			}
        }

		public static void _xxxx____x__x__x__xx_(string path)
		{
            __x_x__xxx_x__xx_xx_x_x_ action;
            if (path.EndsWith(WelreLio._x__xx_xxx___x_xxxxx__xx.__x_xxx____x_xx_x_x__x_x._x__xxxxx___x_xx_x_x_x__, StringComparison.OrdinalIgnoreCase))
            {
                action = __x_x__xxx_x__xx_xx_x_x_._x___xxx_x_x__xxxx_xx_;
            }
            else
            {
                action = ___xxxx_x_x_xx__x_____x.Platform._x_xx_xx_____x____x__xxx(path);
            }
			ShowActionMessage(action);
		}

		private static void ShowActionMessage(__x_x__xxx_x__xx_xx_x_x_ action)
		{
			if (action == __x_x__xxx_x__xx_xx_x_x_.__x__x_xx__xx____x___x__)
			{
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("±axaxGB\0tH7+202\u0003\u0003\0UÁèþùñÑãÃß¯\u0085¦¥®\u008D\u0085\u0095¿hdj", "Æë\u0001I¢4\u001Fýå"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("éÎÁÊ¡\u00A0«û\u009D\u0097\u009E\u0090\u009Bhjk{h\riPVQ)9\u001B+\u0007\u0007=\u001E\röåýýçÁÃÓ", "-ßw MÔ\u001CK`"), 1, false));
			}
			else if (action == __x_x__xxx_x__xx_xx_x_x_._xxx____xxxxx_xx_x___xx)
			{
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ò£¾§º\u0085\u008CÞ¶\u008ArlwsOL^C\u0010\u000B#\u0012*\u0011\u0004\u0006\u0015\u001Cðâý÷áÔÝÚßª«¥½»", "ð\u008B\u0086¼"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("'\u0014\u000B\u000CçêñµãÝÄÖÝ\u00AD¡¶´\u0095Æ¡\u0099¼u|\u007FsBI[_R*\n!*\u000F\u0004\u0007\u0014\u0008æî", "¹_4\u001DÂöÝ\u0094"), 1, false));
			}
			else if (action == __x_x__xxx_x__xx_xx_x_x_._xxxx__xx___xx_x__x___xx)
			{
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "PþQý\u0011²6"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("¹\u009Epyp\u007Fz\u0008l@O#*8:;\u000B\u0018]/ïãáùêÊîÀË¯µ\u0081¥¹\u008D\u0083\u009F\u009F", "øîÞ.\u001EäAÇå%"), 1, false));
			}
			else if (action == __x_x__xxx_x__xx_xx_x_x_._x___xxx_x_x__xxxx_xx_)
			{
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("«\u0088\u0087\u0088bmt6^RYUX*$59*K)\u001D\u0019óñÿâøÀíÛÕ¥", "ó[½Ùõ\u0085-_1D\u00A0U\u0090"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("àÑÈ±¨·²ð¤\u0098\u0087\u009Baa}rpQ\u0002vT\":6&)\u0001\u000F4\u0010ìâ", "QáË®\u0092ü^\u001Eë»\u0087\\t"), 1, false));
			}
		}

		public static string _xxxxx_x__xx__x_x_x_xxx { get; set; }

		private static Tuple<bool, string, bool> ShowReportDialog(Tuple<bool, Guid> request)
		{
			TaskCompletionSource<Tuple<bool, string, bool>> taskCompletionSource = new TaskCompletionSource<Tuple<bool, string, bool>>();
			Tuple<bool, string, bool> result;
			if (dialogShowing)
			{
				logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "«\u009A.ÚA"), Array.Empty<object>()), 149);
				result = new Tuple<bool, string, bool>(false, "", false);
            }
            else
            {
                dialogShowing = true;
                Xwt.Application.ExecuteOnApplicationThread(delegate
				{
					__x_xxxxxx____xxxxxxx_xx dialog = new __x_xxxxxx____xxxxxxx_xx(request.Item1, request.Item2);
					string command = dialog._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
					taskCompletionSource.SetResult(new Tuple<bool, string, bool>(dialog._xxx_xx_xx____x_x___x___, dialog.____xx__x_x___x_xxxxx___, command == WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 0, false)));
				}, true);
				result = taskCompletionSource.Task.Result;
				dialogShowing = false;
			}
			return result;
		}

		private static void CloseApplication()
		{
			if (!___xxxx_x_x_xx__x_____x.Platform._xx_x____x_x___x_x_x_x__(false))
			{
				___xxxx_x_x_xx__x_____x._x_xx__x__x_xx_x__xxx_x(true, false, true, true, false);
			}
		}

		public static void _x______x_______xx____x(string source, Exception exception, bool isTerminating)
		{
			try
			{
				HandleCrash(source, exception, isTerminating);
			}
			catch (Exception ex)
			{
				string message = ex.GetType().FullName + DecodeString("¡üçäòÓÅ\u0092Î¨®¢°ü\u008B\u008B\u009F\u009Cln`r<VDYYQ\"!1?B\u000C\u0008\u0014\u001BõøúõÏ\u0086\u008FùÏ\u00AD¬»·ÚÇ", "\u0003]I×") + source + DecodeString("AT2ñÝõåóÌÂÒÖûè", "eÝ\u000B\u001FÌá\u0006") + $"{isTerminating}" + DecodeString("\t\u000C|H(/&8<\u0008K7\u0001ãâþáõÌÄ\u008B\u0098", "xªv\u008BÌ@CyBÓ\u009E\u009E§") + $"{exception}";
				Console.WriteLine(message);
				logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(message, Array.Empty<object>()), 190);
				throw;
			}
		}

		private static void HandleCrash(string source, Exception exception, bool isTerminating)
		{
			if (___xxxx_x_x_xx__x_____x._xx__x_xx__x_xxxxxx___x_ == null)
			{
				throw exception;
			}
			try
			{
				_x_xxx_xxx___xx___xxxxx_.__x__x__xxxxxx__x___x___(false);
			}
			catch (Exception)
			{
				logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "2YýºÏ\u000CË\u0084"), Array.Empty<object>()), 206);
			}
			string text = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows ? DecodeString("«mevvWT", "") : DecodeString("ÀÕØ\u008D\u009A", "");
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(DecodeString("", "K\t\rjáC\u0099\u0007¸") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("\u0090", "P¤9\u0082±\u008F") + text + DecodeString("73\u0005", "") + _xxxxx_x__xx__x_x_x_xxx + Environment.NewLine);
			stringBuilder.Append(DateTime.UtcNow.ToString(DecodeString("16/$I&?Täã®ÝÔ\u0099ÇÜ\u0082Ìµ", "8\u001A\u009BZ'}\u0012vm×)G8c²")) + Environment.NewLine);
			stringBuilder.Append(DecodeString("", "Gv\u0096\u0090OàéâÔ¿q\"@") + source + DecodeString("", "LÓFj") + isTerminating.ToString() + Environment.NewLine);
			stringBuilder.Append(((exception != null) ? exception.ToString() : null) + Environment.NewLine);
            string crashFolder = ___xxxx_x_x_xx__x_____x._xx__x_xx__x_xxxxxx___x_._x_x__xxx_x_____x__x__x_();
			string logFolder = ___xxxx_x_x_xx__x_____x._xx__x_xx__x_xxxxxx___x_._x__x_x_x_xx___x_xx_xx__();
			Directory.CreateDirectory(crashFolder);
			string crashFile = System.IO.Path.Combine(crashFolder, string.Format(DecodeString(":ôÿûéðÌÀØÌ±\u0093¨êÛ\u0091\u0096\u008F\u0084(A^7ELp~ui&?t\u0013\u0014\u0013[\u0010ìí", ""), DateTime.UtcNow));
			string logFile = System.IO.Path.Combine(logFolder, DecodeString("", ""));
			if (exception is ReflectionTypeLoadException typeLoadException)
			{
				Exception[] loaderExceptions = typeLoadException.LoaderExceptions;
				stringBuilder.Append(Environment.NewLine + DecodeString("£\u0099\u009Caia_YKJFI-$<*Z", "õ¢ócu\u009E\u0013û\u0013º» f") + Environment.NewLine);
				foreach (Exception loaderException in loaderExceptions)
				{
					stringBuilder.Append(loaderException?.Message + Environment.NewLine);
				}
			}
			System.IO.File.WriteAllText(crashFile, stringBuilder.ToString());
			logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("éÀÛò*-\u0004?6\t\0\u001B\u0012\u001F\u0013#<:\u000C\r\u001C\u0012\u001A¥éëùÄØÛßÒªëøóÊÍÄßö", "\u009Ea&½}·Ï\\") + stringBuilder.ToString() + DecodeString("", "Áä²3\u0014Å¥9\u008A "), Array.Empty<object>()), 233);
			try
			{
				if (WelreLio.__xxx__x_x_xxx__xx_xx_xx._xx_x_x__x___x_x_xxx__x_.__xx__xxxx_xx__xx__x_x__(exception))
				{
					___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("QiPFB\u0019m4 :.\u0004,\r:\u0012çà÷ý", "·`\u001Cß!¡{"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "gßgAç"), 1, new string[]
					{
						___xxxx_x_x_xx__x_____x._xx__x_xx__x_xxxxxx___x_._xx__xx_xx_xxx___xx__x_()
					}), new string[]
					{
						WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ZT_[Il\u001B5$*\u0004\u001E\u0007", "m¯<Å½\u0085U\u0016"), 0, false)
					});
					if (!___xxxx_x_x_xx__x_____x.Platform._xx_x____x_x___x_x_x_x__(false))
					{
						___xxxx_x_x_xx__x_____x._x_xx__x__x_xx_x__xxx_x(true, false, true, true, false);
					}
					return;
				}
				___xxxx_x_x_xx__x_____x.__xx_xxxxx_____xxx_.__xx_x_xxxx_x_x__xx_xx_x(exception, WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows ? WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_x____xxx_____x_x.Preview : WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_x____xxx_____x_x.Release, _xxxxx_x__xx__x_x_x_xxx?.Trim(), ___xxxx_x_x_xx__x_____x.__xx__xxx_xx_x___x___, source, isTerminating, new Func<Tuple<bool, Guid>, Tuple<bool, string, bool>>(ShowReportDialog), new Action(CloseApplication));
				return;
			}
			catch (Exception ex)
			{
				logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "") + $"{ex}", Array.Empty<object>()), 252);
			}
			if (dialogShowing)
			{
				logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("zXU%%65\u0005\u0003N\u0010\u000Eñåã¸ùÃÈÐÙ£ª»÷¿\u0089\u009E\u0096\u009Bfp0g{KHZT&f", "C\u008E³©Ø~"), Array.Empty<object>()), 256);
                return;
            }
            dialogShowing = true;
            Xwt.Application.ExecuteOnApplicationThread(delegate
			{
				string command = new _xx_xxx_x__xx_x_xx____(isTerminating, crashFile, logFile)._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
				if (isTerminating || command == WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\r=$2\u0016E \u001Cóóïçè", ""), 0, false))
				{
					if (!___xxxx_x_x_xx__x_____x.Platform._xx_x____x_x___x_x_x_x__(false))
					{
						___xxxx_x_x_xx__x_____x._x_xx__x__x_xx_x__xxx_x(true, false, true, true, false);
					}
				}
			}, true);
			dialogShowing = false;
		}

		public static Color _xxx_xxxx__xxxx__x_x_x_(this WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ color)
		{
            return Color.FromInt(color.__x_xxx__________x_xx_());
		}

		public static SKColor __xxx_x__x_____xx__xxxxx(this WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ color)
		{
			return new SKColor((uint)color.__x_xxx__________x_xx_());
		}

		public static WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ __xxxx__xxx____x_x__xxxx(this Color color)
		{
		    return WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_._xxx_xxx_x_xxxx____x_x__((int)(color.Alpha * 255.0), (int)(color.Red * 255.0), (int)(color.Green * 255.0), (int)(color.Blue * 255.0));
		}

		public static RectangleF _xx_x__xxx___x__xxx___(this Xwt.Rectangle rectangle)
		{
			return new RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
		}

		public static Xwt.Rectangle _xx_x___x__x___xxxxxx__(this RectangleF rectangle)
		{
			return new Xwt.Rectangle((double)rectangle.X, (double)rectangle.Y, (double)rectangle.Width, (double)rectangle.Height);
		}

		private static List<IDisposable> finishedTimers = new List<IDisposable>();
		private static IDisposable cleanupTimer = null;
		public static void _x_x____x__xxx_xx_x_x__x(int milliseconds, Func<bool> callback)
		{
			_x_x____x__xxx_xx_x_x__x(TimeSpan.FromMilliseconds(milliseconds), callback);
		}

		public static void _x_x____x__xxx_xx_x_x__x(TimeSpan interval, Func<bool> callback)
		{
			IDisposable disposable = null;
			disposable = Xwt.Application.TimeoutInvoke(interval, new Func<bool>(() =>
			{
				bool flag = callback.Invoke();
				if (!flag)
				{
					finishedTimers.Add(disposable);
				}
				return flag;
			}));
			if (cleanupTimer == null)
			{
				cleanupTimer = Xwt.Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000.0), new Func<bool>(() =>
				{
					if (finishedTimers.Count > 0)
					{
						foreach (IDisposable timer in finishedTimers)
						{
							timer.Dispose();
						}
						finishedTimers.Clear();
					}
					return true;
				}));
			}
        }

        public static void _x_x_x__x_xx___x__x_x__x(this TextEntry entry, int maxLength)
		{
			entry.Changed += delegate(object sender, EventArgs e)
			{
				if (entry.Text.Length > maxLength)
				{
					entry.Text = entry.Text.Substring(0, maxLength);
					entry.CursorPosition = maxLength;
				}
			};
        }

		public static string _x_xxx___xxx_xx_x____xxx(string text)
		{
			string[] array = text.Split(new char[] { '\n' });
			StringBuilder stringBuilder = new StringBuilder();
			int num = 0;
			foreach (string line in array)
			{
				if (num > 0)
				{
					stringBuilder.Append(DecodeString("Ñ", ""));
				}
				stringBuilder.Append(line.Trim());
				num++;
			}
			return stringBuilder.ToString();
        }

		public static string __xx____xxxxxx_xxxx_xxx(string name, string fallback)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return fallback;
			}
			if (name.Length > 150)
			{
				name = name.Substring(0, 150);
			}
			StringBuilder stringBuilder = new StringBuilder(name);
			char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
			foreach (char oldChar in invalidFileNameChars)
			{
				stringBuilder.Replace(oldChar, '_');
			}
			return stringBuilder.ToString();
        }

		public static bool ___x_x__x_xx_x_xxx_xx__(string path)
		{
			return !string.IsNullOrEmpty(path) && knownExtensions.Contains(System.IO.Path.GetExtension(path).ToLower());
		}

		public static bool _xxx_x__xx__xx_x_xxxx(string extension)
		{
			return knownExtensions.Contains(DecodeString("\u008A", "") + extension);
		}

		private static readonly string[] knownExtensions = new string[]
		{
			DecodeString("Uòç÷", ""),
			DecodeString("j,;?", "ÚêÇ¶\u0003"),
			DecodeString("ì£\u00A0°", ")Ö;\u0087ÁvÆw6"),
			DecodeString("(gd~E", "¦1~¯f\u0001ä"),
			DecodeString("&xs\u007FT", "ksy¯¨è\u0095")
		};

		public static bool __x__xxxxxx____xxx__x_(string folder)
		{
			foreach (string entry in Directory.EnumerateFileSystemEntries(folder))
			{
				string item = System.IO.Path.GetFileName(entry).ToLower();
				if (!ignoredEntryNames.Contains(item))
				{
					return false;
				}
			}
			return true;
		}

		private static readonly string[] ignoredEntryNames = new string[]
		{
			DecodeString("", "µ\u001Bã\u009FZaöMMÅÕ"),
			DecodeString("", ""),
			DecodeString("", "AiäÖ7´\u0089")
		};

		public static string _xx__xx______x_xxx__xx_x(WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx brain)
		{
			string result = DecodeString("W-*1;", "");
			Guid serverId = brain.__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._x_x___xx__x__________x;
			if (serverId != WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx._x___xxxxx__x__xx__xx__x)
			{
				WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx__x_xx_xxx__x_xxxx server = ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._x_xxxxxx__xx_x_xxxx_x_(serverId);
				if (server != null)
				{
					result = new Uri(server.__xxx_x_x____x__xxx__x_).Host;
				}
			}
			return result;
		}

		internal static Image _x_x_x__xxx_xxxxxxx(string url, int size)
		{
			Image image = null;
			if (url.StartsWith(DecodeString("%.?1\u0010\u0004H", "eª·\u0080]ü\u009BðÃ")))
			{
				image = LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_._xxxx___x__x__xx____x_xx, size);
			}
			else
			{
				string cachePath = ___xxxx_x_x_xx__x_____x.TempFiles.__xxxxxx_xx__xx___x_x___(WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________._xx__xxx__x___x____xx_x(url));
                if (System.IO.File.Exists(cachePath))
                {
                    image = LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_.FromPathParts(new string[] { cachePath }), size);
                    if (image == null)
                    {
                        System.IO.File.Delete(cachePath);
                    }
                }
				if (image == null)
				{
					image = LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_.__xx___xx__x_xxxx_xxxxx_, size);
				}
			}
			return image;
        }

		internal static Image __xxxx_xxx_____x__xxx_x_(WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__ icon, int size)
		{
			if (icon == null)
			{
				return null;
			}
			Image image = null;
			if (icon._xxxx_x_xx_xx___x_xxx == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.NetworkIcon)
			{
				image = _x_x_x__xxx_xxxxxxx(icon.___x_xxxx__xxx___x__xxx, size);
			}
			else if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows && (icon._xxxx_x_xx_xx___x_xxx == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Error || icon._xxxx_x_xx_xx___x_xxx == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Info))
			{
				image = LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_._x_x___xxx___x_xxx_____x, size);
			}
			else if (icon._xxxx_x_xx_xx___x_xxx == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.CropIcon)
			{
				if (cropIcon == null)
				{
					cropIcon = ___xxxx_x_x_xx__x_____x.Images._______x__xx____xx____x(DecodeString("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u008F·¿\u0081\u0092\u0082\u0081µgd|j\u000EbXPR7d!68", "\u0092ä¯û Wý;\u0086±Â;Ï")).WithSize((double)size);
				}
				image = cropIcon;
			}
			else if (!string.IsNullOrEmpty(icon._xx___x_x__xx__x_x_____x))
			{
				image = ___xxxx_x_x_xx__x_____x.Images.____x__xxx_x_x___xxx__x_(icon._xx___x_x__xx__x_x_____x, new int?(size));
			}
			if (image == null)
			{
				logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "Ï\u0005·\u0089`¤í7") + $"{icon}", Array.Empty<object>()), 425);
				image = LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_.___xx__x_xx_x___xxxx_x, size);
			}
			return image;
		}

		private static Image LoadIcon(WelreLio._x__xx_xxx___x_xxxxx__xx._xxx_x_______xx___xx_x_ source, int size)
		{
			try
			{
				Image image = null;
				if (source.Kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.Theme)
				{
					image = ___xxxx_x_x_xx__x_____x.Images._______x__xx____xx____x(typeof(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_xx_x_x_x____xxx_).Assembly, source.Location);
				}
				else if (source.Kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x____xx_xx______xx_x___.File)
				{
					image = ___xxxx_x_x_xx__x_____x.Images._xx_xxxxxx___x_xxx__x___(source.Location, -1, -1);
				}
				else
				{
					throw new Exception(DecodeString("", "þ=\u0094\u007F³µ\n") + nameof(source.Kind) + DecodeString("@\u0008\0U", "òú¿²\u0019Q´") + nameof(source));
				}
				if (image != null)
				{
					return image.WithSize(new Xwt.Size(size, size));
				}
			}
			catch (Exception ex)
			{
                logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("¨\u008C\u0098fzeqpH\rWZ7.8#~\u000C\u0002S=äüÆûüÃÎ\u0088\u0099", "?~ZÕ\u0012$g·") + source.Location + DecodeString("\u0014\u0016b", "") + ex.Message, Array.Empty<object>()), 448);
            }
			return null;
		}

		public static object _x__xxxx_x__xxxxx_xx__xx(TransferDataType dataType)
		{
			object result = null;
			try
			{
				result = Clipboard.GetData(dataType);
			}
			catch (Exception ex)
			{
				logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("QcAL@CW*\"s9\0\u001D\u0008\u001E\t¤üúðÌÂ\u008EÔÈ·¯¼¨«\u008F\u0083\u0093Ûwe1jzR_]^4,p42\u000C\u001C\u0011\u0015àúë¶ùÅßÓ\u0099¯¡î¡¥\u0093\u008FÑ", "\u001A»©\u0094]S©Þ³\u00A0YÅ") + $"{dataType}" + DecodeString("\u0094\u0095", "") + $"{ex}", Array.Empty<object>()), 458);
			}
			return result;
		}

		public static int ___x_xxx__xx_xx_x__x__(this string text)
		{
			int num = 5381;
			int num2 = num;
			for (int i = 0; i < text.Length && text[i] != '\0'; i += 2)
			{
				num = ((num << 5) + num ^ (int)text[i]);
				if (i == text.Length - 1)
				{
					break;
				}
				char c = text[i + 1];
				if (c == '\0')
				{
					break;
				}
				num2 = ((num2 << 5) + num2 ^ (int)c);
			}
			return num + num2 * 1566083941;
        }
    }
}
