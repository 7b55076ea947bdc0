/*
 * Draws a vertical list of calendar events on a canvas. Each event gets one row with a colored
 * marker, a bold time range, a summary, up to four optional buttons, and its description
 * underneath. Assigning the event list sorts it by latest start first and creates the enabled
 * buttons as child widgets, keyed by a prefix plus the event Id. LayoutEvents serves two passes.
 * UpdateHeight calls it without a drawing context to measure and size the canvas, and OnDraw calls
 * it with a context to paint. Both passes record each row's hit rectangle and place the buttons,
 * and the press handler uses those rectangles to route clicks.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class __x__x___xxxxx_____xx_x : Canvas
	{
		private const int TimeColumnMaxWidth = 180;
		private const int ButtonSize = 24;
		private const int ColorBoxSize = 10;
		private const int ItemSpacing = 10;
		private const int ColumnSpacing = 10;
		private const int Padding = 5;
		private static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__("CalendarEventCanvas");

		/// <summary>
		/// Each of these four flags enables one button per event. Buttons are created only when the
		/// event list is assigned, so set the flags first. If a flag is turned on later,
		/// LayoutEvent's lookup in _buttons throws KeyNotFoundException until the list is assigned
		/// again.
		/// </summary>
		public bool ___x_x____xxx__x__x___xx { get; set; }

		public bool ___xxx_x_xx_xxxx_xxxxxx_ { get; set; }

		public bool _xx_xxx__x_x_xx__x_x_ { get; set; }

		public bool _______x_x__x__x__x_x { get; set; }

		/// <summary>
		/// Assigning rebuilds all child buttons and clears the hit rectangles. A null value leaves
		/// the canvas empty, and LayoutEvents then lays out nothing.
		/// </summary>
		public List<_____xx___xxx_x__xxxxx> _x__x______xx__x__x_
		{
			get
			{
				return _events;
			}
			set
			{
				_xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(this);
				_buttons.Clear();
				_eventBounds.Clear();
				int previousCount = ((value != null) ? value.Count : 0);
				_events = value;
				if (_events == null)
				{
					return;
				}
				// List.Sort works in place, so the caller's own list is reordered too. Comparing
				// second to first gives descending StartDateTime.
				_events.Sort((_____xx___xxx_x__xxxxx first, _____xx___xxx_x__xxxxx second) => second.StartDateTime.CompareTo(first.StartDateTime));
				using (List<_____xx___xxx_x__xxxxx>.Enumerator enumerator = _events.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						// calEvent is declared inside the loop body, so each click handler below
						// captures its own event, not the last one.
						_____xx___xxx_x__xxxxx calEvent = enumerator.Current;
						if (___x_x____xxx__x__x___xx)
						{
							_xx_xxxx__xx_x____x__xx button = new _xx_xxxx__xx_x____x__xx(Unscramble("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085ñÖ\u00ADª¯»¸¡\u009F\u0085\u008Coi gyMK\\]\u00116#3", "\u009F-îN¼\u009E"), Unscramble("ÞøõúÊÄÚÞì\u008C´¾ª", "\u000Cì\u0019xHªQ"));
							button._xx__xx__xx_xx_x___xx___ += delegate(object sender, EventArgs e)
							{
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x._xxx___x_x_______xx_xxx>().__x_______x_x_xx_xxxx_(((_x___x___xx_xxxxx__x__x_)calEvent).Id, _owner, new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
							};
							AddChild(button);
							// The key is a per-button prefix plus the event Id. LayoutEvent
							// rebuilds exactly the same key to find the button, so the prefixes in
							// both places must stay in step. Two events sharing an Id make
							// Dictionary.Add throw.
							_buttons.Add(Unscramble("fv', ", "§Ð\u0082ß[>>") + ((_x___x___xx_xxxxx__x__x_)calEvent).Id, button);
						}
						if (___xxx_x_xx_xxxx_xxxxxx_)
						{
							_xx_xxxx__xx_x____x__xx button = new _xx_xxxx__xx_x____x__xx(Unscramble("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÙÎÅÂ×Ó\u00A0\u0089§\u00AD\u0094\u0088\u0080Û\u0088vjaq\u000EW@R", "ò?ÚäÊ\tpQ\u001F\u0001ó;"), Unscramble("w\u007fs|jdcysx&s5", "HvwT"));
							button._xx__xx__xx_xx_x___xx___ += delegate(object sender, EventArgs e)
							{
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.___x____xxx_x_x_xxx___x_>().__x_______x_x_xx_xxxx_(((_x___x___xx_xxxxx__x__x_)calEvent).Id, _owner.___x_xx_xx_x_xxx___xx_x);
							};
							AddChild(button);
							_buttons.Add(Unscramble("ÈööÄÜÊ", "±*ý²eÈ¦Ê") + ((_x___x___xx_xxxxx__x__x_)calEvent).Id, button);
						}
						if (_xx_xxx__x_x_xx__x_x_)
						{
							_xx_xxxx__xx_x____x__xx button = new _xx_xxxx__xx_x____x__xx(Unscramble("!>\x00038?2&b*)1943&15:4,94=\x00035\u0002034,,\u0002*\b2¥", "}4j\u0092"), Unscramble("\u00A0\u0092no}qqC\u0003gU-&*2", "U\u00A0¹EARJ°´øO\u0008Þn"));
							button._xx__xx__xx_xx_x___xx___ += delegate(object sender, EventArgs e)
							{
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.______x_xxx_x_xxxxx___>().__x_______x_x_xx_xxxx_(((_x___x___xx_xxxxx__x__x_)calEvent).Id, _owner);
							};
							AddChild(button);
							_buttons.Add(Unscramble("cYQ*66", "&·,&â") + ((_x___x___xx_xxxxx__x__x_)calEvent).Id, button);
						}
						if (_______x_x__x__x__x_x)
						{
							_xx_xxxx__xx_x____x__xx button = new _xx_xxxx__xx_x____x__xx(Unscramble("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÑöÍÊÏÛØ\u0081¿¥¬°\u0088Ã\u0090\u0092pgxkl\u0008]Z\\", "ç\u0004M°ê"), Unscramble("º\u009C\u0091ag{wE\tj\\O.#\"+", "§þ\u008B¼_k¯¸\u0098ÕM"));
							button._xx__xx__xx_xx_x___xx___ += delegate(object sender, EventArgs e)
							{
								_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.___xxxxxxx_x_x_xx_x_xx_x>().__x_______x_x_xx_xxxx_(((_x___x___xx_xxxxx__x__x_)calEvent).Id, _owner);
							};
							AddChild(button);
							_buttons.Add(Unscramble("5\u0011\u000Cëäçè", "[-ñö") + ((_x___x___xx_xxxxx__x__x_)calEvent).Id, button);
						}
					}
				}
				// Re-measures the content height and schedules a repaint so the new buttons and
				// rows appear.
				UpdateHeight(previousCount != _events.Count);
				QueueDraw();
			}
		}

		private Dictionary<string, _xx_xxxx__xx_x____x__xx> _buttons = new Dictionary<string, _xx_xxxx__xx_x____x__xx>();
		/// <summary>
		/// Filled during every layout pass. Before the first pass it is empty, so clicks find
		/// nothing.
		/// </summary>
		private Dictionary<_____xx___xxx_x__xxxxx, Rectangle> _eventBounds = new Dictionary<_____xx___xxx_x__xxxxx, Rectangle>();
		private List<_____xx___xxx_x__xxxxx> _events;
		private bool _showSourceName;
		private _x___xx__xxxx_xxxx_x___x _owner;
		/// <summary>
		/// The width used by the last layout. UpdateHeight compares against it to skip work when
		/// only the height changed.
		/// </summary>
		private double _lastWidth;
		private double _contentHeight;

		public __x__x___xxxxx_____xx_x(List<_____xx___xxx_x__xxxxx> events, _x___xx__xxxx_xxxx_x___x owner, bool showSourceName)
		{
			_owner = owner;
			_showSourceName = showSourceName;
			_x__x______xx__x__x_ = events;
			base.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				// The press is marked handled even when it misses every event row.
				e.Handled = true;
				_____xx___xxx_x__xxxxx calendarEvent = FindEventAt(e.Position);
				if (calendarEvent == null)
				{
					return;
				}
				if (e.Button == PointerButton.Right)
				{
					// Right-click menus are shown only when this static value equals the owner.
					// Otherwise the attempt is logged and ignored.
					if (__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x != owner)
					{
						Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("\u009A´\u0096É\u0094\u009E\u008DvaubKGW\u0017]*\"'?\u0019\u001CO\u001B\u0018êþ²ûÅÄÏÀÏ¦ê¥°ºÆ\u008C\u0097\u008Fj|t8kGO\u0014_-,#w0\n\u0018S\u0019îúýóîÔÄÜÝà³¡õ¨\u008B\u008FÑ\u0097bmkvh\u0003HTQQ!m77\u000B\n\u001B\u0012\u001A¥ãý´", "H\u0005H?Á¬û")), 119);
						return;
					}
					// The clicked event's Id is stored on the owner while the menu is open, then
					// reset to null.
					owner.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = new Guid?(((_x___x___xx_xxxxx__x__x_)calendarEvent).Id);
					Menu menu = _xxx__x_xx__x_x_x__xx_x_._x_xx_x_x__x_x_x_xxxx___((Widget)sender, e.X, e.Y);
					// On Windows it is reset when the menu closes. On other platforms it is reset
					// as soon as the menu call returns.
					if (WelreLio.Common.ClientInfo.IsWindows)
					{
						menu.Closed += delegate(object menuSender, EventArgs menuArgs)
						{
							owner.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = null;
						};
					}
					else
					{
						owner.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = null;
					}
				}
				else if (e.MultiplePress == 2)
				{
					// A double-click runs the same action as the first optional button, with the
					// Id set for the duration of the call.
					owner.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = new Guid?(((_x___x___xx_xxxxx__x__x_)calendarEvent).Id);
					_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x._xxx___x_x_______xx_xxx>().__x_______x_x_xx_xxxx_(((_x___x___xx_xxxxx__x__x_)calendarEvent).Id, owner, new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
					owner.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____.__x_x_x_______xx__xx_x_x = null;
				}
				else
				{
					// Any other press passes the event to the owner.
					owner._x_xx_x_x_xxxx_____xx__x(calendarEvent);
				}
			};
		}

		/// <summary>
		/// Returns the first stored rectangle containing the point. Rows are stacked vertically, so
		/// they do not overlap. A rectangle covers only the marker, time and summary, so presses on
		/// the buttons or the description return null.
		/// </summary>
		private _____xx___xxx_x__xxxxx FindEventAt(Point position)
		{
			foreach (KeyValuePair<_____xx___xxx_x__xxxxx, Rectangle> item in _eventBounds)
			{
				if (item.Value.Contains(position))
				{
					return item.Key;
				}
			}
			return null;
		}

		protected override void OnBoundsChanged()
		{
			// Only a width change triggers re-layout here. That stops the height set by
			// UpdateHeight from causing another layout when the width is unchanged.
			UpdateHeight(force: false);
		}

		private void UpdateHeight(bool force)
		{
			if (!(_lastWidth == base.Bounds.Width) || force)
			{
				_lastWidth = base.Bounds.Width;
				_contentHeight = LayoutEvents();
				// HeightRequest and MinHeight are both set, so the parent gives the canvas the
				// full measured height.
				base.HeightRequest = _contentHeight;
				base.MinHeight = _contentHeight;
				QueueDraw();
			}
		}

		protected override void OnDraw(Context context, Rectangle dirtyRect)
		{
			// Painting reuses the measuring code with a real context, so drawn heights match the
			// measured ones. This pass also refreshes hit rectangles and button positions.
			LayoutEvents(context);
		}

		private double LayoutEvents(Context context = null)
		{
			double left = 5.0;
			double top = 5.0;
			// Five pixels of padding on each side come off the width.
			double availableWidth = _lastWidth - 5.0 - 5.0;
			if (_events != null)
			{
				foreach (_____xx___xxx_x__xxxxx calendarEvent in _events)
				{
					double height = LayoutEvent(context, calendarEvent, left, top, availableWidth);
					top += height + 10.0;
				}
			}
			// Each row adds 10 of spacing, so the trailing spacing is taken back and bottom
			// padding added. Rows of 20 and 30: top goes 5, 35, 75, giving 75+5-10 = 70. With no
			// events the result is 0.
			return top + 5.0 - 10.0;
		}

		/// <summary>
		/// Returns the row height, including the description. When context is null it only
		/// measures, but it still records bounds and places buttons.
		/// </summary>
		private double LayoutEvent(Context context, _____xx___xxx_x__xxxxx calendarEvent, double left, double top, double availableWidth)
		{
			double contentWidth = availableWidth;
			contentWidth -= 10.0;
			// Width 400 with two buttons enabled leaves 400-10-30-48 = 322 for text.
			contentWidth -= 30.0;
			if (___x_x____xxx__x__x___xx)
			{
				contentWidth -= 24.0;
			}
			if (___xxx_x_xx_xxxx_xxxxxx_)
			{
				contentWidth -= 24.0;
			}
			if (_xx_xxx__x_x_xx__x_x_)
			{
				contentWidth -= 24.0;
			}
			if (_______x_x__x__x__x_x)
			{
				contentWidth -= 24.0;
			}
			double height = 0.0;
			TextLayout layout = null;
			double x = left;
			double y = top;
			if (context != null)
			{
				// A 10×10 marker, 3 pixels below the row top, with corner radius 2.
				Rectangle box = new Rectangle(x, y + 3.0, 10.0, 10.0);
				context.RoundRectangle(box, 2.0);
				Color color = __x_____x_x_xxx__x_x_x_._xx_xx___xx_x__x__xx_x;
				if (calendarEvent.Color.HasValue)
				{
					color = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(calendarEvent.Color.Value);
				}
				context.SetColor(color);
				context.FillPreserve();
				context.SetColor(____xxxxx_xxx__xx___x_x_._______xx___x___xxxx_x__(color));
				context.Stroke();
				// Dismissed events get an X drawn inside the marker, inset by one pixel.
				if (calendarEvent.IsDismissed)
				{
					color = ____xxxxx_xxx__xx___x_x_._x__x_x_xxx_x__xxxx_x__x(color);
					box = box.Inflate(-1.0, -1.0);
					context.MoveTo(box.Left, box.Top);
					context.LineTo(box.Right, box.Bottom);
					context.MoveTo(box.Right, box.Top);
					context.LineTo(box.Left, box.Bottom);
					context.SetColor(color);
					context.Stroke();
				}
			}
			// Moves past the marker and the gap after it.
			x += 20.0;
			layout = new TextLayout();
			layout.Font = base.Font.WithWeight(FontWeight.Bold);
			// The time column takes half the content width, capped at 180. For example, 322 gives
			// 161.
			layout.Width = Math.Min(contentWidth * 0.5, 180.0);
			string text = WelreLio._x_____x_xxxxxx__xx___x._xx_____xx__x_x_xx__xx__._x_xx__xxxxx_xxx_x___xx._x__xx_xx_xx_x____x___(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
			// Also true when half the width is exactly 180, not only when the cap applies.
			if (layout.Width == 180.0)
			{
				text = text.Replace(Unscramble("o⁅}", "}\u001B\u0014¢'\u0011g?y"), Unscramble("=‷!", "(6zDàAa\u001EjÃùC\u0092Þ.z"));
			}
			layout.Text = text;
			height = Math.Max(layout.GetSize().Height, height);
			if (context != null)
			{
				context.SetColor(__x_____x_x_xxx__x_x_x_.____x____x________xxxxx);
				context.DrawTextLayout(layout, x, y);
			}
			x += layout.Width + 10.0;
			// The summary gets whatever remains after the time column and its 10-pixel gap. For
			// example, 322-(161+10) = 151.
			double summaryWidth = contentWidth - (layout.Width + 10.0);
			layout.Dispose();
			layout = new TextLayout();
			string summary = calendarEvent.Summary;
			if (_showSourceName && calendarEvent.SourceId.HasValue)
			{
				string sourceName = _owner.___x_x____x___x_xxxxx_x_.______x__x__x_xxx_x_xx(new ___xx_xx____x__xxx_xx___(calendarEvent.SourceId.Value, calendarEvent.SourceType, _x_x_x__xx_x_x_x___x_.All)).Item;
				if (sourceName != summary)
				{
					// The source name is prefixed only when it differs from the summary. A
					// separator is added only when the summary is non-empty.
					summary = sourceName + ((summary.Length > 0) ? (Unscramble("my{", "åâÄ¿jö\u0092\u001FyÇÑ×¹µåy") + summary) : "");
				}
			}
			layout.Text = summary;
			layout.Font = base.Font;
			layout.Width = summaryWidth;
			height = Math.Max(layout.GetSize().Height, height);
			if (context != null)
			{
				context.SetColor(__x_____x_x_xxx__x_x_x_.____x____x________xxxxx);
				context.DrawTextLayout(layout, x, y);
			}
			x += layout.Width + 10.0;
			layout.Dispose();
			// The hit rectangle is stored before the buttons and description are placed, so clicks
			// on those do not select the event.
			Rectangle rectangle = new Rectangle(left, top, x - left, height);
			_eventBounds[calendarEvent] = rectangle;
			string widgetKey = Unscramble("\u0082ª¼¨", "kZpN") + ((_x___x___xx_xxxxx__x__x_)calendarEvent).Id;
			// Buttons are placed left to right in flag order, each 24×24, starting right after the
			// summary.
			if (___x_x____xxx__x__x___xx)
			{
				_xx_xxxx__xx_x____x__xx value = _buttons[widgetKey];
				SetChildBounds(value, new Rectangle(x, y, 24.0, 24.0));
				x += 24.0;
			}
			widgetKey = Unscramble("/\u0017\u0015åóë", "><³Ê") + ((_x___x___xx_xxxxx__x__x_)calendarEvent).Id;
			if (___xxx_x_xx_xxxx_xxxxxx_)
			{
				_xx_xxxx__xx_x____x__xx value2 = _buttons[widgetKey];
				SetChildBounds(value2, new Rectangle(x, y, 24.0, 24.0));
				x += 24.0;
			}
			widgetKey = Unscramble("ÚþøñßÉ", "Í7\u0095î") + ((_x___x___xx_xxxxx__x__x_)calendarEvent).Id;
			if (_xx_xxx__x_x_xx__x_x_)
			{
				_xx_xxxx__xx_x____x__xx value3 = _buttons[widgetKey];
				SetChildBounds(value3, new Rectangle(x, y, 24.0, 24.0));
				x += 24.0;
			}
			widgetKey = Unscramble("Æàãú÷Öß", "ÉÍ4¶\u0008¿?") + ((_x___x___xx_xxxxx__x__x_)calendarEvent).Id;
			if (_______x_x__x__x__x_x)
			{
				_xx_xxxx__xx_x____x__xx value4 = _buttons[widgetKey];
				SetChildBounds(value4, new Rectangle(x, y, 24.0, 24.0));
				x += 24.0;
			}
			if (!string.IsNullOrEmpty(calendarEvent.Description))
			{
				layout = new TextLayout();
				layout.Text = calendarEvent.Description;
				layout.Font = base.Font;
				// The description is indented 20 pixels, aligning it under the time text.
				layout.Width = contentWidth - 20.0;
				if (context != null)
				{
					context.SetColor(__x_____x_x_xxx__x_x_x_._x_xx___xxxxx_x_x_x__xx_);
					// It is drawn below the taller of the time and summary texts, and its height
					// extends the row.
					context.DrawTextLayout(layout, left + 10.0 + 10.0, top + height);
				}
				height += layout.GetSize().Height;
				layout.Dispose();
			}
			return height;
		}

		/// <summary>
		/// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
		/// characters. Applying it twice with the same key returns the input. The key needs at
		/// least four characters, or indexing throws.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// With seed 100 and i = 2, the mask is 114. Masks range from 0 to 254.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
