/*
 * Hosts a timeline view inside a canvas, with a strip of command buttons laid over its
 * bottom-right corner and a calendar whose date choice moves the timeline. The constructor wires
 * everything together: it links the view back to this helper, wraps a platform stage view in a
 * scroll pane, builds the overlay and starts a background loop that refreshes the view once a
 * minute while the timeline panel is open. Bounds changes re-lay the scroll pane and overlay.
 * Timeline callbacks arrive through the interface methods below: creating or selecting events,
 * showing a context menu, and moving an event's time range.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._x_xxxx_x_x_xx_xx_x__xx;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
using WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx;
using WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class TimelineUiHelper_b : Canvas, TimelineUiHelper
	{
		private IStageView?					_stageView;
		private Widget?						_scrollPane;
		private _xx_xxx____xxxx___xx_x_		_timelineView;
		private HBox?						_timelineOverlayLeft;
		/// <summary>
		/// Width given both to the overlay strip and to the timeline view. The view gets it so it
		/// can account for the space the strip covers.
		/// </summary>
		private float						_overlayWidth;
		private const int					_defaultZoomLevel			= 8;
		private readonly _xx_xx_x_xxx_xxxxxxxxxx	_timelineContext;
		private __x_x____xxx_x___xxx__xx		_calendar;

		public __x_x____xxx_x___xxx__xx Calendar => _calendar;
		public _xx_xxx____xxxx___xx_x_ TimelineView => _timelineView;

		protected override void Dispose(bool disposing)
		{
			_stageView.__xxx___xxxx_x___x__x__x();
			base.Dispose(disposing);
		}

		public TimelineUiHelper_b(_x___xxx_xxx_x_xx_x___xx owner)
		{
			_timelineContext = owner.Brain;
			_timelineView = _timelineContext._xx__x____x_x__________;
			// The view holds a back-reference to this helper, so this must be set before the view
			// is initialised on the next line.
			_timelineView._x_xxx_x__x_____xxx_x = this;
			_timelineView.__x__xx___x______xxx_x_x(_timelineContext, false);
			_stageView = _x_xx__xx__x_xxx___x_xx_.Platform._xx_____xx_xx_x__xx___xx(_timelineView);
			_scrollPane = Toolkit.CurrentEngine.WrapWidget(_stageView);
			// Marks every button press as handled so it does not travel further. Only a left click
			// moves focus to the owner's control.
			_scrollPane.ButtonPressed += delegate(object? sender, ButtonEventArgs args)
			{
				args.Handled = true;
				if (args.Button == PointerButton.Left)
				{
					owner.__xx_xxx____x_xx_x_x__x_.SetFocus();
				}
			};
			AddChild(_scrollPane);
			BuildOverlay();
			// Set after BuildOverlay but before BoundsChanged is subscribed, so the first layout
			// already uses the 192 width.
			_overlayWidth = 192f;
			_timelineView.___x___x___x___x_x_xxxx = _overlayWidth;
			BoundsChanged += HandleBoundsChanged;
			_calendar = new __x_x____xxx_x___xxx__xx(_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_xxx___x__xxxx_xx ? DayOfWeek.Monday : DayOfWeek.Sunday)
			{
				BackgroundColor = GuiColors._x_xxxx__xxx_x_______,
				_xxxxxx____xxxxx_x____ = true,
				__xxx__xx___x_x_x_x_xx = true,
				__xxxxxx____xx_x_x_x__x_ = true,
				_x_xx_x_xxx_x_x__xxx_xx_ = DateTime.Now
			};
			// Picking a date scrolls the view to eight hours into that day, then passes the full
			// day, from the picked date to one day later, as the visible range.
			_calendar.__x___x_x__x____xxx_x__ += delegate(object? sender, __x_x____xxx_x___xxx__xx._x_xx_x_x_xx_x__xx___xxx args)
			{
				_timelineView.____x___x_xxxxxxx_x__x(args._x__xxx___x______x_xx_xx + TimeSpan.FromHours(8.0), 1.0);
				_timelineView.___xx__x_x_xx__x__xxxx_(args._x__xxx___x______x_xx_xx, args._x__xxx___x______x_xx_xx + TimeSpan.FromDays(1.0), 4.0);
			};
			// Polls once a minute until the canvas is disposed. The refresh is skipped while the
			// panel is closed, but the loop keeps sleeping and checking. Disposal is only noticed
			// after the current sleep ends.
			Task.Run(delegate
			{
				while (!base.IsDisposed)
				{
					if (owner.TimelinePanelIsOpen)
					{
						_timelineView._x_____xx_x__xx__x____();
					}
					Thread.Sleep(TimeSpan.FromMinutes(1.0));
				}
			});
		}

		/// <summary>
		/// Updates the context's data first and then refreshes the view, so the view redraws from
		/// current data.
		/// </summary>
		internal void RefreshTimeline()
		{
			_timelineContext.__x____x__xxx__xx_x__x_.___xx_xxx__xxx_xx_x_xx_x._x_x_x___xx__x__xx____x_();
			TimelineView._x_____xx_x__xx__x____();
		}

		/// <summary>
		/// Buttons get a minimum size of 24 by 24, which matches the overlay strip's fixed height
		/// in HandleBoundsChanged.
		/// </summary>
		private __xxxxxx_x__xxxx_xx___xx CreateButton(string label, string tooltip)
		{
			__xxxxxx_x__xxxx_xx___xx button = new __xxxxxx_x__xxxx_xx___xx(label, null)
			{
				TooltipText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(tooltip, 0, false),
				VerticalPlacement = WidgetPlacement.Center
			};
			Widget widget = button;
			widget.MinWidth = widget.MinHeight = 24.0;
			return button;
		}

		/// <summary>
		/// Packs the command buttons left to right in a zero-spacing row. Each click runs the
		/// matching main-menu command with a mouse origin. The last button is only added when
		/// exactly one entry matches the active user. SingleOrDefault returns null when there is
		/// none and throws when there are several.
		/// </summary>
		private void BuildOverlay()
		{
			_timelineOverlayLeft = new HBox
			{
				Spacing = 0.0,
				BackgroundColor = GuiColors._x_xxxx__xxx_x_______
			};
			AddChild(_timelineOverlayLeft);
			__xxxxxx_x__xxxx_xx___xx button = CreateButton(DecodeString("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007d^S  :4\u0004F;\u0019\u0019åò¼éÎÀ", "[Ròæ¹Y"), DecodeString("PuLENXYj\u001F;4\u0005\u000B\u0007\u001B\u0019\u00ADÙòêðÊÁàÔ\u008C¦§", "3\u0093B\n\u0013IïÒ¤ì¯ß"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<_xxx__x_x____xxxxx__xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u009B¿°\u0081\u0087\u009B\u0097d&Mw~O\u0005BW'", "á/ªk;8U}º\u0006\u0016"), DecodeString("", "¶<\u0082k\u008B~"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<_x__x_xx_xxx_x___xxx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò·\u0083\u009C\u009Dln`p2eECO^4)z+\u000C\u000E", "ßW>ÅÉØ¯³2\u008Ee\t5\"\u00925ßEû"), DecodeString("", ""));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<___x___x__xx_xx__x_xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("ÂõÁéÀØ©©à\u0091¹\u0090\u0081\u0085\u0097p)Gx}DOB\u0016k/ 17\u000B\u0007\u0015Y:äõ½êÏÏ", ""), DecodeString("", "\u0086ÄG/í\u009B"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<_xx_x_xx__x____x__x_xx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("ê\u00AD©\u0091¨\u0080\u0081\u0081Ø¹`\u007FxnNX\u0001\u007FP%,7*N3\u0007\u0018\u0019ïãÿý±ñÈÑÐì¹¾°", "ÆFÀð¦{ôç@"), DecodeString(":ïêãôòÇ\u0084åÑÒ£¡½µ\u0087Ç§\u0092\u009Bm[}~U", "£!\u008F%ý"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<___x___x_x_x__x__x___xxx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("", "»Ô`ªÓ÷Q\u0011="), DecodeString("H}tMF@Q\u0012\u0017#<=3\u000F\u0003\u0011UÏæþãöóÅÖÍ", "p¶Ù\n\u0004u¨õ"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<___xx_x_______xxx_xxxx__>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			button = CreateButton(DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0088\u008A\u0087\u0094\u0094iik;EFKC\u0016O(*", "\u000F\u001FBÃÏï¼('æª"), DecodeString("æÃÞ×\u00A0¦«ø\u0089\u008D\u0086\u0097\u0095hfj8DAJ@o)\"9", "ÀÄí2\u0019\u0097\u00A0¹Q"));
			_timelineOverlayLeft.PackStart(button);
			button.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<___xx_xx__x_x_x_xxx___>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			if (_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_x___x_xx___x__xxx__x.Where((___x____xxxx_x_xxx____xx item) => item.UserId == _x_xx__xx__x_xxx___x_xx_.ActiveUserId).SingleOrDefault() != null)
			{
				__xxxxxx_x__xxxx_xx___xx menuButton = CreateButton(DecodeString("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u009E³\u0084\u008B\u0096\u0089,KecjJB@\u0014\0+;?2\nE\u0002\u0017ç", "\u00AD*\u0094ó¾Ô1"), DecodeString("0\u0015ìåîøù\u008AÿÛÔ¥«§»¹Í«\u0092\u008Cih`", "Mä\u000B60íÑ8"));
				_timelineOverlayLeft.PackStart(menuButton);
				menuButton.___xx___xx__xxx______x += delegate
				{
					Menu? menu = MainMenu._x_xx_xx______x_x_x__x_x(menuButton);
					// On Windows, the button keeps a flag set while its menu is open, and the
					// menu's Closed handler clears it again.
					if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
					{
						menuButton.__x___xx_xxxxxx_xx_xxx = true;
						menu.Closed += delegate(object? closedSender, EventArgs closedArgs)
						{
							menuButton.__x___xx_xxxxxx_xx_xxx = false;
							menu = null;
						};
					}
				};
			}
			_timelineOverlayLeft.QueueForReallocate();
		}

		/// <summary>
		/// The scroll pane fills the whole canvas, and the overlay is pinned to the bottom-right
		/// corner. For example, bounds of X 0, Y 0, width 800 and height 600 give an overlay at X
		/// 608, Y 576, with width 192 and height 24.
		/// </summary>
		private void HandleBoundsChanged(object? sender, EventArgs e)
		{
			SetChildBounds(_scrollPane, Bounds);
			Rectangle r = Bounds;
			r.Height = 24.0;
			r.Width = _overlayWidth;
			r.Y = base.Bounds.Height + base.Bounds.Y - r.Height;
			r.X = base.Bounds.Width + base.Bounds.X - r.Width;
			SetChildBounds(_timelineOverlayLeft, r);
		}

		/// <summary>
		/// Creates an event when asked to and no id was given, then may switch the context to the
		/// event's source or run a tab-origin menu command. An existing event with a known end time
		/// passes through unchanged.
		/// </summary>
		void TimelineUiHelper._x_xx__xx___x___x__x_xxx(float x, float y, DateTime startTime, DateTime? endTime, bool createNew, Guid? eventId)
		{
			bool created = false;
			if (createNew && !eventId.HasValue)
			{
				// An event is whole-day when the view's value equals 1440, or when both start and
				// end fall exactly at midnight.
				bool eventForWholeDay = _timelineView.____xxx__x_xxxxxxxx_x___ == 1440 || startTime.Date == startTime && endTime.HasValue && endTime.Value.Date == endTime.Value;
				// A missing end gets a default length: one hour for a timed event, so a 10:00
				// start ends at 11:00, and one day for a whole-day event.
				if (!endTime.HasValue)
				{
					if (!eventForWholeDay)
					{
						endTime = startTime + TimeSpan.FromHours(1.0);
					}
					else
					{
						endTime = startTime + TimeSpan.FromDays(1.0);
					}
				}
				else if (endTime.Value < startTime)
				{
					DateTime endDate = endTime.Value;
					endTime = startTime;
					startTime = endDate;
				}
				// The new event gets a localised default title and becomes the view's current
				// event.
				eventId = _timelineView.___x_xx_x_x_____x_x__x__(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("§\u0093ol|~p@\u0002}_6\r933\u0010", "Ø^\\`yËÏ\n\u000E½\u0018ÖÆ\u008F"), 0, false), null, startTime, endTime.Value, eventForWholeDay);
				_timelineView._x_xx_xx____xxx_x_xxx = eventId;
				created = true;
			}
			if (eventId.HasValue)
			{
				if (created || !endTime.HasValue)
				{
					bool invalidate = false;
					_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_ currentEvent = _timelineContext.__x__xx__xxxxx_xx___x___(eventId.Value);
					if (currentEvent.CalendarEvent != null)
					{
						if (currentEvent.CalendarEvent.SourceId.HasValue)
						{
							___xxxxx__xx_x_x_x__x_xx filter = new ___xxxxx__xx_x_x_x__x_xx(currentEvent.CalendarEvent.SourceId.Value, currentEvent.CalendarEvent.SourceType, ___xx__xx_xxxx__xxx_.None);
							// The source filter is applied only when the context accepts it and
							// the current selection is a different id. Doing so suppresses the
							// menu command below.
							if (_timelineContext._xxx_xxx_x__x_xxx_xxxx__(filter) && _timelineContext.Selection._x__xxxx_x_xx___xxx_x_.Id != filter.__xxxx_______x_xx_xxx__)
							{
								_timelineContext._xxx___________x___xxxx_(filter);
								invalidate = true;
							}
						}
					}
					if (!invalidate && (currentEvent.CalendarEvent != null || created))
					{
						MainMenu.Get<__xx_xx__xxx_x_xx_xx_x_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
					}
				}
			}
		}

		/// <summary>
		/// Shows the main context menu at the pointer position, but only when an event was hit.
		/// Empty-area clicks do nothing.
		/// </summary>
		public void ____xx_x__xx___xxx_x_x__(float x, float y, DateTime startTime, DateTime? endTime, bool createNew, Guid? eventId)
		{
			if (eventId.HasValue)
			{
				MainMenu.__x_xx__xxx__xxxx____x__(this, x, y);
			}
		}

		/// <summary>
		/// Events with no calendar entry are ignored. Otherwise the entry is updated to the new
		/// start and end.
		/// </summary>
		public void _x_xx____x_xxxxxx__x___x(Guid eventId, DateTime startTime, DateTime endTime)
		{
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent = _timelineContext.__x__xx__xxxxx_xx___x___(eventId).CalendarEvent;
			if (calendarEvent != null)
			{
				_timelineContext.___xx_xx_xxx___x____x_x(calendarEvent, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xxx_xxx_xxx___xxx__._x___xxxxx__xx__xxxxxx__(startTime, endTime), _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x__xxxxxxxxx_xx_x.None);
			}
		}

		/// <summary>
		/// Derives a 16-bit seed from the sum of the key's first four characters, then XORs each
		/// character with (seed + index × 7) mod 255. For example, a seed of 100 at index 2 gives a
		/// mask of 114. XOR with the same mask undoes itself, so encoding and decoding are the same
		/// operation.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
