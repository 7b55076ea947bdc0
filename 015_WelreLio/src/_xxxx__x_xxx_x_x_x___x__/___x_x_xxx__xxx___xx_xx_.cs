/*
 * Builds a `Xwt.Canvas` control that implements `IToDoListControl`: a 30-pixel toolbar row sits
 * above a view widget that the platform creates, and this control configures that view's
 * organizer. The constructor stores the two injected objects and creates a helper bound to this
 * control. It then builds the widgets, subscribes to an external event and schedules a one-shot
 * refresh. Toolbar state mirrors two values held by the helper: a nullable id and an id
 * collection. Two popups write those values back and ask the helper to update. Printing, context
 * menus and popup lifetimes are also handled here, with most work forwarded to the helper or the
 * view.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xxx_xxxx_xxx_x___.converted;
using WelreLio._______xxxxx_x_____xxx___;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.commands;
using WelreLio._____x__x__x__xxx_______.InputControllers;
using WelreLio._____x__x__x__xxx_______.Launcher;
using WelreLio._______xx___x___x_x_xxx.entities;
using WelreLio._____x__x__x__xxx_______.__x_x___x___xxx_x_x_xxxx;
using WelreLio._____x__x__x__xxx_______.Sys;
using WelreLio.____xxx_xxx__xx_xxx.____x_xxx_xxxx_xxxx___;
using WelreLio.____xxx_xxx__xx_xxx._xxxxx_xxxxxx____xx;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x.__x_x___x___xxx_x_x_xxxx;

using View = Ixlerio.IIxlerioWrapperView;
using WelreLio._x___x___xx_x.__xx__x____xxx_x;
using Ixlerio._x_____x_x____.___x_xxxx_xx_x_x;
using Ixlerio.______x_xx____xxx_xx_x_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ___x_x_xxx__xxx___xx_xx_ : Xwt.Canvas, IToDoListControl
    {
       
        /// <summary>
        /// Helper created in the constructor with this control as its argument; most public methods
        /// just forward to it, and the combo box and popups read and write its state.
        /// </summary>
        __x_xx__xxxxxxx__xxxxx_x __x_xx___x__xxx____xx__;
        /// <summary>
        /// Second constructor dependency; it supplies the settings object that the refresh handler
        /// applies to the organizer, and it is handed to both popups.
        /// </summary>
        _x___xxx_xxx_x_xx_x___xx __x_xx_x__xx_xx__xxx_x_x;

        /// <summary>
        /// Horizontal toolbar container; the layout method gives it the top band of height 30.
        /// </summary>
        Xwt.HBox ____xxx_xx__xxx__xx_xxx;
        /// <summary>
        /// View widget returned by the platform factory; the layout method places it below the
        /// toolbar.
        /// </summary>
        Xwt.Widget _____xxxxxxxxxx_x_x_xx_;
        /// <summary>
        /// Mode selector whose index is the helper's enum value minus one.
        /// </summary>
        Xwt.ComboBox ____xxxx_x_x_x_xx__xxxx;
        __xxxxxx_x__xxxx_xx___xx __x_xx_____xx_x_xx____;
        __xxxxxx_x__xxxx_xx___xx _x_xx_xx_xxxx_x___xxx_x;
        __xxxxxx_x__xxxx_xx___xx _xx_xxxx__x________x_xx_;

        /// <summary>
        /// Popup opened by the second toolbar button; at most one is kept, and it is closed before
        /// a new one opens.
        /// </summary>
        _____x_x_x___x____xx__x _x_x_x___xx____x_x___xx;
        /// <summary>
        /// Popup opened by the first toolbar button, managed the same way as the field above.
        /// </summary>
        ___xxx__xxx_xx_____x___ __x___x__xx_x_x___x___;

        /// <summary>
        /// Toolbar height in pixels; buttons use it minus 6 (24), and the organizer margins are
        /// derived from it as 15, 5, 10 and 10.
        /// </summary>
        const int ___xxx____x__x__x__x__x_ = 30;

        View _xxx_xxx______xxxxx__;
        /// <summary>
        /// Backing field of the property declared further down, whose setter also pushes flags to
        /// the organizer.
        /// </summary>
        bool _x_x_x_xx_x_x_x__x_____;
        public _xx_xx_x_xxx_xxxxxxxxxx __x__x_x__x__xxx_xxxxxxx { get; private set; }


        public _xx_xx_x____xx______xxx_ _x___x____x_xxxx_x_x__x { get { return _x_xx__xx__x_xxx___x_xx_.Settings; } }
        /// <summary>
        /// Order matters: the helper must exist before the widgets are built, because building
        /// reads the helper's enum and subscribes helper methods to view events.
        /// </summary>
        public ___x_x_xxx__xxx___xx_xx_(_xx_xx_x_xxx_xxxxxxxxxx __xx_xxx_xxxx__x____xxxx, _x___xxx_xxx_x_xx_x___xx __x_x_xxx____x_xx__xx_x_)
        {

            __x__x_x__x__xxx_xxxxxxx = __xx_xxx_xxxx__x____xxxx;
            __x_xx_x__xx_xx__xxx_x_x = __x_x_xxx____x_xx__xx_x_;

            __x_xx___x__xxx____xx__ = new __x_xx__xxxxxxx__xxxxx_x(this);

            __x_xx__xxxx__xx_____xxx();

            // Removed again in `Dispose`, so the external source does not keep calling this
            // control after disposal.
            __x__x_x__x__xxx_xxxxxxx.__x____x__xxx__xx_x__x_.__x_xxxxx______xxx_xxx += _xx___xxxxx_x_____x__;

            ______x_xx__x__xxx__x_x_();
        }

        /// <summary>
        /// Runs the settings refresh and the helper's update once after a 500 ms delay; the lambda
        /// returns false rather than true.
        /// </summary>
        private void ______x_xx__x__xxx__x_x_()
        {
            _xx_x_x______x____xx__.TimeoutInvoke(500, () =>
            {
                _xx___xxxxx_x_____x__(this, EventArgs.Empty);
                __x_xx___x__xxx____xx__._x_x__x__xxxxxx_x_x_();
                return false;
            });
        }


        /// <summary>
        /// Enables the first button only while the helper's nullable id has a value, and the second
        /// only while its id collection has at least one entry.
        /// </summary>
        public void _x__x_________x____x___() {
           _x_xx_xx_xxxx_x___xxx_x.__x___xx_xxxxxx_xx_xxx = __x_xx___x__xxx____xx__.___x__xxx_x_x_x__xx___x_.HasValue;
            _xx_xxxx__x________x_xx_.__x___xx_xxxxxx_xx_xxx= __x_xx___x__xxx____xx__._____xx_xx__xx_xx_x___.Count > 0;
        }
      
        /// <summary>
        /// Matches the `EventHandler` signature so it can be subscribed in the constructor. It
        /// copies one property of the fetched settings object into two others before applying it to
        /// the organizer with false.
        /// </summary>
        public void _xx___xxxxx_x_____x__(object _x__xxxx_xxx_x__xx_xx_xx, EventArgs _x_x__x_x___x___xx__xxx_)
        {
            Ixlerio.______x_xx____xxx_xx_x_.__xxx_x_x_xx___xxxx_x_x _xxxx_xx___xx_x_xx_x_ = __x_xx_x__xx_xx__xxx_x_x._xxx__xxxxx_xxx___x_x__x._x______x_x_xxxx_xx__x();
            _xxxx_xx___xx_x_xx_x_.__xxx_xxx_xx____xx__x__ = _xxxx_xx___xx_x_xx_x_._____x__x__x__xx__xx_;
            _xxxx_xx___xx_x_xx_x_.__xx___x_x_xxxxxxxxx__x = _xxxx_xx___xx_x_xx_x_._____x__x__x__xx__xx_;
            ____x_x___xxxx___x__x_x_.____xx______x_x_xx___x_x(_xxxx_xx___xx_x_xx_x_, false);
        }


        /// <summary>
        /// The helper's result is passed with the negated flag as the second argument of `Select`.
        /// </summary>
        internal void ____xxx____xx___x_xxx_(bool select)
        {
            var toSelect = __x_xx___x__xxx____xx__._xx_xxx__xxx__xx__x___x();
            __x__x_x__x__xxx_xxxxxxx.Selection.Select(toSelect, !select, false);
        }

        public void _xxx_______xxxx_x_xxx_()
        {
            __x_xx___x__xxx____xx__.__x_xx___x___xx_x_xxxxx();
        }

        public void __x___xxxx___xxxxx_()
        {
            __x_xx___x__xxx____xx__.__xxx_xxx_xxxx_x_xxxx___();
        }


        public void ___x____xxx_xx__xxxx_x_(Guid ___x_xx______xxx_x_xx__x)
        {
            __x_xx___x__xxx____xx__._x___x____xxxx_x__xxx_x_(___x_xx______xxx_x_xx__x);
        }
         
        public void __x_x_xxxxxx___x_xxxxx_x(Guid _____xx__x__x__xxxxxxx_) {
            __x_xx___x__xxx____xx__._x_x___xxxx___xxxxx___(_____xx__x__x__xxxxxxx_); 
        }

        public View __x_________xxxxxxx_x_x_
        {
            get { return _xxx_xxx______xxxxx__; }
        }

        /// <summary>
        /// Valid only after the view field has been filled by the platform factory's out parameter
        /// during widget construction.
        /// </summary>
        IIxlerioOrganizer ____x_x___xxxx___x__x_x_
        {
            get { return _xxx_xxx______xxxxx__._xxx_xx__x___x_x_x____x; }
        }

        /// <summary>
        /// Builds the toolbar (button, button, label, combo, menu button) and the view. It then
        /// configures the organizer and wires events, and ends with an initial layout pass.
        /// </summary>
        private void __x_xx__xxxx__xx_____xxx()
        {
            BackgroundColor = GuiColors._____xx_____x_xxx_______;
            ____xxx_xx__xxx__xx_xxx = new Xwt.HBox() { Spacing = 0 };
            _x_xx_xx_xxxx_x___xxx_x = new __xxxxxx_x__xxxx_xx___xx(__xxx_x__xx__xxxx___x_xx("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EcQ* 1;\u0013F!\u0017\u000BíìóíÅ\u0089ïÖÈª¼°¬º²\u0094\u0084\u009E-z\u007F\u007F", ""), null) {
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MinWidth = ___xxx____x__x__x__x__x_-6,
                MinHeight = ___xxx____x__x__x__x__x_-6,
                MarginLeft = 2
            };
            // On macOS each toolbar control gets 4-pixel vertical margins; other platforms keep
            // the defaults.
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac) {
                _x_xx_xx_xxxx_x___xxx_x.MarginTop = 4;
                _x_xx_xx_xxxx_x___xxx_x.MarginBottom = 4;
            }
            // Clicking this button opens the popup that edits the helper's single nullable id.
            _x_xx_xx_xxxx_x___xxx_x.___xx___xx__xxx______x += (_xxx__x_xxx___xx_xxxx_x,_xxxx_xx_x__xxxx__xxxx_) => {

                    _x_x___xx___xx__x_x_xxxx();
                };

            ____xxx_xx__xxx__xx_xxx.PackStart(_x_xx_xx_xxxx_x___xxx_x);

            _xx_xxxx__x________x_xx_ = new __xxxxxx_x__xxxx_xx___xx(__xxx_x__xx__xxxx___x_xx("", "\u000CÌ\u008F\u0002³Ù«£ë"), null) {
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MinWidth = ___xxx____x__x__x__x__x_-6,
                MinHeight = ___xxx____x__x__x__x__x_-6
            };
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac) {
                _xx_xxxx__x________x_xx_.MarginTop = 4;
                _xx_xxxx__x________x_xx_.MarginBottom = 4;
            }
            // Clicking this button opens the popup that edits the helper's id collection.
            _xx_xxxx__x________x_xx_.___xx___xx__xxx______x += (_xxx__x_xxx___xx_xxxx_x, _xxxx_xx_x__xxxx__xxxx_) => {
               
                    _xx______x__xx___x_xxx_();
                };
            ____xxx_xx__xxx__xx_xxx.PackStart(_xx_xxxx__x________x_xx_);

            ____xxxx_x_x_x_xx__xxxx = new _____x_x__x___x_xx__x_xx { MarginRight = 5, MarginTop = 4, MarginBottom = 4 };
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac) {
                // A fixed width is requested only on macOS.
                ____xxxx_x_x_x_xx__xxxx.WidthRequest = 130;
            }
            ____xxxx_x_x_x_xx__xxxx.Items.Add(__xx__x___x__x__x_x____x.GetText(__xxx_x__xx__xxxx___x_xx("", "ùìlíÂi\u0019t"), 0, false));
            ____xxxx_x_x_x_xx__xxxx.Items.Add(__xx__x___x__x__x_x____x.GetText(__xxx_x__xx__xxxx___x_xx("", ""), 0, false));
            // Maps the enum to a zero-based index: an enum value of 1 selects item 0 and 2 selects
            // item 1, matching the two items added above.
            ____xxxx_x_x_x_xx__xxxx.SelectedIndex = (int)__x_xx___x__xxx____xx__.__x_x_xxxx__x_xx__x__x_x - 1;
            // Reverse mapping: index 1 becomes enum value 2. After storing it, the helper is asked
            // to refresh.
            ____xxxx_x_x_x_xx__xxxx.SelectionChanged += (_xxx_xxxxxx__xxxxx__xx__, _xxxx_xx_x__xxxx__xxxx_) => { __x_xx___x__xxx____xx__.__x_x_xxxx__x_xx__x__x_x = (__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____)(____xxxx_x_x_x_xx__xxxx.SelectedIndex + 1); __x_xx___x__xxx____xx__._x_x_x__x_x__xx____x_xx_(); };
            ____xxx_xx__xxx__xx_xxx.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(__xxx_x__xx__xxxx___x_xx("+å÷áçè\u008DùÞÊË", "t\u0018\u0081kÅã"), 0, false) + __xxx_x__xx__xxxx___x_xx("×", "\u0084F$þ\u0019Àåù{")) { MarginLeft = 5, MarginRight = 5 });

            ____xxx_xx__xxx__xx_xxx.PackStart(____xxxx_x_x_x_xx__xxxx);

            // Starts with that flag false; the click handler below toggles it only on Windows.
            __x_xx_____xx_x_xx____ = new __xxxxxx_x__xxxx_xx___xx(__xxx_x__xx__xxxx___x_xx("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V6ëìóþÑ\u0087óØÓ¨\u00AD½¾£\u009D\u009B\u0082\u0092k\"ryUA@XNj;<>", "^N\\þØêåàHc'\u0093À"), null) { __x___xx_xxxxxx_xx_xxx = false, VerticalPlacement = Xwt.WidgetPlacement.Center, MinWidth = ___xxx____x__x__x__x__x_ - 6, MinHeight = ___xxx____x__x__x__x__x_ - 6, ___xxxxxx____x______x___ = true };
            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac) {
                __x_xx_____xx_x_xx____.MarginTop = 4;
                __x_xx_____xx_x_xx____.MarginBottom = 4;
            }

            // On Windows the button's flag stays true while the menu is open and is cleared again
            // by the menu's `Closed` event.
            __x_xx_____xx_x_xx____.___xx___xx__xxx______x += (_xxx_xxxxxx__xxxxx__xx__, _xxxx_xx_x__xxxx__xxxx_) =>
                {  Xwt.Menu __x_x___x___x_xxx_x = MainMenu.__x_x___x____xx_x___x_xx(__x_xx_____xx_x_xx____);
                  if( WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows) {
                        __x_xx_____xx_x_xx____.__x___xx_xxxxxx_xx_xxx = true;
                        __x_x___x___x_xxx_x.Closed += (_x_xxx___xxx_xx_x_x_xxx, _xxx___x_x__x__xxx__x__) => {
                        __x_xx_____xx_x_xx____.__x___xx_xxxxxx_xx_xxx = false;
                        };
                  }

                };

            ____xxx_xx__xxx__xx_xxx.PackStart(__x_xx_____xx_x_xx____);

            AddChild(____xxx_xx__xxx__xx_xxx);


            // The out parameter fills the view field, after which the organizer property becomes
            // usable; every organizer call below depends on this line.
            _____xxxxxxxxxx_x_x_xx_ = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.ToDoList, true, out _xxx_xxx______xxxxx__);
            ___xxx__xx_____x_x_xxxxx.______x___xxx_xx________(____x_x___xxxx___x__x_x_);
            ____x_x___xxxx___x__x_x_._x___x____x_xx__xx_xxx_x._xxx____xx____x__xxx_ = Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Xwt;
            // Stores the negation of the first constructor argument's boolean result.
            ____x_x___xxxx___x__x_x_._x___x____x_xx__xx_xxx_x.__x_x__xx_xx_xx_x_xx___ = !__x__x_x__x__xxx_xxxxxxx._x___x___x___xx_x______();
            ____x_x___xxxx___x__x_x_._x_xx__x_x_x_xx_x_x_xxx = 90;
            ____x_x___xxxx___x__x_x_.____xx______x_x_xx___x_x(__x_xx_x__xx_xx__xxx_x_x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__x__x___x______xx_x, false);
            // Margins derived from the toolbar height: 30/2 = 15, 30/6 = 5 and 30/3 = 10 for the
            // last two.
            ____x_x___xxxx___x__x_x_.__xx_xxx__x_xx_xx_xx_x(___xxx____x__x__x__x__x_ / 2, ___xxx____x__x__x__x__x_ / 6, ___xxx____x__x__x__x__x_ / 3, ___xxx____x__x__x__x__x_ / 3);
            // Assigning through the property, not the field, so the setter's organizer flags are
            // applied immediately.
            __xxxx_xx__xx_x_xxx_x = true;
            // Copies the organizer's current flag back into the property, re-running the setter
            // logic, and then notifies `MainMenu` with this control.
            ____x_x___xxxx___x__x_x_.____xx__x__xxx__x_xx_xx_ += (_xxx_xxxxxx__xxxxx__xx__, _xxxx_xx_x__xxxx__xxxx_) => {
                __xxxx_xx__xx_x_xxx_x = ____x_x___xxxx___x__x_x_._x___x____x_xx__xx_xxx_x.__x_x__xx_xx_xx_x_xx___;

                MainMenu._x___x___xxx___x__xxx_x_(this);
             
            };
            ____x_x___xxxx___x__x_x_._x_x__xx_x_xxx_x_xx_x__ += (_xxx_xxxxxx__xxxxx__xx__, _xxxx_xx_x__xxxx__xxxx_) => {
                __xxxx_xx__xx_x_xxx_x = true;
            };

            // URL requests from the view are handled by the launcher method further down; the next
            // two lines connect view and helper events directly to helper methods.
            _xxx_xxx______xxxxx__._x__xxxx_x__x_xxxxxxxx += _x_x_xxx__xx__x_x____x_x;
            _xxx_xxx______xxxxx__.___x__x_x_x_xxxx_xxx += __x_xx___x__xxx____xx__.____xxx__xxxxx____xxx_x_;
             __x_xx___x__xxx____xx__._x__xxxx___x__x_xx__x_x._xxx___x_x__xxx__xx__x_ += __x_xx___x__xxx____xx__.______xxxxxxxx___x_____x;
            // Context-menu requests from the view are routed to the menu method, which turns view
            // coordinates into parent coordinates.
            _xxx_xxx______xxxxx__._xx_x__x___x___xxx__xx__ = __x__x__x____xxxxxxx;

            AddChild(_____xxxxxxxxxx_x_x_xx_);

            __xxxxx_xx__xx__xxxxx();
        }

        public bool __xxxx_xx__xx_x_xxx_x
        {
            get { return _x_x_x_xx_x_x_x__x_____; }
            // Example: if the first setting is false and the second is true, the organizer's first
            // flag follows the value. With a value of false and the third setting true, the second
            // flag becomes true.
            set
            {
                _x_x_x_xx_x_x_x__x_____ = value;

                // When this setting is on, the organizer flag is forced true whatever value was
                // assigned.
                if(_x_xx__xx__x_xxx___x_xx_.Settings.__xxx__xxxxx__x_xxx_xx) {
                    ____x_x___xxxx___x__x_x_.__xxx_xxxxx__x__xxx__x = true;
                } else {
                    ____x_x___xxxx___x__x_x_.__xxx_xxxxx__x__xxx__x = _x_xx__xx__x_xxx___x_xx_.Settings.__x____x_x_xx_xxx____x__ ? _x_x_x_xx_x_x_x__x_____ : false;
               }
        ____x_x___xxxx___x__x_x_.____xx_xxxx_____xx_xx___ = !_x_x_x_xx_x_x_x__x_____ && _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx;
            }
        }

        /// <summary>
        /// Sets the combo index directly; the valid range is 0 to 1, matching the two items.
        /// </summary>
        public void ____xx_x_x_x_x_x_x__xx_x (int _xxx_xx_______x__x___x) {
            ____xxxx_x_x_x_xx__xxxx.SelectedIndex = _xxx_xx_______x__x___x; 
        }
        /// <summary>
        /// Shifts the point by the view's `ParentBounds` origin, then subtracts a view offset from
        /// y. For example, y = 40 with rect.Y = 30 becomes 70 minus that offset. The menu items are
        /// then built for the given kind and shown on the view's parent.
        /// </summary>
        public void __x__x__x____xxxxxxx(float _xxx_x_x_xx___x____x___, float _____xxxx___x__x__xxx_xx, Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ __xx______xxx____xx__xx)
        {

            Xwt.Rectangle rect = _____xxxxxxxxxx_x_x_xx_.ParentBounds;
            _xxx_x_x_xx___x____x___ += (float)rect.X;
            _____xxxx___x__x__xxx_xx += (float)rect.Y;

            _____xxxx___x__x__xxx_xx -= _xxx_xxx______xxxxx__.__xx___x_xxxxxx___x_xxx_;

            List<Xwt.MenuItem> list = MainMenu.__x_xxxx__x__xx___x___(__xx______xxx____xx__xx, ____x_x___xxxx___x__x_x_);

            MainMenu._x_x___x____xxxxx__xx_x_(_____xxxxxxxxxx_x_x_xx_.Parent, _xxx_x_x_xx___x____x___, _____xxxx___x__x__xxx_xx, list);

        }

        /// <summary>
        /// Re-runs the toolbar/view split whenever the canvas is resized.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            __xxxxx_xx__xx__xxxxx();
        }

        /// <summary>
        /// Fetches text by key, prints it with the flag set to true, and on completion passes the
        /// same text to the view.
        /// </summary>
        public void _xxx__x__xx__x____xxx___()
        {
            var strText = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(__xxx_x__xx__xxxx___x_xx("", "ÃÍ(\n*¢M"));
            var caption = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xxx_x__xx__xxxx___x_xx("\u00041>02\u0005\u001D\u001Eîÿ¡ÂòàÄþÐ³³", " \u0016ò ÔåèPFo"), 0, false);
            _xxxx_x___xx_x_x_x__x_x(caption, strText, true, () =>
            {
                _xxx_xxx______xxxxx__._____xxxx__________xx_(strText);
            });
        }

        /// <summary>
        /// Creates a printer over the helper's object and copies organizer settings into it. It
        /// shows a Running notification and prints at a fixed 612 by 792 size and 75. Progress
        /// updates reuse the same notification object, and completion marks it Completed before
        /// invoking the optional callback.
        /// </summary>
        internal void _xxxx_x___xx_x_x_x__x_x(string _xxxx_x__xxx_____xx_x_x_, string __xxx_xx__xx___xxx__x__, bool __x__x_____x____xxxx_xx_, Action ___xxxxxx_____xxx_x__x_)
        {
            Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx printer = Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx._xx_xxxxx__x_x__x__x__(__x_xx___x__xxx____xx__._x__xxxx___x__x_xx__x_x);
            printer._x_x__x_x_x_xx_xxxxxx___ = ____x_x___xxxx___x__x_x_._x_x__x_x_x_xx_xxxxxx___;
            printer.____xx______x_x_xx___x_x(____x_x___xxxx___x__x_x_.__x__x___x______xx_x, __x__x_____x____xxxx_xx_);
            WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ _xx__x__xx____x_x___xx_x = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(__xxx_x__xx__xxxx___x_xx("", "±fOêwZ"), 0, false), __x__x_x__x__xxx_xxxxxxx.__x__xxxxxx_x_xx____x___, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Running, WelreLio._____x__x__x__xxx_______.NotificationPriority.Export);

            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(_xx__x__xx____x_x___xx_x);

            printer.__x__xx_x__xx_xx__x____(__xxx_xx__xx___xxx__x__, _xxxx_x__xxx_____xx_x_x_, DesktopConstants.__xx_xx__x_________xxxx_, 612, 792, 75, false, (page, fraction) =>
            {
                // The fraction is scaled to a whole percentage: 0.42 becomes 42, truncated by the
                // int cast.
                _xx__x__xx____x_x___xx_x.__xxxx___x_x__xx_____x_x = (int)(fraction * 100f);
                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(_xx__x__xx____x_x___xx_x);
                Console.WriteLine(__xxx_x__xx__xxxx___x_xx("", "»\u000BC\u009ChÍ\u0013X") + string.Format("{0}", page) + __xxx_x__xx__xxxx___x_xx("", "Ì\u00ADúk¿åÞ") + (fraction * 100f).ToString(__xxx_x__xx__xxxx___x_xx("Ä\u00A0", "w¼ëjòï\u008AÅ\u008D")) + __xxx_x__xx__xxxx___x_xx("ûÌ", ":~s²2_\u001BO(Vô£"));
            }, () =>
            {
                _xx__x__xx____x_x___xx_x._xxx___xx_xx_xxx___xx_xx = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Completed;
                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(_xx__x__xx____x_x___xx_x);
                // The callback may be null, so it is invoked conditionally.
                ___xxxxxx_____xxx_x__x_?.Invoke();
            });
        }

        /// <summary>
        /// Splits the bounds into a top band of height 30 and the remainder. With a height of 400,
        /// the toolbar gets 0 to 30 and the view starts at 30 with height 370.
        /// </summary>
        private void __xxxxx_xx__xx__xxxxx()
        {
            Xwt.Rectangle b = Bounds;
            Xwt.Rectangle r1 = b, r2 = b;
            r1.Height = ___xxx____x__x__x__x__x_;
            r2.Top = ___xxx____x__x__x__x__x_;
            r2.Height -= ___xxx____x__x__x__x__x_;
            SetChildBounds(____xxx_xx__xxx__xx_xxx, r1);
            SetChildBounds(_____xxxxxxxxxx_x_x_xx_, r2);
        }

        public void ___xx__x_x___xx_xxx___x_()
        {
            __x_xx_x__xx_xx__xxx_x_x.__xxx____xx_____x___x_x_();
        }

        /// <summary>
        /// Opens the URL carried in the event arguments and then sets a flag on those arguments.
        /// </summary>
        void _x_x_xxx__xx__x_x____x_x(object __xxx__xx_xx___x__xx_x, Ixlerio.______x_xx____xxx_xx_x_.___x_xx___x___x____x__x_ __x_xxxx_x__x_xx_xxxxx_x)
        {
            _xx_x_x______x____xx__.LaunchUrl(__x_xxxx_x__x_xx_xxxxx_x._x_xxx_x_x_xx__xxxx___xx, true);
            __x_xxxx_x__x_xx_xxxxx_x.___x______xxxxx_x_xx_x_ = true;
        }

        /// <summary>
        /// Hides and disposes each popup that still exists and is not yet disposed; both opener
        /// methods call this first, so only one popup is alive at a time.
        /// </summary>
        public void _xxx___x_xx_xx_xxxx_xx_()
        {
            if ((_x_x_x___xx____x_x___xx != null) && !(_x_x_x___xx____x_x___xx.IsDisposed))
            {
                _x_x_x___xx____x_x___xx.Hide();
                _x_x_x___xx____x_x___xx.Dispose();
            }

            if ((__x___x__xx_x_x___x___ != null) && !(__x___x__xx_x_x___x___.IsDisposed))
            {
                __x___x__xx_x_x___x___.Hide();
                __x___x__xx_x_x___x___.Dispose();
            }
           
        }

        /// <summary>
        /// Positions the popup from the button's rectangle, widened to 300. It is given the
        /// helper's id collection, so edits act on that collection.
        /// </summary>
        public void _xx______x__xx___x_xxx_() {
            _xxx___x_xx_xx_xxxx_xx_();
            Xwt.Rectangle pos = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx(_xx_xxxx__x________x_xx_);
            pos.Width = 300;

            _x_x_x___xx____x_x___xx = new _____x_x_x___x____xx__x(__x_xx_x__xx_xx__xxx_x_x, pos, _xx_xxxx__x________x_xx_.ParentWindow, __x__x_x__x__xxx_xxxxxxx, __x_xx___x__xxx____xx__._____xx_xx__xx_xx_x___, true, false, null);

            _x_x_x___xx____x_x___xx.____x__x_x_____xxx__xx_ += (___x__xx__xxxxx___x__x, _xxx___x_x__x__xxx__x__) =>
             {
                 // Only selections with a positive count are handled. The entry's boolean decides
                 // whether its id is added or removed, and the helper then refreshes.
                 if (_xxx___x_x__x__xxx__x__._xx__xxxx__x_x___x_x___ > 0)
                 {
                     if (_xxx___x_x__x__xxx__x__._x__xxxx___x__x_xxxxx__.__xxxx_x_____x_x_______)
                     {
                        __x_xx___x__xxx____xx__._____xx_xx__xx_xx_x___.Add(_xxx___x_x__x__xxx__x__._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x.Id);
                     }
                     else {
                          __x_xx___x__xxx____xx__._____xx_xx__xx_xx_x___.Remove(_xxx___x_x__x__xxx__x__._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x.Id);
                     }

                     __x_xx___x__xxx____xx__.__x_xxx___x____xxx_xxxx_();
                 }
             };
            // Closing the popup disposes it; the popup field is cleared by the next opener call,
            // not here.
            _x_x_x___xx____x_x___xx.___x_x_x_xxxx_xx______ = () =>
            {
                _x_x_x___xx____x_x___xx.Dispose();
            };


        }

        /// <summary>
        /// Works like the collection popup, but edits the helper's single nullable id instead.
        /// </summary>
        public void _x_x___xx___xx__x_x_xxxx() {
            _xxx___x_xx_xx_xxxx_xx_();
            Xwt.Rectangle pos = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx(_x_xx_xx_xxxx_x___xxx_x);
            pos.Width = 300;

            __x___x__xx_x_x___x___ = new ___xxx__xxx_xx_____x___(__x_xx_x__xx_xx__xxx_x_x, pos, _x_xx_xx_xxxx_x___xxx_x.ParentWindow, __x__x_x__x__xxx_xxxxxxx, __x_xx___x__xxx____xx__.___x__xxx_x_x_x__xx___x_, true, false, null);

            __x___x__xx_x_x___x___.____x__x_x_____xxx__xx_ += (___x__xx__xxxxx___x__x, _xxx___x_x__x__xxx__x__) =>
            {
                if (_xxx___x_x__x__xxx__x__._xx__xxxx__x_x___x_x___ > 0)
                {
                    // A selection whose id is `Guid.Empty` clears the nullable id to null instead
                    // of storing the empty Guid.
                    if (_xxx___x_x__x__xxx__x__._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x.Id != Guid.Empty)
                     {
                        __x_xx___x__xxx____xx__.___x__xxx_x_x_x__xx___x_ = _xxx___x_x__x__xxx__x__._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x.Id;
                    }
                    else
                    {
                        __x_xx___x__xxx____xx__.___x__xxx_x_x_x__xx___x_ = null;
                    }
            
                    // Unlike the collection popup, this one is disposed as soon as a choice is
                    // made.
                    __x___x__xx_x_x___x___.Dispose();

                    __x_xx___x__xxx____xx__.__x_xxx___x____xxx_xxxx_();
                  }
            };
            __x___x__xx_x_x___x___.___x_x_x_xxxx_xx______ = () =>
            {
               __x___x__xx_x_x___x___.Dispose();
            };
        }

        protected override void Dispose(bool __x__x_xx__xx__x_xxxxxx_)
        {
            base.Dispose(__x__x_xx__xx__x_xxxxxx_);

            // Pairs with the subscription made in the constructor.
            __x__x_x__x__xxx_xxxxxxx.__x____x__xxx__xx_x__x_.__x_xxxxx______xxx_xxx -= _xx___xxxxx_x_____x__;


        }
        /// <summary>
        /// Builds a key character from the sum of the first four characters of the second argument.
        /// Each character of the first argument is then XORed with (key + 7·i) mod 255. For
        /// example, with a key of 100, index 2 is XORed with 114.
        /// </summary>
        private static string __xxx_x__xx__xxxx___x_xx(string s_x_x__xxxx_xxxx____, string pr_____xx_xx__xxx___xxxx) {
            char c_____xx_xx__xxx___xx = (char)(pr_____xx_xx__xxx___xxxx[0] + pr_____xx_xx__xxx___xxxx[1] + pr_____xx_xx__xxx___xxxx[2] + pr_____xx_xx__xxx___xxxx[3]);
            char[] chars = s_x_x__xxxx_xxxx____.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((c_____xx_xx__xxx___xx + (i * 7)) % 255));
            }
            return new string(chars);
         }
    }
}
