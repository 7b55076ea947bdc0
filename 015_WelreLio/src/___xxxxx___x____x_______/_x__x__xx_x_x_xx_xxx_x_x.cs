/*
 * Draws a vertical list of calendar events on an Xwt canvas. Each event gets one row with a
 * colored marker, a bold date range, the summary, an optional wrapped description and up to four
 * buttons, one for each enabled bool property. Assigning the event list sorts it newest first,
 * creates the buttons as child widgets and lays the rows out. LayoutEvents runs with a null
 * context to measure the height request and from OnDraw to paint, and both runs rewrite each
 * event's hit rectangle and place its buttons. Mouse presses are matched to an event through those
 * rectangles and passed on to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;




namespace WelreLio.___xxxxx___x____x_______
{
	
	
	
	public class _x__x__xx_x_x_xx_xxx_x_x : Canvas
	{
		private ___xxx___xxx_xxx_ _owner;

		private List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x> _events;

		private bool _showSourceName;

		private const int DateMaxWidth = 180;

		private const int ButtonSize = 24;

		private const int MarkerSize = 10;

		private const int RowSpacing = 10;

		private const int ColumnSpacing = 10;

		private const int Margin = 5;

		/// <summary>
		/// Width used by the last layout; LayoutEvents computes the row width from this value
		/// rather than from the current bounds.
		/// </summary>
		private double _lastWidth;

		private double _contentHeight;

		
		
		
		public bool ___xxx__x______x_x___x_
		{
			get;
			set;
		}

		
		/// <summary>
		/// XORs each character with (c + i*7) % 255, where c is the sum of the first four key
		/// characters wrapped to 16 bits by the char cast. For example, c = 300 gives masks 45, 52,
		/// 59 for indexes 0, 1, 2. Applying the same key again restores the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char) (array[i] ^ ((c + (i * 7)) % 255));
			}
			return new string(array);
		}

		
		public bool __x_xxxx_xxx_xx__x__x_xx
		{
			get;
			set;
		}

		
		public bool __x_x_xxx_x__x_x_x_xxxxx
		{
			get;
			set;
		}

		
		public bool _x__x___xx___xx___x_x
		{
			get;
			set;
		}

		
		public List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x> __xx_xxxxx_xxx__x_x___xx
		{
			get
			{
				return _events;
			}
			set
			{
				// The previous buttons and hit rectangles are dropped so that no stale entry keyed
				// by an old event survives.
				__xx____x___xxx____x_xx._xx_____xxx_xx__x_(this);
				_buttons.Clear();
				_eventBounds.Clear();
				int num = (value != null) ? value.Count : 0;
				_events = value;
				if (_events == null)
				{
					return;
				}
				// Sorts the caller's list in place, latest StartDateTime first, so the newest
				// event is drawn at the top.
				_events.Sort(delegate(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x first, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x second)
				{
					return second.StartDateTime.CompareTo(first.StartDateTime);
				});
				// Every button is stored under a string prefix plus the event Id, and LayoutEvent
				// later looks it up the same way. Each handler captures the event of its own
				// iteration.
				using (List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x>.Enumerator enumerator = _events.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x calEvent = enumerator.Current;
						// Buttons are created only for toggles that are set at this moment. After
						// changing a toggle, reassign the list so that the buttons LayoutEvent
						// looks up exist.
						if (___xxx__x______x_x___x_)
						{
							_xxxx_x_x_x_xxxxx__xx_x button = new _xxxx_x_x_x_xxxxx__xx_x(DecodeString("AtFhCYV(c\u0010>\u0011\u0002\u0004\u0018\u000E«ÅþûÆÍÜ\u0098þ«¦¿¸\u008E\u0083¬\u0080\u0088pd|7RB@TQ&d!68", "_ª¨b\u0085D\r6dNÉl"), DecodeString("äÞÓ\u00A0\u00A0º´\u0084Æª\u0092\u0094q", "¡óBØ\u0004¹\u008FpR"));
							button._x___xxxx___x_x_x____xx += delegate(object sender, EventArgs args)
							{
								___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._xx_x_xxxxxxxx_x____xx>().__x_____xxx__xxx_x_xx_x_(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id, this._owner, new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x_xxx_xxxx__xxxxxxxxxx));
							};
							base.AddChild(button);
							_buttons.Add(DecodeString("", "Xéé1¿5\u0098æ\u0001") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString(), button);
						}
						if (this.__x_xxxx_xxx_xx__x__x_xx)
						{
							_xxxx_x_x_x_xxxxx__xx_x button2 = new _xxxx_x_x_x_xxxxx__xx_x(DecodeString("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p&\u0003\u001E\u0017àæëÔèÐßÝ×î³¼´¯\u008BÄ\u0081\u0096g", ""), DecodeString("qE^_-!!3s \u000E\u001E\u001Côâ", "ñx7\u0083\"D\u0083É4RoTÓ\u009B"));
							button2._x___xxxx___x_x_x____xx += delegate(object sender, EventArgs args)
							{
								___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._x_xxxx____xx_x__x__x__x>().__x_____xxx__xxx_x_xx_x_(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id, this._owner._xxx_x_xxx_x_xxx_xxx__x);
							};
							base.AddChild(button2);
							_buttons.Add(DecodeString("", "+\u0083@\\") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString(), button2);
						}
						if (this.__x_x_xxx_x__x_x_x_xxxxx)
						{
							_xxxx_x_x_x_xxxxx__xx_x button3 = new _xxxx_x_x_x_xxxxx__xx_x(DecodeString("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AèÝÔ\u00AD¦\u00A0±\u009E\u0096\u009E\u0085\u0097n)}{sLPT\u0016O(*", ""), DecodeString("", ""));
							button3._x___xxxx___x_x_x____xx += delegate(object sender, EventArgs args)
							{
								___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx.___xxxxxx_xx__xx____xxx_>().__x_____xxx__xxx_x_xx_x_(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id, this._owner);
							};
							base.AddChild(button3);
							_buttons.Add(DecodeString(".êäýãÅ", "") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString(), button3);
						}
						if (this._x__x___xx___xx___x_x)
						{
							_xxxx_x_x_x_xxxxx__xx_x button4 = new _xxxx_x_x_x_xxxxx__xx_x(DecodeString("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.DaxqBDUzJ29;5L\r\u0019\u0004\u0013ìÿà´ÑÆÈ", "\u000BÈU5è"), DecodeString("üÆÛØ¨¢¼¼Î£\u0087\u0086\u0091mxa", "\u001B& GÒ\t-\u0001"));
							button4._x___xxxx___x_x_x____xx += delegate(object sender, EventArgs args)
							{
								___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx.______xxx_xx_xxx__x_xx>().__x_____xxx__xxx_x_xx_x_(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id, this._owner);
							};
							base.AddChild(button4);
							_buttons.Add(DecodeString("]ITC\\O0", "·Mê)\u0019X\tÛ") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString(), button4);
						}
					}
				}
				UpdateLayout(num != _events.Count);
				base.QueueDraw();
			}
		}

		/// <summary>
		/// Per-event buttons, keyed by a prefix plus the event Id. The list setter fills this map
		/// and LayoutEvent reads it.
		/// </summary>
		private Dictionary<string, _xxxx_x_x_x_xxxxx__xx_x> _buttons = new Dictionary<string, _xxxx_x_x_x_xxxxx__xx_x>();

		/// <summary>
		/// Row rectangle for each event, rewritten by every layout pass. It covers marker, date and
		/// summary, but not the buttons or the description.
		/// </summary>
		private Dictionary<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x, Rectangle> _eventBounds = new Dictionary<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x, Rectangle>();

		
		/// <summary>
		/// The owner and the source-name flag are set before the events, because the setter runs a
		/// layout that reads both. The four toggles are still false here, so the constructor
		/// creates no buttons.
		/// </summary>
		public _x__x__xx_x_x_xx_xxx_x_x(List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x> events, ___xxx___xxx_xxx_ owner, bool showSourceName)
		{
			_owner = owner;
			_showSourceName = showSourceName;
			__xx_xxxxx_xxx__x_x___xx = events;
			base.ButtonPressed += delegate(object sender, ButtonEventArgs args)
			{
				// Marked handled even when the press misses every event.
				args.Handled = true;
				_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x clickedEvent = this.FindEventAt(args.Position);
				if (clickedEvent == null)
				{
					return;
				}
				if (args.Button == PointerButton.Right)
				{
					// A right click only opens the menu when a static reference matches this
					// owner; otherwise it logs and stops.
					if ((object)__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x != (object)owner)
					{
						Log._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("¯\u0087\u009BÖ\u0099l\u007Fcv@QFXZd(=7\u0014\u0002\u0016\u0001\\îïÿí¿ÄÈ×Ú·ºµ÷ª\u008D\u0089Ó\u009Ba}ya{\u0005XRXa, 3.D\u0005\u001D\r\u00A0äáçîÆÙÁ×Ñ¢í\u00A0´Â\u009D\u0098\u0092Þio~~A]\u0010U[,\"4z\u0002\u0004\u0006\u0015\u0016áï²öÎ\u0089", "úÙV¶à\u000B#Ø\u0011Þ 6"), Array.Empty<object>()), 120);
						return;
					}
					// The clicked Id is stored on the owner while the menu is in use. Where the
					// platform reports SupportsAccessibleText it is cleared when the menu closes,
					// otherwise straight away.
					owner._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = new Guid?(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)clickedEvent).Id);
					Menu menu = ___x_xx_xxx_x_x____x_x_x._x__xxxx___xx_x___xxx__((Widget)sender, args.X, args.Y);
					if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
					{
						menu.Closed += delegate(object menuSender, EventArgs menuArgs)
						{
							owner._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = null;
						};
						return;
					}
					owner._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = null;
					return;
				}
				else
				{
					// A double click stores the Id, makes the same call as the first button's
					// click handler, and clears the Id again.
					if (args.MultiplePress == 2)
					{
						owner._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = new Guid?(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)clickedEvent).Id);
						___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._xx_x_xxxxxxxx_x____xx>().__x_____xxx__xxx_x_xx_x_(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)clickedEvent).Id, owner, new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x_xxx_xxxx__xxxxxxxxxx));
						owner._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = null;
						return;
					}
					// A single left click hands the event object to the owner.
					owner._xx__x__xx__xxxx_xx___xx(clickedEvent);
					return;
				}
			};
		}

		
		/// <summary>
		/// Returns the first event whose last laid-out rectangle contains the point, or null. Rows
		/// are stacked with spacing, so a point lies in at most one row.
		/// </summary>
		private _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x FindEventAt(Point position)
		{
			foreach (KeyValuePair<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x, Rectangle> keyValuePair in this._eventBounds)
			{
				if (keyValuePair.Value.Contains(position))
				{
					return keyValuePair.Key;
				}
			}
			return null;
		}

		
		protected override void OnBoundsChanged()
		{
			UpdateLayout(false);
		}

		
		private void UpdateLayout(bool force)
		{
			// Skips the work when the width is unchanged and no force is requested, which keeps
			// repeated bounds changes cheap.
			if (_lastWidth == base.Bounds.Width && !force)
			{
				return;
			}
			_lastWidth = base.Bounds.Width;
			// Measuring pass: a null context makes LayoutEvents compute heights and rectangles
			// without drawing.
			this._contentHeight = this.LayoutEvents(null);
			base.HeightRequest = this._contentHeight;
			base.MinHeight = this._contentHeight;
			base.QueueDraw();
		}

		
		/// <summary>
		/// Painting repeats the full layout, so hit rectangles and button positions always match
		/// what was drawn last.
		/// </summary>
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			this.LayoutEvents(ctx);
		}

		
		private double LayoutEvents(Context ctx)
		{
			// The literals equal Margin (5) and RowSpacing (10).
			double num = 5.0;
			double num2 = 5.0;
			double num3 = (_lastWidth - 5.0) - 5.0;
			if (_events != null)
			{
				foreach (_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x calEvent in _events)
				{
					double num4 = this.LayoutEvent(ctx, calEvent, num, num2, num3);
					num2 = num2 + num4 + 10.0;
				}
			}
			// Drops the spacing after the last row and adds the bottom margin. For two rows of
			// height 20 and 35: 5→35→80, giving 80+5-10 = 75. With no events the result is 0.
			return (num2 + 5.0) - 10.0;
		}

		
		private double LayoutEvent(Context ctx, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x calEvent, double left, double top, double width)
		{
			// Width left for the two text columns: row width minus 10 and 30 (marker and gaps) and
			// minus 24 for each enabled button. For example 390 with two buttons gives 302.
			double num = width;
			num -= 10.0;
			num -= 30.0;
			if (this.___xxx__x______x_x___x_)
			{
				num -= 24.0;
			}
			if (this.__x_xxxx_xxx_xx__x__x_xx)
			{
				num -= 24.0;
			}
			if (this.__x_x_xxx_x__x_x_x_xxxxx)
			{
				num -= 24.0;
			}
			if (this._x__x___xx___xx___x_x)
			{
				num -= 24.0;
			}
			double num2 = 0.0;
			double num3 = left;
			double num4 = top;
			if (ctx != null)
			{
				// Marker is a 10×10 rounded square offset 3 down from the row top. It is filled
				// with the event color or a default color and outlined with a color derived from
				// the fill.
				Rectangle rect = new Rectangle(num3, num4 + 3.0, 10.0, 10.0);
				ctx.RoundRectangle(rect, 2.0);
				Xwt.Drawing.Color color = __xx___xx__xx_xxxxx_x_._x__xxx__xx_x_x_x__x_x;
				if (calEvent.Color != null)
				{
					color = ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(calEvent.Color.Value);
				}
				ctx.SetColor(color);
				ctx.FillPreserve();
				ctx.SetColor(___xxxxx_xxxxxx_x_xxx___.__xx____xx_xx_____xxxx(color));
				ctx.Stroke();
				// Dismissed events get an X drawn inside the marker, inset by 1.
				if (calEvent.IsDismissed)
				{
					color = ___xxxxx_xxxxxx_x_xxx___.____xx___xx_x___xxx_x__(color);
					rect = rect.Inflate(-1.0, -1.0);
					ctx.MoveTo(rect.Left, rect.Top);
					ctx.LineTo(rect.Right, rect.Bottom);
					ctx.MoveTo(rect.Right, rect.Top);
					ctx.LineTo(rect.Left, rect.Bottom);
					ctx.SetColor(color);
					ctx.Stroke();
				}
			}
			num3 += 20.0;
			TextLayout textLayout = new TextLayout();
			textLayout.Font = base.Font.WithWeight(FontWeight.Bold);
			// The date column takes half the text width, capped at DateMaxWidth. With 302 that is
			// 151; at 400 or more it is clamped to 180.
			textLayout.Width = Math.Min(num * 0.5, 180.0);
			string text = WelreLio.__xxx_x__xxx_x____x_x___.__xx___x_xx___x_x_xx_x_.__xx___x_xxxxxxx_x__x__x._xxxxx_x_xxx_xx_____xxx_(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime, calEvent.IsAllDay, false, true, true);
			// A substring replacement is applied only when the cap is reached.
			if (textLayout.Width == 180.0)
			{
				text = text.Replace(DecodeString("V\u206E¤", ""), DecodeString("n⁆V", "<\u00056ÖÓ"));
			}
			textLayout.Text = text;
			num2 = Math.Max(textLayout.GetSize().Height, num2);
			if (ctx != null)
			{
				ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
				ctx.DrawTextLayout(textLayout, num3, num4);
			}
			num3 += textLayout.Width + 10.0;
			// The summary gets what remains after the date column and its 10 gap: 302 - 161 = 141
			// in the example.
			double num5 = num - (textLayout.Width + 10.0);
			textLayout.Dispose();
			textLayout = new TextLayout();
			string text2 = calEvent.Summary;
			// The source name is prefixed only when it differs from the summary. The separator is
			// added only when the summary is not empty.
			if (this._showSourceName && calEvent.SourceId != null)
			{
				string sourceName = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)this._owner.__xxx___xx__xxx_xxx_x_)._xx_xxxx_____x_xxx_x_(new WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x(calEvent.SourceId.Value, calEvent.SourceType, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.All)).Item;
				if (sourceName != text2)
				{
					text2 = sourceName + ((text2.Length > 0) ? (DecodeString("o{}", "\u0013F\u0018Ýð@\u000CR") + text2) : "");
				}
			}
			textLayout.Text = text2;
			textLayout.Font = base.Font;
			textLayout.Width = num5;
			num2 = Math.Max(textLayout.GetSize().Height, num2);
			if (ctx != null)
			{
				ctx.SetColor(__xx___xx__xx_xxxxx_x_._x_x_x_x___x_xxx____xxx);
				ctx.DrawTextLayout(textLayout, num3, num4);
			}
			num3 += textLayout.Width + 10.0;
			textLayout.Dispose();
			// The hit rectangle ends at the right edge of the summary column and has the height of
			// the taller text column.
			Rectangle rectangle = new Rectangle(left, top, num3 - left, num2);
			this._eventBounds[calEvent] = rectangle;
			// Buttons follow the summary left to right, each 24 wide, in the same order in which
			// they are created.
			if (this.___xxx__x______x_x___x_)
			{
				_xxxx_x_x_x_xxxxx__xx_x button = this._buttons[DecodeString("ÓùÍß", "TSà\u000Eñ©\u0014T¢Î") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString()];
				__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(this, button, new Rectangle(num3, num4, 24.0, 24.0));
				num3 += 24.0;
			}
			if (this.__x_xxxx_xxx_xx__x__x_xx)
			{
				_xxxx_x_x_x_xxxxx__xx_x button = this._buttons[DecodeString("ÿ§¥µ£»", "äÒv\u008D¸ò¿Ë") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString()];
				__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(this, button, new Rectangle(num3, num4, 24.0, 24.0));
				num3 += 24.0;
			}
			if (this.__x_x_xxx_x__x_x_x_xxxxx)
			{
				_xxxx_x_x_x_xxxxx__xx_x button = this._buttons[DecodeString("\u0013)!:&\u0006", "ÒÒEU\u0090ä") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString()];
				__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(this, button, new Rectangle(num3, num4, 24.0, 24.0));
				num3 += 24.0;
			}
			if (this._x__x___xx___xx___x_x)
			{
				_xxxx_x_x_x_xxxxx__xx_x button = this._buttons[DecodeString("\0\"!4\t\u0014\u001D", "\u001CCèûhB") + ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)calEvent).Id.ToString()];
				__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(this, button, new Rectangle(num3, num4, 24.0, 24.0));
				num3 += 24.0;
			}
			// The description spans the text width minus 20, starting under the taller column at
			// left+20. Its height is added to the returned row height after the hit rectangle is
			// stored, so clicks on it find no event.
			if (!string.IsNullOrEmpty(calEvent.Description))
			{
				textLayout = new TextLayout();
				textLayout.Text = calEvent.Description;
				textLayout.Font = base.Font;
				textLayout.Width = num - 20.0;
				if (ctx != null)
				{
					ctx.SetColor(__xx___xx__xx_xxxxx_x_.__xxx__x____x_x__xxxxxx);
					ctx.DrawTextLayout(textLayout, left + 10.0 + 10.0, top + num2);
				}
				num2 += textLayout.GetSize().Height;
				textLayout.Dispose();
			}
			return num2;
		}

		/// <summary>
		/// Static logger, created on first use of the class; right clicks with a mismatched owner
		/// are logged through it.
		/// </summary>
		private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Log = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002p[--!2<\u0016.\u0004\u001CîóÂüï×ýØÜØ£¹", "\u008Ch\u0018®Þ"));
	}
}
