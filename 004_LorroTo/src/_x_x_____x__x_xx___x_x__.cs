/*
 * Implements the desktop-utility interface on macOS by mapping Xwt widgets and windows to their
 * AppKit views and windows and then acting on those directly: window chrome and levels, mouse
 * tracking, key-view order, pasteboard contents, opening files and URLs, icons, screenshots and
 * starting external processes. Native lookups all go through GetNativeView and GetNativeWindow,
 * which cast the Xwt backend, so they only work for widgets and windows built by the Mac engine.
 * Per-instance state ties calls together. trackingAreas and titlebarViews remember what was added
 * to a view or window so later calls replace or resize it instead of stacking copies.
 * floatingWindows is filled by the floating-window method and shown or hidden by the application
 * activation handlers that the constructor subscribes. A small time-based cache limits how often
 * the frontmost-application query reaches NSWorkspace.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using CoreImage;
using System.Linq;
using ObjCRuntime;
using Foundation;
using ImageIO;
using MobileCoreServices;
using Xwt;
using Xwt.Mac;
using System.Diagnostics;
using System.IO;
using SkiaSharp.Views.Mac;
using SkiaSharp;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace LorroTo
{
	sealed class _x_x_____x__x_xx___x_x__ : INativeDesktopUtilities
	{
		/// <summary>
		/// Created on first use by the symbolic-link method and reused after that.
		/// </summary>
		private Foundation.NSFileManager fileManager;
		/// <summary>
		/// The logger name is produced by Unscramble while the type is initialized, so it is
		/// computed once for every instance.
		/// </summary>
		private readonly static ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("µ\u0080\u008A´\u008Fde}W@K\u0001{\\'\u00053-\t\u0011\u000B1\u0019ðáå÷ïóÙÝ×«½¹²\u00AD", "[e]rlapsd~pu_NuVqfQ`ppTat!-x0-&)\u007F8x 5#;:-%a?cxe:/y$(&q-:``v|;9:9wF_U"));

		/// <summary>
		/// One tracking area per widget, so that registering the same widget again removes the old
		/// area from its view before adding a new one.
		/// </summary>
		Dictionary<Xwt.Widget, NSTrackingArea> trackingAreas = new Dictionary<Xwt.Widget, NSTrackingArea>();
		/// <summary>
		/// The extra view placed in each window's titlebar container. The key makes repeated
		/// installs, which run on every resize, add the view only once, and it lets
		/// UpdateTitlebarView find the view to resize.
		/// </summary>
		Dictionary<NSWindow, NSView> titlebarViews = new Dictionary<NSWindow, NSView>();
		/// <summary>
		/// Together with isFrontmost this forms a one-second cache. It starts at construction time
		/// with isFrontmost true, so calls in the first second report frontmost without asking
		/// NSWorkspace.
		/// </summary>
		DateTime lastFrontmostCheck = DateTime.UtcNow;
		bool isFrontmost = true;
		/// <summary>
		/// Windows raised to modal-panel level. They are hidden when the application deactivates
		/// and shown when it activates, and each one is removed from this list when its window
		/// closes.
		/// </summary>
		List<NSWindow> floatingWindows = new List<NSWindow>();

		/// <summary>
		/// Binds the Objective-C message dispatcher directly, for selectors that return nothing and
		/// take three pointer-sized arguments.
		/// </summary>
		[DllImport("/usr/lib/libobjc.dylib", EntryPoint = "objc_msgSend")]
		public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayIsMain")]
		static extern bool CGDisplayIsMain(uint displayId);

		/// <summary>
		/// Returns a retained CGImage handle for the given rectangle of one display; the screenshot
		/// method wraps it in a CGImage.
		/// </summary>
		[DllImport("/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics", EntryPoint = "CGDisplayCreateImageForRect")]
		static extern IntPtr CGDisplayCreateImageForRect(uint displayId, CGRect rect);
		
		/// <summary>
		/// Subscribes to Xwt application activation so floating windows follow application focus.
		/// This class never unsubscribes these handlers.
		/// </summary>
		public _x_x_____x__x_xx___x_x__()
		{
			Xwt.Application.Activated += OnApplicationActivated;
			Xwt.Application.Deactivated += OnApplicationDeactivated;
		}

		
		/// <summary>
		/// Stores a null object under a null key in a new mutable dictionary. Foundation raises an
		/// invalid-argument exception for a nil key or object, so this call ends in a native
		/// exception instead of returning normally.
		/// </summary>
		public static void _x_xxxx__xxx_x_xx__x__()
		{
			new NSMutableDictionary().LowlevelSetObject((IntPtr)0, (IntPtr)0);
		}

		
		public bool _xx___xx_x___x__xx_xx()
		{
			return false;
		}

		
		public bool ____xxxxxx_x_x_xxx___x__()
		{
			// StringForKey returns null when the key is absent, and null never equals the
			// Unscramble result, so a missing setting gives false.
			return NSUserDefaults.StandardUserDefaults.StringForKey(Unscramble("Ouq[pksVkokYuu-k]Oz!{%!0)*&978i/t9>iv.8<,rdSOT_v[YwgU\\\u007f]v_K\r\u0019Ze\u000f\u001a[null", "")) == Unscramble("IlP,E_4j,\u00177\u0018xb'%2+;2>?=.kpD-KtgxPH7]_EuVCQL&m&)nVu\u001a\u0002Wnull", "\u001A.t¡¤«\u0016á");
		}

		
		public bool _xx_xx_xx_x_____xx_xxx()
		{
			// True on macOS 10.14 and later; the patch component is passed as 0.
			return IsOperatingSystemAtLeast(10, 14);
		}

		
		/// <summary>
		/// XORs each character with a mask built from the key. The sum of the key's first four
		/// character codes is truncated to a char, then position i uses (sum + 7*i) % 255. The mask
		/// is at most 254, so only the low eight bits of each character change, and running the
		/// function again with the same key gives back the input. Example: key codes 10, 20, 30 and
		/// 40 sum to 100, so the masks are 100, 107, and so on, up to 254 at i = 22 and 261 % 255 =
		/// 6 at i = 23. The key needs at least four characters; a shorter key throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i*7) % 255);
			}
			return new string(array);
		}

		
		/// <summary>
		/// StartRelauncher either returns true or throws. A launch failure therefore reaches the
		/// caller as an exception rather than a false result. When the launch succeeds, the
		/// follow-up call is queued onto the application thread with the caller's restart flag.
		/// </summary>
		public bool __x__x__xx__x__x__xxx__x(bool restart)
		{
			if (StartRelauncher())
			{
				Xwt.Application.ExecuteOnApplicationThread(delegate
				{
					__x____x__x_xx_xxxx_xxx.___xx_x_x__xxxxxxx___x(true, restart, true, true, false);
				}, true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the launch command for an external process. It passes a value from
		/// MacUpdateLogic, the current process id and a prefix of the entry assembly's path.
		/// </summary>
		bool StartRelauncher()
		{
			string location = Assembly.GetEntryAssembly().Location;
			// Cuts the path four characters past the start of a marker substring. If the marker is
			// found at index 20, the first 24 characters are kept. If it is missing, IndexOf gives
			// -1 and only the first 3 characters are kept.
			int num = location.IndexOf(Unscramble("ç±§®Ê", "nNK.9W!zO?\u00e7ÚÇ«")) + 4;
			location = location.Substring(0, num);
			string arguments = string.Format(Unscramble("u\u00046t;p(+vb]+FawLkJ{$9a<8{Njed[mQ0Hnkqs~߄ӨٚȞࠛҿјŤ=71IP@T_null", "Ñ»d\u0016\u0096¾¼6¯"), MacUpdateLogic._xx__x_x_xx_x__x_x__xx, Process.GetCurrentProcess().Id, location);
			// UseShellExecute false starts the executable directly with the formatted argument
			// string. The process is not awaited or disposed here.
			Process.Start(new ProcessStartInfo(Unscramble("§¿³³", "|8:2TjsjtpߣŖŭӔκ\u001c\u0019\u0004boallnuޛǵԮ"), arguments)
			{
				UseShellExecute = false
			});
			return true;
		}

		static bool IsOperatingSystemAtLeast(int major, int minor)
		{
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}

		
		public string __xx_______xxx_xx__x()
		{
			// The human-readable version string from NSProcessInfo, not a parsed version number.
			return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
		}

		
		public string _xx_x_x_x__xx__xx__x__()
		{
			// Looks for an interface with a fixed name. If several share the name, the first
			// enumerated one is used.
			System.Net.NetworkInformation.NetworkInterface networkInterface = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Where(delegate(System.Net.NetworkInformation.NetworkInterface candidate)
			{
				return candidate.Name == Unscramble("\u008A\u0098Í", "9\u0084ÝT/µ\u0010");
			}).FirstOrDefault<System.Net.NetworkInformation.NetworkInterface>();
			if (networkInterface == null)
			{
				// Fallback source used when that interface is absent. Only an empty string makes
				// this method throw; a null result is returned as is.
				string result = _x_x__x___xxx____xxx____._xx__xxxxx__x___xx_xxxx_();
				if (result == "")
				{
					throw new Exception(Unscramble("úØÜ¦§·ù\u0094\u0088Î\u0090\u008FpjpuITF\u0015Q\")911\u0003M\u0007\u0012åçñãë×É", "\n®|zq¶Õô¢M"));
				}
				return result;
			}
			// PhysicalAddress.ToString gives the hardware address as uppercase hex digits with no
			// separators.
			return networkInterface.GetPhysicalAddress().ToString();
		}

		
		public bool __x_xxxx__x_xxxxxxxxx(IntPtr handle)
		{
		    throw new NotImplementedException(Unscramble("9\u001D\u0014äëêåîÅÙË\u0099´¨î\u00A0¯\u0086Ê¦\u0091n4<5]scB\u0018P(m\u0019:\u0001I?$^Ý", "¦qö]\u0091/0"));
		}

		
		public bool ___xxxx_xx__xx_xxx_xxx_x()
		{
		    throw new NotImplementedException(Unscramble("ÒÇÎ\u0094Èª¦¥»ºÅ\u0082\u009C\u008E\"gurz\u0005X[S2h\u000E\u0006\u0014DF_Y×îàñóÔÙ\u009CËÏ£®½½\u008B\u008AÐ\u0095\u008Ba-rrZ", "Ëµà=sL\u000C\u009E\u0011)AQ0"));
		}

		/// <summary>
		/// Throws InvalidCastException for widgets whose backend is not a Mac ViewBackend. Every
		/// widget-taking method here relies on this cast.
		/// </summary>
		private NSView GetNativeView(Xwt.Widget widget)
		{
			return ((ViewBackend)Toolkit.GetBackend(widget)).Widget;
		}

		
		/// <summary>
		/// Removes any area added earlier for this widget first, so repeated calls leave exactly
		/// one area from this class on the view. The null store is overwritten straight away by the
		/// new area.
		/// </summary>
		public void __xxx_x_____x_xxxx_xxx_(Xwt.Widget widget)
		{
			NSView nsview = GetNativeView(widget);
			if (trackingAreas.ContainsKey(widget))
			{
				nsview.RemoveTrackingArea(trackingAreas[widget]);
				trackingAreas[widget] = null;
			}
			NSTrackingArea value = AddTrackingArea(nsview);
			trackingAreas[widget] = value;
		}

		
		/// <summary>
		/// Runs an external process that writes its result into a working directory, then polls
		/// every 20 ms until the process exits or the timeout passes. The timeout is compared with
		/// the summed delays rather than the wall clock. With timeout 1000, the loop kills the
		/// process on the 51st pass, when the sum reaches 1020. A timeout of zero or less kills it
		/// after the first 20 ms.
		/// </summary>
		public async System.Threading.Tasks.Task<string> ___xxx__xxx_x_x_xx_____x(string path, int size, long timeout)
		{
			string output = null;
			string text = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._x_x__xxx__xx___x_x_x_(Unscramble("Lᴺȇ>DЋ{Оел", "\u0085n?<ä\u008A4\n"));
			// CreateDirectory does nothing when the directory already exists, so repeated calls
			// share the same output folder.
			Directory.CreateDirectory(text);
			string arguments = Unscramble("Ôu(-", "Yem0W\u0019].\u000b\u0016J\u000b~3GB\u000b_AZ\u0017@GWIBSDX\u000bTF]zڤ۰\u008f\u0a14\u0a20UWfdguniiedX`a*76/303\u00127+8\u0011:>>.Ӊ܃9;<8=ÙəϚ\u001bͥۤС\u0569\t.<?<;0 ʴ-1-3>D\tDF`DKJLGCS]CC34n\u007f`\u007f{z)>=?&)*&ʊ½+\u008fĒ:\u0093\u00919ߡȞ֢ߩפܭעѢآϮȱ@F") + path + Unscramble("\u0016\u001Bo:p", "t\u000eko\u0001i\u000f?\u0017E\u0017bo\u0011f,ˈ\u000fޒ顢\u0010\u007f\u0005\u0012Ze\u0017eC7}+7\u0007strK\u001dIٶ֡˃~;<|ؿ۶  Ïe~~\u007f\u007f\u007f\u007f\u007fR\u001fZX^UFPZdTS\t;L<?;9\u001b\u007f@([A=?)&(Ӯֶ\u0010%'((×\u0010ڑߐ") + size.ToString() + Unscramble("Û.e1:", "¾ÜnñÉ°+þ") + text + Unscramble("\u0001", "\\,â·\u0085\\\t0¡P\u0013#õð");
			Process process = Process.Start(Unscramble("]_W &.18", "zU5't¨EÐM\u0019ä"), arguments);
			long timeElapsed = 0;
			while (!process.HasExited)
			{
				await Task.Delay(20);
				timeElapsed += 20;
				if (timeElapsed > timeout)
				{
					process.Kill();
					break;
				}
			}
			Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("\u008aۑۦ׌ؽҬ~yzӌƇ\u03593ٔدۺ\u0a43\n\u0005\0\u001a\u0011.,܎۾޺ڔЦȺɮ|yלϞȞƐĢğ\u009cŇĖ~twemy\u0084ɹ֫\u008aǒ\u05cc͑Νߝɼƶ+****/&#-/lَؐǄՊ\u007f%tsϜݝ'.)220(,<0==؇پ𓏍噔ЩɠżʨəȷݦԪ\u09f9\u0a54ĝƙƏεДޠݪީίΝқ«.)90:A #?ݑܑ\u07b5\u08b3ᢠႤ߳ޢگٙמȦᜥݦ٠\u06df\u07ed\u05f7ۍݑثԛѿ;8>$74:(,!=\u001a\u001b9\u0002'+\u001d.!p(..:$#<840Ӻ־\u007fwqwp\u007f7qw~9\u007f304=1", "\u0084[rðW2<N") + timeElapsed.ToString(), Array.Empty<object>()));
			// Close releases the Process object's resources; it does not stop a process that is
			// still running.
			process.Close();
			// The expected output is the input file name plus a fixed suffix inside the working
			// directory. It is returned only if the file exists, and otherwise the result is null,
			// including after a timeout kill.
			output = Path.Combine(text, Path.GetFileName(path) + Unscramble("B\u0003\u0014æ", "hX\u00ADýÂ÷\u0094l"));
			if (File.Exists(output))
			{
				return output;
			}
			return null;
		}

		/// <summary>
		/// Runs an external process and turns its standard output into an enum value. The output
		/// handler parses every non-empty line, so the last such line decides the result.
		/// Enum.TryParse sets the result to the default value when it fails, so an unparsable last
		/// line resets an earlier match. If there was no output at all, the result stays at the
		/// default.
		/// </summary>
		public _______x__xx_xx_xx__xx _xx__x__x__x___xx__xxxxx()
		{
			Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("ÖÜÜòïõ\u0095ìç", "Æ\u000BÈö¬e"), Array.Empty<object>()));
			_______x__xx_xx_xx__xx result = default(_______x__xx_xx_xx__xx);
			string arguments = Unscramble("E[$(sx \u0018\u001F\u001A\u0018¤ÌþöÂÆÂ\u0095ø¬§°±±ÄÍµ\u008BsftY|RD[U\r'\u00148+\u0007\0\u00169íáìý", "j\u0013Rg\u007FÇ");
			Process process = new Process
			{
				StartInfo =
				{
					Arguments = arguments,
					FileName = Unscramble("nt~~SA@H", "9\u0019Àö"),
					UseShellExecute = false,
					RedirectStandardOutput = true
				}
			};
			// Data is null when the output stream ends. It is logged before the empty check, so
			// that null line is logged too.
			process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
			{
				Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("±¹FXQ[\u0001gZBM1?hy", "v\u0082\u0007öùK,òq\u00A0`©") + e.Data, Array.Empty<object>()));
				if (!string.IsNullOrEmpty(e.Data))
				{
					Enum.TryParse<_______x__xx_xx_xx__xx>(e.Data, out result);
					Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("WS]qnr\u001A\u0013-<#1\u0010QR", "AôF\u0093N·") + string.Format("{0}", result), Array.Empty<object>()));
				}
			};
			Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("\u00A0ª¶¨FJ2IRHMPO0pq\u007F", "XÙ\\YÙoò\u0008") + arguments + Unscramble("\u0897Ìˆⳓ\u1c41\u08f8༯͡Ǖǧѵ\u05e8֠֩׫Ҿ\u0780\u07f9ґa?232:<\u001e1C;DȢիܶ⢟ٹשׯܮսԹٮ+@'9K\0>;B?ص\u05eeýףԵ\u05fa亼ݼإп̵ȜŜ#?yu毨箧䫙欂ߊިܔ㺀୹~ޗߤ\u073a൳./};1A>28?ңٜ֘ٞ", ""), Array.Empty<object>()));
			process.Start();
			process.BeginOutputReadLine();
			// The parameterless WaitForExit also waits for redirected asynchronous output to
			// drain. This means the handler has finished writing the captured result before the
			// method reads it, and the call blocks with no timeout.
			process.WaitForExit();
			Log._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("샓둑땑\u2b52\u1ca8\u09e8ଲഴ侢ޞҞ\u05dd\u0590NPQPPPIO", "ò±>rèsÞÒ°") + string.Format("{0}", result), Array.Empty<object>()));
			return result;
		}

		
		private NSTrackingArea AddTrackingArea(NSView view)
		{
			// InVisibleRect makes AppKit follow the view's visible rectangle, so the bounds passed
			// here need no updating when the view resizes. ActiveInActiveApp delivers enter, exit
			// and move events only while this application is active.
			NSTrackingArea nstrackingArea = new NSTrackingArea(view.Bounds, NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved | NSTrackingAreaOptions.ActiveInActiveApp | NSTrackingAreaOptions.InVisibleRect, view, null);
			view.AddTrackingArea(nstrackingArea);
			return nstrackingArea;
		}

		NSWindow GetNativeWindow(Xwt.Window window)
		{
			// The cast throws if the engine's native window is not an NSWindow.
			return (NSWindow)Toolkit.CurrentEngine.GetNativeWindow(window);
		}

		public void __xxx__x__x____x_(Xwt.Window window)
		{
			// Zoom switches the window between its standard size and its previous user size.
			this.GetNativeWindow(window).Zoom(null);
		}

		
		public void _xx_xx__x_x_____x____x(Xwt.Window window)
		{
			this.GetNativeWindow(window).Miniaturize(null);
		}

		
		public void __xxx__x__xx_x__xxx_xxx(Xwt.Window window)
		{
			this.GetNativeWindow(window).Deminiaturize(null);
		}

		
		public bool ___xx___xx_x______xx___x(Xwt.Window window)
		{
			// A null window returns false without touching AppKit.
			return window != null && this.GetNativeWindow(window).IsMiniaturized;
		}

		public Xwt.Point _x_xxx_x_x_x___x_x_xx_x(Xwt.Widget widget)
		{
			NSView nsview = GetNativeView(widget);
			return new Xwt.Point((double)Xwt.Mac.Util.WidgetX(nsview), (double)Xwt.Mac.Util.WidgetY(nsview));
		}

		
		public void _xx_x__xx__x__x_x___x(Xwt.Widget widget, bool value)
		{
			this.SetMovableByBackground(widget, value, false);
		}

		
		/// <summary>
		/// Enabling walks from the widget up through every ancestor and marks each backend as able
		/// to move the window. Only the first call, where fromChild is false, also turns on the
		/// window's background-drag and movable flags. Disabling clears only this widget's backend
		/// flag; ancestors and window flags stay as they were.
		/// </summary>
		void SetMovableByBackground(Xwt.Widget widget, bool movable, bool fromChild)
		{
			NSView nsview = GetNativeView(widget);
			if (!fromChild && movable)
			{
				NSWindow window = nsview.Window;
				if (window != null)
				{
					window.MovableByWindowBackground = true;
					window.IsMovable = true;
				}
			}
			((ViewBackend)Xwt.Backends.ExtensionMethods.GetBackend(widget)).MouseDownCanMoveWindow = movable;
			if (movable)
			{
				Xwt.Widget parent = widget.Parent;
				if (parent != null)
				{
					this.SetMovableByBackground(parent, movable, true);
				}
			}
		}

		
		public void _xxxxxxx_x_xx__xxx_x_xx(Xwt.Widget widget, bool value)
		{
			this.GetNativeView(widget).WantsLayer = value;
		}

		
		public void _xxxxx_x_x___xx_xx__xx_x(Xwt.Widget widget, float radius)
		{
			NSView nsview = GetNativeView(widget);
			// The layer must exist before its corner radius is set, so layer backing is turned on
			// here if the view does not have it yet.
			if (!nsview.WantsLayer)
			{
				nsview.WantsLayer = true;
			}
			nsview.Layer.CornerRadius = (nfloat)radius;
		}

		
		/// <summary>
		/// Returns the view's rectangle in screen coordinates with a top-left origin. A view that
		/// is not in a window returns Rectangle.Zero.
		/// </summary>
		public Rectangle __x__xx___x_x_x_x_xxxx_(Xwt.Widget widget)
		{
			NSView nsview = GetNativeView(widget);
			if (nsview.Window == null)
			{
				return Rectangle.Zero;
			}
			CGRect frame = nsview.Window.Frame;
			Rectangle rectangle = new Rectangle((double)frame.X, (double)frame.Y, (double)frame.Width, (double)frame.Height);
			// Flips the window frame from AppKit's bottom-left origin against the primary screen.
			// On a screen of height 900 with top 0, a frame with y = 100 and height 400 becomes
			// top 400, bottom 800.
			Rectangle rectangle2 = new Rectangle(rectangle.X, Desktop.PrimaryScreen.Bounds.Height + Desktop.PrimaryScreen.Bounds.Top - rectangle.Y - rectangle.Height, rectangle.Width, rectangle.Height);
			CGRect cgrect = nsview.ConvertRectToView(nsview.Bounds, null);
			CGRect cgrect2 = nsview.Window.ConvertRectToScreen(cgrect);
			// Continuing that example: a view at y = 50 with height 100 in window coordinates gets
			// a top of 800 − 50 − 100 = 650. The X value comes from converting the rectangle to
			// screen space instead.
			double num = rectangle2.Bottom - (double)cgrect.Y - (double)cgrect.Height;
			return new Rectangle((double)cgrect2.X, num, (double)nsview.Frame.Width, (double)nsview.Frame.Height);
		}

		public Xwt.Point ___x________xxx____x__xx(Xwt.Point point)
		{
			// Shifts the point by the primary screen's top-left corner; it does not convert
			// between coordinate systems.
			point.Y = point.Y + Desktop.PrimaryScreen.Bounds.Top;
			point.X = point.X + Desktop.PrimaryScreen.Bounds.Left;
			return point;
		}

		public bool _x___x_xxxxx__x_xx__xxx(Xwt.Widget widget)
		{
			return true;
		}

		public Xwt.Point ___xx____x__xx____x__(Xwt.Widget widget)
		{
			return this.__x__xx___x_x_x_x_xxxx_(widget).Location;
		}

		
		public Rectangle ___x______x_x__xx__xxx_x(Xwt.Widget widget)
		{
			NSView nsview = GetNativeView(widget);
			// Position comes from the native view, but size comes from the Xwt widget rather than
			// the native frame.
			return new Rectangle((double)Xwt.Mac.Util.WidgetX(nsview), (double)Xwt.Mac.Util.WidgetY(nsview), widget.Size.Width, widget.Size.Height);
		}

		public Xwt.Point _x__xxxx_____x_x_x_xx___(Xwt.Widget widget, Xwt.Point point)
		{
			// Flips Y against the parent window's height: with height 600, y = 100 becomes 500. A
			// widget with no parent window throws NullReferenceException.
			point.Y = widget.ParentWindow.Size.Height - point.Y;
			return point;
		}

		
		public void _x____xxx_x___x_xxxx_x__(Xwt.Window window)
		{
			this.GetNativeWindow(window).AcceptsMouseMovedEvents = true;
		}

		
		public void ______xx_x_x_x__xx_x_xx(Xwt.Window window)
		{
			NSWindow nswindow = this.GetNativeWindow(window);
			// A clear background colour and IsOpaque false are both needed before content behind
			// the window shows through.
			nswindow.BackgroundColor = NSColor.Clear;
			nswindow.IsOpaque = false;
		}

		
		/// <summary>
		/// Sets the content, makes the titlebar transparent and extends the content under it, then
		/// installs the titlebar view. Each resize installs it again, and every call to this method
		/// attaches another resize handler.
		/// </summary>
		public void ___x____x__xxx_xxx_x_xxx(Xwt.Window window, Xwt.Widget content, int offsetX, int offsetY, Func<_x___x_xx__xxxx___xxx_, double, double, Xwt.PointerButton, bool> clickHandler, Func<Xwt.Rectangle> boundsProvider)
		{
			window.Content = content;
			NSWindow nswindow = this.GetNativeWindow(window);
			nswindow.TitlebarAppearsTransparent = true;
			nswindow.StyleMask |= NSWindowStyle.FullSizeContentView;
			this.InstallTitlebarView(nswindow, offsetX, offsetY, clickHandler, boundsProvider);
			nswindow.DidResize += delegate(object sender, EventArgs e)
			{
				this.InstallTitlebarView(nswindow, offsetX, offsetY, clickHandler, boundsProvider);
			};
		}

		public void ___x_x___xx_x_xx___xx(Xwt.Window window, Func<Xwt.Rectangle> boundsProvider)
		{
			this.UpdateTitlebarView(this.GetNativeWindow(window), boundsProvider);
		}

		
		private void UpdateTitlebarView(NSWindow window, Func<Xwt.Rectangle> boundsProvider)
		{
			if (this.titlebarViews.ContainsKey(window))
			{
				Xwt.Rectangle rectangle = boundsProvider();
				// The height is fixed at 16 and y at 0. Only x and width follow boundsProvider. A
				// window with no installed view is left unchanged.
				this.titlebarViews[window].Frame = new CGRect(rectangle.X, 0.0, rectangle.Width, 16.0);
			}
		}

		
		/// <summary>
		/// Searches breadth-first from the content view's superview, covering depths 0 through 3
		/// during the four passes. Matching views are shifted by the offsets and are not searched
		/// further. For each window, a single click-handling view is added beside the first match,
		/// and it is then sized by UpdateTitlebarView.
		/// </summary>
		private void InstallTitlebarView(NSWindow window, int offsetX, int offsetY, Func<_x___x_xx__xxxx___xxx_, double, double, Xwt.PointerButton, bool> clickHandler, Func<Xwt.Rectangle> boundsProvider)
		{
			NSView nsview = window.ContentView.Superview;
			List<NSView> list = new List<NSView>();
			List<NSView> list2 = new List<NSView>();
			int num = 0;
			const int limit = 4;
			list2.Add(nsview);
			while (num < limit)
			{
				// list holds the current depth and list2 gathers the next one. list is cleared at
				// the end of each pass so that only one level is visited per pass.
				list.AddRange(list2);
				list2.Clear();
				foreach (NSView nsview2 in list)
				{
					if (nsview2 != null)
					{
						if (nsview2.ToString().StartsWith(Unscramble("°ÌÔòüÇÓÐ¡", "û\u0010.R\u007F:~»r"), StringComparison.InvariantCulture) && nsview2.GetType().ToString() == Unscramble("NAXU[URX;9=.5%!?\":V\"`g654m", "]\u008E-lO\t}«4\u0084"))
						{
							CGRect frame = nsview2.Frame;
							frame.X += (nfloat)offsetX;
							frame.Y -= (nfloat)offsetY;
							nsview2.Frame = frame;
							if (!this.titlebarViews.ContainsKey(window))
							{
								this.titlebarViews[window] = new ___xx____x__x_xxx__xx_xx(clickHandler);
								nsview2.Superview.AddSubview(this.titlebarViews[window]);
							}
						}
						else
						{
							foreach (NSView item in nsview2.Subviews)
							{
								list2.Add(item);
							}
						}
					}
				}
				num++;
				list.Clear();
			}
			this.UpdateTitlebarView(window, boundsProvider);
		}

		
		public void __x__x___xx_xx_xxx(Xwt.Window window)
		{
			NSWindow nswindow = this.GetNativeWindow(window);
			// Limits the window's backing depth to 24-bit RGB. A static flag then chooses between
			// the vibrant dark and vibrant light appearances.
			nswindow.DepthLimit = NSWindowDepth.TwentyfourBitRgb;
			if (__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____)
			{
				nswindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantDark);
				return;
			}
			nswindow.Appearance = NSAppearance.GetAppearance(NSAppearance.NameVibrantLight);
		}

		
		public void _x___x_x_x_xx__xx_x_x__(Xwt.Window childWindow, Xwt.Widget anchor)
		{
			// If the anchor is not in a window, nothing happens and the child window is not
			// attached.
			NSWindow window = this.GetNativeView(anchor).Window;
			if (window != null)
			{
				// The child stays fully transparent while it is attached above the parent and is
				// set back to opaque afterwards.
				childWindow.Opacity = 0.0;
				NSWindow child = this.GetNativeWindow(childWindow);
				window.AddChildWindow(child, NSWindowOrderingMode.Above);
				childWindow.Opacity = 1.0;
			}
		}

		
		public void ___x__xxxx_xxx_x___xxx_x(Xwt.Window childWindow, Xwt.Widget anchor)
		{
			NSWindow child = this.GetNativeWindow(childWindow);
			// There is no null check here: an anchor outside any window throws
			// NullReferenceException.
			this.GetNativeView(anchor).Window.AddChildWindow(child, NSWindowOrderingMode.Below);
		}

		
		public void __________x____x__x_x_x()
		{
			// The cast throws InvalidCastException if the stored object is not of the expected
			// type.
			if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null)
			{
				((WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.__x_x__xxx_x__x___xxxx_x)_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x___xx____x__x_x______x)._____x_x_xxx____xxxx();
			}
		}

		
		public void __x_xx__x_x___x___xx_x_(Xwt.Window window, bool hasShadow)
		{
			this.GetNativeWindow(window).HasShadow = hasShadow;
		}

		public void __xxx__xx___xx_x____xxx_(Xwt.Window window)
		{
			this.GetNativeWindow(window).HasShadow = false;
		}

		public void _xxx__xx_xxxx_xxx__x_x_x(Xwt.TextEntry entry, Xwt.Drawing.Color color)
		{
			TextEntryBackend backend = (TextEntryBackend)Toolkit.GetBackend(entry);
			// The caret colour belongs to the field editor AppKit supplies for the text field. The
			// colour's double components are narrowed to float.
			backend.Widget.Cell.FieldEditorForView(backend.ViewObject.View).InsertionPointColor = NSColor.FromRgba((float)color.Red, (float)color.Green, (float)color.Blue, (float)color.Alpha);
		}

		public bool _xxxxx__xxx_xx_xxxxx__xx(Xwt.Window window)
		{
			return this.GetNativeWindow(window).IsKeyWindow;
		}

		
		/// <summary>
		/// Asks NSWorkspace at most once per second and returns the cached answer in between.
		/// </summary>
		public bool __x__x_x_xxx_xx_x_x_x_xx()
		{
			DateTime utcNow = DateTime.UtcNow;
			if (utcNow.Subtract(this.lastFrontmostCheck).TotalSeconds > 1.0)
			{
				this.isFrontmost = this.CheckIsFrontmost();
				this.lastFrontmostCheck = utcNow;
			}
			return this.isFrontmost;
		}

		bool CheckIsFrontmost()
		{
			if (NSWorkspace.SharedWorkspace.FrontmostApplication == null || NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier == null)
			{
				return false;
			}
			bool result;
			try
			{
				// A null bundle identifier for this application makes Equals return false. Any
				// exception during the comparison also gives false.
				result = NSWorkspace.SharedWorkspace.FrontmostApplication.BundleIdentifier.Equals(NSRunningApplication.CurrentApplication.BundleIdentifier);
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public __x_x__x__xxxxxx___xxxx_ __x___xx__x_x_x_x_x__(string path)
		{
		    // A path that is neither a file nor a directory returns DoesNotExist before AppKit is
		    // asked.
		    if (!File.Exists(path) && !Directory.Exists(path))
		    {
		        return __x_x__x__xxxxxx___xxxx_.DoesNotExist;
		    }
		    try
		    {
		        // If the default open fails, a second open names a specific application. Its
		        // boolean result is not checked, so Success is returned once neither call throws.
		        if (!NSWorkspace.SharedWorkspace.OpenFile(path))
		        {
		            NSWorkspace.SharedWorkspace.OpenFile(path, Unscramble("", ""));
		        }
		        return __x_x__x__xxxxxx___xxxx_.Success;
		    }
		    catch (Exception exception)
		    {
		        Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("ÌðñóÃÉ\u0094Ï\u00ADé¿§»\u008BÌ", "[ȹȾ\u0898Ǣןر߹þƧᯚᡡ⢜ܒ\u0716\u0727৤ǀϳǅ死Ί") + path + Unscramble("ÃÇÑ", "ѾҽΰἸጇܶ߮㞸㫦^Vmi\u0010ɧě") + string.Format("{0}", exception), Array.Empty<object>()));
		        return __x_x__x__xxxxxx___xxxx_.Exception;
		    }
		}

		
		public void __x_x__xx_xx_x_xxx____x_(string path)
		{
			// The path is also passed as the root folder for the selection.
			NSWorkspace.SharedWorkspace.SelectFile(path, path);
		}

		public __x_x__x__xxxxxx___xxxx_ _x_x_xx__xxx_x_xx____(string url)
		{
			try
			{
				// A null url throws inside the try block and is reported as Exception, just like a
				// failed start.
				Process.Start(url.Trim());
				return __x_x__x__xxxxxx___xxxx_.Success;
			}
			catch (Exception ex)
			{
				Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("_YKJFI-$<y\u000F\u0017\u000B\u001B\u0015íí±ííÊ\u008D", "͏\u0a55ޙ\u1a7aǷܗᇝ㽌缒ߖश\u07b7ዒ; ") + url + Unscramble("ũ\u05fdϰôʰ", "-R\u0092³=¼¯\t\u0091\u0086Ï»ê") + ex.Message, Array.Empty<object>()));
				return __x_x__x__xxxxxx___xxxx_.Exception;
			}
		}

		
		/// <summary>
		/// The native view is added as a subview of an empty VBox's native view. The autoresizing
		/// mask makes it follow the box's size, so callers size the returned VBox.
		/// </summary>
		Xwt.Widget WrapNativeView(NSView view)
		{
			VBox vbox = new VBox();
			NSView nsview = (NSView)Xwt.Toolkit.CurrentEngine.GetNativeWidget(vbox);
			view.AutoresizingMask = (NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable);
			nsview.AddSubview(view);
			return vbox;
		}

		
		public Xwt.Widget _xx_xx____x_xx___x_xxxx_(string path, int size)
		{
			NSImage nsimage = NSWorkspace.SharedWorkspace.IconForFile(path);
			nsimage.Size = new CGSize((float)size, (float)size);
			NSImageView nsimageView = new NSImageView();
			nsimageView.Image = nsimage;
			Xwt.Widget widget = this.WrapNativeView(nsimageView);
			Xwt.Widget widget2 = widget;
			// Gives the widget a square size request equal to the icon size.
			widget2.WidthRequest = (widget2.HeightRequest = (double)size);
			return widget;
		}

		public Xwt.Drawing.Image _xx___x_xxx__xx__x__x_x_(string path, int? size)
		{
			Xwt.Drawing.Image result;
			try
			{
				NSImage nsimage = NSWorkspace.SharedWorkspace.IconForFile(path);
				if (size != null)
				{
					// The full-size wrapper is disposed once its box-sized copy exists. Without a
					// size, the unscaled icon is returned. Any failure is logged and gives null.
					using (Xwt.Drawing.Image image = Xwt.Drawing.Image.FromNativeImage(nsimage))
					{
						result = image.WithBoxSize((double)size.Value);
					}
				}
				else
				{
					result = Xwt.Drawing.Image.FromNativeImage(nsimage);
				}
			}
			catch (Exception ex)
			{
				Log.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(ex.Message + Unscramble("à", "üÓLÍ«JÍ7") + ex.StackTrace, Array.Empty<object>()));
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Inverts colours through CoreImage, using the image's TIFF data. If the backend is not an
		/// NSImage, nsimage is null and the call throws. The intermediate CoreImage objects are
		/// disposed, and the result keeps the original logical size.
		/// </summary>
		public Xwt.Drawing.Image __x_x__xxxxx_xxxxxxxxx_x(Xwt.Drawing.Image image)
		{
			NSImage nsimage = Xwt.Backends.ExtensionMethods.GetBackend(image) as NSImage;
			CIImage ciimage = CIImage.FromData(nsimage.AsTiff());
			CIFilter ciFilter = new CIColorInvert();
			ciFilter.Image = ciimage;
			CIFilter ciFilter2 = ciFilter;
			NSCIImageRep nscimageRep = new NSCIImageRep(ciFilter2.OutputImage);
			NSImage ns = new NSImage(nscimageRep.CGImage, nsimage.Size);
			ciimage.Dispose();
			ciFilter2.Dispose();
			nscimageRep.Dispose();
			return Xwt.Drawing.Image.FromNativeImage(ns).WithSize(image.Size);
		}

		public Xwt.Drawing.Image _xx____xx__x__x_xxx_xxx_(SKBitmap bitmap)
		{
			return Xwt.Drawing.Image.FromNativeImage(MacExtensions.ToNSImage(bitmap));
		}

		
		public void _xx______xxx_xx_x__xxx__(Xwt.Window window)
		{
			this.GetNativeWindow(window).ToggleFullScreen(null);
		}

		
		public void _x_xxx_xxx_x___xx_x_x___(Xwt.Widget widget)
		{
		}

		
		public void ____xxx_xxxx_____xx_xx(Xwt.Widget widget)
		{
		}

		
		public IStageView _xx___xxx_xx___x_x_xxxx(IStageController controller)
		{
			// A static flag chooses between the two stage view types.
			if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____)
			{
				return new StageView(controller);
			}
			return new _xxx____xx__xxxxx___xx__(controller);
		}

		
		public IAttachmentWebView _xx__x___xx_xxx_x__x_xx(_x____x__xxx_____x__xx_x kind, Action<string> callback)
		{
			// Only the Opus kind gets the alternative view; every other kind uses the legacy one.
			if (kind == _x____x__xxx_____x__xx_x.Opus)
			{
				return new ___xx__x_xxx_xx__xxxxx__(kind, callback);
			}
			return new LegacyAttachmentWebView(kind, callback);
		}

		
		public string[] __xxx_xxx_x_x__xxx_x()
		{
			return _x_x_x___x__x_xx__xx__x._x_x___xx_x_x__x_x_x___(Xwt.TransferDataType.Uri);
		}

		
		public void _x__x__xxx_x__xx_xx___x(string path)
		{
			// Puts a single path on the general pasteboard as a one-element filename list. The
			// contents are cleared first.
			NSPasteboard generalPasteboard = NSPasteboard.GeneralPasteboard;
			NSArray obj = NSArray.FromNSObjects(new NSObject[]
			{
				new NSString(path)
			});
			generalPasteboard.ClearContents();
			generalPasteboard.DeclareTypes(new string[]
			{
				NSPasteboard.NSFilenamesType
			}, null);
			generalPasteboard.SetPropertyListForType(obj, NSPasteboard.NSFilenamesType);
		}

		
		/// <summary>
		/// Always declares a custom type that carries every item serialized. A lone text item is
		/// also written as a plain string. Otherwise the paths of all non-text items are written as
		/// a filename list, and text items are left out of it.
		/// </summary>
		public void __x_xxx_x___x__x_x___xxx(List<__xx_x___x_x__xx__x__> items)
		{
			NSPasteboard generalPasteboard = NSPasteboard.GeneralPasteboard;
			generalPasteboard.ClearContents();
			List<string> list = new List<string>();
			list.Add(__x____x__x_xx_xxxx_xxx._xx__x__x__xxx_xxx__x_x_);
			if (items.Count == 1 && items[0]._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.Text)
			{
				generalPasteboard.SetStringForType(items[0]._x____x_xxxxxxxxxxx__x_, NSPasteboard.NSStringType);
			}
			else
			{
				List<__xx_x___x_x__xx__x__> list2 = (from item in items
				where item._xx__x_x_xxx__x_x_xx_x_ != WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.Text
				select item).ToList<__xx_x___x_x__xx__x__>();
				int count = list2.Count;
				if (count > 0)
				{
					list.Add(NSPasteboard.NSFilenamesType);
					NSObject[] array = new NSObject[count];
					for (int i = 0; i < count; i++)
					{
						__xx_x___x_x__xx__x__ fileItem = list2[i];
						array[i] = new NSString(fileItem.___x__x_________x___x_x_);
					}
					NSArray obj = NSArray.FromNSObjects(array);
					generalPasteboard.SetPropertyListForType(obj, NSPasteboard.NSFilenamesType);
				}
			}
			generalPasteboard.DeclareTypes(list.ToArray(), null);
			// The custom payload is written last, after DeclareTypes, and covers all items,
			// including text.
			NSData data = NSData.FromArray(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._x__x_x__x__xxxxx_______.__xxx___x_x____xxxxx_x_x(items).______x_x_xx_____x_x_x_());
			generalPasteboard.SetDataForType(data, __x____x__x_xx_xxxx_xxx._xx__x__x__xxx_xxx__x_x_);
		}

		
		public bool __xxxxxxxx__xxx_xxx__ {
			get
			{
				// True whenever the general pasteboard holds data of the custom type, whoever put
				// it there.
				return NSPasteboard.GeneralPasteboard.GetDataForType(__x____x__x_xx_xxxx_xxx._xx__x__x__xxx_xxx__x_x_) != null;
			}
		}

		public WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._x__x_x__x__xxxxx_______ ___x_x__x____xxx___xx_xx()
		{
			// Throws when the pasteboard has no data of the custom type, because the null data is
			// converted to an array. Callers should check the property above first.
			return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._x__x_x__x__xxxxx_______._xxxx____x____x_x__x_(NSPasteboard.GeneralPasteboard.GetDataForType(__x____x__x_xx_xxxx_xxx._xx__x__x__xxx_xxx__x_x_).ToArray());
		}

		
		public double __xxxxx__xxx__xxx__x__x()
		{
			return 22.0;
		}

		
		void SendAction(string selector)
		{
			// A null target sends the selector along the responder chain, starting at the first
			// responder; the sender is null.
			NSApplication.SharedApplication.SendAction(new Selector(selector), null, null);
		}

		
		public void _xx_____x__x_xx_x__xxxx()
		{
			this.SendAction(Unscramble(":\u0015\u0013T", "JÁákâHàSÞw"));
		}

		
		public void _xxxx__xxx__x___x_x_()
		{
			this.SendAction(Unscramble("zvyyƒ➇⚨≰孵歳絽黢ⶐ୛ׯ̻וֻ͵̧гԛکਗ़঱\u0b75࿯ൻᛚὝ៌\u1797ᓯ\u14a3\u0dd0ရཕレ≴瑻櫥觳㵸⢂䐣岪勗߻ިՀӕԛќފڐ८ଈన෵\u0f39ไ᫇⚴ജ৯௢෹ষথ৤༴୥\u09aeෞӿҵӯӪڝӞ֘׆Ԑԕ!$&-*#,\u001d'$:)*\u007f\u00815(=73 =3<$+=<,5/3n", "\u0084k\u0090ãøJCÆ"));
		}

		
		public void _xxxx_x___x_____x__x_x()
		{
			this.SendAction(Unscramble("ÛÓÊ´¢ô", "-EmËOU"));
		}

		
		public void _x_x__xxxx______xx__xxx_()
		{
			this.SendAction(Unscramble("!'%&㵠铲뜇̽ٛ؛ѕѝ֙ݬŗ\u0db9\u0dd6ա֏՗β৲АϚ˽̿ђ\u08cb\u0722َॸെลम઀ේಭ२෷ͭΣ̹̕˩˥ҳԽږ\u08ea\u0a48ݍϕͿाഽढ़ͷ\u0005ڑ۰঳ধפг։@xwq{|պ~ϲǱȘҜǿ", "闏䕡沿黓穞㹋㺕歖泋劔㠱睰㬳㕆䘆㴦䞦荪㨁⺨榖㹖㫛㥡価"));
		}

		
		public string[] __xx_x___x_x__x_xxx__x()
		{
			return NSFontManager.SharedFontManager.AvailableFontFamilies;
		}

		
		public void __x___xx_xx___xxxxx_xxxx()
		{
			this.SendAction(Unscramble("7'48d", "2§Ì\u009B®\u0097¯\u00A0ºØ"));
		}

		
		public void _xx__x_x__x_x_x_x_xx__x_()
		{
			this.SendAction(Unscramble("\u008Eao}#", "Ú¶\u0087ã§"));
		}

		public bool ____x___x___x_x___xx___
		{
			get
			{
				return true;
			}
		}

		
		public bool ____xx_x_x_xxx_____xx___
		{
			get
			{
				return _x___xx_x_____xxxxxx_x__._x____x_xxx__x__xx_x;
			}
			set
			{
				// Reads and writes a static field, so the value is shared by all instances.
				_x___xx_x_____xxxxxx_x__._x____x_xxx__x__xx_x = value;
			}
		}

		
		/// <summary>
		/// Builds a URL from free text and opens it. It replaces one fixed substring, turns each
		/// whitespace character into a space, URL-encodes the result, rewrites one encoded sequence
		/// and adds a fixed prefix. UrlEncode turns spaces into '+', so "a\tb" becomes "a b" and
		/// then "a+b" before the last rewrite.
		/// </summary>
		public void ____x_xx_xxxx_xx_xx_x__(string query)
		{
			string text = query;
			text = text.Replace(Unscramble("á\u00A0·¯\u0093Ñ", "\ue9f4\u003c• ¨Q˄䣍\"<"), Unscramble("@", "\u0089ú\u0005Öp"));
			text = new string(text.ToCharArray().Select(delegate(char c)
			{
				if (!char.IsWhiteSpace(c))
				{
					return c;
				}
				return ' ';
			}).ToArray<char>());
			text = System.Net.WebUtility.UrlEncode(text);
			text = text.Replace(Unscramble("\u001E", "à¥\u0088&û$©4e"), Unscramble("b|e", "¾ú®Þ\u0013\u008Eo¸+x"));
			text = Unscramble("旾热笜㧬⒚Ḵ⬐⎛Ⳙ⦸⢓ⶄҖԊӏٮi\u001d\u0005\n\u000f\u0001\u007f", ">QªOgÈ¸g\u0010Ò\u001A¡þ") + text;
			NSUrl to = null;
			// If the NSUrl cannot be built, the error is logged and nothing is opened.
			try
			{
				to = new NSUrl(text);
			}
			catch (Exception exception)
			{
				Log.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("\u001D\n\u0019\u001F\u001E¡æàâ½ÇÙ×Ø´¢î\u009B\u008F¶¸½Øoedp\u007FW\nWJP+m'/\u0010\0\u001E\u0010^¢÷£ç\u0086¢Ô\u0086À", "V'\u001CÄº£"), new object[]
				{
					text,
					exception.Message
				}));
			}
			if (to != null)
			{
				NSWorkspace.SharedWorkspace.OpenUrl(to);
			}
		}

		
		public void _x___x___x_xxx___xxx___x(string path, string displayId, Rectangle bounds)
		{
			// Throws FormatException or OverflowException unless displayId is a decimal number
			// that fits in a uint.
			uint value = Convert.ToUInt32(displayId);
			CGRect rect = new CGRect((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
			CGImage cgimage = new CGImage(CGDisplayCreateImageForRect(value, rect));
			// Writes exactly one image as PNG to path. The image is written by Close, which runs
			// before the destination is disposed.
			using (CGImageDestination cgimageDestination = CGImageDestination.Create(NSUrl.FromFilename(path), UTType.PNG, 1))
			{
				cgimageDestination.AddImage(cgimage, (CGImageDestinationOptions)null);
				cgimageDestination.Close();
			}
		}

		
		public void __xxx___xxx__xx__x__x_x_(string value)
		{
			NSDictionary nsdictionary;
			// The value is escaped before being placed between the fixed script fragments. The
			// error dictionary from running the script is not checked.
			new NSAppleScript(Unscramble("\täü¯÷ÛÍÇ×\u0099´¨îý\u008C¬¹¸\u00A0 agyy\u0003\u0008", "㛎㣞롆") + EscapeAppleScriptString(value) + Unscramble("⌚⋬ⰷ‗Ɇ鿎Ⰳ⇂⻵⷏㼿㩵", "«\u008E\u0097à\u000CSªL/Gêò'ìQ\u008F") + Unscramble("\u0018\u0016\u0016í¨îæíÈÂÑØ´®¡»üÁ¬\u0098\u0096db|7<WE\u0011WO##t2\u000C\u000F\u001F\u0005\u0013äøúõÏ\u0088ØßÓ\u00A0¤¥ù\u008F\u0081Î\u0094ºmgw9*", "윬ꢶ鷃᳔誌⃇Ḅ⠄슧碃√დԌ㤴❅↩⥇乡ﶡ") + Unscramble("ⶩ⾻ⵝ⾯⭆✮❈⧐⛳⦱ⶶ䞺䗝殱侽䋩彴ㅜᜠ৉˶᧪頷鍞䩛麝毖ꚛ짩ᖉᦁ개䉀㷌軰긧˃Փҙ򜙙㷓쐯ᆠ᷼", "\u001D&¢ª\u0008\u000Bó)")).ExecuteAndReturnError(out nsdictionary);
		}

		
		/// <summary>
		/// Backslashes must be doubled before quotes are escaped; otherwise the backslash added for
		/// each quote would be doubled as well. Example: a"b\ becomes a\"b\\. Null is returned
		/// unchanged.
		/// </summary>
		private static string EscapeAppleScriptString(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		
		public void _x_xx__xx___x_xx___(Xwt.Window dialog, Xwt.Window owner)
		{
			// RunModalForWindow blocks its thread in a modal loop until StopModal is called, so
			// this method is only left once the dialog is ended.
			Xwt.Toolkit.CurrentEngine.InvokePlatformCode(delegate
			{
				dialog.Show();
				NSApplication.SharedApplication.RunModalForWindow(this.GetNativeWindow(dialog));
			});
		}

		
		public void __x_x_x__x__xx_xxx_x_x__(Xwt.Window dialog)
		{
			NSApplication.SharedApplication.StopModal();
		}

		
		public void _x_xx_xx_x_x_x_xxx______(Xwt.Window window, Xwt.Widget anchor)
		{
			window.Show();
			NSWindow nswindow = this.GetNativeWindow(window);
			// Raises the window above normal windows. It is tracked so that application activation
			// changes can hide and show it, and WillClose removes it from the list.
			nswindow.Level = NSWindowLevel.ModalPanel;
			this.floatingWindows.Add(nswindow);
			nswindow.WillClose += delegate(object sender, EventArgs e)
			{
				this.floatingWindows.Remove(nswindow);
			};
		}

		private void OnApplicationDeactivated(object sender, EventArgs e)
		{
			foreach (NSWindow nswindow in this.floatingWindows)
			{
				// Floating windows are hidden while another application is active, so a
				// modal-panel-level window does not stay on top of that application.
				nswindow.IsVisible = false;
			}
		}

		private void OnApplicationActivated(object sender, EventArgs e)
		{
			foreach (NSWindow nswindow in this.floatingWindows)
			{
				nswindow.IsVisible = true;
			}
		}

		
		public void __x_x__xx_xxx_xx_x_xx_()
		{
			this.SendAction(Unscramble("ÍÛÔÒÌ\u0083¾¼´\u0095«\u0087\u0097\u008Fdog\u007FSxNZX0?7c", "wç8\u000B\u0083Wcõ^"));
		}

		
		public void __xxx_______x_x_xxx_x_x_()
		{
			NSApplication.SharedApplication.Hide(NSApplication.SharedApplication);
		}

		
		public void _x_xx___xxx___x____x___x()
		{
			NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication);
		}

		
		public void __x__xx_______x___x_x_x()
		{
			NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication);
		}

		
		public bool _x___xxx__xxx___xxx_x__x()
		{
			return false;
		}

		
		/// <summary>
		/// Links the native views into a closed key-view loop in the given order. With widgets A, B
		/// and C, Tab moves A→B→C→A; a single widget links to itself, and an empty array links
		/// nothing.
		/// </summary>
		public void ___xxxx__xxx__xxx_x_x_x_(Xwt.Widget[] widgets)
		{
			NSView[] array = new NSView[widgets.Length];
			for (int i = 0; i < array.Length; i++)
			{
				widgets[i].CanGetFocus = true;
				array[i] = this.GetNativeView(widgets[i]);
				// Focusable wrappers give up their inner native view, and CustomAlignedContainer
				// is replaced by its child, so focus lands on the control itself rather than on
				// its container.
				if (widgets[i] is WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_)
				{
					WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_ focusable = widgets[i] as WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_;
					array[i] = (NSView)focusable.__x_x_xxxxx_xxx_xxx__x;
				}
				if (array[i] is CustomAlignedContainer)
				{
					array[i] = (array[i] as CustomAlignedContainer).Child;
				}
			}
			for (int j = 0; j < array.Length; j++)
			{
				if (j > 0)
				{
					array[j - 1].NextKeyView = array[j];
				}
				if (j == array.Length - 1)
				{
					array[j].NextKeyView = array[0];
				}
			}
		}

		
		public void ___x_xxx__xxxx_xxx_x_x__(Xwt.Window window, string text)
		{
		}

		
		public void _xx_x_xx_x___x____xxx(Xwt.Widget widget, string name, string value)
		{
		}

		
		public void _____xx_x__x___xx_xxxxxx(Xwt.Menu menu, string name)
		{
		}

		
		public void _xx_xxxx__x_xxx_xxx__xxx(Xwt.MenuItem menuItem, string name)
		{
		}

		
		public void _xxx_x___x___xxxx___xx__(_x__x__x___x_x__xxxx_x site)
		{
		}
		
		public void _x_x__xxxx_x_xxx_x_x_x(Xwt.Window window, bool value)
		{
		}

		
		public bool _x_xxx_x__xxx__xxx____x_(string linkPath, string targetPath)
		{
			if (this.fileManager == null)
			{
				this.fileManager = new NSFileManager();
			}
			NSError nserror;
			this.fileManager.CreateSymbolicLink(linkPath, targetPath, out nserror);
			// Success means CreateSymbolicLink reported no error; an existing item at linkPath,
			// for example, produces an error.
			return nserror == null;
		}

		
		public Rectangle ____xx_x_xx___x__x_xx_x_(Xwt.Window window)
		{
			return window.ScreenBounds;
		}

		
		public void ____x_x_xx__xxx___x_____(Xwt.Window window, Rectangle bounds)
		{
			window.ScreenBounds = bounds;
		}

		
		public Xwt.Widget __x_x__xx_xx_x___xxxxx(Ixlerio._xxx_xxxxxx_xx_xx____x_ model, bool useAlternateView, out Ixlerio._x_xxx__xxx___x_x.IIxlerioWrapperView wrapperView)
		{
			if (!useAlternateView)
			{
				// The native view starts with a zero frame. Its width follows the widget's bounds,
				// and its height is set by the view's own height event.
				Ixlerio._x_xxxx_xxxxx__x_x__xxxx.__xx___xxxxxxx_____xx_x view = new Ixlerio._x_xxxx_xxxxx__x_x__xxxx.__xx___xxxxxxx_____xx_x(model, new CGRect(0f, 0f, 0f, 0f));
				view.___xx_xx_xx_______x_xx__();
				Xwt.Widget widget = Toolkit.CurrentEngine.WrapWidget(view, NativeWidgetSizing.External, true);
				// AutoresizesSubviews is turned off so that AppKit does not resize the wrapped
				// view; its size is set only by the handlers below.
				this.GetNativeView(widget).AutoresizesSubviews = false;
				widget.BoundsChanged += delegate(object sender, EventArgs e)
				{
					// The view is resized only when the widths differ after truncation to whole
					// numbers, so fractional differences leave the frame as it is.
					if ((int)((NSView)view).Frame.Width != (int)widget.Size.Width)
					{
						((NSView)view).SetFrameSize(new CGSize(widget.Size.Width, (double)((NSView)view).Frame.Height));
					}
				};
				view.___xx__xx___x_x_x += delegate(object sender, Ixlerio._x_xxx__xxx___x_x.__x___x__x_____xx_xx_ e)
				{
					// The reported height becomes the widget's height request, so the layout
					// reserves that height, and the native frame is resized to match.
					widget.HeightRequest = (double)e._xxx__xx_xxxx_x__xx_xx__;
					((NSView)view).SetFrameSize(new CGSize(widget.Size.Width, (double)e._xxx__xx_xxxx_x__xx_xx__));
				};
				wrapperView = view;
				return widget;
			}
			// The alternate view exposes its wrapper through a property, and it forwards its own
			// event's value to a static handler.
			Ixlerio._x_xxxx_xxxxx__x_x__xxxx.________x_x___xxxxxx_x_x alternateView = new Ixlerio._x_xxxx_xxxxx__x_x__xxxx.________x_x___xxxxxx_x_x(model);
			wrapperView = alternateView.__x_xx_xx_x__x__xxxx___;
			alternateView.___x__x_xxxx__x_xxxx__xx += delegate(object sender, Ixlerio._x_xxx__xxx___x_x.______xxxxx___xx__xxx_x_ e)
			{
				___x_x__xx_x___x_x__xxx_.__x__x_x__x_xx__xx_xx__(e._x__x_xx____xxxxxxx____x);
			};
			return Xwt.Toolkit.CurrentEngine.WrapWidget(alternateView, NativeWidgetSizing.External, true);
		}

		
		public Xwt.KeyEventArgs __xx_x______x_x______(Ixlerio._x_xxx__xxx___x_x.__xxx__xx___x_x_x___ keyEvent)
		{
			// The cast throws unless the wrapped event object is an NSEvent.
			return KeyboardUtil.ToXwtKeyEventArgs((NSEvent)keyEvent.__x__x__xx_xxxx__x_xxx__);
		}

		
		public Xwt.Widget _x___x____x_x_x__xxx_xx(out IPdfViewer pdfViewer)
		{
			// The viewer is handed out both as the out parameter and wrapped as the returned
			// widget, so both refer to the same object.
			pdfViewer = new _xxx_xx__xx_xxxx__x_x_x_();
			return Toolkit.CurrentEngine.WrapWidget(pdfViewer, Xwt.NativeWidgetSizing.External, true);
		}

		
		public void __xx_xx_xxxxxx_xx_(EventHandler handler)
		{
			// Both registration methods pass null as the second argument and delegate entirely to
			// the shared static class.
			_x___xx_x_____xxxxxx_x__._xxxxxxxx_x_xx____xxxxx_(handler, null);
		}

		
		public void _x__x___x__x__xxx___x_x(EventHandler handler)
		{
			_x___xx_x_____xxxxxx_x__.___xxx__x___xx___xxxxx_x(handler, null);
		}

		
		public Xwt.Widget _xx__xx__x_x_____xxx__(out IMediaPlayer mediaPlayer)
		{
			mediaPlayer = new _xx____xxxx_x________xx();
			return Toolkit.CurrentEngine.WrapWidget(mediaPlayer, NativeWidgetSizing.External, true);
		}

		
		public bool _x___xx__x__xxx___xxxxx(string extension)
		{
			// Membership test against a collection held by the media player type; matching follows
			// that collection's comparer.
			return _xx____xxxx_x________xx._x__xxxx_x___xxx__xx___x.Contains(extension);
		}

		
		public void ____xx_x_x_x_x___xxx_x_(bool value)
		{
		}

		public void ____x_xxx_x____xxx_x_x_(Xwt.Window window, bool value)
		{
		}
	}
}
