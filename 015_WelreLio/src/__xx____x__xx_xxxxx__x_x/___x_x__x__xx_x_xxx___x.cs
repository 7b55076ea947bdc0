/*
 * Shows a borderless, fixed-size window (550 by 300) listing calendar events that are due now,
 * with a snooze interval picker and a snooze button. The constructor builds the widget tree, wires
 * handlers, then fills the list through the refresh method at 36. That method also closes the
 * window once nothing is due. Snoozing passes each listed event to the context with a new time and
 * then refreshes again. When a shared static flag is false, the title, bars, label and main box
 * act as drag handles that move the window by hand. When the flag is true, OnShown passes the
 * window and each handle to a helper instead.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class ___x_x__x__xx_x_xxx___x : ______x_xx___xx_x_xxxxx_
    {
        private _x_x__xxx_x_xx___xxx_xx_      _canvas;
        private _xx_xxxxx_x_xxxx__x__xx      _context;
        private _xx_xx_xx_xxxx_x_xx____x      _eventList;

        /// <summary>
        /// Snooze choices in minutes, nine entries; the last is 24 * 60 = 1440, one day. Combo box
        /// items are added in this same order, so a combo index maps straight back into this array.
        /// </summary>
        private readonly int[]                  _snoozeMinutes = new int[9] { 5, 10, 15, 30, 60, 120, 240, 480, 24 * 60 };
        /// <summary>
        /// Widgets that start a window drag. BuildUI fills this list, so it must run before
        /// AttachEvents, which subscribes to each entry; Dispose unsubscribes them under the same
        /// flag.
        /// </summary>
        private readonly List<Widget>           _dragWidgets = new List<Widget>();

        private ComboBox                        _snoozeComboBox;
        private Xwt.Button                      _snoozeButton;

        /// <summary>
        /// Widget that received the current button press. Move and release events from any other
        /// sender are ignored.
        /// </summary>
        private object                          _dragSource;
        private bool                            _isDragging;
        /// <summary>
        /// Pointer position at press time, as returned by the conversion helper, paired with the
        /// window Location captured at the same moment.
        /// </summary>
        private Point                           _dragStartPoint;
        private Point                           _dragStartLocation;

        public ___x_x__x__xx_x_xxx___x(_xx_xxxxx_x_xxxx__x__xx context)
        {
            _context = context;
            
            BuildUI();
            AttachEvents();

            _x_xxxxx_x__x__xx_x____();
        }

        /// <summary>
        /// Refreshes the list from events due at the current UTC time and runs the update on the
        /// application thread.
        /// </summary>
        internal void _x_xxxxx_x__x__xx_x____()
        {
            WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______x____x___ dueEvents = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_context.__xxx_xxx_x_xxx_x_x_x_)._x_x__xx____xxx_x_xx___x(DateTime.UtcNow);
            if (((WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______x____x___>)dueEvents)._x__xxx__x__xxx___xxx__x())
                Application.ExecuteOnApplicationThread(() => 
                    {
                        // An empty result disposes the window, so it closes on its own once every
                        // event has been snoozed or is no longer due.
                        if (dueEvents.CalendarEvents.Count > 0)
                            _eventList._xxx_x____x_xxx__xxxxxx_ = dueEvents.CalendarEvents;
                        else
                            Dispose();
                    }, true);
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Handlers are removed only under the same condition AttachEvents used to add them.
            if (!WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
            {
                foreach (var widget in _dragWidgets )
                {
                    widget.ButtonPressed -= OnWidgetButtonPressed;
                    widget.ButtonReleased -= OnWidgetButtonReleased;
                    widget.MouseMoved -= OnWidgetMouseMoved;
                }

            }
        }
        private void BuildUI()
        {
            __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.___xxx__xx_xxx__x__xxxxx(this);

            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;

            base.Width = 550;
            base.Height = 300;

            // The canvas gets the drawing method at 223 as its paint callback, which draws the
            // window border.
            _canvas = new _x_x__xxx_x_xx___xxx_xx_(____x__x_xx_xxx_xxx_x__);

            Content = _canvas;
            var mainBox = new VBox();
            _canvas.Content = mainBox;

            var hbox1 = new HBox() { MarginLeft = 10, MarginTop = 10 };
            _dragWidgets.Add(hbox1);

            // The title joins a value from the context, a decoded separator and a localized text.
            var title = new __xx____x__x_x_xx___x_(
                ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_context.__xxx_xxx_x_xxx_x_x_x_)._x_x_xx_x_x____xx___x._xxxx_x____x__x___xx____ + DecodeString("÷", "*¯+Ò¨Á\u000490&H") +
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("=\u0019\u001A\u001Béåýÿ\u008FúÊÛÔª¯·«\u0093", "*Qðün7\u008A¹¤9\n\u008C"), 0, false)
            );
            _dragWidgets.Add(title);
            title.Font = title.Font.WithWeight(FontWeight.Bold);

            hbox1.PackStart(title);

            mainBox.PackStart(hbox1);

            // The event list sits in a scroller that scrolls vertically only, and the scroller
            // takes the spare height of the main box.
            _eventList = new _xx_xx_xx_xxxx_x_xx____x(
	            null,
	            _context,
	            true) { BackgroundColor = __xx___x____x_x__xx_x_._x_xx_x__xx____xx____xx, __xxxx___xxx__xxx_______ = true, __x_xxx___x___x_x_x__x = true};

            var scroller = new ___xxx_x_xxx_xx_xxxxx___() { MarginLeft = 10, MarginRight = 10, HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic, BorderVisible = true };

            scroller.Content = _eventList;

            mainBox.PackStart(scroller, true);

            var hbox2 = new HBox() { MarginLeft = 10, MarginRight = 10, MarginBottom = 5 };
            _dragWidgets.Add(hbox2);

            var snoozeLabel = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("o+$5;7\u000B\t])ïçàìøåÆÝÌ®³", "ZæB·\u008E\u001B¡£Sb"), 0, false)) { 
                TextAlignment = Alignment.End
            };
            _dragWidgets.Add(snoozeLabel);

            hbox2.PackStart(snoozeLabel, true);

            _snoozeComboBox = new ______xx_xx_x____x_x_xxx();

            foreach (var nbMinute in _snoozeMinutes)
            {
                var item = WelreLio._xx__x_x_x_x__x___x__xxx._x_xxxx__xxxx_____x__x_._x_xxx_xxx__xxxx_x__x_.__xxxx_xx_xx_xx___x_xx_x(TimeSpan.FromMinutes(nbMinute));
                _snoozeComboBox.Items.Add(item);
            }

            // Preselects the entry equal to the stored snooze setting. When no value matches, no
            // index is set here.
            for (int i = 0; i < _snoozeMinutes.Length; i++)
            {
                if (_snoozeMinutes[i] == ____x_xx_xx_x__x___xx_._x__xx___x___x__xx__x_x.__x_x___x_x__x__xx___x_)
                {
                    _snoozeComboBox.SelectedIndex = i;
                    break;
                }
            }

            hbox2.PackStart(_snoozeComboBox);

            _snoozeButton = new ___xx__x_xxx_xx_x_x_xx_x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("\u0013$%\"\u0011\u000B\u000E\u0002\u000E1/üÊåó»Ç¶ìÑÉ\u0099\u0097", "1TÎ\u0098\u00A0"), 0, false));
            hbox2.PackStart(_snoozeButton);

            mainBox.PackStart(hbox2);
            
            // The main box is added last, after its children are already in the drag list.
            _dragWidgets.Add(mainBox);
        }

        private void AttachEvents()
        {
            Shown += OnShown;

            if (!WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
            {
                foreach (var widget in _dragWidgets )
                {
                    widget.ButtonPressed += OnWidgetButtonPressed;
                    widget.ButtonReleased += OnWidgetButtonReleased;
                    widget.MouseMoved += OnWidgetMouseMoved;
                }
            }

            // Writes the chosen interval back to the shared setting using the index-to-array
            // mapping.
            _snoozeComboBox.SelectionChanged += (sender , e) =>
            {
                ____x_xx_xx_x__x___xx_._x__xx___x___x__xx__x_x.__x_x___x_x__x__xx___x_ = _snoozeMinutes[_snoozeComboBox.SelectedIndex];
            };

            _snoozeButton.Clicked += (sender , e) =>
            {
                // Each listed event is snoozed until DateTime.Now plus the stored minutes, for
                // example now plus 30 when 30 is selected.
                foreach (WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_ calendarEvent in _eventList._xxx_x____x_xxx__xxxxxx_)
                {
					((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_context.__xxx_xxx_x_xxx_x_x_x_).__x___xx__xx___xx_____(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)calendarEvent).Id, DateTime.Now +  TimeSpan.FromMinutes(____x_xx_xx_x__x___xx_._x__xx___x___x__xx__x_x.__x_x___x_x__x__xx___x_));
                }

                // Re-queries so snoozed events leave the list; if none remain, the window disposes
                // itself.
                _x_xxxxx_x__x__xx_x____();
            };

        }

        private void OnWidgetButtonPressed(object sender, ButtonEventArgs e)
        {
            if (!e.IsFromSource)
                return;

            // Marks the press handled and records where the drag starts in both pointer and window
            // terms.
            e.Handled = true;

            _dragSource = sender;
            _dragStartPoint = _x__xxx_xx____xx__x__x.___x_x_xx_xxx_x_x__x_xx_((Widget)sender, e.Position);
            _dragStartLocation = Location;

            __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__xx_xxx____x____x__((Widget)sender);
        }

        private void OnWidgetMouseMoved(object sender, MouseMovedEventArgs e)
        {
            if (_dragSource != sender)
                return;

            var a = _x__xxx_xx____xx__x__x.___x_x_xx_xxx_x_x__x_xx_((Widget)sender, e.Position);

            // Offset is start minus current. With start (100,100) and pointer (110,103), dx = -10
            // and dy = -3.
            var dx = _dragStartPoint.X - a.X;
            var dy = _dragStartPoint.Y - a.Y;

            //Only start the drag if the mouse has moved more than 4 pixels
            if (!_isDragging && Math.Sqrt(dx * dx + dy * dy) > 4) {
                _isDragging = true;
            }

            //If we are dragging, set the new position of the window
            if (_isDragging)
            {
                // Subtracting the offset moves the window with the pointer: start Location plus
                // (10,3) in the example.
                var p = _dragStartLocation;
                p.X -= dx;
                p.Y -= dy;
                Location = p;
            }
        }

        private void OnWidgetButtonReleased(object sender, ButtonEventArgs  e )
        {
            if (_dragSource != sender)
                return;

            // Clearing the source makes later move events return early until the next press.
            _dragSource = null;

            __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxxx_x_x___x______xx_((Widget)sender);
        }

        protected virtual void ____x__x_xx_xxx_xxx_x__(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            // Insets the bounds by half a pixel and shrinks them by one, so a one-pixel border
            // stays inside the canvas. The corner radius is 5 when the shared flag is true and 0
            // otherwise.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            __xx_xx_xxxxxxx_____xx_x._xxx__x_____x_____xx__x_(ctx, bounds, WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 5 : 0, Colors.Transparent, _x__xxx_xx____xx__x__x.__xxx_x____xx_xxxxxx___._xx_xxxx_x_xx_x__xxxx__x);

        }

        private void OnShown(object sender, EventArgs e)
        {
            if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
            {
                __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxxxxxxx_x_x__xx_xx(this);

                foreach (var widget in _dragWidgets)
                    __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x__x_xxxxxx_x__x_x_xxx(widget, true);
            }
        }

        public override bool _xxxx____x_x_x_x__x_x_xx
        {
            get { return false; }
        }

        public override bool _x_______x_xx__x_______x
        {
            get { return false; }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters. With seed 200, index 0 uses mask 200 and index 10 uses 270 % 255 = 15.
        /// XOR undoes itself, so the same call both encodes and decodes. The key must have at least
        /// four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed;

            char[] chars;

            seed = (char)(key[0] + key[1] + key[2] + key[3]);

            chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return (new string(chars));
        }
    }
}
