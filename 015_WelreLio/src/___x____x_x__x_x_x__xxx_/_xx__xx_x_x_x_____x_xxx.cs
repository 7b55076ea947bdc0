/*
 * A to-do list panel built on an Xwt canvas, with a fixed-height toolbar above a list widget that
 * the platform layer creates. The toolbar holds a single-filter button, a multi-filter button, a
 * sort label and combo box, and a menu button, packed left to right. The constructor creates a
 * controller bound to this control, and the toolbar and popups read and write that controller's
 * sort and filter state and then ask it to refresh. The model's change event and a one-time
 * delayed timer both push the owner's current view into the list's organizer. The panel can also
 * export the list to a file, reporting progress through a shared progress object.
 */
using System;
using WelreLio;
using Xwt;
using System.Collections.Generic;
using SkiaSharp;
using System.Xml.Linq;
using Xwt.Drawing;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using System.ComponentModel;
using Ixlerio._x___x_x____x___x____x__;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _xx__xx_x_x_x_____x_xxx : Xwt.Canvas, WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___.IToDoListControl
    {
        public WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx ___xx__x_x_ { get; private set; }
        /// <summary>
        /// Created in the constructor with this control as its argument, so it exists before
        /// InitializeComponent reads its sort value and wires its handlers.
        /// </summary>
        private WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___._xxx_x_xxxxx__x___xxx_x_ _controller;

        public WelreLio._xx_xx_x__xx______x____x._xx___xx____xx__xxxx_x ___xxx____xx_x_________x => _xxxxx_____x_xxxx___x._______x_x_xxxxx_____;

        private __x_x_x__x__xxx_xxxx__x _owner;
        private Xwt.HBox _toolbar;
        private Xwt.Widget _listWidget;
        private Xwt.ComboBox _sortComboBox;
        private __x_____x_xxxxxx_x_x_xx_ _menuButton;
        private __x_____x_xxxxxx_x_x_xx_ _singleFilterButton;
        private __x_____x_xxxxxx_x_x_xx_ _multiFilterButton;
        private __xxx_xxx_x_xxx_x_xxx__ _multiFilterPopup;
        private ___xxxx__xx_xxx________ _singleFilterPopup;
        /// <summary>
        /// Sets the toolbar height in LayoutChildren; the list takes the remaining height below it.
        /// </summary>
        private const int ToolbarHeight = 30;
        private Ixlerio.IIxlerioWrapperView _wrapperView;
        /// <summary>
        /// Backing field for _xxx_xxxx_x_x__xx_x__x, whose setter also updates two organizer
        /// properties.
        /// </summary>
        private Boolean _isEnabled;
        /// <summary>
        /// The controller must be created before InitializeComponent, and the model event is
        /// subscribed only after the list and Organizer exist, because the handler reaches
        /// Organizer through _wrapperView.
        /// </summary>
        public _xx__xx_x_x_x_____x_xxx(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx model, __x_x_x__x__xxx_xxxx__x owner)
        {
            ___xx__x_x_ = model;
            _owner = owner;
            _controller = new WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___._xxx_x_xxxxx__x___xxx_x_(this);
            InitializeComponent();
            ___xx__x_x_._xx_x____xx__x__x___x___.__x_xx_x_x_xxxxx_x_xxxx += _x__xxx_xx_x_x_xx_xxx_xx;
            ScheduleRefresh();
        }

        /// <summary>
        /// Runs the view refresh and the controller call once, 500 ms later. The callback returns
        /// false, so the timer is not meant to repeat.
        /// </summary>
        private void ScheduleRefresh()
        {
            _x_x_x__xxx__x___x_x_.TimeoutInvoke(500, () =>
            {
                _x__xxx_xx_x_x_xx_xxx_xx(this, EventArgs.Empty);
                _controller._xx_____xxxx_xxx____x();
                return false;
            });
        }

        /// <summary>
        /// Marks the single-filter button when the controller holds a single filter id, and the
        /// multi-filter button when its id collection has at least one entry.
        /// </summary>
        public void _xx_x_xx___xxx_x___xxxxx()
        {
            _singleFilterButton._x_xx__xx_____xxxx__ = _controller._x_x__xx__xxx_xxxx_x___x != null;
            _multiFilterButton._x_xx__xx_____xxxx__ = _controller.___xxx_xxxxxxxx_xxx_x_x_.Count > 0;
        }

        /// <summary>
        /// Copies one value of the owner's current view into two of its properties before applying
        /// that view to the organizer.
        /// </summary>
        public void _x__xxx_xx_x_x_xx_xxx_xx(object sender, EventArgs e)
        {
            _x__xx_x__xxxx_x__xxx___ view = _owner._xxx_xxxxx___xx_____x_x_.__xx___x_____x__x___xx_();
            view.___xxx__x__xxx___x____x = view.__x__x_x______xx_xxxx_x_;
            view.________xx__x_x_x____x_x = view.__x__x_x______xx_xxxx_x_;
            Organizer.____x__xx__xx___x__x__x(view, false);
        }

        /// <summary>
        /// The flag is inverted before it is passed on, so select = true sends false with the ids
        /// the controller collected.
        /// </summary>
        internal void ___x__xx_xx__x_x__x_____(Boolean select)
        {
            List<Guid> ids = _controller._x_x_xxxx___xx__xxx_xxx();
            ___xx__x_x_.__x_x__x_x_xxx_x_x_xx_x_._xx__xxxx__x_xxx_x_xxx_(ids, !select, false);
        }

        public void ____x__xx___xx_x_x______()
        {
            _controller._x_x___x_xxx_xx_xxxxxx_x();
        }

        public void _x__xxxx___x_x___x_x_()
        {
            _controller.____x_x_xxxxxxxxx__x__();
        }

        public void _xx____xx__x___x_x______(Guid id) {
            _controller.__x___xxxx_x_xx_xx_xx(id);
        }

        public void _x__xx_xx_xx___xx_x_x_x_(Guid id) {
            _controller._x__xxxxxx____xxxxx__xx_(id);
        }

        public Ixlerio.IIxlerioWrapperView _x_x_x_x_x__x_x_xx_xx_xx => _wrapperView;

        private Ixlerio.IIxlerioOrganizer Organizer => _wrapperView._xxx_x__x____xxxx_xx_xx_;
        /// <summary>
        /// Builds the widgets in packing order. On macOS the buttons get vertical margins of 4. The
        /// combo index is the controller's sort value minus one, and a selection adds one back, so
        /// index 0 maps to value 1. _wrapperView is only set by the platform call's out parameter,
        /// so Organizer must not be used before that line. The enabled property is set to true
        /// before its handlers are attached.
        /// </summary>
        private void InitializeComponent() {
			BackgroundColor = _x__xx__xx__xxxx_xx__x_.PanelBackground;
            _toolbar = new Xwt.HBox { Spacing = 0d };
            _singleFilterButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\u0016&?;<\u0004\u001E]4àþæñüÐÎ\u009Cø£³§£½\u0097\u008F¥\u0081pb erD", "K(\u009E\u0087àâõsRJ I"), null) { VerticalPlacement = Xwt.WidgetPlacement.Center, MinWidth = 24d, MinHeight = 24d, MarginLeft = 2d };
            if (WelreLio.Common.ClientInfo.IsMacOS) { __x_____x_xxxxxx_x_x_xx_ button = _singleFilterButton; button.MarginTop = 4; button.MarginBottom = 4; }
            _singleFilterButton._x_xxxx______x_xx___xxxx += (sender, e) => { __xx__x_xxxxx_x__xx__x__(); };
            _toolbar.PackStart(_singleFilterButton);
            _multiFilterButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007dXQ).2(O&\u000E\0\u0014ãêæü\u008EæÍÁÕµ«¥½\u008B\u0087\u008AÚ\u008Bmm", ""), null) { VerticalPlacement = Xwt.WidgetPlacement.Center, MinWidth = 24d, MinHeight = 24d };
            if (WelreLio.Common.ClientInfo.IsMacOS) { __x_____x_xxxxxx_x_x_xx_ button = _multiFilterButton; button.MarginTop = 4; button.MarginBottom = 4; }
            _multiFilterButton._x_xxxx______x_xx___xxxx += (sender, e) => { _x____xx_xx___x_xx____x_(); };
            _toolbar.PackStart(_multiFilterButton);
            _sortComboBox = new ___x_x_x_xx__xx__xx____ { MarginRight = 5, MarginTop = 4, MarginBottom = 4 };
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                _sortComboBox.WidthRequest = 130;
            }
            _sortComboBox.Items.Add(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("'\u0019óåãì±èÌÙÞ", "\u001BãT\"B\u001B"), 0));
            _sortComboBox.Items.Add(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "¤>õ\t}\nc¸"), 0));
            _sortComboBox.SelectedIndex = (Int32)_controller.___x__xx____x__xx_x - 1;
            _sortComboBox.SelectionChanged += (sender, e) =>
            {
                _controller.___x__xx____x__xx_x = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_x__xx__xxx___x)_sortComboBox.SelectedIndex + 1;
                _controller.__x___xx__xx__x_x__xxx_();
            };
            _toolbar.PackStart(new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0) + DecodeString("\u0008", "") ) { MarginLeft = 5, MarginRight = 5 });
            _toolbar.PackStart(_sortComboBox);
            _menuButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018~+&?8\u000E\u0003,\0\u0008÷åÿ¶þÅÙÝÔ¬ºþ§°\u0082", ""), null) { _x_xx__xx_____xxxx__ = false, VerticalPlacement = Xwt.WidgetPlacement.Center, MinWidth = 24d, MinHeight = 24d, _xx_xxxx___xxxxxx_xx_xx = true };
            if (WelreLio.Common.ClientInfo.IsMacOS) { __x_____x_xxxxxx_x_x_xx_ button = _menuButton; button.MarginTop = 4; button.MarginBottom = 4; }
            _menuButton._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__._xx__x__x___xx__xx_xx(_menuButton);
                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    _menuButton._x_xx__xx_____xxxx__ = true;
                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        _menuButton._x_xx__xx_____xxxx__ = false;
                    };
                }
            };
            _toolbar.PackStart(_menuButton);

            AddChild(_toolbar);

            _listWidget = _xxxxx_____x_xxxx___x.Platform._xx_x_xxxx______x_x___x(Ixlerio._x_xxxx_xxx_xx_______x.List, true, out _wrapperView);
            _x_xx_x_____x_xx_x__xxx_._x_x_xx____x_x________xx(Organizer);
            Organizer.__x___garvabex_x.___x_xx__xxxxxxx__xx_xx_ = Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.Checkbox;
            Organizer.__x___garvabex_x.__xxxxxx____x___x____x_ = !___xx__x_x_._x_xxx__x_xxxx__xxx__x__();
            Organizer._x_xxx__xx__xxxx____x_x = 90;
            Organizer.____x__xx__xx___x__x__x(_owner._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.___x__x______x__xx__x_x_, false);
            Organizer.__x__x_xx_xxxxxxx______x(15, 5, 10, 10);
            _xxx_xxxx_x_x__xx_x__x = true;
            Organizer._x_xx__xx__x___x_xx__ += (sender, e) =>
            {
                _xxx_xxxx_x_x__xx_x__x = Organizer.__x___garvabex_x.__xxxxxx____x___x____x_;
                __xxx_x__xx_x_x__xx_xx__._xxx_x__xx__x____xxx_x(this);
            };

            Organizer._x_xx_xx_____x___xxxx___ += (sender, e) =>
            {
                _xxx_xxxx_x_x__xx_x__x = true;
            };

            _wrapperView.__x_x__xxxx_____xxxx_x_x += OnWrapperViewNavigate;

            _wrapperView.___x__x______x_xx_xxxxxx += _controller.____x__xx_xxxx__;

            _controller.____xxx____xx_x_x___xxxx.____x_xx___x____xxx_____ += _controller.__xx_x____x___x__x____x_;

            _wrapperView.__x_xx__xxx___x_____xx_x = ____xxxx___x_x___x_xx;

            AddChild(_listWidget);
            LayoutChildren();
        }

        /// <summary>
        /// If the first platform flag is set, the organizer property is forced to true. Otherwise
        /// it follows _isEnabled only when the second flag is set, and is false when it is not. The
        /// second organizer property is true only while the panel is disabled and the third flag is
        /// set.
        /// </summary>
        public Boolean _xxx_xxxx_x_x__xx_x__x {
            get {
                return _isEnabled;
            }
            set {
                _isEnabled = value;
                if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_x_xx_x_xxx_xx) { Organizer._xxx___x_xxxx_x__x__x_x_ = true; } else { Organizer._xxx___x_xxxx_x__x__x_x_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxx__x_xx_x_xx___x ? _isEnabled : false; };
                Organizer._xxx____x_xxxx__x_xxx_xx = !_isEnabled && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._____xx__x___x__xx_xxxxx;
            }
        }

        /// <summary>
        /// Setting the index can reach the SelectionChanged handler, which updates the controller's
        /// sort value and re-sorts, if the combo box raises that event for this change.
        /// </summary>
        public void _xxxx_x_x__x_x__xxxx_x_(Int32 index) {
            _sortComboBox.SelectedIndex = index;
        }
        /// <summary>
        /// Reads the first four characters of key and sums them into a seed. Each character is
        /// XORed with (seed + 7·i) mod 255. For example, with seed 10 the character at index 2 is
        /// XORed with 24. Applying the same key twice restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Turns list-relative coordinates into canvas coordinates by adding the list widget's
        /// offset inside its parent, then subtracts a vertical value from the wrapper view. For
        /// example, with the list at Y 30, y 10 and that value 0, the menu opens at y 40.
        /// </summary>
        public void ____xxxx___x_x___x_xx(float x, float y, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx item) {
            Xwt.Rectangle parentBounds = _listWidget.ParentBounds;
            x += (float)parentBounds.X;
            y += (float)parentBounds.Y;
            y -= _wrapperView._x_x_xxxx__xxxxxx_x_xx_;
            List<Xwt.MenuItem> menuItems = __xxx_x__xx_x_x__xx_xx__.___x_x_xx_x__x_xx(item, Organizer);
            __xxx_x__xx_x_x__xx_xx__.__x___x___x__xx__x____x(_listWidget.Parent, x, y, menuItems);
        }

        protected override void OnBoundsChanged() {
            base.OnBoundsChanged();
            LayoutChildren();
        }

        /// <summary>
        /// Exports every item, because includeAll is true, and after completion hands the same file
        /// path to the wrapper view.
        /// </summary>
        public void __x_xxx_x_x_x____xx___xx(){
			String filePath = _xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx.__x__xxx__xxxx_x__xxxx_ (DecodeString("ssQ\u0007AJV(9z+\u0006\u000F", ""));
            String title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("Dq~prE]^.?a\u00022 \u0004>\u0010óó", "4«^ÊìÞWÅ\t\u008D\u0001/\r"), 0);
            __xxx__x__xxx_x_x_x_x_x_(title, filePath, true, () => {_wrapperView._x_x_x_x_x_x_____xx_xx_x(filePath); });
		}

        /// <summary>
        /// The exporter is built from the controller's data source and copies the organizer's
        /// settings and view before writing. The progress callback turns a 0–1 fraction into a
        /// whole percent, so 0.42 becomes 42, and republishes it. Completion disables the progress
        /// object before calling completed, which may be null.
        /// </summary>
        internal void __xxx__x__xxx_x_x_x_x_x_(string title, string filePath, bool includeAll, Action completed) {
            Ixlerio._x___x_x____x___x____x__._xx_x____x_x____x__xxxx_ exporter = Ixlerio._x___x_x____x___x____x__._xx_x____x_x____x__xxxx_.___x_xx____xx__xxx_x(_controller.____xxx____xx_x_x___xxxx);
            ((Ixlerio._x___x_x____x___x____x__.__x_xx_xxxxxxxx_xxxxxxx)exporter)._xx_xxxxx____x_____x_xxx = Organizer._xx_xxxxx____x_____x_xxx;
            ((Ixlerio._x___x_x____x___x____x__.__x_xx_xxxxxxxx_xxxxxxx)exporter).____x__xx__xx___x__x__x(Organizer.___x__x______x__xx__x_x_, includeAll);
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx progress = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÏçûóîáÏÛÍ¯µà\u0090¤\u0093\u0085\u0083\u008CiiiExE", ""), 0), ___xx__x_x_.___x___xxxx_xx__x___xx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Enabled, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Slider);
            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
            exporter.__xx______xx_x__x___x_(filePath, title, _x_xxxx____xxx_xxx__xxx_.__xx_xxx__x__xxx_xxx_xx_, 612, 792, 75, false, (page, percentage) => {
                progress.___xx___x__xxx_x___xx_x = (Int32)(percentage * 100.0f);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
                System.Console.WriteLine(DecodeString("", "\u0016CS \u00ADÀ") +  $"{page}" + DecodeString("\u0087ÞÔÛ¦¹ñð", "\u0088\u0084ù\u00A0ÜTÜd") + (percentage * 100.0f).ToString(DecodeString("'A", "ö\u00ADTp\u008A\u00833µ")) + DecodeString("úÏ", "*Äm\u0083ÖL"));
            },
            () => {
                progress.____x_x__x_x_xx_x_xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Disabled;
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
                completed?.Invoke();
            });
        }

        /// <summary>
        /// For bounds 400 high, the toolbar gets 0–30 and the list gets Top 30 with height 370.
        /// </summary>
        private void LayoutChildren() {
            Xwt.Rectangle bounds = Bounds;
            Xwt.Rectangle toolbarBounds = bounds;
            toolbarBounds.Height = ToolbarHeight;
            Xwt.Rectangle listBounds = bounds;
            listBounds.Top = ToolbarHeight;
            listBounds.Height -= ToolbarHeight;
            SetChildBounds(_toolbar, toolbarBounds);
            SetChildBounds(_listWidget, listBounds);
        }

        public void ______x___xx___xx___x() {
            _owner.___xx_x___xxxx_x_xxxx_x();
        }

        /// <summary>
        /// Opens the target with true and marks the event handled, so the wrapper view does not run
        /// its own navigation.
        /// </summary>
        private void OnWrapperViewNavigate(object sender, Ixlerio._x___x_x____x___x____x__.__x_x_______x___x_x___ e) {
            _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(e._xxxxxxxx_x___x_xx_x_x, true);
            e._x__x____xx__xxx___xx_xx = true;
        }

        /// <summary>
        /// Hides and disposes whichever filter popup is still alive. Each popup opener calls this
        /// first, so at most one popup is open.
        /// </summary>
        public void _xx__x__x_xxxx_x_xx_x__() {
            if (_multiFilterPopup != null && !_multiFilterPopup.IsDisposed) { _multiFilterPopup.Hide(); ((System.ComponentModel.Component)_multiFilterPopup).Dispose(); }
            if (_singleFilterPopup != null && !_singleFilterPopup.IsDisposed) { _singleFilterPopup.Hide(); ((System.ComponentModel.Component)_singleFilterPopup).Dispose(); }
        }

        /// <summary>
        /// The popup is anchored under the button's bounds and widened to 300. Each change with a
        /// positive count adds or removes that item's id in the controller's collection and
        /// reapplies the filter. Closing the popup disposes it.
        /// </summary>
        public void _x____xx_xx___x_xx____x_() {
            _xx__x__x_xxxx_x_xx_x__();
            Xwt.Rectangle bounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_multiFilterButton);
            bounds.Width = 300.0;
            _multiFilterPopup = new __xxx_xxx_x_xxx_x_xxx__(_owner, bounds, _multiFilterButton.ParentWindow, ___xx__x_x_, _controller.___xxx_xxxxxxxx_xxx_x_x_, true, false, null);
            _multiFilterPopup.__xx_xx__xx__x__xx_x____ += (sender, e) => {
                if (e.___xxxx_xx_xxxx___x > 0) {
                    if (e._x_x_x_______xxxx___.Selected) {
                        _controller.___xxx_xxxxxxxx_xxx_x_x_.Add(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id);
                    } else {
                        _controller.___xxx_xxxxxxxx_xxx_x_x_.Remove(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id);
                    }
                    _controller._x__xxx_xxxxx__xx_____x();
                }
            };
            _multiFilterPopup._xx___xxxx__x___xxx_x_x = () => { ((Component)_multiFilterPopup).Dispose(); };
        }

        /// <summary>
        /// An item whose id is Guid.Empty clears the single filter by setting it to null. The popup
        /// is disposed as soon as a choice is made.
        /// </summary>
        public void __xx__x_xxxxx_x__xx__x__() {
            _xx__x__x_xxxx_x_xx_x__();
            Xwt.Rectangle bounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_singleFilterButton);
            bounds.Width = 300.0;
            _singleFilterPopup = new ___xxxx__xx_xxx________(_owner, bounds, _singleFilterButton.ParentWindow, ___xx__x_x_, _controller._x_x__xx__xxx_xxxx_x___x, true, false, null);
            _singleFilterPopup.__xx_xx__xx__x__xx_x____ += (sender, e) => {
                if (e.___xxxx_xx_xxxx___x > 0) {
                    if (e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id != Guid.Empty) {
                        _controller._x_x__xx__xxx_xxxx_x___x = e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id;
                    } else {
                        _controller._x_x__xx__xxx_xxxx_x___x = null;
                    }
                    ((Component)_singleFilterPopup).Dispose();
                    _controller._x__xxx_xxxxx__xx_____x();
                }
            };
            _singleFilterPopup._xx___xxxx__x___xxx_x_x = () => { ((Component)_singleFilterPopup).Dispose(); };
        }
        /// <summary>
        /// Unsubscribing removes the model's reference to this control's handler, so model changes
        /// no longer reach a disposed panel.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
            ___xx__x_x_._xx_x____xx__x__x___x___.__x_xx_x_x_xxxxx_x_xxxx -= _x__xxx_xx_x_x_xx_xxx_xx;
        }
    }
}
