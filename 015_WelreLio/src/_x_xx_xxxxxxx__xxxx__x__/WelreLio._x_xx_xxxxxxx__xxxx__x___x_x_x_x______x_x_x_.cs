/*
 * Runs the application's startup sequence as one long async method on a partial class. It fills
 * the class's service fields from the dependency resolver and wires event handlers. It then passes
 * through a chain of gates: a database search, version checks, a pending-update prompt, update
 * item processing and a data-folder lock check. Each gate can stop startup early through the same
 * shutdown-style call or a return. Settings values are read before they are overwritten, so the
 * next start can tell whether this one finished. The last part schedules delayed and background
 * work, invokes the caller's callback and subscribes to further events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public partial class _x__x_x__x_xxxx________x : WelreLio.Core.IAllowProProvider
	{
		/// <summary>
		/// Entry point for startup. Any exception not caught by an inner handler ends in the outer
		/// catch at the bottom and is not rethrown, so the returned Task always completes normally.
		/// onStarted may be null; it is invoked only when the sequence gets that far without an
		/// early return.
		/// </summary>
		public static async Task __xxxxx_xxxx_x__xxx____x(_x_x_x__x__x__xx_x_xxxx startupOptions, WelreLio.Core.IDependencyResolver resolver, Action onStarted)
		{
			// The entry assembly's version is placed between two decoded pieces. The result is
			// both logged as a banner line and measured for the underline.
			String versionText = string.Concat(__x__x_xx_xx___x__x_xx_("", "\u0092³<7\u008Cak"), $"{Assembly.GetEntryAssembly().GetName().Version}", __x__x_xx_xx___x__x_xx_("ÖÞ", "\u0080¸KryÆ{Î\u0002b"));
			// One piece is appended per character of versionText, so the underline grows with the
			// banner text; a version text of 20 characters gives 20 appended pieces.
			StringBuilder underline = new StringBuilder();
			for (int i = 0; i < versionText.Length; ++i)
				underline.Append(__x__x_xx_xx___x__x_xx_("r", "eÇ\t\u001B"));

			____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
				__x__x_xx_xx___x__x_xx_("nax", "\u0005pDªµFô#8ð<¡ÅSÊ") + underline.ToString() +
				__x__x_xx_xx___x__x_xx_("Ç", "") + versionText +
				__x__x_xx_xx___x__x_xx_("~", "\u0018z9¨\u0094Ô\u001B.") + underline.ToString() +
				__x__x_xx_xx___x__x_xx_("H", "¾\u009DÇ\u001E")));

			bool hasRunBefore = false;
			bool lastStartCompleted = true;
			bool settingFlag = true;
			int startCount = 0;

			// splashWindow stays null until the splash is built. Every early return before that
			// point happens with no splash shown.
			__xxxx___xxx__xx_xxx_ splashWindow = null;
			bool goOn = false;
			try
			{
				// The resolved services are all stored in fields before any event handler is
				// attached below. Handlers that fire at once can then already reach them.
				_xx___xxxxxxx_x__x___ = startupOptions;
				__x___x_xxx__xx__xx_x_xx = resolver.______xxx_xxxx__xx_x_xx_<INativeDesktopUtilities>();
				___xx___x__xxxx____x__xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.__x_x_______x__x_xxxx___>();
				__x__xx_x___xxx_xx____ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x__x___xx_x__x__xxxx__x>();
				__x_xx____x_x__x_xxxxxxx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._x_xx_xxxxxxx__xxxx__x__.__x__xxxxx_xxx__xxxx._xx_xxxx__x_xx___x_xx__>();
				____xx__x_x_xxx__x_xx_xx = resolver.______xxx_xxxx__xx_x_xx_<_xxx____xx__xxx____x>();
				// Unlike its neighbours, this field wraps a member of a resolved service in a new
				// object, rather than keeping the service itself.
				___xx__x___x_x__xx_xx___ = new WelreLio._xx__xx___xxxx_x___x____._xxx_____xx_x_xx__xx_xx_(resolver.______xxx_xxxx__xx_x_xx_<WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_>().___x_x__xx_xx_xx__x_x_x_);
				___xx__x___xxxxx__xx__ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.Client.IClientLogic>();
				// A few helpers are built directly with new instead of being resolved, so each
				// startup creates fresh instances of them.
				_x__xxx___x____xxxxx_xx = new _xxxx__xxxxx_x_____x__x_();
				_xxxx__x_xx_x_xxxxx_x__ = new ___xxx_xx___x_xx_xxx_x__();
				_x__x_x____xx_x_x_xxx_xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>();
				_____x_x_x_xx__x___x___ = resolver.______xxx_xxxx__xx_x_xx_<_xx___x_x__xxx__x__xx_>();
				___xxx_x_xxx_x__xx__x_ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x__xx___x_____xxx_xxxx>();
				__x___xx__xx_________x_ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._xx__xx___xxxx_x___x____.GuiEvents>();
				_x__xx__xxx_xx_x__x_x_ = new ______x___xxx_x__x__();
				_x_xx__xxxx__xx_x__xx = new _xxx__x_x_xxx_x_xx_x___();
				__x__xxxxx_x_x_xx___x = new ____x_xxxxxxx__xx__xx___();
				______x_x__xx__xx_______ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xxx__x_xx_____xxx___>();
				____xx_xxxx__x_xx_x__xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xxx__xxxx_x__x_xxx_>();
				_xxxxx__xxx__xx_xx_xx_xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._xx__xx___xxxx_x___x____._xxxx_x_x_xx______x__x_x>();
				__x_xxx___x___xx_xx____ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.__x_xx____xx_xxxxxxxx_x_>();
				__xxxxxxx_xxxxx________ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_>();
				// The same handler is attached to two different events on the GUI events object.
				__x___xx__xx_________x_.___x_xxx_x__x__xxx_xxx_x += new EventHandler<WelreLio._xx__xx___xxxx_x___x____.___x__x__xx_x__xxxx__x_x>(_x______xx_xxx_x____x_x_);
				__x___xx__xx_________x_.___xx_x_x_____xxxx_xx___ += new EventHandler<WelreLio._xx__xx___xxxx_x___x____.___x__x__xx_x__xxxx__x_x>(_x______xx_xxx_x____x_x_);
				_x__x_x____xx_x_x_xxx_xx.___xx______x__x____xx_xx += new EventHandler<WelreLio.__xxx_x_xxxx_____x_xxx_._x___xx__x__x__x___xxxxx>(__x______x__x_____x__x_x);

				// The database search gate has its own try. A failure anywhere inside it is
				// logged, reported to the user and ends startup, and the outer catch is never
				// reached.
				try
				{
					_xxxxxx__x_xxxx_x_x__xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._x_xxx_____xx____x__x._xx__x_____xx__xx_x__xx>();
					________x_x_x_x_xxx_xxx_ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._x_xxx_____xx____x__x.ISearcher>();

					var searcherProvider = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._x_xxx_____xx____x__x._xxxxxxxxxxx_x__xx_x_x_>();
					// The searcher gets its provider before the awaited check below; that check
					// runs on the searcher just configured here.
					________x_x_x_x_xxx_xxx_.____x_xxx_x______xx____x(searcherProvider);

					// The prompt appears only when the searcher's async check returns true.
					// Otherwise startup moves straight on to the version checks.
					if (await ________x_x_x_x_xxx_xxx_.__xx__x___xx_x__x___xx_x())
					{
						var yesOption = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText("Yes. Use WelreLio Database from Old WelreLio8 Client.", 0, false);

						// The dialog returns the chosen option's text. Only an exact match with
						// yesOption takes the import branch, so closing or picking the other
						// option skips it.
						if (__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("ZT_[Il\n?%,\u0010\u001C\u00073ïìêî", "\u0099Ú\u009F\u000B×"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "Þ\u007F>1\u0096"), 1, false), new string[] { yesOption, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\u00022:!3\rD2\u0019\u0011åèø", ""), 0, false) }) == yesOption)
						{
							// The searcher returns candidate database paths. The loop below keeps
							// the first one for which the async check holds and stops at that
							// point.
							var databasePaths = await ________x_x_x_x_xxx_xxx_.______x_x_____x____x(true);

							var foundPath = "";
							foreach (var path in databasePaths)
							{
								if (await ________x_x_x_x_xxx_xxx_._xxx__x_xxx____x_xxx__x(path))
								{
									foundPath = path;
									break;
								}
							}

							// foundPath stays an empty string when the list is empty or no path
							// passes the check, and that case takes the else branch.
							if (!string.IsNullOrEmpty(foundPath))
							{
								// The date comes from the found path's file name parsed with the
								// invariant culture. It is then formatted into the localized
								// message.
								var lastUsed = DateTime.ParseExact(Path.GetFileName(foundPath), string.Empty, CultureInfo.InvariantCulture);
								__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\01(\u0011\u0008\u0017\u0012PÌâ÷ÿÙúÊÕÒ²®\u00A0¼\u0084", "\u008DH/H¢\u0091"), 0, false), string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("æ×Ê³¦©°òª\u0084\u0095\u009DxUkvsUOC][", "mm$¬(µ"), 1, false), lastUsed));
							}
							else
							{
								var openOption = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "©\u0008ç.T\u0091lú\tÎ"), 0, false);
								if (__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\u0084º½¹¯Ê¢\u009C\u009Ddp]s~K]WK9\u0001/<0\u0006\u000E", "YF*÷\u008E.\u0096>"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ";H\u0002ÁªëÚ0>µ»6\u0016"), 1, false), new string[] { openOption, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("?ñÿæöÎ\u0089çÒÒ¬¸´", "ZùâFõ\u0089Ø\u0006"), 0, false) }) == openOption)
								{
									// When the user picks the open option, the users path is
									// removed recursively if it exists. Then the five-argument
									// call runs. No return follows it, so the code below still
									// runs after it.
									var usersPath = await ________x_x_x_x_xxx_xxx_._____x___x__xx_xx___x_();
									if (Directory.Exists(usersPath))
									{
										Directory.Delete(usersPath, true);
									}

									_xx_xxx__x_x____xx_x_x_(false, true, false, false, false);
								}
							}
						}
					}

				} catch (Exception searchError) 	{
					// The exception is logged in full, a localized message is shown, and the same
					// five-argument call used by the other early exits runs before returning.
					____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("ü\u00A0¡£³¹Ä\u009F\u009DÙhffbtEG[C%g=0=\u0011\t\u0019V_Ãõ÷þÒÝÙØÐÿì", "µqg,\u0088½\n\u0091Ükº\u008B\u001B«"), $"{searchError}")));
					__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ""), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("û·¾¼¨Ï®\u008E\u009F\u0091`hGuhFFBT%';#\u0005.\0\u0011\u0019ûïã", "\t\u0092hº\u0002ò"), 1, false));
					_xx_xxx__x_x____xx_x_x_(false, true, false, false, false);
					return;
				}

				// TryParse leaves serverVersion null when the stored text can't be parsed, and the
				// null check below then skips the downgrade gate entirely.
				Version.TryParse(____xx__x_x_xxx__x_xx_xx._xxx_xx_xx_xxxxxxx_xxxx_, out Version serverVersion);
				var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
				// Startup stops only when the stored version is strictly newer than the running
				// one. For example, a stored 5.2 with a running 5.1 stops, while a stored 5.1 with
				// a running 5.1 continues.
				if (serverVersion != null && serverVersion > currentVersion)
				{
					____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("", "aÕÄßþ~}ó\u0084"), $"{serverVersion}", __x__x_xx_xx___x__x_xx_("sD=\u0017\u000Bóîáû¼", "\u0010&[ËÅ\u0091¶äa"), $"{currentVersion}")));

					__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("vH3'=x\u0010\r\u0005\u001B\u0014õêØðîÐÃÞÖí£¼¡²\u0090\u008C\u0094", ""), new string[] { serverVersion.ToString() }), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ""), 1, new string[] { currentVersion.ToString(), serverVersion.ToString() }), new string[] { WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("JzbiKE\u001Cv\u000B", "\u009A\u0014öb,öfè¬,J"), 0, false) });

					_xx_xxx__x_x____xx_x_x_(false, true, false, false, false);
					return;
				}

				// The stored version text is replaced only after the comparison, so the check
				// above always uses the value left by the previous start.
				____xx__x_x_xxx__x_xx_xx._xxx_xx_xx_xxxxxxx_xxxx_ = __xxxx_xxxxxxx___xxxx__x.ToString();
				// The pending version is read and then cleared before the prompt is shown.
				// Declining or crashing after this point does not bring the same prompt back on
				// the next start.
				var pendingVersion = ____xx__x_x_xxx__x_xx_xx.__xx_xxxxxxxxxx___x_xxx;
				____xx__x_x_xxx__x_xx_xx.__xx_xxxxxxxxxx___x_xxx = null;
				// A pending version equal to the running version means the update is already in
				// place, so no prompt is shown.
				if (pendingVersion != null && pendingVersion != currentVersion)
				{
					____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("ø°·¢¼¿\u0082\u009E\u0098\u0097n'yto\u0003@DKKf8$?\u0003\u001D\u0015\u0013^çùçºÅÁÉÐØ¶®¼\u00ADÀ\u0091\u008B\u0087\u008Fmd|9DBZP_7/5x*\u0016\u0002\u001A[ðìããÿ×Ø\u009D\u009A\u008D©¼¢ý\u0092\u008E\u0080\u008Ahga6hTOSM%#n!3YJ", "*\u007F²]ÍÓ"), $"{pendingVersion}", __x__x_xx_xx___x__x_xx_("", "Iü5(o\u0014%Ý-Òõ\u0008\u0014"), $"{currentVersion}")));

					var updateOption = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "\u0097ÛjZË?9Õñ4wC1\u001D"), 0, false);

					if (__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("µ\u0085\u008Ci\u007F:]C@\\RZ\u0011#\u0006*\u0005\t\u001B\u0013)ëÅ÷îöÂÜÆÕ¬¤", "ÂÂ»¯\u001C¹v\u0002"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\u008D½¤²\u0096Å´\u0098hdjrIK~B]!3+\u00013-\u000F\u0006.\u001AôþýôÌ", "ï ÙÞhpÍ,\u0088Ç"), 1, false), new string[] { updateOption, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\\PXGU/f\u000C73\u0007\u000E\u001E", ""), 0, false) }) == updateOption)
					{
						// Choosing the update queues the launch and the five-argument call on the
						// application thread. The method returns at once, without waiting for that
						// work to run.
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							if (WelreLio.Common.PlatformInfo.IsGtk)
							{
								_x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(__x__x_xx_xx___x__x_xx_("", "") + pendingVersion.ToString(), true);
							}
							else
							{
								_x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(__x__x_xx_xx___x__x_xx_("", "") + pendingVersion.ToString(), true);
							}
							_xx_xxx__x_x____xx_x_x_(false, true, false, false, false);
						}, true);
						return;
					}
				}

				// A non-null settings value is copied into another resolved service and logged as
				// a warning. A null value leaves that service untouched.
				if (____xx__x_x_xxx__x_xx_xx._x_x_x_xx____x_xx___xxx_ != null)
				{
					_xxxxx__xxx__xx_xx_xx_xx._____x_xx__xxxx____xxx_x = ____xx__x_x_xxx__x_xx_xx._x_x_x_xx____x_xx___xxx_;
					____x_____x_x__x_x__xxx._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("eEUU%,4w)\n\u001E\u0018\u0013ïï¯òôÖÎÑÍ¯µ·õ¨\u008CÊª\u00830zS", "Ñ¶1l\u0004Vç"), ____xx__x_x_xxx__x_xx_xx._x_x_x_xx____x_xx___xxx_));
				}

				// The value returned by the native utilities is stored in a static field. It is
				// then reused for the log line, the warning dialog and the warning log below.
				_x_xx_xxx_xxx_____x__xxx._x____x_x___xxx_x_x___x = __x___x_xxx__xx__xx_x_xx._x_xxx___xxxx____xx___xx();
				var logPrefix = WelreLio.Common.PlatformInfo.SupportsAccessibleText
					? __x__x_xx_xx___x__x_xx_("", "í0\u008D5ËríDýº")
					: __x__x_xx_xx___x__x_xx_("â÷þëø", "ã$\"e0<|E|\u000C");
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(logPrefix + __x__x_xx_xx___x__x_xx_("9\r\u0007", "") + _x_xx_xxx_xxx_____x__xxx._x____x_x___xxx_x_x___x));
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("", "\u001E@ê\u0090+"), $"{____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_}")));

				if (__xxxxxxx_xxxxx________._x_xx_x_x_x__x__x__xxx__)
				{
					__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("ÔêíÉß\u009Aî¬º¥§®\u008A\u009E\u0087\u009FfF`rlDXZT&\u001B6%)\u0001\u0006", "U\u0019f¼Qi\u0097`ºs"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ""), 1, new string[] { _x_xx_xxx_xxx_____x__xxx._x____x_x___xxx_x_x___x }));
					____x_____x_x__x_x__xxx._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("OFypKBE\\W®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz]\u000B+?&*ÑÇÝÂØà\u008Býé\u0085\u0095\u008F\u0081\u0095\u00AD\u00ADÑ«YTZPQ\u0003ntlz\u0005\u0019\u0011\u001Fh", "{Y\u0098×wcÅâ>JÅm\u008ESt") + _x_xx_xxx_xxx_____x__xxx._x____x_x___xxx_x_x___x + __x__x_xx_xx___x__x_xx_("\u00183\n\r\u0004\u001F\u0016i`{ruLG^Q¨£º½´\u008F\u0086\u0099\u0090ëâåü÷ÎÁØÓ+\"%<\u0017", "b\u0004>møÐs¨")));
				}

				// Because of &&, the native check is called only when the platform supports
				// accessible text.
				if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && __x___x_xxx__xx__xx_x_xx._x_x_____x__xx_x_x_x__())
				{
					____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("eM[S^0.6y\u0013\u0013\u000F\u0007\u0008öú±ùì\u0086ÌÐÖ«§¹¤ª\u0097\u008D\u0087\u0095p'0^yKCAS//a", "2LÓÎ~Ådêü")));
				}

				var dataFolder = ___xxxxx_x_______xx__xx_();
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("¨mfd7\\WMZT2h\u000B?/\u0001\u0008\u0006\u0016òþ´µ", "ßOýÍð") + dataFolder));
				// The data folder is handed to the native client utilities from the startup
				// options. A true result is only logged as a warning, and startup goes on.
				if (_xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_.INativeClientUtilities>().__x___x_xxxxxx___xx__x__(dataFolder))
				{
					____x_____x_x__x_x__xxx._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("OFypKH", "") + dataFolder + __x__x_xx_xx___x__x_xx_("", "\u0019±<\u00AD9?8U©ð")));
				}

				if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
				{
					_xxxxx_x_x_xx___xxxx.____xx_xx_xxxxxx_xx_xx_();
					__x___x_xxx__xx__xx_x_xx._xx_x__________x___x_x_x(____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_);
				}

				// The field starts from the setting. It is forced to true when a second setting
				// and a native check both hold, and from then on it also turns on the block below.
				_xxx_______x_____x__xxx = ____xx__x_x_xxx__x_xx_xx.__x_x_______x______x_xxx;
				if (____xx__x_x_xxx__x_xx_xx._x__xxxx__xxx_xx_x_xx__x && __x___x_xxx__xx__xx_x_xx.__xxxx_x_x_x_xx_x_____xx())
				{
					_xxx_______x_____x__xxx = true;
				}
				if (__x___x_xxx__xx__xx_x_xx._____xxx_xx__xx_x_xxxx() || _xxx_______x_____x__xxx)
				{
					_xxxxx_x_x_xx___xxxx.__xxxxxxxx_xx__xx();

					WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx.____x________xxx__xxx__x._xx_x_x_xx_x_xx_x_xx_();
				}

				// The previous start's flags are copied into locals before being overwritten.
				// After this line "has run" is true and "completed" is false. Completed turns true
				// only through the delayed callback near the end.
				_xxxxxx__xxx_x__x___x_ = ____xx__x_x_xxx__x_xx_xx._xxx_xx_xx__x__xxx_xx__;
				hasRunBefore = ____xx__x_x_xxx__x_xx_xx._xx_x__xxx_x_xx___xx_x;
				lastStartCompleted = ____xx__x_x_xxx__x_xx_xx._x__x__xx_xxx_xx__x_____;
				settingFlag = ____xx__x_x_xxx__x_xx_xx.___x_x_x_xx___x_x__x_x__;
				startCount = ____xx__x_x_xxx__x_xx_xx._xx___xx_____x__x_x_x__x;
				____xx__x_x_xxx__x_xx_xx._xx_x__xxx_x_xx___xx_x = true;
				____xx__x_x_xxx__x_xx_xx._x__x__xx_xxx_xx__x_____ = false;
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "")));

				// One update-availability query picks the splash text and sets the splash
				// constructor's last argument to its negation. With an update available, that
				// argument is false.
				bool isUpdateAvailable = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.___xx_x____xxxx___xx_x_x._x_xx_x_x_xx_x_____x_xx>()._x___x___x____x__x__xxx();
				var splashMessage = isUpdateAvailable
					? WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ""), 0, false)
					: WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("ÝÉÆÂÚÛí\u008B³·ª\u0092Ã½\u0095j~xysOW]U%", "¡ÕÉXP½I"), 0, false);
				splashWindow = new __xxxx___xxx__xx_xxx_(___xxxx_xxxxx_xx_xx___xx, ____xx__x_x_xxx__x_xx_xx._xxxx_xxxx___x_x_xx____, true, splashMessage, !isUpdateAvailable);
				splashWindow.Show();
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("5\u0019\u0015\töàþð¾èÅÔÈ\u00A0¼ª\u0086¼\u0096\u009FÃ", "`êö$\u0083d©mp\u0084a")));

				resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.___xx_x____xxxx___xx_x_x._x_xx_x_x_xx_x_____x_xx>().__x_x_xxxxxxxx_x_x______();
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "sAC^þ`-\u009AY0\u0014ÆÓ8")));

				// If the client logic check fails, startup ends through the five-argument call.
				// The splash shown just above is not closed here.
				if (!___xx__x___xxxxx__xx__._xxx_xx__x_x_x_x_x_x__())
				{
					_xx_xxx__x_x____xx_x_x_(false, true, false, false, false);
					return;
				}

				int updateResult = ___xx__x___xxxxx__xx__.____x____xxxx_xxxx__xxx();

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "Ñ\u001BQr\u0010Â;t\u0090)W")));

				___xx__x___xxxxx__xx__.__x_xxx_xxx_xx_x_xxx_x();
				// The update step runs on a thread-pool thread and is awaited. Its exceptions are
				// logged and swallowed, so a failed update does not stop startup.
				await Task.Run(() =>
					{
						____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "nXú\nvbÊt\u0018p½Rå")));

						try
						{
							resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.___xx_x____xxxx___xx_x_x._x_xx_x_x_xx_x_____x_xx>().__x_xxxxx__xxx_x_xx____();
						} catch (Exception updateError) 						{
							____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("mWUX4?;6\u000EG\r\u0014\täâå¸èÎÄØÞâ¨¤£»\u0088\u009C\u0087\u0093ln0cq\u0005^FTa%&1/\u0005\u001F\u001D\u000Bº§", "É\nö]§\u009Dq"), $"{updateError}")));
						}
					});

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "H´<ó`x-\u0014")));

				___xx__x___xxxxx__xx__._xxx_xxx__xxxx__x_x_xxx_();
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ÅâùöÃÇÔúß«\u00AD´¿\u0093Æ¦\u0098\u0094qervHRJ", "")));
				__x___xxxxxxxxx___xxx_xx.______x_x__x____xxxx__x_();
				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ÈóéæÊÖû²¦§»\u0098\u0082\u009E\u0090¼iukvhLXX]L", "\u0011|;Æèø«\u009F.}")));

				// The item list is checked for failures after processing. No failures skips both
				// dialogs and keeps the splash open.
				List<string> failedItems = ___xx__x___xxxxx__xx__.__xxx__x_x_xx____x_xx__();
				if (failedItems.Count > 0)
				{
					____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("_zRoU_\0;1>0!\r\u0007\u001BÅáýóþÐÄÀÐ¥´î³³\u0096\u0084\u0095Ø", "Y`¹¤Ô%"), $"{failedItems.Count}", __x__x_xx_xx___x__x_xx_("", ""))));

					splashWindow._________x___xxxx__xx_x_();

					// When every item failed (the failed count equals the size of the whole
					// collection), the user is asked how to continue. Otherwise only the failed
					// names are listed.
					if (failedItems.Count == ___xx__x___xxxxx__xx__.___xx___xxx_xx_x_x_x___.Count)
					{
						____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("üýæ«½·\u0087\u009AÐ\u0094\u0096cn\u007F;Q\\]Z_75iz\"\u0007\u001A\u001A\u0019ê¬æ¹ÆÎÀÑ\u009C¢¤¨ø©\u0087\u0081\u009D\u009F#hcyvH\0PYb/9;;E\u0005\u001DZú¸ò¸½åØÙÐ®\u00A0î¡´\u0086Ê\u0084\u008Beu.as\u0003YTTZ%9t/\n\u000CP5\u000Cäåýé\u0081ÄÀÕÜ°¢½·ÎÉÀ", ""), ___xxxxx_x_______xx__xx_()));

						// The returned text is compared with localized strings. A choice that
						// matches neither branch falls through, and startup continues.
						var choice = __x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "{nU\u0093å»®<'ö"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("Lg}JDB~P*)1)!\u0001\u0015\u0014\u0015«ÉýîÈÚÊðÒ¨¯·«\u00AD\u008E\u009D\u0086\u0095jl", "¬\u009EC\u007Fìæa"), new string[] { ___xxxxx_x_______xx__xx_() }), new string[] { WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "?\u0085Ü&e"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("lG]*$\"\u001E0\n\t\u0011\tÁáõôõ\u008BÿÖÖ¤«»\u0094¯\u0085\u0082\u009C\u008AGgcrxV", "IüëûÅ×#"), 0, false) });

						if (choice == WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\t 8\t\t\u001D3\u0013ïîôêÜÎÈ×Ðì\u009Aµ»»\u0086\u0098±\u0088c`~dXJ@W_3", ""), 0, false))
						{
							var folderDialog = new Xwt.SelectFolderDialog(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("µ\u0091akar2sXT^Z4(:8\u0007\u001A^$\u001BééðîãÚÎßÓ·\u008D½µ\u0084\u0082\u009C±\u0095eg}~tNZYY", "F\u0004ÅáÊþ9pêÄ:m"), 0, false));
							if (!folderDialog.Run(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_))
							{
								return;
							}
							// A selected folder is passed to the awaited method with true, and
							// startup then resumes with the remaining steps.
							await __xx___x_x__x__xxx__xx(folderDialog.Folder, true);
						}
						else if (choice == WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "IÜø+_<©pø"), 0, false))
						{
							_xx_xxx__x_x____xx_x_x_(true, true, true, true, false);
						}
					}
					else
					{
						// On a partial failure the failed and total counts are logged, and the
						// failed names are joined into one localized message.
						____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ëô\u009D¢¢¾¼\u0093Ç\u008D\u009D\u0099g`2jUJCTN:pq#o\u001BM\u001B\u000Eö©ÿñ¾Þ\u009DÎ\u009A£º®¿³Ä\u008F\u0090Ùgacsn\u0004J@\\`*'&/\n\u0004\u0016X\u0010ô\u00ADúôÖ\u0089ÆÖÒ¬¨ý", "Õô\u0096N"), failedItems.Count, ___xx__x___xxxxx__xx__.___xx___xxx_xx_x_x_x___.Count));
						__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("´\u008Fde}igGCRX6\u0008:<\u0003\u000C@!\u0015÷æô", "&[\u0019\\\u000Ba"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("y0(99-#\u0003\u001F\u001EäúÌþøÇÀ\u009Cú¯²¢±²\u0097¬\u0098\u0096dCoa}eE]\\Z4>", ""), new string[] { string.Join(__x__x_xx_xx___x__x_xx_("\u000C 4", "\u0085SØT÷uþò"), failedItems) }), new string[] { WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\u0087»¢¸¬Ë¯\u009C\u0094v`~b{", "Ø-=\u007Fá\u001F¢t"), 0, false) });
					}
				}

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "3úÐR\u000Eå")));

				resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.INativeClientUtilities>().___xx___x__x___x___xx_x_(___xxxxx_x_______xx__xx_());
				// The resolved instance is discarded. Only the act of resolving it has any effect
				// here.
				resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.__x_x__xx____x___x___>();

				_x____xxx______xxx_xx_x();

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ÖâÕÚÎÕÉ\u0086¾¼½\u008C\u0082\u008A·\u0095jj``fNBPO", "®7§\u0006ö§6")));

				_x_xx_x___xx__x_xx__x_x_();

				// An existing old path is deleted recursively. A failure is only logged as a
				// warning, and startup continues.
				String oldPath = ___xx___x__xxxx____x__xx._x_x__x__xx____xxx_xxxx();
				if (Directory.Exists(oldPath))
				{
					____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ÂèøþÖÀÞÐ\u009E±©¾ªÁ\u008E\u0080\u009A\u0099`~3", "") + oldPath));
					try
					{
						Directory.Delete(oldPath, true);
					} catch (Exception oldPathError) 					{
						____x_____x_x__x_x__xxx._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("SeGNBM)( u+\u000B\u0003\u001D\u001D_âèøþÖÀÞÐ\u009E±©¾ªÁ\u008C\u0086\u0084\u0098fx|hX\u0008t", ""), oldPath, __x__x_xx_xx___x__x_xx_("¤;(", "º%<ÝM}Ä¤\u0083bÂ"), $"{oldPathError}")));
					}
				}

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "")));

				// Static drawing settings are set from the settings and a resolved service before
				// the call on the next lines uses them.
				Ixlerio.EditorDrawingSettings._xxxx____xxxxx_xx_x_xxx = !____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_;
				Ixlerio.EditorDrawingSettings._xxx___x___x_xx_x___x__x = __x__xx_x___xxx_xx____._xxxxx_x_x_x___xx_xxx();
				Ixlerio.EditorDrawingSettings.___xx_xx____x__x___x_x = __x__xx_x___xxx_xx____.____x__x_x_xx__x_xxxxxx_();
				Ixlerio.EditorDrawingSettings.__xxxxx____xx__xxxx__xxx = true;
				Ixlerio._xxxxx__xxx_x__x_x____._____xx__xxx_x_xx_xxx_._x_xx_xxx_xx_x_x_xx_xx_x();

				// && binds tighter than ||. The start is slow when the first value is between 0
				// and 7, or when the flag is set and the second value is between 0 and 7. A value
				// of 3 gives slow; -1 or 8 does not.
				bool slowStart = ____xxx_xxx_x____x_____ < 8 && ____xxx_xxx_x____x_____ > -1
					|| _xx_xx_x__x__xx__x____xx && __xxx_xxx_x___xxx____xxx < 8 && __xxx_xxx_x___xxx____xxx > -1;
				// A slow start waits 5000 ms in both places. A normal start waits 200 ms when no
				// items are pending and schedules the check after 3500 ms.
				int waitDelay = slowStart ? 5000 : 200;
				int checkDelay = slowStart ? 5000 : 3500;
				var progressService = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_.___xxx__xxxx_x__xx__xxx_>();

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("D`~s]J^AO1<*2\u001F\u0016\n\u001B\u0017ó", "ßyr6ôlwB\u0001£\u0018@")));

				// Pending items are processed on a thread-pool thread with the progress service
				// and awaited. The fixed delay runs only when the list is empty.
				var pendingItems = ___xx__x___xxxxx__xx__._x_xxx_xx___xxx_x_x___();

				if (pendingItems.Count > 0)
				{
					____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("", "H¯¬\u008D("), $"{pendingItems.Count}")));

					await Task.Run(() =>
						{
							___xx__x___xxxxx__xx__.___x_xx_xxx_x_x_x_xx_x_x(pendingItems, progressService);
						});
				}
				else
				{
					await Task.Delay(waitDelay);
				}

				// After checkDelay the splash is closed. If the flag is set, the user is told, a
				// launch is started with a string that includes the current major version, and the
				// exit call runs. The callback returns false.
				_x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(checkDelay, () =>
					{
						splashWindow._________x___xxxx__xx_x_();

						if (_xxxx__xx_xx_xx__x_____)
						{
							__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", ""), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("{X783>\u0005I,\u0010\u0008âÏéèöÔÈÐ", "`\u008Bãföbð\u0016"), 1, false), new string[] { WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("úÊ²¹»µÌ¦»", "¢©\u000E^\u008F"), 0, false) });
							_x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(string.Concat(__x__x_xx_xx___x__x_xx_("´\u0097\u009E\u0081\u008B:(!bkT\u0004EPZ$?52\u000CG\u0013\u0018\u0013ªøûÿÃÚÎßÓ", "\u0087«±÷B\u0004U"), $"{currentVersion.Major}"), true);
							_xx_xxx__x_x____xx_x_x_(false, true, false, true, false);
						}

						return false;
					});

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("õÏÃÑÙ¿¤º¼Â\u0088\u0093\u0094\u009Bu~4oM\t", "\u0099`¹ï7\u0095Í©") + ___xxxxx_x_______xx__xx_() + __x__x_xx_xx___x__x_xx_("/", ":\u0096Ô[íö>")));

				// The lock file is opened for read/write and disposed at once, only to test that
				// it can be opened. A missing lock file skips the test.
				try
				{
					var lockFilePath = Path.Combine(___xxxxx_x_______xx__xx_(), WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._x_x_x_xx___x__x_x_x);
					if (File.Exists(lockFilePath))
					{
						using (File.Open(lockFilePath, FileMode.Open, FileAccess.ReadWrite))
						{
							// Success.
						}
					}
				} catch (Exception fileLockedE) 			{
					// Any failure to open the lock file is treated as the data folder being in
					// use. The user is told and the application exits.
					____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("\u008C°±³\u0083\u0089Ô\u008Fl*p{|C^G\u001B", ""), ___xxxxx_x_______xx__xx_(), __x__x_xx_xx___x__x_xx_("¡¶ØÜÈ×É´®¡»æÃ", "_©\u0093ò[\u00A0«â"), $"{fileLockedE}")));

					var lockMessage = WelreLio.Common.PlatformInfo.IsGtk 
	? __x__x_xx_xx___x__x_xx_("\u008B§®\u008C\u0098ß¾anbpxwEp[\\#>'\u0019\u0010\u0008\u0019\u0019\rÃãÿþÄÚâ×Þ", "iáÉ¹Ùìoé\u000Fåç¬") 
	: __x__x_xx_xx___x__x_xx_("ÐîÑÅÃ\u0096ù§¤¸¾\u0086½\u009F¶\u009Dehgh`[Q^P6\n<6\u0005\r\u001D", "\u001D&\"0¼1\u0097`>Xô");

					__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("", "\u001Bµ:Õ9®)Ì*\u0082B\u009B¤|±"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(lockMessage, new string[] { ___xxxxx_x_______xx__xx_() }));

					Xwt.Application.Exit();
					return;
				}

				// goOn is true when the item step returned zero, or when the setting is off. So a
				// non-zero result blocks only while that setting is on.
				goOn = updateResult == 0 || !____xx__x_x_xxx__x_xx_xx._x___xxx_x_x__xxx______;

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("", ""), $"{goOn}")));

				// The null-argument call runs only when startup can't go on and the flag is not
				// set.
				if (!_xx_xx_x__x__xx__x____xx && !goOn)
				{
					_x___xx_x__x_x__x_x__xxx(null, false);
				}

				if (goOn)
				{
					// When goOn holds, after 100 ms the splash is closed, and the call with true
					// runs unless that static flag is already set.
					_x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(100, () =>
						{
							splashWindow._________x___xxxx__xx_x_();
							if (!__x__x_xx_x_xx__xxxxxx__._x___x_xx_x_x_x___x___xx)
							{
								__xx__x___xxxxxx__xx_xx_(true);
							}
							return false;
						});
				}

				// If no version matches the stored id with the flag set, the stored id is reset to
				// the constant. More than one match makes SingleOrDefault throw, which lands in
				// the outer catch.
				if (___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x.SingleOrDefault(
					(clientVersion) => 
					clientVersion._x_x__x___x_x__x__xxxx_x == ____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x
					&& clientVersion.____xx___xxxxx_x__x___) == null)
				{
					____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x = WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx._x_xx__x______x_xxx_xx_x;
				}

				// For the constant id, flagged versions are searched in order: AlphaS, then BetaS,
				// then Release, then any. For example, with only Release and BetaS present, BetaS
				// is chosen.
				if (____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x == WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx._x_xx__x______x_xxx_xx_x)
				{
					var candidates = ___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x
						.Where(clientVersion => clientVersion.____xx___xxxxx_x__x___)
						.ToList();

					var chosen = candidates
						.Where(clientVersion => _xx___x_________x_xx__x_(clientVersion) == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.AlphaS)
						.FirstOrDefault();

					if (chosen == null)
					{
						chosen = candidates
						.Where(clientVersion => _xx___x_________x_xx__x_(clientVersion) == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.BetaS)
						.FirstOrDefault();
					}

					if (chosen == null)
					{
						chosen = candidates
						.Where(clientVersion => _xx___x_________x_xx__x_(clientVersion) == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x.Release)
						.FirstOrDefault();
					}

					if (chosen == null)
					{
						chosen = candidates.FirstOrDefault();
					}

					// When no version is flagged, chosen stays null, and the stored id keeps the
					// constant.
					if (chosen != null)
					{
						____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x = chosen._x_x__x___x_x__x__xxxx_x;
					}
				}

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "")));

				// The first callback returns a field's current value each time it is called. The
				// second opens the given version on the application thread and then calls a
				// resolved service.
				resolver.______xxx_xxxx__xx_x_xx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>()._x_x_x_x____x__xx___xxx_(
					() => __xx_x_____xx___x____xx,
					(Guid versionId) =>
					{
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ openResult;
							_xxxx__x__x___xx_xxx____.__x_x____x_x_x_x__xx_x_x(versionId, null, out openResult);
							__x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___._____xxx___xxxx_x__x_x_x>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
						}, true);
					});

				_x__xxxxx____xx____x__xx = resolver.______xxx_xxxx__xx_x_xx_<WelreLio._x_xxx_____xx____x__x.____x____xx_xx_xx____x__>();
				_x__xxxxx____xx____x__xx.___x_xx_xx___xx_xx_____();

				// The chosen id is copied into a field. The delayed task later uses it to decide
				// which version is marked as selected.
				__xx_xx_xx_x_xx___x____ = ____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x;

				WelreLio.__xxx_x_xxxx_____x_xxx_.__x________xx__x__x__x_._xx_xxxxx_xxxx________x_ += new EventHandler<WelreLio.__xxx_x_xxxx_____x_xxx_.______x_xx_xxx__x_xxx__>(___x_xx_xx_xxx_x____x___);

				// && binds tighter than ||. For example, a previous start that never completed
				// (has run, not completed) closes the splash, and so does a start with the setting
				// off and a count of 3. A first run with the setting on does not.
				bool closeSplash = hasRunBefore && !lastStartCompleted || !settingFlag && startCount < 5;

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(new string[] { __x__x_xx_xx___x__x_xx_("", "Ì-ôØL"), $"{closeSplash}", __x__x_xx_xx___x__x_xx_("", ""), $"{hasRunBefore}", __x__x_xx_xx___x__x_xx_("Ã\u008B\u0081\u0088lnmthJE_kJ4;=-\u0007\r=\u001E\u0010ìáòöõÁÂÓ\u0087ä", "ÂNco±"), $"{lastStartCompleted}", __x__x_xx_xx___x__x_xx_("L\u001F\u001BòüÊîôÐüÓÊ\u008E¨¼¸½\u008FÐ", "Vtè¸ôÛ-\u0005ÉT"), $"{settingFlag}", __x__x_xx_xx___x__x_xx_("", "%i/ù"), $"{startCount}" })));

				if (closeSplash)
				{
					splashWindow._________x___xxxx__xx_x_();
				}

				__xxxxx__x_xxxx_xx_xxx_._x___x_x__x_x__xxxx__x(closeSplash, goOn);
				_xx_xx_xx____xxxx_xx_xx_();

				_x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(_x_____xxxxxx___xxx___x_, () =>
					{
						____xx__x_x_xxx__x_xx_xx._x__x__xx_xxx_xx__x_____ = true;
						return false;
					});

				// The background task is passed to EnableExceptionLogging and is not awaited, so
				// startup does not wait for it.
				WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(Task.Run(() =>
					{
						_x_____x_x_xxxxx__x___x.__x__xx_____xx_x__xx_xxx();
					}));

				// The caller's callback runs here, before the ten-second background task below has
				// even been started.
				if (onStarted != null)
				{
					onStarted.Invoke();
				}

				WelreLio._xx__xx___xxxx_x___x____._x__x_xxx____xxxx__x_x__._x___x_xx_x_x_xxx____x__ += new EventHandler<WelreLio._xx__xx___xxxx_x___x____.__x_x_________xx__>(__x_xxx__xx_x___x__x_x__);

				// This task sleeps ten seconds on a pool thread and then starts the resolved
				// service and the account tracker. That work is therefore always delayed behind
				// the callback.
				WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(Task.Run(() =>
					{
						Thread.Sleep(TimeSpan.FromSeconds(10d));
						_xx_____x_xx_xxxxxx_xx_ = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xxx__x__x_x__x.__x_x_xx_x___x__x_x___xx>();
						_xx_____x_xx_xxxxxx_xx_._xxxxxxxxxxx_xxx_x_x__(true);

						var accountTracker = resolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x___xx_x___x___xxx_xxx>();
						accountTracker.__xxxx_x_xxxxxx__xxx_xx_(new WelreLio.__xxx_x_xxxx_____x_xxx_._x___xx_x___x___xxx_xxx.GetAccountsInUse(_xxxx_x_x_x_xxx_x_xx));
						accountTracker._x_xxx_xxx_xx____x__x_x += new EventHandler<WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_xxxxx_xxx_xx__>(_____xx__x_x__x_x_x____x);

						// Only versions with a non-empty Guid are passed on. When the stored
						// selection is not among them, the first one is marked selected instead.
						var versionsWithId = ___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x
							.Where(clientVersion => clientVersion.__xx_xx_x_x_x___x___x__ != Guid.Empty)
							.ToList();

						if (versionsWithId.Count > 0)
						{
							Guid selectedId = __xx_xx_xx_x_xx___x____;
							if (!versionsWithId.Any(clientVersion => clientVersion._x_x__x___x_x__x__xxxx_x == __xx_xx_xx_x_xx___x____))
							{
								selectedId = versionsWithId[0]._x_x__x___x_x__x__xxxx_x;
							}

							foreach (var clientVersion in versionsWithId)
							{
								// Selection is by id equality, so each version whose id matches
								// selectedId is passed as selected.
								bool isSelected = clientVersion._x_x__x___x_x__x__xxxx_x == selectedId;
								_x_x_xxxx_x_____x_xxx_x_(clientVersion, false, isSelected);
							}
						}
					}));

				__xxxxx__x_xxxx_xx_x____ = true;

				// The object is created and disposed straight away. Only its construction is
				// needed here.
				var warmUp = new _xx_x____xx_xx_x__x_xx_x(_xx_xxx___xxx____xx_x._xxxxx__x__xxx_x_xxxxxx, null);
				warmUp.Dispose();

				____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("", "\u0098°\u008B@Üë0¸¬$øã¾!")));
			} catch (Exception e) 			{
				// Every exception not handled above ends here and is passed with true to a static
				// method. Nothing is rethrown.
				_x_xx_xxx_xxx_____x__xxx._x_x_xxx_x___x___xxx_x(__x__x_xx_xx___x__x_xx_("¦\u0088eyf", "â;D\u0093xd*-ü"), e, true);
			}
		}
	}
}
