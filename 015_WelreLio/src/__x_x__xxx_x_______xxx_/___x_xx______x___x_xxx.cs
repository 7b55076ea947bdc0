/*
 * Hosts a native stage view inside an Xwt canvas and overlays a 192 by 24 row of toolbar buttons
 * on its bottom-right corner, while serving as the TimelineUiHelper of the object taken from the
 * constructor argument. The constructor sets things up in order: it fetches that object, registers
 * this canvas on it, wraps the stage view, builds the buttons, then hooks bounds changes and a
 * date-selection object whose event passes the chosen day to the object. A thread-pool loop asks
 * the object to refresh once a minute while a flag on the argument is set. The interface methods
 * create an item from a time range and follow up through MainMenu, or rewrite an existing item's
 * times.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Design;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	/// <summary>
	/// The constructor stores this instance in the helper object's _xx_xxx___xxxx_x_____x__
	/// property, so the interface method below is implemented explicitly for that object's use.
	/// </summary>
	public class ___x_xx______x___x_xxx : global::Xwt.Canvas, WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_x___xx_x__x_x_x___x.TimelineUiHelper
	{
		/// <summary>
		/// Built from the helper object. Dispose calls its _xx_xxx____xxxx_xx_x___x before base
		/// disposal.
		/// </summary>
		IStageView __xxx_x_x_____xx____xxx;
		/// <summary>
		/// Xwt wrapper around the native stage view. HandleBoundsChanged sizes it to the whole
		/// canvas.
		/// </summary>
		global::Xwt.Widget _xx___x_xx_xx_xx_x__x_x_;

		/// <summary>
		/// Taken from the source's __x_xx__x__x_xxxx__ in the constructor and never reassigned
		/// afterwards.
		/// </summary>
		WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_x___xx_x__x_x_x___x._xxxx____xx__xx_x_x__x ___x_xx__xx__xx_x_x__xxx;
		/// <summary>
		/// Button row. It is laid out over the bottom-right corner of the canvas, on top of the
		/// area the wrapped view fills.
		/// </summary>
		global::Xwt.HBox _x__________xx__x_x_x_x;

		/// <summary>
		/// Width of the button row. It is set to 192 before BoundsChanged is subscribed, so the
		/// first layout pass already sees it.
		/// </summary>
		float ___x_x___xxxx_x_x_xxxx_;

		const int _x__x_xx__xx_xx_x_xxx = 8;

		/// <summary>
		/// Assigned once from the constructor argument. It supplies the helper object and the item
		/// lookups used below.
		/// </summary>
		readonly WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x __xxx__xx_xx___xx__xx_;

		_____x_xxx_xx__x________ __x__xx__xxx____xxxxxxxx;
		public _____x_xxx_xx__x________ __xx___x___xxx_xxx__xx__ {
			get
			{
				return __x__xx__xxx____xxxxxxxx;
			}
		}

		public WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_x___xx_x__x_x_x___x._xxxx____xx__xx_x_x__x __xxxxxx_x__xxxxx__x_x_ {
			get {
                return ___x_xx__xx__xx_x_x__xxx;
			}
		}

		/// <summary>
		/// The background loop started in the constructor polls IsDisposed, so it ends after its
		/// next one-minute wake-up once that reports true.
		/// </summary>
		protected override void Dispose (bool _x___x_x__x__xx_xxxx)
		{
			__xxx_x_x_____xx____xxx._xx_xxx____xxxx_xx_x___x ();
			base.Dispose (_x___x_x__x__xx_xxxx);
		}

		/// <summary>
		/// The order of steps matters. The helper must exist before it is handed to the stage view
		/// factory, and the width must be set before the bounds handler is attached.
		/// </summary>
		public ___x_xx______x___x_xxx (_xxxx___x__x_xx_xxxxx__x __x_xxxx__x_x_x_x_xx__)
		{
            __xxx__xx_xx___xx__xx_ = __x_xxxx__x_x_x_x_xx__.____x__x_________x__xx;

			___x_xx__xx__xx_x_x__xxx = __xxx__xx_xx___xx__xx_.__x_xx__x__x_xxxx__;
			___x_xx__xx__xx_x_x__xxx._xx_xxx___xxxx_x_____x__ = this;

            ___x_xx__xx__xx_x_x__xxx.___x______x__xxx_x____ (__xxx__xx_xx___xx__xx_, false);

			__xxx_x_x_____xx____xxx = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx___x__x__xx__x___ (___x_xx__xx__xx_x_x__xxx);
			_xx___x_xx_xx_xx_x__x_x_ = global::Xwt.Toolkit.CurrentEngine
				.WrapWidget (__xxx_x_x_____xx____xxx, global::Xwt.NativeWidgetSizing.External, true);
			// Every button press is marked handled, so presses never reach other handlers. Only
			// the left button moves focus to the argument's _____x________xx_xxx_x.
			_xx___x_xx_xx_xx_x__x_x_.ButtonPressed += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {
				_x_x_x_x______xxxxxxx_x.Handled = true;
				if (_x_x_x_x______xxxxxxx_x.Button == global::Xwt.PointerButton.Left) {
					__x_xxxx__x_x_x_x_xx__._____x________xx_xxx_x.SetFocus ();
				}
			};
			AddChild (_xx___x_xx_xx_xx_x__x_x_);

			_x_x__xxxxx_xx_x_x__x___ ();

			___x_x___xxxx_x_x_xxxx_ = 192f;

            ___x_xx__xx__xx_x_x__xxx._x_x_x__xx__x_xx___x____ = ___x_x___xxxx_x_x_xxxx_;

			BoundsChanged += HandleBoundsChanged;

			// The first day of the week is Monday when the flag on __x__x___x_xxxx_xx_xxxx_ is
			// set, and Sunday otherwise.
			__x__xx__xxx____xxxxxxxx = new _____x_xxx_xx__x________ (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__xxxx_x_x__xx_xxxxxx ? DayOfWeek.Monday : DayOfWeek.Sunday) {
				BackgroundColor = __xxxxxxxxxxx_x___xx.__xxx__x_x_____xxxxxx_x,
				__x__x_xxx__x_x___x_x__ = true,
				_x___xx_x_xx__x__xxxxxx = true,
				_xxxx_x__x_xx__xx___xxx = true,
				__x________x__xx_xx_xx__ = DateTime.Now
			};
			// For a selected day D, the object receives D plus 8 hours with 1, and the range D to
			// D plus one day with 4.
			__x__xx__xxx____xxxxxxxx.___x_x_xx_xxx_xxxxx_x___ += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {
				___x_xx__xx__xx_x_x__xxx.__xx_x_xxx__xxxxxx__xxxx (_x_x_x_x______xxxxxxx_x._______x____xxx___xxxx_x + TimeSpan.FromHours (8), 1);
				___x_xx__xx__xx_x_x__xxx.__x__x___xxxx_x_xx_____x (_x_x_x_x______xxxxxxx_x._______x____xxx___xxxx_x, _x_x_x_x______xxxxxxx_x._______x____xxx___xxxx_x + TimeSpan.FromDays (1), 4);
			};

			// The loop runs on a thread-pool thread. It checks the flag first and then sleeps, so
			// the first refresh can happen right after construction.
			Task.Run (() => {
				while (!IsDisposed) {
					if (__x_xxxx__x_x_x_x_xx__.__x_x____xx___x_x__xx) {
						___x_xx__xx__xx_x_x__xxx.__x__x_x____x_x__x___xx_ ();
					}
					Thread.Sleep (TimeSpan.FromMinutes (1));
				}
			});
		}

		/// <summary>
		/// Runs a step on the source, then the same refresh call that the minute loop makes.
		/// </summary>
		internal void _x_x_x__xx_xx___xx_x___ ()
		{
            __xxx__xx_xx___xx__xx_._x_x_xx_x_xx____________.__x_xx___xxxxxxxx_xxx._xxxx___xx__x_xxx_x_x_x ();
			__xxxxxx_x__xxxxx__x_x_.__x__x_x____x_x__x___xx_ ();
		}


		/// <summary>
		/// Creates a toolbar button from the given first argument. The tooltip is the second
		/// argument passed through Translator.GetText, and the minimum size of 24 by 24 matches the
		/// row height set in HandleBoundsChanged.
		/// </summary>
		__x_x_x_x_xx_xxx__xx__x _xxxx_xxxxxx__x____x_xx_ (string _x_x__xxxxxxx_x_____xxx_, string ____x_xxx___xx___x_____x)
		{
			var ___x_xx_xx_xx_xx__xx___ =
				new __x_x_x_x_xx_xxx__xx__x (_x_x__xxxxxxx_x_____xxx_, null) {
					TooltipText = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText (____x_xxx___xx___x_____x, 0, false),
					VerticalPlacement = global::Xwt.WidgetPlacement.Center
				};
			((global::Xwt.Widget)___x_xx_xx_xx_xx__xx___).MinWidth = ((global::Xwt.Widget)___x_xx_xx_xx_xx__xx___).MinHeight = 24;
			return ___x_xx_xx_xx_xx__xx___;
		}


		/// <summary>
		/// Packs seven buttons left to right with no spacing. Each one calls a different
		/// MainMenu.__x_xxx__x______xx_x_ member with a new object wrapping the same value. An
		/// eighth button is added only when the lookup below finds a match.
		/// </summary>
		void _x_x__xxxxx_xx_x_x__x___ ()
		{
            _x__________xx__x_x_x_x = new global::Xwt.HBox {
                BackgroundColor = __xxxxxxxxxxx_x___xx.__xxx__x_x_____xxxxxx_x,
				Spacing = 0,
			};
			AddChild (_x__________xx__x_x_x_x);

			var ___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("&¶ïÐB\x008BÍWå×:", "&¶ïÐB\u008BÍWå×:"), _xxxx_xxxxxx_xx__x_x_x_x ("ÑöÍÊÏÛØí\u009E¸µº\u008A\u0084\u009A\u009E-YrjpJA`T\u000C&'", "\u0090ÀjÖZÃ "));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {
				
				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_._xxxx_xxx___x_______xxx>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));
				
			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°ñÅÞß\u00AD¡¡³ó¦\u008A\u0091\u0092/xaq", "Fw"), _xxxx_xxxxxx_xx__x_x_x_x ("ÙÎÅÂ×Ó\u00A0å\u0086°\u008D\u0082\u0082\u009C\u0092a%AzRHBYp&,%", "\x00FCðóÚ¹äÙ§\x00DB"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_.___x_xxx____xxxxx_x_xx>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088äÙÚ¥¬£ù\u008A\u008C\u0081\u0096\u0096kgu9XJ^D[3,a&3\u0003", "\u0086\u0095¤uÃÖ¨"), _xxxx_xxxxxx_xx__x_x_x_x ("ä§Ë©\x008E±¼\x009Eµ«§¯¯\x00A7pÚÜìôÎ\x0099ál`nd+,=+$$!+&*β׏", "uïû\u0002V³L"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_._x_xx__x__x__xxxxxx_xxx>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ao+$5;7\u000B\t]>àñ¡æóÃ", "¥ÁÉõ"), _xxxx_xxxxxx_xx__x_x_x_x ("", "\x0014û\x0018o"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_.__x_________xxxx__xxxxx_>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[5îëöýì\u0088ùÝÖ§¥¹¹»Ë»\u0096\u009Fi'`yy", ""), _xxxx_xxxxxx_xx__x_x_x_x ("\u0007$?4\u0001\t\n[(êçôôöÈÈ\u009Aì§¬»\u0081·\u0080\u009B", "ÅÛÓ\x0095Ý"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_._xxxxx_xx___xxx_xx_____>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aï«¤µ»·\u008B\u0089Ý·mgd\u007F0UBT", "ÊæÂ\u009Eñ\u0097B\u0092Í¹óZø"), _xxxx_xxxxxx_xx__x_x_x_x ("", "½-}éÖ±\u001A"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_._x____x__xx__x__x__x_x_>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

			___xxx__x___xxx__xx = _xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("", ""), _xxxx_xxxxxx_xx__x_x_x_x ("Chcx}MN\u001FlV+(82\u000C\u000C^.\u001BäþÅóÄß", "é¨ì\u0080zó\u001A"));
			_x__________xx__x_x_x_x.PackStart (___xxx__x___xxx__xx);
			___xxx__x___xxx__xx._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {

				MainMenu.__x_xxx__x______xx_x_<____x___xxxxxxx_____x_.___x_x_xx_x__xxx____x__>().___xxxx__xx__x___x__xxx_(
					new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_));

			};

            // SingleOrDefault gives null when nothing matches, which leaves the eighth button out.
            // It throws InvalidOperationException when more than one element matches.
            if (_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.___x_xxx_xx_xx_x_x______.SingleOrDefault (___xxx____x_x__xx_xx_x__ => ___xxx____x_x__xx_xx_x__.____x_xxx_xx__xxx__xxx_ == _x_x__x_xx_xx_xx__xx.___x__x__xx__x_x_x__) != null) {
				var __x__x_xx___x_x___x_x_x_ =
					_xxxx_xxxxxx__x____x_xx_ (_xxxx_xxxxxx_xx__x_x_x_x ("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u009E\u0096\u009E\u0085\u0097nt T\u007FWC^V\u00116#3", "¬±¸"), _xxxx_xxxxxx_xx__x_x_x_x ("ª\u009F\u009A\u0093gcp5v@]RR,\"6t \u000B\u001B\u001F\u0012ê", "[LZç©\u009EÓ\u0098Y~Vx`"));
				_x__________xx__x_x_x_x.PackStart (__x__x_xx___x_x___x_x_x_);
				__x__x_xx___x_x___x_x_x_._x_x___xx_xx__x____x_xx += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) => {
					// Fetches the object MainMenu returns for this button on every click.
					var _xx___xxx____x__xxx_x_x_ = MainMenu._x_x____xx_xxx_x_x_____ (__x__x_xx___x_x___x_x_x_);
					// On Windows only, the button's flag is raised while the returned object is
					// open and lowered when it raises Closed. A new Closed handler is attached on
					// each click.
					if (global::WelreLio.Common.PlatformInfo.IsWindows)
                    {
                        __x__x_xx___x_x___x_x_x_.____xxxxx_xxx__xx___x_ = true;
						_xx___xxx____x__xxx_x_x_.Closed += (___xxxxxx____x_xxx_xxx__, ___xx__xx___x__xxx___xxx) => {
							__x__x_xx___x_x___x_x_x_.____xxxxx_xxx__xx___x_ = false;
							
                            _xx___xxx____x__xxx_x_x_ = null;
						};
					}
				};
			}

			((global::Xwt.Widget)_x__________xx__x_x_x_x).QueueForReallocate ();
		}

		/// <summary>
		/// The stage view fills all of Bounds. The toolbar is pinned to the bottom-right: with
		/// bounds X=0, Y=0, W=800, H=600 and width 192, the toolbar lands at X=608, Y=576, 192 wide
		/// and 24 high.
		/// </summary>
		void HandleBoundsChanged (object _x_xx_x_xxx_x_x__xx_x_xx, EventArgs _x__x_xxxxx_x___x____x_)
		{
			SetChildBounds (_xx___x_xx_xx_xx_x__x_x_, Bounds);
			var ___xx_xxx_x_x_xx__x___ = Bounds;
			___xx_xxx_x_x_xx__x___.Height = 24;
			___xx_xxx_x_x_xx__x___.Width = ___x_x___xxxx_x_x_xxxx_;
			___xx_xxx_x_x_xx__x___.Y = Bounds.Height + Bounds.Y - ___xx_xxx_x_x_xx__x___.Height;
			___xx_xxx_x_x_xx__x___.X = Bounds.Width + Bounds.X - ___xx_xxx_x_x_xx__x___.Width;
			SetChildBounds (_x__________xx__x_x_x_x, ___xx_xxx_x_x_xx__x___);
		}

		/// <summary>
		/// XORs each character of the first argument with (seed + index*7) % 255. The seed is the
		/// sum of the first four characters of the second argument, cast to char so it wraps modulo
		/// 65536. Because % binds tighter than ^, the mask always stays in 0 to 254. For example, a
		/// seed of 400 at index 3 gives a mask of (400+21)%255 = 166. Applying the same key twice
		/// restores the input.
		/// </summary>
		static string _xxxx_xxxxxx_xx__x_x_x_x (string _x_x__x___x__xx_x__xx_, string _xxxx_x______x_____x)
		{
			var seed = (char)(_xxxx_x______x_____x[0] + _xxxx_x______x_____x[1] + _xxxx_x______x_____x[2] + _xxxx_x______x_____x[3]);
			var chars = _x_x__x___x__xx_x__xx_.ToCharArray ();
			for (var index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string (chars);
		}

		/// <summary>
		/// Creates an item only when the flag is set and no id is given. The id, whether passed in
		/// or newly created, then decides whether MainMenu is asked to follow up.
		/// </summary>
		void WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_x___xx_x__x_x_x___x.TimelineUiHelper._x__x_x__x___x_xxx_xxx__ (float __xxx__xx_x_x_xxxxxx_x__, float _xxx_x_x__xx__xxxxxx_x__, DateTime __xx____x_xxxx_x__x, DateTime? __xx_x_x_x_xx__xxxx_x_, bool _x__x_x__x_x__xxxx__xxx, Guid? _____x_x_______x_xx_x_x_)
		{
			var created = false;
			if (_x__x_x__x_x__xxxx__xxx && !_____x_x_______x_xx_x_x_.HasValue) {
				// && binds tighter than ||, so the item counts as all-day when the helper's value
				// equals 1440, or when start and end both exist and are exact midnights.
				var ___xx____x___x__x__x_x_x = ___x_xx__xx__xx_x_x__xxx.___xx____x___x__x__x_x_x == 1440 || __xx____x_xxxx_x__x.Date == __xx____x_xxxx_x__x && __xx_x_x_x_xx__xxxx_x_.HasValue
				  && __xx_x_x_x_xx__xxxx_x_.Value.Date == __xx_x_x_x_xx__xxxx_x_.Value;

				// With no end, the end becomes start plus one hour, or start plus one day for the
				// all-day case.
				if (!__xx_x_x_x_xx__xxxx_x_.HasValue) {
					if (!___xx____x___x__x__x_x_x) {
						__xx_x_x_x_xx__xxxx_x_ = __xx____x_xxxx_x__x + TimeSpan.FromHours (1);
					} else {
						__xx_x_x_x_xx__xxxx_x_ = __xx____x_xxxx_x__x + TimeSpan.FromDays (1);
					}
				} else if (__xx_x_x_x_xx__xxxx_x_.Value < __xx____x_xxxx_x__x) {
					var previousEnd = __xx_x_x_x_xx__xxxx_x_.Value;
					__xx_x_x_x_xx__xxxx_x_ = __xx____x_xxxx_x__x;
					__xx____x_xxxx_x__x = previousEnd;
				}
				_____x_x_______x_xx_x_x_ = ___x_xx__xx__xx_x_x__xxx.____x__x_x_xx_x_xxx_xxx (
					WelreLio._x__x__xx_______xxxxx__x.Translator.GetText (_xxxx_xxxxxx_xx__x_x_x_x ("¾\u0098\u0095ekg{y\rdTOz0(:/", "O"), 0, false)
				, null, __xx____x_xxxx_x__x, __xx_x_x_x_xx__xxxx_x_.Value, ___xx____x___x__x__x_x_x);

				// The new id is stored on the helper object before the follow-up below reads it.
				___x_xx__xx__xx_x_x__xxx._xx__x__xxxxxx_x_______ = _____x_x_______x_xx_x_x_;
				created = true;
			}
			if (_____x_x_______x_xx_x_x_.HasValue) {
				// After a creation the end always has a value, so the second condition only
				// matters when the caller supplied an id without an end.
				if (created || !__xx_x_x_x_xx__xxxx_x_.HasValue) {
					var ___x______x_x__x_x_x = false;

                    var ___xx___x__x__x_x_xx_____ = __xxx__xx_xx___xx__xx_.__x_xxx_x_xx___x____x__ (_____x_x_______x_xx_x_x_.Value);
					if (___xx___x__x__x_x_xx_____.CalendarEvent != null)
                    {
						if (___xx___x__x__x_x_xx_____.CalendarEvent.SourceId.HasValue)
                        {
                            var _x_x_x_x_x__x__x_xx__x = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ (___xx___x__x__x_x_xx_____.CalendarEvent.SourceId.Value, ___xx___x__x__x_x_xx_____.CalendarEvent.SourceType, WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx.Unknown);

                            // When the event has a source id that the source accepts and whose
                            // member differs from the current Id, the source handles it through
                            // __xxx__x_xxx_x____x_xxxx and MainMenu is skipped.
                            if (__xxx__xx_xx___xx__xx_.
                                _xx__x__xx__xxx___x__x (_x_x_x_x_x__x__x_xx__x) && __xxx__xx_xx___xx__xx_.__x_x_xxx___xx___x_xxxx_._x___xxxx__xx_xx____xx_.Id != _x_x_x_x_x__x__x_xx__x._____x__xx__xxx___xx_x_x) {
                                __xxx__xx_xx___xx__xx_.
                                __xxx__x_xxx_x____x_xxxx (_x_x_x_x_x__x__x_xx__x);
                                ___x______x_x__x_x_x = true;
                            }
						}
					}

                    // The non-short-circuit | binds tighter than &&. The MainMenu call runs when
                    // not already handled and either the event exists or an item was just created.
                    if (!___x______x_x__x_x_x && ___xx___x__x__x_x_xx_____.CalendarEvent != null | created) {
                        MainMenu.
                        __x_xxx__x______xx_x_<____x___xxxxxxx_____x_._______xxx__xx__xx_xx__x>().___xxxx__xx__x___x__xxx_(
							new _x____x____xx_x_xx_x_x_ (_x_x__x_x_x__xxx__xxxxx.____xx____xxx_x_xx_xx_x));
					}
				}
			}
		}


		/// <summary>
		/// Acts only when an id is given. The two floats go to MainMenu together with this canvas,
		/// and the remaining arguments are ignored.
		/// </summary>
		public void _xxx__xxxxx_xxx__x__x_(float _________xx__xx__xxx__, float _x_xx_x_xx_x____x___xxx, DateTime _xxx_xxxx_xx__x_____x, DateTime? __x__x_x_xx__xx__x_x_x_x, bool _xx_x__x_xx_x_x_x__, Guid? ________xxxx_____x______)
		{
			if (________xxxx_____x______.HasValue)
            {
				MainMenu.___xxx__x_____x__x___xx (this, _________xx__xx__xxx__, _x_xx_x_xx_x____x___xxx);
			}
		}


		/// <summary>
		/// Looks up the item by id. If it has a CalendarEvent, the event is updated with a value
		/// built from the two times, compared at MinTauComparisonResolution.
		/// </summary>
		public void _x_xx__x_xx_x__x_xx__(Guid _x_xxx_x__xxx_xxx_x_x_xx, DateTime _xx__xxx__x__x_x_x_x____, DateTime _x_x_______x_____x__)
		{
			var calendarEvent = __xxx__xx_xx___xx__xx_.__x_xxx_x_xx___x____x__(_x_xxx_x__xxx_xxx_x_x_xx).CalendarEvent;
			if (calendarEvent != null)
            {
				__xxx__xx_xx___xx__xx_.
				__xx___x___x__x___xxx (calendarEvent, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_x____x___xx_xxx___._xxx_x__x__xx__xxx_xxxx_ (_xx__xxx__x__x_x_x_x____, _x_x_______x_____x__), WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx___x_xxxxxx_x__xxx__.MinTauComparisonResolution);
			}
		}
    }
}
