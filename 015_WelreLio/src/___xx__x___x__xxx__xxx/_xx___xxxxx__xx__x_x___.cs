/*
 * A canvas that shows a timeline taken from the solution of the passed object, through a wrapped
 * native stage view that fills the whole canvas, with a 24-pixel-high strip of icon buttons pinned
 * to its bottom-right corner. The constructor hands this object to the timeline as its UI helper,
 * builds the view and the strip, and creates a schedule object whose event scrolls the timeline. A
 * background task calls a timeline method once a minute until the canvas is disposed. The timeline
 * reports pointer actions back through the two helper methods, which create or select items and
 * post commands.
 */
using BuildInfo;
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__x_x_x_xxx_x__x_xxxxxxx_x.Features;
using WelreLio.__xxxxxxxx__x__xxx_x________x;
using WelreLio.___x_xx_x__x_xxx_xx____x_x;
using WelreLio.___x_x_xx___xx_xx_xxx__x;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x__xx_xxx__x__xx_xx_._xxxx_x__x__xx__x__xxxxx___;
using WelreLio.___x__xx_xxx__x__xx_xx_.____x__x___x__xx____xx_x;
using WelreLio.___x__xx_xxx__x__xx_xx_.Ontology;
using WelreLio.___x__xx_xxx__x__xx_xx_.Ontology.UI;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x_xxx__x__x_xx_____x__;
using WelreLio._x_x___xxx_xx___xxx__x_._x_xx___x_x__xx_x_x__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx__x_xx_x___x_x_x_x_x;
using WelreLio._x_x___xxx_xx___xxx__x_._xx__x____x___xxxxx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx__x____x___xxxxx_xx_.Event;
using WelreLio._x_x___xxx_xx___xxx__x_._x___x____x__xx__x_x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_xxxxx__x__x__xx_xx_x;
using WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_x___xx;
using WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_x__xxx__x_xxxxx__.__x__xx___x__xx__xx;
using WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx_x________xx_._xx__xxx__xx__xxx;
using Xwt;
using Xwt.Accessibility;
using Xwt.Backends;
using Xwt.Drawing;
using Xwt.Motion;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	/// <summary>
	/// Implements TimelineUiHelper so that the timeline, whose helper property is set to this
	/// instance in the constructor, can call back into the canvas.
	/// </summary>
	public class _xx___xxxxx__xx__x_x___ : Canvas, ____x__x___x__xx____xx_x.TimelineUiHelper
	{
		/// <summary>
		/// Created from the timeline in the constructor; the Dispose override calls into it before
		/// the base class disposes.
		/// </summary>
		private IStageView tdv;
		/// <summary>
		/// Wraps tdv for Xwt and is laid out over the canvas's full bounds whenever they change.
		/// </summary>
		private Widget tb;
		private ____x__x___x__xx____xx_x.__xxxx___x_x__x_xx__xx__ timeline;

		private _xxx_xxxx_xx__x_xxxx_xx schedule;

		public _xxx_xxxx_xx__x_xxxx_xx _xx_x_xxxxxx_xx_x
		{
			get
			{
				return schedule;
			}
		}

	    private HBox bottomBox;
		/// <summary>
		/// Set to 192 in the constructor and used both as the strip's width in HandleBoundsChanged
		/// and as a value passed to the timeline.
		/// </summary>
		private float bottomBoxWidth;

		public ____x__x___x__xx____xx_x.__xxxx___x_x__x_xx__xx__ __xx_xxx_xx__xxxxxxxxx_x
		{
			get
			{
				return timeline;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Runs before base.Dispose. Once disposed, IsDisposed also ends the polling loop
			// started in the constructor, after its current one-minute sleep.
			tdv.___xx__xxx_____x___xx();
			base.Dispose(disposing);
		}

		const int step_h = 8;
        private readonly WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx solution;

        public _xx___xxxxx__xx__x_x___(__x__xxx_xx___x_xx__x___ arp)
		{
			solution = arp._x____x__x__xxxxx_x__x;
			timeline = solution._x___x_xx__xx__x____x_;
			// The helper is assigned before the stage view is built from the timeline, so
			// callbacks reach this canvas from the start.
			timeline._xxx___xx_xxxx__xx_xx__ = this;
			timeline._x___x____x__x___xxxx_(solution, false);
			tdv = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.CreateStageView(timeline);
			tb = Toolkit.CurrentEngine.WrapWidget(tdv, NativeWidgetSizing.External, true);
			// Marking the press handled keeps it from reaching other handlers; only the left
			// button moves focus.
			tb.ButtonPressed += (s, e) => {
                e.Handled = true;
				if (e.Button == PointerButton.Left)
					arp.__x__xxx_xx__x__xx_x____.SetFocus();
			};
			AddChild(tb);
			CreateBottomBox();
			bottomBoxWidth = 192;
			// The timeline gets the same 192 that positions the strip, so both agree on its width.
			timeline._x__x_xxxx__xxxx_x___x_ = bottomBoxWidth;
			BoundsChanged += HandleBoundsChanged;
			// The first day of the week is Monday when the flag is set, otherwise Sunday.
			schedule = new _xxx_xxxx_xx__x_xxxx_xx(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx_x_____x_xx_x_x__x ? DayOfWeek.Monday : DayOfWeek.Sunday)
			{
				BackgroundColor = _x_x_____x____xx___xx_.__xx___x_____x__xxxx_x__,
				_x__xxx__x_x_xx__x___xx_ = true,
				__x____x_xx__x___x__xxx = true,
				_xx_x____x_x_x__xxx_xx = true,
				__x_x_xx_xxxxx_x__x__x__ = DateTime.Now,
			};
			// Scrolls the timeline to 8 hours after the event's value with the argument 1.0, then
			// sets a span from that value to one day later with 4.0.
			schedule._____xxx___xxx___x_xxxx_ += (s, e) => {
				timeline._xxx__xx_x_x_____xxxxx__ (e._x____x_xx_x______xxx_xx + TimeSpan.FromHours (8), 1.0);
				timeline.__x__x____xxx__x___x_x_ (e._x____x_xx_x______xxx_xx, e._x____x_xx_x______xxx_xx + TimeSpan.FromDays (1), 4.0);
			};
			// Runs on a thread-pool thread, so the timeline call below happens off the UI thread.
			// The flag on arp is checked on each pass, so the call is skipped while it is false
			// but the loop keeps sleeping.
			Task.Run(() => {
				while (!IsDisposed) {
					if (arp.__xx_x_x__xx_xx_xx___) {
						timeline.__x_x__x_xxxxxx___xx_x_ ();
					}
					System.Threading.Thread.Sleep (TimeSpan.FromMinutes (1));
				}
			});
		}

		/// <summary>
		/// Calls a method down the solution's member chain, then makes the same timeline call that
		/// the minute loop makes.
		/// </summary>
		internal void ___xx_xxx_xx__xxx_x_xxx_()
		{
			solution.__xxx_x_xx_x___x__xxx__x._x___xxxxxx_x_xxxxxx_x.__xx_x_x____xxxxxxxxxxx();
			__xx_xxx_xx__xxxxxxxxx_x.__x_x__x_xxxxxx___xx_x_ ();
		}

		/// <summary>
		/// The tooltip is a localized text looked up by key. The 24-pixel minimum size matches the
		/// strip's 24-pixel height.
		/// </summary>
		private ___xxxx_____x__x_____x CreateIconLabel(string iconName, string tooltipKey)
		{
			var lbl = new ___xxxx_____x__x_____x (iconName, (string)null) {
				TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (tooltipKey, 0, false),
				VerticalPlacement = WidgetPlacement.Center
			};
			lbl.MinWidth = lbl.MinHeight = 24;
			return lbl;
		}

		/// <summary>
		/// Each button's handler posts a new command object, always with the same argument, to a
		/// different target type fetched through the same generic accessor. The buttons are packed
		/// left to right in the order they are created.
		/// </summary>
		private void CreateBottomBox()
		{
			bottomBox = new HBox() {
				Spacing = 0,
				BackgroundColor = _x_x_____x____xx___xx_.__xx___x_____x__xxxx_x__,
			};
			AddChild(bottomBox);
			var but = CreateIconLabel("calender_today", Unscramble ("·\u0094ngpv{\u0008y]V'%99;K?\u0010\u0008îäãÂòêÄÅ", ""));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.____xx__xx_____x_x___xxx>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};

			but = CreateIconLabel(Unscramble ("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµöÀÝÒÒ¬¢¶ô£\u0089\u008C\u009DÓubt", "°\u0004Sñ"), Unscramble ("", "QM_ÝØMäýt\u0080eæ"));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.__xxxx_xxxxx__x_x_xxx__>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};

			but = CreateIconLabel(Unscramble ("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083àÒ¯¬¼¾°\u0080Âµ\u0095p~qez\u000B\\]]", ""), Unscramble ("", ".+®»¤T\u0016.rá_\u009B\"j"));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate (object sender, EventArgs e) {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x._xx_xx______xxxx__x_xx>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};
			but = CreateIconLabel(Unscramble ("", "ù×õ\u0083Ñ\u0095«ÚâZ"), Unscramble ("»ojctrG\u0004eQR#!=5\u0007G4\u0016\u0007Óåöí", "PR\u0089Ì£VgN«\u009F§ý"));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate (object sender, EventArgs e) {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x._xxxxxxx_xx_xxx_x__x___x>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};
			but = CreateIconLabel("subscribe_calendar", Unscramble ("", ">ôÜIé¾º\u0004\u0006ïÉ"));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate (object sender, EventArgs e) {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.__x_x_____xxx_x_x_x__xxx>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};

			but = CreateIconLabel(Unscramble ("¹\u009C\u009EAxpqq\u0008iQH)=?'p,\u0001\u0012\u001Däû¡ÂôÉÎÞÐ®¢à\u0098³\u008D\u009E\u0099Öpii", "Þ\t¯VÎ\u000BC\u0083ãä\u000E>¿"), Unscramble ("j_ZS$\"7t5\u0001\u0002\u0013\u0011íå÷·íÈÀÁÔ\u0095£´¯", ""));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x._x_xxxxx_x_xxx___x_x__>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};
			but = CreateIconLabel(Unscramble ("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ÈÊÇÔÔÖ¨¨ú\u0082\u0087\u0088\u0082Ù\u008Ehj", ""), Unscramble ("YNEBWS e\u00060\r\u0002\u0002\u001C\u0012æ¤ÈýþÔûÝÞµ", "Ó5\u0092~¦ó\u0001"));
			bottomBox.PackStart(but);
			but._______xx__xx__x_____x_x += delegate {
				__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.___xxxxxxx_xx_x_x_>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};
			// The filter button is added only when exactly one solution's member equals the
			// compared value; SingleOrDefault throws if more than one matches.
			if (_xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.SingleOrDefault(sol => sol._x__x____x_xxxx____xx__x == _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__) != null) {
				___xxxx_____x__x_____x filterButton = CreateIconLabel(Unscramble ("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÄËÖÉï\u008Aº¢©\u008B\u0085\u0081×@k{\u007FrJ\u0005BW'", "6]a+¼>"), Unscramble ("", "ÈÐFæ\u00964\u00891"));
				bottomBox.PackStart(filterButton);
				filterButton._______xx__xx__x_____x_x += delegate {
					Menu menu = __x_xxxxxxxx___x_x_xx_xx._x___xxxxxxx__xx____x(filterButton);
					// On Mac the button is held in its set state while the menu is open and
					// cleared when the menu closes.
					if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
					{
						filterButton._____xx_x__xx_x_xxxxxxx = true;
						menu.Closed += delegate
							{
								filterButton._____xx_x__xx_x_xxxxxxx = false;
								menu = null;
							};
					}
				};
			}
			// Queued after all packing so the strip is laid out with its final set of buttons.
			bottomBox.QueueForReallocate();
		}

		/// <summary>
		/// The view fills Bounds, and the strip is anchored to the bottom-right corner. For bounds
		/// (0, 0, 800, 600), the strip gets X = 800 + 0 - 192 = 608, Y = 600 + 0 - 24 = 576, width
		/// 192 and height 24.
		/// </summary>
		private void HandleBoundsChanged(object sender, EventArgs e)
		{
			XwtWidgetHelper.__x___xxx___xxxxx__(this, tb, Bounds);
			var boxBounds = Bounds;
			boxBounds.Height = 24;
			boxBounds.Width = bottomBoxWidth;
			boxBounds.Y = Bounds.Height + Bounds.Y - boxBounds.Height;
			boxBounds.X = Bounds.Width + Bounds.X - boxBounds.Width;
			XwtWidgetHelper.__x___xxx___xxxxx__(this, bottomBox, boxBounds);
		}

		void ____x__x___x__xx____xx_x.TimelineUiHelper._xxxxxxx___x_x____x_xx__(float x, float y, DateTime start, DateTime? end, bool create, Guid? itemId)
		{
			var _lastStepCreated = false;
			// A new item is made only for a create request with no existing item. It counts as
			// whole-day when the timeline value equals 1440, or when start and end both fall
			// exactly at midnight.
			if (create && itemId == null) {
				var startByDay = timeline._x_xxxxxx_x_x_xxxx___ == 1440 || start.Date == start && end.HasValue && end.Value.Date == end.Value;
				// A missing end becomes start plus one hour, or plus one day for a whole-day item.
				// An end before start is swapped, so 10:00 to 09:00 becomes 09:00 to 10:00.
				if (end == null) {
					if (!startByDay) {
						end = start + TimeSpan.FromHours(1);
					} else {
						end = start + TimeSpan.FromDays(1);
					}
				} else if (end.Value < start) {
					var swapper = end.Value;
					end = start;
					start = swapper;
				}
				// The new item gets a localized title and becomes the timeline's current item id.
				itemId = timeline.__xxxxx_xx_xx___xx_x_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("", "ïËÆ\u0090µL"), 0, false), null, start, end.Value, startByDay);
				timeline._xx_x_x___x___xxxx_xx__ = itemId;
				_lastStepCreated = true;
			}
			if (itemId != null) {
				// Reached for a newly created item or for an existing item reported without an
				// end; an existing item with an end does nothing.
				if (_lastStepCreated || end == null) {
					var moved = false;
					var solItem = solution._x_xxxx__x_x__x_x_xxxx(itemId.Value);
					if (solItem.CalendarEvent?.SourceId != null)
					{
						// The identifier is built from the calendar event's source id and type,
						// with -1 cast to the enum as its third value.
						var fromId = new WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(solItem.CalendarEvent.SourceId.Value, solItem.CalendarEvent.SourceType, (WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_) (-1));
						// The switch happens only when the solution check passes and the target
						// differs from the current one's Id. In that case no command is posted.
						if (solution._xx__x__xx_x__xx_xxxx__(fromId) && solution._xxxxxx_xxx_xxxxxx_x__xx.____xxx__xxxxx_x______x_.Id != fromId._xxxxxx_x___x_x__x_x_x_x) {
							solution.______x_xxx_xxxxx__x__xx(fromId);
							moved = true;
						}
					}
					if (!moved && (solItem.CalendarEvent != null || _lastStepCreated)) {
						// Posted when nothing was switched and the item either has a calendar
						// event or was just created.
						__x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.____xx_xx_x_xx__x__x__x_>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx.__x__xx_x__x_xx_xx__x_x_));
					}
				}
			}
		}

		public void ___xxx_x_______________x (float x, float y, DateTime start, DateTime? end, bool create, Guid? itemId) {
			// Acts only when an item id is given, passing this canvas and the x and y position on.
			if (itemId != null) {
				__x_xxxxxxxx___x_x_xx_xx.______x_x__xx__x_xx_x_x_(this, x, y);
			}
		}

		/// <summary>
		/// The factor is the sum of the key's first four characters, cast to char. Character i is
		/// XORed with (factor + 7i) % 255; with a factor of 100, index 2 uses 114. XOR is its own
		/// inverse, so the same key reverses the result.
		/// </summary>
		static string Unscramble (string scrambled, string key) {
			var factor = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = scrambled.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((factor + i * 7) % 255));
			}
			return new string(chars);
		}

		public void _xx_x_____x__xxxx____x_ (Guid itemId, DateTime start, DateTime end) {
			// Items without a calendar event are left unchanged. For the others, the event is
			// updated with a range built from start and end, tagged UserDisplay.
			var calendarEvent = solution._x_xxxx__x_x__x_x_xxxx(itemId).CalendarEvent;
			if (calendarEvent != null) {
				solution.___xx_xx____xx_xx__(calendarEvent, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xx____xx_x___x_._xx_xxx_x_x_x_xx___xxx(start, end), WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x___xxxxxx_xx_xx_xxxxx.UserDisplay);
			}
		}
	}
}
