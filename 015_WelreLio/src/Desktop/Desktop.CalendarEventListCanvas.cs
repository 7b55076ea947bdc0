/*
 * Draws a vertical list of calendar events, newest first, each row showing a color swatch, a bold
 * date range, the summary and an optional description, followed by optional icon buttons that run
 * edit, refresh, split or preview commands. Setting Events rebuilds the buttons, stored by a key
 * of prefix plus event Id, and then recomputes the height. One layout routine both measures and
 * paints. UpdateHeight calls it with no context to size the canvas, and OnDraw calls it with a
 * context to draw. Both passes refill the per-event rectangles that pointer presses are matched
 * against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core.Calendar;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop {
	public class CalendarEventListCanvas : Canvas {
		/// <summary>
		/// Commands run against this view and its Brain, and source names are looked up through it.
		/// </summary>
		private BrainView brainView;

		private List<CalendarEvent> events;

		private bool showSourceNames;

		/// <summary>
		/// LayoutEvents and LayoutEvent repeat these values as literals, so changing a constant
		/// alone does not change the layout.
		/// </summary>
		private const int MaxDateWidth = 180;

		private const int ButtonSize = 24;

		private const int ColorBoxSize = 10;

		private const int ColumnSpacing = 10;

		private const int RowSpacing = 10;

		private const int OuterMargin = 5;

		/// <summary>
		/// Width used by the last measuring pass; UpdateHeight skips a relayout while it is
		/// unchanged, unless forced.
		/// </summary>
		private double lastWidth;

		private double contentHeight;

		public bool ShowEditButton
		{
			get;
			set;
		}

		public bool ShowRefreshButton
		{
			get;
			set;
		}

		public bool ShowSplitButton
		{
			get;
			set;
		}

		public bool ShowPreviewButton
		{
			get;
			set;
		}

		public List<CalendarEvent> Events
		{
			get
			{
				return events;
			}
			set
			{
				// Old buttons and hit rectangles are dropped first, so nothing is left over from
				// events that are no longer in the list.
				CanvasExtensions.RemoveAllChildren(this);
				buttons.Clear();
				eventBounds.Clear();
				int num = value?.Count ?? 0;
				events = value;
				if (events == null)
				{
					return;
				}
				// Sorts the caller's list in place by descending start, so an event at 14:00 comes
				// before one at 9:00 on the same day.
				events.Sort((CalendarEvent left, CalendarEvent right) => right.StartDateTime.CompareTo(left.StartDateTime));
				foreach (CalendarEvent item in events)
				{
					// A button is created only for each flag that is set at this moment.
					// LayoutEvent looks up a button for every flag that is set when it runs, so
					// after changing a flag, Events must be assigned again.
					if (ShowEditButton)
					{
						IconButton button = new IconButton(
							DecodeString("", "ó¤YÓ\u008F)p"),
							DecodeString("ÆðÍÂÂÜÒ¦ä\u0094¼¶\u0092", "")
						);
						button.Clicked += delegate
						{
							CommandCenter.Get<EditEventCommand>().Execute(((CalendarItem)item).Id, this.brainView, new EventEditOptions(EventEditMode.Edit));
						};
						AddChild(button);
						// The key is a prefix plus the event Id. A second event with the same Id
						// makes Dictionary.Add throw.
						buttons.Add(DecodeString("\u0017=\t\u0013", "") + ((CalendarItem)item).Id, button);
					}
					if (ShowRefreshButton)
					{
						IconButton button = new IconButton(
							DecodeString("¾\u0099\u009DBuo|r\rnTKT2\"$u+\u0004\u0011\u0010\u001Bö¢ÐõÌÅÎØÙ\u0086¾¦\u00AD\u008F\u0089À\u0081\u008Eexz7PII", "\u0010È0áÄµ´q\u000F"),
							DecodeString("ÝùúûÉÅÝßï\u008Cªº¸\u0090\u008E", "\u0097zÚ\u009C\\¤l")
						);
						button.Clicked += delegate
						{
							CommandCenter.Get<RefreshEventCommand>().Execute(((CalendarItem)item).Id, this.brainView.Brain);
						};
						AddChild(button);
						buttons.Add(DecodeString("ÛÃÁÑÏ§", "4RNÊD\u009B\u000FørÖP\ráÕ\u00839") + ((CalendarItem)item).Id, button);
					}
					if (ShowSplitButton)
					{
						IconButton button = new IconButton(
							DecodeString("ÎÉÍíÄÜ\u00AD¥ü\u009D\u0085\u0094\u0085\u0081\u0093t%[tA@KF\u0012\0%<5>\u0008\t6\u000Eöýÿù°ÖÂÜÕ»\u00ADá¦³\u0083", "Î~$)æ"),
							DecodeString("", "´c\u0082Å*Ü¡üú¶")
						);
						button.Clicked += delegate
						{
							CommandCenter.Get<SplitEventCommand>().Execute(((CalendarItem)item).Id, this.brainView);
						};
						AddChild(button);
						buttons.Add(DecodeString("~ZT-35", "") + ((CalendarItem)item).Id, button);
					}
					if (ShowPreviewButton)
					{
						IconButton button = new IconButton(
							DecodeString("", "\u001Aé]ë/à%9\u0092"),
							DecodeString("üÆÛØ¨¢¼¼Î£\u0087\u0086\u0091mxa", "")
						);
						button.Clicked += delegate
						{
							CommandCenter.Get<PreviewEventCommand>().Execute(((CalendarItem)item).Id, this.brainView);
						};
						AddChild(button);
						buttons.Add(DecodeString("Áåà÷ÈÛÜ", "") + ((CalendarItem)item).Id, button);
					}
				}
				UpdateHeight(num != events.Count);
				QueueDraw();
			}
		}

		/// <summary>
		/// Adds the key's first four characters into one base value, then XORs each character i
		/// with (base + 7*i) % 255. For example, a base of 100 gives masks 100, 107 and 114.
		/// Because XOR undoes itself, applying the same key twice returns the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		private Dictionary<string, IconButton> buttons = new Dictionary<string, IconButton>();

		/// <summary>
		/// Filled by LayoutEvent on every pass. EventAt uses it to hit-test presses against the
		/// most recent layout.
		/// </summary>
		private Dictionary<CalendarEvent, Rectangle> eventBounds = new Dictionary<CalendarEvent, Rectangle>();

		public CalendarEventListCanvas(List<CalendarEvent> events, BrainView brainView, bool showSourceNames)
		{
			this.brainView = brainView;
			this.showSourceNames = showSourceNames;
			// The Show*Button auto-properties are still false here, so the constructor creates no
			// buttons.
			Events = events;
			ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				// Every press is marked handled, even one that misses all events.
				e.Handled = true;
				CalendarEvent clickedEvent = this.EventAt(e.Position);
				if (clickedEvent == null)
				{
					return;
				}
#pragma warning disable RS0030 // Do not use banned APIs
				if (e.Button == PointerButton.Right)
				{
					// Right-click menus are offered only when this canvas belongs to the active
					// view; otherwise a warning is logged and nothing happens.
					if (BrainViewManager.ActiveView != this.brainView)
					{
						Log.Warn(WelreLio.Common.Logging.LogMessages.Format(DecodeString("G\u007Fc>AE@J-)6?3\u0003K\u0011\u0016îóëíè\u0083ÇÔÖÊæ¯±¸\u0083\u009C\u0083\u0092Þreq;CJD^H l';\u0003H\u000B\u0019\u0018÷«üöÔ\u0087ÍÚÎ±¯¢¨°\u0088\u0089Ô\u008Fl*epz\u0006BVQ'*$w<\0\u0005\u001D\u001D¡ëãÿþÏÎÖ\u0099¯©à", "")), 129);
						return;
					}
					// The context-menu commands act on ActiveEventId, so it is set for the
					// duration of the menu.
					brainView.Brain.CalendarState.ActiveEventId = ((CalendarItem)clickedEvent).Id;
					Xwt.Menu menu = CommandCenter.ShowContextMenu((Widget)sender, e.X, e.Y);
					// With asynchronous popups ShowContextMenu returns before a choice is made, so
					// clearing waits for Closed. Otherwise the menu has already finished and the
					// Id can be cleared at once.
					if (WelreLio.Core.Platform.PopupMenusAreAsync)
					{
						menu.Closed += delegate
						{
							brainView.Brain.CalendarState.ActiveEventId = null;
						};
					}
					else
					{
						brainView.Brain.CalendarState.ActiveEventId = null;
					}
					return;
				}
				// A double press opens the editor for the event; a single press only selects it.
				if (e.MultiplePress == 2)
				{
					brainView.Brain.CalendarState.ActiveEventId = ((CalendarItem)clickedEvent).Id;
					CommandCenter.Get<EditEventCommand>().Execute(((CalendarItem)clickedEvent).Id, this.brainView, new EventEditOptions(EventEditMode.Edit));
					brainView.Brain.CalendarState.ActiveEventId = null;
				}
				else
				{
					brainView.SelectEvent(clickedEvent);
				}
#pragma warning restore RS0030 // Do not use banned APIs
			};
		}

		/// <summary>
		/// Returns the first rectangle that contains the point. Each rectangle covers the swatch,
		/// date and summary, but not the buttons or the description below.
		/// </summary>
		private CalendarEvent EventAt(Point position)
		{
			foreach (KeyValuePair<CalendarEvent, Rectangle> item in eventBounds)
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
			// A move or resize relays out only when the width has changed.
			UpdateHeight(false);
		}

		private void UpdateHeight(bool force)
		{
			Rectangle bounds = Bounds;
			if (!(lastWidth == bounds.Width && !force))
			{
				lastWidth = bounds.Width;
				contentHeight = this.LayoutEvents(null);
				HeightRequest = contentHeight;
				MinHeight = contentHeight;
				QueueDraw();
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			this.LayoutEvents(ctx);
		}

		/// <summary>
		/// Stacks rows from a 5-pixel margin with 10 pixels between rows and returns the total
		/// height. Rows of 20 and 30 give 5+20+10+30+5 = 70, and an empty or null list gives 0.
		/// </summary>
		private double LayoutEvents(Context ctx)
		{
			double left = 5.0;
			double top = 5.0;
			double width = lastWidth - 5.0 - 5.0;
			if (events != null)
			{
				foreach (CalendarEvent calendarEvent in events)
				{
					double height = this.LayoutEvent(ctx, calendarEvent, left, top, width);
					top += height + 10.0;
				}
			}
			return top + 5.0 - 10.0;
		}

		private double LayoutEvent(Context ctx, CalendarEvent calendarEvent, double x, double y, double width)
		{
			// Text width is the row width minus 10 spacing, 30 for the swatch column, and 24 per
			// shown button. A width of 500 with all four buttons leaves 364.
			double num = width;
			num -= 10.0;
			num -= 30.0;
			if (ShowEditButton)
			{
				num -= 24.0;
			}
			if (ShowRefreshButton)
			{
				num -= 24.0;
			}
			if (ShowSplitButton)
			{
				num -= 24.0;
			}
			if (ShowPreviewButton)
			{
				num -= 24.0;
			}
			TextLayout val = null;
			double val2 = 0.0;
			double num2 = x;
			double num3 = y;
#pragma warning disable RS0030 // Do not use banned APIs
			if (ctx != null)
			{
				// The swatch is 10x10, 3 pixels below the row top, with rounded corners.
				Rectangle val3 = new Rectangle(num2, num3 + 3.0, 10.0, 10.0);
				ctx.RoundRectangle(val3, 2.0);
				Color val4 = Theme.DefaultEventColor;
				if (calendarEvent.Color.HasValue)
				{
					val4 = ColorHelper.ToXwtColor(calendarEvent.Color.Value);
				}
				ctx.SetColor(val4);
				ctx.FillPreserve();
				ctx.SetColor(ColorHelper.Darken(val4));
				ctx.Stroke();
				// Dismissed events get an X drawn inside the swatch, inset by 1, in a color that
				// contrasts with the fill.
				if (calendarEvent.IsDismissed)
				{
					val4 = ColorHelper.ContrastColor(val4);
					val3 = val3.Inflate(-1.0, -1.0);
					ctx.MoveTo(val3.Left, val3.Top);
					ctx.LineTo(val3.Right, val3.Bottom);
					ctx.MoveTo(val3.Right, val3.Top);
					ctx.LineTo(val3.Left, val3.Bottom);
					ctx.SetColor(val4);
					ctx.Stroke();
				}
			}
			num2 += 20.0;
			val = new TextLayout();
			val.Font = Font.WithWeight(FontWeight.Bold);
			// The date column takes half the text width, capped at 180. With 364 available it gets
			// 180, leaving the summary 364 - 190 = 174.
			val.Width = Math.Min(num * 0.5, 180.0);
			string text = WelreLio.Shared.Formatting.DateRangeFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
			// The text is changed only when the cap was reached.
			if (val.Width == 180.0)
			{
				text = text.Replace(DecodeString("Ñ⃫ ", "\u00918rµñ\u0082â@°Å±÷[C'\u0095p6"), DecodeString("æ⃞Þ", "=\u001DM\u001F¥8þUt"));
			}
			val.Text = text;
			// The row height is the taller of the date text and the summary text.
			val2 = Math.Max(val.GetSize().Height, val2);
			if (ctx != null)
			{
				ctx.SetColor(Theme.TextColor);
				ctx.DrawTextLayout(val, num2, num3);
			}
			num2 += val.Width + 10.0;
			double num4 = num - (val.Width + 10.0);
			val.Dispose();
			val = new TextLayout();
			string text2 = calendarEvent.Summary;
			if (showSourceNames && calendarEvent.SourceId.HasValue)
			{
				string sourceName = brainView.SourceNames.GetSourceName(new WelreLio.Shared.SourceLookup.SourceKey(calendarEvent.SourceId.Value, calendarEvent.SourceType)).Item1;
				// The source name is put in front only when it differs from the summary. The
				// separator is added only when the summary is not empty.
				if (sourceName != text2)
				{
					text2 = sourceName + ((text2.Length > 0) ? (DecodeString("\u009Bïé", "") + text2) : "");
				}
			}
			val.Text = text2;
			val.Font = Font;
			val.Width = num4;
			val2 = Math.Max(val.GetSize().Height, val2);
			if (ctx != null)
			{
				ctx.SetColor(Theme.TextColor);
				ctx.DrawTextLayout(val, num2, num3);
			}
			num2 += val.Width + 10.0;
			val.Dispose();
			// This rectangle is taken before the buttons and description are added, so it marks
			// the clickable area.
			Rectangle val5 = new Rectangle(x, y, num2 - x, val2);
			eventBounds[calendarEvent] = val5;
			if (ShowEditButton)
			{
				// Buttons sit at the row top, one after another, each 24 wide, directly after the
				// summary.
				IconButton button = buttons[DecodeString("×ýÉÓ", "¿þ\u0083P\u0017") + ((CalendarItem)calendarEvent).Id];
				SetChildBounds(button, new Rectangle(num2, num3, 24.0, 24.0));
				num2 += 24.0;
			}
			if (ShowRefreshButton)
			{
				IconButton button = buttons[DecodeString("<\u001Aêèàþ", "&HÓ6È¹\u001A)²\u0083") + ((CalendarItem)calendarEvent).Id];
				SetChildBounds(button, new Rectangle(num2, num3, 24.0, 24.0));
				num2 += 24.0;
			}
			if (ShowSplitButton)
			{
				IconButton button = buttons[DecodeString("ÉÏÇÀÌØ", "O\u0084uQ'þzà") + ((CalendarItem)calendarEvent).Id];
				SetChildBounds(button, new Rectangle(num2, num3, 24.0, 24.0));
				num2 += 24.0;
			}
			if (ShowPreviewButton)
			{
				IconButton button = buttons[DecodeString("½h{b\u007FnW", "") + ((CalendarItem)calendarEvent).Id];
				SetChildBounds(button, new Rectangle(num2, num3, 24.0, 24.0));
				num2 += 24.0;
			}
			if (!string.IsNullOrEmpty(calendarEvent.Description))
			{
				val = new TextLayout();
				val.Text = calendarEvent.Description;
				val.Font = Font;
				// The description starts 20 pixels in from the row's left edge, below the first
				// line, and its height is added to the returned row height.
				val.Width = num - 20.0;
				if (ctx != null)
				{
					ctx.SetColor(Theme.SecondaryTextColor);
					ctx.DrawTextLayout(val, (x + 10.0 + 10.0), num3 + val2);
				}
				val2 += val.GetSize().Height;
				val.Dispose();
			}
#pragma warning restore RS0030 // Do not use banned APIs
			return val2;
		}

		private static readonly WelreLio.Common.Logging.ILogger Log = WelreLio.Common.Logging.LogManager.GetLogger(DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AèÓÕ¥©ª´®¦\u009C\u0094\u0096tKgfhtCU_Z2", ""));
	}
}
