/*
 * Hosts a timeline view on a canvas, with a row of toolbar buttons pinned to its bottom-right
 * corner and a calendar whose selection drives the timeline. The constructor takes the timeline
 * from the host's model, registers this class as the timeline's helper, and wraps the native stage
 * view as an Xwt widget. It also builds the calendar and starts a background loop that refreshes
 * the timeline once a minute. HandleBoundsChanged lays the children out on every resize. The
 * TimelineUiHelper members react to the timeline: poking can create an event and open it,
 * inspecting acts only on existing events, and moves are written back to the model.
 */
using WelreLio.__xx____x__xx_xxxxx__x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx__x_x_x_x__x___x__xxx._xxxx_x_x_x___x__x_______;
using static WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx__xxxxxxx_xx__x___;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx__xxx_xx___x_xx;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xxxx__xxxx_____x__x_;
using WelreLio._xx__x_x_x_x__x___x__xxx._xxxxx_xxx_x__xx___x__xx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._____xxxx_xx_xx___x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_xx_x__xxx_x_xx__x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_xx__xxxxx___x__x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx____x__xx___x______;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x_xx___xxx__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_._____xx_xxx__xx_x_xx__;
using WelreLio.__xx___x____x_x__xx_x_;
using WelreLio.__xx___x____x_x__xx_x_._xx__x_____xx__x_;
using WelreLio.__xx___x____x_x__xx_x_._x__xxx_xx____x__x;
using WelreLio.__xx___x____x_x__xx_x_._xxx_x_x_x__x___x_;
using WelreLio.__xx___x____x_x__xx_x_._xxxx_xxx_x_x_____xxxx;
using WelreLio.___xx__xx______xxx_xx___;
using WelreLio.___xx__xx______xxx_xx___._xx__xx_xx_xxx___xxxxxx_;
using WelreLio.___xx__xx______xxx_xx___._x_x_xx____x_xx_x_x_;
using WelreLio.___x_____x_x___x_xx__xx;
using WelreLio.___x_____x_x___x_xx__xx._x_xxxx_x_____x_x__x_;
using WelreLio._xxx____x____xxxx_xxx__;
using WelreLio._xxx____x____xxxx_xxx__._xxx_x_x_xxxxx_xxx_;
using WelreLio.__x__x____xx__x___x___xx;
using WelreLio.__x__x____xx__x___x___xx._xx_xx_xx_xx_____x__xx_;
using WelreLio.__x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_;
using WelreLio.__x__x____xx__x___x___xx.___x_xx__x_x________xx_x;
using WelreLio.__x__x____xx__x___x___xx.___xxxxx__xx__xxxxxxx;
using WelreLio.__x__x____xx__x___x___xx.___x__xx_xx__xx___x_;
using WelreLio.__x__x____xx__x___x___xx.___x_____xx___xx____;
using WelreLio.__x__x____xx__x___x___xx.____xxxx_x_x_xxxx_x____;
using WelreLio.__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x;
using WelreLio.__x__x____xx__x___x___xx.___x_____x_x_xx_xx_xx___x;
using WelreLio.__x__x____xx__x___x___xx.__xx_xx_x_xx__xx_x___x;
using WelreLio.__x__x____xx__x___x___xx.__xx_xx_x_x_xx_xx___x_;
using WelreLio.__x__x____xx__x___x___xx.__x__x__xx_xx_x__x___;
using WelreLio.__x__x____xx__x___x___xx.__xx_xx_x_x____x_x____;
using WelreLio.__x__x____xx__x___x___xx.____x_x___xx_x__x_xxx_;
using WelreLio.__x__x____xx__x___x___xx.___xx_x_xxxx_x___x;
using WelreLio.__x__x____xx__x___x___xx.____x____x_x_x__x_x;
using WelreLio.__x_xx__xx__xxx____x__;
using WelreLio.__x_xx__xx__xxx____x__._____xx___x__xx_x____x__;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client.Timeline;
using WelreLio.Design;

namespace WelreLio.__xx____x__xx_xxxxx__x_x {
	public class __x_xx__xx__xxx____x__ : Canvas, TimelineUiHelper {
		/// <summary>
		/// Set once in the constructor and never replaced.
		/// </summary>
		public ____x_xx____xx_xx__x___x ___xxxx___x___x__x___xx => calendar;

		public _x_xxx_xxx__xxxx_x__x_ ____x_xxxxxxx_xx______ => timeline;

		IStageView stageView;
		Widget stageWidget;
		_x_xxx_xxx__xxxx_x__x_ timeline;
		HBox toolbar;
		float toolbarWidth;
		____x_xx____xx_xx__x___x calendar;

		/// <summary>
		/// The stage view is released before the base canvas is disposed. Once IsDisposed turns
		/// true, the background loop started in the constructor ends at its next check.
		/// </summary>
		protected override void Dispose (bool disposing) {
			stageView.__xxx_xxxxx___x_xxx_x_xx ();
			base.Dispose (disposing);
		}

		readonly _xxxx__xx_xx___x__x_xxx model;

		/// <summary>
		/// The order matters: the timeline gets its helper and model before the stage view is
		/// created from it, and toolbarWidth is set before BoundsChanged is subscribed so the first
		/// layout uses the real width.
		/// </summary>
		public __x_xx__xx__xxx____x__ (_xx_xxxxx_x_xxxx__x__xx host)
		{
			model = host.__xxx_xxx_x_xxx_x_x_x_;
			timeline = model._x__x_xx__xx_xxxx_x___x_;
			timeline.__x_xx____x__xx__x_x___ = this;
			timeline.___x__xx___xxx_xxx_x (model, false);
			stageView = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxxxx__xx_______xxx (timeline);
			stageWidget = Toolkit.CurrentEngine.WrapWidget (stageView, NativeWidgetSizing.External, true);
			// Marking every press as handled keeps it from reaching the canvas. Only the left
			// button moves focus to the host's widget.
			stageWidget.ButtonPressed += (sender, e) => {
				e.Handled = true;
				if (e.Button == PointerButton.Left)
					host.___xx__xx_x____xxx__xx.SetFocus ();
			};

			AddChild (stageWidget);

			BuildToolbar ();

			// The same width is stored on the timeline, so this class and the timeline work from
			// one value.
			toolbarWidth = 192;
			timeline.____x_____x_x___x_xx__xx = toolbarWidth;

			BoundsChanged += HandleBoundsChanged;

			// The week starts on Monday when the flag is true and on Sunday otherwise.
			calendar = new ____x_xx____xx_xx__x___x ((__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_xx_xx___x__xxx___xxx ? DayOfWeek.Monday : DayOfWeek.Sunday)) {
				BackgroundColor = __xx___x____x_x__xx_x_.__x_x_xxx___xxxxxx___x__,
				_x_xxx___xxxxx_xx_xx_xxx = true,
				___xx__xx______xxx_xx___ = true,
				__x__xxx_xxx_x_xx_x__xx = true,
				_xx__xxx_x_x_x__xx___xx = DateTime.Now
			};

			// The timeline gets two calls. The first gets the selected value plus 8 hours; for a
			// midnight selection that is 08:00 on that day. The second gets the span from the
			// selected value to one day later.
			calendar.____x_x_x_xx_x_____xxxx += (sender, e) => {
				timeline.__x_xx__x__xxx_x_x__x___ (e._xxxxxxxxx_x_x______xxx + TimeSpan.FromHours (8), 1);
				timeline._xx___xx_x___x__x___xx_x (e._xxxxxxxxx_x_x______xxx, e._xxxxxxxxx_x_x______xxx + TimeSpan.FromDays (1), 4);
			};

			// The loop runs on a thread-pool thread and checks IsDisposed only once per minute, so
			// it can outlive disposal by up to a minute. The timeline is refreshed only while the
			// host flag is true.
			Task.Run (() => {
				while (!IsDisposed) {
					if (host.__xxx_x__x___x_x_x__xx)
						timeline._x_x_x__xx_x_xxx_x__xx ();
					Thread.Sleep (TimeSpan.FromMinutes (1));
				}
			});
		}

		/// <summary>
		/// Calls into the model first, then runs the same timeline refresh as the background loop.
		/// </summary>
		internal void __xxxxx___x_xx__x_x__xx () {
			model._______xx__x__xx_x_x_x_x._x_xxxxx_x__x__x_x_xx_x.__x______xxxxxx__xxxxx_x ();
			____x_xxxxxxx_xx______._x_x_x__xx_x_xxx_x__xx ();
		}

		/// <summary>
		/// The tooltip text goes through GetText. The 24-unit minimum size matches the 24-unit
		/// toolbar height set in HandleBoundsChanged.
		/// </summary>
		_xxx_xxx_xx__xx__xxxx_xx CreateToolbarButton (string label, string tooltip)
		{
			var button = new _xxx_xxx_xx__xx__xxxx_xx (label, null) {
				TooltipText = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText (tooltip, 0, false),
				VerticalPlacement = WidgetPlacement.Center
			};
			button.MinWidth = button.MinHeight = 24;
			return button;
		}

		/// <summary>
		/// Each button sits in its own block so the local name button can be reused. Every click
		/// resolves a service by its generic type argument and passes it a new argument built from
		/// the same enum value; the blocks differ only in label, tooltip and service type.
		/// </summary>
		void BuildToolbar ()
		{
			// The toolbar uses the same background colour as the calendar.
			toolbar = new HBox { Spacing = 0, BackgroundColor = __xx___x____x_x__xx_x_.__x_x_xxx___xxxxxx___x__ };
			AddChild (toolbar);

			{
				var button = CreateToolbarButton (Decode ("", "\u00049\u001B÷P\u0001"), Decode ("³\u0098\u0093klz\u007F\u000C}YZ[)%=?O;\u000C\u0004\u0012èçÆöîÈÙ", ""));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_._xxxxxx_x_x_x_x_x_x_xx> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode ("", "PÃ5\u000F#è§¡Ü"), Decode ("ÙÎÅÂ×Ó\u00A0å\u0086°\u008D\u0082\u0082\u009C\u0092a%AzRHBYp&,%", ""));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_._xxx____x____xxxx_xxx__> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode ("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EcW()?3\u000F\rA0\u0012öüóëÄ\u0089ÞÛÛ", "ÓÆá\u0012;Á"), Decode ("MzqNK_\\\u0011\u0012$9>\u000E\0\u001E\u0012PÖïáõÍÄýßÚ¬¿", "Ë]Ã!D*2i8°»pýs\u0098"));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_.___xx_xx_xxx_x_x_____xxx> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode ("äßÛ\u0087¾²³\u008FÆ«\u0093\u008Enx|j\u000FaBWZ!8|\r\t\n\u000B\u0019\u0015íï¿Üþß\u0083ÄÕ¥", ""), Decode ("7\u0014ïäñùú\u008BøÚ×¤¤¦¸¸Ê¯\u0093\u0080Waja", ":'ÁQq\u0010\u000EY"));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_.___x_____x_x_xxx_xx_x_x> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode (",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4uABSQ-%7w7\u0002\u000B\u001ERóäö", "×ì¥\u000E¬\u0080@"), Decode ("ª\u009F\u009A\u0093gcp5v@]RR,\"6t6\r\n\u001D+íîå", "¿º\u0087ç³mJ~"));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_._x__xx_x_x_x___x__x___> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode ("", ""), Decode ("", ""));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_._xxxx_xxx_x_x_____xxxx> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}
			{
				var button = CreateToolbarButton (Decode ("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};HJGTTV((z\u0002\u0007\u0008\u0002Y\u000Eëë", "\u009D¥îA:\u0006ÇÓ"), Decode ("ôÑ¨¡²´\u0085Æ»\u009F\u0090``ztD\u0006vS\\6\u001D;<\u0017", "üåW}<\u001F{B\u00879æ£"));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<____x_xx_xx_x__x___xx_.__xxx__xx__x____x__xx_x_> ().__x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx (__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
				};
			}

			// The extra button is added only when exactly one item matches. SingleOrDefault throws
			// InvalidOperationException if more than one matches.
			if (__x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____.SingleOrDefault (item => item.___xxxxx__xx__xxxxxxx == __x__x____xx__x___x___xx.___x_xx__x_x________xx_x) != null) {
				var button = CreateToolbarButton (Decode ("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cûµ³ºº²\u0090Ä°\u009Btna{2SDV", "<\u0014çØ>¤N\u00AD\u00865z·\u000F"), Decode ("", "AÓÞh½"));
				toolbar.PackStart (button);
				button._xxx_x_xxxxxxx__xxx_ += (sender, e) => {
					// When the flag is true, the button's state property stays true while the menu
					// is open, and the Closed handler clears it again.
					var menu = _x__xx_x____x_xx_xx_xx_._x_xx__xxx_x_x__xx_x_x_ (button);
					if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x) {
						button._xx______xx_xxx__x__x___ = true;
						menu.Closed += (menuSender, menuArgs) => {
							button._xx______xx_xxx__x__x___ = false;
							menu = null;
						};
					}
				};
			}

			// Runs once, after all buttons are packed, so the toolbar is reallocated a single
			// time.
			toolbar.QueueForReallocate ();
		}

		/// <summary>
		/// The stage widget fills the whole bounds, and the toolbar is laid over its bottom-right
		/// corner. For example, with bounds X=0, Y=0, W=800, H=600 and width 192, the toolbar lands
		/// at X=608, Y=576, size 192×24.
		/// </summary>
		void HandleBoundsChanged (object sender, EventArgs e) {
			_x__xxx_xx____xx__x__x.__xx_xx_x___xxx___x__ (this, stageWidget, Bounds);

			var toolbarBounds = Bounds;
			toolbarBounds.Height = 24;
			toolbarBounds.Width = toolbarWidth;
			toolbarBounds.Y = Bounds.Height + Bounds.Y - toolbarBounds.Height;
			toolbarBounds.X = Bounds.Width + Bounds.X - toolbarBounds.Width;
			_x__xxx_xx____xx__x__x.__xx_xx_x___xxx___x__ (this, toolbar, toolbarBounds);
		}

		#region Client

		/// <summary>
		/// Only a create request without an existing event makes a new one. In that case end is
		/// always filled in before the later lookup runs.
		/// </summary>
		void TimelineUiHelper.PokeTimeline (float x, float y, DateTime start, DateTime? end, bool create, Guid? eventId) {
			var created = false;
			if (create && eventId==null)
			{
				// The event is all-day when the timeline value is exactly 1440, or when both start
				// and end fall exactly on midnight.
				bool allDay = timeline._x_x_xx_xx___xxx____xxx == 1_440 ||
					(start.Date== start &&
						end != null &&
						end.Value.Date== end.Value);

				// With no end given, the default length is one hour, or one day for all-day
				// events.
				if (end == null)
					if (!allDay)
						end = start + TimeSpan.FromHours (1); 
					else
						end = start + TimeSpan.FromDays (1);
				else if (end.Value<start) {
					// A reversed range is swapped. For example, start 10:00 with end 09:00 becomes
					// start 09:00, end 10:00.
					var dt=end.Value;
					end = start;
					start = dt; 
				}

				// The new event's title comes from GetText. Its id is stored on the timeline and
				// also used for the follow-up below.
				eventId= timeline.___xxx____x_xxxx_x___xx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText (Decode ("\u007F[T%+';9M$\u0014\u000F:ðèúï", "l\u0007Kl;ú\u001A"), 0, false), null, start, end.Value, allDay);
				timeline._xxxxx__xx_xxxx____xx_x = eventId;
				created = true;
			}

			// Runs for a just-created event, or when an existing event was poked with no end.
			if (eventId != null && (created || end == null)) {
				bool handled = false;
				var info = model._x__x_____xx_xxxx_x__xx_ (eventId.Value);
				if (info.CalendarEvent != null && info.CalendarEvent.SourceId != null) {
					// Builds a source from the event's source id and type, plus the value -1 cast
					// to the third parameter's type inside unchecked.
					var source = new WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ (info.CalendarEvent.SourceId.Value, info.CalendarEvent.SourceType, unchecked ((WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x)(-1)));
					// When the model accepts the source and its id differs from the current one,
					// the model handles it and the generic service call below is skipped.
					if (model._xx_x____xx___x__x_xx___ (source) && model._xx__x_xx__x_xx_xxx__xxx._xx__xx_xx_xxx___xxxxxx_.Id != source.___x__x___xx_x_xxx_xxxx_) {
						model._xx_____xxxxxxxxx_xx__ (source);
						handled = true;
					}
				}

				// The fallback also runs for a just-created event whose info has no calendar
				// event.
				if (!handled && (info.CalendarEvent!=null || created))
					_x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_.___x__xxx_xx__x__xx_xxxx> (). __x____xx______x_x__x_x_ (new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.__x_x_xxx_xxx_x_xx_x));
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, truncated to a char, so keys
		/// shorter than four throw IndexOutOfRangeException. Each character is XORed with (seed +
		/// 7·i) % 255, a mask from 0 to 254. For example, seed 100 gives masks 100, 107, 114 and so
		/// on. Since XOR undoes itself, running the same key over the output gives back the input.
		/// </summary>
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

			return new string(chars);
		}

		/// <summary>
		/// Poking at empty space does nothing here; only an existing event triggers the call, which
		/// passes this view and the coordinates.
		/// </summary>
		public void InspectTimeline (float x, float y, DateTime start, DateTime? end, bool create, Guid? eventId) {
			if (eventId != null)                                                                                                         
				_x__xx_x____x_xx_xx_xx_.___x___xxxxxxxxx__x__x__ (this, x, y);
		}

		/// <summary>
		/// Moves of timeline items with no calendar event are ignored. Otherwise the model gets a
		/// value built from the new start and end, together with a default value of a second type.
		/// </summary>
		public void EventMoved (Guid eventId, DateTime start, DateTime end) {
			var calendarEvent = model._x__x_____xx_xxxx_x__xx_ (eventId).CalendarEvent;

			if (calendarEvent!=null)
				model.________x_x___x_xx_xx_x_ (calendarEvent, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x__x____x___x_x__x___._xxxx___xx___xxxx__xx__ (start, end), default (WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x______x__xxxx__xx_));
		}

		#endregion Client

	}
}
