/*
 * Hosts a timeline stage widget, a bottom-right toolbar and a calendar inside one Xwt canvas, and
 * implements the timeline's UI callbacks. The constructor takes the shared timeline from the
 * host's `_xxx_xxxx_x_x_x_x_xxx___`, links it back to this canvas, wraps a platform stage view
 * around it and builds the toolbar. Calendar date changes and a once-a-minute background loop both
 * drive timeline methods. Creating or moving items goes through `brain`, and the toolbar's labels
 * come from `DecodeText`.
 */
using Xwt;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xx__xxxx_x___xx_x_.___xxxx__x___x____xx__xxxx;
using WelreLio._____x___xxxx_xx_x___x_xx.__x____xx____x___xx.___x__xx____x_x_x____xx_;
using WelreLio._x____xxx_x_xx____.__x_x_xxxx_xx___x__x;
using WelreLio._xxx__xx___xxx__x_.___x_x_x__x_xxxx___x;
using WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;
using WelreLio._xxx__xxxxxx___xx____xx.___x_______x_______xx___x;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x___xxxxx_x_x___x_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx._xx____xx_x__xx_____x;
using WelreLio._xxxx__xxx_x___x__xx_xx._xxx_x_x___xxx_x___xxx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xx____xx.____x_xx_x_xx_x_xx__x_;
using WelreLio_UI.__x__xxx__xxx___x_x___xxx.__x__xx_x_x_x____x_xx__;
using WelreLio_UI.__x__xxx__xxx___x_x___xxx.__x_x_x_____x_x_x___x_x;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class ___xxxxx_xx________xxx : Canvas, TimelineUiHelper
	{
		private IStageView stageView;
		private Widget stageWidget;
		private __x_x_______xxx__x____ timeline;
		private HBox toolbar;
		private float toolbarWidth;
		private const int ButtonMargin = 8;
		private readonly _x_x___xxxxx_x_x___x_xxx brain;
		private __x__x____x_x_x_x__x_xx_ calendar;

		public __x__x____x_x_x_x__x_xx_ _xxxx_x__x__x_x_x____x__
		{
			get { return calendar; }
		}

		public __x_x_______xxx__x____ _xx_xxxxx_x_xx_____xx__x
		{
			get { return timeline; }
		}

		/// <summary>
		/// Detaches the stage view through its own method before the canvas base disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.stageView.__x_____x_x__xx__xxxx_x_();
			base.Dispose(disposing);
		}

		public ___xxxxx_xx________xxx(__x_xxxx_x__xxx_xx_ host)
		{
			// Order matters: `timeline` is read from `brain` and must be linked and initialised
			// before the stage view is created from it.
			brain = host._xxx_xxxx_x_x_x_x_xxx___;
			timeline = brain.___xx__xx____xx_______x;
			timeline._x___xxx_xxxxxxx___x_xx_ = this;
			timeline.____x___xxx_xx_x_x_x_xx_(brain, false);
			this.stageView = __x__x_xx__x_x_xx___x_x.Platform._x_x_xxx__x___xx_____x_x(this.timeline);
			// The platform stage view is wrapped into an Xwt `Widget` so the canvas can position
			// it like any other child.
			this.stageWidget = Toolkit.CurrentEngine.WrapWidget(this.stageView);
			this.stageWidget.ButtonPressed += (object sender, ButtonEventArgs e) =>
			{
				// Every press is marked handled, but only the left button moves focus to the host
				// member.
				e.Handled = true;
				if (e.Button == PointerButton.Left)
				{
					host.___xx__xx___x__x__xxxx__.SetFocus();
				}
			};

			AddChild(this.stageWidget);
			CreateToolbar();
			// The width is set after the toolbar exists but before `BoundsChanged` is subscribed,
			// so the first layout already uses 192 for both the toolbar and the timeline.
			toolbarWidth = 192f;
			timeline.__x____xxxx_x___xxxxxxx_ = toolbarWidth;
			BoundsChanged += new System.EventHandler(HandleBoundsChanged);

			// The first day of the week is Monday when the platform flag is set, otherwise Sunday.
			calendar = new __x__x____x_x_x_x__x_xx_(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxx____x_x__x_xx_____ ? DayOfWeek.Monday : DayOfWeek.Sunday)
					   {
						   BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_._x__xx_____x_____xxx__x,
						   _x___xxxx_x_xx_x_x_x_x__ = true,
						   _xx__x__xx_xxxx_xx___xxx = true,
						   ___xx____xxxx_xxxx_x_xxx = true,
						   _x____xx_xx_xxx______x = System.DateTime.Now
					   };
			// A selected day at midnight yields two calls: one with that midnight plus 8 hours and
			// factor 1, then one with the span from that midnight to the next midnight and factor
			// 4.
			calendar._x___x__x__x_x__xxxx_x_x += (sender, e) =>
			{
				timeline._x__xxxxxxx____x_xx___xx(e._xx___x_xx__x_x____xxxxx + TimeSpan.FromHours(8d), 1d);
				timeline.___xx__xxx__x______x__(e._xx___x_xx__x_x____xxxxx, e._xx___x_xx__x_x____xxxxx + TimeSpan.FromDays(1d), 4d);
			};

			// Runs on a thread-pool thread. `IsDisposed` is checked once per pass, so after
			// disposal the loop ends on its next wake, within about a minute.
			Task.Run(() =>
			{
				while (!IsDisposed)
				{
					if (host.__xxxx____xxxx_x__x_)
					{
						timeline.___x__xxxxxxxx_xxx_x_xxx();
					}
					Thread.Sleep(TimeSpan.FromMinutes(1d));
				}
			});
		}

		/// <summary>
		/// Runs the `brain` chain first, then the same timeline call the background loop makes.
		/// </summary>
		internal void ___xxxx_x_xx_xx__xxxxx_x()
		{
			brain.___x_x_xx__x___x_______x.__xxxxxxxx__xxxx____xx_x._xx_x___xx__x_xxxxxx__x_();
			_xx_xxxxx_x_xx_____xx__x.___x__xxxxxxxx_xxx_x_xxx();
		}

		private _x__x_x__xxxxxxx_xx___x CreateButton(string icon, string tooltip)
		{
			var b = new _x__x_x__xxxxxxx_xx___x(icon, null)
					{
						TooltipText = _xx___x_xx__x__xx_xxxxx_.GetText(tooltip, 0, false),
						VerticalPlacement = WidgetPlacement.Center
					};
			Widget widget = b;
			// Both are set through a `Widget`-typed variable, so `Widget`'s `MinWidth` and
			// `MinHeight` are assigned even if the button type declares members of the same name.
			// The result is a 24×24 minimum.
			widget.MinWidth = widget.MinHeight = 24;
			return b;
		}

		private void CreateToolbar()
		{
			toolbar = new HBox
					  {
						  Spacing = 0,
						  BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_._x__xx_____x_____xxx__x
					  };
			AddChild(toolbar);
			// Each toolbar button gets an icon and a tooltip from `DecodeText`. Its click calls
			// `___x__x___x_x___xx_xx__x` with its own type argument and passes the same argument
			// object to `_xxxx__x__xx_xxxx`.
			var button = CreateButton(DecodeText("", ""), DecodeText("¯\u009C\u0097oh~s0qE^_-!!3s7\u0008\0\u0016ìëÚúÒÌÝ", "~ÞT;u\u009Dë"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<__x__x__x_____x_x_____x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÆðÍÂÂÜÒ¦ä\u0093¹¼\u008DÃ\u0084\u0095d", ""), DecodeText("7\u0014ïäñùú\u008BøÚ×¤¤¦¸¸Ê¸\u0091\u008BndcZxB_", ""));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<___x_x_xxxx_x_xxx__xxx_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ao+$5;7\u000B\t]<îúø÷ïÀ\u0085Â×§", "\tD\u001C)=?"), DecodeText("ÙÎÅÂ×Ó\u00A0å\u0086°\u008D\u0082\u0082\u009C\u0092a%AzRHBYn*-9,", "¼\u001F°\u000E0l"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_xx_xx_xxxx__x_xx_____x_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0088\u008A\u0087\u0094\u0094iik;XBS\u001FHQ!", "ÖÊd.\u0005wöà·Øc\u001D"), DecodeText("", "\u0088õOó\u001AUd"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x__xx__xxx__xxxx____xx>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,@}vy@_\u001Dn(%*:4\n\u000E\\.åâå»ìÍÍ", "\u008D0|WÌ:Õ\u0088ë°"), DecodeText("èÝÔ\u00AD¦\u00A0±ò·\u0083\u009C\u009Dln`p2tOTSi/(#", "lP¾0\u009C"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x_x___________xx_x_xxx_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.SgxyOC_]\u0011\u000B\":/\nG\0\u0019\u0019", ""), DecodeText("1\u0016íêïûø\u008DþØÕÚª¤º¾Ì¤\u009F\u0099\u008An[}~U", "iAÒô'Û"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<__x_x_xx_x_________x___x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			button = CreateButton(DecodeText("", ""), DecodeText("ÐõÌÅÎØÙê\u009F»´\u0085\u008B\u0087\u009B\u0099*RwxRqGPK", "\u008C/ds¯\u0008±"));
			this.toolbar.PackStart(button);
			button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<__x__xx_x__x_x_xxxx_x__>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

			// `SingleOrDefault` gives null when no entry matches and throws when more than one
			// does. The extra button is added only for exactly one match.
			if (__x__x_xx__x_x_xx___x_x.______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.SingleOrDefault(entry => entry.__x__x___x_x_x__x_xxx_x_ == __x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_) != null)
			{
				button = CreateButton(DecodeText("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DèÄÌË©£§õ£\u008A\u0084\u009E\u0091h#duE", "¶²0h"), DecodeText("rWR+,:?L=\u0019\u001A\u001Béåýÿ\u008FéÌÂÔ«¥", "\u0086sÜZ"));
				this.toolbar.PackStart(button);
				button._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
				{
					var menu = _x_xxxxxxxxx_xxx_x_xx_x._x___xxxx_____x__x_(button);
					// Under UI testing the button's flag stays true while the menu is open. The
					// `Closed` handler resets it and drops the menu reference.
					if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
					{
						button._x_x_xx____x__xxx_xx____ = true;
						menu.Closed += (menuSender, args) =>
						{
							button._x_x_xx____x__xxx_xx____ = false;
							menu = null;
						};
					}
				};
			}

			// Requests a new layout of the toolbar now that all buttons have been packed.
			this.toolbar.QueueForReallocate();
		}

		private void HandleBoundsChanged(object sender, System.EventArgs e)
		{
			// The stage widget fills the whole canvas, and the toolbar is laid over it afterwards.
			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, this.stageWidget, Bounds);

			var rect = Bounds;
			rect.Height = 24;
			rect.Width = toolbarWidth;
			// The toolbar is pinned to the bottom-right corner. Bounds (0,0,800,600) with width
			// 192 give a rect at X 608, Y 576, size 192×24.
			rect.Y = Bounds.Height + Bounds.Y - rect.Height;
			rect.X = Bounds.Width + Bounds.X - rect.Width;
			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, toolbar, rect);
		}

		public void __xx_xx_x_xxxx_xx__x__(float x, float y, System.DateTime start, System.DateTime? end, bool createNew, Guid? itemId)
		{
			// Acts only for an existing item and passes just the position on.
			if (itemId != null)
			{
				_x_xxxxxxxxx_xxx_x_xx_x.__xx_x__x_x_x__x__xx_x_(this, x, y);
			}
		}

		void TimelineUiHelper._xx_x_xxxxxxxxxx_xx___x(float x, float y, System.DateTime start, System.DateTime? end, bool createNew, Guid? itemId)
		{
			var newEvt = false;
			if (createNew && itemId == null)
			{
				// A new item counts as a day event when the timeline value equals 1440, or when
				// both start and end fall exactly on midnight.
				var isDayEvt = this.timeline.__x__xx__xxx_x__x_xxx_x == 1440 || (start.Date == start && end != null && end.Value.Date == end.Value);
				// With no end given, a timed item lasts 1 hour and a day item lasts 1 day.
				if (end == null)
				{
					if (!isDayEvt)
						end = start + TimeSpan.FromHours(1d);
					else
						end = start + TimeSpan.FromDays(1d);
				}
				else
				{
					// A reversed range is swapped, so start 10:00 with end 09:00 becomes
					// 09:00–10:00.
					if (end.Value < start)
					{
						var previousEnd = end.Value;
						end = start;
						start = previousEnd;
					}
				}
				// Creates the item with a localized decoded title and records its id on the
				// timeline. `newEvt` then sends it through the follow-up block below.
				itemId = timeline._x_____xx_xxxx__xx___xxx(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("\u0015!\"31\r\u0005\u0017WÎâùÐêÆÄÅ", ""), 0, false), null, start, end.Value, isDayEvt);
				timeline._x_xx_x_x______xx_x__xxx = itemId;
				newEvt = true;
			}

			if (itemId != null)
			{
				// The follow-up runs only for a just-created item, or when no end was supplied.
				if (newEvt || end == null)
				{
					var allowNewEvt = false;
					var itemInfo = this.brain._x___xxxx_xxx_xxx_x_xx_x(itemId.Value);
					if (itemInfo.CalendarEvent!=null)
					{
						if (itemInfo.CalendarEvent.SourceId != null)
						{
							var sourceView = new _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(itemInfo.CalendarEvent.SourceId.Value, itemInfo.CalendarEvent.SourceType, unchecked((_xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_)(-1)));
							// The switch to the source view happens only when `brain` accepts it
							// and its id differs from the current one. That switch suppresses the
							// follow-up call.
							if (brain.__x___xx__x_x_xxxxxx__xx(sourceView) && this.brain._x_x__xxxx___x_____xxx_x._x___x___xx_x___xxxx_xx_.Id != sourceView._____xx__xxx_xxx_____xx_)
							{
								this.brain._xx__xx_x_xxx_xxx_xx__(sourceView);
								allowNewEvt = true;
							}
						}
					}
					// `|` binds tighter than `&&`, so this reads as not switched AND (has a
					// calendar event OR is new).
					if (!allowNewEvt && itemInfo.CalendarEvent != null | newEvt)
					{
						_x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x__xxx___x__x__xxx_x___>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x.___xx__x_______xx_xxx_x_));
					}
				}
			}
		}

		public void _x_xxxx__x__xxxx___x____(Guid itemId, System.DateTime start, System.DateTime end)
		{
			// Items without a calendar event are ignored. Otherwise the new start/end range is
			// handed to `brain` with option `None`.
			var calEvt = brain._x___xxxx_xxx_xxx_x_xx_x(itemId).CalendarEvent;
			if (calEvt != null)
			{
				brain.___x_x_xx___xx_xxxxx__xx(calEvt, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch.__xx_x___x_x_x______x(start, end), WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.None);
			}
		}

		/// <summary>
		/// Reads only the first four characters of `key`. Their sum, cast to `char`, is the seed.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (seed + 7·i) mod 255, so the mask stays within
				// 0–254. With seed 300 and i 2, the mask is (300+14) mod 255 = 59. Applying the
				// same key twice restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
