/*
 * Shows a borderless 550×300 window that lists calendar events, with a snooze choice and a snooze
 * button. The window can be dragged by pressing on its labels and boxes. The constructor builds
 * the widgets, then hooks their events, then loads the events. The refresh method asks the
 * calendar's source for an update. If the update has events it shows them on the application
 * thread; if it has none it disposes the window. Snoozing moves every listed event forward by the
 * chosen minutes, and that choice is kept in a shared static setting. A static flag decides
 * whether dragging is wired up or whether the window takes focus when shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Data;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
	public class ____xx_xxxx____x_xx_x_x_ : _xxxxxxxx____xx____xxxx_
	{
		private __x__x_x_x___x_____x_xx_ _canvas;
		private object _dragSource;
		private bool _isDragging;
		private Point _dragStartPoint;
		private Point _dragStartLocation;
		private readonly int[] _snoozeMinutes = new[] { 5, 10, 15, 30, 60, 120, 240, 480, 1440 };
		private _____x_x__xx______xx _calendar;
		private List<Widget> _dragWidgets = new List<Widget>();
		private __x_x_xx__x__xx__xxxx__ _eventList;
		private ComboBox _snoozeComboBox;
		private Button _snoozeButton;


		/// <summary>
		/// Reminder dialog without the remind me buttons
		/// </summary>
		/// <param name="calendar"></param>
		public ____xx_xxxx____x_xx_x_x_(_____x_x__xx______xx calendar)
		{
			// The calendar is stored first because BuildUi reads it for the title. BuildUi must
			// run before HookEvents, which loops over _dragWidgets and subscribes to the combo box
			// and button created there. Loading comes last because it writes into _eventList.
			_calendar = calendar;
			//-------------------UI----------------------
			BuildUi();

			//-----------------------EVENTS-Remind Me------------
			HookEvents();

			//-------------------Load----------------------
			_x__x___xxxx_x_x_xxx__xx();
		}

		/// <summary>
		/// Used to force update the info from the calendar
		/// </summary>
		internal void _x__x___xxxx_x_x_xxx__xx()
		{
			//------------Update Events-----------------------------
			var update = ((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)_calendar.___xxxxx_x_x_x_____x_x_)._xxxx__x_____x__xxx___(DateTime.UtcNow);
			// The update is requested as of UtcNow. The UI is touched only when the check on the
			// result returns true, and the work is marshalled to the application thread.
			if (update.___x__x____x__x_xxx_x___())
			{
				Application.ExecuteOnApplicationThread(() =>
				{
					if (update.CalendarEvents.Count > 0)
					{
						_eventList._x__x_xx_____xx__xx = update.CalendarEvents;
					}
					else
					{
						// An empty update closes the window, so snoozing every listed event and
						// then refreshing can end the dialog.
						this.Dispose();
					}
				}, true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Handlers are removed under the same flag that HookEvents tests, so only the handlers
			// that were attached are detached.
			if (!WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___)
			{
				foreach (var widget in _dragWidgets)
				{
					widget.ButtonPressed -= OnWidgetButtonPressed;
					widget.ButtonReleased -= OnWidgetButtonReleased;
					widget.MouseMoved -= OnWidgetMouseMoved;
				}
			}
		}

		//----------------------------------
		//-------------------UI-------------
		//----------------------------------
		private void BuildUi()
		{
			_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__xx_x____x_xxxxxxx_xxx_(this);

			ShowInTaskbar = false;
			Decorated = false;
			Resizable = false;
			Width = 550;
			Height = 300;

			// Use a Canvas for the drawing
			_canvas = new __x__x_x_x___x_____x_xx_(new __x__x_x_x___x_____x_xx_.DrawRoutine(___x_xx_xxxx__xx));
			Content = _canvas;

			var mainBox = new VBox();
			_canvas.Content = mainBox;

			var headerBox = new HBox() { MarginLeft = 10, MarginTop = 10 };
			// Pressing on any widget in _dragWidgets moves the window. That covers the header,
			// title label, snooze label, bottom box and main box, but not the list, combo box or
			// button.
			_dragWidgets.Add(headerBox);

			var lab = new _x_xx__xxx_x_____x_x_x__(((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)_calendar.___xxxxx_x_x_x_____x_x_).__x_x_x_x_x_x___x_xx._____x__xx_xxxxxx_x___ + DecodeString("\u0006", "úÎ-/\u0005ê;ýt\u0015ú\t3\u000CÊ\u008F\u0019Ô") + WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", ""), 0, false));
			_dragWidgets.Add(lab);
			lab.Font = lab.Font.WithWeight(FontWeight.Bold);
			headerBox.PackStart(lab);

			mainBox.PackStart(headerBox);

			//Scroll etc
			_eventList = new __x_x_xx__x__xx__xxxx__(null, _calendar, true)
			{ BackgroundColor = __xxxxx_xxxx_xx_x___xx_.___x__xx__x_xxx_x__xxxx, _xx__xxx__xxx__x_x___xx = true, __xxx_x___xx___x_xxxx_xx = true };
			var scrollView = new __x___x_____xxx___x__x() { MarginLeft = 10, MarginRight = 10, HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic, BorderVisible = true };
			scrollView.Content = _eventList;
			mainBox.PackStart(scrollView, true);

			//---- the bottom ---
			var bottomBox = new HBox() { MarginLeft = 10, MarginRight = 10, MarginBottom = 5 };
			_dragWidgets.Add(bottomBox);

			var snoozeLabel = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("@rOL\\^P b\04\u000E\u0007\u0015\u0013<éäç÷Ô", "SÒõ÷óH¬"), 0, false))
			{ TextAlignment = Alignment.End };
			_dragWidgets.Add(snoozeLabel);
			bottomBox.PackStart(snoozeLabel, true);

			_snoozeComboBox = new ___x_xx_x_xx___x____x___();
			// Items are added in array order, so a combo index equals an index into
			// _snoozeMinutes; the default selection and the SelectionChanged handler rely on this.
			foreach (var dfi in _snoozeMinutes)
			{
				var on = WelreLio._x____xx_x__x_____x__._xx_____x___xxxx_xx_x__._xx_xx__xxx_xx_xx_xxx_x._xx_x_xxx__xxx_x_x_xx(TimeSpan.FromMinutes(dfi));
				_snoozeComboBox.Items.Add(on);
			}

			//Set the descaults
			for (var i = 0; i < _snoozeMinutes.Length; i++)
			{
				// This preselects the entry equal to the stored minutes; a stored 30 matches index
				// 3. If the stored value is not in the array, no item is selected.
				if (_snoozeMinutes[i] == WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx._x____x__xxxx_x_x_x_x_xx._x_x_x__________xx__xx__)
				{
					_snoozeComboBox.SelectedIndex = i;
					break;
				}
			}


			bottomBox.PackStart(_snoozeComboBox);

			_snoozeButton = new _x__x___xxx__x_xx___xxxx(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\r\t\n\u000B\u0019\u0015íï¿ËñÉÂÎÞ\u0083¥¼", "®i\u0018)lZ\u0008Ù"), 0, false));

			bottomBox.PackStart(_snoozeButton);

			mainBox.PackStart(bottomBox);

			_dragWidgets.Add(mainBox);
		}

		/// <summary>
		/// The key must have at least four characters, because the seed is the sum of key[0..3]
		/// cast to char. Since XOR undoes itself, running the output through again with the same
		/// key gives back the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each mask is (seed + 7i) % 255, which lies in
				// 0..254. With a seed of 250, index 0 uses 250 and index 1 uses 257 % 255 = 2.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		//-----------------------------
		//--!!!EVENTS
		//-----------------------------
		private void HookEvents()
		{
			Shown += OnShown;

			//Add the move events
			if (!WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___)
			{
				foreach (var widget in _dragWidgets)
				{
					widget.ButtonPressed += OnWidgetButtonPressed;
					widget.ButtonReleased += OnWidgetButtonReleased;
					widget.MouseMoved += OnWidgetMouseMoved;
				}
			}

			_snoozeComboBox.SelectionChanged += delegate {
				// The chosen minutes go back into the shared setting, which the snooze button
				// reads at click time.
				WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx._x____x__xxxx_x_x_x_x_xx._x_x_x__________xx__xx__ = _snoozeMinutes[_snoozeComboBox.SelectedIndex];
			};

			//Snooze button;
			_snoozeButton.Clicked += delegate
			{
				// Each listed event is rescheduled to local now plus the setting; 15 minutes
				// clicked at 09:00 gives 09:15. The refresh afterwards reloads the list, or
				// disposes the window if no events come back.
				foreach (var calendarEvent in _eventList._x__x_xx_____xx__xx)
				{
					((WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x)_calendar.___xxxxx_x_x_x_____x_x_)._xxxxx____x__x_xxx__x__x(calendarEvent.Id, DateTime.Now + TimeSpan.FromMinutes(WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx._x____x__xxxx_x_x_x_x_xx._x_x_x__________xx__xx__));
				}
				_x__x___xxxx_x_x_xxx__xx();
			};
		}

		//Clicking on the form
		private void OnWidgetButtonPressed(object sender, ButtonEventArgs e)
		{
			if (!e.IsFromSource)
				return;

			e.Handled = true;

			// The source, the converted press point and the current window location are the
			// baseline that OnWidgetMouseMoved measures against.
			_dragSource = sender;
			_dragStartPoint = _____x_x_x_xx_xx____xx_.___x_x_x__x_xx_xxx_x__((Widget)sender, e.Position);
			_dragStartLocation = Location;

			_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_x_x_xx______xxxx_x_((Widget)sender);
		}

		private void OnWidgetMouseMoved(object sender, MouseMovedEventArgs e)
		{
			//Make sure we're dragging the right widget
			if (_dragSource != sender)
				return;

			var point = _____x_x_x_xx_xx____xx_.___x_x_x__x_xx_xxx_x__((Widget)sender, e.Position);

			// dx and dy are start minus current, so subtracting them from the start location moves
			// the window by the pointer's travel.
			var dx = _dragStartPoint.X - point.X;
			var dy = _dragStartPoint.Y - point.Y;

			// Dragging starts only after the pointer travels more than 4 units. A move of (3,3)
			// gives 4.24 and starts it; a move of (2,2) gives 2.83 and does not.
			if (!_isDragging && Math.Sqrt(dx * dx + dy * dy) > 4)
			{
				_isDragging = true;
			}

			if (_isDragging)
			{
				//Just drag our selves.
				var location = _dragStartLocation;
				location.X = location.X - dx;
				location.Y = location.Y - dy;
				Location = location;
			}
		}

		private void OnWidgetButtonReleased(object sender, ButtonEventArgs e)
		{
			if (_dragSource != sender)
				return;

			//Stop dragging
			_dragSource = null;
			_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._xx__x___xx_x__x___xx__x((Widget)sender);
		}

		//strokes 
		protected virtual void ___x_xx_xxxx__xx(Context ctx, Rectangle dirtyRect, Rectangle bounds)
		{
			//Offset by 0.5 px
			bounds.X += 0.5;
			// The half-unit inset and the one-unit shrink keep a one-unit stroke on pixel centres
			// and inside the bounds.
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;

			//Background
			_xxxxx____x___xx_x____x_.__xx__x____x_xx_xxx___x(ctx, bounds, WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ ? 5 : 0,
				Xwt.Drawing.Colors.Transparent, _____x_x_x_xx_xx____xx_.__x__x_x__x_xxx__x_x_xxx._xxxx__xx_xx_x__xx_xx);
		}

		private void OnShown(object sender, EventArgs e)
		{
			// When the flag is set, the window takes focus and the helper is called with each drag
			// widget and true.
			if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___)
			{
				//Take focus so that keyboard navigation is possible
				_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._xxxxx_x_x__xxx_xxxx__x(this);
				foreach (var widget in _dragWidgets)
				{
					_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x_x___x_____xxxxxxxxx(widget, true);
				}
			}
		}

		public override bool __x_____xx_x_x___x__xx
		{
			get { return false; }
		}

		public override bool _x__xxxx___xx___x_xxx_x_
		{
			get { return false; }
		}
	}
}
